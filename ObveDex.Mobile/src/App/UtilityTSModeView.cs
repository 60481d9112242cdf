/*
 * A mode-setting view that only keeps the TSControl passed to its constructor in a private
 * property. It never creates ViewList, adds no controls, and its screen initialisation does
 * nothing.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// モード設定クラス
    /// </summary>

    public class UtilityTSModeView : BaseView
    {
        #region constructor
        public UtilityTSModeView(TSControl tsControl)
        {
            this.TSControl = tsControl;
        }
        #endregion
        #region private property
        /// <summary>
        /// TSControlを取得または設定
        /// </summary>
        private TSControl TSControl { get; set; }
        #endregion
        #region public method
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
        }
        #endregion
        #endregion
    }
}
