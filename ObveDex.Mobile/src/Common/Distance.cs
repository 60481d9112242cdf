/*
 * Wraps a double length in metres and uses the value 1e-37 (DataEmpty) as an in-band marker for a
 * missing measurement. Arithmetic operators return DataEmpty whenever an operand is empty.
 * Implicit conversions to and from double let a Distance mix with ordinary numbers, but emptiness
 * survives a trip through double only while the exact 1e-37 is carried unchanged. Display and
 * parsing convert to or from IFeet and UFeet on the fly, and MakeFormatString builds the
 * unit-letter format codes that ToString reads. Round snaps a length to a step expressed in the
 * display unit and always returns metres.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 距離、高低差を表す構造体です。.<br/>
    /// </summary>
    public struct Distance : IConvertible, IFormattable
    {
        /// <summary>
        /// 距離の値.<br/>
        /// </summary>
        private double DistanceValue;

        /// <summary>
        /// 指定したmeter単位の実数を、Distance構造体に格納して、初期化する.<br/>
        /// </summary>
        /// <param name="distance">distance</param>
        public Distance(double distance)
        {
            // No unit conversion happens here, so callers must pass metres; passing 1e-37 creates
            // an empty value.
            DistanceValue = distance;
        }

        #region 等価
        /// <summary>
        /// このインスタンスと指定したObjectとの値の等価を判断する。ポジションによる座標判断は例外処理とする。<br/>
        /// 浮動小数点値の比較は完全一致が難しいので注意。<br/>
        /// </summary>
        /// <param name="obj">このインスタンスと比較して等価か判断するObject</param>
        /// <returns>trueは等価</returns>
        public override bool Equals(object obj)
        {
            if (obj is Distance)
            {
                Distance dist = (Distance)obj;
                // Exact double comparison: 1.0 and 1.0000000001 differ, and a NaN value is not
                // equal even to itself.
                return DistanceValue == dist.DistanceValue;
            }
            return false;
        }

        /// <summary>
        /// このインスタンスのハッシュコードを返す。 .
        /// </summary>
        /// <remarks>格納データベース保存用の処理がまとまりようがないため、各クラスにて対応とする。</remarks>
        /// <returns>このインスタンスのハッシュコードを表す 32 ビット符号付き整数。</returns>
        public override int GetHashCode()
        {
            return DistanceValue.GetHashCode();
        }
        #endregion

        /// <summary>
        /// DistanceValueの型コードを返す.<br />
        /// </summary>
        /// <returns>System.TypeCode</returns>
        public TypeCode GetTypeCode()
        {
            return TypeCode.Double;
        }

        /// <summary>
        /// このインスタンスの値を等価なブール値に変換します.<br />
        /// DistanceValueが0(Zero)ならばFalse<br />
        /// DistanceValueが0(Zero)以外ならばTrue.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // Only exactly zero converts to false; an empty value (1e-37) converts to true.
            return (!(DistanceValue == 0.0));
        }

        /// <summary>
        /// このインスタンスの値を等価の8ビットの符号なし整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        byte IConvertible.ToByte(IFormatProvider provider)
        {
            // Convert.ToByte rounds to the nearest integer with ties to even and throws
            // OverflowException outside 0..255; an empty value becomes 0.
            return Convert.ToByte(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価のUnicodeに変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        char IConvertible.ToChar(IFormatProvider provider)
        {
            // Convert.ToChar has no conversion from double and throws InvalidCastException for
            // every value.
            return Convert.ToChar(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の日付/時刻に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            // Convert.ToDateTime from a double likewise throws InvalidCastException.
            return Convert.ToDateTime(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の10進数値に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の倍精度浮動小数点数値に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return DistanceValue;
        }

        /// <summary>
        /// このインスタンスの値を等価の16ビットの符号付き整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の32ビットの符号付き整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        int IConvertible.ToInt32(IFormatProvider provider)
        {
            // Rounds to the nearest integer with ties to even, so 2.5 m gives 2 and 3.5 m gives 4;
            // out-of-range values throw OverflowException.
            return Convert.ToInt32(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の64ビットの符号付き整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の8ビットの符号付き整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の小数点数値に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の文字列に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        string IConvertible.ToString(IFormatProvider provider)
        {
            // The provider is ignored: the double is formatted with the current culture and
            // without unit conversion.
            return DistanceValue.ToString();
        }

        /// <summary>
        /// このインスタンスを指定した型の値に変換します.<br />
        /// </summary>
        /// <param name="conversionType">conversionType</param>
        /// <param name="provider">provider</param>
        /// <returns>Object</returns>
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            // Converts the raw metre value, so an empty Distance yields 1e-37 converted to the
            // requested type.
            return Convert.ChangeType(DistanceValue, conversionType, provider);
        }

        /// <summary>
        /// このインスタンスの値を等価の16ビットの符号なし整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の32ビットの符号なし整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(DistanceValue);
        }

        /// <summary>
        /// このインスタンスの値を等価の64ビットの符号なし整数に変換します.<br />
        /// </summary>
        /// <param name="provider">プロバイダ</param>
        /// <returns>変換結果</returns>
        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(DistanceValue);
        }

        #region 演算


        //単純加減算メソッド乱立回避

        /// <summary>
        /// 等価演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドと右オペランドが等しい場合はtrue、それ以外の場合はfalse。</returns>
        public static bool operator ==(Distance lhs, Distance rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// 非等価演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドと右オペランドが等しくない場合はtrue、それ以外の場合はfalse。</returns>
        public static bool operator !=(Distance lhs, Distance rhs)
        {
            return !lhs.Equals(rhs);
        }

        /// <summary>
        /// 単項正演算子.
        /// </summary>
        /// <param name="lhs">オペランド</param>
        /// <returns>オペランドの値。</returns>
        public static Distance operator +(Distance lhs)
        {
            return lhs;
        }

        /// <summary>
        /// 単項負演算子.
        /// </summary>
        /// <param name="lhs">オペランド</param>
        /// <returns>オペランドの値の反対の符号を持つオペランドの値。</returns>
        public static Distance operator -(Distance lhs)
        {
            // Keeps empty values empty; plain negation would turn 1e-37 into -1e-37, which
            // HasValue would no longer recognise as empty.
            if (!lhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(-lhs.DistanceValue);
            }
        }

        /// <summary>
        /// 後置インクリメント演算子.
        /// </summary>
        /// <param name="lhs">オペランド</param>
        /// <returns>オペランドの値に1を加算した値。</returns>
        public static Distance operator ++(Distance lhs)
        {
            // Adds one metre; an empty value stays empty.
            if (!lhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue + 1);
            }
        }

        /// <summary>
        /// 後置デクリメント演算子.
        /// </summary>
        /// <param name="lhs">オペランド</param>
        /// <returns>オペランドの値から1を減算した値。</returns>
        public static Distance operator --(Distance lhs)
        {
            if (!lhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue - 1);
            }
        }

        /// <summary>
        /// 加算演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドの値に右オペランドの値を加算した値。</returns>
        public static Distance operator +(Distance lhs, Distance rhs)
        {
            // Any empty operand makes the sum empty, so missing data propagates through chains
            // such as a + b - c.
            if (!lhs.HasValue || !rhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue + rhs.DistanceValue);
            }
        }

        /// <summary>
        /// 減算演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドの値から右オペランドの値を減算した値。</returns>
        public static Distance operator -(Distance lhs, Distance rhs)
        {
            if (!lhs.HasValue || !rhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue - rhs.DistanceValue);
            }
        }

        /// <summary>
        /// 乗算演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドの値と右オペランドの値の積。</returns>
        public static Distance operator *(Distance lhs, Distance rhs)
        {
            if (!lhs.HasValue || !rhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue * rhs.DistanceValue);
            }
        }

        /// <summary>
        /// 除算演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドの値から右オペランドの値を除算した値。</returns>
        public static Distance operator /(Distance lhs, Distance rhs)
        {
            // Only emptiness is checked: dividing by Zero follows IEEE rules and yields infinity
            // or NaN rather than an exception.
            if (!lhs.HasValue || !rhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue / rhs.DistanceValue);
            }
        }

        /// <summary>
        /// 剰余演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドの値から右オペランドの値を割った剰余。</returns>
        public static Distance operator %(Distance lhs, Distance rhs)
        {
            if (!lhs.HasValue || !rhs.HasValue)
            {
                return DataEmpty;
            }
            else
            {
                return new Distance(lhs.DistanceValue % rhs.DistanceValue);
            }
        }

        /// <summary>
        /// double型（のみ）が右オペランドの場合の変換関数.
        /// </summary>
        /// <param name="distance">オペランド（Distance）</param>
        /// <returns>Double</returns>
        public static implicit operator double(Distance distance)
        {
            // The double carries the raw value, so an empty Distance becomes 1e-37, and later
            // double arithmetic treats it as an ordinary tiny number.
            return distance.DistanceValue;
        }

        /// <summary>
        /// double型（のみ）が左オペランドの場合の暗黙的変換演算子.
        /// </summary>
        /// <param name="value">値（Double）</param>
        /// <returns>Distance</returns>
        public static implicit operator Distance(double value)
        {
            // Any double, including the result of plain double arithmetic, is wrapped as it is;
            // only an exact 1e-37 becomes empty again.
            return new Distance(value);
        }

        /// <summary>
        /// データが入っているかを返す.
        /// </summary>
        public bool HasValue
        {
            // Compares exactly against DataEmpty. Zero counts as present, and since
            // default(Distance) is 0.0, an uninitialised struct reports a value.
            get { return ((Distance)DistanceValue != DataEmpty); }
        }

        /// <summary>
        /// UFeet単位を返す.
        /// </summary>
        /// <returns>uFeet</returns>
        public double ToUFeet()
        {
            return MeterToUFeet(DistanceValue);
        }

        /// <summary>
        /// IFeetに変換します.
        /// </summary>
        /// <returns>iFeet</returns>
        public double ToIFeet()
        {
            return MeterToIFeet(DistanceValue);
        }

        /// <summary>
        /// メーターをFeetに変換する
        /// </summary>
        /// <param name="meter">メーター</param>
        /// <returns>Feet</returns>
        public static double MeterToUFeet(double meter)
        {
            if ((Distance)meter != DataEmpty)
            {
                // Divides by 0.3048006095 metres per UFeet, so 0.3048006095 m gives 1. Empty input
                // returns the sentinel unchanged, so emptiness carries into the feet value.
                return (meter / 0.3048006095);
            }
            else
            {
                return DataEmpty;
            }
        }

        /// <summary>
        /// メーターをFeetに変換する
        /// </summary>
        /// <param name="meter">メーター</param>
        /// <returns>Feet</returns>
        public static double MeterToIFeet(double meter)
        {
            if ((Distance)meter != DataEmpty)
            {
                // Divides by 0.3048, so 1 m gives about 3.28084 IFeet.
                return (meter / 0.3048);
            }
            else
            {
                return DataEmpty;
            }
        }

        /// <summary>
        /// Feetをメートルに変換する
        /// </summary>
        /// <param name="ufeet">Feet</param>
        /// <returns>メーター</returns>
        public static double UFeetToMeter(double ufeet)
        {
            if ((Distance)ufeet != DataEmpty)
            {
                // Inverse of MeterToUFeet with the same factor, so a value converted there and
                // back returns to the original up to rounding error.
                return (ufeet * 0.3048006095);
            }
            else
            {
                return DataEmpty;
            }
        }

        /// <summary>
        /// Feetをメートルに変換する
        /// </summary>
        /// <param name="ifeet">Feet</param>
        /// <returns>メーター</returns>
        public static double IFeetToMeter(double ifeet)
        {
            if ((Distance)ifeet != DataEmpty)
            {
                return (ifeet * 0.3048);
            }
            else
            {
                return DataEmpty;
            }
        }

        /// <summary>
        /// メートル丸め
        /// </summary>
        /// <param name="unit">単位</param>
        /// <param name="precision">精度</param>
        /// <returns>丸めた距離</returns>
        public Distance Round(DistanceUnit unit, double precision)
        {
            return Round(this, unit, precision);
        }

        /// <summary>
        /// メートル丸め
        /// </summary>
        /// <param name="value">距離</param>
        /// <param name="unit">単位</param>
        /// <param name="precision">精度</param>
        /// <returns>丸めた距離</returns>
        public static Distance Round(Distance value, DistanceUnit unit, double precision)
        {
            // An empty input returns early, before any division.
            if (!value.HasValue)
            {
                return DataEmpty;
            }
            double wRes = 0;

            // The step is given in the chosen unit, so the length is first expressed in that unit.
            // For any unit other than the three listed, wRes stays 0 and the result is a zero
            // length.
            switch (unit)
            {
                case DistanceUnit.Meter:
                    wRes = value.DistanceValue;
                    break;
                case DistanceUnit.IFeet:
                    wRes = value.ToIFeet();
                    break;
                case DistanceUnit.UFeet:
                    wRes = value.ToUFeet();
                    break;
            }

            // The value is divided by the step, nudged by 0.001 away from zero, then rounded to a
            // whole count. Math.Round uses ties-to-even, so the nudge turns an exact half such as
            // 2.5 into 2.501 and rounds it to 3 (and -2.5 to -3). Example: 1.23456 m with Meter
            // and step 0.001 gives 1234.56, then 1234.561, rounded to 1235, times 0.001 = 1.235 m.
            wRes = wRes / precision;
            Common.Distance wRound = wRes >= 0 ? 0.001 : -0.001; //ゼロ除算を防止するため、細工
            wRes = System.Math.Round((Distance)wRes + wRound, 0); //メーターの場合オーバーフローのため正負ゼロ除算防止分を足す

            // Multiplying back gives the snapped value in the display unit, which is then
            // converted to metres so the result is always stored in metres. For example, 1 m in
            // IFeet with step 0.01 becomes 3.28 IFeet, about 0.999744 m.
            wRes = wRes * precision;

            switch (unit)
            {
                case DistanceUnit.IFeet:
                    wRes = Common.Distance.IFeetToMeter(wRes);
                    break;
                case DistanceUnit.UFeet:
                    wRes = Common.Distance.UFeetToMeter(wRes);
                    break;
            }

            return new Distance(wRes);
        }


        #endregion

        #region 表示
        /// <summary>
        /// 書式を使用して戻り値の文字列に変換する.<br/>
        /// </summary>
        /// <returns>戻り値のString</returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// 書式仕様を使用して、このインスタンスの値を等価の文字列形式に変換します.<br/>
        /// </summary>
        /// <param name="format">書式</param>
        /// <returns>Distanceの値を表す文字列</returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            // An empty value formats as an empty string whatever the format.
            if (!HasValue)
                return "";

            if (format != null)
            {
                // Common.Distanceクラスは、常にメーター単位保持。
                // よって、表示時はフォーマットの先頭の1文字で表示単位を単位変換して表示させる。
                double value;
                if (format.StartsWith("M") == true)
                {
                    value = DistanceValue;
                    format = format.Remove(0, 1).Insert(0, "f");
                }
                else if (format.StartsWith("I") == true)
                {
                    value = ToIFeet();
                    format = format.Remove(0, 1).Insert(0, "f");
                }
                else if (format.StartsWith("U") == true)
                {
                    value = ToUFeet();
                    format = format.Remove(0, 1).Insert(0, "f");
                }
                else
                {
                    value = DistanceValue;
                }
                return value.ToString(format, provider);
            }
            else
            {
                // A null format produces the general double format of the metre value.
                return DistanceValue.ToString(format, provider);
            }


        }
        #endregion

        #region パース
        public static Distance Parse(string distanceString)
        {
            // Has no separator handling and no unit: the text is parsed as metres with the current
            // culture, and text that cannot be parsed throws.
            return new Distance(double.Parse(distanceString));
        }

        public static Distance Parse(string distanceString, DistanceUnit unit)
        {
            // Unlike the one-argument Parse, the text first passes through
            // NumberDecimalSeparator.Replace, and feet values are then converted to metres, e.g.
            // "1" with IFeet gives 0.3048 m. Other units leave the number as parsed.
            distanceString = NumberDecimalSeparator.Replace(distanceString);

            double value = double.Parse(distanceString);

            switch (unit)
            {
                case DistanceUnit.IFeet:
                    value = Common.Distance.IFeetToMeter(value);
                    break;
                case DistanceUnit.UFeet:
                    value = Common.Distance.UFeetToMeter(value);
                    break;
                case DistanceUnit.Meter:
                    break;
            }

            return new Distance(value);
        }
        #endregion

        /// <summary>
        /// 書式文字列を作成する<br/>
        /// </summary>
        /// <param name="unit">単位</param>
        /// <param name="precision">精度</param>
        /// <returns>書式文字列</returns>
        public static string MakeFormatString(DistanceUnit unit, string precision)
        {
            string prec = precision.TrimEnd();
            prec = NumberDecimalSeparator.Replace(prec);
            var sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // Counts the digits after the current culture's decimal separator: "0.001" in a
            // culture using a dot gives index 1 and cnt 5 - 1 - 1 = 3, and text without the
            // separator gives 0.
            int index = prec.IndexOf(sep);
            int cnt = (index < 0) ? 0 : (prec.Length - index - 1);

            // The unit letter matches the prefixes ToString recognises, so Meter with "0.001"
            // yields "M3". An unlisted unit keeps '?', which ToString does not treat as a unit
            // letter.
            char metric = '?';
            switch (unit)
            {
                case DistanceUnit.Meter:
                    metric = 'M'; //m(法)とMの混同を避けるため
                    break;
                case DistanceUnit.IFeet:
                    metric = 'I';
                    break;
                case DistanceUnit.UFeet:
                    metric = 'U';
                    break;
            }

            return metric.ToString() + cnt.ToString();
        }

        /// <summary>
        /// （定数）データがない場合の代替用.
        /// 測定した後の値が仮に「0.0」にでもなっても、値は存在する.<br/>
        /// </summary>
        public readonly static Distance DataEmpty = (Distance)1e-37;

        /// <summary>
        /// Zero is a real, present value, distinct from DataEmpty.
        /// </summary>
        public readonly static Distance Zero = (Distance)0.0;

        /// <summary>
        /// The value in metres.
        /// </summary>
        public double Value
        {
            // Returns the raw metres, including 1e-37 when the value is empty, so check HasValue
            // first.
            get { return DistanceValue; }
        }
    }
}
