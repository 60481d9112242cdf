/*
 * Static helpers that append label/value rows (ViewDetail) and menu entries to a view list, and
 * format coordinates as text. The coordinate helpers ask CoordinateResources for axis values and
 * labels, so axis naming and order come from it. The 2D builders create the list through the ref
 * parameter when it is null, and the 3D builders add a third row on top of the 2D ones. Further
 * helpers judge a value against a limit and tint the last row blue or pink.
 */
using System.Collections.Generic;
using System.Drawing;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
	public class ListTool
	{
		/// <summary>
		/// A null coordinate adds nothing and returns false; otherwise this delegates on the inner
		/// Coordinate.
		/// </summary>
		public static bool AddListVertical3D (SurveyCoordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (coord != null) {
                return AddListVertical3D (coord.Coordinate, prm, ref list);
			}
			return false;
		}

		public static bool AddListVertical3D (Coordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			// With no prm nothing is added. The third row is added only when its value is not
			// DataEmpty, yet the result is true either way, so true means the two plane rows were
			// added.
			if (prm != null && AddListVertical2D (coord, prm, ref list)) {
				Distance coordinateThird = prm.GetCoordinateThird (coord);
				string labelThird = prm.GetLabelThird ();
				if (coordinateThird != Distance.DataEmpty) {
					ViewDetail viewDetail = new ViewDetail (labelThird, coordinateThird);
					list.Add (viewDetail);
				}
				return true;
			}
			return false;
		}

		public static bool AddListVertical2D (SurveyCoordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (coord != null) {
				return AddListVertical2D (coord.Coordinate, prm, ref list);
			}
			return false;
		}

		public static bool AddListVertical2D (Coordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (prm != null) {
				// The list is created here through ref, so callers may pass null and receive the
				// new list.
				if (list == null) {
					list = new List<BaseViewObject> ();
				}
				Distance coordinateFirst = prm.GetCoordinateFirst (coord);
				ViewDetail viewDetail1 = new ViewDetail (prm.GetLabelFirst (), coordinateFirst);
				list.Add (viewDetail1);
				Distance coordinateSecond = prm.GetCoordinateSecond (coord);
				ViewDetail viewDetail2 = new ViewDetail (prm.GetLabelSecond (), coordinateSecond);
				list.Add (viewDetail2);
				return true;
			}
			return false;
		}

		public static bool AddListVerticalDiff3D (SurveyCoordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (coord != null) {
				return AddListVerticalDiff3D (coord.Coordinate, prm, ref list);
			}
			return false;
		}

		public static bool AddListVerticalDiff3D (Coordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			// Same as AddListVertical3D but uses the Diff label set for all three rows.
			if (prm != null && AddListVerticalDiff2D (coord, prm, ref list)) {
				Distance coordinateThird = prm.GetCoordinateThird (coord);
				string labelThird = prm.GetLabelThirdDiff ();
				if (coordinateThird != Distance.DataEmpty) {
					ViewDetail viewDetail = new ViewDetail (labelThird, coordinateThird);
					list.Add (viewDetail);
				}
				return true;
			}
			return false;
		}

		public static bool AddListVerticalDiff2D (SurveyCoordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (coord != null) {
                return AddListVerticalDiff2D (coord.Coordinate, prm, ref list);
			}
			return false;
		}

		public static bool AddListVerticalDiff2D (Coordinate coord, CoordinateResources prm, ref List<BaseViewObject> list)
		{
			if (prm != null) {
				if (list == null) {
					list = new List<BaseViewObject> ();
				}
				Distance coordinateFirst = prm.GetCoordinateFirst (coord);
				// Only the labels differ from AddListVertical2D; the values come from the same
				// getters.
				ViewDetail viewDetail1 = new ViewDetail (prm.GetLabelFirstDiff (), coordinateFirst);
				list.Add (viewDetail1);
				Distance coordinateSecond = prm.GetCoordinateSecond (coord);
				ViewDetail viewDetail2 = new ViewDetail (prm.GetLabelSecondDiff (), coordinateSecond);
				list.Add (viewDetail2);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Each AddList overload creates the list when it is null and always returns true; the type
		/// of the value picks how ViewDetail formats it.
		/// </summary>
		public static bool AddList (string titleText, string text, ref List<BaseViewObject> list)
		{
			ViewDetail viewDetail = new ViewDetail (titleText, text);
			if (list == null) {
				list = new List<BaseViewObject> ();
			}
			list.Add (viewDetail);
			return true;
		}

		public static bool AddList (string titleText, Distance data, ref List<BaseViewObject> list)
		{
			ViewDetail viewDetail = new ViewDetail (titleText, data);
			if (list == null) {
				list = new List<BaseViewObject> ();
			}
			list.Add (viewDetail);
			return true;
		}

		public static bool AddList (string titleText, Angle data, ref List<BaseViewObject> list)
		{
			ViewDetail viewDetail = new ViewDetail (titleText, data);
			if (list == null) {
				list = new List<BaseViewObject> ();
			}
			list.Add (viewDetail);
			return true;
		}

		public static bool AddList (string titleText, bool data, ref List<BaseViewObject> list)
		{
			ViewDetail viewDetail = new ViewDetail (titleText, data);
			if (list == null) {
				list = new List<BaseViewObject> ();
			}
			list.Add (viewDetail);
			return true;
		}

		public static bool AddMenuItem<T> (int imageID, string text, T menuItem, ref List<BaseViewObject> list)
			where T:struct
		{
			return AddMenuItem<T> (imageID, text, menuItem, ref list, ViewControlType.Menu);
		}

		/// <summary>
		/// Unlike the AddList helpers this does not create a list: a null list adds nothing and
		/// returns false. The struct value is stored as the item's selection data for the caller to
		/// read back.
		/// </summary>
		public static bool AddMenuItem<T> (int imageID, string text, T menuItem, ref List<BaseViewObject> list, ViewControlType type)
			where T:struct
		{
			if (list != null) {
				ViewDetail viewDetail = new ViewDetail (AppResources.GetImage (imageID), text);
                viewDetail.ViewControlType = type;
                viewDetail.SelectItemData.Data = menuItem;
				list.Add (viewDetail);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tints only the last row already in the list, so call it right after adding the row being
		/// judged. An empty list gives index -1 and returns false, as does a value or a limit
		/// without a value.
		/// </summary>
		public static bool SetBackColorLastData (Distance data, Distance dataMax, ref List<BaseViewObject> list)
		{
			if (data.HasValue && dataMax.HasValue && list != null) {
				Color backColor = GetBackColor (data, dataMax);
				int index = list.Count - 1;
				if (0 <= index && index < list.Count) {
					list [index].BackColor = backColor;
					return true;
				}
			}
			return false;
		}

		public static Color GetBackColor (Distance data, Distance dataMax)
		{
			bool mode = false;
			// A zero or empty limit means no check, so the row is always blue.
			if (dataMax != 0 && dataMax != Distance.DataEmpty) {
				mode = CheckDiffData (data, dataMax);
			} else {
				mode = true;
			}
			return GetBackColor (mode);
		}

		/// <summary>
		/// Rounds the value first, then accepts it when its magnitude is within the limit; an empty
		/// value always fails. Example: if rounding leaves -0.012 and the limit is 0.010, then
		/// 0.012 &gt; 0.010 gives false, which GetBackColor turns into pink.
		/// </summary>
		public static bool CheckDiffData (Distance data, Distance dataMax)
		{
			if (data != Distance.DataEmpty) {
				data = RoundCalc.Round (data);
				if (0 <= System.Math.Abs ((double)data) && System.Math.Abs ((double)data) <= (double)dataMax) {
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// A pass is colored light blue and a fail light pink.
		/// </summary>
		static Color GetBackColor (bool mode)
		{
			if (!mode) {
				return Color.LightPink;
			}
			return Color.LightBlue;
		}

		public static string GetStringCoordinate (Coordinate coord, CoordinateResources prm)
		{
			string strFirst = AppResources.ToString (prm.GetCoordinateFirst (coord));
			string strSecond = AppResources.ToString (prm.GetCoordinateSecond (coord));
			string strThird = AppResources.ToString (prm.GetCoordinateThird (coord));
			// A nonzero CoordListOrder moves the third value to the front, and an empty third
			// string drops that pair altogether. Example: labels A, B, C with values 1, 2, 3 give
			// "C:3 A:1 B:2" with the order set and "A:1 B:2 C:3" without it.
			if (prm.Prm.CoordListOrder != 0) {
				if (!string.IsNullOrEmpty (strThird)) {
					return string.Format ("{0}:{1} {2}:{3} {4}:{5}", new object[] {
						prm.GetLabelThird (),
						strThird,
						prm.GetLabelFirstAxis (),
						strFirst,
						prm.GetLabelSecondAxis (),
						strSecond
					});
				}
				return string.Format ("{0}:{1} {2}:{3}", new object[] {
					prm.GetLabelFirstAxis (),
					strFirst,
					prm.GetLabelSecondAxis (),
					strSecond
				});
			}
			if (!string.IsNullOrEmpty (strThird)) {
				return string.Format ("{0}:{1} {2}:{3} {4}:{5}", new object[] {
					prm.GetLabelFirstAxis (),
					strFirst,
					prm.GetLabelSecondAxis (),
					strSecond,
					prm.GetLabelThird (),
					strThird
				});
			}
			return string.Format ("{0}:{1} {2}:{3}", new object[] {
				prm.GetLabelFirstAxis (),
				strFirst,
				prm.GetLabelSecondAxis (),
				strSecond
			});
		}

		/// <summary>
		/// Same layout rules as GetStringCoordinate, using the Diff labels for all three axes.
		/// </summary>
		public static string GetStringCoordinateDiff (Coordinate coord, CoordinateResources prm)
		{
			string strFirst = AppResources.ToString (prm.GetCoordinateFirst (coord));
			string strSecond = AppResources.ToString (prm.GetCoordinateSecond (coord));
			string strThird = AppResources.ToString (prm.GetCoordinateThird (coord));
			if (prm.Prm.CoordListOrder != 0) {
				if (!string.IsNullOrEmpty (strThird)) {
					return string.Format ("{0}:{1} {2}:{3} {4}:{5}", new object[] {
						prm.GetLabelThirdDiff (),
						strThird,
						prm.GetLabelFirstDiff (),
						strFirst,
						prm.GetLabelSecondDiff (),
						strSecond
					});
				}
				return string.Format ("{0}:{1} {2}:{3}", new object[] {
					prm.GetLabelFirstDiff (),
					strFirst,
					prm.GetLabelSecondDiff (),
					strSecond
				});
			}
			if (!string.IsNullOrEmpty (strThird)) {
				return string.Format ("{0}:{1} {2}:{3} {4}:{5}", new object[] {
					prm.GetLabelFirstDiff (),
					strFirst,
					prm.GetLabelSecondDiff (),
					strSecond,
					prm.GetLabelThirdDiff (),
					strThird
				});
			}
			return string.Format ("{0}:{1} {2}:{3}", new object[] {
				prm.GetLabelFirstDiff (),
				strFirst,
				prm.GetLabelSecondDiff (),
				strSecond
			});
		}

		public static void AddHelpMessage (string helpMessage, ref List<BaseViewObject> viewList)
		{
			// Adds a small light-gray title row that carries the message. An empty message or a
			// null list is ignored, and the list is not created here.
			if (!string.IsNullOrEmpty (helpMessage) && viewList != null) {
				ViewTitle viewTitle = new ViewTitle ();
				viewTitle.TextMain = helpMessage;
				viewTitle.ViewControlSize = ViewControlSize.Small;
				viewTitle.BackColor = Color.LightGray;
				viewList.Add (viewTitle);
			}
		}
	}
}
