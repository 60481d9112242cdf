/*
 * Top-level state of the SIMA road reader and writer. On import it waits for either an A00 record,
 * which enters the coordinate block, or an F00 record, which registers a new road with the context
 * and moves to SIMARoadRoadStartState. Other lines are skipped. On export it writes the G00 and
 * Z00 header lines and hands over to SIMARoadCoordStartState.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using Common;
    /// <summary>
    /// 路線データ開始状態クラス
    /// </summary>
    internal class SIMARoadStartState : SIMARoadBaseState
    {
        /// <summary>
        /// The counter is static, so it is shared by every instance and increases with every F00
        /// record read through this class.
        /// </summary>
        private static int roadNo = 0;  //路線数を保持
        /// <summary>
        /// SIMARoadStartStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadStartState()
        {
            Type = StateType.SIMA_ROAD_START;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            //先頭のA00レコードが2セット連続で書かれているデータが存在するので対応する。
            //A00
            //Z00,/ 座標 /
            //Z01,
            //A00
            Match m = new Regex(
                @"(?:\s*(?<kind>A00)\s*)" + "|" +
                @"^(:?\s*(?<kind>F00)\s*,\s*(?<roadNo>[0-9]{1,5})\s*,\s*(?<groupNo>[0-9]{1,5})\s*,(?<roadName>[^,]*),\s*(?<roadType>[1-5])\s*)").Match(strLine);
            if (m.Success)
            {
                string kind = GetString(m, KEY_KIND);
                if (kind == KIND_A00)
                {
                    // The coordinate start state ignores the A00 line and returns
                    // SIMARoadCoordState, so the following lines are read as coordinates.
                    return new SIMARoadCoordStartState().ImportExecute(context, param, strLine);
                }
                else if (kind == KIND_F00)
                {
                   // The road number stored with the road comes from this counter: for example,
                   // the third F00 read gets 3 if no earlier F00 was read in the process.
                   roadNo++;
                   int groupNo = GetInt(m, KEY_GROUP_NO);
                   string roadName = GetString(m, KEY_ROAD_NAME);
                   int enumRoadTypeTemp = GetInt(m, KEY_ROAD_TYPE);
                   SIMARoadData.RoadType type = SIMARoadData.RoadType.CENTER_LINE;

                   if (!GetRoadType(enumRoadTypeTemp, ref type))
                   {
                       //不明な路線種別は異常
                       throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                   }

                   context.AddToRoadData(new SIMARoadData(groupNo, roadNo, roadName, type));
                   return new SIMARoadRoadStartState();
                }
            }
            return this;
        }

        /// <summary>
        /// Maps the F00 road-type code to RoadType: 1 IP_LINE, 2 MAIN_LINE, 3 CENTER_LINE, 4 the
        /// left width-pile line, 5 the right one. Any other value returns false and leaves type
        /// unchanged.
        /// </summary>
        private static bool GetRoadType(int roadType, ref SIMARoadData.RoadType type)
        {
            switch (roadType)
            {
                case 1:
                    type = SIMARoadData.RoadType.IP_LINE;
                    break;
                case 2:
                    type = SIMARoadData.RoadType.MAIN_LINE;
                    break;
                case 3:
                    type = SIMARoadData.RoadType.CENTER_LINE;
                    break;
                case 4:
                    type = SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT;
                    break;
                case 5:
                    type = SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT;
                    break;
                default:
                    return false;
            }
            return true;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();
            // The header lines are written before any coordinate or road data, each ended by
            // AddCRLF, with the job name placed after the fixed G00,04 prefix.
            string strG00 = string.Format("G00,04,{0:s}", param.Job.JobName);
            stringList.Add(AddCRLF(strG00));
            stringList.Add(AddCRLF("Z00,/ SIMA路線データ /"));
            return new SIMARoadCoordStartState();
        }

    }//end of class SIMARoadStartState
}
