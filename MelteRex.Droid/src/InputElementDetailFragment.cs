/*
 * Detail screen for one input element: it reuses the detail view held in the shared road plan data
 * and, once the base start logic has run, calls OnVisibleButton for the previous/next buttons,
 * reporting any exception through MesBox.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 要素入力詳細画面の制御処理
    /// </summary>
    public class InputElementDetailFragment : BaseDetailFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineInputElementDetailView;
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
