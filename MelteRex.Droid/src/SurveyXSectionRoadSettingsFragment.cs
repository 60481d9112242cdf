/*
 * Serves the settings tab of the road cross-section setup. It works on the same shared XSection
 * road data as the measured-map tab, and it syncs to XSectionIndex on resume in the same order. OK
 * runs the view's work and opens the cross-section measure fragments for TS or GNSS. The left
 * button opens pole selection. The options menu steps between cross sections, opens station setup,
 * or opens the pole manager.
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
	/// XSection計測（道路縦横断）の設定 XSection設定画面
	/// </summary>
	public class SurveyXSectionRoadSettingsFragment : BaseSelectMapPrevNextFragment
	{
		#region public 関数定義

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyXSectionRoadSettingsView(dataCenter, GlobalData.XSecRoadData.RoadPlanXSectionData, GlobalData.XSecRoadData);
		}

		/// <summary>
		/// onStart
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				// OK is captioned for surveying and the left button for stakeout. These captions
				// match the measure and pole-selection screens the two clicks open.
				VisibleButtonOK = true;
				ButtonOKCaption = AppResources.CommonCaption_Survey;
				VisibleButtonLeft = true;
				ButtonLeftCaption = AppResources.CommonCaption_Stakeout;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		/// <summary>
		/// onResume
		/// </summary>
		public override void OnResume()
		{
			try
			{
				SurveyXSectionRoadSettingsView view = Instance as SurveyXSectionRoadSettingsView;
				if (view != null)
				{
					// The view is moved to the shared index before base.OnResume, and the controls
					// are rebuilt afterwards.
					view.SetXSection(GlobalData.XSecRoadData.XSectionIndex);
				}
				base.OnResume();

				ReinitializeControls(Instance);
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
				SurveyXSectionRoadSettingsView view = Instance as SurveyXSectionRoadSettingsView;
				if (view != null)
				{
					// DoWork runs before the measure screens open; its return value is not checked
					// here.
					view.DoWork();

					// Both flags are true here, while the offset reference screen passes false as
					// the second flag.
					await StartFragmentMeaasureEx(typeof(SurveyXSectionRoadMeasureFragment), typeof(SurveyXSectionRoadMeasureGNSSFragment), true, true);
				}
			}
			catch (Exception e2)
			{
				MesBox.ShowUnexpected(e2);
			}
		}
		/// <summary>
		/// ポール選択ボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnButtonLeftClick(object sender, EventArgs e)
		{
			// Pole selection opens without calling the base handler and without reading the view.
			try
			{
				//ポール選択処理
				StartFragmentEx(typeof(SurveyXSectionRoadSelectStakeoutPtFragment));
			}
			catch (Exception e2)
			{
				MesBox.ShowUnexpected(e2);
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
				base.OnOptionsItemSelected(sender, e);

				SurveyXSectionRoadSettingsView view = Instance as SurveyXSectionRoadSettingsView;

				// StationSetup only fills the out argument. GetMenuItem has to return true before
				// the switch runs.
				var itemId = SurveyXSectionRoadSettingsView.OptionMenuItem.StationSetup;
				if (sender.GetMenuItem(out itemId))
				{
					switch (itemId)
					{
						case SurveyXSectionRoadSettingsView.OptionMenuItem.StationSetup:
							//XSection測量 機械点設置
							ActivityParents.StartActivityModule(typeof(StationSetupActivity));
							break;
						case SurveyXSectionRoadSettingsView.OptionMenuItem.PrevXSection:
							//XSection測量 XSection間隔の一つ前の断面位置へ移動
							if (!view.GetPrevData()) { break; }

							// This runs only when GetPrevData succeeded. SetXSection applies the
							// new section, and then the display is redrawn.
							view.SetXSection();
							Invalidate();
							UpdateDisplay();
							break;
						case SurveyXSectionRoadSettingsView.OptionMenuItem.NextXSection:
							//XSection測量 XSection間隔の一つ進んだの断面位置へ移動
							if (!view.GetNextData()) { break; }

							// This runs only after GetNextData has moved to the next section, and
							// then redraws the same way.
							view.SetXSection();
							Invalidate();
							UpdateDisplay();
							break;
						case SurveyXSectionRoadSettingsView.OptionMenuItem.PoleRegist:
							//XSection測量 ポール負管理
							StartFragmentEx(typeof(SurveyXSectionRoadPoleManagerFragment));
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
