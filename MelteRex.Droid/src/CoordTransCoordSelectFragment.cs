/*
 * Tab container for picking a known point for coordinate transformation, with a list tab and a map
 * tab. The tabs are registered once on creation, after the base setup. The screen title is set on
 * every resume, so it is restored each time the fragment returns to the front. Exceptions from
 * either step go to the unexpected-error message box.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標変換座標選択（タブ）Fragment</summary>
    public class CoordTransCoordSelectFragment : BaseTabFragment
    {
        /// <summary>生成処理</summary>
        /// <param name="savedInstanceState">前回保存時のデータ</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent list = new TabContent(typeof(CoordTransSelectListFragment), AppResources.CommonItem_List);
                TabContent map = new TabContent(typeof(CoordTransSelectMapFragment), AppResources.CommonItem_Map);
                // The order of these two Add calls sets the order of the list and map contents in
                // TabContentList.
                TabContentList.Add(list);
                TabContentList.Add(map);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>レジューム処理</summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                SetTitle(AppResources.CommonItem_KnownPointSelect);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
