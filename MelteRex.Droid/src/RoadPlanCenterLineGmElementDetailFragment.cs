/*
 * Detail screen for one plane alignment (Gm) element, built like the input element detail screen:
 * the view comes from the shared road plan data, and after base start-up OnVisibleButton sets the
 * previous/next buttons, with any exception shown through MesBox.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 平面線形要素詳細画面の制御処理
    /// </summary>
    public class RoadPlanCenterLineGmElementDetailFragment : BaseDetailFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineGmElementDetailView;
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
