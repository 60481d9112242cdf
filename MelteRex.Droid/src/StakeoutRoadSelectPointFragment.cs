/*
 * Drives road stakeout. An activity creates fresh stakeout and road point logic for the Road type
 * and opens a two-tab cross-section picker: a stored-section list or a user-defined section on a
 * map. Both pickers set up the cross section on GlobalData.StakeoutRoadPointLogic and open a point
 * screen chosen by the logic's StakeoutType, passing the index in ParcelableData. The point screen
 * keeps the logic's XSection in step with the view as the user steps through sections. On OK, it
 * copies the chosen StakeoutInfo into StakeoutLogic and starts measurement.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 路線の作成Fragmentクラス
    /// </summary>
    public abstract class BaseStakeoutRoadSelectPointFragment : BaseXSectionMapFragment
    {
        #region Common
        /// <summary>
        /// 継承先で生成するビューをデリゲートで返します。
        /// </summary>
        /// <param name="dataCenter">データストアの内容を取得するクラス。</param>
        /// <returns>継承先で生成した振る舞いを実装したビューのデリゲート。</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view takes the DataCenter and road point logic from GlobalData, not the
            // dataCenter argument, so it shares state with the pickers that ran before it.
            return new StakeoutRoadSelectPointView(GlobalData.DataCenter, GlobalData.StakeoutRoadPointLogic);
        }

        /// <summary>
        /// フラグメントがレジュームされた際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnResume から呼び出されます。 
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as StakeoutRoadSelectPointView;
                if (view != null)
                {
                    // The view's cross section is copied into the logic before SetupData and the
                    // setters run, so all of them see the same section the view holds after
                    // resume.
                    GlobalData.StakeoutRoadPointLogic.XSection = view.XSection;
                    view.SetupData();

                    view.SetStakeoutPoint(view.XSection);
                    // SetStakeoutType reads the cross section back from the logic, which at this
                    // point is the object just taken from the view.
                    view.SetStakeoutType(GlobalData.StakeoutRoadPointLogic.XSection);

                    // Controls are reinitialized from the updated view. Invalidate runs after the
                    // if block, so the fragment is redrawn even when Instance is not a
                    // StakeoutRoadSelectPointView.
                    ReinitializeControls(Instance);
                }

                this.Invalidate();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
        #region GUI Event

        /// <summary>
        /// オプションメニュー上でアイテムが選択された際のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StakeoutRoadSelectPointView;
                var logic = GlobalData.StakeoutRoadPointLogic;
                base.OnOptionsItemSelected(sender, e);

                StakeoutRoadSelectPointView.OptionMenuItem optionMenuItem = StakeoutRoadSelectPointView.OptionMenuItem.StationSetup;
                if (sender.GetMenuItem(out optionMenuItem))
                {
                    switch (optionMenuItem)
                    {
                        case StakeoutRoadSelectPointView.OptionMenuItem.StationSetup:
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                        // 前の中心線のXS
                        case StakeoutRoadSelectPointView.OptionMenuItem.Previous:
                            // Only when GetPrevData returns true is the new view section copied
                            // into the logic and redrawn, so the logic and the view stay on the
                            // same cross section.
                            if (view.GetPrevData())
                            {
                                logic.XSection = view.XSection;
                                this.ReDrawXSection();
                            }
                            break;
                        case StakeoutRoadSelectPointView.OptionMenuItem.Next:
                            // Next works the same way as Previous: on success, the view's new
                            // cross section is copied into the logic before the redraw.
                            if (view.GetNextData())
                            {
                                logic.XSection = view.XSection;
                                this.ReDrawXSection();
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
        #endregion
        #region Private method

        /// <summary>
        /// Draws the view's cross section into the XSection cad control and then invalidates the
        /// fragment. The hard cast means Instance must be a StakeoutRoadSelectPointView whenever
        /// this method is called.
        /// </summary>
        private void ReDrawXSection()
        {
            ((StakeoutRoadSelectPointView)Instance).OnCadControlDrawBase(CadControlImageView.XSectionCadControl);

            this.Invalidate();
        }
        #endregion
    }

    public class StakeoutRoadSelectPointFragment : BaseStakeoutRoadSelectPointFragment
    {
        /// <summary>
        /// フラグメントが開始された際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnStart から呼び出されます。 
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// OK ボタンのクリック時に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var stakeoutRoadSelectPointView = Instance as StakeoutRoadSelectPointView;
                // DoWork is synchronous here. Only when it returns true are the target info and
                // the return page written to the shared StakeoutLogic, which the measure and
                // result screens later read.
                if (stakeoutRoadSelectPointView != null && stakeoutRoadSelectPointView.DoWork())
                {
                    GlobalData.StakeoutLogic.StakeoutInfo = stakeoutRoadSelectPointView.StakeoutRoadData.StakeoutInfo;
                    // The result screens return to this type after recording, so the user comes
                    // back to point selection for the next point.
                    GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutRoadSelectPointFragment);
                    // StakeoutMeasureFragment, the total-station choice passed here, reads the
                    // StakeoutInfo target set just above.
                    await StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), true, false);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// 路線指示サブメニューActivityクラス
    /// </summary>
    [Activity]
    public class StakeoutRoadActivity : BaseActivity
    {
        #region 公開プロパティ
        /// <summary>
        /// アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Stakeout_Road; }
        }
        #endregion
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // Each start of this activity replaces both shared logic objects, so road stakeout
                // begins from fresh state using the Road stakeout type.
                GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);

                GlobalData.StakeoutRoadPointLogic = new StakeoutRoadPointLogic(GlobalData.DataCenter, CoordinateControl.StakeoutType.Road);

                // The activity opens the cross-section picker tabs directly.
                StartFragment(bundle, typeof(StakeoutRoadXSectionSelectTabFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }


    }

    public class StakeoutRoadSubMenuFragment : BaseFragment
    {
        #region 公開メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutRoadSubMenuView();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// リストビュー上でタップされたイベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                StakeoutRoadSubMenuView.MenuItem menuItem;
                if (viewDetail.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case StakeoutRoadSubMenuView.MenuItem.LineStakeout:
                        // The line and curve items both go to the same cross-section picker.
                        case StakeoutRoadSubMenuView.MenuItem.CurveStakeout:
                            StartFragment(typeof(StakeoutRoadXSectionSelectTabFragment));
                            break;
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
    /// 路線指示XS選択ActivityクラスEx
    /// </summary>
    [Activity]
    public class StakeoutRoadXSectionSelectActivity : BaseActivity
    {
        #region 公開プロパティ
        /// <summary>
        /// アプリケーションタイトルを取得します。
        /// </summary>
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Stakeout_Road; }
        }
        #endregion
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // Unlike StakeoutRoadActivity, this activity creates no logic objects; it uses
                // whatever StakeoutLogic and StakeoutRoadPointLogic are already in GlobalData.
                StartFragment(bundle, typeof(StakeoutRoadXSectionSelectTabFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }


    }

    public class StakeoutRoadXSectionSelectTabFragment : BaseTabFragment
    {
        #region Common
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent tabContent1 = new TabContent(typeof(StakeoutRoadXSectionSelectListFragment), AppResources.CommonItem_XSection);
                TabContent tabContent2 = new TabContent(typeof(StakeoutRoadXSectionSelectMapFragment), AppResources.CommonItem_XSectionUser);

                TabContentList.Add(tabContent1);
                TabContentList.Add(tabContent2);

                // The list tab (0) opens when IsXSection is true; otherwise the map tab (1) opens
                // for a user-defined section.
                CurrentTab = IsXSection(GlobalData.DataCenter) ? 0 : 1;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        static bool IsXSection(DataCenter dataCenter)
        {
            // Returns true when there is no DataCenter or no road cad control, so the list tab is
            // the default in those cases. Otherwise it returns true only if
            // XSectionDataAll.Find(0) gives a non-null entry; a null result sends the picker to
            // the map tab.
            return dataCenter == null || dataCenter.RoadCadControl == null || dataCenter.RoadCadControl.XSectionDataAll.Find(0) != null;
        }
        #endregion
    }

    public class StakeoutRoadXSectionSelectListFragment : BaseXSectionSelectFragment
    {
        #region GUI Event
        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as BaseXSectionSelectView;
                // The shared logic's cross section is set up before the selected index is read and
                // passed on.
                GlobalData.StakeoutRoadPointLogic.SetupXSection();
                ParcelableData = new ParcelableData();
                // The selected cross-section index travels to the next fragment in ParcelableData.
                ParcelableData.Index = view.GetXSectionIndex();
                // Road, XSectionOffsetPoint and any unlisted type go to road point selection; each
                // of the two observation types has its own point screen.
                switch (GlobalData.StakeoutRoadPointLogic.StakeoutType)
                {
                    case CoordinateControl.StakeoutType.Road:
                    case CoordinateControl.StakeoutType.XSectionOffsetPoint:
                    default:
                        StartFragmentEx(typeof(StakeoutRoadSelectPointFragment), ParcelableData);
                        break;
                    case CoordinateControl.StakeoutType.ObservationRoad:
                        StartFragmentEx(typeof(CogoRoadSelectPointFragment), ParcelableData);
                        break;
                    case CoordinateControl.StakeoutType.ObservationRoadOffsetPoint:
                        StartFragmentEx(typeof(SurveyAsBuiltSelectPointFragment), ParcelableData);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class StakeoutRoadXSectionSelectMapFragment : BaseXSectionUserSelectFragment
    {
        /// <summary>
        /// フラグメントが開始された際に呼び出されるイベントハンドラです。このイベントは common の BaseFragment.OnStart から呼び出されます。 
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// OK ボタンのクリック時に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // No navigation happens here; the point screen is opened from OnDoWork below.
                CalcUserXSection();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 計算完了時に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override void OnDoWork(object sender, EventArgs e)
        {
            try
            {
                // The user-defined section from the map view is set up on the shared logic before
                // navigation.
                GlobalData.StakeoutRoadPointLogic.SetupUserXSection(Instance.UserXSection);
                ParcelableData = new ParcelableData();
                // Index 0 is sent for a user-defined section, while the list picker sends the
                // index the user selected.
                ParcelableData.Index = 0;
                // The destination is chosen by StakeoutType exactly as in the list picker, so the
                // two tabs lead to the same point screens.
                switch (GlobalData.StakeoutRoadPointLogic.StakeoutType)
                {
                    case CoordinateControl.StakeoutType.Road:
                    case CoordinateControl.StakeoutType.XSectionOffsetPoint:
                    default:
                        StartFragmentEx(typeof(StakeoutRoadSelectPointFragment), ParcelableData);
                        break;
                    case CoordinateControl.StakeoutType.ObservationRoad:
                        StartFragmentEx(typeof(CogoRoadSelectPointFragment), ParcelableData);
                        break;
                    case CoordinateControl.StakeoutType.ObservationRoadOffsetPoint:
                        StartFragmentEx(typeof(SurveyAsBuiltSelectPointFragment), ParcelableData);
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
