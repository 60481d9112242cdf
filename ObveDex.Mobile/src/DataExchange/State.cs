/*
 * Base class for format-specific states that read and write survey point data line by line. It
 * holds the regular expressions for APA, CSV and SIMA records. It also carries the import path,
 * which checks a point's name, code and N/E/Z strings, converts them from the configured distance
 * unit, rounds them, and then inserts the point into the database or overwrites an existing one.
 * The export helpers format values in the configured units and end an output line with a
 * one-character checksum. Subclasses implement ExportExecute and may override ImportExecute and
 * GetPointName. CheckCancel turns the cancel flag on the Context into an ERR_USERABORT exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    public abstract class State
    {
        /// <summary>
        /// Read and set through the Type property. The names group by output format and by the
        /// record sections each format steps through.
        /// </summary>
        public enum StateType
        {
            APA_START,          // APA状態
            APA_COORD,          // APA状態
            APA_END,            // APA状態
            CSV_COORD,          // CSV状態
            SIMA_COORD_START,   // 情報化施工データ状態
            SIMA_COORD,         // 情報化施工データ状態
            SIMA_COORD_END,     // 情報化施工データ状態
            SIMA_ROAD_START,          // 道路形状・開始
            SIMA_ROAD_COORD_START,    // 座標値・開始
            SIMA_ROAD_COORD,          // 座標値
            SIMA_ROAD_COORD_END,      // 座標値・終了
            SIMA_ROAD_ROAD_START,         // 道路路線・開始
            SIMA_ROAD_ROAD_ATTRIBUTE,     // 路線共通管理属性
            SIMA_ROAD_ROAD_ELEM,          // 道路路線要素幾何属性
            SIMA_ROAD_ROAD_ELEM_ATTRIBUTE,// 道路路線要素幾何管理属性
            SIMA_ROAD_ROAD_SECTION,       // 道路路線横断属性
            SIMA_ROAD_ROAD_SECTION_ATTRIBUTE, // 路線横断共通管理属性
            SIMA_ROAD_ROAD_SECTION_START,     // 道路路線横断幾何属性・開始
            SIMA_ROAD_ROAD_SECTION_ELEM,          // 道路路線横断幾何属性
            SIMA_ROAD_ROAD_SECTION_ELEM_ATTRIBUTE,// 道路路線横断幾何管理属性
            SIMA_ROAD_ROAD_SECTION_END,           // 道路路線横断幾何属性・終了
            SIMA_ROAD_ROAD_END,                   // 道路路線・終了
            SIMA_ROAD_PALE_START,             // ペール杭・開始
            SIMA_ROAD_PALE_ATTRIBUTE,         // ペール杭
            SIMA_ROAD_PALE_ELEM,              // ペール杭
            SIMA_ROAD_PALE_ELEM_ATTRIBUTE,    // ペール杭
            SDR_COORD           // SDR座標値状態
        }

        #region 正規表現文字列
        // APA (器機間通信システムファイル)
        // A_ver1
        protected const string RESTR_APA_BLOCK = @"(?:\s*(?<block>[AGZ]))";
        /// <summary>
        /// Same as RESTR_APA_BLOCK, but accepts only the G block letter.
        /// </summary>
        protected const string RESTR_APA_GBLOCK = @"(?:\s*(?<block>[G]))";
        /// <summary>
        /// The version is two digits whose second digit is 1 to 9, so 01 matches and 10 does not.
        /// The trailing checksum field is optional and one or two characters long.
        /// </summary>
        protected const string RESTR_APA_BLOCK_A_VER1 = @"^(?:\s*(?<block>A)\s*,\s*(?<ver>[0-9][1-9])\s*,(\s*(?<cks>.[^,]{0,1}),)?)";
        /// <summary>
        /// Version 2 adds a name and a soft_ver made of digits and dots before the optional
        /// checksum.
        /// </summary>
        protected const string RESTR_APA_BLOCK_A_VER2 = @"^(?:\s*(?<block>A)\s*,\s*(?<ver>[0-9][1-9])\s*,\s*(?<name>[^,]*)\s*,\s*(?<soft_ver>[0-9.]*)\s*,(\s*(?<cks>.[^,]{0,1})\s*,)?)";
        // APA_Block_G
        protected const string RESTR_APA_BLOCK_G_VER1 = @"(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),))";
        /// <summary>
        /// Version 2 of the G record adds a code field after x, y and z, and the comma after code
        /// is optional.
        /// </summary>
        protected const string RESTR_APA_BLOCK_G_VER2 = @"(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),(?<code>[^,]*),?))";
        /// <summary>
        /// Splits a line of the shape AddEnd writes. For G,1,2,3,4,X followed by a comma and CRLF,
        /// the value group is G,1,2,3,4, with its trailing comma, and X is the single checksum
        /// character, optionally followed by a comma, then CRLF at the very end.
        /// </summary>
        protected const string RESTR_APA_BLOCK_G_ELSE_CKS = @"((?<value>.*,)(.{1},?))\r\n$";
        // APA_Block_Z
        protected const string RESTR_APA_BLOCK_Z = @"^(?:\s*(?<block>Z)\s*,(?<cks>.+),)";

        // CSV
        public const string RESTR_CSV_COORD =
            @"(?:(?<{0:s}>[^,]*),?(?<{1:s}>[^,]*),?(?<{2:s}>[^,]*),?(?<{3:s}>[^,]*),?(?<{4:s}>[^,]*),?(?<{5:s}>[^,]*),?(?<{6:s}>[^,]*),?(?<{7:s}>[^,]*),?(?<{8:s}>[^,]*),?(?<{9:s}>[^,]*))";
        /// <summary>
        /// Numbered-group form of RESTR_CSV_COORD: up to ten comma-separated fields in groups 1 to
        /// 10, each of which may be empty. RESTR_CSV_COORD instead takes its ten group names
        /// through the string.Format placeholders {0} to {9}.
        /// </summary>
        public const string RESTR_CSV_FORMAT = @"(?:(?<1>[^,]*),?(?<2>[^,]*),?(?<3>[^,]*),?(?<4>[^,]*),?(?<5>[^,]*),?(?<6>[^,]*),?(?<7>[^,]*),?(?<8>[^,]*),?(?<9>[^,]*),?(?<10>[^,]*))";

        // SIMA (情報化世行)
        public const string RESTR_SIMA = @"^\s*((A0[01])|(A99)|(B0[1-4])|(C0[0-4])|(C99)|(D00)|(D99)|(E0[1-3])|(E99)|(F0[03])|(F99)|(H0[01])|(H99)|(I0[0-2])|(I99)|(J0[0-8])|(J99)|(L0[0-9])|(L1[0-6])|(L19)|(L99)|(G00)|(G99)|(Z0[01]))\s*,";
        // Block_A00
        protected const string RESTR_SIMA_A00 = @"(?:\s*(?<kind>A00)\s*)";
        // Block_A01
        protected const string RESTR_SIMA_A01 = @"^(?:\s*(?<kind>A01)\s*,(?<no>[^,]*),(?<name>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*))";
        // Block_A99
        protected const string RESTR_SIMA_A99 = @"^(?:\s*(?<kind>A99))";
        // Block_B01
        protected const string RESTR_SIMA_B01 = @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))";
        // Block_B03
        protected const string RESTR_SIMA_B03 = @"^(?:\s*(?<kind>B03)\s*,(?<add>[^,]*))";
        // Block_B04
        protected const string RESTR_SIMA_B04 = @"^(?:(?<kind>B04),(?:\s*(?<no>[0-9]{0,5})\s*)?,(?:\s*(?<name>[^,]*)\s*)?,(?:\s*(?<add>[^,]*)\s*)?,(?:\s*(?<offset>[.0-9]*)\s*)?)";
        // Block_C00
        protected const string RESTR_SIMA_C00 = @"^(?:\s*(?<kind>C00)\s*,)";
        // Block_C01
        protected const string RESTR_SIMA_C01 = @"^(?:\s*(?<kind>C01)\s*,\s*(?<div>[01])\s*,(?<radius>[^,]*))";
        // Block_C02
        protected const string RESTR_SIMA_C02 = @"^(?:\s*(?<kind>C02)\s*,\s*(?<paramA>-?[.0-9]+)\s*,\s*(?<start>-?[.0-9]+)\s*,\s*(?<end>-?[.0-9]+)\s*)";
        // Block_C04
        protected const string RESTR_SIMA_C04 = @"^(?:\s*(?<kind>C04)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))";
        // Block_C99
        protected const string RESTR_SIMA_C99 = @"^(?:\s*(?<kind>C99)\s*,)";
        // Block_F00
        protected const string RESTR_SIMA_F00 = @"^(:?\s*(?<kind>F00)\s*,\s*(?<roadNo>[0-9]{1,5})\s*,\s*(?<groupNo>[0-9]{1,5})\s*,(?<roadName>[^,]*),\s*(?<roadType>[1-5])\s*)";
        // Block_F03
        protected const string RESTR_SIMA_F03 = @"^(?:\s*(?<kind>F03)\s*,(?<add>[^,]+),(?<station>[^,]*),(?<middle>[^,]*))";
        // Block_F99
        protected const string RESTR_SIMA_F99 = @"^(?:\s*(?<kind>F99)\s*,)";

        /// <summary>
        /// A run of digits with optional surrounding spaces. It is not anchored, so it can also
        /// match inside a longer string.
        /// </summary>
        protected const string RESTR_CMN_POINTNO = @"(\s*[0-9]+\s*)";
        /// <summary>
        /// Anchored check applied to the N, E and Z strings. An empty string and a lone minus sign
        /// both match, as do 12 and -0.5. A plus sign, an exponent or surrounding spaces do not.
        /// </summary>
        protected const string RESTR_CMN_COORD = @"^-?([0-9]*(\.[0-9]*)*)?$";

        #endregion
        public State.StateType Type { get; set; }

        /// <summary>
        /// Default for states that only export: any import call throws.
        /// </summary>
        public virtual State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // 本状態ではファイルのインポートはサポートしない。
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Returns an empty name unless a subclass overrides it.
        /// </summary>
        public virtual string GetPointName(string strLine, DataExchangeParam param)
        {
            return string.Empty;
        }
        /// <summary>
        /// Subclasses put their output lines into stringList and return a State.
        /// </summary>
        public abstract State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList);

        // ------------------------------------
        // インポート共通メソッド
        // ------------------------------------
        // DB座標値登録
        // trueを返すならば、Contextをスタックしない
        protected void CoordinateAddToDB(DataCenter dataCenter, Context context, DbCoordinate coordinate, ref DataExchangeParam param)
        {
            // The true or false result of the main routine is not passed back to the caller.
            CoordinateAddToDBMain(dataCenter.DBConnection, context, coordinate, ref param);
        }

        /// <summary>
        /// Returns true when the point was inserted or when an existing point was handled by
        /// UpdateToDBMain. Returns false when any argument is null or when the name search gives no
        /// list. The OverWriteAll setting is read before the update and written back after it, so a
        /// yes-to-all answer carries over to later points.
        /// </summary>
        private static bool CoordinateAddToDBMain(DBConnection dbConection, Context context, DbCoordinate coordinate, ref DataExchangeParam param)
        {
            if (dbConection != null && context != null && coordinate != null)
            {
                // 新規登録
                if (!coordinate.Exists(dbConection, coordinate.PointCtrl.PointName, SurveyCoordinate.PointType.Undefined))
                {
                    // RecDate is stamped with the UTC time only for new points; the overwrite path
                    // leaves the stored date unchanged.
                    coordinate.RecDate = System.DateTime.UtcNow;
                    coordinate.AddToDB(dbConection);
                    return true;
                }

                // 点名が同じ物を取得
                List<DbCoordinate> list = DbCoordinate.SearchDbByNameAndType(dbConection, coordinate.PointCtrl.PointName, SurveyCoordinate.PointType.Undefined);

                // 存在チェック
                if (list != null)
                {
                    // Copied to a local so UpdateToDBMain can change it by ref before it is
                    // written back to the settings.
                    bool overWriteAll = param.Settings.OverWriteAll;

                    // 上書き実行
                    if (UpdateToDBMain(dbConection, context, list, coordinate, ref overWriteAll))
                    {
                        // 全ての上書き指示を次回以降も利用するかもしれない
                        param.Settings.OverWriteAll = overWriteAll;
                        return true;
                    }
                }
            }

            return false;
        }

        // 上書き
        // trueを返すならば、Contextをスタックしない
        private static bool UpdateToDBMain(DBConnection dbConection, Context context,
                                           List<DbCoordinate> list, DbCoordinate coordinate, ref bool overWriteAll)
        {
            // リストに同じ点名が入っているはず
            DbCoordinate item = Util.Find<DbCoordinate>(list, 0);

            if (item != null)
            {
                // The existing record takes the new coordinate, data source and code in memory. It
                // reaches the database only through UpdateToDB.
                item.CoordValue = coordinate.CoordValue;
                item.DataSource = coordinate.DataSource;
                item.PointCtrl.FCode = coordinate.PointCtrl.FCode;

                // With OverWriteAll set, no question is asked and the record is written straight
                // away.
                if (overWriteAll)
                {
                    UpdateToDB(dbConection, item);
                }
                else
                {
                    // The progress timer is paused while the question boxes wait for the user and
                    // is resumed afterwards.
                    context.TimerEnable(false);

                    // If the user declines, the record is not written, but the method still
                    // returns true, so the point counts as handled. Accepting writes the record
                    // and then asks whether all later duplicates should be overwritten without
                    // asking.
                    if (ObveDex.Mobile.Common.MesBox.ShowQuestionThread(string.Format(Resources.DataExchangeMessage_OverWriteThisPoint, item.PointCtrl.PointName)))
                    {
                        UpdateToDB(dbConection, item);
                        overWriteAll = ObveDex.Mobile.Common.MesBox.ShowQuestionThread(Resources.DataExchangeMessage_OverWriteAll);
                    }

                    context.TimerEnable(true);
                }
                return true;
            }
            return false;
        }

        private static void UpdateToDB(DBConnection dbConection, DbCoordinate item)
        {
            try
            {
                item.UpdateToDB(dbConection);
            }
            catch
            {
                // Any database failure is reported as ERR_DBREGIST, and the original exception is
                // dropped.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_DBREGIST);
            }
        }

        // キャンセルチェック
        public static void CheckCancel(Context context)
        {
            // Context.Cancel is raised by ExportHandler.SetCancelFlag, and ExportHandler.Export
            // rethrows the ERR_USERABORT thrown here as a DataExchangeException.
            if (context.Cancel)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_USERABORT);
            }
        }

        /// <summary>
        /// Adds the note to the checked coordinate. A DataExchangeException from the checks is
        /// rethrown as a new one with the same Id, so only the Id reaches the caller. Other
        /// exceptions, such as a FormatException from parsing, pass through unchanged.
        /// </summary>
        protected static DbCoordinate CreateDbCoordinate(string name, string n, string e, string z, string code, string note)
        {
            try
            {
                DbCoordinate dbCoordinate = CreateDbCoordinate(name, n, e, z, code);
                dbCoordinate.Note = note;
                return dbCoordinate;
            }
            catch (DataExchangeException de)
            {
                throw new DataExchangeException(de.Id);
            }
        }

        private static DbCoordinate CreateDbCoordinate(string name, string n, string e, string z, string code)
        {
            // The string checks run first, so Double.Parse only sees strings that passed
            // RESTR_CMN_COORD.
            CheckInputString(name, n, e, z, code);

            Distance distN = StringToDistance(n);
            Distance distE = StringToDistance(e);
            Distance distZ = StringToDistance(z);

            // Completeness and range are checked on the parsed, unit-converted values, before
            // rounding.
            CheckInputDistance(distN, distE, distZ);

            Coordinate coord = new Coordinate();
            // Empty components stay DataEmpty, and present ones are rounded with RoundCalc.Round.
            // For example, N 100, E 200 and an empty Z give a point with rounded N and E and no
            // height.
            coord.N = distN.HasValue ? RoundCalc.Round(distN) : Distance.DataEmpty;
            coord.E = distE.HasValue ? RoundCalc.Round(distE) : Distance.DataEmpty;
            coord.Z = distZ.HasValue ? RoundCalc.Round(distZ) : Distance.DataEmpty;

            // PointCtrl is written without new, so the initializer sets PointName and FCode on the
            // PointCtrl instance the new DbCoordinate already holds.
            return new DbCoordinate()
            {
                CoordValue = coord,
                DataSource = DataSource.Upload,
                PointCtrl =
                        {
                            PointName = name,
                            FCode = code
                        }
            };
        }

        private static void CheckInputString(string name, string n, string e, string z, string code)
        {
            // A null or empty name is a format error.
            if (string.IsNullOrEmpty(name))
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            // Names longer than 32 characters are rejected with ERR_PTNAMELENGTH_OVER.
            if (name.Length > 32 || name.ToCharArray().Length > 255)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_PTNAMELENGTH_OVER);
            }

            // A null code is accepted, but a code longer than 32 characters is rejected with
            // ERR_CODELENGTH_OVER.
            if (code != null)
            {
                if (code.Length > 32 || code.ToCharArray().Length > 255)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_CODELENGTH_OVER);
                }
            }

            // N, E and Z must each match as a whole. For example, 12.5 passes, while 12,5 or 1e3
            // fails with ERR_FORMAT.
            Regex rStr = new Regex(RESTR_CMN_COORD);   // 座標値は空でも可
            if (!rStr.Match(n).Success)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            if (!rStr.Match(e).Success)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            if (!rStr.Match(z).Success)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
        }

        /// <summary>
        /// N and E must be both present or both empty, and at least one of N, E and Z must be
        /// present. So a point with only a height passes, while N without E fails. Each present
        /// value must lie within ±9999999.999 after StringToDistance's unit conversion; for
        /// example, N of 10000000 in meters fails with ERR_OVERRANGE.
        /// </summary>
        private static void CheckInputDistance(Distance distN, Distance distE, Distance distZ)
        {
            if (distN.HasValue && !distE.HasValue)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            else if (!distN.HasValue && distE.HasValue)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            else if (!distN.HasValue && !distE.HasValue && !distZ.HasValue)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            if (distN.HasValue)
            {
                if (distN < -9999999.999 || 9999999.999 < distN)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_OVERRANGE);
                }
            }
            if (distE.HasValue)
            {
                if (distE < -9999999.999 || 9999999.999 < distE)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_OVERRANGE);
                }
            }
            if (distZ.HasValue)
            {
                if (distZ < -9999999.999 || 9999999.999 < distZ)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_OVERRANGE);
                }
            }
        }
        

        // Match内の完全一致探索
        protected static Distance GetDistance(Match match, string key)
        {
            // A missing or blank group yields DataEmpty, because its trimmed value is empty.
            return StringToDistance(GetString(match, key));
        }

        protected static string GetString(Match match, string key)
        {
            // A group that took no part in the match has an empty Value, so this returns an empty
            // string rather than null.
            return match.Groups[key].Value.Trim();
        }

        protected static int GetInt(Match match, string key)
        {
            // Throws FormatException for an empty or non-numeric group.
            return System.Int32.Parse(GetString(match, key));
        }

        // インポート入力値が単位値に対応しているかをテストする
        protected static  Distance StringToDistance(string input)
        {
            // Null or empty input, or a DistanceUnit other than the three handled here, returns
            // DataEmpty. Feet input is converted to meters; for example, 10 with IFeet becomes
            // Distance.IFeetToMeter(10.0).
            if (!string.IsNullOrEmpty(input))
            {
                input = input.Trim();

                switch (ConstantData.DistanceUnit)
                {
                    case DistanceUnit.Meter:
                        return DoubleParse(input);
                    case DistanceUnit.IFeet:
                        return Distance.IFeetToMeter(DoubleParse(input));
                    case DistanceUnit.UFeet:
                        return Distance.UFeetToMeter(DoubleParse(input));
                }
            }

            return Distance.DataEmpty;
        }

        internal static double DoubleParse(string input)
        {
            // The input passes through NumberDecimalSeparator.Replace before Double.Parse, which
            // reads it with the current culture and throws on text such as a lone minus sign.
            return System.Double.Parse(NumberDecimalSeparator.Replace(input));
        }
        // 距離
        // エクスポート出力値が単位になっているか
        public static string ToStringOutput(Distance input)
        {
            // Uses the configured distance unit and the configured coordinate rounding.
            return ToStringOutput(input, ConstantData.DistanceUnit, ConstantData.DistanceCoordinateRound);
        }
        protected static string ToStringOutput(Distance input, DistanceUnit unit, double roundPrm)
        {
            // RoundEx formats the value in the given unit and rounding step, and its result then
            // passes through ReplaceToPeriod before it is written out.
            return NumberDecimalSeparator.ReplaceToPeriod(RoundEx.ToString(input, unit, roundPrm, false));
        }
        public static string ToStringCoordOutput(Distance input)
        {
            // Coordinates here use a fixed rounding step of 0.00001 instead of the configured
            // DistanceCoordinateRound.
            return ToStringOutput(input, ConstantData.DistanceUnit, 0.00001);
        }

        // 角度
        protected static string ToStringOutput(Angle input, AngleUnit unit, double roundPrm)
        {
            return NumberDecimalSeparator.ReplaceToPeriod(RoundEx.ToString(input, unit, roundPrm, false));
        }
        /// <summary>
        /// The angle, temperature and pressure overloads follow the same pattern: the short
        /// overload supplies the configured unit and rounding from ConstantData.
        /// </summary>
        protected static string ToStringOutput(Angle input)
        {
            return ToStringOutput(input, ConstantData.AngleUnit, ConstantData.AngleRound);
        }

        // 温度
        protected static string ToStringOutput(Temperature input, TemperatureUnit unit, double roundPrm)
        {
            return NumberDecimalSeparator.ReplaceToPeriod(RoundEx.ToString(input, unit, roundPrm, false));
        }
        protected static string ToStringOutput(Temperature input)
        {
            return ToStringOutput(input, ConstantData.TemperatureUnit, ConstantData.TemperatureRound);
        }

        // 気圧
        protected static string ToStringOutput(Pressure input, PressureUnit unit, double roundPrm)
        {
            return NumberDecimalSeparator.ReplaceToPeriod(RoundEx.ToString(input, unit, roundPrm, false));
        }
        protected static string ToStringOutput(Pressure input)
        {
            return ToStringOutput(input, ConstantData.PressureUnit, ConstantData.PressureRound);
        }

        #region パケットサイズ計算メソッド
        // パケットサイズ算出
        // 128文字のあまりを計算する。
        protected static int CheckPacketSize(string strLine)
        {
            // Returns how many characters a line has past 128. A 130-character line gives 2, while
            // a line of 128 or fewer characters, or a null or empty one, gives 0.
            if (!string.IsNullOrEmpty(strLine) && strLine.ToCharArray().Length >= 128)
                return strLine.ToCharArray().Length - 128;
            else
                return 0;
        }
        #endregion

        /// -------------------------
        ///         出力系共通
        /// -------------------------
        #region CalcCkS
        public static string CalcCkS(string value)
        {
            char ans = ' ';
            int temp = 0;
            
            // Sums the Shift_JIS bytes of value, so a double-byte character adds both of its bytes
            // to the sum.
            byte[] bytes = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(value);
            foreach (byte data in bytes)
            {
                temp += (int)data;
            }

            // Folds the sum into one of 64 printable characters from space to underscore. For
            // example, A sums to 65, 65 % 64 = 1, and adding 32 gives an exclamation mark. AB sums
            // to 131, giving 3 + 32, which is the hash sign.
            ans = (char)((temp % 64) + 32);

            return ans.ToString();
        }
        #endregion

        #region AddCRLF
        public static string AddCRLF(string input)
        {
            // Every line built this way ends with a comma followed by CRLF.
            return input + ",\r\n";
        }
        #endregion

        #region AddEnd
        protected static string AddEnd(string input)
        {
            // A null or empty line stays empty. Otherwise, the checksum of the line itself is
            // appended, followed by a comma and CRLF. For example, A,01, becomes A,01, plus
            // CalcCkS of A,01, plus a comma and CRLF.
            return string.IsNullOrEmpty(input) ? string.Empty : AddCRLF(input + State.CalcCkS(input));
        }
        #endregion

        // 座標値ID比較
        protected static int ComparisonByCoordID(DbCoordinate lhs, DbCoordinate rhs)
        {
	        // Null entries sort before any coordinate, and two nulls compare equal.
	        if ( lhs != null && rhs != null)
	        {
		        // Orders by ascending ID and returns 0 for equal IDs.
		        return (lhs.CoordID < rhs.CoordID) ? -1 : ((lhs.CoordID > rhs.CoordID) ? 1 : 0);
	        }
	        else if (lhs == null && rhs == null)
	        {
		        return 0;
	        }
	        else
	        {
		        return (lhs == null) ? -1 : 1;
	        }
        }
    }
}
