/*
 * This submenu chooses the offset type. Creating its view also replaces
 * GlobalData.BasicMeasureOffsetLogic with a new instance, so the offset screens opened from it
 * start from fresh shared state. Choosing a menu item records the offset type on that logic object
 * and opens the matching reference-measurement screen. Vertical and radial offsets open the same
 * cylinder reference fragment and differ only in the type recorded before it starts.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

using static ObveDex.Mobile.App.BasicMeasureOffsetSubMenuView;
using static ObveDex.Mobile.App.BasicMeasureOffsetLogic;

namespace MelteRex.Droid
{
    public class BasicMeasureSubMenuFragment : BaseFragment
    {
        #region メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            GlobalData.BasicMeasureOffsetLogic = new BasicMeasureOffsetLogic(GlobalData.DataCenter);
            return new BasicMeasureOffsetSubMenuView();
        }

        /// <summary>
        /// メニュー選択イベント
        /// </summary>
        protected override void OnListView_ItemClick(Object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var data = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                MenuItem selectLevel = 0;
                // When GetMenuItem returns false, the click is ignored.
                if (data.GetMenuItem(out selectLevel))
                {
                    switch (selectLevel)
                    {
                        case MenuItem.Angle: // 角度オフセット
                            GlobalData.BasicMeasureOffsetLogic.BasicMeasureOffsetType = OffsetType.Angle;
                            StartFragment(typeof(BasicMeasureAngleOffsetMeasureRefFragment));
                            break;
                        case MenuItem.VerticalTrans:    // 鉛直方向オフセット
                            GlobalData.BasicMeasureOffsetLogic.BasicMeasureOffsetType = OffsetType.CylinderVertical;
                            // The type is set before the screen starts; it is what separates this
                            // case from the radial one, which opens the same fragment.
                            StartFragment(typeof(BasicMeasureCylinderOffsetMeasureRefFragment));
                            break;
                        case MenuItem.RadialTrans:      // 半径方向オフセット
                            GlobalData.BasicMeasureOffsetLogic.BasicMeasureOffsetType = OffsetType.CylinderRadius;
                            StartFragment(typeof(BasicMeasureCylinderOffsetMeasureRefFragment));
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
