/*
 * Angle wraps one radian value and treats the exact value DataEmpty as an empty angle, which the
 * arithmetic operators, the unit converters, Round and Normalization pass through instead of
 * computing with. Values arrive through the constructor, the implicit double conversion or Parse,
 * which reads radian, degree, gon, mil or degree-minute-second text. They leave through the To*
 * unit methods, the implicit double conversion, or ToString and ToXmlString, where a format prefix
 * picks the display unit. The DMS unit here is a count of arc-seconds, not a packed
 * degrees.minutes value.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.Common
{
	public struct Angle : IConvertible, IFormattable
	{
		//---< 無効な値：TotalStationのコンポーネント定数「InvalidData_Angle」と同じ値にしないこと >---//
		public static readonly Angle DataEmpty = 1E-37;

		public static readonly Angle Zero = 0.0;

		/// <summary>
		/// Radians for every unit; an empty angle stores the DataEmpty value itself here.
		/// </summary>
		private double AngleValue;	// ラジアン値

		public Angle(double angle)
		{
			AngleValue = angle;		// ラジアン値
		}

		#region "overriden methods"

		/// <summary>
		/// Exact double equality, so == and HasValue detect the empty marker only on an exact
		/// match, not when a value is merely close to it.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Angle)
			{
				Angle another = (Angle)obj;
				return this.AngleValue == another.AngleValue;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return AngleValue.GetHashCode();
		}

		#endregion

		#region "interface IConvertible Members"

		public TypeCode GetTypeCode()
		{
			return TypeCode.Double;
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			// Any nonzero value reads as true, including the empty marker.
			return this.AngleValue == 0.0 ? false : true;
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return Convert.ToByte(AngleValue);
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			return Convert.ToChar(AngleValue);
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return Convert.ToDateTime(AngleValue);
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return Convert.ToDecimal(AngleValue);
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return this.AngleValue;
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return Convert.ToInt16(AngleValue);
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return Convert.ToInt32(AngleValue);
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return Convert.ToInt64(AngleValue);
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return Convert.ToSByte(AngleValue);
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return Convert.ToSingle(AngleValue);
		}

		string IConvertible.ToString(IFormatProvider provider)
		{
			return this.AngleValue.ToString();
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			return Convert.ChangeType(this.AngleValue, conversionType, provider);
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return Convert.ToUInt16(AngleValue);
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return Convert.ToUInt32(AngleValue);
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return Convert.ToUInt64(AngleValue);
		}

		#endregion

		#region "operators"

		public static bool operator ==(Angle lhs, Angle rhs)
		{
			return lhs.Equals(rhs);
		}

		public static bool operator !=(Angle lhs, Angle rhs)
		{
			return !lhs.Equals(rhs);
		}

		public static Angle operator +(Angle lhs)
		{
			return lhs;
		}

		public static Angle operator -(Angle lhs)
		{
			// Empty stays empty here because negating the marker would give a value that no longer
			// equals DataEmpty and would read as a real tiny angle.
			return new Angle(lhs.HasValue ? -lhs.AngleValue : Angle.DataEmpty.AngleValue);
		}

		public static Angle operator ++(Angle lhs)
		{
			if (!lhs.HasValue)
				return Angle.DataEmpty;

			// Steps by one radian (about 57.3 degrees), not one degree.
			return lhs.AngleValue + 1;
		}
		
		public static Angle operator --(Angle lhs)
		{
			if (!lhs.HasValue)
				return Angle.DataEmpty;

			return lhs.AngleValue - 1;
		}

		public static Angle operator +(Angle lhs, Angle rhs)
		{
			// If either side is empty the result is empty; otherwise the double result converts
			// back through the implicit operator.
			if (!lhs.HasValue || !rhs.HasValue)
				return Angle.DataEmpty;

			return (lhs.AngleValue + rhs.AngleValue);
		}

		public static Angle operator -(Angle lhs, Angle rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
				return Angle.DataEmpty;

			return (lhs.AngleValue - rhs.AngleValue);
		}

		public static Angle operator *(Angle lhs, Angle rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
				return Angle.DataEmpty;

			return (lhs.AngleValue * rhs.AngleValue);
		}

		public static Angle operator /(Angle lhs, Angle rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
				return Angle.DataEmpty;

			return (lhs.AngleValue / rhs.AngleValue);
		}

		public static Angle operator %(Angle lhs, Angle rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
				return Angle.DataEmpty;

			return (lhs.AngleValue % rhs.AngleValue);
		}

		// 暗黙での変換
		public static implicit operator double (Angle angle)
		{
			// An empty angle yields the marker value itself, not 0; ToNotNull gives 0 for that
			// case.
			return angle.AngleValue;
		}

		public static implicit operator Angle(double value)
		{
			return new Angle(value);
		}

		#endregion

		// 値チェック
		public bool HasValue { get { return ((Angle)AngleValue != Angle.DataEmpty); } }

		/// <summary>
		/// The value in radians, with an empty angle read as 0.
		/// </summary>
		public double ToNotNull()
		{
			return HasValue ? AngleValue : 0.0;
		}
		public double ToDms()
		{
			// Returns total arc-seconds rather than separate degree, minute and second parts: an
			// angle of 1 degree gives 3600.
			return RadianToDms(AngleValue);
		}

		public double ToDegree()
		{
			return RadianToDegree(AngleValue);
		}

		public double ToGon()
		{
			return RadianToGon(AngleValue);
		}

		public double ToMil()
		{
			return RadianToMil(AngleValue);
		}

		public static double RadianToDms(double rad)
		{
			// The marker goes back unchanged so an empty input is not scaled into a value that
			// looks like a real angle; the same check guards each converter below.
			if ((Angle)rad == Angle.DataEmpty)
				return Angle.DataEmpty;

			return (rad * 180 * 60 * 60 / Math.PI);		// 3600 = 60*60(1度=60分=60*60)
		}

		public static double RadianToDegree(double rad)
		{
			if ((Angle)rad == Angle.DataEmpty)
				return Angle.DataEmpty;

			return (rad * 180 / Math.PI);
		}

		public static double RadianToGon(double rad)
		{
			if ((Angle)rad == Angle.DataEmpty)
				return Angle.DataEmpty;

			// 200 gon per π radians, so a full circle is 400 gon.
			return (rad * 200 / Math.PI);
		}

		public static double RadianToMil(double rad)
		{
			if ((Angle)rad == Angle.DataEmpty)
				return Angle.DataEmpty;

			// 3200 mil per π radians, so a full circle is 6400 mil.
			return (rad * 3200 / Math.PI);
		}
		public static double DmsToRadian(double dms)
		{
			if ((Angle)dms == Angle.DataEmpty)
				return Angle.DataEmpty;

			// 648000 is 180 × 3600, the number of arc-seconds in π radians.
			return (dms * Math.PI / 648000);
		}

		public static double DegreeToRadian(double degree)
		{
			if ((Angle)degree == Angle.DataEmpty)
				return Angle.DataEmpty;

			return (degree * Math.PI / 180);
		}

		public static double GonToRadian(double gon)
		{
			if ((Angle)gon == Angle.DataEmpty)
				return Angle.DataEmpty;

			return (gon * Math.PI / 200);
		}

		public static double MilToRadian(double mil)
		{
			if ((Angle)mil == Angle.DataEmpty)
				return Angle.DataEmpty;

			return (mil * Math.PI / 3200);
		}


		public Angle Round(AngleUnit unit, double precision)
		{
			return Round(this, unit, precision);
		}

		public static Angle Round(Angle value, AngleUnit unit, double precision)
		{
			// Rounds in the chosen unit to a multiple of precision, then converts back to radians.
			if (!value.HasValue)
				return Angle.DataEmpty;

			double val = 0;
			switch (unit)
			{
				case AngleUnit.DMS:
					val = value.ToDms();
					break;
				case AngleUnit.Degree:
					val = value.ToDegree();
					break;
				case AngleUnit.Gon:
					val = value.ToGon();
					break;
				case AngleUnit.Mil:
					val = value.ToMil();
					break;
				case AngleUnit.Radian:
					val = value;
					break;
				// An unrecognized unit leaves val at 0, so the result is a zero angle.
				default:
					break;
			}

			// Example: 1.23456 degrees with precision 0.01 gives 123.456, rounds to 123, and 1.23
			// degrees then goes back to radians.
			val = val / precision;

			// The ±0.001 nudge moves exact halves away from zero before Math.Round, whose default
			// rounds halves to even: 2.5 becomes 2.501 and rounds to 3 instead of 2.
			Angle tmp = val >= 0 ? 0.001 : -0.001;
			val = Math.Round(val + tmp);

			val = val * precision;

			// Radian has no case here; it falls to default and is already in radians.
			switch (unit)
			{
				case AngleUnit.DMS:
					val = DmsToRadian(val);
					break;
				case AngleUnit.Degree:
					val = DegreeToRadian(val);
					break;
				case AngleUnit.Gon:
					val = GonToRadian(val);
					break;
				case AngleUnit.Mil:
					val = MilToRadian(val);
					break;
				default:
					break;
			}

			return new Angle(val);
		}

		// --- 角度正規化
		// 反転したあと、変換等で角度正規化するのを忘れないように、内部で正規化できるよう一応用意しておく
		public Angle Normalization()
		{
			return Normalization(this);
		}

		public static Angle Normalization(Angle value)
		{
			// Brings any angle into [0, 2π): π/2 returns at once, 5π becomes π, and −π/2 becomes
			// 3π/2.
			if (!value.HasValue)
				return Angle.DataEmpty;

			if ((value >= 0) && (value < (360d * Math.PI / 180)))
			{
				// 角度正規化範囲内
				return value;
			}

			// C# % keeps the sign of the left operand, so a negative input gives a negative
			// remainder that the next step lifts by one full turn.
			Angle angular = (value % (360d * Math.PI / 180));
			if (angular < 0)
				angular = angular + (360d * Math.PI / 180);

			return angular;
		}

		#region "overriden methods"

		public override string ToString()
		{
			return ToString((string)null, (IFormatProvider) null);
		}

		public string ToString(string format)
		{
			return ToString(format, (IFormatProvider) null);
		}
				
		public string ToString(string format, IFormatProvider provider)
		{
			// 無効データー
			if (!HasValue)
				return "";

			// A null format prints the raw radian value with the given provider.
			if (format == null)
				return AngleValue.ToString(format, provider);

			double val;
			// A leading D, G, M, S or R selects degrees, gon, mil, arc-seconds or radians and is
			// replaced by f, so the rest is a fixed-point digit count: "D3" on π/4 becomes "f3"
			// and prints 45.000.
			if (format.StartsWith("D"))
			{
				val = this.ToDegree();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("G"))
			{
				val = this.ToGon();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("M"))
			{
				val = this.ToMil();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("S"))
			{
				val = this.ToDms();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("R"))
			{
				val = this.AngleValue;
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("%"))
			{
				// The % pattern splits rounded tenths of an arc-second into fields: 12°34'56.7" is
				// 45296.7 seconds, giving 452967 tenths, then d = 452967/36000 = 12, m = 20967/600
				// = 34, s = 567/10 = 56 and u = 7.
				double dmsVal = Math.Round(ToDms() * 10);
				double vl = Math.Abs(dmsVal);
				int dg = (int)(vl / 36000);
				int mt = (int)((vl % 36000) / 600);
				int sc = (int)((vl % 600) / 10);
				int su = (int)(vl % 10);

				int pos = 0;
				int len = format.Length;
				bool isZero = true;
				StringBuilder sb = new StringBuilder(256);

				// Each pass reads the specifier character after a %, then copies the literal text
				// up to the next %. The loop ends when no further % is found, and a % at the very
				// end throws.
				while (pos >= 0)
				{
					pos++;
					if (pos >= len)
						throw new FormatException(string.Format("Invalid format string: '{0}'.", format));

					switch (format[pos])
					{
						case 'd':
							if (dg != 0) isZero = false;
							sb.Append(dg);
							break;
						case 'm':
							if (mt != 0) isZero = false;
							sb.Append(mt.ToString("00"));
							break;
						case 's':
							if (sc != 0) isZero = false;
							sb.Append(sc.ToString("00"));
							break;
						case 'u':
							if (su != 0) isZero = false;
							sb.Append(su);
							break;
						case '%':
							sb.Append('%');
							break;
						default:
							throw new FormatException(string.Format("Invalid format string: '{0}'.", format));
					}
					int pos1 = pos + 1;
					pos = format.IndexOf('%', pos1);
					if (pos > pos1)
						sb.Append(format, pos1, pos - pos1);
				}

				// The sign is added once in front of the magnitude fields, and only when some
				// emitted field is nonzero, so a negative angle that rounds to all zeros prints
				// without a minus sign.
				if (dmsVal < 0 && !isZero)
					sb.Insert(0, "-");

				return sb.ToString();
			}
			else
			{
				val = this.AngleValue;
			}
			
			return val.ToString(format, provider);
		}
		/// <summary>
		/// Same as ToString except in the % pattern, where u is five truncated digits of the
		/// fractional arc-second instead of one rounded tenth.
		/// </summary>
		public string ToXmlString(string format, IFormatProvider provider)
		{
			// 無効データー
			if (!HasValue)
				return "";

			if (format == null)
				return AngleValue.ToString(format, provider);

			double val;

			if (format.StartsWith("D"))
			{
				val = this.ToDegree();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("G"))
			{
				val = this.ToGon();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("M"))
			{
				val = this.ToMil();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("S"))
			{
				val = this.ToDms();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("R"))
			{
				val = this.AngleValue;
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("%"))
			{
                int dmsVal = (int)(ToDms() * 10);
                int vl = Math.Abs(dmsVal);
                int dg = vl / 36000;
                int mt = (vl % 36000) / 600;
                int sc = (vl % 600) / 10;
                // Unlike ToString, the sub-second field here is five digits of the fractional
                // arc-second, truncated rather than rounded. Degrees, minutes and seconds also
                // come from truncated tenths, so they agree with it.
                long su = (long)Math.Abs(ToDms() * 100000) % 100000;

                int pos = 0;
                int len = format.Length;
                bool isZero = true;
                StringBuilder sb = new StringBuilder(256);

                while (pos >= 0)
                {
                    pos++;
                    if (pos >= len)
                        throw new FormatException(string.Format("Invalid format string: '{0}'.", format));

                    switch (format[pos])
                    {
                        case 'd':
                            if (dg != 0) isZero = false;
                            sb.Append(dg);
                            break;
                        case 'm':
                            if (mt != 0) isZero = false;
                            sb.Append(mt.ToString("00"));
                            break;
                        case 's':
                            if (sc != 0) isZero = false;
                            sb.Append(sc.ToString("00"));
                            break;
                        case 'u':
                            if (su != 0) isZero = false;
                            // Padded to five digits: a fractional part of 0.5 arc-seconds gives su
                            // = 50000 and prints "50000".
                            sb.Append(su.ToString("00000"));
                            break;
                        case '%':
                            sb.Append('%');
                            break;
                        default:
                            throw new FormatException(string.Format("Invalid format string: '{0}'.", format));
                    }
                    int pos1 = pos + 1;
                    pos = format.IndexOf('%', pos1);
                    if (pos > pos1)
                        sb.Append(format, pos1, pos - pos1);
                }

                // The sign test uses the unscaled arc-second value, with the same all-zero rule as
                // ToString.
                if (ToDms() < 0 && !isZero)
                    sb.Insert(0, "-");

                return sb.ToString();
            }
			else
			{
				val = this.AngleValue;
			}

			return val.ToString(format, provider);
		}
		#endregion

		/// <summary>
		/// Matches a sign and degree digits, then optionally a non-digit separator followed by up
		/// to two minute digits, two second digits and six sub-second digits, with any non-digits
		/// allowed between them: "-12°34'56.7" and "-12.34567" both give 12, 34, 56 and 7 with a
		/// minus sign.
		/// </summary>
		static Regex DmsParsePattern
			= new Regex(@"^\s*(?<sgn>[-+]{0,1})(?<deg>\d+)(?:(?:[^\d]+)(?<min>\d{0,2})(?:[^\d]*)(?<sec>\d{0,2})(?:[^\d]*)(?<sub>\d{0,6})){0,1}");

		public static Angle Parse(string angleString, AngleUnit unit)
		{
			double val = Angle.DataEmpty;

			// Non-DMS text is read as a single number in the given unit and converted to radians;
			// double.Parse throws on text it cannot read, and an unlisted unit keeps the number as
			// is.
			if (unit != AngleUnit.DMS)
			{
				angleString = NumberDecimalSeparator.Replace(angleString);
				val = double.Parse(angleString);
				switch (unit)
				{
					case AngleUnit.Radian:
						break;
					case AngleUnit.Degree:
						val = DegreeToRadian(val);
						break;
					case AngleUnit.Gon:
						val = GonToRadian(val);
						break;
					case AngleUnit.Mil:
						val = MilToRadian(val);
						break;
					default:
						break;
				}
				return new Angle(val);
			}

			int sgn = 1;
			int m = 0;
			int s = 0;
			double u = 0;

			// Text the pattern does not match leaves val at DataEmpty, so Parse returns an empty
			// angle instead of throwing.
			Match match = DmsParsePattern.Match(angleString);
			if (match.Success)
			{
				sgn = !string.IsNullOrEmpty(match.Groups["sgn"].Value) && match.Groups["sgn"].Value == "-" ? -1 : 1;
				int d = Util.GetIntVal(match.Groups["deg"].Value);
				m = !string.IsNullOrEmpty(match.Groups["min"].Value) ? int.Parse(match.Groups["min"].Value) : 0;
				s = !string.IsNullOrEmpty(match.Groups["sec"].Value) ? int.Parse(match.Groups["sec"].Value) : 0;
				string decimalSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				// Sub-second digits become a fraction through the current culture's decimal
				// separator, so that double.Parse under that culture accepts them: "7" gives 0.7.
				u = !string.IsNullOrEmpty(match.Groups["sub"].Value) ? double.Parse("0" + decimalSep + match.Groups["sub"].Value) : 0;

				// The sign applies to the whole sum, so "-0°30'" gives −1800 arc-seconds even
				// though the degree part is 0.
				val = DmsToRadian(((d * 3600d) + (m * 60d) + s + u) * sgn);	// 3600 = 60*60(1度=60分=60*60)
			}

			return new Angle(val);
		}
	}
}
