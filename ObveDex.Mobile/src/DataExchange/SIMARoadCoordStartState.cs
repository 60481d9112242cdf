/*
 * Bridges the start state and the coordinate state. On import it consumes the A00 line, and on
 * export it writes nothing; both paths lead to SIMARoadCoordState.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 座標データ開始状態クラス
    /// </summary>
    internal class SIMARoadCoordStartState : SIMARoadBaseState
    {
        /// <summary>
        /// SIMARoadCoordStartStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadCoordStartState()
        {
            Type = StateType.SIMA_ROAD_COORD_START;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            return new SIMARoadCoordState();
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            // The out list is still set, left empty, because the A00 header is written by
            // SIMARoadCoordState rather than here.
            stringList = new List<string>();
            return new SIMARoadCoordState();
        }
    }//end of class SIMARoadCoordStartState
}
