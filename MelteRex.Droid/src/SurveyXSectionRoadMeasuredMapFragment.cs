/*
 * Serves the measured-map tab of the road cross-section setup. It draws the road plan
 * cross-section data held in the shared XSection road data. On resume, the view is moved to the
 * shared XSectionIndex before the base resume runs, and then the controls are rebuilt from
 * Instance. The options menu offers station setup, stepping to the previous or next cross section,
 * and the pole manager.
 */
using System;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// XSection計測（道路縦横断）の設定 計測図
	/// </summary>
	public class SurveyXSectionRoadMeasuredMapFragment : BaseXSecRoadMapFragment
	{
		#region public 関数定義

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyXSectionRoadMeasuredMapView(dataCenter, GlobalData.XSecRoadData.RoadPlanXSectionData, GlobalData.XSecRoadData);
		}

		/// <summary>
		/// onStart
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				// OnVisibleButton decides which buttons this tab shows.
				OnVisibleButton();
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

				SurveyXSectionRoadMeasuredMapView view = Instance as SurveyXSectionRoadMeasuredMapView;
				if (view != null)
				{
					// The view is set to the shared index first, so that switching between tabs
					// keeps both tabs on the same cross section.
					view.SetXSection(GlobalData.XSecRoadData.XSectionIndex);
				}
				base.OnResume();

				// Controls are rebuilt only after the base resume has run.
				ReinitializeControls(Instance);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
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

				SurveyXSectionRoadMeasuredMapView view = Instance as SurveyXSectionRoadMeasuredMapView;

				// StationSetup is only an initial value for the out argument. The menu item is
				// handled only when GetMenuItem returns true.
				var itemId = SurveyXSectionRoadMeasuredMapView.OptionMenuItem.StationSetup;
				if (sender.GetMenuItem(out itemId))
				{
					switch (itemId)
					{
						case SurveyXSectionRoadMeasuredMapView.OptionMenuItem.StationSetup:
							//XSection測量 機械点設置
							ActivityParents.StartActivityModule(typeof(StationSetupActivity));
							break;
						case SurveyXSectionRoadMeasuredMapView.OptionMenuItem.PrevXSection:
							//XSection測量 XSection間隔の一つ前の断面位置へ移動
							if (!view.GetPrevData()) { break; }

							// This runs only when GetPrevData found a previous section.
							// SetXSection with no argument then applies the newly chosen section,
							// and Invalidate and UpdateDisplay redraw the screen.
							view.SetXSection();
							Invalidate();
							UpdateDisplay();
							break;
						case SurveyXSectionRoadMeasuredMapView.OptionMenuItem.NextXSection:
							//XSection測量 XSection間隔の一つ進んだの断面位置へ移動
							if (!view.GetNextData()) { break; }

							// The same steps as the previous-section case, run after GetNextData
							// has moved forward.
							view.SetXSection();
							Invalidate();
							UpdateDisplay();
							break;
						case SurveyXSectionRoadMeasuredMapView.OptionMenuItem.PoleRegist:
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
