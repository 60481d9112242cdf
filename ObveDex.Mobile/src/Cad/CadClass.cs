/*
 * Models CAD drawing elements (a clothoid curve, text and icons), their bounding boxes and
 * coordinate structs, and wraps Android Canvas and Paint behind System.Drawing-style Pen,
 * SolidBrush, Font, StringFormat and graphics classes. For the clothoid, ClothoidPreCalc must run
 * first. It calls CaclClothoidFactor, which orders the ends from larger to smaller radius, finds
 * the clothoid origin and calls CalcAngle, and then it caches the series denominators and the
 * start offset. ClothoidCalcOffset and ClothoidCalcLength evaluate that series in the curve's
 * local frame, and ClothodCalcRotation turns a local offset into a world N/E coordinate. Extents
 * holds the min/max box that entities return from GetExtents and that + merges. CadGraphic draws
 * onto a Canvas bound to a CadBitmap, and most of its drawing calls do nothing when the canvas or
 * an argument is null.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using System;
using System.Drawing;
using Bitmap = Android.Graphics.Bitmap;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

/////////////////////////////////////////////////////////////////////////
// Cadエンティティクラス。クロソイドエンティティ
/////////////////////////////////////////////////////////////////////////
using System.Drawing.Drawing2D;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Cad
{
	/// <summary>
	/// Coordinates use N and E, and bearings run from N toward E, as ClothodCalcRotation's mapping
	/// of cos to N and sin to E shows. The m_ fields are derived state that ClothoidPreCalc fills,
	/// and they stay stale after any public property changes until it runs again.
	/// </summary>
	public class CadClothoidEntity : CadEntity, ICadLine
	{
		/// <summary>
		/// Arc length between the two radii, |A²/|Re| − A²/|Rs||, where a zero radius counts as
		/// zero curvature. Example: A=100, StartRadius=0, EndRadius=200 gives 10000/200 − 0 = 50.
		/// </summary>
		internal Distance m_Length;
		/// <summary>
		/// Radius at the smaller-radius end after CaclClothoidFactor reorders the ends. Its sign is
		/// negated when the ends are swapped, and it picks the turning side in CalcAngle and the
		/// sign of b in ClothoidPreCalc.
		/// </summary>
		internal double m_Radius;
		/// <summary>
		/// Equals m_OriginAngle plus the tangent angle at length m_OriginOffset, signed by the
		/// radius, so it matches m_OriginAngle for a one-sided clothoid.
		/// </summary>
		internal double m_Bearing;
		internal IntCoordinate m_IntStartPos;
		internal IntCoordinate m_IntEndPos;
		/// <summary>
		/// Local offset of the series end point from m_Start at full length m_Length: m_Dx is the
		/// lateral part and m_Dy the along-axis part.
		/// </summary>
		internal double m_Dx;
		internal double m_Dy;
		/// <summary>
		/// Series denominators k·bⁿ with b = m_Radius·(m_Length+m_OriginOffset). They stay zero
		/// until ClothoidPreCalc runs, and ClothoidCalcOffsetMain divides by them.
		/// </summary>
		internal double m_PreCalc6RL1;
		internal double m_PreCalc40RL2;
		internal double m_PreCalc336RL3;
		internal double m_PreCalc3456RL4;
		internal double m_PreCalc42240RL5;
		internal double m_PreCalc599040RL6;
		internal double m_PreCalc9676800RL7;
		internal double m_PreCalc175472640RL8;
		internal double m_PreCalc3530096640RL9;
		internal double m_PreCalc78033715200RL10;
		/// <summary>
		/// Point where the radius would be infinite: the zero-radius end for a one-sided clothoid,
		/// otherwise the point that CalcOrigin projects back from the two ends.
		/// </summary>
		internal Coordinate m_Origin;
		/// <summary>
		/// Arc length from m_Origin to m_Start: A²/max(|Rs|,|Re|) when both radii are nonzero, else
		/// 0. Every series evaluation adds it to the requested length.
		/// </summary>
		internal double m_OriginOffset;
		/// <summary>
		/// Bearing of the local axis at m_Origin, which ClothodCalcRotation adds to every local
		/// angle.
		/// </summary>
		internal double m_OriginAngle;
		internal Coordinate m_Start;
		/// <summary>
		/// Series result at length m_OriginOffset. ClothoidCalcOffsetMain subtracts it so that
		/// offsets are relative to m_Start rather than m_Origin. The X field holds the lateral part
		/// and the Y field the along-axis part.
		/// </summary>
		internal double m_StartOfsX;
		internal double m_StartOfsY;
		internal Coordinate m_End;

		/// <summary>
		/// Stores the inputs only; the derived fields stay unset until ClothoidPreCalc.
		/// </summary>
		public CadClothoidEntity(Coordinate ptS, Coordinate ptE, Distance startRadius, Distance endRadius, double paramA)
		{
			StartLocation = ptS;
			EndLocation = ptE;
			StartRadius = startRadius;
			EndRadius = endRadius;
			A = paramA;
			Type = EntityType.Clothoid;
			LineStyle = LineStyle.LayerDependence;
			LineWidth = 4;
		}

		public Coordinate StartLocation { get; set; }

		public Coordinate EndLocation { get; set; }

		public Distance StartRadius { get; set; }

		public Distance EndRadius { get; set; }

		public double A { get; set; }

		public LineStyle LineStyle { get; set; }

		public int LineWidth { get; set; }

		public LineStyle GetLineStyle()
		{
			return LineStyle;
		}

		public int GetLineWidth()
		{
			return LineWidth;
		}

		internal void CaclClothoidFactor()
		{
			// The length from the origin to radius R is A²/|R|, because R·L = A². A zero radius
			// maps to length 0.
			double a = (A * A);
			double end = (EndRadius == 0) ? 0.0 : (a / System.Math.Abs(EndRadius));
			double start = (StartRadius == 0) ? 0.0 : (a / System.Math.Abs(StartRadius));
			// Example with two radii: A=100, StartRadius=400, EndRadius=200 gives end=50, start=25
			// and m_Length=25.
			m_Length = System.Math.Abs(end - start);

			// With one zero radius the curve starts at the origin itself. With two finite radii it
			// is a section that lies some distance along from the origin.
			if ((StartRadius == 0) || (EndRadius == 0))
			{
				// 片クロソイドの場合
				m_OriginOffset = 0.0;
				if (StartRadius == 0)
				{
					m_Origin = m_Start = StartLocation;
					m_End = EndLocation;
					m_Radius = EndRadius;
				}
				else
				{
					// When the zero radius is at EndLocation, the ends swap and the radius is
					// negated, so m_Start is always the straight end. Reversing the direction of
					// travel flips the turning side.
					m_Origin = m_Start = EndLocation;
					m_End = StartLocation;
					m_Radius = StartRadius * -1.0;
				}
			}
			else
			{
				// クロソイド○○の場合
				double radius = System.Math.Max(System.Math.Abs(StartRadius), System.Math.Abs(EndRadius));
				// For the example above, radius=400 and m_OriginOffset = 10000/400 = 25, so the
				// section spans lengths 25 to 50 from the origin.
				m_OriginOffset = A * A / radius;
				// m_Start is always the larger-radius end. When EndRadius is larger, the ends swap
				// and both radii are negated before CalcOrigin is called.
				if (System.Math.Abs(StartRadius) > System.Math.Abs(EndRadius))
				{
					m_Origin = CalcOrigin(StartLocation, EndLocation, StartRadius, EndRadius);
					m_Start = StartLocation;
					m_End = EndLocation;
					m_Radius = EndRadius;
				}
				else
				{
					m_Origin = CalcOrigin(EndLocation, StartLocation, EndRadius * -1.0, StartRadius * -1.0);
					m_Start = EndLocation;
					m_End = StartLocation;
					m_Radius = StartRadius * -1.0;
				}
			}
			// CalcAngle reads m_Origin, m_End, m_Radius and m_OriginOffset, so it must run after
			// they are set.
			CalcAngle();
		}

		/// <summary>
		/// Finds the rotation-plus-scale transform that carries the local clothoid points for radii
		/// rs and re onto cs and ce. p and q are the cosine and sine of the rotation times
		/// |v2|/|v1|. The result is cs minus the transformed ss, which is the image of the local
		/// origin.
		/// </summary>
		private Coordinate CalcOrigin(Coordinate cs, Coordinate ce, Distance rs, Distance re)
		{
			// A negative radius on either end mirrors both local points across the axis by
			// negating their N part.
			double rsign = ((rs < 0.0) || (re < 0.0)) ? -1.0 : 1.0;
			Coordinate ss = CalcPolarCoordinate(Math.Abs(rs));	// 中心点から始点へのオフセット座標を計算
			ss.N *= rsign;
			Coordinate se = CalcPolarCoordinate(Math.Abs(re));	// 中心点から終点へのオフセット座標を計算
			se.N *= rsign;
			double vx1 = se.N - ss.N;
			double vy1 = se.E - ss.E;
			double vx2 = ce.N - cs.N;
			double vy2 = ce.E - cs.E;
			double a = 1 / (vx1 * vx1 + vy1 * vy1);
			double p = a * (vx1 * vx2 + vy1 * vy2);
			double q = a * (vy1 * vx2 - vx1 * vy2);

			return new Coordinate(
				cs.N - p * ss.N - q * ss.E,
				cs.E + q * ss.N - p * ss.E
				);
		}

		private Coordinate CalcPolarCoordinate(Distance radius)
		{
			return ClothoidCurveLine.CalcPolarCoordinate(radius, A);
		}
		private void CalcAngle()
		{
			double a = A * A;
			double r = ((m_Radius < 0.0) ? -1.0 : 1.0);
			// The world bearing from the origin to the end, minus the local bearing of the end
			// point, gives the rotation of the local axis. r flips the local angle for a negative
			// radius.
			Angle dirangle = m_Origin.CalcDirectionAngle(m_End);
			Coordinate ce = CalcPolarCoordinate(Math.Abs(m_Radius));
			Angle internalangle = (Angle)System.Math.Atan2(ce.E, ce.N);
			if (m_OriginOffset != 0.0) // 完全クロソイドの場合
			{
				// d equals the larger radius, since m_OriginOffset = A²/d, and offsetangle =
				// L/(2R) is the tangent angle at length m_OriginOffset. Example: offset 25 and
				// d=400 give 0.03125 rad.
				double d = a / m_OriginOffset;
				double offsetangle = m_OriginOffset / (d * 2.0);
				m_Bearing = Angle.Normalization(dirangle - (internalangle - offsetangle) * r);
				m_OriginAngle = Angle.Normalization(dirangle - internalangle * r);
			}
			else // 片クロソイドの場合
			{
				m_Bearing = m_OriginAngle = Angle.Normalization((dirangle - internalangle * r));
			}
		}

		internal void ClothoidPreCalc()
		{
			CaclClothoidFactor();
			// Because m_Length+m_OriginOffset equals A²/|m_Radius|, b is ±A² carrying the radius
			// sign. Example: A=100, R=200 gives 200·50 = 10000.
			Distance b = m_Radius * (m_Length + m_OriginOffset);
			double t = b;
			// Each t *= b raises t by one power, so the fields become 6b, 40b², 336b³ and so on up
			// to 78033715200b¹⁰. Their odd powers carry the sign of b into the lateral terms only.
			m_PreCalc6RL1 = 1.0 * 6.0 * t;
			m_PreCalc40RL2 = 2.0 * 2.0 * 2.0 * 5.0 * (t *= b);
			m_PreCalc336RL3 = 2.0 * 2.0 * 2.0 * 2.0 * 3.0 * 7.0 * (t *= b);
			m_PreCalc3456RL4 = 3456.0 * (t *= b);
			m_PreCalc42240RL5 = 42240.0 * (t *= b);
			m_PreCalc599040RL6 = 599040.0 * (t *= b);
			m_PreCalc9676800RL7 = 9676800.0 * (t *= b);
			m_PreCalc175472640RL8 = 175472640.0 * (t *= b);
			m_PreCalc3530096640RL9 = 3530096640.0 * (t *= b);
			m_PreCalc78033715200RL10 = 78033715200.0 * (t *= b);
			// Zeroed first because ClothoidCalcOffsetMain subtracts these values. The call at
			// length 0 then yields the start's own position relative to the origin.
			m_StartOfsX = m_StartOfsY = 0;
			double x = 0.0, y = 0.0;
			ClothoidCalcOffset(0.0, ref x, ref y);		// 始点のオフセットを得るために0からの計算を行う
			m_StartOfsX = x;
			m_StartOfsY = y;
			double radius = System.Math.Max(System.Math.Abs(StartRadius), System.Math.Abs(EndRadius));
			// Rejects curves whose tangent turns more than π/2 between the ends. The first term is
			// the tangent angle at m_End and the second the one at m_Start. Example: a one-sided
			// clothoid with A=100, R=200 gives 50/400 = 0.125 rad and passes.
			if (System.Math.Abs((m_Length + m_OriginOffset) / (2.0 * System.Math.Abs(m_Radius)) - m_OriginOffset / (2 * radius)) > System.Math.PI / 2)
				throw new ArgumentException("Parameter error when change in direction > 90 degrees");
			// m_Dx and m_Dy keep the full-length offset as ClothoidCalcLength's upper bound, and
			// m_End is then replaced by the series end point instead of the input location.
			ClothoidCalcOffset(m_Length, ref m_Dx, ref m_Dy);
			m_End = ClothodCalcRotation(m_Dx, m_Dy);	// デフォルト生成時及び編集完了時の終点座標を計算
		}

		/// <summary>
		/// length is measured from m_Start, so values from −m_OriginOffset to m_Length are
		/// evaluated. Anything outside that range returns (0, 0). cdx receives the lateral part and
		/// cdy the along-axis part.
		/// </summary>
		internal void ClothoidCalcOffset(double length, ref double cdx, ref double cdy)
		{
			length += m_OriginOffset;
			if ((length < 0.0) || (length > m_Length + m_OriginOffset))
			{
				cdx = cdy = 0;
				return;
			}
			var coord = ClothoidCalcOffsetMain(length);
			cdx = coord.N;
			cdy = coord.E;
		}

		private Coordinate ClothoidCalcOffsetMain(double length)
		{
			// d advances two powers per step. x gets L plus five alternating terms up to L²¹, and
			// offset gets five terms from L³ to L¹⁹. Example with b=10000 and L=50: offset ≈
			// 125000/60000 ≈ 2.083, and x ≈ 50 − 312500000/4e9 ≈ 49.92.
			double len = length * length;				// L^2
			double d = len * length;				// L^3
			double offset = d / m_PreCalc6RL1;	// L^3/6RL
			double x = length;
			d *= len;
			x -= d / m_PreCalc40RL2;
			d *= len;
			offset -= d / m_PreCalc336RL3;
			d *= len;
			x += d / m_PreCalc3456RL4;
			d *= len;
			offset += d / m_PreCalc42240RL5;
			d *= len;
			x -= d / m_PreCalc599040RL6;
			d *= len;
			offset -= d / m_PreCalc9676800RL7;
			d *= len;
			x += d / m_PreCalc175472640RL8;
			d *= len;
			offset += d / m_PreCalc3530096640RL9;
			d *= len;
			x -= d / m_PreCalc78033715200RL10;
			offset -= m_StartOfsX;
			x -= m_StartOfsY;

			// N carries the lateral offset and E the along-axis distance, which is the order
			// ClothoidCalcOffset and ClothodCalcRotation read them in.
			return new Coordinate(offset, x, Distance.DataEmpty);
		}

		internal Coordinate ClothodCalcRotation(double dx, double dy)
		{
			// Atan2(dx, dy) measures the angle from the along-axis direction, and m_OriginAngle
			// then rotates it into a world bearing. Example: dx=0, dy=10, m_OriginAngle=0 gives a
			// point 10 north of m_Start. A zero offset returns m_Start.
			double r = System.Math.Sqrt(dx * dx + dy * dy);
			double angle = r == 0.0 ? 0.0 : System.Math.Atan2(dx, dy);
			angle += m_OriginAngle;
			double y = r * System.Math.Sin(angle);
			double x = r * System.Math.Cos(angle);
			return new Coordinate(m_Start.N + x, m_Start.E + y);
		}

		internal void ClothoidCalcLength(double startDy, double tolerance, ref double len, ref double dx, ref double dy)
		{
			// Bisects the arc length to find where the along-axis offset reaches startDy, which
			// relies on that offset rising with length. startDy below 0 clamps to the start, and
			// above m_Dy clamps to the end.
			double low = 0.0 + m_OriginOffset, lowdy = 0.0;
			double high = m_Length + m_OriginOffset, highdy = m_Dy;
			if (startDy < lowdy)
			{
				len = low - m_OriginOffset;
				dx = 0.0;
				dy = 0.0;
				return;
			}
			if (startDy > highdy)
			{
				len = high - m_OriginOffset;
				dx = m_Dx;
				dy = m_Dy;
				return;
			}
			// The 0.01 floor bounds the loop. For m_Length=50 the interval halves 13 times, since
			// 50/2¹³ ≈ 0.006.
			tolerance = System.Math.Max(tolerance, 0.01);
			double mid;
			double ddy;
			var coord = new Coordinate(dx, dy);
			do
			{
				mid = (high + low) / 2;
				coord = ClothoidCalcOffsetMain(mid);
				ddy = coord.E;
				if (ddy < startDy)
				{
					// If ddy equals startDy exactly, the upper bound moves to mid, so the interval
					// still narrows and the loop ends once the width test passes.
					low = mid;
					lowdy = ddy;
				}
				else
				{
					high = mid;
					highdy = ddy;
				}
			} while ((high - low) > tolerance);
			// len, dx and dy come from the last midpoint evaluated, and len is measured from
			// m_Start once the origin offset is removed.
			len = mid - m_OriginOffset;
			dx = coord.N;
			dy = ddy;
		}

		// 構成要素の矩形(Extent)を得る
		internal override Extents GetExtents()
		{
			// Box spanned by StartLocation and EndLocation only.
			return new Extents(StartLocation.E, StartLocation.N, EndLocation.E, EndLocation.N);
		}
	}

	//-----------------------------------------------------------------------
	// Cadエンティティクラス。文字エンティティ
	//-----------------------------------------------------------------------
	public class CadTextEntity : CadEntity
	{
		internal IntCoordinate IntLocation;
		internal int IntHeight;

		public CadTextEntity(Coordinate pt, string text, Distance height)
		{
			Location = pt;
			Text = text;
			Height = height;
			Type = EntityType.Text;
			Anchor = AnchorPosition.HLeft_VBottom;
			Rotation = 0;
		}

		public Coordinate Location { get; set; }

		public string Text { get; set; }

		public AnchorPosition Anchor { get; set; }

		public Distance Height { get; set; }

		public double Rotation { get; set; }

		/// <summary>
		/// Numbered row by row: 0–2 top, 3–5 vertical centre, 6–8 bottom. The constructor's
		/// default, HLeft_VBottom, is 6.
		/// </summary>
		public enum AnchorPosition
		{
			HLeft_VTop = 0,
			HCenter_VTop,
			HRight_VTop,
			HLeft_VCenter,
			HCenter_VCenter,
			HRight_VCenter,
			HLeft_VBottom,
			HCenter_VBottom,
			HRight_VBottom
		}

		// 構成要素の矩形(Extent)を得る
		internal override Extents GetExtents()
		{
			// A text's box is its location point alone, with zero width and height.
			return new Extents(Location.E, Location.N);
		}
	}

	//-----------------------------------------------------------------------
	// Cadエンティティクラス。Iconエンティティ
	//-----------------------------------------------------------------------
	public class CadIconEntity : CadEntity
	{
		internal IntCoordinate IntLocation;

		public CadIconEntity(Coordinate pt, Drawable icon)
		{
			Icon = icon;
			Type = EntityType.Icon;
			Location = pt;
			Offset = new Size(0, 0);
			SearchBound = SearchBound.BasePoint;
		}

		/// <summary>
		/// Leaves Location at its default, so it has to be set before GetExtents or drawing use.
		/// </summary>
		public CadIconEntity(Drawable icon)
		{
			Icon = icon;
			Type = EntityType.Icon;
			Offset = new Size(0, 0);
			SearchBound = SearchBound.BasePoint;
		}

		public Coordinate Location { get; set; }

		public Drawable Icon { get; set; }

		public Size Offset { get; set; }

		public SearchBound SearchBound { get; set; }

		// 構成要素の矩形(Extent)を得る
		internal override Extents GetExtents()
		{
			return new Extents(Location.E, Location.N);
		}
	}

	//-----------------------------------------------------------------------
	// CAD座標
	//-----------------------------------------------------------------------
	internal struct CadCoordinate
	{
		/// <summary>
		/// X is east and Y is north, the reverse of Coordinate's (N, E) order. Example:
		/// Coordinate(N=10, E=20) becomes X=20, Y=10, and ToCoordinate swaps them back.
		/// </summary>
		public double X;
		public double Y;

		public CadCoordinate(double x, double y)
		{
			X = x;
			Y = y;
		}

		public CadCoordinate(Coordinate coord)
		{
			X = coord.E;
			Y = coord.N;
		}

		public Coordinate ToCoordinate()
		{
			return new Coordinate(Y, X);
		}
	}

	//-----------------------------------------------------------------------
	// Int座標
	//-----------------------------------------------------------------------
	internal struct IntCoordinate
	{
		public int X;
		public int Y;

		public IntCoordinate(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	//-----------------------------------------------------------------------
	// バルジの座標
	//-----------------------------------------------------------------------
	internal class BulgeParameter
	{
		public IntCoordinate Center { get; set; }

		public IntCoordinate Min { get; set; }

		public IntCoordinate Max { get; set; }

		public double Radius { get; set; }

		public double InternalAngle { get; set; }

		public double Bearing { get; set; }

		/// <summary>厳格な範囲を計算する</summary>
		/// <param name="start">始点</param>
		/// <param name="end">終点</param>
		/// <param name="bulge">膨らみフラグ</param>
		/// <returns>範囲</returns>
		public static Extents CalculateExtents(Coordinate start, Coordinate end, double bulge)
		{
			// inter = 4·atan(bulge) is the included angle, so a negative bulge gives a negative
			// angle and radius. Example: bulge 1 from (E0,N0) to (E2,N0) gives inter π, chord 2
			// and radius 1.
			Extents extents;
			// 内角
			double inter = 4 * Math.Atan(bulge);
			// ベクトル
			double vectorX = end.E - start.E;
			double vectorY = end.N - start.N;
			// 弦の長さ
			double c = Math.Sqrt((vectorX * vectorX) + (vectorY * vectorY));
			// 半径
			double radius = c / 2 / Math.Sin(inter / 2);
			// 始点からの弦の方位T
			double dirT = ((c == 0) ? 0 : Math.Atan2(vectorX, vectorY)) + (Math.PI - inter) / 2;
			// 方位Tから弦に対して反対側に半周した方位
			double dirF = dirT + Math.PI;
			CadCoordinate center;
			// dirT is the bearing from start to centre. In the example, atan2(2,0) = π/2 places
			// the centre at (E1,N0). A negative radius goes the other way, after which radius is
			// made positive and dirF again points from the centre to the start.
			if (radius >= 0)
			{
				center = new CadCoordinate(start.E + (radius * Math.Sin(dirT)), start.N + (radius * Math.Cos(dirT)));
			}
			else
			{
				center = new CadCoordinate(start.E + (-radius * Math.Sin(dirF)), start.N + (-radius * Math.Cos(dirF)));
				radius = -radius;
				dirT = dirT + Math.PI;
				dirF = dirF - Math.PI;
			}

			// Starts from the box of the two endpoints. The loop widens a side to the circle's
			// bound only when the arc passes that side's extreme point.
			CadCoordinate min = new CadCoordinate(Math.Min(start.E, end.E), Math.Min(start.N, end.N));
			CadCoordinate max = new CadCoordinate(Math.Max(start.E, end.E), Math.Max(start.N, end.N));

			// 中心座標
			double minX = center.X - radius;
			double minY = center.Y - radius;
			double maxX = center.X + radius;
			double maxY = center.Y + radius;
			// 始点方位、終点方位
			var bub = (bulge > 0) ? true : false;
			double dirS = dirF;
			double dirE = dirS + inter;
			// 四方位を調べる。始点から終点に座標が存在すればmin,maxを更新する。
			for (int i = 0; i < 4; i++)
			{
				// Each pass rotates both bearings a quarter turn, so a wrap between them means the
				// arc crosses a compass direction from the centre. Pass 0 is west (MinX), 1 south
				// (MinY), 2 east (MaxX) and 3 north (MaxY). In the example the arc crosses north,
				// so MaxY becomes 1 and the box is (0,0)–(2,1).
				dirS = (dirS + (Math.PI / 2)) % (Math.PI * 2);
				dirE = (dirE + (Math.PI / 2)) % (Math.PI * 2);

				if ((bub && (dirE < dirS)) || (!bub && (dirE > dirS)))
				{
					switch (i)
					{
						case 0:
							min.X = minX;
							break;
						case 1:
							min.Y = minY;
							break;
						case 2:
							max.X = maxX;
							break;
						case 3:
							max.Y = maxY;
							break;
					}
				}
			}
			extents = new Extents() { Min = min, Max = max };
			return extents;
		}
	}

	//-----------------------------------------------------------------------
	// 構成要素の範囲クラス
	//-----------------------------------------------------------------------
	internal class Extents
	{
		/// <summary>
		/// An empty box is inverted, with Min at double.MaxValue and Max at double.MinValue, so +
		/// with any real box adopts that box unchanged.
		/// </summary>
		private CadCoordinate m_Min;
		private CadCoordinate m_Max;

		public Extents()
		{
			Init();
		}

		public Extents(double x, double y)
		{
			m_Min.X = m_Max.X = x;
			m_Min.Y = m_Max.Y = y;
		}

		public Extents(double x1, double y1, double x2, double y2)
		{
			// Normalises corner order. Example: (5,1,2,3) gives Min (2,1) and Max (5,3).
			m_Min.X = System.Math.Min(x1, x2);
			m_Min.Y = System.Math.Min(y1, y2);
			m_Max.X = System.Math.Max(x1, x2);
			m_Max.Y = System.Math.Max(y1, y2);
		}

		public CadCoordinate Min
		{
			get { return m_Min; }
			set { m_Min = value; }
		}

		public CadCoordinate Max
		{
			get { return m_Max; }
			set { m_Max = value; }
		}

		public CadCoordinate Center
		{
			get { return new CadCoordinate((m_Max.X + m_Min.X) / 2, (m_Max.Y + m_Min.Y) / 2); }
		}

		public double MinX
		{
			get { return m_Min.X; }
			set { m_Min.X = value; }
		}

		public double MinY
		{
			get { return m_Min.Y; }
			set { m_Min.Y = value; }
		}

		public double MaxX
		{
			get { return m_Max.X; }
			set { m_Max.X = value; }
		}

		public double MaxY
		{
			get { return m_Max.Y; }
			set { m_Max.Y = value; }
		}

		public void Init()
		{
			m_Min.X = m_Min.Y = double.MaxValue;
			m_Max.X = m_Max.Y = double.MinValue;
		}

		public double GetHeight()
		{
			// An inverted or empty box reports height 0 rather than a negative value, and GetWidth
			// does the same for width.
			if (m_Max.Y > m_Min.Y)
			{
				return m_Max.Y - m_Min.Y;
			}
			return 0;
		}

		public double GetWidth()
		{
			if (m_Max.X > m_Min.X)
			{
				return m_Max.X - m_Min.X;
			}
			return 0;
		}

		public void SetExtents(double minX, double minY, double maxX, double maxY)
		{
			m_Min.X = minX;
			m_Min.Y = minY;
			m_Max.X = maxX;
			m_Max.Y = maxY;
		}

		// 大きい方の範囲を返す。
		public static Extents operator +(Extents A, Extents B)
		{
			// Union of both boxes. Example: (0,0)–(2,1) + (1,−1)–(3,0) gives (0,−1)–(3,1).
			return new Extents()
			{
				MinX = (A.MinX < B.MinX) ? A.MinX : B.MinX,
				MinY = (A.MinY < B.MinY) ? A.MinY : B.MinY,
				MaxX = (A.MaxX > B.MaxX) ? A.MaxX : B.MaxX,
				MaxY = (A.MaxY > B.MaxY) ? A.MaxY : B.MaxY
			};
		}
	}

	//-----------------------------------------------------------------------
	// Bitmapオブジェクトのラップ
	//-----------------------------------------------------------------------
	internal class CadBitmap : IDisposable
	{
		public CadBitmap(int width, int height)
		{
			Width = width;
			Height = height;
			var format = Bitmap.Config.Argb8888;
			// メモリリーク対策に既に生成済みのBitmapは破棄する
			if (Bitmap != null)
			{
				Bitmap.Recycle();
				Bitmap.Dispose();
				Bitmap = null;
			}
			// If creation throws, MesBox.ShowUnexpected reports it and Bitmap stays null.
			// CadGraphic and DrawImage check for that null.
			try
			{
				Bitmap = Bitmap.CreateBitmap(width, height, format);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public Bitmap Bitmap
		{
			get;
			private set;
		}

		public int Width
		{
			get;
			private set;
		}

		public int Height
		{
			get;
			private set;
		}

		public Size Size
		{
			get { return new Size(Width, Height); }
		}

		public static CadBitmap CreateBitmap(int width, int height)
		{
			return new CadBitmap(width, height);
		}

		#region IDisposable Support
		private bool disposed = false;

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		/// <summary>
		/// Recycles and releases the Android bitmap; the disposed flag makes later calls do
		/// nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				if (Bitmap != null)
				{
					Bitmap.Recycle();
					Bitmap.Dispose();
					Bitmap = null;
				}
			}
			disposed = true;
		}
		#endregion
	}

	//-----------------------------------------------------------------------
	// Graphicsオブジェクトのラップ
	//-----------------------------------------------------------------------
	internal class CadGraphic : IDisposable
	{
		public CadGraphic(CadBitmap bitmap)
		{
			// Without a bitmap, Canvas stays null, the drawing methods that test it do nothing,
			// and Width and Height report 0.
			if (bitmap != null && bitmap.Bitmap != null)
			{
				Canvas = new Canvas(bitmap.Bitmap);
				Bitmap = bitmap;
			}
		}

		public Canvas Canvas { get; set; }

		private CadBitmap Bitmap { get; set; }

		public int Height
		{
			get { if (Bitmap == null) return 0; else return Bitmap.Height; }
		}

		public int Width
		{
			get { if (Bitmap == null) return 0; else return Bitmap.Width; }
		}

		public float DpiX { get; }

		public float DpiY { get; }

		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			if (Canvas != null && pen != null)
			{
				Canvas.DrawLine(x1, y1, x2, y2, pen);
			}
		}

		public void DrawEllipse(Pen pen, int x, int y, int width, int height)
		{
			if (Canvas != null && pen != null)
			{
				// Android takes left, top, right and bottom, so width and height are added to x
				// and y.
				Canvas.DrawOval(x, y, x + width, y + height, pen);
			}
		}

		public void FillRectangle(SolidBrush solidBrush, Rectangle rect)
		{
			FillRectangle(solidBrush, rect.X, rect.Y, rect.Width, rect.Height);
		}

		public void FillRectangle(SolidBrush solidBrush, int x, int y, int width, int height)
		{
			if (Canvas != null && solidBrush != null)
			{
				// Sets FillAndStroke on the caller's brush, and that style stays on the brush
				// after the call.
				solidBrush.SetStyle(Paint.Style.FillAndStroke);
				Rect rect = new Rect(x, y, x + width, y + height);
				Canvas.DrawRect(rect, solidBrush);
			}
		}

		public void DrawRectangle(Pen pen, Rectangle rect)
		{
			if (Canvas != null && pen != null)
			{
				Rect r = new Rect(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
				Canvas.DrawRect(r, pen);
			}
		}

		public SizeF MeasureString(string text, Font font)
		{
			if (!string.IsNullOrEmpty(text) && font != null)
			{
				using (var paint = new Paint(font))
				{
					Rect bounds = new Rect();
					// The measurement uses a copy of the font's Paint, so its text size and
					// typeface affect the result.
					paint.GetTextBounds(text, 0, text.Length, bounds);
					return new SizeF(bounds.Width(), bounds.Height());
				}
			}
			else
			{
				return new SizeF(0, 0);
			}
		}

		public void DrawString(string text, Font font, SolidBrush brush, RectangleF layoutRectangle, StringFormat format)
		{
			if (Canvas != null && !string.IsNullOrEmpty(text) && font != null && brush != null && format != null)
			{
				// Copies the font size and brush colour into format, which is the Paint actually
				// drawn with. Canvas.DrawText takes layoutRectangle.Y as the baseline, and the
				// rectangle's size and the alignment properties are not read.
				format.TextSize = font.TextSize;
				format.Color = brush.Color;
				Canvas.DrawText(text, layoutRectangle.X, layoutRectangle.Y, format);
			}
		}

		public void DrawString(string text, Font font, SolidBrush brush, float x, float y)
		{
			if (Canvas != null && !string.IsNullOrEmpty(text) && font != null && brush != null)
			{
				// Overwrites the brush's TextSize with the font's, then draws with the brush.
				brush.TextSize = font.TextSize;
				brush.Color = brush.Color;
				Canvas.DrawText(text, x, y, brush);
			}
		}

		public void DrawIcon(Drawable image, int x, int y)
		{
			if (image != null && Canvas != null)
			{
				// The bounds form a 48×48 square centred half the intrinsic size from (x, y).
				// Example: a 64×64 image at (100,100) gets bounds (108,108)–(156,156).
				int width = image.IntrinsicWidth / 2;
				int height = image.IntrinsicHeight / 2;
				int size = 24;
				image.SetBounds(x + width - size, y + height - size, x + width + size, y + height + size);
				image.Draw(Canvas);
			}
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (Bitmap != null)
			{
				Android.Graphics.Bitmap bmp = Bitmap.Bitmap;
				if (bmp != null)
				{
					// 最終的な画像にピクセルを追加
					var c = new Android.Graphics.Color(color.R, color.G, color.B);
					bmp.SetPixel(x, y, c);
				}
			}
		}

		public void FillPolygon(SolidBrush brush, Point[] points)
		{
		}

		public void DrawImage(CadBitmap bitmap, int x, int y)
		{
			if (bitmap != null && bitmap.Bitmap != null && Canvas != null)
			{
				if (bitmap.Bitmap != null)
				{
					// Draws at full size with its top-left corner at (x, y) and no Paint.
					Canvas.DrawBitmap(bitmap.Bitmap, x, y, null);
				}
			}
		}

		public void DrawImage(CadBitmap bitmap, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit)
		{
			if (bitmap != null)
			{
				// Converts (X, Y, Width, Height) to Android's (left, top, right, bottom). The
				// source region is stretched to fill the destination.
				Rect src = new Rect(srcRect.X, srcRect.Y, srcRect.X + srcRect.Width, srcRect.Y + srcRect.Height);
				Rect dst = new Rect(destRect.X, destRect.Y, destRect.X + destRect.Width, destRect.Y + destRect.Height);
				if (bitmap.Bitmap != null)
				{
					Canvas.DrawBitmap(bitmap.Bitmap, src, dst, null);
				}
			}
		}

		#region IDisposable Support
		private bool disposed = false;

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			// Only the Canvas is disposed here; the CadBitmap reference is merely dropped and
			// stays with its owner.
			if (disposing)
			{
				if (Bitmap != null)
				{
					Bitmap = null;
				}
				if (Canvas != null)
				{
					Canvas.Dispose();
					Canvas = null;
				}
			}
			disposed = true;
		}
		#endregion
	}

	//-----------------------------------------------------------------------
	// PenPaintのラップ
	//-----------------------------------------------------------------------
	internal class SolidBrush : Paint
	{
		public SolidBrush(Color color)
		{
			// Only R, G and B are passed, so the source alpha is not carried over.
			this.Color = new Android.Graphics.Color(color.R, color.G, color.B);
		}
	}

	//-----------------------------------------------------------------------
	// penのラップ
	//-----------------------------------------------------------------------
	internal class Pen : Paint
	{
		public Pen(Color color)
		{
			Initialize(color, 1);
		}

		public Pen(Color color, float width)
		{
			Initialize(color, width);
		}

		private void Initialize(Color color, float width)
		{
			// Width maps to Paint.StrokeWidth, and a Pen starts Solid with width 1 unless a width
			// is given.
			this.Color = new Android.Graphics.Color(color.R, color.G, color.B);
			Width = width;
			DashStyle = DashStyle.Solid;
		}

		public float Width
		{
			get
			{
				return this.StrokeWidth;
			}

			private set
			{
				this.StrokeWidth = value;
			}
		}

		private DashStyle m_DashStyle;
		public DashStyle DashStyle
		{
			get
			{
				return m_DashStyle;
			}

			set
			{
				m_DashStyle = value;
				// The intervals are on/off lengths in pixels starting at phase 0; Dash, for
				// example, draws 12 and skips 12. Values without a case, such as Solid, install no
				// effect and leave any earlier one in place.
				switch (value)
				{
					case DashStyle.Dash:
						float[] time0 = { (float)12, (float)12 };
						this.SetPathEffect(new DashPathEffect(time0, 0));
						break;

					case DashStyle.DashDot:
						float[] time1 = { (float)12, (float)3, (float)3, (float)3 };
						this.SetPathEffect(new DashPathEffect(time1, 0));
						break;

					case DashStyle.DashDotDot:
						float[] time2 = { (float)12, (float)3, (float)3, (float)3, (float)3, (float)3 };
						this.SetPathEffect(new DashPathEffect(time2, 0));
						break;

					case DashStyle.Dot:
						float[] time3 = { (float)3, (float)3 };
						this.SetPathEffect(new DashPathEffect(time3, 0));
						break;
				}
			}
		}
	}

	//-----------------------------------------------------------------------
	// fontのラップ
	//-----------------------------------------------------------------------
	internal class Font : Paint
	{
		public Font(string familyName, float size, FontStyle style)
		{
			// Text size is fixed at 30 whatever size says, and familyName is not read. Only style
			// picks the typeface, and any other FontStyle value, combined flags included, falls
			// back to Typeface.Default.
			TextSize = 30f;
			switch (style)
			{
				case FontStyle.Regular:
					this.SetTypeface(Typeface.Default);
					break;
				case FontStyle.Bold:
					this.SetTypeface(Typeface.DefaultBold);
					break;
				case FontStyle.Italic:
					this.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Italic));
					break;
				default:
					this.SetTypeface(Typeface.Default);
					break;
			}
		}
	}

	/// <summary>
	/// A Paint, so that DrawString can draw with it after copying in size and colour. Both
	/// alignments default to Near.
	/// </summary>
	internal class StringFormat : Paint
	{
		public StringFormat()
		{
			Alignment = StringAlignment.Near;
			LineAlignment = StringAlignment.Near;
		}

		public StringAlignment Alignment { get; set; }

		public StringAlignment LineAlignment { get; set; }
	}

	//-----------------------------------------------------------------------
	// マウスイベントクラス
	//-----------------------------------------------------------------------
	public class MouseEventArgs : EventArgs
	{
		public int X;
		public int Y;

		public MouseEventArgs()
		{
		}

		public MouseEventArgs(Android.Views.MotionEvent e)
		{
			// Casts the touch position to int, truncating toward zero, so 12.7 becomes 12. A null
			// event leaves X and Y at 0.
			if (e != null)
			{
				this.X = (int)e.GetX();
				this.Y = (int)e.GetY();
			}
		}
	}
}
