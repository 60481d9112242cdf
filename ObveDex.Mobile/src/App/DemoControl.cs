using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// デモコントロールクラス
    /// </summary>
    internal class DemoControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tsControl">TSControlクラスのインスタンス</param>
        /// <param name="sound">サウンド有無</param>
        public DemoControl( TSControl tsControl, bool sound )
        {
            TSControl = tsControl;
            Sound = sound;

            // Starts false so a new run does not cancel a search at once; other code sets it to
            // stop SEARCH.
            SearchCancel = false;
        }

        /// <summary>
        /// TSControlクラスのインスタンス
        /// </summary>
        public TSControl TSControl { get; private set; }

        /// <summary>
        /// TsSearchOperation
        /// </summary>
        public TsSearchOperation TsSearchOperation { get; set; }

        /// <summary>
        /// サウンド有無
        /// </summary>
        public bool Sound { get; private set; }

        /// <summary>
        /// サーチ中断フラグ
        /// </summary>
        public bool SearchCancel { get; set; }
    }
}
