/*
 * Builds and recomputes the horizontal centre-line elements (straight, circular curve, clothoid)
 * that join successive element points. The Set methods stamp an element's type, its indexed
 * display name and its parameters, zeroing the ones its type does not use. CalcCenterLine walks
 * the elements in order and pairs element i with points i and i+1. For each one it renames the
 * element, seeds it with the previous element's end tangent, clears its length and hands it to
 * FixGmElement. FixGmElement calls SetupGmElem to fit the geometry, then inserts or updates the
 * element's row. The tangent angle passed by ref is the state chained from one element to the
 * next, so the elements must be processed in list order.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	#region メソッド：ElementCalc
	/// <summary>
	/// 幾何要素クラス
	/// </summary>
	public class ElementCalc
	{
		#region 静的メソッド

		/// <summary>
		/// 直線の始点
		/// </summary>
		/// <param name="gmElem"></param>
		/// <param name="startElem"></param>
		public static void SetStraightLine(ref DbGmElement gmElem, DbElementPnt startElem
			, Distance startCumulative, int index)
		{
			// Start variant: it records the start point ID and the cumulative distance, and zeroes
			// A, R1 and R2 because a straight has none; Length is left as it was.
			gmElem.LineType = LineElementType.StraightLine;
			gmElem.ElementName = Properties.Resources.ElementNameLine + index;
			gmElem.StartPntID = startElem.ElementPntID;
			gmElem.Direction = null;
			gmElem.A = 0.0;
			gmElem.R1 = 0.0;
			gmElem.R2 = 0.0;
			gmElem.CumulativeDist = startCumulative; //累積距離
		}
		/// <summary>
		/// 直線の追加
		/// </summary>
		/// <param name="gmElem"></param>
		public static void SetStraightLine(ref DbGmElement gmElem, Distance length, int index)
		{
			// Append variant: it sets Length, but StartPntID and CumulativeDist keep whatever they
			// held.
			gmElem.LineType = LineElementType.StraightLine;
			gmElem.ElementName = Properties.Resources.ElementNameLine + index;
			gmElem.Length = length;
			gmElem.Direction = null;
			gmElem.A = 0.0;
			gmElem.R1 = 0.0;
			gmElem.R2 = 0.0;
		}
		/// <summary>
		/// 曲線の始点
		/// </summary>
		/// <param name="gmElem"></param>
		/// <param name="startElem"></param>
		/// <param name="direction"></param>
		/// <param name="R">曲線半径</param>
		public static void SetCurveLine(ref DbGmElement gmElem, DbElementPnt startElem
			, Distance startCumulative, DirectionType direction, Distance R, int index)
		{
			// R1 carries the single radius; A and R2 are zeroed because only clothoids use them.
			gmElem.LineType = LineElementType.CurveLine;
			gmElem.ElementName = Properties.Resources.ElementNameCurve + index;
			gmElem.StartPntID = startElem.ElementPntID;
			gmElem.Direction = direction;
			gmElem.R1 = R;
			gmElem.A = 0.0;
			gmElem.R2 = 0.0;
			gmElem.CumulativeDist = startCumulative; //累積距離
		}
		/// <summary>
		/// 曲線の追加
		/// </summary>
		/// <param name="gmElem"></param>
		/// <param name="R">曲線半径</param>
		public static void SetCurveLine(ref DbGmElement gmElem, Distance R, Distance length, int index)
		{
			// Unlike the straight append overload, Direction is not touched here, so it keeps its
			// earlier value.
			gmElem.LineType = LineElementType.CurveLine;
			gmElem.ElementName = Properties.Resources.ElementNameCurve + index;
			gmElem.Length = length;
			gmElem.R1 = R;
			gmElem.A = 0.0;
			gmElem.R2 = 0.0;
		}
		/// <summary>
		/// クロソイド曲線の始点
		/// </summary>
		/// <param name="gmElem"></param>
		/// <param name="startElem"></param>
		/// <param name="direction"></param>
		/// <param name="R1">始点の回転半径</param>
		/// <param name="A">パラメータ</param>
		/// <param name="R2">終点の回転半径</param>
		public static void SetClothoidLine(ref DbGmElement gmElem, DbElementPnt startElem
			, Distance startCumulative, DirectionType direction, Distance R1, double A, Distance R2, int index)
		{
			// All three clothoid parameters are kept: R1 is the start radius, R2 the end radius
			// and A the parameter.
			gmElem.LineType = LineElementType.ClothoidCurveLine;
			gmElem.ElementName = Properties.Resources.ElementNameClothoid + index;
			gmElem.StartPntID = startElem.ElementPntID;
			gmElem.Direction = direction;
			gmElem.R1 = R1;
			gmElem.A = A;
			gmElem.R2 = R2;
			gmElem.CumulativeDist = startCumulative; //累積距離
		}
		/// <summary>
		/// クロソイド曲線の追加
		/// </summary>
		/// <param name="gmElem"></param>
		/// <param name="R1">始点の回転半径</param>
		/// <param name="A">パラメータ</param>
		/// <param name="R2">終点の回転半径</param>
		public static void SetClothoidLine(ref DbGmElement gmElem, Distance R1, double A, Distance R2, int index)
		{
			// Direction, StartPntID and CumulativeDist keep their earlier values.
			gmElem.LineType = LineElementType.ClothoidCurveLine;
			gmElem.ElementName = Properties.Resources.ElementNameClothoid + index;
			gmElem.R1 = R1;
			gmElem.A = A;
			gmElem.R2 = R2;
		}

		public static void SetGmElementName(ref DbGmElement gmElem, Distance startCumulative, int index)
		{
			// A LineType outside these three cases leaves both names unchanged, but CumulativeDist
			// is still overwritten below.
			switch (gmElem.LineType)
			{
				case LineElementType.StraightLine:
					gmElem.ElementName = Properties.Resources.ElementNameLine + index;
					gmElem.LineName = Resources.RoadManagerRoad_Line;
					break;

				case LineElementType.CurveLine:
					gmElem.ElementName = Properties.Resources.ElementNameCurve + index;
					gmElem.LineName = Resources.RoadManagerRoad_Curve;
					break;

				case LineElementType.ClothoidCurveLine:
					gmElem.ElementName = Properties.Resources.ElementNameClothoid + index;
					gmElem.LineName = Resources.RoadManagerRoad_Clothoid;
					break;
			}
			gmElem.CumulativeDist = startCumulative; //累積距離
		}

		/// <summary>
		/// 要素情報から中心線要素を計算
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="startElem"></param>
		/// <param name="endElem"></param>
		/// <param name="gmElem"></param>
		/// <param name="gmElemList"></param>
		/// <param name="tangentAngle"></param>
		/// <returns></returns>
		internal static bool FixGmElement(DataCenter dataCenter, DbElementPnt startElem, DbElementPnt endElem
			, ref DbGmElement gmElem, ref List<DbGmElement> gmElemList
			, ref Angle tangentAngle)
		{
			// Stays true unless the fitted length is zero or an exception is thrown; every
			// exception, including one from the database calls, is swallowed and surfaces only as
			// false.
			bool result = true;
			try
			{
				gmElem.HorizontalID = dataCenter.Horizontal.HorizontalID;
				gmElem.StartPntID = startElem.ElementPntID;
				gmElem.EndPntID = endElem.ElementPntID;

				// The return value is ignored; SetupGmElem always returns true.
				SetupGmElem(startElem, endElem, ref gmElem, ref tangentAngle);

				// コントロールポイントとして追加
				if (gmElem.Length == 0.0)
				{
					// A zero fitted length is replaced by the horizontal distance between the two
					// points' coordinates, and false is returned, which CalcCenterLine turns into
					// calcState false.
					gmElem.Length = startElem.CoordValue.CalcHorizontalDistance(endElem.CoordValue);
					result = false;
				}

				//追加処理
				if (gmElem.GmElementID == 0)
				{
					// An ID of 0 marks an element not yet stored; after AddToDB, the list is
					// searched by the ID read back, and gmElem is appended only when no entry has
					// that ID, so it is not added twice.
					gmElem.AddToDB(dataCenter.DBConnection);
					int elementID = gmElem.GmElementID;
					DbGmElement gmElement = gmElemList.Find(input => elementID == input.GmElementID);
					if (gmElement == null)
					{
						gmElemList.Add(gmElem);
					}
				}
				else// 更新処理
				{
					gmElem.UpdateToDB(dataCenter.DBConnection);
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// 要素情報から中心線要素を計算
		/// </summary>
		/// <param name="startElem"></param>
		/// <param name="endElem"></param>
		/// <param name="gmElem"></param>
		/// <param name="tangentAngle"></param>
		/// <returns></returns>
		private static bool SetupGmElem(DbElementPnt startElem, DbElementPnt endElem
			, ref DbGmElement gmElem, ref Angle tangentAngle)
		{
			// Each branch fits a calculator between the two coordinates, writes length and start
			// tangent to gmElem, and sets the ref tangentAngle to the end tangent for the next
			// element; any other LineType changes nothing.
			switch (gmElem.LineType)
			{
				case LineElementType.StraightLine:
					{
						StraightLine sl = new StraightLine();
						sl.CalcLineParameters(startElem.CoordValue, endElem.CoordValue, true);
						gmElem.Length = sl.Length;
						// When the points coincide and an incoming tangent exists, the element
						// inherits it and tangentAngle is left unchanged; otherwise the tangent
						// from the two points serves as both start and end tangent.
						if ((0 == sl.Length) && tangentAngle.HasValue)
						{
							// 接線角から求める方が良いか
							gmElem.TangentAngle = tangentAngle;
						}
						else
						{
							// 緩和曲線というか直結点だと前後と接線角が異なる事になるので，
							gmElem.TangentAngle = sl.CalcTangentLineAngle(
								startElem.CoordValue, endElem.CoordValue, (Distance)0.0);
							tangentAngle = gmElem.TangentAngle;
						}
					}
					break;

				case LineElementType.CurveLine:
					{
						// 曲線要素の計算
						CurveLine cl = new CurveLine();
						// The incoming tangent, which CalcCenterLine sets before this call, is
						// given to the calculator before fitting.
						if (gmElem.TangentAngle.HasValue)
						{
							cl.TangentLineAngle = gmElem.TangentAngle;
						}
						cl.Radius = gmElem.R1;
						cl.Direction = (DirectionType)gmElem.Direction;
						cl.CalcLineParameters(startElem.CoordValue, endElem.CoordValue, true);
						// LineType is taken back from the calculator after fitting.
						gmElem.LineType = cl.LineType;
						// Length comes from the calculator only when empty; CalcCenterLine clears
						// it first, so on that path it is always recomputed.
						if (!gmElem.Length.HasValue)
						{
							gmElem.Length = cl.Length;
						}
						//接線角の計算
						if (cl.TangentLineAngle.HasValue)
						{
							gmElem.TangentAngle = cl.TangentLineAngle;
						}
						else
						{
							gmElem.TangentAngle = cl.CalcTangentLineAngle(startElem.CoordValue
							, endElem.CoordValue, (Distance)0.0);
						}
						// The tangent at distance cl.Length, the arc's end, becomes the incoming
						// tangent for the next element.
						tangentAngle = cl.CalcTangentLineAngle(startElem.CoordValue
							, endElem.CoordValue, cl.Length);
					}
					break;

				case LineElementType.ClothoidCurveLine:
					{
						// クロソイド曲線要素の計算
						ClothoidCurveLine ccl = new ClothoidCurveLine();
						ccl.StartRadius = gmElem.R1;
						ccl.Direction = (DirectionType)gmElem.Direction;
						ccl.EndRadius = gmElem.R2;
						ccl.A = (double)gmElem.A;
						ccl.CalcLineParameters(startElem.CoordValue, endElem.CoordValue, true);

						gmElem.LineType = ccl.LineType;
						// Unlike the curve branch, the clothoid's length is always overwritten.
						gmElem.Length = ccl.Length;
						//接線角の計算
						gmElem.TangentAngle = ccl.CalcTangentLineAngle(startElem.CoordValue
							, endElem.CoordValue, (Distance)0.0);
						tangentAngle = ccl.CalcTangentLineAngle(startElem.CoordValue
							, endElem.CoordValue, ccl.Length);
					}
					break;

			}
			return true;
		}

		/// <summary>
		/// 中心線要素を接続
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		internal static bool CalcCenterLine(CenterLineData data)
		{
			// The ref overload needs variables, so the list and state are copied into locals and
			// written back to data afterwards.
			List<DbGmElement> gmElemList = data.GmElemList;
			List<DbElementPnt> elementPntList = data.ElemPntList;
			bool calcState = data.CalcState;
			bool ret = CalcCenterLine(data.DataCenter
				, data.DataCenter.Horizontal.TangentAngle
				, ref elementPntList
				, ref gmElemList
				, ref calcState);

			data.GmElemList = gmElemList;
			data.ElemPntList = elementPntList;
			data.CalcState = calcState;

			return ret;
		}
		/// <summary>
		/// 中心線要素を接続
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="firstTangentAngle"></param>
		/// <param name="elemPntList"></param>
		/// <param name="gmElemList"></param>
		/// <param name="calcState"></param>
		/// <returns></returns>
		public static bool CalcCenterLine(DataCenter dataCenter
			, Angle firstTangentAngle
			, ref List<DbElementPnt> elemPntList
			, ref List<DbGmElement> gmElemList
			, ref bool calcState)
		{
			// With no DataCenter or Horizontal it returns false, and calcState and both lists are
			// left untouched.
			if ((null != dataCenter) && (null != dataCenter.Horizontal))
			{
				DbHorizontal horizontal = dataCenter.Horizontal;
				// The running total starts at the horizontal's own cumulative distance. Example:
				// start 100 and lengths 20 and 30 stamp the elements with 100 and 120, the total
				// ends at 150, and horizontal.Length becomes 50.
				Distance cumulativeDist = horizontal.CumulativeDist;

				// 接線角
				Angle tangentAngle = firstTangentAngle;
				// Reset to true here, it is set to false by any element whose FixGmElement call
				// fails.
				calcState = true;

				//途中計算状態の切り替え
				for (int i = 0; i < gmElemList.Count; i++)
				{
					DbGmElement gmElem = gmElemList.Find(i);
					// 要素名の変更
					SetGmElementName(ref gmElem, cumulativeDist, i + 1);

					// The end tangent of the previous element, or firstTangentAngle for the first,
					// becomes this element's starting tangent.
					gmElem.TangentAngle = tangentAngle;
					// Here every length follows from the points, so a stored one is cleared for
					// SetupGmElem to work out the curve's length again.
					gmElem.Length = Distance.DataEmpty;

					DbElementPnt startElem = elemPntList.Find(i);
					DbElementPnt endElem = elemPntList.Find(i + 1);

					// 接続の計算結果を反映したgmElemsさえあれば良い。
					bool result = ElementCalc.FixGmElement(dataCenter
						, startElem, endElem, ref gmElem, ref gmElemList
						, ref tangentAngle);
					if (false == result)
					{
						calcState = false;
					}

					// The element, changed through the ref calls, is written back to slot i.
					gmElemList[i] = gmElem;

					//累積距離の計算
					cumulativeDist += gmElem.Length;
				}
				horizontal.Length = cumulativeDist - horizontal.CumulativeDist;

				//BL距離,Dp1,Dp2の計算許容差
				if (CenterLineTool.SetHorizontalStationNo(ref horizontal))
				{
					dataCenter.Horizontal = horizontal;
				}

				//入力状態の切替
				horizontal.InputStat = InputStat.Undone;
				if (calcState != false)
				{
					horizontal.InputStat = InputStat.CenterDone;
				}
				horizontal.UpdateToDB(dataCenter.DBConnection);

				return true;
			}
			return false;
		}

		#endregion
	}
	#endregion
}
