/*
 * Splits a measured point's offset from a cross section's center into two perpendicular signed
 * components, and projects the point onto one of the two lines through that center.
 * FromXSectionResult only carries the four values, and FromXSection.Calculate fills them from the
 * section's center coordinate, direction azimuth and center composed point.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 道路法線からの距離を計算する 計算で得られる基線からの距離と反射ターゲット座標の値。
	/// </summary>
	public struct FromXSectionResult
	{
		/// <summary>
		/// 中心線の法線からの距離
		/// </summary>
		private Distance m_FromXSection;

		/// <summary>
		/// 中心線からの距離
		/// </summary>
		private Distance m_FromCenterLine;

		/// <summary>
		/// 中心点からの距離
		/// </summary>
		private Distance m_FromCenterPoint;

		/// <summary>
		/// 反射ターゲット座標
		/// </summary>
		private Coordinate m_ReflectPoint;

		/// <summary>
		/// 中心線の法線からの距離
		/// </summary>
		public Distance FromXSection
		{
			get
			{
				return m_FromXSection;
			}
			set
			{
				m_FromXSection = value;
			}
		}

		/// <summary>
		/// 中心線からの距離
		/// </summary>
		public Distance FromCenterLine
		{
			get
			{
				return m_FromCenterLine;
			}
			set
			{
				m_FromCenterLine = value;
			}

		}

		/// <summary>
		/// 中心点からの距離
		/// </summary>
		public Distance FromCenterPoint
		{
			get
			{
				return m_FromCenterPoint;
			}
			set
			{
				m_FromCenterPoint = value;
			}

		}

		/// <summary>
		/// 反射ターゲット座標
		/// </summary>
		public Coordinate ReflectPoint
		{
			get
			{
				return m_ReflectPoint;
			}
			set
			{
				m_ReflectPoint = value;
			}
		}
	}

public static class FromXSection
	{
		/// <summary>
		/// 座標
		/// </summary>
		/// <param name="baseXSeciton">基線横断</param>
		/// <param name="measurePoint">計測座標</param>
		public static FromXSectionResult Calculate(XSection baseXSeciton, Coordinate measurePoint)
		{
			var ret = new FromXSectionResult();

			double BaseN = baseXSeciton.CenterCoordinate.N;	//中心線杭座標(参照用)
			double BaseE = baseXSeciton.CenterCoordinate.E;	//中心線杭座標(参照用)
			double MeasureN = measurePoint.N;		//測量座標
			double MeasureE = measurePoint.E;		//測量座標

			// Here a is DirectionAzimuth minus 90 degrees. The unit directions (sin a, −cos a) and
			// (cos a, sin a) below are perpendicular.
			Angle azimuth = baseXSeciton.DirectionAzimuth - (Angle)(Math.PI / 2.0);		//角度を90度左回転

			double N;
			double E;


			//基線からの距離
			N = BaseN + Math.Sin(azimuth);
			E = BaseE - Math.Cos(azimuth);

			// This is twice the signed triangle area of the center, a point one unit along (sin a,
			// −cos a), and the measured point. With a unit base it equals the offset's component
			// along (cos a, sin a). Example: a = 0, center (0,0) and measured N 3, E 4 give 3.
			ret.FromXSection = (Distance)((-MeasureE) * (BaseN - N) - BaseE * (N - MeasureN) - E * (MeasureN - BaseN));


			//中心線からの距離
			N = BaseN + Math.Cos(azimuth);
			E = BaseE + Math.Sin(azimuth);

			// Same formula with the unit point along (cos a, sin a); the example above gives 4.
			ret.FromCenterLine = (Distance)((-MeasureE) * (BaseN - N) - BaseE * (N - MeasureN) - E * (MeasureN - BaseN));

			// Shifts that value by CLLength, e.g. 4 − 1.5 = 2.5.
			ret.FromCenterPoint = ret.FromCenterLine - baseXSeciton.CenterComposedPoint.CLLength;

			// Subtracting the FromXSection component along (cos a, sin a) puts the point on the
			// line through the center along (sin a, −cos a) and keeps Z. The example gives N 0, E
			// 4.
			ret.ReflectPoint = new Coordinate
			{
				N = measurePoint.N - (Distance)Math.Cos(azimuth) * ret.FromXSection,
				E = measurePoint.E - (Distance)Math.Sin(azimuth) * ret.FromXSection,
				Z = measurePoint.Z
			};

			return ret;
		}
	}
}
