/*
 * Turns Distance, Angle, Pressure and Temperature values into rounded display strings, and wraps
 * their rounding so the DataEmpty marker passes through unchanged. Each string overload returns an
 * empty string for empty text, otherwise parses with the given unit and hands off to the typed
 * overload. A typed overload rounds with the value's own Round(unit, keta), builds a format code
 * from a unit letter plus a digit count from GetRountPrmKeta, formats with it, and can append a
 * unit suffix. DMS angles and latitude/longitude go through separate builders that use %d, %m, %s
 * and %u tokens. Several paths read the shared ConstantData settings and the current culture's
 * decimal separator.
 */
using System;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// 小数点以下の桁数を指定して、四捨五入を行います。
	/// </summary>
	public static class RoundEx
	{
		/// <summary>
		/// The input is rounded before formatting, so the printed digits match the rounding step:
		/// Meter with keta 0.001 gives the format "M3". Any unit other than the two feet units uses
		/// the meter letter.
		/// </summary>
		public static string ToString(Distance input, DistanceUnit unit, double keta, bool addUnit)
		{
			var str = input.Round(unit, keta);
			var format = string.Empty;

			switch (unit)
			{
				case DistanceUnit.IFeet:
					format = "I";
					break;
				case DistanceUnit.UFeet:
					format = "U";
					break;
				case DistanceUnit.Meter:
				default:
					format = "M";
					break;
			}

			format += GetRountPrmKeta(keta);

			var rval = str.ToString(format); //文字列にして返します。
			
			// The space and unit suffix are added only to a non-empty result, so an empty
			// rendering stays empty.
			if (addUnit && rval != string.Empty)
			{
				rval += " ";
				rval += GetUnitStr(unit);
			}

			return rval;
		}

		/// <summary>
		/// Units that are not matched fall back to "m", the same fallback that ToString uses for
		/// its format letter.
		/// </summary>
		public static string GetUnitStr(DistanceUnit unit)
		{
			switch (unit)
			{
				case DistanceUnit.Meter:
					return "m";
				case DistanceUnit.IFeet:
					return "f";
				case DistanceUnit.UFeet:
					return "F";
			}

			return "m";
		}

		/// <summary>
		/// 小数点以下の桁数を指定して、四捨五入を行います。
		/// </summary>
		public static string ToStringRoad(Distance input, bool addUnit)
		{
			// Uses a fixed step of 0.001 (three decimals) with the configured distance unit,
			// whatever distance rounding is configured elsewhere.
			return ToString(input, ConstantData.DistanceUnit, 0.001, addUnit);
		}

		/// <summary>
		/// 小数点以下の桁数を指定して、四捨五入を行います。
		/// </summary>
		public static string ToString(string input, DistanceUnit unit, double keta, bool addUnit)
		{
			var rtn = string.Empty;
			if (input.Length == 0)
			{
				return rtn;
			}
			// Empty text returns before Parse, so Parse never sees a zero-length string.
			return ToString(Distance.Parse(input, unit), unit, keta, addUnit);
		}

		/// <summary>
		/// 角度の文字列を、指定した桁数で四捨五入した文字列に変換します。
		/// DMS の場合は小数点以下を6桁に補います。
		/// </summary>
		public static string ToString(string input, AngleUnit unit, double keta, bool addUnit)
		{
			var rval = string.Empty;
			if (input.Length == 0)
			{
				return rval;
			}

			// This reads the global ConstantData.AngleUnit, not the unit parameter, so padding
			// depends on the application setting.
			if (ConstantData.AngleUnit == AngleUnit.DMS)
			{
				var digits = 0;
				// Builds a one-character class from the culture separator, for example "[.]", and
				// the match finds its first occurrence.
				var pattern = string.Format("[{0}]", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				var match = Regex.Match(input, pattern);
				if (match.Success)
				{
					if (input.StartsWith("."))
					{
						input = "0" + input;
					}
					// digits counts the characters after the separator. For "12.3045" the
					// separator is at index 2, so digits = 7 - 3 = 4 and two zeros are appended,
					// giving "12.304500".
					digits = input.Length - (match.Index + 1);
					if (digits < 6)
					{
						for (var i = 0; i < 6 - digits; i++)
						{
							input += "0";
						}
					}
				}
			}

			rval = ToString(Angle.Parse(input, unit), unit, keta, addUnit);
			return rval;
		}

		/// <summary>
		/// ラジアン の 角度を表現するだめの文字列表現を取得する。
		/// 角度は0～360度すること。
		/// </summary>
		public static string ToString(Angle input, AngleUnit unit, double keta, bool addUnit)
		{
			string rval = string.Empty;

			// DMS rounds in DMS units. With a unit it uses the symbol form ToStringDMSView;
			// without one it uses the compact ToStringDMS, which picks its sub-second part from
			// ConstantData.AngleRound and not from keta.
			double productRoud = keta;
			if (unit == AngleUnit.DMS)
			{

				Angle t_input = input.Round(unit, productRoud);
				if (addUnit) rval = ToStringDMSView(t_input, productRoud);
				else     rval = ToStringDMS(t_input);

				return rval;
			}

			if (unit == AngleUnit.Degree ||
				 unit == AngleUnit.Gon ||
				 unit == AngleUnit.Mil)
			{
				input = input.Round(unit, productRoud);
				// If rounding lands on exactly 360 degrees, the value is printed as 0 in the
				// selected unit.
				if (input.ToDegree() == 360)
				{
					input = (Angle)0.0;
				}

				// Unit letter plus digit count, for example Gon with keta 0.01 gives "G2".
				string format = GetRegularExp(unit);

				format += GetRountPrmKeta(keta);

				rval = input.ToString(format);
			}
			// Only the decimal units reach this point with text. For any other non-DMS unit rval
			// stays empty and gets no suffix.
			if (addUnit && (unit == AngleUnit.Degree ||
				 unit == AngleUnit.Gon ||
				 unit == AngleUnit.Mil))
			{
				rval += " ";
				rval += GetUnitStr(unit);
			}
			return rval;

		}
		/// <summary>
		/// （角度単位に併せて）正規表現文字を返します。
		/// </summary>
		/// <param name="unit"></param>
		/// <returns>角度単位を表現する文字列</returns>
		private static string GetRegularExp(AngleUnit unit)
		{
			// Only the decimal-unit branch of ToString calls this. DMS and unknown units map to an
			// empty prefix.
			string regularExp;
			switch (unit)
			{
				case AngleUnit.Gon:
					regularExp = "G";
					break;
				case AngleUnit.Mil:
					regularExp = "M";
					break;
				case AngleUnit.Degree:
					regularExp = "D";
					break;
				case AngleUnit.DMS:
					regularExp = string.Empty;
					break;
				default:
					regularExp = string.Empty;
					break;
			}

			return regularExp;

		}

		/// <summary>
		/// （角度単位に併せて）単位を返します。
		/// </summary>
		/// <param name="unit"></param>
		/// <returns>角度単位を表現する文字列</returns>
		public static string GetUnitStr(AngleUnit unit)
		{
			// DMS and any other unit have no suffix here, because the DMS view writes its own
			// degree, minute and second marks.
			switch (unit)
			{
				case AngleUnit.Gon:
					return "g";
				case AngleUnit.Mil:
					return "M";
				case AngleUnit.Degree:
					return "D";
					
			}

			return string.Empty;
		}

		/// <summary>
		/// 表示と同じ文字列を返します。
		/// キーボード入力に使用可能です。
		/// </summary>
		/// <param name="input">ラジアン 角度を意味するクラス＝AngleEx</param>
		/// <param name="keta">秒に対して、ここに入っている値で小数点以下を trunc させます。</param>
		/// <returns>表示と同じ文字列です。</returns>
		public static string ToStringDMSView(Angle input, double keta)
		{
			// This method does no rounding itself, so callers round first, as ToString(Angle, ...)
			// does.
			if (input == Angle.DataEmpty)
			{
				return string.Empty;
			}
			var rval = string.Empty;
			// The sign is handled separately: a negative angle is negated and "-" goes before the
			// degrees, so the tokens only ever format a magnitude.
			if (input >= 0)
			{
				if (input.ToDegree() == 360)
				{
					input = (Angle)0.0;
				}
				rval = string.Format("{0:%d}°", input);
				// A step of 1 or more means whole seconds followed by the closing quote. Finer
				// steps put the %u fractional-second token after the second mark.
				if (keta >= 1)
				{
					rval += input.ToString("%m'%s");
					rval += "\"";
				}
				else
				{

					rval += input.ToString("%m'%s\"%u");
				}
			}
			else
			{
				input = -1 * input;
				if (input.ToDegree() == 360)
				{
					input = (Angle)0.0;
				}
				rval = string.Format("-{0:%d}°", input);
				if (keta >= 1)
				{
					rval += input.ToString("%m'%s");
					rval += "\"";
				}
				else
				{
					rval += input.ToString("%m'%s\"%u");
				}
			}

			return rval;
		}

		/// <summary>
		/// ラジアン 角度から DMS 140,40,30、360度を超えない角度
		/// </summary>
		/// <param name="input"></param>
		/// <param name="keta"></param>
		/// <param name="deg"></param>
		/// <param name="min"></param>
		/// <param name="sec"></param>
		/// <param name="subsec"></param>
		public static void ToStringDMSViewNoUnit(Angle input, double keta, out string deg, out string min, out string sec, out string subsec)
		{
			// All four outputs start empty, so a DataEmpty input leaves every field empty.
			deg = min = sec = subsec = string.Empty;
			if (input == Angle.DataEmpty)
			{
				return;
			}
			input = input.Round(AngleUnit.DMS, keta);

			if (input >= 0)
			{
				if (input.ToDegree() == 360)
				{ 
					input = (Angle)0.0;
				}
				deg = string.Format("{0:%d}", input);
			}
			else
			{
				input = -1 * input;
				if (input.ToDegree() == 360)
				{ 
					input = (Angle)0.0;
				}
				deg = string.Format("-{0:%d}", input);
			}

			// subsec is filled only when keta is below 1. The minute and second fields are built
			// the same way in both branches.
			if (keta >= 1)
			{
				min = input.ToString("%m");
				sec = input.ToString("%s");
			}
			else
			{
				min = input.ToString("%m");
				sec = input.ToString("%s");
				subsec = input.ToString("%u");
			}
		}

		/// <summary>
		/// 表示と同じ文字列を返します（マイナス値はありません。0'00"〜 359°59'59.9999"）
		/// キーボード入力に使用可能です。
		/// 小数点以下の桁数は表示に従います。
		/// </summary>
		/// <param name="input">ラジアン 角度を意味するクラス＝AngleEx</param>
		/// <returns>表示と同じ文字列です。</returns>
		public static string ToStringMSView(Angle input)
		{
			if (input == Angle.DataEmpty)
			{
				return string.Empty;
			}
			string rval = string.Empty;
			// There is no degree field, only a sign, minutes and seconds.
			if (input < 0)
			{
				input = -1 * input;
				rval = "-";
			}
			else
			{
				rval = string.Empty;
			}
			if (input.ToDegree() == 360)
			{
				input = (Angle)0.0;
			}
			rval += input.ToString("%m'%s");
			rval += "\"";

			return rval;
		}

		/// <summary>
		/// 図面表記の角度値（秒）を分秒表記に変換する（ 何秒か = xx")
		///   （単位は、秒のみサポートしています）
		/// </summary>
		/// <param name="input">秒</param>
		/// <returns>角度</returns>
		public static string ToStringMSView(int input)
		{
			// With no degree field, magnitudes of 3600 seconds or more return an empty string.
			if (60 * 60 <= Math.Abs(input))
			{
				return string.Empty;
			}
			var isP = true;
			if (input >= 0)
			{
				isP = true;
			}
			else
			{
				isP = false;
			}
			input = Math.Abs(input);
			// Integer division splits off the minutes. For -75: isP is false, min = 1, sec = 15,
			// and the result is "-1'15\"".
			var min = input / 60;
			var sec = input - (min * 60);
			var str = string.Empty;
			if (!isP) str = "-";
			str += string.Format("{0}", min);
			str += "'";
			// Pads seconds to two digits, so 5 becomes "05".
			str += string.Format("{0, 2:d2}", sec);
			str += "\"";

			return str;
		}

		/// <summary>
		/// Angle SS を、秒だけで表現する文字列を取得する。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="keta"></param>
		/// <returns></returns>
		public static string ToStringSView(Angle input, double keta)
		{
			if (input == Angle.DataEmpty)
			{
				return string.Empty;
			}
			string rval;
			if (input < 0)
			{
				input = -1 * input;
				rval = "-";
			}
			else
			{
				rval = string.Empty;
			}

			if (input.ToDegree() == 360)
			{
				input = (Angle)0.0;
			}

			// The int cast truncates toward zero, so 0.5 degrees gives 1800 and the text "1800\"".
			var tmp = (int)(input.ToDegree() * 60 * 60);
			rval += tmp.ToString();
			rval += "\"";
			if (keta < 1)
			{
				rval += input.ToString("%u");
			}

			return rval;
		}

		/// <summary>
		/// 表示と同じ文字列を返します。
		/// キーボード入力に使用可能です。
		/// </summary>
		/// <param name="input">ラジアン 角度を意味するクラス＝AngleEx</param>
		/// <param name="keta">秒に対して、ここに入っている値で小数点以下を trunc させます。</param>
		/// <returns>小数点は表示と同じです。</returns>
		public static string ToStringDMS(Angle input, double keta)
		{
			if (input == Angle.DataEmpty)
			{
				return string.Empty;
			}
			var rval = string.Empty;

			if (input.ToDegree() == 360)
			{
				input = (Angle)0.0;
			}

			// The culture separator sits between degrees and minutes, and minutes and seconds
			// follow with no delimiter. This is the same layout that the string overload pads and
			// parses.
			var periods = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			if (keta >= 1)
			{
				var st = string.Format("%d{0}%m%s", periods);
				rval = input.ToString(st);
			}
			else
			{
				var st = string.Format("%d{0}%m%s%u", periods);
				rval = input.ToString(st);
			}

			return rval;
		}

		/// <summary>
		/// 表示と同じ文字列を返します。
		/// キーボード入力に使用可能です。
		/// </summary>
		/// <param name="input">ラジアン 角度を意味するクラス＝AngleEx</param>
		/// <returns>小数点は表示と同じです。</returns>
		public static string ToStringDMS(Angle input)
		{
			_ = string.Empty;
			// Uses the global ConstantData.AngleRound as the precision. No rounding happens on
			// this path.
			var rval = ConstantData.AngleRound;
			return ToStringDMS(input, rval);
		}

		/// <summary>
		/// 座標の緯度 経度の文字列を得る
		/// </summary>
		public static string ToStringLatLonView(Angle input)
		{
			if (input != Angle.DataEmpty)
			{
				_ = string.Empty;
				// Negative angles go through Normalization before formatting. The view form then
				// adds the °, ′ and ″ marks.
				if (input < 0)
				{
					input = input.Normalization();
				}
				if (input.ToDegree() == 360)
				{
					input = (Angle)0.0;
				}
				return ConvertRadianToDMSLatLon(input, true);
			}

			return string.Empty;

		}

		/// <summary>
		/// Csvファイルが使用している緯度経度の文字列を返します。
		/// ex.                45°52′58.1982″
		/// </summary>
		public static string ToStringLatLon(Angle input)
		{
			// Same steps as ToStringLatLonView, but without the marks, so the fields run together.
			if (input != Angle.DataEmpty)
			{
				_ = string.Empty;
				if (input < 0)
				{
					input = input.Normalization();
				}
				if (input.ToDegree() == 360)
				{
					input = (Angle)0.0;
				}
				return ConvertRadianToDMSLatLon(input, false);
			}

			return string.Empty;
		}

		/// <summary>
		/// ラジアン表示を DMSにできる文字列に変更する。例：11221.1231180)。
		/// </summary>
		private static string ConvertRadianToDMSLatLon(double value, bool isUnit)
		{
			// The small epsilon keeps Math.Truncate from dropping a whole unit when floating error
			// leaves a value just below an integer.
			double precision = 1.0e-10;

			// The converted value is rounded to 4 decimals. Its integer part s then feeds the
			// division by 3600, and its fraction f is added back onto the seconds at the end.
			var d = Math.Round(Angle.RadianToDms(value), 4);
			// 度
			var s = Math.Truncate(d + precision);
			var f = d - s;

			// 分
			var s2 = s = s / 3600;
			s2 = Math.Truncate(s2 + precision);
			s -= s2;

			// 秒
			var s3 = s = s * 60;
			s3 = Math.Truncate(s3 + precision);
			s -= s3;

			// 小数点以下の秒
			var s4 = s = s * 60;
			s4 = Math.Round(s4);
			s4 += f;
			s -= s4;

			var rval = string.Empty;

			if (isUnit)
			{
				// "00" pads minutes and "00.0000" pads seconds, so the trace above gives
				// "1°02′03.5000″", or "10203.5000" without the marks.
				rval = string.Format("{0}°{1}′{2}″", s2.ToString(), s3.ToString("00"), s4.ToString("00.0000"));
			}
			else
			{
				rval = string.Format("{0}{1}{2}", s2.ToString(), s3.ToString("00"), s4.ToString("00.0000"));
			}

			return rval;
		}

		#region string型の角度・距離 に変換するメソッドリスト

		/// <summary>
		///	圧力を文字列に変換処理する。
		/// </summary>
		public static string ToString(string input, PressureUnit unit, double keta, bool addUnit)
		{
			string rval;
			if (input.Length == 0)
			{
				rval = string.Empty;
			}
			else
			{
				// Empty text gives an empty string. Otherwise the text is parsed in the given unit
				// and formatted.
				rval = ToString(Pressure.Parse(input, unit), unit, keta, addUnit);
			}
			return rval;
		}

		/// <summary>
		/// 精度ごとの（ユニット付きの）表示を提供する。
		/// </summary>
		public static string ToString(Pressure input, PressureUnit unit, double keta, bool addUnit)
		{
			var result = input.Round(unit, keta);

			var format = GetRegularExp(unit);

			format += GetRountPrmKeta(keta);

			var rval = result.ToString(format);//文字列にして返します。
			if ((addUnit))
			{
				rval += GetUnitStr(unit);
			}

			return rval;
		}

		/// <summary>
		/// （圧力単位に併せて）正規表現文字を返します。
		/// </summary>
		/// <param name="unit"></param>
		/// <returns>圧力単位を表現する文字列</returns>
		private static string GetRegularExp(PressureUnit unit)
		{
			// Any unit that is not matched is treated as hectopascal, the same default that
			// GetUnitStr uses.
			string regularExp;
			switch (unit)
			{
				case PressureUnit.MillimeterHg:
					regularExp = "M";
					break;
				case PressureUnit.InchHg:
					regularExp = "I";
					break;
				case PressureUnit.HechtPascal:
					regularExp = "H";
					break;
				default:
					regularExp = "H";
					break;
			}

			return regularExp;
		}

		/// <summary>
		/// （圧力単位に併せて）単位を返します。
		/// </summary>
		/// <param name="unit"></param>
		/// <returns>圧力単位を表現する文字列</returns>
		private static string GetUnitStr(PressureUnit unit)
		{
			switch (unit)
			{
				case PressureUnit.MillimeterHg:
					return " mmHg";
				case PressureUnit.InchHg:
					return " iHg";
				case PressureUnit.HechtPascal:
					return " hPa";
				default:
					return " hPa";
			}
		}

		#endregion

		#region string型の温度 に変換するメソッドリスト

		/// <summary>
		///	温度を文字列に変換処理する。
		/// </summary>
		public static string ToString(string input, TemperatureUnit unit, double keta, bool addUnit)
		{
			string rval;
			if (input.Length == 0)
			{
				rval = string.Empty;
			}
			else
			{
				rval = ToString(Temperature.Parse(input, unit), unit, keta, addUnit);
			}
			return rval;
		}


		public static string ToString(Temperature input, TemperatureUnit unit, double keta, bool addUnit)
		{
			// Temperature.ToString turns a leading C or F into the fixed-point "f" specifier,
			// converting to Fahrenheit first for F. So keta 0.1 gives "C1", which prints with one
			// decimal.
			var result = input.Round(unit, keta);

			var format = GetRegularExp(unit);

			format += GetRountPrmKeta(keta);

			var rval = result.ToString(format);//文字列にして返します。
			if (addUnit)
			{
				// A DataEmpty temperature formats to an empty string, but the suffix is still
				// appended when addUnit is true.
				rval += GetUnitStr(unit);
			}

			return rval;
		}

		/// <summary>
		/// Only Fahrenheit is told apart. Every other unit formats as Celsius.
		/// </summary>
		private static string GetRegularExp(TemperatureUnit unit)
		{
			switch (unit)
			{
				case TemperatureUnit.Fahrenheit:
					return "F";
				default:
					return "C";
			}
		}

		private static string GetUnitStr(TemperatureUnit unit)
		{
			// The suffix is a space, the degree sign and the unit letter, for example " °C".
			var degrees = '°';
			switch (unit)
			{
				case TemperatureUnit.Fahrenheit:
					return " " + degrees + "F";
				default:
					return " " + degrees + "C";
			}
		}

		#endregion

		#region RoundEx

		/// <summary>
		/// Distanceクラスを四捨五入を行います。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="unit"></param>
		/// <param name="keta"></param>
		/// <returns></returns>
		public static Distance Round(Distance input, DistanceUnit unit, double keta)
		{
			// The DataEmpty marker is returned as it is, so rounding never turns it into an
			// ordinary number. Temperature's 1.0E-37 marker, for example, would round to 0.
			if (input == Distance.DataEmpty)
			{
				return Distance.DataEmpty;
			}
			return input.Round(unit, keta);
		}

		/// <summary>
		/// Angleクラスを四捨五入を行います。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="unit"></param>
		/// <param name="keta"></param>
		/// <returns></returns>
		public static Angle Round(Angle input, AngleUnit unit, double keta)
		{
			if (input == Angle.DataEmpty)
			{
				return Angle.DataEmpty;
			}
			return input.Round(unit, keta);
		}

		/// <summary>
		/// Pressureクラスを四捨五入を行います。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="unit"></param>
		/// <param name="keta"></param>
		/// <returns></returns>
		public static Pressure Round(Pressure input, PressureUnit unit, double keta)
		{
			if (input == Pressure.DataEmpty)
			{
				return Pressure.DataEmpty;
			}
			return input.Round(unit, keta);
		}

		/// <summary>
		/// Temperatureクラスを四捨五入を行います。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="unit"></param>
		/// <param name="keta"></param>
		/// <returns></returns>
		public static Temperature Round(Temperature input, TemperatureUnit unit, double keta)
		{
			if (input == Temperature.DataEmpty)
			{
				return Temperature.DataEmpty;
			}
			return input.Round(unit, keta);
		}

		/// <summary>
		/// Maps a rounding step to a count of decimal places for the format code. A step of 1 or
		/// more, or exactly 0, gives "0". Each decade band below 1 gives its digit count, so 0.25
		/// gives "1", 0.005 gives "3" and 0.0001 gives "4".
		/// </summary>
		public static string GetRountPrmKeta(double keta)
		{
			if (keta >= 1.0)
			{
				return "0";
			}

			if (keta == 0)
			{
				return "0";
			}

			if (0.1 <= keta && keta < 1)
			{
				return "1";
			}
			if (0.01 <= keta && keta < 0.1)
			{
				return "2";
			}
			if (0.001 <= keta && keta < 0.01)
			{
				return "3";
			}
			if (0.0001 <= keta && keta < 0.001)
			{
				return "4";
			}
			if (0.00001 <= keta && keta < 0.0001)
			{
				return "5";
			}
			if (0.000001 <= keta && keta < 0.00001)
			{
				return "6";
			}
			if (0.0000001 <= keta && keta < 0.000001)
			{
				return "7";
			}
			if (0.00000001 <= keta && keta < 0.0000001)
			{
				return "8";
			}

			// Steps below 1e-8, and negative steps, fall through to three decimals.
			return "3";
		}

		#endregion
	}
}
