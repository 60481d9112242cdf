using System;

namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// Line2D の概くクラス説明
	/// </summary>
	public class Line2D
	{
		public enum Status
		{
			General,			// ステータス OK
			ParallelN,			// 北方向平行
			ParallelE,			// 東方向平行
			Error,				// ステータス Error
		}

		// --- const
		private const double CalcAccuracy = 0.00001;

		// --- 座標処理
		public const double D_OverRange = 1.0E+32;

		// --- 直線の A,B,C
		private double	m_A;
		private double	m_B;
		private double	m_C;
		
		/// <summary>
		/// dlbAを外部取得します
		/// </summary>
		public double A
		{
			get { return m_A; }
		}

		/// <summary>
		/// dblBを外部取得します
		/// </summary>
		public double B                   
		{
			get { return m_B; }
		}

		/// <summary>
		/// dblCを外部取得します
		/// </summary>
		public double C                   
		{
			get { return m_C; }
		}

		public double Slope
		{
			get	{ return GetSlope(); }			// 直線の傾き（-A/B）
		}

		public double InterceptN
		{
			get { return GetInterceptN(); }		// 直線の切片（Nの切片）
		}

		public double InterceptE
		{
			get { return GetInterceptE(); }		// 直線の切片（Eの切片）
		}

		/// <summary>
		/// All-zero coefficients. GetStatus reports Error until Setup is called.
		/// </summary>
		public Line2D()
		{
			m_A = 0;
			m_B = 0;
			m_C = 0;
		}

		/// <summary>
		///	コンストラクタ１
		/// </summary>
		/// <param name="dblA"></param>
		/// <param name="dblB"></param>
		/// <param name="dblC"></param>
		public Line2D(double dblA, double dblB, double dblC)
		{
			Setup(dblA, dblB, dblC);
		}

		/// <summary>
		///	コンストラクタ２
		/// </summary>
		/// <param name="cdStart"></param>
		/// <param name="cdEnd"></param>
		public Line2D(Coordinate cdStart, Coordinate cdEnd)
		{
			Setup(cdStart, cdEnd);
		}

		/// <summary>
		///	コンストラクタ３
		/// </summary>
		/// <param name="cdPoint">指定する点(Coordinate)</param>
		/// <param name="dblZimuth">方位角（ラジアン）</param>
		public Line2D(Coordinate cdPoint, double dblZimuth)
		{
			Setup(cdPoint, dblZimuth);
		}

		/// <summary>
		///	コンストラクタ４
		/// </summary>
		/// <param name="cdPoint">指定する点(Coordinate)</param>
		/// <param name="dblZimuth">方位角（ラジアン）</param>
		/// <param name="OffsetAngle">オフセット角（ラジアン）</param>
		/// <param name="OffsetDist">オフセット距離</param>
		public Line2D(Coordinate cdPoint, double dblZimuth, double OffsetAngle, Distance OffsetDist)
		{
			Setup(cdPoint, dblZimuth, OffsetAngle, OffsetDist);
		}

		/// <summary>
		///	初期化
		/// </summary>
		/// <param name="dblA"></param>
		/// <param name="dblB"></param>
		/// <param name="dblC"></param>
		public void Setup(double dblA, double dblB, double dblC)
		{
			m_A = dblA;
			m_B = dblB;
			m_C = dblC;
		}

		/// <summary>
		///	初期化
		/// </summary>
		/// <param name="cdStart">指定する点(Coordinate)</param>
		/// <param name="cdEnd">指定する点(Coordinate)</param>
		public Line2D.Status Setup(Coordinate cdStart, Coordinate cdEnd)
		{
			// 未設定の場合
			if (!cdStart.N.HasValue || !cdStart.E.HasValue || !cdEnd.N.HasValue || !cdEnd.E.HasValue)
				return Line2D.Status.Error;

			// 開始終了同一の場合
			if (cdStart.Equals(cdEnd))
				return Line2D.Status.Error;

			// A = N1-N2 and B = E2-E1 make both end points satisfy A*E + B*N = C.
			m_A = cdStart.N - cdEnd.N;	// 直線のA
			m_B = cdEnd.E - cdStart.E;	// 直線のB
			m_C = cdEnd.E * cdStart.N - cdStart.E * cdEnd.N;	// 直線のC

			// A near zero means both points share N, so the line runs along E. This is checked
			// before B, so a degenerate pair reports ParallelE.
			if (Math.Abs(m_A) < CalcAccuracy)
				return Line2D.Status.ParallelE;	// 大地→E軸と平行


			if (Math.Abs(m_B) < CalcAccuracy)
				return Line2D.Status.ParallelN;


			return Line2D.Status.General;					// 普通
		}
			
		/// <summary>
		///	初期化
		/// </summary>
		/// <param name="cdPoint">指定する点(Coordinate)</param>
		/// <param name="dblAzimuth">方位角（ラジアン）</param>
		public Line2D.Status Setup(Coordinate cdPoint, double dblAzimuth)
		{
			Line2D.Status val = Line2D.Status.General;

			// Azimuth is measured from N in radians, so 0 or pi lies along N. Only values near 0,
			// pi/2, pi and 3pi/2 are caught. Unnormalised angles such as 2pi fall to the general
			// branch.
			if (Math.Abs(dblAzimuth) <= CalcAccuracy || Math.Abs(dblAzimuth - Math.PI) <= CalcAccuracy)
			{
				// Nに平行
				m_A = 1;
				m_B = 0;
				m_C = cdPoint.E;
				val = Line2D.Status.ParallelN;
			}
			else if (Math.Abs(dblAzimuth - Math.PI / 2) <= CalcAccuracy || Math.Abs(dblAzimuth - Math.PI * 3 / 2) <= CalcAccuracy)
			{
				// Ｅに平行
				m_A = 0;
				m_B = 1;
				m_C = cdPoint.N;
				val = Line2D.Status.ParallelE;
			}
			else
			{
				// Slope dE/dN of the bearing. Tan(pi/2 - az) = cot(az). Example: az = pi/4 gives
				// A=1, B=-1, C=E-N.
				m_A = Math.Tan(Math.PI / 2 - dblAzimuth);
				m_B = -1;
				m_C = -cdPoint.N + cdPoint.E * m_A;
			}

			return val;
		}

		/// <summary>
		///	初期化
		/// </summary>
		/// <param name="cdPoint">指定する点(Coordinate)</param>
		/// <param name="dblZimuth">方位角（ラジアン）</param>
		/// <param name="OffsetAngle">オフセット角（ラジアン）</param>
		/// <param name="OffsetDist">オフセット距離</param>
		public void Setup(Coordinate cdPoint, double dblZimuth, double OffsetAngle, Distance OffsetDist)
		{
			// The line goes through the offset point with its direction rotated by OffsetAngle.
			// Setup's status is discarded.
			Coordinate cd = cdPoint.OffsetToLine(dblZimuth, OffsetAngle, OffsetDist);
			Setup(cd, dblZimuth + OffsetAngle);
		}

		/// <summary>
		///	直線の傾き（-A/B）
		/// </summary>
		/// <returns>直線の傾き</returns>
		public double GetSlope()
		{
			if (Math.Abs(m_B) <= CalcAccuracy)
				return D_OverRange;

			return -(m_A / m_B);
		}

		/// <summary>
		///	直線の切片（Nの切片）
		/// </summary>
		/// <returns>Nの切片</returns>
		private double GetInterceptN()
		{
			if (Math.Abs(m_B) <= CalcAccuracy)
				return D_OverRange;

			// With B = -1 from the bearing form, this is the N value at E = 0.
			return m_C / m_B;
		}

		/// <summary>
		///	直線の切片（Eの切片）
		/// </summary>
		/// <returns>Eの切片</returns>
		private double GetInterceptE()
		{
			if (Math.Abs(m_A) <= CalcAccuracy)
				return D_OverRange;

			return m_C / m_A;
		}

		public Line2D.Status GetStatus()
		{
			if (Math.Abs(m_A) <= CalcAccuracy && Math.Abs(m_B) <= CalcAccuracy)
				return Line2D.Status.Error;

			if (Math.Abs(m_A) <= CalcAccuracy)
				return Line2D.Status.ParallelE;			// 大地→E軸と平行

			if (Math.Abs(m_B) <= CalcAccuracy)
				return Line2D.Status.ParallelN;			// 大地→N軸と平行

			return Line2D.Status.General;
		}
	}
}
