/*
 * Drives the curve-offset reference-position screen of the offset survey. The view is built from
 * the shared stakeout offset logic. On start the screen shows the OK button and a left button
 * captioned for the confirmation map. OK runs the view's work and then opens the TS or GNSS
 * measure fragment through StartFragmentMeaasureEx. The left button checks the input and opens the
 * detail tab. Each handler catches any exception and passes it to MesBox.ShowUnexpected.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 基準線のオフセット 基準位置
	/// </summary>
	public class SurveyCurveOffsetReferencePositionFragment : BaseReferencePositionFragment
	{
		#region public 関数定義

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			// The as cast hands the view null when the shared offset logic is some other type.
			return new StakeoutCurveOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic as StakeoutCurveOffsetLogic);
		}

		/// <summary>
		/// onStart
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				VisibleButtonOK = true;
				VisibleButtonLeft = true;
				// This caption labels the button whose click, in OnButtonLeftClick, opens
				// StakeoutCurveOffsetDetailTabFragment.
				ButtonLeftCaption = AppResources.CommonCaption_ConfirmationMap;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		/// <summary>
		/// 決定ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				// The base handler runs before the view does its work.
				base.OnButtonOKClick(sender, e);

				// If Instance is some other view type, the cast gives null and the click does
				// nothing more.
				StakeoutCurveOffsetReferencePositionView view = Instance as StakeoutCurveOffsetReferencePositionView;
				if (view != null)
				{
					// The measure screens open only when DoWork returns true; on false the user
					// stays on this screen.
					if (await view.DoWork())
					{
						// Reference points picked from the coordinates pass true as the first measure flag;
						// every other choice passes false. The second flag is always false here.
						switch (GlobalData.StakeoutOffsetLogic.SelectWayCoord)
						{
							case BaseReferncePositionData.DefSelectWayCoord.SelectFromDB:
								await StartFragmentMeaasureEx(typeof(SurveyOffsetMeasureTSFragment), typeof(SurveyOffsetMeasureGNSSFragment), true, false);
								break;
							default:
								await StartFragmentMeaasureEx(typeof(SurveyOffsetMeasureTSFragment), typeof(SurveyOffsetMeasureGNSSFragment), false, false);
								break;
						}
					}
				}
			}
			catch (Exception err)
			{
				MesBox.ShowUnexpected(err);
			}
		}

		/// <summary>
		/// 確認図ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnButtonLeftClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonLeftClick(sender, e);

				StakeoutCurveOffsetReferencePositionView view = Instance as StakeoutCurveOffsetReferencePositionView;
				if (view != null)
				{
					// The detail tab opens only when the input passes CheckInputData.
					if (await view.CheckInputData())
					{
						StartFragmentEx(typeof(StakeoutCurveOffsetDetailTabFragment));
					}
				}
			}
			catch (Exception err)
			{
				MesBox.ShowUnexpected(err);
			}
		}

		/// <summary>
		/// オプションメニュー選択
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnOptionsItemSelected(object sender, EventArgs e)
		{
			try
			{
				var view = Instance as StakeoutCurveOffsetReferencePositionView;

				base.OnOptionsItemSelected(sender, e);

				StakeoutCurveOffsetReferencePositionView.OptionMenuItem itemId = 0;
				// itemId is set to 0 only because it is an out argument. The switch runs only when
				// GetMenuItem returns true, and only StationSetup is handled; other items are
				// ignored.
				if (sender.GetMenuItem(out itemId))
				{
					switch (itemId)
					{
						case StakeoutCurveOffsetReferencePositionView.OptionMenuItem.StationSetup:
							ActivityParents.StartActivityModule(typeof(StationSetupActivity));
							break;
					}
				}
			}
			catch (Exception e2)
			{
				MesBox.ShowUnexpected(e2);
			}
		}

		#endregion
	}
}
