/*
 * Reads and writes CSV coordinate rows whose column layout comes from the CSV_Pattern setting,
 * which RESTR_CSV_FORMAT splits into column names such as Pt, X or N, Y or E, Z, Cd and note. On
 * import, each line is matched against a regex built from that layout and turned into a
 * DbCoordinate. The coordinate is then stored through CoordinateAddToDB or as a control point, and
 * the state stays itself for the next line. On export, the same layout becomes a string.Format
 * template, every selected coordinate becomes one line in a single call, and that call returns
 * null so no further state follows. GetPointName rebuilds the import regex to give the point name
 * of a line.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;


namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// A single state object handles every CSV line.
    /// </summary>
    class CSVCoordState : State
    {
        #region Constructor
        public CSVCoordState()
        {
            Type = StateType.CSV_COORD;
        }
        #endregion

        #region Methods
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // The regex is rebuilt from CSV_Pattern on each call, once per line.
            var match = new Regex(CreateRegexPattern(param.Settings.CSV_Pattern)).Match(strLine);

            if (!match.Success)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            DbCoordinate coordinate;

            try
            {
                coordinate = CreateDbCoordinate(match);
                // CSV_Coord imports go through CoordinateAddToDB; every other import format stores
                // the row as a control point.
                switch (param.ImportFormat)
                {
                    case ImportFormat.CSV_Coord:
                        CoordinateAddToDB(param.DataCenter, context, coordinate, ref param);
                        break;
                    default:
                        CoordinateAddToDBControl(param.DataCenter, context, coordinate, ref param);
                        break;
                }
            }
            catch (DataExchangeException e)
            {
                // Only the Id is carried into the new exception.
                throw new DataExchangeException(e.Id);
            }

            // Returning this keeps the same state for every row.
            return this;
        }

        /// <summary>
        /// csv基準点情報ファイルから、正規表現に必要なパターンを作成して返す
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static string CreateRegexPattern(string pattern)
        {
            // If the setting does not match RESTR_CSV_FORMAT, null is returned and no import regex
            // is built.
            var match = new Regex(RESTR_CSV_FORMAT).Match(pattern);

            if (!match.Success)
            {
                return null;
            }

            // There is one slot for each capture group, leaving out group 0, which is the whole
            // match.
            var list = new string[match.Groups.Count - 1];

            var index = 0;
            foreach (Group grp in match.Groups)
            {
                // Groups are skipped by comparing their text with the whole match, which is what
                // removes group 0 from the list.
                if (grp.Value != match.Groups["0"].Value)
                {
                    // A skipped column (-) or an unused group becomes none, so every placeholder
                    // in RESTR_CSV_COORD is still filled; for example, captures Pt, -, Z give Pt,
                    // none, Z.
                    if (grp.Value == "-" || grp.Value == "")
                        list[index] = "none";

                    else
                        list[index] = grp.Value;

                    ++index;
                }
            }
            // The string array fills RESTR_CSV_COORD by position, so slot order follows the column
            // order in the setting.
            return string.Format(RESTR_CSV_COORD, list);
        }

        /// <summary>
        /// CSV基準点情報レコードをCoordinateに変える
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        private static DbCoordinate CreateDbCoordinate(Match match)
        {
            if (match != null)
            {
                // A group that is absent from the built regex reads as an empty string, so every
                // column is optional here.
                var name = match.Groups["Pt"].Value;
                var x = match.Groups["X"].Value;
                var y = match.Groups["Y"].Value;
                var n = match.Groups["N"].Value;
                var e = match.Groups["E"].Value;
                var z = match.Groups["Z"].Value;
                var fcode = match.Groups["Cd"].Value;
                var note = match.Groups["note"].Value;

                name = name.Trim();
                x = x.Trim();
                y = y.Trim();
                n = n.Trim();
                e = e.Trim();
                z = z.Trim();
                fcode = fcode.Trim();
                note = note.Trim();

                // X falls back to N and Y falls back to E, so a layout may name the axes either
                // way. For example, a row with N=100, E=200 and no X or Y columns gives x=100 and
                // y=200.
                if (x == string.Empty)
                {
                    x = n;
                }

                if (y == string.Empty)
                {
                    y = e;
                }

                // A row with every field empty gives null, and CoordinateAddToDBControl ignores
                // null.
                if (name == string.Empty && x == string.Empty && y == string.Empty && z == string.Empty
                    && fcode == string.Empty && note == string.Empty)
                {
                    return null;
                }


                return CreateDbCoordinate(name, x, y, z, fcode, note);

            }
            return null;
        }

        /// <summary>
        /// 基準点取り込み処理
        /// </summary>
        /// <param name="coordinate"></param>
        private static void CoordinateAddToDBControl(DataCenter dataCenter, Context context, DbCoordinate coordinate, ref DataExchangeParam param)
        {
            // Null coordinates from blank rows are dropped without an error.
            if (coordinate == null)
            {
                return;
            }

            var ctrlPoint = new DbControlPoint(coordinate);

            // Existing points are looked up by point name, and only the first result is checked.
            var checkList = DbControlPoint.SearchDbByName(dataCenter.DBConnection, coordinate.PointCtrl.PointName);
            var check = Util.Find<DbControlPoint>(checkList, 0);

            // If an existing point has a non-zero ControlPointID, the stored point is updated from
            // the new row; otherwise a new control point is added.
            if (check != null && check.ControlPointID != 0)
            {
                ctrlPoint.UpdateToDB(dataCenter.DBConnection);
            }
            else
            {
                ctrlPoint.AddToDB(dataCenter.DBConnection, 8192);
            }
        }

        /// <summary>
        /// CSV基準点情報ファイル出力メイン
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();

            // The whole export happens in this one call.
            var coordinateList = GetCoordinateList(param.DataCenter, param.ExportFormat, param.ExportFilter);
            GetCSVBlockStringList(param, coordinateList, param.Settings.DspCode, ref stringList);
            // The lines are built before this check, so when no first coordinate is found,
            // ERR_NODATA is thrown and the built lines never reach the export loop.
            var coordinate = Util.Find<DbCoordinate>(coordinateList, 0);
            if (coordinate == null)
            {
                // Export対象データなし
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            // Returning null ends the state chain after this single step.
            return null;
        }

        /// <summary>
        /// エクスポート対象の座標リストを取得する
        /// </summary>
        /// <param name="exportFormat"></param>
        /// <returns></returns>
        private static List<DbCoordinate> GetCoordinateList(DataCenter dataCenter, ExportFormat exportFormat, DataExchangeParam.Export_Filter filter)
        {
            if (dataCenter != null && dataCenter.DBConnection != null)
            {
                // Cross-road export uses coordinates recorded by XRadialMeasure, sorted with
                // ComparisonByCoordID. Plain CSV_Coord export uses the same filtered selection as
                // APACoordState.
                if (exportFormat == ExportFormat.CSV_CrossRoadCoord)
                {
                    var coordList = DbCoordinate.SearchDbByRecordedFunction(dataCenter.DBConnection, RecordedFunction.XRadialMeasure);
                    if (coordList != null)
                    {
                        coordList.Sort(ComparisonByCoordID);
                        return coordList;
                    }
                }
                else if (exportFormat == ExportFormat.CSV_Coord)
                {
                    return APACoordState.GetCoordinateList(dataCenter, filter);
                }
            }
            // Any other format, a missing connection or a null search result gives null.
            return null;
        }

        /// <summary>
        /// 座標値をエクスポートの戻り値に貯める(CSVフォーマット向け)
        /// </summary>
        /// <param name="param"></param>
        /// <param name="coordinateList"></param>
        /// <param name="dspCode"></param>
        /// <param name="stringList"></param>
        private static Boolean GetCSVBlockStringList(DataExchangeParam param, List<DbCoordinate> coordinateList, Boolean dspCode, ref List<string> stringList)
        {
            if ((coordinateList != null) && (stringList != null))
            {
                // One template is built for all rows. If the template is empty, no lines are added
                // and false is returned.
                string pattern = CreateRegexPatternExport(param.Settings.CSV_Pattern, param.Settings.CoordinateOrder);

                if (!String.IsNullOrEmpty(pattern))
                {
                    foreach (DbCoordinate coordinate in coordinateList)
                    {
                        string coordinateStr = GetCSVBlockString(coordinate, pattern);
                        stringList.Add(AddCRLF(coordinateStr));
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// csv基準点情報ファイルから、正規表現に必要なパターンを作成して返す
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private static string CreateRegexPatternExport(string pattern, bool isSurvey)
        {
            if( !string.IsNullOrEmpty(pattern) )
            {
                var match = new Regex(RESTR_CSV_FORMAT).Match(pattern);
                if (match.Success)
                {
                    var buff = string.Empty;
                    // Each group i maps to a string.Format index, which GetCSVBlockString fills in
                    // the order name, N, E, Z, code, note.
                    for (var i = 1; i < match.Groups.Count; i++)
                    {
                        // Pt maps to 0, Z to 3, Cd to 4 and note to 5. isSurvey (CoordinateOrder)
                        // sets the axis order: true puts N in an X or N column and E in a Y or E
                        // column, and false swaps them. An empty group ends the loop, and any
                        // unknown name throws ERR_FORMAT.
                        if (match.Groups[i].Value == "Pt")
                            buff += "{0:s}";
                        else if (match.Groups[i].Value == "X" || match.Groups[i].Value == "N")
                            buff += (isSurvey ? "{1:s}" : "{2:s}");
                        else if (match.Groups[i].Value == "Y" || match.Groups[i].Value == "E")
                            buff += (isSurvey ? "{2:s}" : "{1:s}");
                        else if (match.Groups[i].Value == "Z")
                            buff += "{3:s}";
                        else if (match.Groups[i].Value == "Cd")
                            buff += "{4:s}";
                        else if (match.Groups[i].Value == "note")
                            buff += "{5:s}";
                        else if (match.Groups[i].Value == "-")
                        {
                            // 何もしない
                        }
                        else if (match.Groups[i].Value == "")
                            break;
                        else
                            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);

                        // A comma follows every group except the last, so Pt, -, Z gives
                        // {0:s},,{3:s}. When an empty group ends the loop, the comma added after
                        // the previous column stays, leaving a trailing comma.
                        if (i < match.Groups.Count - 1)
                            buff += ",";
                    }
                    return buff;
                }
            }
            // A null, empty or unmatched setting gives an empty template.
            return string.Empty;
        }

        /// <summary>
        /// 座標値をエクスポートの戻り値(CSVフォーマット設定用)に変える
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        private static string GetCSVBlockString(DbCoordinate coordinate, string format)
        {
            if (coordinate != null)
            {
                var ptname = coordinate.PointCtrl.PointName;
                // N, E and Z go through ToStringCoordOutput before formatting; name, code and note
                // are inserted as they are.
                var n = coordinate.CoordValue.N;
                var e = coordinate.CoordValue.E;
                var z = coordinate.CoordValue.Z;
                var fcode = coordinate.PointCtrl.FCode;
                var note = coordinate.Note;

                return string.Format(
                    format,
                    ptname,
                    ToStringCoordOutput(n),
                    ToStringCoordOutput(e),
                    ToStringCoordOutput(z),
                    fcode,
                    note);
            }
            // A null coordinate gives an empty string.
            return string.Empty;
        }

        /// <summary>
        /// 1行の文字列より、点名を返す
        /// </summary>
        /// <param name="strLine"></param>
        /// <returns></returns>
        public override string GetPointName(string strLine, DataExchangeParam param)
        {
            if (!string.IsNullOrEmpty(strLine) && param != null)
            {
                // This uses the same regex as import, so a name is returned only when the line
                // matches the configured layout. Otherwise, and for empty input, the result is an
                // empty string.
                var match = new Regex(CreateRegexPattern(param.Settings.CSV_Pattern)).Match(strLine);
                if (match.Success)
                {
                    // 点名部
                    return match.Groups["Pt"].Value.Trim();
                }
            }
            return string.Empty;
        }
        #endregion
        }
}
