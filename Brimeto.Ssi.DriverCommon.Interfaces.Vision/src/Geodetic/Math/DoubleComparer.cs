using System;


namespace Brimeto.Geodetic.Math
{
    /// <summary>
    /// class for comparing doubles
    /// </summary>
    public class DoubleComparer
    {
        /// <summary>
        /// Result of checking two values for NaN and infinities.
        /// </summary>
        private enum SpecialNumberCheck
        {
            Decided = 0,
            NotSpecial = 1
        }

        /// <summary>
        /// Decides equality when either value is NaN or an infinity; otherwise returns NotSpecial
        /// and leaves the numeric test to the caller. equals is always assigned because it is an
        /// out parameter, but it only carries a meaning when Decided is returned.
        /// </summary>
        static private SpecialNumberCheck CheckSpecialNumbers(double lhs, double rhs, bool specialNumbersAreEqual, out bool equals)
        {
            if (double.IsNaN(lhs) ||
                double.IsNegativeInfinity(lhs) ||
                double.IsPositiveInfinity(lhs) ||
                double.IsNaN(rhs) ||
                double.IsNegativeInfinity(rhs) ||
                double.IsPositiveInfinity(rhs))
            {
                // A finite lhs against a special rhs can never be equal, whatever
                // specialNumbersAreEqual says.
                if (((double.IsNaN(lhs) ||
                    double.IsNegativeInfinity(lhs) ||
                    double.IsPositiveInfinity(lhs)) == false) &&
                    (double.IsNaN(rhs) ||
                    double.IsNegativeInfinity(rhs) ||
                    double.IsPositiveInfinity(rhs)))
                {
                    equals = false;
                    return SpecialNumberCheck.Decided;
                }

                // The mirror case: a special lhs against a finite rhs is never equal.
                if ((double.IsNaN(lhs) ||
                    double.IsNegativeInfinity(lhs) ||
                    double.IsPositiveInfinity(lhs)) &&
                    ((double.IsNaN(rhs) ||
                    double.IsNegativeInfinity(rhs) ||
                    double.IsPositiveInfinity(rhs)) == false))
                {
                    equals = false;
                    return SpecialNumberCheck.Decided;
                }

                // Both values are special here. They match only if they are the same kind, so NaN
                // against +infinity or -infinity against +infinity stays false.
                equals = false;
                if (double.IsNaN(lhs) &&
                    double.IsNaN(rhs))
                {
                    // NaN never compares equal with ==, so two NaNs count as equal only through
                    // this flag.
                    equals = specialNumbersAreEqual;
                }
                if (double.IsNegativeInfinity(lhs) &&
                    double.IsNegativeInfinity(rhs))
                {
                    equals = specialNumbersAreEqual;
                }
                if (double.IsPositiveInfinity(lhs) &&
                    double.IsPositiveInfinity(rhs))
                {
                    equals = specialNumbersAreEqual;
                }
                return SpecialNumberCheck.Decided;
            }

            equals = false;
            return SpecialNumberCheck.NotSpecial;
        }

        /// <summary>
        /// Absolute-tolerance comparison: true when |lhs - rhs| &lt;= prc. Example: 1.0 and 1.004
        /// with prc 0.005 are equal. Two NaNs, or two infinities of the same sign, are always equal
        /// here because true is passed.
        /// </summary>
        static public bool Equals(double lhs, double rhs, double prc)
        {
            // A negative tolerance could never be met, so it is rejected rather than silently
            // returning false.
            if (prc < 0)
            {
                throw new System.ArgumentException();
            }
            System.Boolean equals;
            if (CheckSpecialNumbers(lhs, rhs, true, out equals) == SpecialNumberCheck.Decided)
            {
                return equals;
            }
            // With prc 0 this is an exact comparison, so 0.0 and -0.0 are still equal.
            return System.Math.Abs(lhs - rhs) <= prc;
        }

        /// <summary>
        /// Splits a value into a signed mantissa with magnitude in [1, 10) and a base-10 exponent.
        /// Example: -2500 gives -2.5 and 3, and 0.042 gives 4.2 and -2.
        /// </summary>
        static public void MantissaExponent(double _val, out double mantissa, out int exponent)
        {
            // Log10 of zero is negative infinity, so zero is handled before the logarithm step.
            if (_val == 0)
            {
                mantissa = exponent = 0;
                return;
            }

            if (double.IsNaN(_val))
            {
                mantissa = double.NaN;
                // NaN gets the largest exponent. In the significant-digits comparison, NaN is
                // caught before this method is called.
                exponent = System.Int32.MaxValue;
                return;
            }

            // if is nagative inf
            if (double.IsNegativeInfinity(_val))
            {
                mantissa = double.NegativeInfinity;
                exponent = 0;
                return;
            }

            // if is positive inf
            if (double.IsPositiveInfinity(_val))
            {
                mantissa = double.PositiveInfinity;
                exponent = 0;
                return;
            }

            // Floating-point rounding in Log10 and Pow can leave the mantissa slightly outside [1,
            // 10) near exact powers of ten.
            double absValue = System.Math.Abs(_val);
            double log10OfAbs = System.Math.Log10(absValue);
            exponent = (int)System.Math.Floor(log10OfAbs);
            mantissa = absValue / System.Math.Pow(10, exponent);
            // mantissa must be in the range [1, 10)

            if (_val < 0)
            {
                mantissa = mantissa * -1;
            }
        }

        /// <summary>
        /// Indicates the precision relative to the exponent.
        /// SignificantDigits1 is an exponent precision.
        /// SignificantDigits15 is double precision (15 number of digits after the (e+/-x) decimal place.
        /// </summary>
        public enum SignificantDigits
        {
            /// <summary>
            /// Represents 1 decimal point after the exponent.
            /// </summary>
            _1 = 1,
            /// <summary>
            /// Represents 2 decimal points after the exponent.
            /// </summary>
            _2,
            /// <summary>
            /// Represents 3 decimal points after the exponent.
            /// </summary>
            _3,
            /// <summary>
            /// Represents 4 decimal points after the exponent.
            /// </summary>
            _4,
            /// <summary>
            /// Represents 5 decimal points after the exponent.
            /// </summary>
            _5,
            /// <summary>
            /// Represents 6 decimal points after the exponent.
            /// </summary>
            _6,
            /// <summary>
            /// Represents 7 decimal points after the exponent.
            /// </summary>
            _7,
            /// <summary>
            /// Represents 8 decimal points after the exponent.
            /// </summary>
            _8,
            /// <summary>
            /// Represents 9 decimal points after the exponent.
            /// </summary>
            _9,
            /// <summary>
            /// Represents 10 decimal points after the exponent.
            /// </summary>
            _10,
            /// <summary>
            /// Represents 11 decimal points after the exponent.
            /// </summary>
            _11,
            /// <summary>
            /// Represents 12 decimal points after the exponent.
            /// </summary>
            _12,
            /// <summary>
            /// Represents 13 decimal points after the exponent.
            /// </summary>
            _13,
            /// <summary>
            /// Represents 14 decimal points after the exponent.
            /// </summary>
            _14,
            /// <summary>
            /// Represents 15 decimal points after the exponent.
            /// </summary>
            _15
        } // SignificantDigits()

        /// <summary>
        ///  Equals is used to compare two doubles based upon number of significant digits (decimal point position by exponent)
        ///  and extra precision at less level of significance.
        /// </summary>
        /// <param name="lhs">The Left-hand-side double for comparison.</param>
        /// <param name="rhs">The Right-hand-side (true value to test.)</param>
        /// <param name="significantDigits">Number of digits after the decimal point to consider based upon the exponent.</param>
        /// <param name="smallNumberPrecision">The minimum precision tested.  Use this to define how small of number needs to be tested.</param>
        /// <returns></returns>
        static public bool Equals(
            double lhs, double rhs, SignificantDigits significantDigits, double smallNumberPrecision)
        {
            // NaN and infinities are settled first, because the mantissa and exponent for them
            // cannot be compared as digits.
            bool equals;
            if (CheckSpecialNumbers(lhs, rhs, true, out equals) == SpecialNumberCheck.Decided)
                return equals;

            double sd;

            double x2, y2;
            int exp2;

            MantissaExponent(rhs, out x2, out exp2);
            int exp1;
            double y1;
            MantissaExponent(lhs, out y1, out exp1);

            // Both mantissas are scaled to the larger exponent so the digits line up. Example: 123
            // and 12.3 give 1.23 and 0.123.
            if (exp1 < exp2)
            {
                y1 = y1 * System.Math.Pow(10, exp1 - exp2);
            }
            else
            {
                x2 = x2 * System.Math.Pow(10, exp2 - exp1);
            }

            // divide to find the number significant digits needed to test
            sd = System.Math.Pow(10, -((int)significantDigits - 1 /*-1 because the exponent is always a significant digit.*/));

            // Values of different magnitude fail the digit test. They can still be equal if their
            // absolute difference is within smallNumberPrecision, which matters near zero, where
            // exponents can differ widely.
            if ((System.Math.Abs(x2 - y1) <= sd) == false)
            {
                // The values are not equal unless the precision is met for a smaller number
                return (System.Math.Abs(lhs - rhs) <= smallNumberPrecision);
            }
            return true;
        } // Equals()
    } // DoubleComparer
} // namespace
