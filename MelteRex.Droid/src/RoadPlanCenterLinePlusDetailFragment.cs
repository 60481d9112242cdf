/*
 * Shows the +distance-marker detail screen. It takes its view from the shared RoadPlanData, so
 * that object must exist before this screen opens. On start it runs the base start and then calls
 * OnVisibleButton.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// +距離標設置画面の制御処理
    /// </summary>
    public class RoadPlanCenterLinePlusDetailFragment : BaseDetailFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // RoadPlanData is not null-checked here and this call is outside any try, so a missing
            // RoadPlanData throws during view creation.
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLinePlusDetailView;
        }

        /// <summary>
        /// フラグメントが開始される時に呼ばれる
        /// </summary>
        public override void OnStart()
        {
            try
            {
                // 親処理
                base.OnStart();

                // 前データ・次データボタン非表示処理
                OnVisibleButton();
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
