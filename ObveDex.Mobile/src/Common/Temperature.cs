using System;

namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// Represents temperature value.
	/// </summary>
	public struct Temperature : IConvertible, IFormattable
	{
		/// <summary>
		/// Represents empty value of <see cref="Temperature"/> type.
		/// </summary>
		public static readonly Temperature DataEmpty = 1.0E-37;

		/// <summary>
		/// Celsius or Fahrenheit.
		/// </summary>
		private double TemperatureValue;

		/// <summary>
		/// Creates temperature.
		/// </summary>
		/// <param name="temperature">specified temperature by celsius.</param>
		public Temperature(double temperature)
		{
			// The stored value is always Celsius; Fahrenheit is derived on demand.
			TemperatureValue = temperature;
		}

		/// <summary>
		/// Gets a value indicating whether the current data holds value or not.
		/// </summary>
		public bool HasValue
		{
			get
			{
				return this != DataEmpty;
			}
		}

		/// <summary>
		/// Converts celsius to fahrenheit.
		/// </summary>
		/// <returns>converted fahrenheit by specified celsius.</returns>
		public double ToFahrenheit()
		{
			return Temperature.CelsiusToFahrenheit(TemperatureValue);
		}

		/// <summary>
		/// Converts from celsius to fahrenheit.
		/// </summary>
		/// <param name="celsius">converted celsius.</param>
		/// <returns>converted fahrenheit.</returns>
		public static double CelsiusToFahrenheit(double celsius)
		{
			// The sentinel passes through unchanged instead of being converted as a real
			// temperature.
			if ((Temperature)celsius != DataEmpty)
			{
				// For example, 20 °C gives 20 * 1.8 + 32 = 68 °F.
				return celsius * 1.8 + 32.0;
			}
			return (double)DataEmpty;
		}

		/// <summary>
		/// Converts from fahrenheit to celsius.
		/// </summary>
		/// <param name="fahrenheit">converted fahrenheit.</param>
		/// <returns>converted celsius.</returns>
		public static double FahrenheitToCelsius(double fahrenheit)
		{
			if ((Temperature)fahrenheit != DataEmpty)
			{
				return (fahrenheit - 32.0) / 1.8;
			}
			return (double)DataEmpty;
		}

		/// <summary>
		/// Rounds specified temperature by specified unit and precision.
		/// </summary>
		/// <param name="unit">unit.</param>
		/// <param name="precision">precision.</param>
		/// <returns>rounded temperature.</returns>
		public Temperature Round(TemperatureUnit unit, double precision)
		{
			return Round(this, unit, precision);
		}

		/// <summary>
		/// Rounds specified temperature by specified unit and precision.
		/// </summary>
		/// <param name="value">temperature.</param>
		/// <param name="unit">unit.</param>
		/// <param name="precision">precision.</param>
		/// <returns>rounded temperature.</returns>
		public static Temperature Round(Temperature value, TemperatureUnit unit, double precision)
		{
			if (!value.HasValue)
			{
				return DataEmpty;
			}

			// Rounding is done in the requested unit and the result is stored back as Celsius.
			var remainder = 0.0;
			switch (unit)
			{
				case TemperatureUnit.Celsius:
					remainder = value.TemperatureValue;
					break;
				case TemperatureUnit.Fahrenheit:
					remainder = value.ToFahrenheit();
					break;
			}

			remainder /= precision;
			// Pushes the quotient 0.001 of a step away from zero before Math.Round, so halves
			// round away from zero instead of to even, e.g. 2.5 + 0.001 gives 3.
			var addval = remainder >= 0 ? 0.001 : -0.001;
			remainder = System.Math.Round((Temperature)remainder + addval);
			remainder *= precision;

			// The rounded Fahrenheit value is stored as Celsius, so it may not be an exact
			// multiple of the step in Celsius.
			if (unit == TemperatureUnit.Fahrenheit)
			{
				remainder = FahrenheitToCelsius(remainder);
			}
			return new Temperature(remainder);
		}

		#region Object

		/// <summary>
		/// Determines whether the specified object is equal to the current object or not.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is Temperature)
			{
				var value = (Temperature)obj;
				// Exact double equality; DataEmpty checks rely on the sentinel being stored bit
				// for bit.
				return this.TemperatureValue == value.TemperatureValue;
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code that represents the current data.
		/// </summary>
		/// <returns>the hash code that represents the current data</returns>		
		public override int GetHashCode()
		{
			return this.TemperatureValue.GetHashCode();
		}

		/// <summary>
		/// Returns whether the temperature holds value or not.
		/// </summary>
		/// <returns>the temperature in celsius format or empty string if it was not set.</returns>		
		public override string ToString()
		{
			return this.ToString(null, null);
		}

		/// <summary>
		/// Returns whether the temperature holds value or not.
		/// </summary>
		/// <param name="format">the temperature format.</param>
		/// <returns>the temperature or empty string if it was not set.</returns>		
		public string ToString(string format)
		{
			return this.ToString(format, null);
		}

		/// <summary>
		/// Returns whether the temperature holds value or not.
		/// </summary>
		/// <param name="format">the temperature format.</param>
		/// <param name="provider">the format provider.</param>
		/// <returns>the temperature or empty string if it was not set.</returns>
		public string ToString(string format, IFormatProvider provider)
		{
			if (!this.HasValue)
			{
				return string.Empty;
			}
			if (format == null)
			{
				return this.TemperatureValue.ToString(format, provider);
			}

			var value = 0.0;
			// "C" or "F" selects the unit and is replaced by "f", giving a standard fixed-point
			// format, e.g. "F1" becomes "f1" on the Fahrenheit value.
			if (format.StartsWith("C"))
			{
				value = this.TemperatureValue;
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else if (format.StartsWith("F"))
			{
				value = this.ToFahrenheit();
				format = format.Remove(0, 1).Insert(0, "f");
			}
			else
			{
				// Any other format is applied to the Celsius value.
				value = this.TemperatureValue;
			}
			return value.ToString(format, provider);
		}

		#endregion

		#region IConvertible

		/// <summary>
		/// Converts its type value into Boolean and returns it.
		/// </summary>
		/// <returns>converted Boolean value.</returns>
		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return (this.TemperatureValue == 0.0) ? false : true;
		}

		/// <summary>
		/// Converts its type value into Byte and returns it.
		/// </summary>
		/// <returns>converted Byte value.</returns>
		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return System.Convert.ToByte(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Char and returns it.
		/// </summary>
		/// <returns>converted Char value.</returns>
		char IConvertible.ToChar(IFormatProvider provider)
		{
			return System.Convert.ToChar(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into DateTime and returns it.
		/// </summary>
		/// <returns>converted DateTime value.</returns>
		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return System.Convert.ToDateTime(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Decimal and returns it.
		/// </summary>
		/// <returns>converted Decimal value.</returns>
		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return System.Convert.ToDecimal(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Double and returns it.
		/// </summary>
		/// <returns>converted Double value.</returns>
		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return this.TemperatureValue;
		}

		/// <summary>
		/// Converts its type value into Int16 and returns it.
		/// </summary>
		/// <returns>converted Int16 value.</returns>
		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return System.Convert.ToInt16(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Int32 and returns it.
		/// </summary>
		/// <returns>converted Int32 value.</returns>
		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return System.Convert.ToInt32(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Int64 and returns it.
		/// </summary>
		/// <returns>converted Int64 value.</returns>
		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return System.Convert.ToInt64(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into SByte and returns it.
		/// </summary>
		/// <returns>converted SByte value.</returns>
		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return System.Convert.ToSByte(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into Single and returns it.
		/// </summary>
		/// <returns>converted Single value.</returns>
		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return System.Convert.ToSingle(this.TemperatureValue);
		}
		/// <summary>
		/// Converts its type value into String and returns it.
		/// </summary>
		/// <returns>converted String value.</returns>
		string IConvertible.ToString(IFormatProvider provider)
		{
			return this.TemperatureValue.ToString();
		}

		/// <summary>
		/// Converts its type value into specified one and returns it.
		/// </summary>
		/// <param name="conversionType">type to convert to.</param>
		/// <param name="provider">type provider.</param>
		/// <returns>converted object.</returns>
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			return System.Convert.ChangeType(this.TemperatureValue, conversionType, provider);
		}

		/// <summary>
		/// Converts its type value into UInt16 and returns it.
		/// </summary>
		/// <returns>converted UInt16 value.</returns>
		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return System.Convert.ToUInt16(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into UInt32 and returns it.
		/// </summary>
		/// <returns>converted UInt32 value.</returns>
		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return System.Convert.ToUInt32(this.TemperatureValue);
		}

		/// <summary>
		/// Converts its type value into UInt64 and returns it.
		/// </summary>
		/// <returns>converted UInt64 value.</returns>
		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return System.Convert.ToUInt64(this.TemperatureValue);
		}

		#endregion

		/// <summary>
		/// Returns whether the specified two temperatures are equal or not.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>true if the specified temperatures are equal; otherwise, false.</returns>
		public static bool operator ==(Temperature lhs, Temperature rhs)
		{
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Returns whether the specified two temperatures are equal or not.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>true if the specified temperatures are not equal; otherwise, false.</returns>
		public static bool operator !=(Temperature lhs, Temperature rhs)
		{
			return !lhs.Equals(rhs);
		}

		/// <summary>
		/// Unary plus operator.
		/// </summary>
		/// <param name="lhs">temperature.</param>
		/// <returns>same temperature as specified.</returns>
		public static Temperature operator +(Temperature lhs)
		{
			return lhs;
		}

		/// <summary>
		/// Unary minus operator.
		/// </summary>
		/// <param name="lhs">temperature.</param>
		/// <returns>-temperature that polarity is opposite.</returns>
		public static Temperature operator -(Temperature lhs)
		{
			if (!lhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(-lhs.TemperatureValue);
		}

		/// <summary>
		/// Increment operator.
		/// </summary>
		/// <param name="lhs">temperature.</param>
		/// <returns>temperature + 1 in celsius.</returns>
		public static Temperature operator ++(Temperature lhs)
		{
			if (!lhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue + 1.0);
		}

		/// <summary>
		/// Decrement operator.
		/// </summary>
		/// <param name="lhs">temperature.</param>
		/// <returns>temperature - 1 in celsius.</returns>
		public static Temperature operator --(Temperature lhs)
		{
			if (!lhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue - 1.0);
		}

		/// <summary>
		/// Addition operator.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>addition value of specified temperatures.</returns>
		public static Temperature operator +(Temperature lhs, Temperature rhs)
		{
			// An empty operand makes the whole result empty.
			if (!lhs.HasValue || !rhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue + rhs.TemperatureValue);
		}

		/// <summary>
		/// Subtraction operator.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>subtraction value of specified temperatures.</returns>
		public static Temperature operator -(Temperature lhs, Temperature rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue - rhs.TemperatureValue);
		}

		/// <summary>
		/// Multiplication operator.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>multiplication value of specified temperatures.</returns>
		public static Temperature operator *(Temperature lhs, Temperature rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue * rhs.TemperatureValue);
		}

		/// <summary>
		/// Division operator.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>division value of specified temperatures.</returns>
		public static Temperature operator /(Temperature lhs, Temperature rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue / rhs.TemperatureValue);
		}

		/// <summary>
		/// Remainder operator.
		/// </summary>
		/// <param name="lhs">left hand side temperature.</param>
		/// <param name="rhs">right hand side temperature.</param>
		/// <returns>remainder value of specified temperatures.</returns>
		public static Temperature operator %(Temperature lhs, Temperature rhs)
		{
			if (!lhs.HasValue || !rhs.HasValue)
			{
				return DataEmpty;
			}
			return new Temperature(lhs.TemperatureValue % rhs.TemperatureValue);
		}

		/// <summary>
		/// Converts temperature into double.
		/// </summary>
		/// <param name="temperature">temperature to convert.</param>
		/// <returns>converted double.</returns>
		public static implicit operator double(Temperature temperature)
		{
			return temperature.TemperatureValue;
		}

		/// <summary>
		/// Converts double into temperature.
		/// </summary>
		/// <param name="value">double to convert.</param>
		/// <returns>converted temperature.</returns>
		public static implicit operator Temperature(double value)
		{
			return new Temperature(value);
		}

		/// <summary>
		/// Returns GetTypeCode method of Double class.
		/// </summary>
		/// <returns>GetTypeCode.</returns>
		public TypeCode GetTypeCode()
		{
			return TypeCode.Double;
		}

		/// <summary>
		/// Parse the specified string into Temperature.
		/// </summary>
		/// <param name="temperatureString">temperature string to parse.</param>
		/// <param name="unit">temperature unit.</param>
		/// <returns>parsed Temperature.</returns>
		public static Temperature Parse(string temperatureString, TemperatureUnit unit)
		{
			// The decimal separator is normalized before parsing; a Fahrenheit input is then
			// converted to Celsius for storage.
			temperatureString = NumberDecimalSeparator.Replace(temperatureString);
			var temperature = double.Parse(temperatureString);
			if (unit == TemperatureUnit.Fahrenheit)
			{
				temperature = Temperature.FahrenheitToCelsius(temperature);
			}
			return new Temperature(temperature);
		}
	}
}
