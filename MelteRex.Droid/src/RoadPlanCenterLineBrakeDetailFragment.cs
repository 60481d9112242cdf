/*
 * Opens the break-point detail screen on the view held by GlobalData.JobLogic.RoadPlanData rather
 * than on a newly built one. It sets up its buttons once the base start-up has run.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// ブレイクポイント詳細画面
    /// </summary>
    public class RoadPlanCenterLineBrakeDetailFragment : BaseDetailFragment
    {
        #region メソッド

        #region OnCreateView

        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // インスタンスはRoadPlanDataのものを使用
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineBrakeDetailView;
        }

        #endregion OnCreateView

        #region OnStart

        /// <summary>
        /// 開始処理
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // Base start-up runs before OnVisibleButton. An exception in either step is shown
                // through MesBox rather than thrown.
                base.OnStart();

                // ボタンの表示
                OnVisibleButton();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnStart

        #endregion メソッド
    }
}
