/*
 * Tab sheet for choosing a stakeout point, with a list tab followed by a map tab. OnCreate
 * registers both tabs and stores a new DataEditCoordDetailLogic on the shared data center in
 * GlobalData, where the stakeout detail view reads it. OnResume sets the coordinate-selection
 * title on every resume.
 */
using System;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>座標一覧・地図へ移動を表示・操作するフラグメントのタブシートを定義したクラスです</summary>
    public class StakeoutCoordPointSOSelectTabFragment : BaseTabFragment
    {
        # region Methods

        /// <summary>フラグメントを作成するときに呼ばれたときの処理</summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent tabListContent = new TabContent(typeof(StakeoutCoordPointSOSelectListFragment), AppResources.CommonItem_List);
                TabContent tabMapContent = new TabContent(typeof(StakeoutCoordPointSOSelectMapFragment), AppResources.CommonItem_Map);
                // Tabs appear in the order they are added, so the list comes before the map.
                this.TabContentList.Add(tabListContent);
                this.TabContentList.Add(tabMapContent);

                // Each creation of this fragment replaces any earlier logic object with a new one.
                GlobalData.DataEditCoordDetailLogic = new DataEditCoordDetailLogic(GlobalData.DataCenter);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>フラグメント レジューム時の処理を実行します</summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                this.SetTitle(AppResources.CommonMenuItem_CoordSelect);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
    }
}
