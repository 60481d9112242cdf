/*
 * Stores the instrument controller given to its constructor and builds no rows; OnInitialzeView
 * does nothing.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Communications;
    using ObveDex.Mobile.Common;

    public class UtilityBubbleView : BaseView
    {
        #region コンストラクタ

        public UtilityBubbleView(TSControl tsControl)
        {
            TSControl = tsControl;
        }

        #endregion

        #region プロパティ

        private TSControl TSControl
        {
            get;
            set;
        }

        #endregion

        #region 関数

        public override void OnInitialzeView()
        {

        }

        #endregion
    }
}
