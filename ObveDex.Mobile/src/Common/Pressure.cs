/*
 * Holds a pressure as a single double in hectopascal, with the sentinel DataEmpty standing for "no
 * value". Arithmetic operators give DataEmpty when an operand is empty. The static unit helpers
 * leave the sentinel unchanged rather than converting it. Round and Parse take a display unit
 * (hPa, mmHg or inHg), work in that unit, and store the result back in hPa. ToString picks the
 * display unit from the first letter of the format string. Implicit conversions to and from double
 * let the struct be mixed freely with plain numbers.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// A pressure held in hectopascal. The sentinel DataEmpty means "no value", and the operators
    /// pass it through.
    /// </summary>
    public struct Pressure : IConvertible, IFormattable
    {
        /// <summary>
        /// 1e-37 marks "no value". A real reading of exactly 1e-37 would count as empty.
        /// </summary>
        public static Pressure DataEmpty = (Pressure)1e-37;

        /// <summary>
        /// The only state of the struct; Parse and Round store hPa here, while the constructor and
        /// the implicit conversion store whatever double they are given.
        /// </summary>
        private double PressureValue;

        public Pressure(double pressure)
        {
            PressureValue = pressure;
        }

        /// <summary>
        /// Exact double equality; HasValue and the == operator both rely on it to spot the
        /// sentinel.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Pressure)
            {
                return PressureValue == ((Pressure)obj).PressureValue;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same double that Equals compares, so equal pressures always hash alike.
            return (PressureValue.GetHashCode());
        }

        #region IConvertible メンバ

        public TypeCode GetTypeCode()
        {
            return TypeCode.Double;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // Any non-zero value, including the DataEmpty sentinel, converts to true.
            return PressureValue != 0;
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            // Convert.ToByte rounds to the nearest integer and throws OverflowException outside 0
            // to 255; the sentinel converts to 0.
            return Convert.ToByte(PressureValue);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(PressureValue);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(PressureValue);
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(PressureValue);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            // Returns the raw double with no HasValue check, so an empty pressure comes out as
            // 1e-37.
            return PressureValue;
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(PressureValue);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(PressureValue);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(PressureValue);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(PressureValue);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(PressureValue);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            // The provider is not passed on, so the current culture formats the number.
            return PressureValue.ToString();
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(PressureValue, conversionType, provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(PressureValue);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(PressureValue);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(PressureValue);
        }

        #endregion

        public static bool operator ==(Pressure lhs, Pressure rhs)
        {
            // Routes through Equals, so comparing against DataEmpty is an exact double match.
            return (lhs.Equals(rhs));
        }

        public static bool operator !=(Pressure lhs, Pressure rhs)
        {
            return (!lhs.Equals(rhs));
        }

        public static Pressure operator +(Pressure lhs)
        {
            // Unary plus needs no empty check because it returns the operand unchanged, sentinel
            // included.
            return (lhs);
        }
        public static Pressure operator -(Pressure lhs)
        {
            // An empty operand always gives DataEmpty, never an arithmetic result on the sentinel.
            if (lhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(-lhs.PressureValue);
        }

        public static Pressure operator ++(Pressure lhs)
        {
            if (lhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(lhs.PressureValue + 1);
        }

        public static Pressure operator --(Pressure lhs)
        {
            if (lhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(lhs.PressureValue + -1);
        }

        public static Pressure operator +(Pressure lhs, Pressure rhs)
        {
            if (lhs.HasValue == false || rhs.HasValue == false)
            {
                return DataEmpty;
            }
            // Both operands must hold a value; otherwise the result is DataEmpty, e.g. 1013 +
            // DataEmpty gives DataEmpty.
            return (Pressure)(lhs.PressureValue + rhs.PressureValue);
        }
        public static Pressure operator -(Pressure lhs, Pressure rhs)
        {
            if (lhs.HasValue == false || rhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(lhs.PressureValue - rhs.PressureValue);
        }

        public static Pressure operator *(Pressure lhs, Pressure rhs)
        {
            if (lhs.HasValue == false || rhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(lhs.PressureValue * rhs.PressureValue);
        }
        public static Pressure operator /(Pressure lhs, Pressure rhs)
        {
            if (lhs.HasValue == false || rhs.HasValue == false)
            {
                return DataEmpty;
            }
            // Dividing by a zero pressure follows double rules: it gives Infinity or NaN and
            // throws no exception.
            return (Pressure)(lhs.PressureValue / rhs.PressureValue);
        }
        public static Pressure operator %(Pressure lhs, Pressure rhs)
        {
            if (lhs.HasValue == false || rhs.HasValue == false)
            {
                return DataEmpty;
            }
            return (Pressure)(lhs.PressureValue % rhs.PressureValue);
        }

        public static implicit operator double(Pressure pressure)
        {
            // An empty pressure converts to 1e-37 here, so callers that need to tell it apart must
            // check HasValue first.
            return (pressure.PressureValue);
        }
        public static implicit operator Pressure(double value)
        {
            return (new Pressure(value));
        }

        /// <summary>
        /// Compares with the sentinel by exact equality, so a value worked out to near 1e-37 still
        /// counts as present.
        /// </summary>
        public bool HasValue
        {
            get
            {
                // Uses the != operator, which calls Equals for an exact comparison with the
                // sentinel.
                return (this != DataEmpty);
            }
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>Pressure as millimeter</returns>
        public double ToMillimeterHg()
        {
            return HechtPascalToMillimeterHg(this.PressureValue);
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>Pressure as inch</returns>
        public double ToInchHg()
        {
            return HechtPascalToInchHg(this.PressureValue);
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>hPa as mmHg</returns>
        public static double HechtPascalToMillimeterHg(double hPa)
        {
            // The double is compared exactly with the sentinel, and the DataEmpty returned below
            // converts back to 1e-37.
            if (hPa != DataEmpty)
            {
                // 1 mmHg = 1.33322387415 hPa, e.g. 1013.25 hPa / 1.33322387415 is about 760.0
                // mmHg.
                return hPa / 1.33322387415;
            }
            // The sentinel passes through the unit conversions unchanged.
            return DataEmpty;
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>hPa as inHg</returns>
        public static double HechtPascalToInchHg(double hPa)
        {
            if (hPa != DataEmpty)
            {
                // 1 inHg = 33.86388640341 hPa, e.g. 1013.25 hPa is about 29.92 inHg.
                return hPa / 33.86388640341;
            }
            return DataEmpty;
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>mmHg as hPa</returns>
        public static double MillimeterHgToHechtPascal(double mmHg)
        {
            if (mmHg != DataEmpty)
            {
                // 1 mmHg = 1.33322387415 hPa, e.g. 760 mmHg × 1.33322387415 gives about 1013.25
                // hPa.
                return mmHg * 1.33322387415;
            }
            return DataEmpty;
        }

        /// <summary>
        /// Converter
        /// </summary>
        /// <returns>inHg as hPa</returns>
        public static double InchHgToHechtPascal(double inHg)
        {
            if (inHg != DataEmpty)
            {
                return inHg * 33.86388640341;
            }
            return DataEmpty;
        }

        public Pressure Round(PressureUnit unit, double precision)
        {
            // Delegates to the static overload with this value.
            return Pressure.Round(this, unit, precision);
        }

        /// <summary>
        /// Rounds in the display unit, then turns the result back into hPa so the stored value
        /// stays in hectopascal.
        /// </summary>
        public static Pressure Round(Pressure value, PressureUnit unit, double precision)
        {
            if (value.HasValue == false) return DataEmpty;
            // A unit that matches none of the cases leaves dData at 0, so the method returns 0
            // hPa.
            double dData = 0;
            switch (unit)
            {
                case PressureUnit.HechtPascal:
                    dData = value.PressureValue;
                    break;
                case PressureUnit.MillimeterHg:
                    dData = value.ToMillimeterHg();
                    break;
                case PressureUnit.InchHg:
                    dData = value.ToInchHg();
                    break;
            }

            // Scales so one step of precision is 1, e.g. 29.9216 inHg at precision 0.01 gives
            // 2992.16.
            dData /= precision;
            // The nudge of ±0.001 pushes halves that binary rounding stored just below .5 over the
            // line, away from zero. Math.Round's default banker's rounding would otherwise send
            // 2.5 to 2.
            Pressure dAdd = (dData >= 0) ? (Pressure)0.001 : (Pressure)(-0.001); // 丸め誤差対策
            // The sum goes through Pressure's + operator and converts back to double for
            // Math.Round.
            dData = System.Math.Round((Pressure)dData + dAdd, 0); // 四捨五入
            // Multiplying by the precision undoes the scaling, e.g. 1013.25 hPa in inHg at
            // precision 0.01: 29.9213… becomes 2992.13…, rounds to 2992, then 29.92. A precision
            // of 0 makes the result NaN.
            dData *= precision;

            // The hPa case needs no conversion back; for the inHg example, 29.92 × 33.86388640341
            // stores about 1013.21 hPa.
            switch (unit)
            {
                case PressureUnit.MillimeterHg:
                    dData = Pressure.MillimeterHgToHechtPascal(dData);
                    break;
                case PressureUnit.InchHg:
                    dData = Pressure.InchHgToHechtPascal(dData);
                    break;
            }

            return new Pressure(dData);
        }
        public override string ToString()
        {
            return ToString(null, null);
        }
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            // An empty pressure formats as an empty string whatever the format.
            if (this.HasValue == false)
            {
                return "";
            }
            if (format == null)
            {
                // With no format, the hPa double is formatted in the default way.
                return PressureValue.ToString(format, provider);
            }

            //フォーマット文字をチェック
            double value = 0;

            if (format.StartsWith("H"))
            {
                value = this.PressureValue;
                // A bare "H" becomes "f", which takes its decimal count from the provider's
                // NumberDecimalDigits.
                format = format.Remove(0, 1).Insert(0, "f");
            }
            else if (format.StartsWith("M"))
            {
                value = this.ToMillimeterHg();
                format = format.Remove(0, 1).Insert(0, "f");
            }
            else if (format.StartsWith("I"))
            {
                value = this.ToInchHg();
                format = format.Remove(0, 1).Insert(0, "f");
            }
            else
            {
                // Any other format, such as "N1" or "F2", is applied to the hPa value as it
                // stands.
                value = this.PressureValue;
            }
            //常時ヘクトパスカルとしておく

            return (value.ToString(format, provider));
        }

        /// <summary>
        /// The text is read in the given unit and always stored as hPa. Double.Parse throws on text
        /// it cannot read.
        /// </summary>
        public static Pressure Parse(String pressureString, PressureUnit unit)
        {
            pressureString = NumberDecimalSeparator.Replace(pressureString);
            double value = Double.Parse(pressureString);

            // Units outside mmHg and inHg fall to the default branch and are read as hPa; for
            // example, "29.92" in inHg becomes about 1013.21 hPa.
            switch (unit)
            {
                case PressureUnit.MillimeterHg:
                    value = Pressure.MillimeterHgToHechtPascal(value);
                    break;
                case PressureUnit.InchHg:
                    value = Pressure.InchHgToHechtPascal(value);
                    break;
                case PressureUnit.HechtPascal:
                default:
                    //変換不要
                    break;
            }
            // An empty or sentinel-valued input is not singled out here; Double.Parse either
            // yields a number or throws.
            return new Pressure(value);
        }
    }
}
