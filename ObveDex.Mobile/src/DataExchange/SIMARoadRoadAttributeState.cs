/*
 * Waits among a road's attribute records for its first point record. Every line that fails
 * RESTR_SIMA_B01 is skipped, and the first line that matches is handed unchanged to a new
 * SIMARoadRoadElemState, which starts a fresh straight section with it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 路線状態が路線属性の状態クラス
    /// </summary>
    internal class SIMARoadRoadAttributeState : SIMARoadBaseState
    {
        /// <summary>
        /// SIMARoadRoadAttributeStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadRoadAttributeState()
        {
            Type = StateType.SIMA_ROAD_ROAD_ATTRIBUTE;
        }

        /// <summary>
        /// 路線データインポート処理
        /// </summary>
        /// <param name="context">SIMA路線コンテキスト</param>
        /// <param name="param">データ交換用パラメータクラス</param>
        /// <param name="strLine">入力データ</param>
        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(RESTR_SIMA_B01).Match(strLine);
            if (match.Success)
            {
                // The same line is forwarded rather than only switching states, so this B01 point
                // is kept: it becomes the pending point of the new element state.
                return new SIMARoadRoadElemState().ImportExecute(context, param, strLine);
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }//end of class SIMARoadRoadAttributeState
}
