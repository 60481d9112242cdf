/*
 * Drives the batter rail staking screens. An activity hosts a two-tab cross-section picker, one
 * tab for the design list and one for a user-entered section. Confirming either prepares the
 * shared GlobalData.BatterRailLogic, clears its earlier results and opens a second tab set with an
 * element map and a detail list. From the map the user can survey with a total station or GNSS,
 * pick and measure a stakeout point, or record the result, and each measurement screen copies its
 * raw reading into GlobalData.SelectData before returning to that tab set. Every screen reads and
 * writes the one BatterRailLogic instance, so it must exist before any of them starts. Every
 * handler catches its exceptions and shows them through MesBox instead of letting them escape.
 */
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;

/// <summary>
/// バッター法丁張設置・水糸設置 XSection選択画面
/// </summary>

namespace MelteRex.Droid
{
    /// <summary>
    /// Hosts the whole flow. Its only work is to make sure the shared logic object exists and then
    /// open the cross-section tab fragment.
    /// </summary>
    [Activity]
    public class BatterRailXSectionSelectActivity : BaseActivity
    {
        #region メンバ変数
        /// <summary>
        /// 画面名
        /// </summary>
        public override string ApplicationTitle
        {
            // The activity title is taken from the batter rail stakeout menu resource.
            get { return AppResources.MainMenu_Stakeout_BatterRail; }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 生成時処理
        /// </summary>
        /// <param name="bundle">引継ぎ用データ</param>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // The try also covers base.OnCreate and StartFragment, so a failure while building the
            // activity is shown through MesBox instead of propagating.
            try
            {
                // 初回初期化
                if (bundle == null || GlobalData.BatterRailLogic == null)
                {
                    // A new logic object is made on a fresh start, or on a restore where the
                    // static copy is gone. When the activity is recreated with a bundle and the
                    // logic still exists, its earlier selection and results are kept. This runs
                    // before base.OnCreate, so the logic already exists when the base class and
                    // the first fragment start.
                    GlobalData.BatterRailLogic = new BatterRailLogic(GlobalData.DataCenter);
                }

                // 親クラス処理実行
                base.OnCreate(bundle);

                // Fragment 生成
                StartFragment(bundle, typeof(BatterRailXSectionSelectTabFragment1));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }

    /// <summary>
    /// タブ画面 XSection用
    /// </summary>
    public class BatterRailXSectionSelectTabFragment1 : BaseTabFragment
    {
        #region メソッド

        /// <summary>
        /// 画面生成
        /// </summary>
        /// <param name="savedInstanceState">引継ぎ用データ</param>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            // Builds the two tabs of the cross-section picker. The order of the Add calls sets the
            // tab index, so the design list is tab 0 and the user-entered section is tab 1.
            try
            {
                // 親クラス処理実行
                base.OnCreate(savedInstanceState);

                // タブ設定
                TabContent mTab1 = new TabContent(typeof(BatterRailXSectionSelectFragment), AppResources.CommonItem_XSection);
                TabContent mTab2 = new TabContent(typeof(BatterRailUserXSectionSelectFragment), AppResources.CommonItem_XSectionUser);

                //타브 추가
                TabContentList.Add(mTab1);
                TabContentList.Add(mTab2);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }

    /// <summary>
    /// XSection選択画面
    /// </summary>
    public class BatterRailXSectionSelectFragment : BaseXSectionSelectFragment
    {
        #region メソッド

        /// <summary>
        /// OKボタン押下時処理
        /// クロック設置時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            // SetupXSection runs first and Clear second, so earlier batter rail selections and
            // results are dropped before the new section is used. The chosen list position is then
            // handed to the map tab set as ParcelableData.Index.
            try
            {
                // XSection 設定前処理
                GlobalData.BatterRailLogic.SetupXSection();

                // バッター法丁張設置・水糸設置データ クリア
                GlobalData.BatterRailLogic.Clear();

                // Instance is the view built by the base class. If it is not a
                // BaseXSectionSelectView the cast gives null, the next call throws, and the catch
                // reports it.
                BaseXSectionSelectView baseXSectionSelectView = Instance as BaseXSectionSelectView;

                // 引継ぎ用データの設定
                ParcelableData = new ParcelableData();
                ParcelableData.Index = baseXSectionSelectView.GetXSectionIndex();

                // Moves forward to the element map and detail tabs, carrying the index set above.
                StartFragmentEx(typeof(BatterRailSelectTabFragment), ParcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// User-entered cross-section tab. OK computes the typed section, and OnDoWork installs it in
    /// the logic and moves on to the map tab set.
    /// </summary>
    public class BatterRailUserXSectionSelectFragment : BaseXSectionUserSelectFragment
    {
        public override void OnStart()
        {
            // 親クラス処理実行
            try
            {
                base.OnStart();
                // The OK button is made visible after base.OnStart has run, so the user can
                // confirm the entered section.
                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// OKボタン押下時処理
        /// クロック設置時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // Only computes the section and clears old batter rail data. Moving to the next screen
            // happens in OnDoWork.
            try
            {
                // XSection の計算
                CalcUserXSection();

                // バッター法丁張設置・水糸設置データ クリア
                GlobalData.BatterRailLogic.Clear();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 処理実行時処理
        /// クロック設置時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnDoWork(object sender, EventArgs e)
        {
            // Builds the logic's cross-section from the user-entered section together with the
            // current total-station raw reading in GlobalData.SelectData.
            try
            {
                // クロック設置時 XSection 設定
                GlobalData.BatterRailLogic.SetupUserXSection(Instance.UserXSection, GlobalData.SelectData.TSRawData);

                // 引継ぎ用データの設定
                ParcelableData = new ParcelableData();
                // Index is always 0 here, unlike the design-list path, which passes the chosen
                // list position.
                ParcelableData.Index = 0;

                StartFragmentEx(typeof(BatterRailSelectTabFragment), ParcelableData);

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
    /// <summary>
    /// Second tab set: the element map is tab 0 and the detail list is tab 1. Both pickers open it,
    /// and every measurement screen returns to it.
    /// </summary>
    public class BatterRailSelectTabFragment : BaseTabFragment
    {
        #region メソッド

        /// <summary>
        /// 画面生成
        /// </summary>
        /// <param name="savedInstanceState">引継ぎ用データ</param>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                // 親クラス処理実行
                base.OnCreate(savedInstanceState);

                // タブ設定
                TabContent mTab1 = new TabContent(typeof(BatterRailSelectElementFragment), BatterRailSelectElementView.TabName);
                TabContent mTab2 = new TabContent(typeof(BatterRailSelectDetailFragment), AppResources.CommonItem_Detail);

                //타브 추가
                TabContentList.Add(mTab1);
                TabContentList.Add(mTab2);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 画面開始時処理
        /// </summary>
        public override void OnStart()
        {
            // 親クラス処理実行
            try
            {
                base.OnStart();
                // With no line selected yet, the view is forced back to tab 0, so the user starts
                // on the map where a line can be chosen instead of on the detail tab.
                if (GlobalData.BatterRailLogic.BatterRailSelectData.SelectedLine == null)
                {
                    CurrentTab = 0;
                }

            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }
    /// <summary>
    /// 対象XSection上のバッター法丁張設置  画面
    /// </summary>
    public class BatterRailSelectElementFragment : BaseXSectionMapFragment
    {
        #region メソッド        

        /// <summary>
        ///  オブジェクト生成時
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Zoom saving is off while the view is created and first drawn. OnResume turns it back
            // on after the first complete draw.
            SaveZoomRange = false;
            return GlobalData.BatterRailLogic.GetBatterRailSelectElementView();
        }

        /// <summary>
        ///  画面開始時
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // 親クラス処理実行
                base.OnStart();

                // Three actions are offered: OK opens the survey measurement, Left opens stakeout
                // point selection, and Center records the current result.
                VisibleButtonOK = true;
                VisibleButtonLeft = true;
                VisibleButtonCenter = true;

                ButtonOKCaption = AppResources.CommonCaption_Survey;
                ButtonLeftCaption = AppResources.CommonCaption_Stakeout;
                ButtonCenterCaption = AppResources.CommonCaption_Record;

                // Detailタブ表示設定
                CadControlPrmIO prmio = GlobalData.DataCenter.CadControlPrmIO;
                // The detail flag is re-read from stored settings on every start. The list under
                // the map is then shown, or set to Gone so that it takes no layout space.
                prmio.ReadDetail();
                Android.Views.ViewStates vs = prmio.Detail ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                ListView.Visibility = vs;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        ///  画面再開時
        /// </summary>
        public override void OnResume()
        {
            try
            {
                // 親クラス処理実行
                base.OnResume();

                // Both references are checked, so a missing view or logic object skips the redraw
                // instead of throwing.
                BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;
                BatterRailLogic batterRailLogic = GlobalData.BatterRailLogic;
                if (batterRailSelectElementView != null && batterRailLogic != null)
                {
                    // XSection 設定
                    batterRailLogic.XSection = batterRailSelectElementView.XSection;
                    // The CAD control is only used to check that one exists before the selected
                    // line's information is drawn.
                    CadControl cadControl = GetCadControl(CadControlImageView, batterRailSelectElementView.CadControlType);

                    // バッター法丁張情報表示
                    if (batterRailLogic.BatterRailSelectData != null && cadControl != null)
                    {
                        CadLineEntity cadLineEntity = batterRailLogic.BatterRailSelectData.SelectedLine;
                        batterRailSelectElementView.DrawBatterRailInfo(cadLineEntity);
                    }

                    // CalcAll recomputes the values for the current section after the line info is
                    // drawn, and Invalidate then redraws the map.
                    batterRailSelectElementView.CalcAll(batterRailSelectElementView.XSection);
                    Invalidate();

                    // Zoom saving is switched on only after this first complete draw, pairing with
                    // the false set in OnCreateInstance.
                    SaveZoomRange = true;
                }


            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// 明細クリック時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // The tapped row is turned into a view object. Nothing happens if it cannot be
                // resolved or if the view is missing.
                BaseViewObject obj = CustomFragmentAdapter.GetItem(sender, e);
                BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;
                if (obj != null && batterRailSelectElementView != null)
                {
                    // 座標値の設定
                    batterRailSelectElementView.SetResultItem(obj);

                    batterRailSelectElementView.SetBackColor(obj);

                    // Saves the current viewport to GlobalData.ZoomRangeXSection before the redraw
                    // below.
                    CadControl cadControl = GetCadControl(CadControlImageView, batterRailSelectElementView.CadControlType);
                    if (cadControl != null)
                    {
                        // 拡大縮小率を保存
                        GlobalData.ZoomRangeXSection = cadControl.GetCurrentViewport();
                    }

                    // OnResume is called directly to reuse its redraw: it stores the section in
                    // the logic, draws the line info, recalculates and invalidates. UpdateDisplay
                    // then refreshes the rest of the screen.
                    OnResume();
                    UpdateDisplay();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 測量ボタン押下時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // Passes both the total-station and the GNSS fragment types, and
                // StartFragmentMeaasureEx opens one of them. Both return to
                // BatterRailSelectTabFragment after OK.
                await StartFragmentMeaasureEx(typeof(BatterRailMeasureTSFragment), typeof(BatterRailMeasureGNSSFragment), true, true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 丁張設置ボタン押下時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                // Opens the stakeout-point selection map without any handover data.
                StartFragmentEx(typeof(BatterRailSelectStakeoutPtFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 記録ボタン押下時処理
        /// </summary>
        /// <param name="senter">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonCenterClick(object senter, EventArgs e)
        {
            try
            {
                // バッター法丁張設置情報の記録
                BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;
                // Recording happens only when the view cast succeeds; otherwise the button does
                // nothing.
                if (batterRailSelectElementView != null)
                {
                    batterRailSelectElementView.LogBatterRail();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// オプションメニューアイテム選択処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                // The view and the logic are read before the base handler runs and are used by the
                // Prev and Next cases below.
                BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;
                BatterRailLogic batterRailLogic = GlobalData.BatterRailLogic;

                // 親クラス処理実行
                base.OnOptionsItemSelected(sender, e);

                // オプションメニュー処理実行
                BatterRailSelectElementView.OptionMenuItem optionMenuItem = BatterRailSelectElementView.OptionMenuItem.Station;

                // GetMenuItem fills optionMenuItem only when the sender maps to one of this view's
                // items. When it returns false, the Station default is ignored and nothing more
                // happens.
                if (SelectItemData.GetMenuItem(sender, ref optionMenuItem))
                {
                    switch (optionMenuItem)
                    {
                        // Station opens the separate station setup activity through the parent
                        // activity.
                        case BatterRailSelectElementView.OptionMenuItem.Station:
                            // 後視点設定
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                        // Prev and Next step to the neighbouring station. Only when the view
                        // actually moved does the logic take the new section and the map get
                        // redrawn.
                        case BatterRailSelectElementView.OptionMenuItem.Prev:
                            // 前の杭に移動
                            if (batterRailSelectElementView.GetPrevData())
                            {
                                // 対象XSection座標 設定
                                batterRailLogic.XSection = batterRailSelectElementView.XSection;

                                // 対象XSection上座標 再表示
                                ReDrawXSection();
                            }
                            break;
                        case BatterRailSelectElementView.OptionMenuItem.Next:
                            // 先の杭に移動
                            if (batterRailSelectElementView.GetNextData())
                            {
                                // 対象XSection座標 設定
                                batterRailLogic.XSection = batterRailSelectElementView.XSection;

                                // 対象XSection上座標 再表示
                                ReDrawXSection();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 対象XSection上座標の再表示
        /// </summary>
        private void ReDrawXSection()
        {
            // Draws the base CAD picture of the new section, clears the previous selection data,
            // then invalidates and refreshes the display.
            BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;

            // 図形の表示
            batterRailSelectElementView.OnCadControlDrawBase(CadControlImageView.XSectionCadControl);
            batterRailSelectElementView.ClearSelctData();

            // 対象XSection上座標 表示更新
            Invalidate();
            UpdateDisplay();
        }

        /// <summary>
        /// ポップアップメニューアイテム選択処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnPopupMenuMap_ItemClick(object sender, EventArgs e)
        {
            try
            {
                //親クラス処理実行
                base.OnPopupMenuMap_ItemClick(sender, e);

                BatterRailSelectElementView batterRailSelectElementView = Instance as BatterRailSelectElementView;

                if (CadControlImageView != null && batterRailSelectElementView != null)
                {
                    CadControlPrmIO prmio = GlobalData.DataCenter.CadControlPrmIO;

                    // リストビュー表示、非表示判定
                    BaseDetailMapView.PopupMenuMapItem popupMenuMapItem = BaseDetailMapView.PopupMenuMapItem.None;
                    // The base handler has already run. If the chosen item was the detail entry,
                    // the list visibility is reapplied from the current detail flag in
                    // CadControlPrmIO.
                    if (SelectItemData.GetMenuItem(sender, ref popupMenuMapItem))
                    {
                        if (popupMenuMapItem == BaseDetailMapView.PopupMenuMapItem.MenuDetail)
                        {
                            Android.Views.ViewStates vs = prmio.Detail ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
                            ListView.Visibility = vs;
                        }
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
    /// バッター法丁張設置  トータルステーション 観測画面
    /// </summary>
    public class BatterRailMeasureTSFragment : BaseMeasureTSFragment
    {
        #region メソッド

        /// <summary>
        ///  オブジェクト生成時
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>オブジェクト</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The measurement view comes from the shared logic and is built with the total-station
            // controller and the target settings from GlobalData.
            return GlobalData.BatterRailLogic.GetBatterRailMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // 親クラス処理実行
                base.OnButtonOKClicked(sender, e);

                // After the base OK handling, three steps follow. The measured raw data is copied
                // into the shared selection, the view turns it into the measured coordinate, and
                // the screen returns to the map tab set. None of this happens if the view is not
                // the expected type.
                BatterRailMeasureView batterRailMeasureView = Instance as BatterRailMeasureView;
                if (batterRailMeasureView != null)
                {
                    // 座標値の設定
                    GlobalData.SelectData.TSRawData.Copy(batterRailMeasureView.TSRawDataMeasured);
                    batterRailMeasureView.SetMeasuredCoordinate();

                    // 対象XSection選択画面に帰る
                    BackToFragmentEx(typeof(BatterRailSelectTabFragment));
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
    /// バッター法丁張設置  GNSS 観測画面
    /// </summary>
    public class BatterRailMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        #region メソッド

        /// <summary>
        ///  オブジェクト生成時
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>オブジェクト</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // GNSS variant of the measurement view, built from the shared GNSS controller.
            return GlobalData.BatterRailLogic.GetBatterRailMeasureGNSSView(dataCenter, GlobalData.GNSSControl);
        }

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // 親クラス処理実行
                base.OnButtonOKClicked(sender, e);

                // Same steps as on the total-station screen, but using the GNSS raw data in
                // GlobalData.SelectData.
                BatterRailMeasureGNSSView batterRailMeasureGNSSView = Instance as BatterRailMeasureGNSSView;
                if (batterRailMeasureGNSSView != null)
                {
                    // 座標値の設定
                    GlobalData.SelectData.GNSSRawData.Copy(batterRailMeasureGNSSView.GNSSRawDataMeasured);
                    batterRailMeasureGNSSView.SetMeasuredCoordinate();

                    // 対象XSection選択画面に帰る
                    BackToFragmentEx(typeof(BatterRailSelectTabFragment));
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
    /// Stakeout point picker. OK confirms the chosen point and opens the stakeout measurement
    /// screens, and its options menu handles only station setup.
    /// </summary>
    public class BatterRailSelectStakeoutPtFragment : BaseXSectionMapFragment
    {
        #region メソッド        

        /// <summary>
        ///  オブジェクト生成時
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Like the element map, this view comes from the shared logic.
            return GlobalData.BatterRailLogic.GetBatterRailSelectStakeoutPtView();
        }

        /// <summary>
        ///  画面開始時
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // 親クラス処理実行
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// OKボタン押下時処理
        /// 手動ボタン押下時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected async override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                BatterRailSelectStakeoutPtView batterRailSelectStakeoutPtView = Instance as BatterRailSelectStakeoutPtView;
                // DoWork must return true before navigation happens. When it returns false, the
                // user stays on this screen.
                if (batterRailSelectStakeoutPtView != null && batterRailSelectStakeoutPtView.DoWork())
                {
                    // バッター法丁張設置測量画面に遷移す
                    await StartFragmentMeaasureEx(typeof(BatterRailStakeoutMeasureTSFragment), typeof(BatterRailStakeoutMeasureGNSSFragment), true, true);
                    return;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// オプションメニューアイテム選択処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                BatterRailSelectStakeoutPtView batterRailSelectStakeoutPtView = Instance as BatterRailSelectStakeoutPtView;

                // 親クラス処理実行
                base.OnOptionsItemSelected(sender, e);

                // オプションメニュー処理実行
                BatterRailSelectStakeoutPtView.OptionMenuItem optionMenuItem = BatterRailSelectStakeoutPtView.OptionMenuItem.Station;

                if (SelectItemData.GetMenuItem(sender, ref optionMenuItem))
                {
                    switch (optionMenuItem)
                    {
                        case BatterRailSelectStakeoutPtView.OptionMenuItem.Station:
                            // 後視点設定
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                        // Every menu item other than Station is left to the base handler, which
                        // has already run above.
                        default:
                            return;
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
    /// バッター法丁張設置  トータルステーション 観測画面
    /// </summary>
    public class BatterRailStakeoutMeasureTSFragment : BaseStakeoutMeasureTSFragment
    {
        #region メソッド

        /// <summary>
        ///  オブジェクト生成時
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>オブジェクト</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The stakeout measurement view is built from the shared logic with the total-station
            // controller and target settings.
            return GlobalData.BatterRailLogic.GetBatterRailStakeoutMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        /// <summary>
        /// OKボタン押下時処理
        /// 手動ボタン押下時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                // 親クラス処理実行
                base.OnButtonOKClicked(sender, e);

                // As on the survey screen, the reading is copied into GlobalData.SelectData and
                // converted to a measured coordinate. The flow then returns to the map tab set
                // rather than to the stakeout point picker.
                BatterRailStakeoutMeasureTSView batterRailStakeoutMeasureTSView = Instance as BatterRailStakeoutMeasureTSView;

                // 座標値の設定
                if (batterRailStakeoutMeasureTSView != null)
                {
                    GlobalData.SelectData.TSRawData.Copy(batterRailStakeoutMeasureTSView.TSRawDataMeasured);
                    batterRailStakeoutMeasureTSView.SetMeasuredCoordinate();

                    // 対象XSection選択画面に帰る
                    BackToFragmentEx(typeof(BatterRailSelectTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
