namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// 四捨五入する計算を行うクラスです。
	/// </summary>
	public static class RoundCalc
	{
		#region Distance

		/// <summary>
		///	Distance値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Distance</param>
		/// <param name="b">入力値　Distance</param>
		/// <returns>出力値　Distance</returns>
		public static Distance Subtract(Distance a, Distance b)
		{
			// Both operands are rounded before the operation and the result is rounded again, so
			// sums and differences match what is displayed.
			a = Round(a);
			b = Round(b);
			return Round(a - b);
		}

		/// <summary>
		/// Distance値に対して、足し算を行います。
		/// </summary>
		/// <param name="a">入力値　Distance</param>
		/// <param name="b">入力値　Distance</param>
		/// <returns>出力値　Distance</returns>
		public static Distance Add(Distance a, Distance b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a + b);
		}

		/// <summary>
		/// Distance値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Distance Round(Distance input)
		{
			// Uses the configured coordinate step, not the three-decimal road step.
			return RoundEx.Round(input, ConstantData.DistanceUnit, ConstantData.DistanceCoordinateRound);
		}

		/// <summary>
		/// Distance値を定数を指定した四捨五入を行います。
		/// </summary>
		/// <param name="input"></param>
		/// <param name="distanceRound"></param>
		/// <returns></returns>
		public static Distance Round(Distance input, double distanceRound)
		{
			return RoundEx.Round(input, ConstantData.DistanceUnit, distanceRound);
		}

		/// <summary>
		/// Distance値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Distance RoundRoad(Distance input)
		{
			// Calls Distance.Round directly, so it bypasses the DataEmpty guard in RoundEx.Round.
			return Distance.Round(input, ConstantData.DistanceUnit, 0.001);
		}

		/// <summary>
		/// Distance値を比較します。
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static int Compare(Distance a, Distance b)
		{
			// Compares the rounded values, so distances that differ only beyond the display step
			// compare equal.
			a = Round(a);
			b = Round(b);
			if (a == b)
			{
				return 0;
			}
			else if (a > b)
			{
				return 1;
			}
			return -1;
		}

		#endregion

		#region Angle

		/// <summary>
		///	Angle値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Angle</param>
		/// <param name="b">入力値　Angle</param>
		/// <returns>出力値　Angle</returns>
		public static Angle Subtract(Angle a, Angle b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a - b);
		}

		/// <summary>
		///	Angle値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Angle</param>
		/// <param name="b">入力値　Angle</param>
		/// <returns>出力値　Angle</returns>
		public static Angle Subtract(Angle a, Angle b, double angleRound)
		{
			// Same as Subtract, with a caller-given rounding step in place of the configured one.
			a = Round(a, angleRound);
			b = Round(b, angleRound);
			return Round(a - b, angleRound);
		}

		/// <summary>
		/// Angle値に対して、足し算を行います。
		/// </summary>
		/// <param name="a">入力値　Angle</param>
		/// <param name="b">入力値　Angle</param>
		/// <returns>出力値　Angle</returns>
		public static Angle Add(Angle a, Angle b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a + b);
		}

		/// <summary>
		/// Angle値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Angle Round(Angle input)
		{
			return Round(input, ConstantData.AngleRound);
		}

		/// <summary>
		/// Angle値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Angle Round(Angle input, double angleRound)
		{
			// Always rounds in the configured angle unit, whatever unit the caller displays in.
			return RoundEx.Round(input, ConstantData.AngleUnit, angleRound);
		}

		/// <summary>
		/// Angle値を比較します。
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static int Compare(Angle a, Angle b)
		{
			a = Round(a);
			b = Round(b);
			if (a == b)
			{
				return 0;
			}
			else if (a > b)
			{
				return 1;
			}
			return -1;

		}


		#endregion

		#region Pressure

		/// <summary>
		///	Pressure値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Pressure</param>
		/// <param name="b">入力値　Pressure</param>
		/// <returns>出力値　Pressure</returns>
		public static Pressure Subtract(Pressure a, Pressure b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a - b);
		}

		/// <summary>
		/// Pressure値に対して、足し算を行います。
		/// </summary>
		/// <param name="a">入力値　Pressure</param>
		/// <param name="b">入力値　Pressure</param>
		/// <returns>出力値　Pressure</returns>
		public static Pressure Add(Pressure a, Pressure b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a + b);
		}

		/// <summary>
		/// Pressure値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Pressure Round(Pressure input)
		{
			return RoundEx.Round(input, ConstantData.PressureUnit, ConstantData.PressureRound);
		}
		/// <summary>
		/// Pressure値を比較します。
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static int Compare(Pressure a, Pressure b)
		{
			a = Round(a);
			b = Round(b);
			if (a == b)
			{
				return 0;
			}
			else if (a > b)
			{
				return 1;
			}
			return -1;

		}

		#endregion

		#region Temperature

		/// <summary>
		///	Temperature値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Temperature</param>
		/// <returns>出力値　Temperature</returns>
		public static Temperature Subtract(Temperature a, Temperature b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a - b);
		}

		/// <summary>
		/// Temperature値に対して、足し算を行います。
		/// </summary>
		/// <param name="a">入力値　Temperature</param>
		/// <returns>出力値　Temperature</returns>
		public static Temperature Add(Temperature a, Temperature b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a + b);
		}

		/// <summary>
		/// Temperature値を四捨五入します。
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Temperature Round(Temperature input)
		{
			return RoundEx.Round(input, ConstantData.TemperatureUnit, ConstantData.TemperatureRound);
		}

		/// <summary>
		/// Temperature値を比較します。
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static int Compare(Temperature a, Temperature b)
		{
			a = Round(a);
			b = Round(b);
			if (a == b)
			{
				return 0;
			}
			else if (a > b)
			{
				return 1;
			}
			return -1;
		}

		#endregion

		#region Coordinate

		/// <summary>
		///	Coordinate値に対して、引き算を行います。
		/// </summary>
		/// <param name="a">入力値　Coordinate</param>
		/// <param name="b">入力値　Coordinate</param>
		/// <returns>出力値　Coordinate</returns>
		public static Coordinate Subtract(Coordinate a, Coordinate b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a - b);
		}

		/// <summary>
		/// Coordinate値に対して、足し算を行います。
		/// </summary>
		/// <param name="a">入力値　Coordinate</param>
		/// <param name="b">入力値　Coordinate</param>
		/// <returns>出力値　Coordinate</returns>
		public static Coordinate Add(Coordinate a, Coordinate b)
		{
			a = Round(a);
			b = Round(b);
			return Round(a + b);
		}

		/// <summary>
		/// Coordinate値を四捨五入します。		
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		public static Coordinate Round(Coordinate input)
		{
			// Each axis is rounded with the distance rules, so an empty Z stays empty.
			return new Coordinate(Round(input.N), Round(input.E), Round(input.Z));
		}

		/// <summary>
		/// 各Nullはこないものとする。
		/// </summary>
		public static bool Equals(Coordinate a, Coordinate b)
		{
			a = Round(a);
			b = Round(b);
			// When both heights are empty, only N and E are compared.
			if (a.Z == Distance.DataEmpty && b.Z == Distance.DataEmpty)
			{
				return a.Equals2D(b);
			}

			return a.Equals(b);
		}

		/// <summary>
		/// Eで比較します。
		/// （各Nullはこないものとする。）
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool Equals2D(Coordinate a, Coordinate b)
		{
			a = Round(a);
			b = Round(b);
			return a.Equals2D(b);
		}



		#endregion
	}
}
