using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 演算結果
    /// </summary>
    internal class XCalcResult : XMsrResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XCalcResult()
            : base()
        {
            Initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // -1 in PointNameNum means no number has been assigned.
            this.ParentID = null;
            this.NoSortFlag = false;
            this.PointNameNum = -1;
        }
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="input"></param>
        public XCalcResult(XCalcResult input)
        {
            Initialize();
            // Copy does not carry PointNameNum, so a copy always starts with -1 there.
            Copy(input);
        }
        public int? ParentID { get; set; }
        /// <summary>
        /// 連続測量フラグ
        /// </summary>
        public bool NoSortFlag { get; set; }
        /// <summary>
        /// 数値
        /// </summary>
        public int PointNameNum { get; set; }
        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="input"></param>
        protected void Copy(XCalcResult input)
        {
            base.Copy(input);
            // Only the fields of this class are copied here; the base class copies its own.
            this.ParentID = input.ParentID;
            this.NoSortFlag = input.NoSortFlag;
        }
    }
}
