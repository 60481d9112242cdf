/*
 * Import state reached when a coordinate block closes; it consumes the line and returns the parser
 * to SIMARoadStartState.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 座標終了状態クラス
    /// </summary>
    internal class SIMARoadCoordEndState : SIMARoadBaseState
    {
        /// <summary>
        /// SIMARoadCoordEndStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadCoordEndState()
        {
            Type = StateType.SIMA_ROAD_COORD_END;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            // SIMARoadCoordState passes the A99 line here and its content is not examined; with
            // the start state active again, F00 or A00 records are recognized next.
            return new SIMARoadStartState();
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadCoordEndState
}
