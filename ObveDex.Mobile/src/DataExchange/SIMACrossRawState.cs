/*
 * Builds the text rows of a SIMA cross-section raw-observation export from the measurement
 * database. ExportExecute first writes the G00 and Z00 headers and an L00 job row. Then, for every
 * section, it writes an L01 summary, L02 instrument and L03 weather rows taken from the center
 * point's raw observation, one or more rows per measured point (L11, L13, L14, or L15 followed by
 * L16) and an L19 closer, and it ends with L99 and G99. Flags passed by ref between the row
 * builders decide how the first backsight row of a section is filled and which side a child point
 * inherits. Import is not supported and throws.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA断面生データ
    /// </summary>
    class SIMACrossRawState : State
    {
        #region コンストラクタ

        public SIMACrossRawState()
            : base()
        {
        }

        #endregion
        /// <summary>
        /// インポート実行
        /// </summary>
        public override State ImportExecute(Context context, DataExchangeParam param,
            string strLine)
        {
            // 本状態ではファイルのインポートはサポートしない。
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// エクスポート実行
        /// </summary>
        public override State ExportExecute(Context context, DataExchangeParam param,
            out List<string> stringList)
        {
            // The out list is assigned before the guard, so a null context, param, data center or
            // connection still returns an empty list with no rows at all.
            stringList = new List<string>();

            if (context != null &&
                param != null &&
                param.DataCenter != null &&
                param.DataCenter.DBConnection != null)
            {
                // DB接続すする
                DBConnection connection = param.DataCenter.DBConnection;

                // 作成するファイルの文字列リストを作る
                stringList = new List<string>();

                // The G00 and Z00 rows come from the shared helpers of SIMACrossRoadResultState,
                // so both SIMA exporters start with the same headers.
                SIMACrossRoadResultState.AddG00(param, ref stringList);     // G00文編集

                SIMACrossRoadResultState.AddZ00(ref stringList);            // Z00文編集

                // 工事名追加
                DbAlignment alignment = DbAlignment.SearchDB(param.DataCenter.DBConnection, param.DataCenter.Horizontal.HorizontalID);

                // The alignment found for the current horizontal ID supplies the job name; without
                // one, the job name from JobInfo is used instead.
                AddL00(param.DataCenter, alignment, ref stringList);        // L00文編集

                // 断面リストを作る
                List<DbXMeasurePnts> xmeasurePntsList = DbXMeasurePnts.GetXMeasurePntsListFromDB(connection);
                // A null section list aborts the export with ERR_NODATA, while an empty list
                // yields only the headers, L00 and the L99/G99 trailer.
                if (xmeasurePntsList == null)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }

                // 断面単位で処理
                foreach (DbXMeasurePnts xmeasurePnts in xmeasurePntsList)
                {
                    // 中心点測点リストを作る
                    List<DbXMeasurePnt> xmeasurePntList = DbXMeasurePnt.SearchDbByParentID(connection,
                        xmeasurePnts.XMeasurePntsID, null);

                    // The top-level points are those queried with a null parent ID; a section with
                    // none is skipped entirely, so no L01 to L19 block is written for it.
                    if (xmeasurePntList != null && xmeasurePntList.Count >= 1)
                    {
                        // The element Util.Find returns for index 0 of the top-level list is
                        // treated as the center point, and its raw observation supplies the L02
                        // date and the L03 temperature and pressure.
                        DbXMeasurePnt centerPnt = Util.Find(xmeasurePntList, 0);

                        AddL01(connection, xmeasurePnts, ref stringList);       // L01文編集

                        DbTSRawData tsRawData = GetDbTSRawData(connection, centerPnt);

                        AddL02(xmeasurePnts, tsRawData, ref stringList);        // L02文編集

                        AddL03(xmeasurePnts, tsRawData, ref stringList);        // L03文編集

                        // Starts true and is cleared by the first L13 or L14 row, so only the
                        // first backsight row of a section uses the fuller field layout.
                        bool startBmSite = true;    // BM部測点作成フラグ
                        // Stays true until an L11 device-height row is written; while true, the
                        // first backsight row also carries a point name and reference height.
                        bool bmPnt = true;          // BM部作成済みフラグ
                        // Starts at 1, so a child point with an empty side that comes before any
                        // sided child point is written as left.
                        int prevLeftSide = 1;       // 直前ポイントLeftSideフラグ

                        // 中心点の子ポイント取得
                        xmeasurePntList = AddChidPntList(connection, xmeasurePntList);

                        // 測点データ取得
                        foreach (DbXMeasurePnt xmeasurePnt in xmeasurePntList)
                        {
                            // The list now holds the top-level points plus every descendant,
                            // sorted by XMeasurePntID, so rows follow ascending ID order.
                            // Device-height points give L11. Backsight points give L13 when
                            // measured normally, L14 when the prism was lost, and nothing for any
                            // other state. All other points are child points and give L15 plus
                            // their L16 rows.
                            if (xmeasurePnt.PointType == DbXMeasurePnt.TYPE_DEVICE_HEIGHT)
                            {   // 器械高測定

                                // Reusing tsRawData here works only because L02 and L03 were
                                // already written from the center point's observation.
                                tsRawData = GetDbTSRawData(connection, xmeasurePnt);

                                // AddL11 clears bmPnt, which changes which fields the section's
                                // first backsight row fills.
                                AddL11(connection, xmeasurePnts, tsRawData, ref stringList,
                                    ref bmPnt);                                     // L11文編集
                            }
                            else if (xmeasurePnt.BackSight)
                            {   // 出力対象のみ

                                if (xmeasurePnt.MsrState == DbXMeasurePnt.VALUE_MEASURE_NORMAL)
                                {   // 正常測定

                                    AddL13(connection, xmeasurePnts, xmeasurePnt, bmPnt,
                                        ref stringList, ref startBmSite);           // L13文編集

                                }
                                else if (xmeasurePnt.MsrState == DbXMeasurePnt.VALUE_MEASURE_PRISM_LOST)
                                {   // プリズムロスト

                                    AddL14(connection, xmeasurePnts, xmeasurePnt, bmPnt,
                                        ref stringList, ref startBmSite);           // L14文編集
                                }

                            }
                            else
                            {   // 子ポイント

                                // AddL15 writes back the side code it used, so a later child point
                                // with an empty side inherits it.
                                AddL15(connection, xmeasurePnt, ref stringList,
                                    ref prevLeftSide);          // L15文編集

                                AddL16(connection, xmeasurePnt, ref stringList);    // L16文編集
                            }
                        }

                        // L19文ダーミー追加
                        stringList.Add(AddCRLF("L19"));
                    }
                }

                // L99文ダーミー追加
                stringList.Add(AddCRLF("L99"));

                // G99文ダーミー追加
                stringList.Add(AddCRLF("G99"));
            }

            // A null next state ends a caller's state loop such as the one in
            // SIMACrossResultContext.Export, so this state runs only once per export.
            return null;
        }

        /// <summary>
        /// L00文作成
        /// </summary>
        private static void AddL00(DataCenter dataCenter, DbAlignment alignment, ref List<string> stringList)
        {
            string jobName = string.Empty;

            // The row number field is always 1. A null name formats as an empty field, because
            // string.Format writes null arguments as empty text.
            if (alignment != null)
            {   // アライメント名を格納
                jobName = alignment.Name;
            }
            else
            {   // 作業名を格納
                jobName = dataCenter.JobInfo.JobName;
            }

            // 工事名をセットする

            string wkData = string.Format(AddCRLF("L00,{0:d},{1:s}"), 1, jobName);

            // リストに文を追加する
            stringList.Add(wkData);
        }

        /// <summary>
        /// L01文作成
        /// </summary>
        private static void AddL01(DBConnection dbConnection, DbXMeasurePnts xmeasurePnts,
            ref List<string> stringList)
        {
            // The connection is required because GetCenterHeight looks up the section's center
            // point; nothing is written for a null section.
            if (dbConnection != null && xmeasurePnts != null)
            {
                // The left height uses mode true and the right uses mode false, so with
                // HeightCenter 12.0 and a center stake length of 0.8, left is 12.0 and right is
                // 12.8.
                Distance heightCenterLeft = SIMACrossTool.GetCenterHeight(dbConnection, xmeasurePnts, true);

                Distance heightCenterRight = SIMACrossTool.GetCenterHeight(dbConnection, xmeasurePnts, false);

                // Fields are name, cumulative distance, left and right center heights, eccentric
                // distance and the fixed text "1".
                string wkData = string.Format(AddCRLF("L01,{0:s},{1:s},{2:s},"
                    + "{3:s},{4:s},{5:s}"), xmeasurePnts.Name,
                    ToStringOutput(xmeasurePnts.CumulativeDist),
                    ToStringOutput(heightCenterLeft),
                    ToStringOutput(heightCenterRight),
                    ToStringOutput(xmeasurePnts.EccentricDist),
                    "1");

                stringList.Add(wkData);
            }
        }

        /// <summary>
        /// L02文作成
        /// </summary>
        private static void AddL02(DbXMeasurePnts xmeasurePnts, DbTSRawData tsRawData, ref List<string> stringList)
        {
            // The first four arguments are null and format as empty fields, giving a row shaped
            // like "L02,,,,,machine,serial,1,observer,date". The date is the observation's MsrDate
            // as two-digit year, month and day.
            if (xmeasurePnts != null && tsRawData != null)
            {
                DateTime date = tsRawData.MsrDate;

                string wkData = string.Format(AddCRLF(
                    "L02,{0:s},{1:s},{2:s},"
                    + "{3:s},{4:s},{5:s},"
                    + "{6:s},{7:s},{8:s}"), null, null,
                    null, null, xmeasurePnts.MachineName,
                    xmeasurePnts.SerialNO, "1",
                    xmeasurePnts.Observer, date.ToString("yy/MM/dd"));

                stringList.Add(wkData);
            }
        }

        /// <summary>
        /// L03文作成
        /// </summary>
        private static void
            AddL03(DbXMeasurePnts xmeasurePnts, DbTSRawData tsRawData, ref List<string> stringList)
        {
            if (xmeasurePnts != null && tsRawData != null)
            {
                Temperature temperature = tsRawData.Temperature;

                Pressure pressure = tsRawData.Pressure;

                string weatherCode = string.Empty;

                string windScale = string.Empty;

                WeatherCode weatherCodeEnum = WeatherCode.Undefined;

                WindScale windScaleEnum = WindScale.Undefined;

                // GetWeatherInfo leaves both values Undefined when the section holds no weather or
                // wind value.
                GetWeatherInfo(xmeasurePnts, out weatherCodeEnum, out windScaleEnum);

                // Fine, Cloudy, Rain and Snow map to "1" to "4". Undefined becomes null, and any
                // other value keeps the empty string; both print as an empty field.
                switch (weatherCodeEnum)
                {
                    case WeatherCode.Undefined:
                        weatherCode = null;
                        break;
                    case WeatherCode.Fine:
                        weatherCode = "1";
                        break;
                    case WeatherCode.Cloudy:
                        weatherCode = "2";
                        break;
                    case WeatherCode.Rain:
                        weatherCode = "3";
                        break;
                    case WeatherCode.Snow:
                        weatherCode = "4";
                        break;
                }

                // The wind scale is written as the enum's integer value, so a member whose value
                // is 3 prints "3"; Undefined prints as an empty field.
                if (windScaleEnum == WindScale.Undefined)
                {
                    windScale = null;
                }
                else
                {
                    windScale = ((int)windScaleEnum).ToString();
                }

                // Temperature and pressure use their own ToString output, and the last field is
                // the fixed text "2".
                string wkData = string.Format(AddCRLF("L03,{0:s},{1:s},{2:s},"
                    + "{3:s},{4:s}"), weatherCode,
                    windScale,
                    temperature.ToString(),
                    pressure.ToString(),
                    "2");

                stringList.Add(wkData);
            }
        }

        /// <summary>
        /// 天候情報取得
        /// </summary>
        private static bool GetWeatherInfo(DbXMeasurePnts xmeasurePnts, out WeatherCode weatherCode,
            out WindScale windScale)
        {
            // Both outputs default to Undefined so the caller always gets a value. For a null
            // section the method returns false, a result AddL03 does not check.
            weatherCode = WeatherCode.Undefined;

            windScale = WindScale.Undefined;

            if (xmeasurePnts != null)
            {
                if (xmeasurePnts.WeatherCode.HasValue)
                {
                    weatherCode = xmeasurePnts.WeatherCode.Value;
                }

                if (xmeasurePnts.WindScale.HasValue)
                {
                    windScale = xmeasurePnts.WindScale.Value;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// L11文作成
        /// </summary>
        private static void AddL11(DBConnection dbConnection, DbXMeasurePnts xmeasurePnts,
            DbTSRawData tsRawData, ref List<string> stringList, ref bool bmPoint)
        {
            // tsRawData.CoordID must have a value. The coordinate found from it supplies the point
            // name and, through its Z, the height field.
            if (dbConnection != null && xmeasurePnts != null && tsRawData != null)
            {
                DbCoordinate coordinate = DbCoordinate.SearchDB(dbConnection, tsRawData.CoordID.Value);

                string pointName = string.Empty;

                string height = null;

                if (coordinate != null)
                {
                    // When the section's HeightType equals SIMACrossTool.WidthCenter (2), the
                    // fixed width-stake label replaces the coordinate's point name.
                    pointName = SIMACrossTool.GetStartPointName(coordinate.PointCtrl.PointName, xmeasurePnts.HeightType);
                    height = ToStringOutput(coordinate.CoordValue.Z);
                }

                // The remaining fields are the observation's slope distance, vertical angle and
                // Ht.
                string wkData = string.Format(AddCRLF("L11,{0:s},{1:s},{2:s},"
                    + "{3:s},{4:s}"), pointName,
                    height,
                    ToStringOutput(tsRawData.SD),
                    ToStringOutput(tsRawData.VA),
                    ToStringOutput(tsRawData.Ht));

                stringList.Add(wkData);

                // Clearing the caller's flag makes any first backsight row written after this one
                // omit the point name and reference height.
                bmPoint = false;
            }
        }

        /// <summary>
        /// L13文作成
        /// </summary>
        private static void AddL13(DBConnection dbConnection, DbXMeasurePnts xmeasurePnts,
            DbXMeasurePnt xmeasurePnt, bool bmPoint, ref List<string> stringList, ref bool first)
        {
            // Any point type that the switches below do not map leaves wkPntType at 0, and that 0
            // is written as the row's type field.
            int wkPntType = 0;

            string wkPntName = null;

            DbCoordinate coordinate;

            DbTSRawData tsRawData;

            DbStation station;

            string format = AddCRLF("L13,{0:d},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s}");

            string wkData = string.Empty;

            // Only the first backsight row of a section takes this branch. Here only ground
            // surface (1) and obstruction (3) get a type.
            if (first)
            {
                GetMeasureInfo(dbConnection, xmeasurePnt, out coordinate, out tsRawData, out station);

                switch (xmeasurePnt.PointType)
                {
                    case DbXMeasurePnt.TYPE_GROUND_SURFACE:

                        wkPntType = 1;

                        break;

                    case DbXMeasurePnt.TYPE_OBSTRUCTION:

                        wkPntType = 3;

                        break;
                }

                if (coordinate != null)
                {
                    wkPntName = coordinate.PointCtrl.PointName;
                }

                // With no earlier L11, the row carries the point name and the station's Zi; after
                // an L11, those two fields are empty. Both variants then add station Hi, stake
                // length, section width and "1".
                if (!bmPoint)
                {
                    wkData = string.Format(format, wkPntType, null, null,
                        ToStringOutput(station.Hi), ToStringOutput((Distance)xmeasurePnt.StakeLen),
                        ToStringOutput(xmeasurePnts.Width), "1");
                }
                else
                {
                    wkData = string.Format(format, wkPntType, wkPntName,
                        ToStringOutput(station.Zi), ToStringOutput(station.Hi),
                        ToStringOutput((Distance)xmeasurePnt.StakeLen), ToStringOutput(xmeasurePnts.Width), "1");
                }

                // Clearing the flag sends every later backsight row of this section to the other
                // branch.
                first = false;
            }
            else
            {
                GetMeasureInfo(dbConnection, xmeasurePnt, out coordinate, out tsRawData, out station);

                switch (xmeasurePnt.PointType)
                {
                    case DbXMeasurePnt.TYPE_GROUND_SURFACE:

                        wkPntType = 1;

                        break;

                    case DbXMeasurePnt.TYPE_UNDER_SURFACE:

                        wkPntType = 2;

                        break;


                    case DbXMeasurePnt.TYPE_OBSTRUCTION:

                        wkPntType = 3;

                        break;

                    case DbXMeasurePnt.TYPE_TIEPOINT:

                        // Tie points add 21 to their TPNumber, so TP number 2 gives type 23.
                        // Height BM points keep type 0.
                        wkPntType = xmeasurePnt.TPNumber + 21;

                        break;

                    case DbXMeasurePnt.TYPE_HEIGHT_BM:

                        break;
                }

                if (coordinate != null)
                {
                    wkPntName = coordinate.PointCtrl.PointName;
                }

                // Later rows leave the reference-height and width fields empty.
                wkData = string.Format(format, wkPntType, wkPntName, null,
                    ToStringOutput(station.Hi), ToStringOutput((Distance)xmeasurePnt.StakeLen),
                    null, "1");
            }

            // リストに文を追加する
            stringList.Add(wkData);
        }

        /// <summary>
        /// L14文作成
        /// </summary>
        private static void AddL14(DBConnection dbConnection, DbXMeasurePnts xmeasurePnts,
            DbXMeasurePnt xmeasurePnt, bool bmPoint, ref List<string> stringList, ref bool first)
        {
            int wkPntType = 0;

            string wkPntName = null;

            DbCoordinate coordinate;

            DbTSRawData tsRawData;

            DbStation station;

            string format = AddCRLF("L14,{0:d},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s},"
                    + "{7:s},{8:s},{9:d}");

            string wkData = string.Empty;

            // Unlike L13, both L14 branches write the raw slope distance, horizontal angle,
            // vertical angle and Ht rather than station heights, so the lookup happens once before
            // branching.
            GetMeasureInfo(dbConnection, xmeasurePnt, out coordinate, out tsRawData, out station);

            if (first)
            {
                switch (xmeasurePnt.PointType)
                {
                    case DbXMeasurePnt.TYPE_GROUND_SURFACE:

                        wkPntType = 1;

                        break;

                    case DbXMeasurePnt.TYPE_OBSTRUCTION:

                        wkPntType = 3;

                        break;
                }

                if (coordinate != null)
                {
                    wkPntName = SIMACrossTool.GetStartPointName(coordinate.PointCtrl.PointName, xmeasurePnts.HeightType);
                }

                // The reference height falls back to the station's Zi when the section has none.
                // The width falls back from Width to WidthInput, then to empty.
                Distance heightRef = SIMACrossTool.GetHeightRef(xmeasurePnts, station.Zi);

                Distance width = SIMACrossTool.GetWidth(xmeasurePnts);

                // As in L13, a first row written before any L11 carries the start point name
                // (possibly the width-stake label) and the reference height.
                if (!bmPoint)
                {
                    wkData = string.Format(format, wkPntType, null, null,
                        ToStringOutput(tsRawData.SD), ToStringOutput(tsRawData.HA),
                        ToStringOutput(tsRawData.VA), ToStringOutput(tsRawData.Ht),
                        ToStringOutput((Distance)xmeasurePnt.StakeLen), ToStringOutput(width), 1);
                }
                else
                {
                    wkData = string.Format(format, wkPntType, wkPntName, ToStringOutput(heightRef),
                        ToStringOutput(tsRawData.SD), ToStringOutput(tsRawData.HA),
                        ToStringOutput(tsRawData.VA), ToStringOutput(tsRawData.Ht),
                        ToStringOutput((Distance)xmeasurePnt.StakeLen), ToStringOutput(width), 1);
                }

                first = false;
            }
            else
            {
                switch (xmeasurePnt.PointType)
                {
                    case DbXMeasurePnt.TYPE_GROUND_SURFACE:

                        // A ground-surface point becomes type 30 when its TPNumber is the center
                        // value 30 and type 1 otherwise. Tie points go through GetTPNumber, so 30
                        // stays 30 and 5 becomes 26.
                        wkPntType = SIMACrossTool.GetCenterPointType(xmeasurePnt.TPNumber);

                        break;

                    case DbXMeasurePnt.TYPE_UNDER_SURFACE:

                        wkPntType = 2;

                        break;

                    case DbXMeasurePnt.TYPE_OBSTRUCTION:

                        wkPntType = 3;

                        break;

                    case DbXMeasurePnt.TYPE_TIEPOINT:

                        wkPntType = SIMACrossTool.GetTPNumber(xmeasurePnt.TPNumber);

                        break;

                    case DbXMeasurePnt.TYPE_HEIGHT_BM:

                        break;
                }

                if (coordinate != null)
                {
                    wkPntName = coordinate.PointCtrl.PointName;
                }

                // Later rows leave reference height and width empty, and the last field is always
                // 1.
                wkData = string.Format(format, wkPntType, wkPntName, null,
                    ToStringOutput(tsRawData.SD), ToStringOutput(tsRawData.HA),
                    ToStringOutput(tsRawData.VA), ToStringOutput(tsRawData.Ht),
                    ToStringOutput((Distance)xmeasurePnt.StakeLen), null, 1);
            }

            // リストに文を追加する
            stringList.Add(wkData);
        }

        /// <summary>
        /// L15文作成
        /// 子ポイント格納
        /// </summary>
        private static void AddL15(DBConnection dbConnection, DbXMeasurePnt xmeasurePnt,
            ref List<string> stringList, ref int prevLeftSide)
        {
            int wkPntType = 0;

            int wkLS = 0;

            int sortKB = 0;

            // Height BM child points are type 4 and tie points map through GetTPNumber; any other
            // type is written as 0.
            switch (xmeasurePnt.PointType)
            {
                case DbXMeasurePnt.TYPE_HEIGHT_BM:

                    wkPntType = 4;

                    break;

                case DbXMeasurePnt.TYPE_TIEPOINT:

                    wkPntType = SIMACrossTool.GetTPNumber(xmeasurePnt.TPNumber);

                    break;
            }

            // Left and out-of-range give 1, right and out-of-range-right give 2, and empty
            // inherits the previous code; unlisted values give 0. For example, sides left, empty,
            // right, empty print 1, 1, 2, 2.
            switch (xmeasurePnt.LeftSide)
            {
                case DbXMeasurePnt.VALUE_LEFT:

                    wkLS = 1;

                    break;

                case DbXMeasurePnt.VALUE_RIGHT:

                    wkLS = 2;

                    break;

                case DbXMeasurePnt.VALUE_OUTRANGE:

                    wkLS = 1;

                    break;

                case DbXMeasurePnt.VALUE_OUTRANGE_RIGHT:

                    wkLS = 2;

                    break;

                case DbXMeasurePnt.VALUE_EMPTY:

                    wkLS = prevLeftSide;

                    break;
            }

            // The code is stored even when it is 0, so a following empty side would then inherit
            // 0.
            prevLeftSide = wkLS;

            // The sort field is 1 for points flagged NoSortFlag and 0 otherwise.
            if (xmeasurePnt.NoSortFlag)
            {
                sortKB = 1;
            }

            DbTSRawData tsRawData = GetDbTSRawData(dbConnection, xmeasurePnt);

            // The two fields after stake length are always empty, and the last field is fixed at
            // 1.
            string wkData = string.Format(AddCRLF("L15,{0:d},{1:d},{2:s},{3:s},"
                + "{4:s},{5:s},{6:s},{7:s},{8:s},{9:d},{10:d}"), wkPntType,
                wkLS, ToStringOutput(tsRawData.SD), ToStringOutput(tsRawData.HA),
                ToStringOutput(tsRawData.VA), ToStringOutput(tsRawData.Ht),
                ToStringOutput((Distance)xmeasurePnt.StakeLen), null, null, sortKB, 1);

            stringList.Add(wkData);
        }

        /// <summary>
        /// L16文作成
        /// 子ポイント格納
        /// </summary>
        private static void AddL16(DBConnection dbConnection, DbXMeasurePnt xmeasurePnt,
            ref List<string> stringList)
        {
            if (dbConnection != null && xmeasurePnt != null)
            {
                // Each tape offset of the point yields one L16 row: fixed 4 and 1, offset width
                // and height, two empty fields and two fixed 1s. A point with no offsets adds
                // nothing.
                List<DbXMeasureTapeOffset> tapOffsetList = DbXMeasureTapeOffset.GetXMeasureTapeOffsetListFromDB(dbConnection, xmeasurePnt.XMeasurePntID);

                if (tapOffsetList != null)
                {
                    foreach (DbXMeasureTapeOffset tapOffset in tapOffsetList)
                    {
                        string wkData = string.Format(AddCRLF("L16,{0:d},{1:d},{2:s},"
                        + "{3:s},{4:s},{5:s},{6:d},{7:d}"), 4, 1,
                        ToStringOutput((Distance)tapOffset.OffsetW), ToStringOutput((Distance)tapOffset.OffsetH),
                        null, null, 1, 1);

                        stringList.Add(wkData);
                    }
                }
            }
        }

        /// <summary>
        /// 測定データ取得
        /// </summary>
        private static DbTSRawData GetDbTSRawData(DBConnection connection, DbXMeasurePnt xmeasurePnt)
        {
            // TSRawID must have a value; a null connection or point returns null.
            if (connection != null && xmeasurePnt != null)
            {
                return DbTSRawData.SearchDB(connection, xmeasurePnt.TSRawID.Value);
            }

            return null;
        }

        /// <summary>
        /// 座標データ、測定データ、ST構成データを取得
        /// </summary>
        private static void GetMeasureInfo(DBConnection connection, DbXMeasurePnt xmeasurePnt,
            out DbCoordinate coordinate, out DbTSRawData tsRawData, out DbStation station)
        {
            coordinate = null;

            tsRawData = null;

            station = null;

            if (xmeasurePnt != null)
            {
                // 測定データ取得
                tsRawData = GetDbTSRawData(connection, xmeasurePnt);

                // The coordinate is looked up only when the observation has a coordinate ID, so it
                // can stay null and callers then leave the point name empty. The station is always
                // looked up from StationID.
                if (tsRawData.CoordID.HasValue)
                {
                    // 座標データ取得
                    coordinate = DbCoordinate.SearchDB(connection, tsRawData.CoordID.Value);
                }

                // ST構成データ取得
                station = DbStation.SearchDB(connection, tsRawData.StationID);
            }
        }

        /// <summary>
        /// 中心点の子ポイントをソートして測点リストに追加
        /// </summary>
        private static List<DbXMeasurePnt> AddChidPntList(DBConnection connection, List<DbXMeasurePnt> xmeasurePntList)
        {
            // The caller's list is extended in place and returned. Because GetClindPntList always
            // returns a list, the combined list is always re-sorted by ascending XMeasurePntID,
            // which replaces the parent-then-child order built there.
            List<DbXMeasurePnt> childPntList = GetClindPntList(connection, xmeasurePntList);

            // 子ポイント追加
            if (childPntList != null)
            {
                foreach (DbXMeasurePnt chidPnt in childPntList)
                {
                    xmeasurePntList.Add(chidPnt);
                }

                // 子ポイント含めてソート
                xmeasurePntList.Sort(XMeasurePntID);
            }

            return xmeasurePntList;
        }

        /// <summary>
        /// 子ポイント取得
        /// </summary>
        private static List<DbXMeasurePnt> GetClindPntList(DBConnection connection, List<DbXMeasurePnt> xmeasurePntList)
        {
            // 格納用リスト
            List<DbXMeasurePnt> setPntList = new List<DbXMeasurePnt>();

            // 取得用リスト
            List<DbXMeasurePnt> getPntList = new List<DbXMeasurePnt>();

            // 孫用リスト
            List<DbXMeasurePnt> grandchildPntList = new List<DbXMeasurePnt>();

            // For each point, its direct children in the same section are fetched and the method
            // recurses on them, so children are added first and then all their descendants.
            // Example: A with children B and C, where B has child D, yields B, C, D.
            foreach (DbXMeasurePnt xmeasurePnt in xmeasurePntList)
            {
                // 子ポイントを取得
                getPntList = DbXMeasurePnt.SearchDbByParentID(connection, xmeasurePnt.XMeasurePntsID, xmeasurePnt.XMeasurePntID);

                if (getPntList != null)
                {
                    // 子ポイントが存在する場合
                    if (getPntList.Count > 0)
                    {
                        // 孫ポイントの有無を取得する
                        grandchildPntList = GetClindPntList(connection, getPntList);

                    }
                    else
                    {
                        grandchildPntList.Clear();
                    }

                    // 子ポイント挿入
                    foreach (DbXMeasurePnt childPoint in getPntList)
                    {
                        setPntList.Add(childPoint);
                    }

                    // 孫ポイントを追加する
                    if (grandchildPntList != null)
                    {
                        foreach (DbXMeasurePnt grandchildPoint in grandchildPntList)
                        {
                            setPntList.Add(grandchildPoint);
                        }
                    }
                }
            }

            return setPntList;
        }

        /// <summary>
        /// XMeasurePntIDソート用
        /// </summary>
        private static int XMeasurePntID(DbXMeasurePnt lhs, DbXMeasurePnt rhs)
        {
            // The ID difference orders ascending: IDs 7 and 4 give 3, so 4 sorts first.
            return lhs.XMeasurePntID - rhs.XMeasurePntID;
        }
    }
}
