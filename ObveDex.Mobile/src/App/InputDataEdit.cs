/*
 * Holds one value while a dialog edits it. A call to SetData, SetDataAngle or SetDataDistance
 * stores the value's kind, bounds, unit text and rounding, and fills TextView and Data; a later
 * GetData call then checks the user's string against that stored state. GetData branches on
 * DataType. Text is checked for length, a few forbidden characters and a Shift_JIS round trip.
 * Numbers go through a sign-and-digits parse and then a range check whose bounds are converted
 * into the display unit currently chosen in ConstantData. Latitude/longitude angles take their own
 * path: the input is zero-padded to a fixed DMS layout before a regular expression splits it into
 * fields. Out-of-range values show a warning through MesBox, and whenever GetData returns false,
 * Data and TextView keep their earlier values.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GetData reads DataType, Min, Max, UnitString, IsAddUnit, Round and IsLatLon. So one of the
    /// SetData methods must run first on the same instance, and it must have returned true;
    /// otherwise GetData works with default or leftover values.
    /// </summary>
    public class InputDataEdit
    {
        /// <summary>
        /// Splits a normalized lat/lon string into sign, degrees (1 to 3 digits), minutes (2),
        /// seconds (2), a required literal point, and up to 4 fractional digits. The pattern is
        /// anchored only at the start, so anything after the fraction is ignored. NormalizeDMS pads
        /// the integer part to 7 digits, so the greedy degree group always takes 3 digits. For
        /// example, "0353030.1234" gives deg "035", min "30", sec "30", sub "1234".
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex DmsParsePattern
            = new System.Text.RegularExpressions.Regex(@"^\s*(?<sgn>[-+]{0,1})(?<deg>\d{1,3})(?<min>\d{2})(?<sec>\d{2})(?:[.]{1})(?<sub>\d{0,4}){0,1}");
        /// <summary>
        /// Upper limit that CheckValueLonLat applies to the degree field; the lower limit is 0.
        /// </summary>
        private static readonly int MAXDEG = 359;
        /// <summary>
        /// Upper limit that CheckValueLonLat applies to both the minute field and the second field.
        /// </summary>
        private static readonly int MAXMIN = 59;

        /// <summary>
        /// A full turn in radians. CheckAngle divides a radian bound by it and multiplies by 360,
        /// 400 or 6400 to reach degrees, gon or mil.
        /// </summary>
        private const double PI2 = Math.PI * 2;

        /// <summary>
        /// Kind of value being edited, chosen by GetDataType from the CLR type passed to SetData.
        /// GetData and the ToString and Check helpers branch on it.
        /// </summary>
        public enum EditDataType
        {
            /// <summary> 文字列 </summary>
            String,
            /// <summary> 距離 </summary>
            Distance,
            /// <summary> 角度 </summary>
            Angle,
            /// <summary> 温度 </summary>
            Temperature,
            /// <summary> 気圧 </summary>
            Pressure,
            /// <summary> int </summary>
            Int,
            SurveyCoordinate,
            Code,
            Double,
            Bool,
            PASSWORD,
            BOTH,
            HEIGHT,
            DISPLAY,
            /// <summary>
            /// These uppercase names are aliases: each has the same underlying value as the member
            /// it is assigned from, so a switch or comparison on either name matches the same
            /// value.
            /// </summary>
            STRING = String,
            DISTANCE = Distance,
            ANGLE = Angle,
            INTEGER = Int,
            REAL = Double,
        };


        /// <summary>
        /// Empty input is rejected unless a caller sets AcceptEmpty to true before calling GetData.
        /// </summary>
        public InputDataEdit()
        {
            AcceptEmpty = false;
        }

        #region Переменные уровня класса

        /// <summary>Тип данных редактирования</summary>
        public EditDataType DataType { get; private set; }
        /// <summary>Максимальное входное значение</summary>
        private object Max { get; set; }
        /// <summary>Минимальное входное значение</summary>
        private object Min { get; set; }
        /// <summary>Нужно ли добавлять единицы в текстбокс</summary>
        private bool IsAddUnit { get; set; }
        /// <summary>Информация о единице измерения</summary>
        private string UnitString { get; set; }
        /// <summary>Сколько десятичных разрядов оставлять в цифрах</summary>
        private double Round { get; set; }
        /// <summary>Переменная, чтобы распознать, что несколько координат</summary>
        private bool IsLatLon { get; set; }

        /// <summary>maybe for enter password</summary>
        public bool IsPassword { get;  private set; }
        /// <summary> Заголовок диалога </summary>
        public string Title { get; set; }
        /// <summary> Сообщение диалога</summary>
        public string Message { get; set; }
        /// <summary>Можно ли вводить пустое значение?</summary>
        public bool AcceptEmpty { get; set; }
        /// <summary> Данные для влияния в TextView </summary>
        public string TextView { get;  private set; }
        /// <summary> Данные прямого вывода в TextBox </summary>
        public object Data { get;  private set; }
        #endregion

        #region SetData
        /// <summary>
        /// Подготавливаем к редактированию
        /// </summary>
        public bool SetData(object data, object min, object max, Type type, string unitString, bool isPassword)
        {
            // A null value is refused before any state is touched, so the previous DataType, Min,
            // Max and TextView stay in effect.
            if (data == null) return false;
            // Данные по типу
            EditDataType dataType = (EditDataType)(-1);
            // Unsupported types leave the instance unchanged and make the call return false.
            if (GetDataType(type, ref dataType) == false) return false;

            // UnitString is stored for every kind, but only the Int and non-Distance numeric paths
            // of GetData use it when formatting TextView.
            UnitString = unitString;
            switch (dataType)
            {
                // For text, Min and Max are character-count bounds stored as int; GetData compares
                // input.Length against them.
                case EditDataType.String:
                    // Текст
                    TextView = Convert.ToString(data);
                    DataType = dataType;
                    Data = Convert.ToString(data);

                    // The bounds are converted even though the value is a string, because
                    // GetData's String branch reads them back through Convert.ToInt32.
                    Min = Convert.ToInt32(min);
                    Max = Convert.ToInt32(max);
                    IsPassword = isPassword;
                    return true;
                // Only the point's name is edited, so a successful GetData leaves a plain string
                // in Data, not a SurveyCoordinate.
                case EditDataType.SurveyCoordinate:
                    // Текст
                    TextView = ((SurveyCoordinate)data).PointName;
                    DataType = dataType;
                    Data = ((SurveyCoordinate)data).PointName;
                    Min = Convert.ToInt32(min);
                    Max = Convert.ToInt32(max);
                    return true;

                // Integer values keep int bounds, and TextView shows the bare number without a
                // unit, because this ToString overload passes no unit string.
                case EditDataType.Int:
                    TextView = ToString(Convert.ToInt32(data), dataType);
                    DataType = dataType;
                    Data = Convert.ToInt32(data);
                    Min = Convert.ToInt32(min);
                    Max = Convert.ToInt32(max);
                    return true;


                // Distance, Angle, Pressure and Temperature all land here with double bounds. A
                // plain double type is also handled here, because GetDataType maps it to Distance.
                default:
                    TextView = ToString(Convert.ToDouble(data), dataType);
                    DataType = dataType;
                    Data = Convert.ToDouble(data);
                    Min = Convert.ToDouble(min);
                    Max = Convert.ToDouble(max);
                    return true;
            }
        }

        /// <summary>
        /// Определите тип данных
        /// </summary>
        /// <param name="type"> Информация о типе </param>
        /// <returns></returns>
        private static bool GetDataType(Type type, ref EditDataType dataType)
        {
            // Type checks are exact equality, so a derived or nullable type is not recognised and
            // falls through to the failure case.
            if (type == typeof(string)) { dataType = EditDataType.String; return true; }
            if (type == typeof(Distance)) { dataType = EditDataType.Distance; return true; }
            if (type == typeof(Angle)) { dataType = EditDataType.Angle; return true; }
            if (type == typeof(Pressure)) { dataType = EditDataType.Pressure; return true; }
            if (type == typeof(Temperature)) { dataType = EditDataType.Temperature; return true; }
            //Совместимая обработка
            if (type == typeof(int)) { dataType = EditDataType.Int; return true; }
            // A raw double is treated as a distance, so it gets distance formatting and distance
            // range checks.
            if (type == typeof(double)) { dataType = EditDataType.Distance; return true; }
            if (type == typeof(SurveyCoordinate)) { dataType = EditDataType.SurveyCoordinate; return true; }

            // The out value is reset to an undefined enum value so that callers cannot mistake a
            // failed lookup for String, whose value is 0.
            dataType = (EditDataType)(-1);
            return false;
        }
        /// <summary>
        /// Formats without any unit.
        /// </summary>
        private static string ToString(double data, EditDataType dataType)
        {
            return ToString(data, dataType, false, string.Empty);
        }
        /// <summary>
        /// Formats with caller-supplied unit text but without the unit that AppResources would add.
        /// </summary>
        private static string ToString(double data, EditDataType dataType, string unitString)
        {
            return ToString(data, dataType, false, unitString);
        }
        /// <summary>
        /// Turns a stored number into display text for the given kind. A non-empty unitString
        /// replaces the unit that AppResources would add, but only for Distance and Int. Kinds not
        /// listed here, such as Double or String, produce an empty string.
        /// </summary>
        private static string ToString(double data, EditDataType dataType, bool addUnit, string unitString)
        {
            bool isAddUnitString = (string.IsNullOrEmpty(unitString) == false);

            switch (dataType)
            {
                case EditDataType.Distance:
                    // With custom unit text, the number is formatted without its own unit, and the
                    // custom text is appended after a space.
                    if (isAddUnitString == true)
                    {
                        string str = AppResources.ToString((Distance)data, false);
                        // An empty formatted number stays empty instead of becoming a lone unit
                        // such as " m".
                        if (str != string.Empty)
                        {
                            return string.Format("{0} {1}", str, unitString);
                        }
                        else
                        {
                            return str;
                        }
                    }
                    return AppResources.ToString((Distance)data, addUnit);
                case EditDataType.Angle:
                    return AppResources.ToString((Angle)data, 1.0, addUnit); // Здесь коэффициент рукоятки округления 1
                case EditDataType.Pressure:
                    return AppResources.ToString((Pressure)data, addUnit);
                case EditDataType.Temperature:
                    return AppResources.ToString((Temperature)data, addUnit);
                case EditDataType.Int:
                    // The cast truncates toward zero, so 7.9 is shown as "7"; with unitString
                    // "pcs" the result is "7 pcs".
                    int intValue = (int)data;
                    if (isAddUnitString == true)
                    {
                        return string.Format("{0} {1}", intValue.ToString(), unitString);
                    }
                    else
                    {
                        return intValue.ToString();
                    }
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// データを設定
        /// </summary>
        /// <param name="data"> データ </param>
        /// <param name="min"> 入力可能みたいな最小値 </param>
        /// <param name="max"> 入力可能みたいな最大値 </param>
        /// <param name="type"> データタイプ </param>
        /// <param name="isLatLon"> 緯度経度で入力しているのか </param>
        /// <returns></returns>
        public bool SetDataAngle(object data, object min, object max, Type type, bool isLatLon)
        {
            // Same preconditions as SetData: a null value or an unsupported type leaves the
            // instance unchanged.
            if (data == null) return false;
            // Данные по типу
            EditDataType dataType = (EditDataType)(-1);
            if (GetDataType(type, ref dataType) == false) return false;

            // TextView is built without a unit. Lat/lon values use the dedicated lat/lon formatter
            // instead of the plain angle formatter.
            TextView = ToStringAngle(Convert.ToDouble(data), false, isLatLon);
            DataType = dataType;
            Data = Convert.ToDouble(data);
            Min = Convert.ToDouble(min);
            Max = Convert.ToDouble(max);
            // Stored so that GetData later routes the input through the lat/lon DMS path rather
            // than the plain number path.
            IsLatLon = isLatLon;


            return true;
        }

        /// <summary>
        /// Угол в строку (обычный угол или широта/долгота)
        /// </summary>
        private static string ToStringAngle(double data, bool addUnit, bool isLatLon)
        {
            // A plain angle is rounded with coefficient 1 in the current angle unit; lat/lon goes
            // through ToStringLatLon.
            if (isLatLon == false)
            {
                return AppResources.ToString((Angle)data, 1.0, addUnit);
            }
            return AppResources.ToStringLatLon((Angle)data, addUnit);
        }

        /// <summary>
        /// Подготавливаем к редактированию
        /// </summary>
        public bool SetDataDistance(object data, object min, object max, Type type, bool isAddUnit, string unitString, double round)
        {
            // A null value is refused before any state is touched.
            if (data == null) return false;
            // Данные по типу
            EditDataType dataType = (EditDataType)(-1);
            if (GetDataType(type, ref dataType) == false) return true;

            // IsAddUnit, UnitString and Round are kept so that GetData can format the accepted
            // distance the same way through AppResources.ToString.
            UnitString = unitString;
            IsAddUnit = isAddUnit;
            Round = round;

            // The initial text is always formatted without a unit, whatever isAddUnit says, and is
            // rounded with the given round value.
            TextView = AppResources.ToString((Distance)Convert.ToDouble(data), false, string.Empty, round);

            DataType = dataType;
            Data = Convert.ToDouble(data);
            Min = Convert.ToDouble(min);
            Max = Convert.ToDouble(max);

            return true;
        }
        #endregion SetData

        #region GetData
        /// <summary>
        /// Получить данные
        /// </summary>
        public bool GetData(string input)
        {
            // Null is always rejected. Empty text is rejected here only when AcceptEmpty is false;
            // with AcceptEmpty true, the empty string continues to the branches below.
            if (input == null || (AcceptEmpty == false && input == string.Empty))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InputData);
                return false;
            }

            int max;
            // Text and point names share one path: a length check against the int bounds, then a
            // character check.
            if (DataType == EditDataType.String || DataType == EditDataType.SurveyCoordinate)
            {
                int min = Convert.ToInt32(Min);
                max = Convert.ToInt32(Max);
                // 範囲チェック
                if (min > input.Length || input.Length > max)
                {
                    // An empty string outside the length bounds is still accepted when AcceptEmpty
                    // is true. For example, with Min 1 and AcceptEmpty true, "" passes, while ""
                    // with AcceptEmpty false warns.
                    if ((AcceptEmpty == false) || (input != string.Empty))
                    {
                        MesBox.ShowWarning(string.Format(Properties.Resources.CommonMessage_OverLength, max.ToString()));
                        return false;
                    }
                }
                // Чек нелегальной строки
                if (CheckIllegalCharacters(input) == false)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_InvalidStringInput);
                    return false;
                }
                Data = input;
                TextView = Convert.ToString(input);
                return true;
            }

            // Integers are parsed as doubles and then truncated. For example, "3.7" parses to 3.7,
            // is range-checked as 3, and is stored as 3.
            if (DataType == EditDataType.Int)
            {
                double db = (double)Distance.DataEmpty;
                int min = Convert.ToInt32(Min);
                max = Convert.ToInt32(Max);
                // Проверка состояния и преобразование в данные
                // 範囲チェック
                if (CheckMinMax(input, min, max, 1.0, DataType, ref db) == true)
                {
                    Data = (int)db;
                    // The display text carries UnitString after a space when one was set.
                    TextView = ToString((int)db, DataType, UnitString);
                    return true;
                }
                else
                {
                    // Parse refuses an empty string, so empty input never succeeds for Int, even
                    // with AcceptEmpty true; it gets the "enter data" warning instead.
                    if ((AcceptEmpty == true) && (input == string.Empty))
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_InputData);
                        return false;
                    }
                }
                return false;
            }

            // Angles are checked by CheckMinMaxAngle, which follows either the plain angle path or
            // the lat/lon path depending on IsLatLon.
            if (DataType == EditDataType.Angle)
            {
                double max2;
                double db = (double)Angle.DataEmpty;

                double min = Convert.ToDouble(Min);
                max2 = Convert.ToDouble(Max);
                // Проверка состояния и преобразование в данные
                if (CheckMinMaxAngle(input, min, max2, IsLatLon, ref db) == true)
                {
                    // db holds the value that CheckMinMaxAngle derived, not the raw typed number,
                    // and it is stored as an Angle.
                    Data = CastByDataType(db, DataType);
                    TextView = ToStringAngle(Convert.ToDouble(db), true, IsLatLon); // Здесь коэффициент округления равен 1
                    return true;
                }
                else
                {
                    // With AcceptEmpty true, empty input is accepted: Data becomes the empty
                    // marker cast to Angle, and TextView is cleared.
                    if ((AcceptEmpty == true) && (input == string.Empty))
                    {
                        Data = CastByDataType((double)Distance.DataEmpty, DataType);
                        TextView = string.Empty;
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // Covers every remaining kind: Distance, Pressure, Temperature and Double.
                // CheckMinMax returns false for any kind without a matching check.
                double db = (double)Distance.DataEmpty;

                double min = Convert.ToDouble(Min);
                double max2 = Convert.ToDouble(Max);
                // Проверка состояния и преобразование в данные
                // 範囲チェック
                if (CheckMinMax(input, min, max2, Round, DataType, ref db) == true)
                {
                    Data = CastByDataType(db, DataType);
                    // Distances are redisplayed through the same AppResources overload as
                    // SetDataDistance, honouring IsAddUnit and Round. Other kinds append
                    // UnitString through the local ToString.
                    if (DataType == EditDataType.Distance)
                    {
                        TextView = AppResources.ToString((Distance)db, IsAddUnit, UnitString, Round);
                    }
                    else
                    {
                        TextView = ToString(db, DataType, true, UnitString);
                    }
                    return true;
                }
                else
                {
                    if ((AcceptEmpty == true) && (input == string.Empty))
                    {
                        // An accepted empty entry stores the Distance empty marker converted to
                        // the edited kind, and clears the display text.
                        Data = CastByDataType((double)Distance.DataEmpty, DataType);
                        TextView = string.Empty;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Wraps a raw double in the unit type that matches the kind. Int, Double and other kinds
        /// come back as a boxed double.
        /// </summary>
        private static object CastByDataType(double data, EditDataType type)
        {
            switch (type)
            {
                case EditDataType.Angle:
                    return (Angle)data;
                case EditDataType.Distance:
                    return (Distance)data;
                case EditDataType.Pressure:
                    return (Pressure)data;
                case EditDataType.Temperature:
                    return (Temperature)data;

                default:
                    return data;
            }
        }

        //入力データの解析--------------------------
        /// <summary>
        /// Разбираем
        /// </summary>
        /// <param name="input"> Входная строка </param>
        /// <returns></returns>
        private static bool Parse(string input, ref double data)
        {
            // Null and empty strings fail without any warning, so callers decide whether emptiness
            // is an error.
            if (string.IsNullOrEmpty(input) == false)
            {
                input = input.Trim();
                // Accepts an optional sign followed by digits with at most one decimal point;
                // spaces inside the number, exponents and a second point are refused. For example,
                // "-.5" gives sgn "-" and add ".5", so data is -0.5.
                Match match = new Regex(@"^(?<sgn>[-+]{0,1})(?<add>\d*\.{0,1}\d*)$").Match(input);
                if (match.Success == false) return false;

                string sgn = match.Groups["sgn"].Value;
                string add = match.Groups["add"].Value;

                int mul = (sgn == "-") ? -1 : 1;
                // An input of only a sign or only a point still matches. DoubleParse then turns it
                // into 0, so "+" yields 0.
                data = mul * DoubleParse(add);
                return true;
            }
            else
            {
                return false;
            }
        }
        private static bool ParseAngleLatLon(string input, ref double data)
        {
            if (string.IsNullOrEmpty(input) == false)
            {
                input = input.Trim();
                Match match = new Regex(@"^(?<sgn>[-+]{0,1})(?<add>\d*\.{0,1}\d*)\.{0,1}(?<add2>\d*)$").Match(input);
                if (match.Success == false) return false;

                string sgn = match.Groups["sgn"].Value;
                string add = match.Groups["add"].Value;
                string add2 = match.Groups["add2"].Value;

                int mul = (sgn == "-") ? -1 : 1;
                data = mul * DoubleParse(add + add2);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Check if data is a valid value when inputting data in text format
        /// </summary>
        private static bool CheckMinMax(string input, double numMin, double numMax, double round, EditDataType dataType, ref double data)
        {
            // Any exception from parsing or from the unit conversions becomes an unexpected-error
            // message and a false result, so GetData never sees it.
            try
            {
                // разделить
                if (Parse(input, ref data) == false) return false;

                switch (dataType)
                {
                    case EditDataType.Distance:
                        return CheckDistance(data, numMin, numMax, round, true);
                    case EditDataType.Pressure:
                        return CheckPressure(data, numMin, numMax, true);
                    case EditDataType.Temperature:
                        return CheckTemperature(data, numMin, numMax, true);
                    case EditDataType.Int:
                        // The value and both bounds are truncated to int before comparison, so a
                        // bound of 9.9 behaves as 9.
                        return CheckInt((int)data, (int)numMin, (int)numMax, true);
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        private static bool CheckMinMaxAngle(string input, double numMin, double numMax, bool isLatLon, ref double data)
        {
            // Plain angles must first pass the generic number syntax. In DMS mode they also need
            // valid minute and second digits, and then the input is parsed again in the current
            // angle unit.
            if (isLatLon == false)
            {
                // 分割
                if (Parse(input, ref data) == false) return false;
                input = input.Trim();
                if (ConstantData.AngleUnit == AngleUnit.DMS)
                {
                    if (CheckInputDMS(input) == false) return false;
                }
                // data receives the angle parsed in the configured unit. CheckAngle re-reads the
                // input itself for the range test.
                data = (double)ParseAngle(input, isLatLon);
                return CheckAngle(input, numMin, numMax, true);
            }
            else
            {
                // The lat/lon path skips the generic number parse. CheckValueLonLat validates the
                // field ranges, and the normalized string is then converted to radians.
                if (CheckValueLonLat(input) == false)
                {
                    return false;
                }
                else
                {
                    string strDMS = NormalizeDMS(input);
                    data = ConvertLatLonToRadian(strDMS);
                    // Only an empty normalized string yields NaN; an input the pattern cannot
                    // match gives 0 instead.
                    if (double.IsNaN(data))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion GetData

        #region Локальные функции
        /// <summary> Удалить раз единица, которая не выбрана в данные </summary>
        private static bool RemoveUnitStr(ref string input, string unitString)
        {
            if (string.IsNullOrEmpty(input) == false)
            {
                input = input.Trim();

                if (string.IsNullOrEmpty(unitString) == false)
                {
                    input = StringToolDivide.StrRev(input);
                    unitString = StringToolDivide.StrRev(unitString);
                    Match match = new Regex(string.Format(@"^(?<unit>[{0}])", unitString)).Match(input);
                    if (match.Success == true)
                    {
                        string unit = match.Groups["unit"].Value;
                        input = input.Substring(match.Index + match.Length, input.Length - match.Length);
                        input = StringToolDivide.StrRev(input);
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Проверьте данные </summary>
        private static bool CheckDistance(double data, double numMin, double numMax, double round, bool isCheck)
        {
            // numMin and numMax are taken as distances in the base unit that the Meter case uses
            // unchanged. They are converted into the display unit so that they can be compared
            // with the number as the user typed it.
            double max;
            double min;

            Distance max2 = (Distance)numMax;
            Distance min2 = (Distance)numMin;
            max = (double)max2;
            min = (double)min2;
            if (isCheck == true)
            {
                // Здесь значения печати и так далее, а данные имеют привязку метра (или с округленным значением)
                switch (ConstantData.DistanceUnit)
                {
                    case DistanceUnit.UFeet:
                        max = max2.ToUFeet();
                        min = min2.ToUFeet();
                        break;
                    case DistanceUnit.IFeet:
                        max = max2.ToIFeet();
                        min = min2.ToIFeet();
                        break;
                    case DistanceUnit.Meter:
                    default:
                        max = (double)max2;
                        min = (double)min2;
                        break;
                }
            }
            // Bounds are inclusive. On failure, round sets how many decimals the range message
            // shows.
            if (min <= data && data <= max) return true;

            ShowOverRangeMes(max, min, round);
            return false;
        }
        private static bool CheckAngle(string input, double numMin, double numMax, bool isCheck)
        {
            double max;
            double min;
            // data stays at the empty marker when the input is not a plain number, which makes the
            // range test below depend on that marker's value.
            double data = (double)Angle.DataEmpty;
            double buff = (double)Angle.DataEmpty;
            if (Parse(input, ref buff))
            {
                data = buff;
            }

            Angle max2 = (Angle)numMax;
            Angle min2 = (Angle)numMin;
            // Radian bounds become display units. For example, a max of 2π becomes 400 in gon,
            // 6400 in mil and 360 in degrees.
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.Gon:
                    max = (double)(max2 / (Angle)PI2 * (Angle)400.0);
                    min = (double)(min2 / (Angle)PI2 * (Angle)400.0);
                    break;
                case AngleUnit.Mil:
                    max = (double)(max2 / (Angle)PI2 * (Angle)6400.0);
                    min = (double)(min2 / (Angle)PI2 * (Angle)6400.0);
                    break;
                case AngleUnit.DMS:
                default:
                    max = (double)(max2 / (Angle)PI2 * (Angle)360.0);
                    min = (double)(min2 / (Angle)PI2 * (Angle)360.0);
                    // In DMS mode, the typed text is parsed as DMS and converted to decimal
                    // degrees, so that "90.3000" is compared as 90.5 degrees and not as 90.3.
                    if (ConstantData.AngleUnit == AngleUnit.DMS)
                    {
                        data = (double)(ParseAngle(input, false) / (Angle)PI2 * (Angle)360.0);
                    }
                    break;
            }
            if (min <= data && data <= max) return true;

            // The range message uses a keta value of 3 for angles.
            ShowOverRangeMes(max, min, 3);
            return false;
        }
        private static bool CheckInputDMS(string text)
        {
            // Only the digits after the first point are checked; input without a point passes.
            Match match = Regex.Match(text, @"[.]");
            if (match.Success == true)
            {
                //Число символов между первой позицией и позицией, 
                //в которой было обнаружено вхождение
                int intPos = text.Length;
                int i = match.Index + 1;
                if (intPos > i)
                {
                    string strReal = text.Substring(i, (intPos - i));
                    int intLength = strReal.Length;

                    // Three or more digits mean both minutes and seconds were typed, so two digits
                    // are checked; one or two digits mean only minutes, so only the first is
                    // checked.
                    if (intLength >= 3)
                    {
                        if (CheckInputDMS_Main(strReal, true) == false)
                        {
                            return false;
                        }
                    }
                    else if (2 == intLength || 1 == intLength)
                    {
                        if (CheckInputDMS_Main(strReal, false) == false)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        private static bool CheckInputDMS_Main(string strReal, bool mode)
        {
            // The first digit after the point must be 0 to 5. For example, "12.7000" is refused
            // because of the 7.
            if (6 <= int.Parse(strReal.Substring(0, 1)))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InvalidInput);
                return false;
            }

            if (mode != false)
            {
                // The third digit after the point must also be below 6. For example, "12.3070"
                // passes the first digit but is refused here.
                if (6 <= int.Parse(strReal.Substring(2, 1)))
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_InvalidInput);
                    return false;
                }

            }
            return true;
        }
        private static bool CheckPressure(double data, double numMin, double numMax, bool isCheck)
        {
            double max;
            double min;

            Pressure max2 = (Pressure)numMax;
            Pressure min2 = (Pressure)numMin;
            // Bounds are given in the unit of the HechtPascal/default case and are converted to
            // mmHg or inHg when that is the display unit.
            switch (ConstantData.PressureUnit)
            {
                case PressureUnit.MillimeterHg:
                    max = max2.ToMillimeterHg();
                    min = min2.ToMillimeterHg();
                    break;
                case PressureUnit.InchHg:
                    max = max2.ToInchHg();
                    min = min2.ToInchHg();
                    break;
                case PressureUnit.HechtPascal:
                default:
                    max = (double)max2;
                    min = (double)min2;
                    break;
            }
            if (min <= data && data <= max) return true;

            // Pressure ranges are shown with a keta value of 0.0.
            ShowOverRangeMes(max, min, 0.0);
            return false;
        }
        private static bool CheckTemperature(double data, double numMin, double numMax, bool isCheck)
        {
            double max;
            double min;

            Temperature max2 = (Temperature)numMax;
            Temperature min2 = (Temperature)numMin;
            // Bounds are given in the unit of the Celsius/default case and are converted to
            // Fahrenheit when that is the display unit.
            switch (ConstantData.TemperatureUnit)
            {
                case TemperatureUnit.Fahrenheit:
                    max = max2.ToFahrenheit();
                    min = min2.ToFahrenheit();
                    break;
                case TemperatureUnit.Celsius:
                default:
                    max = (double)max2;
                    min = (double)min2;
                    break;
            }
            if (min <= data && data <= max) return true;

            ShowOverRangeMes(max, min, 0.0);
            return false;
        }
        private static bool CheckInt(int data, int numMin, int numMax, bool isCheck)
        {
            // Every caller passes true, so the range test always runs there.
            if (isCheck == false) return true;

            if (numMin <= data && data <= numMax) return true;

            ShowOverRangeMes(numMax, numMin, 0.0);
            return false;
        }

        /// <summary>
        /// Double способ преобразования
        /// Преобразование точек
        /// </summary>
        /// <param name="input"> Входная строка </param>
        /// <returns></returns>
        private static double DoubleParse(string input)
        {
            // The decimal separator is normalized first. A bare leading or trailing point is
            // padded so that ".5" becomes "0.5" and "5." becomes "5.0".
            string dbl = NumberDecimalSeparator.Replace(input);

            if (dbl.StartsWith(".")) dbl = "0" + dbl;
            if (dbl.EndsWith(".")) dbl = dbl + "0";
            try
            {
                // Double.Parse follows the current culture. Any failure, including an empty
                // string, quietly gives 0.0 instead of an error.
                return Double.Parse(dbl);
            }
            catch
            {
                return 0.0;
            }
        }
        /// <summary>
        /// Turns typed text into an Angle. Plain angles are first reformatted by RoundEx in the
        /// configured unit and rounding; lat/lon strings are read directly as DMS. An empty string
        /// or any parse exception gives Angle.DataEmpty.
        /// </summary>
        private static Angle ParseAngle(string input, bool isLatLon)
        {
            Angle angle = Angle.DataEmpty;

            if (isLatLon == false)
            {
                string inputReal = RoundEx.ToString(input, ConstantData.AngleUnit, ConstantData.AngleRound, false);
                if (inputReal == string.Empty)
                {
                    angle = Angle.DataEmpty;
                }
                else
                {
                    try
                    {
                        angle = Angle.Parse(inputReal, ConstantData.AngleUnit);
                    }
                    catch
                    {
                        angle = Angle.DataEmpty;
                    }
                }
            }
            else        // here is LatLon
            {
                if (input == string.Empty)
                {
                    angle = Angle.DataEmpty;
                }
                else
                {
                    try
                    {
                        angle = Angle.Parse(input, AngleUnit.DMS);
                    }
                    catch
                    {
                        angle = Angle.DataEmpty;
                    }
                }
            }
            return angle;
        }

        /// <summary>
        /// Вне диапазона, чтобы показать, что подсказка
        /// </summary>
        private static void ShowOverRangeMes(double max, double min, double keta)
        {
            string format = Properties.Resources.CommonMessage_OverRange2; //"Out of range {0} ~ {1}";
            // keta is turned into a count of decimals through RoundEx and used as a fixed-point
            // format. For example, if that count is 3, the bounds print as "0.000" and "360.000".
            string strketa = string.Format("f{0}", RoundEx.GetRountPrmKeta(keta));
            MesBox.ShowWarning(string.Format(format, min.ToString(strketa), max.ToString(strketa)));
        }

        /// <summary>Converts an angle string in DMS format to a radian value</summary>
        /// <param name="angleString">DMS format : sddd.mmss.sss</param>
        /// <returns>DMS format angle to radian.</returns>
        private static double ConvertLatLonToRadian(string angleString)
        {
            // An empty string yields NaN, which CheckMinMaxAngle treats as failure. A string the
            // pattern cannot match returns 0 instead.
            if (string.IsNullOrEmpty(angleString)) return double.NaN;
            double result = 0;
            int sign;
            int degree = 0;
            int minute = 0;
            int second = 0;
            double sub = 0;

            Match matcher = DmsParsePattern.Match(angleString);
            if (matcher.Success == true)
            {
                // Only an explicit "-" makes the value negative; "+" or no sign both give 1.
                sign = (!string.IsNullOrEmpty(matcher.Groups["sgn"].Value) && matcher.Groups["sgn"].Value == "-") ? -1 : 1;
                int intDeg = int.Parse(matcher.Groups["deg"].Value);
                // The minutes group is read into degree and the seconds group into minute; second
                // is never assigned and stays 0 in the sum below.
                degree = !string.IsNullOrEmpty(matcher.Groups["min"].Value) ? int.Parse(matcher.Groups["min"].Value) : 0;
                minute = !string.IsNullOrEmpty(matcher.Groups["sec"].Value) ? int.Parse(matcher.Groups["sec"].Value) : 0;
                string strDecimalSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // The fractional digits become a fraction of a second by building "0" + separator
                // + digits in the current culture. For example, sub "25" gives 0.25.
                sub = !string.IsNullOrEmpty(matcher.Groups["sub"].Value) ? double.Parse("0" + strDecimalSep + matcher.Groups["sub"].Value) : 0;

                // Everything is combined into signed total seconds before DmsToRadian. For
                // example, "0353030.5000" gives 35·3600 + 30·60 + 30 + 0.5 = 127830.5, with sign
                // +1.
                result = Angle.DmsToRadian((intDeg * 3600 + degree * 60 + minute + (double)second + sub) * sign);
            }
            return result;
        }
        private static bool CheckValueLonLat(string angleString)
        {
            // null or Empty
            if (string.IsNullOrEmpty(angleString)) return false;

            // Normalizing first makes short inputs such as "353030" match the fixed-width pattern,
            // by padding them to "0353030.0000".
            angleString = NormalizeDMS(angleString);
            Match matcher = DmsParsePattern.Match(angleString);
            bool result = matcher.Success;

            if (result == true)
            {
                // Each field is checked separately against inclusive limits: degrees 0 to 359,
                // minutes and seconds 0 to 59. For example, "3606000" fails on both degrees and
                // minutes.
                if (!CheckValue(Util.GetIntVal(matcher.Groups["deg"].Value), MAXDEG, 0))
                {
                    result = false;
                }
                if (!CheckValue(int.Parse(matcher.Groups["min"].Value), MAXMIN, 0))
                {
                    result = false;
                }
                if (!CheckValue(int.Parse(matcher.Groups["sec"].Value), MAXMIN, 0))
                {
                    result = false;
                }
            }
            // One range warning is shown whatever field failed, and also when the pattern did not
            // match at all.
            if (result == false)
            {
                string msg = string.Format(Properties.Resources.CommonMessage_OverRange2, 0, "359°59′59″.9999"); // OverRange 0 ~ 359°59′59″.9999 
                MesBox.ShowWarning(msg);
            }
            return result;
        }
        private static bool CheckValue(int val, int max, int min)
        {
            if (val < min) return false;
            if (val > max) return false;
            return true;
        }
        /// <summary>
        /// Left-pads the part before the first point with zeros to 7 characters and then fixes the
        /// fraction. With no point, ".0000" is appended. With one point, the whole number is
        /// rounded to 4 decimals and its fraction is reused. In every other case the input is
        /// returned unchanged.
        /// </summary>
        private static string NormalizeDMS(string value)
        {
            string[] strArray = value.Split('.');
            string degreeStr = string.Empty;
            if (strArray[0].Length < 7)
            {
                int diff = 7 - strArray[0].Length;
                for (int i = 0; i < diff; i++)
                {
                    degreeStr += "0";
                }
                degreeStr += strArray[0];
            }
            else
            {
                degreeStr = strArray[0];
            }

            if (strArray.Length == 1)
            {
                return degreeStr + ".0000";
            }
            else if (strArray.Length == 2)
            {
                // The rounding uses the culture's number formatting. If the rounded value has no
                // fractional part, as with "353030.00001", Split gives one element, and the
                // original string is returned unpadded.
                strArray = (System.Math.Round(double_Parse(value), 4).ToString()).Split('.');
                if (strArray.Length == 2) return degreeStr + "." + strArray[1];
            }
            return value;
        }
        private static double double_Parse(string s)
        {
            double d;
            // A string that is not a number becomes 0, so NormalizeDMS then falls through and
            // returns the input unchanged.
            if (double.TryParse(s, out d))
            {
                return d;
            }
            else
            {
                return 0;
            }
        }
        private static bool CheckIllegalCharacters(string input)
        {
            // The character class rejects backslash, pipe, asterisk, comma and question mark; the
            // repeated pipes add nothing.
            bool ill = new Regex(@"[\\|*|,|?]").Match(input).Success;
            if (ill == false)
            {
                // Only input without those characters goes on to the Shift_JIS round-trip test.
                return CheckSHIFTJIS(input);
            }
            return !ill;
        }
        /// <summary>Валидация ключа</summary>
        /// <param name="input">Входной символ</param>
        /// <returns>Результат проверки</returns>
        public static bool CheckSHIFTJIS(string input)
        {
            try
            {
                // Encoding and then decoding turns any character without a Shift_JIS mapping into
                // a replacement, so the strings compare unequal. If the encoding cannot be
                // obtained, GetEncoding throws and the method returns false.
                Encoding encShift = System.Text.Encoding.GetEncoding("shift_jis");
                byte[] bufferShift = encShift.GetBytes(input);
                string dataEncod = encShift.GetString(bufferShift);
                return input.Equals(dataEncod);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion Локальные функции
    }
}
