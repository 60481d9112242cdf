/*
 * Exports cross-section survey results in SIMA format in a single step; the import step throws.
 * ExportExecute writes G00 and Z00, then an I00 line for the current alignment. Next comes each
 * cross-section, ordered by cumulative distance, as an I01 line followed by one I02 line per
 * point, and the file closes with I99 and G99. Within a section, points are sorted by center-line
 * offset, pole readings are placed beside their base point, and offsets are negated for river
 * structures. If no I02 line was produced, the list is cleared and ERR_NODATA is thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA横断面成果管理クラス
    /// </summary>
    class SIMACrossRoadResultState : State
    {
        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param"></param>
        /// <param name="strLine"></param>
        /// <returns></returns>
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // Import is not supported, and any call to it throws.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param"></param>
        /// <param name="stringList"></param>
        /// <returns></returns>
        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();

            AddG00(param, ref stringList);

            AddZ00(ref stringList);

            AddI00(param, ref stringList);

            // AddMeasureData reports whether at least one I02 line was written.
            bool isExistData = AddMeasureData(param, ref stringList);

            AddI99_G99(ref stringList);
            
            // The footer is added before this check, but the whole list is still cleared, so the
            // caller never receives a file that has only a header and footer.
            if (!isExistData)
            {
                stringList.Clear();
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            // Returning null ends the state chain after this single step.
            return null;
        }

        /// <summary>
        /// G00行を追加
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stringList"></param>
        internal static void AddG00(DataExchangeParam param, ref List<string> stringList)
        {
            string format = AddCRLF("G00,{0:s},{1:s}");

            // <Jobファイル名(14バイト)>
            string outputString = string.Format(format, "04", param.Job.JobName);

            stringList.Add(outputString);
        }

        /// <summary>
        /// Z00行を追加
        /// </summary>
        /// <param name="stringList"></param>
        internal static void AddZ00(ref List<string> stringList)
        {
            string outputString = AddCRLF("Z00,/ 横断面/");

            stringList.Add(outputString);
        }

        /// <summary>
        /// I00行を追加
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stringList"></param>
        private void AddI00(DataExchangeParam param, ref List<string> stringList)
        {
            // Looks up the current alignment. If it is missing, no I00 line is written and Z00 is
            // followed directly by the section lines.
            DbAlignment horizontal = DbAlignment.SearchDB(param.DataCenter.DBConnection, param.DataCenter.Horizontal.HorizontalID);

            if (horizontal != null)
            {
                string format = AddCRLF("I00,{0:d},{1:s}");
                // The I00 sequence number is always 1 because only the current alignment is
                // exported.
                int count = 1;

                string outputString = string.Format(format, count, horizontal.Name);

                stringList.Add(outputString);
            }
        }

        /// <summary>
        /// I01行を追加
        /// </summary>
        /// <param name="param"></param>
        /// <param name="xSec"></param>
        /// <param name="stringList"></param>
        private void AddI01(DataExchangeParam param, DbXRadialMeasurePnts xSec, List<DbXSecRoadData> listData, ref List<string> stringList)
        {
            // I01 holds the section name, its cumulative distance and the center-line height,
            // which is written twice.
            string format = AddCRLF("I01,{0:2},{1:s},{2:s},{3:s}");

            Distance chainageCenter = Distance.DataEmpty;
            
            // With two or more points, the center height is interpolated between the nearest point
            // on each side of the center line. A single point's own height is used as it is,
            // whatever its offset.
            if (listData.Count >= 2)
            {
                DbXSecRoadData xSecRoadDataR = null;
                DbXSecRoadData xSecRoadDataL = null;
                foreach(DbXSecRoadData data in listData)
                {
                    // After this loop, xSecRoadDataL holds the negative offset closest to zero and
                    // xSecRoadDataR holds the non-negative offset closest to zero. Points with an
                    // empty offset are skipped.
                    SetMinCLLength(data, ref xSecRoadDataL, ref xSecRoadDataR);
                }

                chainageCenter = CalcCenterHeight(xSecRoadDataL, xSecRoadDataR);
            }
            else if (listData.Count == 1)
            {
                chainageCenter = listData[0].Height;
            }

            // With no usable offset on either side, both height fields receive DataEmpty.
            string outputString = string.Format(format, xSec.Name, ToStringOutput(xSec.CumulativeDist), ToStringCoordOutput(chainageCenter), ToStringCoordOutput(chainageCenter));

            stringList.Add(outputString);
        }

        /// <summary>
        /// 点群から最小のセンターマイナスと最小のセンタープラスを探し、設定する。
        /// </summary>
        /// <param name="data">判定するデータ</param>
        /// <param name="dataLeft">最小のセンターマイナスが入っているデータ</param>
        /// <param name="dataRight">最小のセンタープラスが入っているデータ</param>
        /// <returns></returns>
        private static bool SetMinCLLength(DbXSecRoadData data, ref DbXSecRoadData dataLeft, ref DbXSecRoadData dataRight)
        {
            if (data == null)
            {
                return false;
            }

            if (data.CLLength != Distance.DataEmpty)
            {
                // Zero counts as the right side, so a point exactly on the center line is picked
                // as the right neighbor.
                if (data.CLLength >= 0)
                {
                    if (dataRight == null)
                    {
                        // A copy is stored, so the chosen neighbor keeps its values even if the
                        // list entry changes later.
                        dataRight = new DbXSecRoadData(data);
                    }
                    else
                    {
                        // Strict less-than keeps the first of several equal offsets.
                        if (data.CLLength < dataRight.CLLength)
                        {
                            dataRight = new DbXSecRoadData(data);
                        }
                    }
                }
                else
                {
                    if (dataLeft == null)
                    {
                        dataLeft = new DbXSecRoadData(data);
                    }
                    else
                    {
                        // On the left the larger, less negative offset is closer to the center, so
                        // -1.5 replaces -4.0.
                        if (dataLeft.CLLength < data.CLLength)
                        {
                            dataLeft = new DbXSecRoadData(data);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// センター位置でのレベルを計算する。
        /// </summary>
        /// <param name="dataLeft">最小のセンターマイナスが入っているデータ</param>
        /// <param name="dataRight">最小のセンタープラスが入っているデータ</param>
        /// <returns></returns>
        private static Distance CalcCenterHeight(DbXSecRoadData dataLeft, DbXSecRoadData dataRight)
        {
            // With no valid neighbor on either side, the result is DataEmpty.
            if (dataRight == null && dataLeft == null)
            {
                return Distance.DataEmpty;
            }

            // With a neighbor on only one side, that neighbor's height is returned without
            // interpolation.
            if (dataRight != null && dataLeft == null)
            {
                return dataRight.Height;
            }

            if (dataRight == null && dataLeft != null)
            {
                return dataLeft.Height;
            }

            //
            // センター位置でのレベルを計算
            //
            Distance span = (Distance)Math.Abs(dataLeft.CLLength) + dataRight.CLLength;

            // A zero span would divide by zero, so the right neighbor's height is returned
            // instead.
            if (span == 0)
            {
                return dataRight.Height;
            }

            //   (I01行のShot間の高低差 / Shot間の距離) * Shot1からのセンターまでの距離 + Shot1のレベル
            Distance leveling = ((Distance)Math.Abs(dataLeft.CLLength) / span ) * (dataRight.Height - dataLeft.Height);
            // For example, a left offset of -2 at height 10 and a right offset of 3 at height 15
            // give a span of 5 and a leveling of (2/5)*5 = 2, so the center height is 12.
            return dataLeft.Height + leveling;
        }

        /// <summary>
        /// I02行を追加
        /// </summary>
        /// <param name="param"></param>
        /// <param name="data"></param>
        /// <param name="stringList"></param>
        private void AddI02(DataExchangeParam param, DbXSecRoadData data, ref List<string> stringList)
        {
            string format = AddCRLF("I02,{0:s},{1:s},{2:s}");
          
            // I02 holds the point name, its center-line offset and its height.
            string outputString = string.Format(format, data.PointName, ToStringCoordOutput(data.CLLength), ToStringCoordOutput(data.Height));
   
            stringList.Add(outputString);
        }

        /// <summary>
        /// $I99行、G99行を追加
        /// </summary>
        /// <param name="stringList"></param>
        private void AddI99_G99(ref List<string> stringList)
        {
            string outputString = AddCRLF("I99");

            stringList.Add(outputString);

            outputString = AddCRLF("G99");

            stringList.Add(outputString);
        }

        /// <summary>
        /// 計測データを追加
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stringList"></param>
        private bool AddMeasureData(DataExchangeParam param, ref List<string> stringList)
        {
            // existData turns true as soon as any section writes an I02 line.
            bool existData = false;
            List<DbXRadialMeasurePnts> xSecList = GetXRadialMeasurePntsList(param.DataCenter.DBConnection, param.DataCenter.Horizontal.HorizontalID);

            if (xSecList != null)
            {
                // isFirst puts the I01 line once per section, just before that section's first I02
                // line. Sections without points get neither line.
                bool isFirst = false;

                foreach (DbXRadialMeasurePnts xSec in xSecList)
                {
                    List<DbXSecRoadData> roadDataList = GetXRadialMeasurePntList(xSec, param);

                    if (roadDataList != null)
                    {
                        foreach (DbXSecRoadData roadData in roadDataList)
                        {
                            if (!isFirst)
                            {
                                // I01 is given the whole section list, including poles and negated
                                // river offsets, to work out the center height.
                                AddI01(param, xSec, roadDataList, ref stringList);
                                isFirst = true;
                            }

                            AddI02(param, roadData, ref stringList);

                            existData = true;
                        }
                    }

                    // Resetting the flag here gives the next section its own I01 line.
                    isFirst = false;
                }
            }

            return existData;
        }

        /// <summary>
        /// XRadialMeasurePntListを取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="horizontalID"></param>
        /// <returns></returns>
        private static List<DbXRadialMeasurePnts> GetXRadialMeasurePntsList(DBConnection dbConnection, int horizontalID)
        {
            // A null result passes straight through, and no sections are written.
            List<DbXRadialMeasurePnts> retList = DbXRadialMeasurePnts.GetXRadialMeasurePntsListFromDB(dbConnection, horizontalID);

            if (retList != null)
            {
                // Sections are ordered by cumulative distance using RoundCalc.Compare.
                retList.Sort(delegate(DbXRadialMeasurePnts x, DbXRadialMeasurePnts y)
                {
                    return CompareCumulativeDist(x, y);
                }
                );

                return retList;
            }

            return null;
        }

        /// <summary>
        /// 累加距離の比較
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareCumulativeDist(DbXRadialMeasurePnts x, DbXRadialMeasurePnts y)
        {
            return RoundCalc.Compare(x.CumulativeDist, y.CumulativeDist);
        }

        /// <summary>
        /// XRadialMeasurePntListを取得
        /// </summary>
        /// <param name="xSec"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private List<DbXSecRoadData> GetXRadialMeasurePntList(DbXRadialMeasurePnts xSec, DataExchangeParam param)
        {
            // This returns null when the section has no points, and such a section is skipped.
            List<DbXSecRoadData> retList = GetXRadialMeasurePntListFromDB(param, xSec.XRadialMeasurePntsID);

            if (retList != null)
            {
                // Sorting by offset happens before the poles are added, so poles sit beside their
                // base point rather than at the place their own offset would give.
                retList.Sort(delegate (DbXSecRoadData aa, DbXSecRoadData bb)
                {
                    return CompareCLLength(aa, bb);
                }
                );

                // Count is read again on every pass, so poles that were inserted are visited too.
                // They carry no DbXRadialMeasurePnt, so SetupPole passes over them. SetupPole can
                // also move i past poles it inserted in front of a point.
                for(int i = 0; i < retList.Count; i++)
                {
                    SetupPole(ref i, param, ref retList);
                }
            }
           
            // This runs after sorting and pole placement, so for river structures the negated
            // offsets end up in descending order.
            WhenStructureTypeRiver(param.DataCenter, ref retList);

            return retList;
        }
        /// <summary>
        /// CLLengthの比較
        /// </summary>
        /// <param name="aa"></param>
        /// <param name="bb"></param>
        /// <returns></returns>
        private static int CompareCLLength(DbXSecRoadData aa, DbXSecRoadData bb)
        {
            return RoundCalc.Compare(aa.CLLength, bb.CLLength);
        }

        /// <summary>
        /// ポールのセットアップ
        /// </summary>
        /// <param name="i"></param>
        /// <param name="param"></param>
        /// <param name="listData"></param>
        private static void SetupPole(ref int i, DataExchangeParam param, ref List<DbXSecRoadData> listData)
        {
            DbXSecRoadData data = listData[i];

            if (data.DbXRadialMeasurePnt != null)
            {
                if (data.DbXRadialMeasurePnt.PoleExist)
                {
                    List<DbXSecRoadData> poleDataList = GetXRadialMeasurePoleListFromDB(param, data.DbXRadialMeasurePnt.XRadialMeasurePntID);

                    if (poleDataList != null)
                    {
                        if( poleDataList.Count >= 1)
                        {
                            // ret ends up as the sign of the first pole whose OffsetW is not zero
                            // according to RoundCalc.Compare, or 0 when every pole's OffsetW is
                            // zero. That one pole decides the side for the whole group.
                            int ret = 0;
                            foreach (DbXSecRoadData pole in poleDataList)
                            {
                                // ポールのWをチェックし
                                ret = RoundCalc.Compare((Distance)pole.DbXRadialMeasurePole.OffsetW, 0.0);

                                if (ret != 0)
                                {
                                    break;
                                }
                            }

                            // <CL>□</CL>
                            if (ret >= 0)
                            {
                                // With a non-negative W, the poles go directly after the point, so
                                // [A, B] with poles P1 and P2 on A becomes [A, P1, P2, B].
                                listData.InsertRange(i + 1, poleDataList);        // 前局へ挿入
                            }
                            // <CL>□</CL>
                            else
                            {
                                // With a negative W, the poles go in front of the point in reverse
                                // order, so [A, B] becomes [P2, P1, A, B].
                                poleDataList.Reverse();                 // 前局へ挿入するので逆順に
                                listData.InsertRange(i, poleDataList);        // 後局へ挿入

                                // i moves from 0 to 2, and the loop's next value is 3, so A is not
                                // set up a second time.
                                i = i + poleDataList.Count;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 軸体区分が河川の時
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="listData"></param>
        private static void WhenStructureTypeRiver(DataCenter dataCenter, ref List<DbXSecRoadData> listData)
        {
            if (dataCenter != null && listData != null)
            {
                if (IsStructureTypeRiver(dataCenter))
                {
                    // 符号を付替え
                    foreach (DbXSecRoadData data in listData)
                    {
                        // Every offset is negated, including those of poles, so 2.5 becomes -2.5.
                        data.CLLength = (-1) * data.CLLength;
                    }
                }
            }
        }

        /// <summary>
        /// 軸体区分が河川かチェック
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static bool IsStructureTypeRiver(DataCenter dataCenter)
        {
            // Both River and PaviorRiver count as river structures.
            if (dataCenter.JobInfo.StructureType == StructureType.River ||
                dataCenter.JobInfo.StructureType == StructureType.PaviorRiver)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// XRadialMeasurePnt リストを取得
        /// </summary>
        /// <param name="param"></param>
        /// <param name="xRadialMeasurePntsID"></param>
        /// <returns></returns>
        private static List<DbXSecRoadData> GetXRadialMeasurePntListFromDB(DataExchangeParam param, int xRadialMeasurePntsID)
        {
            List<DbXRadialMeasurePnt> retList = DbXRadialMeasurePnt.GetXRadialMeasurePntListFromDB(param.DataCenter.DBConnection, xRadialMeasurePntsID);

            // A null or empty query result returns null, and the caller then writes no I01 line
            // for the section.
            if (retList != null && retList.Count > 0)
            {
                List<DbXSecRoadData> listData = new List<DbXSecRoadData>();

                foreach (DbXRadialMeasurePnt pnt in retList)
                {
                    DbXSecRoadData data = new DbXSecRoadData();

                    // 測点名称
                    data.PointName = GetPointName(param, pnt.TSRawID, pnt.GPSRawID);

                    // Only base points set DbXRadialMeasurePnt, and SetupPole checks that field to
                    // find them.
                    data.DbXRadialMeasurePnt = pnt;
                    data.CLLength = pnt.CLOffset;
                    data.Height = pnt.Height;


                    listData.Add(data);
                }

                return listData;
            }

            return null;
        }

        /// <summary>
        /// XRadialMeasurePole を取得
        /// </summary>
        /// <param name="param"></param>
        /// <param name="xRadialMeasurePntID"></param>
        /// <returns></returns>
        private static List<DbXSecRoadData> GetXRadialMeasurePoleListFromDB(DataExchangeParam param, int xRadialMeasurePntID)
        {
            // Unlike the point query, an empty pole result gives an empty list rather than null.
            List<DbXRadialMeasurePole> retList = DbXRadialMeasurePole.GetXRadialMeasurePoleListFromDB(param.DataCenter.DBConnection, xRadialMeasurePntID);

            if (retList != null)
            {
                List<DbXSecRoadData> listData = new List<DbXSecRoadData>();

                foreach (DbXRadialMeasurePole pole in retList)
                {
                    DbXSecRoadData data = new DbXSecRoadData();

                    // 測点名称
                    data.PointName = GetPointName(param, pole.TSRawID, pole.GPSRawID);

                    // Pole entries set only DbXRadialMeasurePole, so SetupPole passes over them.
                    data.DbXRadialMeasurePole = pole;
                    data.CLLength = pole.CLOffset;
                    data.Height = pole.Height;

                    listData.Add(data);

                }

                return listData;
            }

            return null;
        }

        /// <summary>
        /// 測点名称を取得
        /// </summary>
        /// <param name="param"></param>
        /// <param name="tsRawID"></param>
        /// <param name="gnssRawID"></param>
        /// <returns></returns>
        private static string GetPointName(DataExchangeParam param, int? tsRawID, int? gnssRawID)
        {
            // The result is an empty string when no raw record or name entry is found.
            string pointName = string.Empty;

            // A TS raw ID takes precedence. The GNSS ID is used only when no TS ID is present.
            if (tsRawID.HasValue)
            {
                DbTSRawData tsRaw = DbTSRawData.SearchDB(param.DataCenter.DBConnection, (int)tsRawID);

                if (tsRaw != null)
                {
                    DbPointNameControl pNameCtrl = DbPointNameControl.SearchDB(param.DataCenter.DBConnection, tsRaw.PointID);

                    if (pNameCtrl != null)
                    {
                        pointName = pNameCtrl.PointName;
                    }
                }
            }
            else if (gnssRawID.HasValue)
            {
                DbGPSRawData gnssRaw = DbGPSRawData.SearchDB(param.DataCenter.DBConnection, (int)gnssRawID);

                if (gnssRaw != null)
                {
                    DbPointNameControl pNameCtrl = DbPointNameControl.SearchDB(param.DataCenter.DBConnection, gnssRaw.PointID);

                    if (pNameCtrl != null)
                    {
                        pointName = pNameCtrl.PointName;
                    }
                }
            }

            return pointName;
        }

        /// <summary>
        /// 横断面成果画面用のデータクラス
        /// </summary>
        class DbXSecRoadData
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public DbXSecRoadData()
            {
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="input"></param>
            public DbXSecRoadData(DbXSecRoadData input)
            {
                // SetMinCLLength uses this constructor so that the chosen neighbors are separate
                // instances from the list entries.
                this.PointName = input.PointName;
                this.CLLength = input.CLLength;
                this.Height = input.Height;
                this.DbXRadialMeasurePnt = input.DbXRadialMeasurePnt;
                this.DbXRadialMeasurePole = input.DbXRadialMeasurePole;
            }

            /// <summary>
            /// 測点名称
            /// </summary>
            public string PointName { get; set; }

            /// <summary>
            /// 中心シフト
            /// </summary>
            public Distance CLLength { get; set; }

            /// <summary>
            /// 標高
            /// </summary>
            public Distance Height { get; set; }

            /// <summary>
            /// 横断面計測点
            /// </summary>
            public DbXRadialMeasurePnt DbXRadialMeasurePnt { get; set; }

            /// <summary>
            /// 横断面ポール
            /// </summary>
            public DbXRadialMeasurePole DbXRadialMeasurePole { get; set; }
        }
    }
}
