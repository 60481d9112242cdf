/*
 * Models one clothoid element of a road line from its parameter A, its rotation direction and the
 * radii at its two ends, where a radius of 0 marks an end with no curvature. CalcLineParameters
 * derives the element length from A²/R at each end, and CalcTangentLineAngle gives the tangent
 * direction at a distance along the element. SearchPoint needs the inherited tangent angle,
 * cumulative distance and length to be set first. It reorders the ends so the flatter one comes
 * first, places the clothoid origin with CalcOrigin, and finds the point whose normal passes
 * through the target by repeatedly halving steps along the arc. Local clothoid coordinates for the
 * origin, tangent and search paths come from the series in CalcPolarCoordinate.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.Calculation
{
	/// <summary>
	/// クロソイド曲線の予測線要素
	/// </summary>
	public class ClothoidCurveLine : LineElement
	{
	// ----------------------------------------------------------------
	//	フィールド
	// ----------------------------------------------------------------
		#region フィールド

		/// <summary>
		/// 回転方向
		/// </summary>
		private DirectionType directionField;

		/// <summary>
		/// 始点曲率
		/// </summary>
		private Distance startRadiusField;

		/// <summary>
		/// 終点曲率
		/// </summary>
		private Distance endRadiusField;

		/// <summary>
		/// クロソイドの定数
		/// </summary>
		private double aField;

		#endregion

	// ----------------------------------------------------------------
	//	コンストラクタ
	// ----------------------------------------------------------------
		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// 前提条件：
		///   全パラメータが未設定
		/// </remarks>
		public ClothoidCurveLine()
			: base()
		{
			// Every parameter starts unset (radii DataEmpty, A 0) and must be filled through the
			// properties before CalcLineParameters or SearchPoint use them.
			this.directionField = DirectionType.CW;
			this.startRadiusField = Distance.DataEmpty;
			this.endRadiusField = Distance.DataEmpty;
			this.aField = 0.0;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// 前提条件：
		///   属性はリストの順番通り
		///   方向はcwかccwのどちらか
		/// </remarks>
		/// <param name="lineNode">線要素情報ノード</param>
		public ClothoidCurveLine( XmlNode lineNode )
			: base( lineNode )
		{
			// Only the exact lower-case values cw and ccw match; any other value leaves
			// directionField at its field default, since the switch has no default branch.
			switch ( lineNode.Attributes[ "Direction" ].Value )
			{
				case "cw": this.directionField = DirectionType.CW; break;
				case "ccw": this.directionField = DirectionType.CCW; break;
			}
			
			// A missing attribute or a bad number throws here.
			this.startRadiusField = double.Parse( NumberDecimalSeparator.Replace( lineNode.Attributes[ "StartRadius" ].Value ) );
			this.endRadiusField = double.Parse( NumberDecimalSeparator.Replace( lineNode.Attributes[ "EndRadius" ].Value ) );
			this.aField = double.Parse( NumberDecimalSeparator.Replace( lineNode.Attributes[ "A" ].Value ) );
		}

		#endregion

	// ----------------------------------------------------------------
	//	公開メソッド
	// ----------------------------------------------------------------
		#region 公開メソッド

		/// <summary>
		/// 線要素の計算に必要なパラメータを計算
		/// </summary>
		/// <param name="startElementPoint">始終点を結ぶ直線の始点</param>
		/// <param name="endElementPoint">始終点を結ぶ直線の終点</param>
		/// <param name="forceRecalcDist">強制的に中心線距離取得フラグ</param>
		/// <remarks>
		/// 前提条件：
		///		前提情報なし
		/// 機能説明：
		///		線要素の計算処理を行う
		/// </remarks>
		public override void CalcLineParameters( Coordinate startElementPoint,
												 Coordinate endElementPoint,
												 bool forceRecalcDist )
		{
			// Length is cached in the inherited lengthField and recomputed only on request or when
			// still empty; the coordinates are not needed because the length follows from A and
			// the radii alone.
			if ( forceRecalcDist || !this.lengthField.HasValue )
			{
				// On a clothoid the arc length from its origin to a point of radius R is A²/R, and
				// radius 0 maps to arc length 0. Example: A = 100 with radii 400 and 200 gives 25
				// and 50, so length 25; radii 0 and 200 give 0 and 50, so length 50.
				Distance numerator = this.aField * this.aField;
				Distance sd = ( this.startRadiusField == 0.0 ) ? 0.0 : numerator / this.startRadiusField;
				Distance ed = ( this.endRadiusField == 0.0 ) ? 0.0 : numerator / this.endRadiusField;
				this.lengthField = ( sd < ed ) ? ed - sd : sd - ed;
			}
		}

		/// <summary>
		///	線要素における終端面を求める
		/// </summary>
		/// <param name="startElementPoint">始終点を結ぶ直線の始点</param>
		/// <param name="endElementPoint">始終点を結ぶ直線の終点</param>
		/// <param name="li">対象線上の始点からの距離</param>
		/// <returns>点p1における終端面の角度</returns>
		public override Angle CalcTangentLineAngle( Coordinate startElementPoint,
													Coordinate endElementPoint,
													Distance li )
		{
			// Delegates to the static form with this element's radii, A and direction; li is
			// measured from startElementPoint.
			return ClothoidCurveLine.CalcTangentLineAngle( startElementPoint, this.startRadiusField,
														   endElementPoint, this.endRadiusField, this.aField, this.directionField, li );
		}

		/// <summary>
		/// 対象点が縦横断情報通りに通っている点を検索
		/// </summary>
		/// <param name="startElementPoint">線要素の始点座標</param>
		/// <param name="endElementPoint">線要素の終点座標</param>
		/// <param name="targetPoint">対象点</param>
		/// <returns>道路位置情報</returns>
		public override RoadPositionInfo SearchPoint( Coordinate startElementPoint,
													  Coordinate endElementPoint,
													  Coordinate targetPoint )
		{
			/*
			 * 回転方向や始半径・終半径の状態によって計算方法や前提条件が変わる
			 * 前提条件を統一して回転方向の値しか変わらないようにする
			 */
			if ( !this.tangentLineAngleField.HasValue
				 || !this.cumulativeDistField.HasValue
				 || !this.lengthField.HasValue )
			{
				// Also thrown when the length has not yet been produced, for example by
				// CalcLineParameters.
				throw new InvalidOperationException();
			}

			//以下、引数が変わるので、クラス変数は使わない
			Coordinate cs = startElementPoint;
			// Local copies are swapped below without touching the fields; cs/rs and ce/re stay
			// paired, and f is +1 for cw and -1 for ccw.
			Distance rs = this.startRadiusField;
			Coordinate ce = endElementPoint;
			Distance re = this.endRadiusField;
			double f = ( this.directionField == DirectionType.CW ) ? 1.0 : -1.0;
			bool reversed = false;
			// Ends are exchanged when rs is non-zero and either re is 0 or rs is not greater than
			// re. After this, rs is 0, or both radii are non-zero and rs is not smaller than re.
			if ( this.startRadiusField != 0.0 )
			{
				if ( this.endRadiusField == 0.0 || !( this.startRadiusField > this.endRadiusField ) )
				{
					//引数を入れ替える
					ClothoidCurveLine.ReplaceStartEnd( ref cs, ref ce, ref rs, ref re, ref f, ref reversed );
				}
			}
			Distance numerator = this.aField * this.aField;

			// sd is the arc length from the origin to the normalised start and ls the arc length
			// to the end; each tangent has turned L/(2R) from the origin tangent. Example: A =
			// 100, rs = 400, re = 200, length 25: sd = 25, ls = 50, alphaS = 0.03125 rad, alphaE =
			// 0.125 rad.
			Distance sd = 0.0;
			Distance ls = this.lengthField;
			Angle alphaS = 0.0;	//始点の角度
			Angle alphaE;		//終点の角度
			// With rs = 0 the start is the origin itself, so sd and alphaS stay 0 and ls equals
			// the length.
			if ( rs != 0.0 )
			{
				sd = numerator / rs;
				ls += sd;
				alphaS = (double)( sd / ( 2 * rs ) );
			}
			// alphaE is relative to the origin tangent here; later the variable is reused for the
			// absolute tangent angle at the found point.
			alphaE = (double)( ls / ( 2 * re ) );

			Angle rAlphaS;	//始点の接線角度
			Angle rAlphaE;	//同　終点の接線角度
			Angle alphaO;	//クロソイド原点の接線角度
			// alphaO, the world direction of the origin tangent, is reached by turning back from
			// the known start tangent by alphaS in the rotation sense f; turning forward by alphaE
			// then gives the end tangent.
			if ( !reversed )
			{
				rAlphaS = this.tangentLineAngleField;
				alphaO = rAlphaS - alphaS * f;
				rAlphaE = alphaO + alphaE * f;
			}
			else
			{
				//始点と終点を入れ替えた場合、始点と終点の角度も180度回転させる
				rAlphaE = Angle.Normalization( this.tangentLineAngleField + Math.PI );
				alphaO = rAlphaE - alphaE * f;
				rAlphaS = alphaO + alphaS * f;
			}

			//{探索点座標，探索点距離（クロソイドの起点からの距離），始点からの距離，探索座標の円弧の角度（回転方向はcw固定）}
			Coordinate outCoord;

			// d1 and d4 receive the distance from the start to the target's foot on the start
			// tangent and the signed angle toward that foot; d2 and d52 do the same at the end.
			Distance d1 = 0.0;
			Distance d2 = 0.0;
			Angle d4 = 0.0;
			Angle d52 = 0.0;

			bool area = false;	//αs大or無限，αe小or0のときがtrue
			Distance length;

			// When the target lies on the normal through the start within tolerance, the start
			// itself is the answer, with length 0 and the start tangent as direction.
			if ( ClothoidCurveLine.IsSearchPT( targetPoint, cs, rAlphaS, ref d1, ref d4 ) )
			{
				outCoord = cs;
				length = 0;
				alphaE = rAlphaS;
			}
			else if ( ClothoidCurveLine.IsSearchPT( targetPoint, ce, rAlphaE, ref d2, ref d52 ) )
			{
				// Same test at the end, which yields the full length.
				outCoord = ce;
				length = this.lengthField;
				alphaE = rAlphaE;
			}
			else if ( ClothoidCurveLine.CalcArea( d4, d52, ref area ) )
			{
				//3. area計算OK（始点と終点の角度算出OK）
				Coordinate originCoord = ClothoidCurveLine.CalcOrigin( startElementPoint, this.startRadiusField,
																	  endElementPoint, this.endRadiusField,
																	  this.aField, this.directionField );
				// CalcOrigin gets the unswapped ends because it orders them by radius itself. The
				// search runs in arc length from the origin between sd and ls, seeded with d1, and
				// on success returns length measured from the normalised start.
				if ( !ClothoidCurveLine.SearchPTClothoid( targetPoint, originCoord, sd, ls, d1, alphaO, this.aField, f, area,
														 out outCoord, out length, out alphaE ) )
				{
					//探索点見つからなかった
					return null;
				}
			}
			else
			{
				// CalcArea rejected the two angles, so no point on this element matches.
				return null;
			}

			//探索点・点位置座標・前角度から符号・点から探索点の距離算出
			double sign = ( (double)( ( targetPoint.E - outCoord.E ) * Math.Cos( (double)alphaE )
						  - ( targetPoint.N - outCoord.N ) * Math.Sin( (double)alphaE ) ) >= 0 )
						  ? 1 : -1;
					
			//点位置から探索点（or直線の延長までの）距離		
			Distance difference1 = sign * targetPoint.CalcHorizontalDistance( outCoord );

			//始点・終点反転時の調整；角度は180度回転、距離・符号も反転
			if ( reversed )
			{
				// The angle is not normalised after the π turn.
				length = this.lengthField - length;
				difference1 *= -1;
				alphaE += Math.PI;
			}

			// The distance is the start's cumulative distance plus the distance along the element.
			// With angle 0 along +N and π/2 along +E, the offset sign is + when the target lies
			// clockwise of the tangent; for example a northbound tangent puts targets with larger
			// E on the + side.
			return new RoadPositionInfo( this.cumulativeDistField + length, difference1, outCoord, targetPoint, alphaE );
		}

		#endregion

	// ----------------------------------------------------------------
	//	公開プロパティ
	// ----------------------------------------------------------------
		#region 公開プロパティ

		/// <summary>
		/// 線要素の種類
		/// </summary>
		/// <remarks>
		/// 派生クラスで、オーバーライドします
		/// </remarks>
		public override LineElementType LineType
		{
			get { return LineElementType.ClothoidCurveLine; }
		}

		/// <summary>
		/// 回転方向
		/// </summary>
		public DirectionType Direction
		{
			get { return this.directionField; }
			set { this.directionField = value; }
		}

		/// <summary>
		/// 始点曲率
		/// </summary>
		public Distance StartRadius
		{
			get { return this.startRadiusField; }
			set { this.startRadiusField = value; }
		}

		/// <summary>
		/// 終点曲率
		/// </summary>
		public Distance EndRadius
		{
			get { return this.endRadiusField; }
			set { this.endRadiusField = value; }
		}

		/// <summary>
		/// クロソイドの定数
		/// </summary>
		public double A
		{
			get { return this.aField; }
			set { this.aField = value; }
		}

		#endregion

	// ----------------------------------------------------------------
	//	公開クラスメソッド
	// ----------------------------------------------------------------
		#region 公開クラスメソッド

		/// <summary>
		/// クロソイド曲線の原点を求める
		/// </summary>
		/// <param name="coord1"></param>
		/// <param name="radius1"></param>
		/// <param name="coord2"></param>
		/// <param name="radius2"></param>
		/// <param name="paramA"></param>
		/// <param name="direction"></param>
		/// <returns></returns>
		public static Coordinate CalcOrigin( Coordinate coord1, Distance radius1,
											 Coordinate coord2, Distance radius2,
											 double paramA, DirectionType direction )
		{
			/*
			 * 1.単曲線の場合、０のほうの座標返す
			 * 2.回転方向がccwの場合、radius1とradius2を入れ替え、回転方向を逆回転にする
			 * 3.始半径と終半径から２点の単位円座標を求める
			 * 4.単位円座標から原点距離ベクトルを求める
			 * 5.原点ベクトル分をcoord2からcoord1へ加算させた量を求める
			 */

			//1.の処理
			if ( radius1 == 0.0 )
			{
				// On a clothoid a radius-0 end is the origin, so that end's coordinate is returned
				// directly.
				return coord1;
			}
			if ( radius2 == 0.0 )
			{
				return coord2;
			}

			//変数
			Coordinate cA, cB;
			double rA, rB, f;

			//2.の処理
			if ( radius1 == 0.0 || radius2 != 0.0 && radius1 > radius2 )
			{
				// Both radii are non-zero here. A is the end with the larger radius, nearer the
				// origin, and f holds the rotation sense, flipped when the ends are exchanged.
				cA = coord1;
				rA = (double)radius1;
				cB = coord2;
				rB = (double)radius2;
				f = ( direction == DirectionType.CW ) ? 1.0 : -1.0;
			}
			else
			{
				cA = coord2;
				rA = (double)radius2;
				cB = coord1;
				rB = (double)radius1;
				f = ( direction == DirectionType.CW ) ? -1.0 : 1.0;
			}

			//3.の処理
			Coordinate A = ClothoidCurveLine.CalcPolarCoordinate( rA, paramA );
			A.N *= f;
			Coordinate B = ClothoidCurveLine.CalcPolarCoordinate( rB, paramA );
			B.N *= f;

			//4,5.の処理
			double U = (double)( B.N - A.N );
			// U,V is the local chord from A to B and X,Y the world chord from cA to cB, each
			// written as (N, E).
			double V = (double)( B.E - A.E );
			double X = (double)( cB.N - cA.N );
			double Y = (double)( cB.E - cA.E );

			double divider = U * U + V * V;

			// P − iQ equals the complex quotient (X + iY)/(U + iV), the rotation that carries the
			// local chord onto the world chord.
			double P = ( 1.0 / divider ) * ( U * X + V * Y );
			double Q = ( 1.0 / divider ) * ( V * X - U * Y );

			// Rotating A by the same factor and subtracting it from cA gives the world position of
			// the local origin.
			return new Coordinate( (double)( cA.N - P * A.N - Q * A.E ),
						           (double)( cA.E + Q * A.N - P * A.E ) );
		}

		/// <summary>
		/// クロソイド曲線の前角度を取得
		/// </summary>
		/// <param name="coord1">座標1</param>
		/// <param name="radius1">曲線1</param>
		/// <param name="coord2">座標2</param>
		/// <param name="radius2">曲線2</param>
		/// <param name="paramA">クロソイド定数</param>
		/// <param name="direction">回転方向</param>
		/// <param name="ls">対象線上の始点からの距離</param>
		public static Angle CalcTangentLineAngle( Coordinate coord1, Distance radius1,
												  Coordinate coord2, Distance radius2,
												  double paramA, DirectionType direction, 
												  Distance ls )
		{
			// 曲率半径が小さい方を基準に回転方向を修正する
			Coordinate cA, cB;
			double rA, rB;
			bool swap;
			DirectionType d;
			double f;

			double numerator = paramA * paramA;
			// Same ordering as CalcOrigin: cA is the end with radius 0 or the larger radius. When
			// coord2 is that end, f becomes the element length A²/rB − A²/rA minus ls and the
			// direction flips. Example: A = 100, radius1 = 200, radius2 = 400, ls = 10 gives f =
			// 25 − 10 = 15.
			if ( radius1 == 0.0 || radius2 != 0.0 && radius1 > radius2 )
			{
				cA = coord1;
				rA = (double)radius1;
				cB = coord2;
				rB = (double)radius2;
				d = direction;
				f = (double)ls;
				swap = false;
			}
			else
			{
				cA = coord2;
				rA = (double)radius2;
				cB = coord1;
				rB = (double)radius1;
				d = ( direction == DirectionType.CW ) ? DirectionType.CCW : DirectionType.CW;
				f = ( numerator / rB - ( rA == 0.0 ? 0.0 : numerator / rA ) ) - (double)ls;
				swap = true;
			}
			double factor = ( d == DirectionType.CW ) ? 1.0 : -1.0;

			// Moving cA to the origin and adding A²/rA makes f an arc length from the origin; in
			// the example, 15 + 25 = 40. With rA = 0 the chosen end already is the origin.
			if ( rA != 0.0 )
			{
				cA = ClothoidCurveLine.CalcOrigin( cA, rA, cB, rB, paramA, d );
				f += numerator / rA;
			}

			// angle is the world direction of the chord from origin to cB and temp its polar angle
			// in the local frame, so angle − temp·factor is the world direction of the origin
			// tangent.
			Angle angle = cA.CalcDirectionAngle( cB );
			Coordinate p = ClothoidCurveLine.CalcPolarCoordinate( rB, paramA );
			Angle temp = (Angle)System.Math.Atan2( (double)p.E, (double)p.N );

			Angle result;

			//delta_1
			if ( f != 0.0 )
			{
				// The tangent at arc length f has turned f/(2R) with R = A²/f; for A = 100 and f =
				// 40, R = 250 and halfLs = 0.08 rad.
				double rF = numerator / f;
				double halfLs = f / ( rF * 2 );
				result = angle - ( temp - halfLs ) * factor;
			}
			else
			{
				result = angle - temp * factor;
			}

			// When the ends were exchanged, the angle was found for travel from coord2, so it is
			// turned back by π.
			return Angle.Normalization( result + ( swap ? Math.PI : 0 ) );
		}

		/// <summary>
		/// 指定された座標を計算
		/// </summary>
		/// <param name="radius">対象点の曲率半径</param>
		/// <param name="paramA">パラメータA</param>
		/// <returns>対象点の座標</returns>
		public static Coordinate CalcPolarCoordinate( Distance radius, double paramA )
		{
			/*
			 * L = A^2/R として
			 * x = L * (1 - L^2/40R^2 + L^4/3,456R^4 - L^6/599,040R^6 + L^8/175,472,640R^8
			 *				     - L^10/78,033,715,200R^10 + L^12/49,049,763,840,000R^12 - L^14/41,421,544,567,603,200R^14)
			 * y = L^2/6R * (1 - L^2/56R^2 + L^4/7,040R^4 - L^6/1,612,800R^6 + L^8/588,349,440R^8
			 *				     - L^10/313,373,491,200R^10 + L^12/229,552,894,771,200R^12 - L^14/221,391,014,068,224,000R^14)
			 */
			if ( radius == 0.0 )
			{
				// Radius 0 is the origin, whose local coordinates are (0, 0).
				return new Coordinate( 0.0, 0.0 );
			}

			double r = (double)radius;
			// l is the arc length from the origin; x runs along the origin tangent and y is the
			// offset from it.
			double l = ( paramA * paramA ) / r;
			double lP2 = l * l;
			double lP4 = lP2 * lP2;
			double lP6 = lP2 * lP4;
			double lP8 = lP2 * lP6;
			double lP10 = lP2 * lP8;
			double lP12 = lP2 * lP10;
			double lP14 = lP2 * lP12;
			double rP2 = r * r;
			double rP4 = rP2 * rP2;
			double rP6 = rP2 * rP4;
			double rP8 = rP2 * rP6;
			double rP10 = rP2 * rP8;
			double rP12 = rP2 * rP10;
			double rP14 = rP2 * rP12;

			// Example: A = 100, R = 200 gives l = 50 and l²/(40R²) = 0.0015625, so x ≈ 49.92;
			// l²/(6R) ≈ 2.083 and y ≈ 2.081.
			double x = l * ( 1.0 - ( lP2 / ( 40.0 * rP2 ) )
				       + ( lP4 / ( 3456.0 * rP4 ) )
				       - ( lP6 / ( 599040.0 * rP6 ) )
				       + ( lP8 / ( 175472640.0 * rP8 ) )
				       - ( lP10 / ( 78033715200.0 * rP10 ) )
				       + ( lP12 / ( 49049763840000.0 * rP12 ) )
				       - ( lP14 / ( 41421544567603200.0 * rP14 ) ) );

			double y = ( lP2 / ( 6.0 * r ) )
				       * ( 1.0 - ( lP2 / ( 56.0 * rP2 ) )
				       + ( lP4 / ( 7040.0 * rP4 ) )
				       - ( lP6 / ( 1612800.0 * rP6 ) )
				       + ( lP8 / ( 588349440.0 * rP8 ) )
				       - ( lP10 / ( 313373491200.0 * rP10 ) )
				       + ( lP12 / ( 229552894771200.0 * rP12 ) )
				       - ( lP14 / ( 221391014068224000.0 * rP14 ) ) );

			// x goes into N and y into E, so callers take the polar angle as Atan2(E, N).
			return new Coordinate( x, y );
		}

		#endregion

	// ----------------------------------------------------------------
	//	非公開クラスメソッド
	// ----------------------------------------------------------------
		#region 非公開クラスメソッド

		/// <summary>
		/// 係数が1か-1かどうかをチェックする
		/// </summary>
		/// <param name="f">f係数</param>
		private static bool Check_f( double f )
		{
			// Only exact ±1 passes, as the direction ternaries produce.
			if ( f == 1.0 || f == -1.0 )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 座標パラメータに値が設定されているかチェック
		/// </summary>
		/// <param name="coordinate">対象の座標</param>
		private static bool CheckCoordinate2D( Coordinate coordinate )
		{
			if ( coordinate.E.HasValue && coordinate.N.HasValue )
			{
				return true;
			}
			return false;
		}
		private static bool CheckCoordinate2D( Coordinate coordinate1,
											   Coordinate coordinate2 )
		{
			if ( CheckCoordinate2D( coordinate1 ) && CheckCoordinate2D( coordinate2 ) )
			{
				return true;
			}
			return false;
		}
		private static bool CheckCoordinate2D( Coordinate coordinate1,
											   Coordinate coordinate2,
											   Coordinate coordinate3 )
		{
			if ( CheckCoordinate2D( coordinate1, coordinate2 ) && CheckCoordinate2D( coordinate3 ) )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 角度パラメータに値が設定されているかチェック
		/// </summary>
		/// <param name="angle">角度</param>
		private static bool CheckAngle( Angle angle )
		{
			if ( angle.HasValue )
			{
				return true;
			}
			return false;
		}
		private static bool CheckAngle( Angle angle, Angle angle2 )
		{
			if ( angle.HasValue && angle2.HasValue )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 距離パラメータに値が設定されているかチェック
		/// </summary>
		/// <param name="distance">距離</param>
		private static bool CheckDistance( Distance distance )
		{
			if ( distance.HasValue )
			{
				return true;
			}
			return false;
		}
		private static bool CheckDistance( Distance distance, Distance distance2 )
		{
			if ( CheckDistance( distance ) && CheckDistance( distance2 ) )
			{
				return true;
			}
			return false;
		}
		private static bool CheckDistance( Distance distance, Distance distance2, Distance distance3 )
		{
			if ( CheckDistance( distance, distance2 ) && CheckDistance( distance3 ) )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		///	引数の始終点を入れ替え、回転方向を反対回転にする
		/// </summary>
		/// <param name="cs"></param>
		/// <param name="ce"></param>
		/// <param name="rs"></param>
		/// <param name="re"></param>
		/// <param name="f"></param>
		/// <param name="reversed"></param>
		private static void ReplaceStartEnd( ref Coordinate cs, ref Coordinate ce,
											 ref Distance rs, ref Distance re,
											 ref double f, ref bool reversed )
		{
			// Calling this twice restores all six values.
			Coordinate ct = cs;
			Distance rt = rs;
			cs = ce;
			rs = re;
			ce = ct;
			re = rt;
			f *= -1;
			reversed = !reversed;
		}

		/// <summary>
		/// クロソイド曲線上にある探索点を求める
		/// </summary>
		/// <param name="targetPoint">対象点</param>
		/// <param name="originCoord">クロソイドの原点</param>
		/// <param name="lStart">始点から開始点の距離</param>
		/// <param name="lEnd">始点から終了点の距離</param>
		/// <param name="lSH">始点から探索点の距離</param>
		/// <param name="alphaO">始点の角度</param>
		/// <param name="aField">パラメータA</param>
		/// <param name="f">値の算出に使う係数</param>
		/// <param name="area">各象限内でのみ求めるか</param>
		/// <param name="coordI">探索点の座標</param>
		/// <param name="lenI">開始点から探索点までの距離</param>
		/// <param name="alphaI">探索点の角度</param>
		/// <returns>探索点が見つかった場合はtrue</returns>
		private static bool SearchPTClothoid( Coordinate targetPoint, Coordinate originCoord, 
											  Distance lStart, Distance lEnd, Distance lSH, 
											  Angle alphaO, double aField, double f, bool area,
											  out Coordinate coordI, out Distance lenI, out Angle alphaI )
		{
			// After 101 failed tests the search gives up.
			const int loopMax = 100;
			// Outputs start empty, so a false return leaves them unset.
			coordI = new Coordinate( (double)Distance.DataEmpty, (double)Distance.DataEmpty );
			lenI = Distance.DataEmpty;
			alphaI = Angle.DataEmpty;

			//用意した分割数を扱う変数 {lenI・・・探索線距離、coordI・・・探索座標、alphaI・・・クロソイド中心から探索点への角度、deltaS・・・終了位置と現在位置との角度}
			Distance lenS;
			Angle deltaS;

			//1
			if ( !ClothoidCurveLine.CheckCoordinate2D( targetPoint, originCoord ) )
			{
				return false;
			}
			if ( !ClothoidCurveLine.CheckAngle( alphaO ) )
			{
				return false;
			}
			if ( !ClothoidCurveLine.CheckDistance( lStart, lEnd, lSH ) )
			{
				return false;
			}
			//2
			if ( lStart >= lEnd )
			{
				// An empty or inverted arc range has nothing to search.
				return false;
			}
			//3
			if ( !ClothoidCurveLine.Check_f( f ) )
			{
				return false;
			}

			//4
			//分割するための変数
			double lenDiv = (double)( ( lSH < lEnd ) ? lSH : lEnd / 2 );
			// The first step is lSH when shorter than lEnd, otherwise lEnd / 2, since the halving
			// applies to lEnd only. lenEnd is the upper bound, lowered whenever a step overshoots.
			Distance lenEnd = lEnd;
			//探索開始
			lenI = lStart;

			//7.
			int i = 0;
			while ( true )
			{
				//5
				lenI += lenDiv;
				//6
				Distance rS = ( aField * aField ) / lenI;
				alphaI = (double)( lenI / ( 2 * rS ) );
				//7
				Coordinate polarCoord = ClothoidCurveLine.CalcPolarCoordinate( rS, aField );
				Angle temp = (Angle)System.Math.Atan2( (double)polarCoord.E, (double)polarCoord.N );
				// The local point lies at polar angle temp, so dividing its E offset by sin(temp)
				// gives its distance l from the origin.
				Distance l = polarCoord.E * ( 1 / System.Math.Sin( (double)temp ) );

				// calcI is the world direction from origin to point, turned from alphaO in the
				// sense f; the point is placed at distance l along it.
				Angle calcI = alphaO + temp * f;

				coordI = new Coordinate( (double)( originCoord.N + ( l * System.Math.Cos( (double)calcI ) ) ), (double)( originCoord.E + ( l * System.Math.Sin( (double)calcI ) ) ) );
				//**************
				//検索角度を求める
				alphaI = alphaO + alphaI * f;

				//8
				lenS = 0.0;
				deltaS = 0.0;
				// Found when the target lies on the normal at coordI within tolerance.
				if ( ClothoidCurveLine.IsSearchPT( targetPoint, coordI, alphaI, ref lenS, ref deltaS ) )
				{
					break;
				}
				i++;
				if ( i > loopMax )
				{
					//ループから抜ける
					return false;
				}

				//9.
				bool isSearchHalfPlane = ( -Math.PI / 2 < (double)deltaS && (double)deltaS < Math.PI / 2 );

				//以降、目標線が内部か外部か
				//10.
				//内部にある場合
				//11.
				if ( area && isSearchHalfPlane || !area && !isSearchHalfPlane )
				{
					// The foot lies on the side that area marks as not yet reached, so the next
					// step goes halfway toward lenEnd.
					lenDiv = (double)( ( lenEnd - lenI ) / 2 );
				}
				//12.
				//外部にある場合
				else
				{
					// The step overshot. Example: lStart 25, lEnd 50, lSH 10 gives lenI 35, then
					// advancing gives lenDiv 7.5 and lenI 42.5. An overshoot there sets lenEnd
					// 42.5, lenI 35 and lenDiv 3.75, so the next lenI is 38.75.
					lenEnd = lenI;
					lenI -= lenDiv;
					lenDiv /= 2;
				}
			}

			// Converts arc length from the origin into distance from the element start.
			lenI -= lStart;

			return true;
		}

		/// <summary>
		/// 直線上にある座標を求める
		/// </summary>
		/// <param name="targetPoint">対象点</param>
		/// <param name="centerCoord">線上の任意座標</param>
		/// <param name="alpha">線の角度</param>
		/// <param name="difference">対象点から探索点までの距離を保存する場所</param>
		/// <param name="delta">探索点への角度を保存する場所</param>
		/// <returns>線上の座標求まった場合はTrue</returns>
		private static bool IsSearchPT( Coordinate targetPoint, Coordinate centerCoord, Angle alpha,
										ref Distance difference, ref Angle delta )
		{
			//1
			if ( !ClothoidCurveLine.CheckCoordinate2D( targetPoint, centerCoord ) )
			{
				return false;
			}
			if ( !ClothoidCurveLine.CheckAngle( alpha ) )
			{
				return false;
			}

			Coordinate intersectCoord = new Coordinate( (double)Distance.DataEmpty, (double)Distance.DataEmpty );
			// Finds the foot of the perpendicular from the target onto the line through
			// centerCoord with direction alpha.
			BasicCalc2D.GetIntersectPT( new Line2D( centerCoord, (double)alpha ), targetPoint, ref intersectCoord );

			// difference is how far the foot lies from centerCoord; delta is near 0 when the foot
			// is ahead along alpha and near ±π when behind.
			difference = centerCoord.CalcHorizontalDistance( intersectCoord );
			delta = ClothoidCurveLine.Delta( centerCoord.CalcDirectionAngle( intersectCoord ), alpha );
			if ( (double)difference < EquivalenceRangeOfSearch )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 探索する分割割合を計算
		/// </summary>
		private static bool CalcArea( Angle deltaS, Angle deltaE, ref bool area )
		{
			if ( !ClothoidCurveLine.CheckAngle( deltaS, deltaE ) )
			{
				return false;
			}

			// With ahead meaning |delta| < π/2: ahead of start and behind end gives area true;
			// ahead of both, or behind start and ahead of end, gives area false; behind both
			// returns false.
			if ( -Math.PI / 2 < (double)deltaS && (double)deltaS < Math.PI / 2 )
			{
				if ( (double)deltaE < -Math.PI / 2 || (double)deltaE > Math.PI / 2 )
				{
					area = true;
					return true;
				}
				area = false;
				return true;
			}
			else
			{
				if ( (double)deltaE < -Math.PI / 2 || (double)deltaE > Math.PI / 2 )
				{
					return false;
				}
				area = false;
				return true;
			}
		}

		/// <summary>
		/// deltaの値を求める
		/// </summary>
		private static Angle Delta( Angle a1, Angle a2 )
		{
			// A single ±2π correction maps any difference in (−3π, 3π) into [−π, π]; 340° becomes
			// −20°.
			Angle r = a1 - a2;
			if ( r < -Math.PI )
			{
				r += Math.PI * 2;
			}
			else if ( r > Math.PI )
			{
				r -= Math.PI * 2;
			}
			return r;
		}

		#endregion
	}
}
