/*
 * Corner stakeout point selection, with a tab host whose list and map views read the shared
 * StakeoutCornerLogic. Picking a list row or a map entity gives a StakeoutInfo. If its target
 * coordinate passes StakeoutTools.CheckSelectCoord against the current station, it is stored in
 * GlobalData.StakeoutLogic with this tab fragment as the back page, and the measure screen opens.
 * The continue flag passed along is true only when coordinates are chosen by survey. The map tab
 * keeps its zoom window in GlobalData.ZoomRangeLocal: it saves it on pause, restores it on resume,
 * and StakeoutCornerActivity clears it on destroy.
 */
using System;
using Android.OS;
using Android.Views;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// StakeoutCornerPointSelectTabのフラグメント
	/// </summary>
	public class StakeoutCornerPointSelectTabFragment : BaseTabFragment
	{
		/// <summary>
		/// 画面を作成したとき
		/// </summary>
		/// <param name="savedInstanceState"></param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
                base.OnCreate(savedInstanceState);

                // タブのコンテンツを作成する
                TabContent content01 = new TabContent(typeof(StakeoutCornerPointSelectListFragment), AppResources.CommonItem_List);
				TabContent content02 = new TabContent(typeof(StakeoutCornerPointSelectMapFragment), AppResources.CommonItem_Map);
				TabContentList.Add(content01);
				TabContentList.Add(content02);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 再開されたとき
		/// </summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();
				SetTitle(AppResources.CommonMenuItem_CoordSelect);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}

	/// <summary>
	/// StakeoutCornerPointSelectListのフラグメント
	/// </summary>
	public class StakeoutCornerPointSelectListFragment : BaseCoordSelectListFragment
	{
		#region "base"

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			// Uses GlobalData.DataCenter rather than the dataCenter argument, together with the
			// shared corner logic.
			return new StakeoutCornerPointSelectListView(GlobalData.DataCenter, GlobalData.StakeoutCornerLogic);
		}


		/// <summary>
		/// リストがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			try
			{
				var viewObject = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;

                StakeoutInfo stakeoutInfo = null;

                // SelectIndex is updated from the clicked position before the data is checked, so
                // it changes even when the row yields no StakeoutInfo.
                if (e != null)
                {
                    // 座標ポイントを選択するためのインデックスを更新する
                    GlobalData.StakeoutLogic.SelectIndex = e.Position;

                    // Rows carry their StakeoutInfo in SelectItemData.Data; data of any other type
                    // leaves stakeoutInfo null and the click does nothing further.
                    stakeoutInfo = viewObject.SelectItemData.Data as StakeoutInfo;
                }

                if (stakeoutInfo != null)
				{
					if (StakeoutTools.CheckSelectCoord(stakeoutInfo.TargetCoordinate, GlobalData.DataCenter.CurrentStation))
					{
                        // 道線、設計点 選択時の情報を記憶する
                        GlobalData.StakeoutLogic.StakeoutInfo = stakeoutInfo;

                        // 次のページを作成する
                        GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutCornerPointSelectTabFragment);

						// Example: after the Measure submenu item, SelectWayCoord is Survey and
						// the flag is true; after Stakeout, it is SelectFromDB and the flag is
						// false.
						bool contineFlag = (GlobalData.StakeoutCornerLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey);

                        await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), contineFlag, false);
                    }
				}
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// StakeoutCornerPointSelectMapのフラグメント
    /// </summary>
    public class StakeoutCornerPointSelectMapFragment : BaseSelectMapFragment
	{
		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
            // The parcel data is read here, before the view is built, so it is already set when
            // the map view is created.
            this.ParcelableData = this.GetParcelableExtraEx();

            // The flag stays false under GNSS; otherwise it mirrors CurrentStation.SetupDone, so a
            // total station with a finished setup gives true.
            bool isSetupFlag = false;
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                isSetupFlag = dataCenter.CurrentStation.SetupDone;
            }

            return new StakeoutCornerPointSelectMapView(GlobalData.DataCenter, GlobalData.StakeoutCornerLogic, isSetupFlag);
		}

		/// <summary>
		/// CADがクリックされたとき
		/// </summary>
		/// <param name="entList"></param>
		/// <param name="me"></param>
		protected override void OnCadControlEntityClicked(System.Collections.Generic.List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
		{
			try
			{
                base.OnCadControlEntityClicked(entList, me);

                var instance = this.Instance as StakeoutCornerPointSelectMapView;
				if (instance != null)
				{
					// When the view accepts the tapped entity, OK is raised directly unless
					// IsTimered is set, so one tap can start measuring without pressing OK.
					if (instance.SetEntitySelected(entList, me))
					{
						if (!this.IsTimered)
						{
							OnButtonOKClick(this, EventArgs.Empty);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// OKボタンがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				var instance = this.Instance as StakeoutCornerPointSelectMapView;

                StakeoutInfo stakeoutInfo = null;
                if (instance != null)
				{
					// 選択したデータを取得する
					stakeoutInfo = instance.StakeoutInfo;
				}

                // A null view or no selected StakeoutInfo leaves the press with no effect.
                if (stakeoutInfo != null)
				{
					if (StakeoutTools.CheckSelectCoord(stakeoutInfo.TargetCoordinate, GlobalData.DataCenter.CurrentStation))
					{
                        // 道線、設計点 選択時の情報を記憶する
                        GlobalData.StakeoutLogic.StakeoutInfo = stakeoutInfo;

						// 次のページを作成する
						GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutCornerPointSelectTabFragment);

						bool contineFlag = (GlobalData.StakeoutCornerLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey);

                        await this.StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), contineFlag, false);
                    }
				}
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 呼び出し元画面に返すときに使用する
        /// 座標系別のズーム値を保存する場合=True/しない場合=False
        /// ※ StakeoutBasePoint/Stakeout用 (座標系別のズーム値を使用しない)
        /// </summary>
        protected override bool SaveZoomRange
        {
            get
            {
                // False makes the base class skip its per-coordinate-system zoom saving; this
                // fragment instead keeps the zoom in GlobalData.ZoomRangeLocal through OnPause and
                // OnResume.
                return false;
            }
        }

        /// <summary>
        /// 再開されたとき
        /// </summary>
        public override void OnResume()
        {
            try
            {
                // The stored window is applied after base.OnResume; when ZoomRangeLocal is null,
                // as on first display or after the activity cleared it, the control keeps its own
                // zoom.
                base.OnResume();

                // ズーム値
                var instance = this.Instance as StakeoutCornerPointSelectMapView;
                if (instance != null)
                {
                    // Cad制御クラスを取得する
                    var cadControl = GetCadControl(this.CadControlImageView, instance.CadControlType);
                    if (cadControl != null)
                    {
                        // 座標系別にUIデータに記憶しているズーム値を表示する
                        if (GlobalData.ZoomRangeLocal != null)
                        {
                            cadControl.ZoomWindow(GlobalData.ZoomRangeLocal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 隠れたとき
        /// </summary>
        public override void OnPause()
        {
            try
            {
                // Each pause overwrites ZoomRangeLocal with the current viewport, so the most
                // recent view is what the next resume restores.
                base.OnPause();

                // ズーム値
                var instance = this.Instance as StakeoutCornerPointSelectMapView;
                if (instance != null)
                {
                    // Cad制御クラスを取得する
                    var cadControl = GetCadControl(this.CadControlImageView, instance.CadControlType);
                    if (cadControl != null)
                    {
                        // 座標系別にUIデータに現在のズーム値を記憶する
                        GlobalData.ZoomRangeLocal = cadControl.GetCurrentViewport();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
