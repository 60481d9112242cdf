/*
 * Reads and writes the coordinate block of a SIMA road file. On import each A01 record becomes a
 * DbCoordinate added to the context under its point number, A99 hands control through
 * SIMARoadCoordEndState back to SIMARoadStartState, and any other line is skipped while staying in
 * this state. On export the whole coordinate list is written between A00 and A99, and the writer
 * moves on to SIMARoadRoadStartState.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.App;
    /// <summary>
    /// 座標データ状態クラス
    /// </summary>
    internal class SIMARoadCoordState : SIMARoadBaseState
    {
        /// <summary>
        /// SIMARoadCoordStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadCoordState()
        {
            Type = StateType.SIMA_ROAD_COORD;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            // A01 needs five comma-separated fields after the kind, while A99 matches on the kind
            // alone. Lines such as Z00, Z01 or a repeated A00 match neither pattern and are
            // skipped by the final return.
            Match m = new Regex(
                @"^(?:\s*(?<kind>A01)\s*,(?<no>[^,]*),(?<name>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>A99))").Match(strLine);
            if (m.Success)
            {
                string kind = GetString(m, KEY_KIND);
                if (kind == KIND_A01)
                {
                    string strName = GetString(m, KEY_NAME);
                    int intNum = GetInt(m, KEY_NO);
                    DbCoordinate coordinate = SIMACoordState.CreateDbCoordinate(m, strName);
                    context.AddToCoordinate(coordinate, intNum, param.DataCenter.PointPrefixInfo);
                    return this;
                }
                else if (kind == KIND_A99)
                {
                    return new SIMARoadCoordEndState().ImportExecute(context, param, strLine);
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();
            // When context or param is null or there are no coordinates, nothing is written, not
            // even the Z00 header, but the writer still advances to the road state.
            if ((context != null) && (param != null) && (context.CoordinateList.Count() > 0))
            {
                stringList.Add(AddCRLF("Z00,/ 座標 /"));
                stringList.Add(AddCRLF("Z01,"));

                stringList.Add(AddCRLF("A00"));
                SIMACoordState.GetA01BlockStringList(context.CoordinateList, ref stringList);
                stringList.Add(AddCRLF("A99"));
            }
            return new SIMARoadRoadStartState();
        }

    }//end of class SIMARoadCoordState
}
