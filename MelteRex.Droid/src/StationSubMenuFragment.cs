/*
 * This station setup submenu reads a Bool from the passed data into _isFormCtrl. Each menu item
 * first calls the view's CheckJobAndStationSetup, with true for Benchmark and BSCheck and false
 * for the others. Known point, resection and benchmark then replace their GlobalData logic object
 * with a new one built with that flag before opening their screen. BSCheck and Information create
 * nothing and open their screens directly.
 */
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.StationSubMenuView;

namespace MelteRex.Droid
{
    public class StationSubMenuFragment : BaseFragment
    {
        #region フィールド
        /// <summary>
        /// The flag is set when the passed data is read and given to each logic object this menu
        /// creates.
        /// </summary>
        private bool _isFormCtrl;
        #endregion

        #region メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationSubMenuView(dataCenter);
        }

        protected override void OnGetParcelableData()
        {
            base.OnGetParcelableData();

            // ParcelableDataを取得する
            var parcelableData = GetParcelableExtra();
            // Missing data gives false.
            var isFormCtrl = parcelableData?.Bool ?? false;
            _isFormCtrl = isFormCtrl;
        }

        /// <summary>
        /// メニュー選択イベント
        /// </summary>
        protected override void OnListView_ItemClick(Object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var view = Instance as StationSubMenuView;
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                if ((data != null) && (view != null))
                {
                    // The cast unboxes the item's data; anything that is not a MenuItem throws,
                    // and the catch shows the error.
                    switch ((MenuItem)data?.SelectItemData.Data)
                    {
                        case MenuItem.KnownPoint:
                            if (view.CheckJobAndStationSetup(false))
                            {
                                GlobalData.StationKnownPointLogicData = new StationKnownPointLogicData(GlobalData.DataCenter, _isFormCtrl);
                                StartFragment(typeof(StationKnownPointFragment));
                            }
                            break;
                        case MenuItem.ResectionPoint:
                            if (view.CheckJobAndStationSetup(false))
                            {
                                // A new instance replaces any earlier one, so every resection
                                // screen reading GlobalData.StationResectionPointLogicData starts
                                // from fresh state.
                                GlobalData.StationResectionPointLogicData = new StationResectionPointLogicData(GlobalData.DataCenter, _isFormCtrl);
                                StartFragment(typeof(StationResectionPointTabFragment));
                            }
                            break;
                        case MenuItem.Benchmark:
                            if (view.CheckJobAndStationSetup(true))
                            {
                                GlobalData.StationBenchmarkLogicData = new StationBenchmarkLogicData(GlobalData.DataCenter, _isFormCtrl);
                                StartFragment(typeof(StationBenchmarkFragment));
                            }
                            break;
                        case MenuItem.BSCheck:
                            if (view.CheckJobAndStationSetup(true))
                            {
                                StartFragment(typeof(StationBSCheckFragment));
                            }
                            break;
                        case MenuItem.Infomation:
                            if (view.CheckJobAndStationSetup(false))
                            {
                                StartFragment(typeof(StationInfomationFragment));
                            }
                            break;
                        default:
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
}
