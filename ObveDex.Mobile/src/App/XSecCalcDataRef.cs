using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// クロス幅測量画面(中心高さ)に表示するデータ
    /// </summary>
    internal class XSecCalcDataRef
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecCalcDataRef()
        {
            // -1 means no previous point has been chosen yet; real point IDs are expected to be
            // non-negative.
            PrevPointID = -1;
            ListXCalcResult = new List<XCalcResult>();
            ListCalcXSecDirect = new List<CalcXSecDirect>();
            BSName = string.Empty;
        }
        /// <summary>
        /// 前点ID
        /// </summary>
        public int PrevPointID { get; set; }
        /// <summary>
        /// 左側
        /// </summary>
        public bool LeftSide { get; set; }
        /// <summary>
        /// 基準点名
        /// </summary>
        public string BSName { get; set; }
        /// <summary>
        /// 固定標高存在
        /// </summary>
        public bool ExistBM { get; set; }
        /// <summary>
        /// フォアサイトの測線点IDから取得した
        /// </summary>
        public bool FindFWCLPoint { get; set; }
        /// <summary>
        /// 幅表示用リスト
        /// </summary>
        public List<XCalcResult> ListXCalcResult { get; set; }
        /// <summary>
        /// 方向計算用リスト
        /// </summary>
        public List<CalcXSecDirect> ListCalcXSecDirect { get; set; }
        /// <summary>
        /// リストビュー表示用
        /// </summary>
        public List<XSecAllData> ListAllData { get; set; }
    }
}
