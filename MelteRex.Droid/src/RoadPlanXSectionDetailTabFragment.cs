/*
 * Builds the two-tab host for road-plan cross-section details. The point-coordinate tab and the
 * info tab are registered in OnCreate after the base setup, and each tab takes its title from the
 * TabName of its view.
 */
using System;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadPlanXSectionDetailTabFragment] 道座標-道路縦横断タブを制御するクラスです。
    /// </summary>
    public class RoadPlanXSectionDetailTabFragment : BaseTabFragment
    {
        #region 実装

        /// <summary>
        /// Fragmentの作成時の処理を行います。
        /// </summary>
        /// <param name="savedInstanceState">アクティビティが以前の状態
        /// から再初期化されるときはこのセッション内に以前このアクティビティが供給したデータです</param>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Both tabs are added after base.OnCreate. Their order in TabContentList sets the
                // tab order: point coordinates first, info second.
                TabContent RoadPlanTab1 = new TabContent(typeof(RoadPlanXSectionDetailItemFragment), ObveDex.Mobile.App.RoadPlanXSectionDetailItemView.TabName);
                TabContent RoadPlanTab2 = new TabContent(typeof(RoadPlanXSectionDetailInfoFragment), ObveDex.Mobile.App.RoadPlanXSectionDetailInfoView.TabName);
                TabContentList.Add(RoadPlanTab1);
                TabContentList.Add(RoadPlanTab2);
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
        #endregion 実装
    }
}
