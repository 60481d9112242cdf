/*
 * A sub-menu screen for division stakeout with two entries: reference point by measurement and
 * reference point by coordinate. The constructor sets the sub-menu layout and title.
 * OnInitialzeView clears ViewList and refills it, so repeated initialization does not duplicate
 * entries.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 三分割 直線 レイアウト
	/// </summary>
	public class StakeoutDivisionSubMenuLineView : Mobile.Common.BaseView
	{
		#region プロパティ

		public StakeoutDivisionSubMenuLineView()
		{
			Initialize();
		}

		private void Initialize()
		{
			ViewList = new List<Mobile.Common.BaseViewObject>();

			// レイアウトタイプ
			LayoutType = Mobile.Common.LayoutType.SubMenu;
			// タイトル
			ViewTitle = Properties.Resources.MainMenu_Stakeout_Division;
		}

		#endregion

		public override void OnInitialzeView()
		{
			List<Mobile.Common.BaseViewObject> list = ViewList;

			AddMenuItem(ref list);
		}

		private static void AddMenuItem(ref List<Mobile.Common.BaseViewObject> list)
		{
			if (list != null)
			{
				list.Clear();
				// The measurement icon is chosen each time the list is built, showing the GNSS or
				// TS image according to the current instrument style.
				int iconIdMsr = ConnectInstrumnetStylePrmIO.IsGNSS ? Resource.Drawable.MeasureList_GNSS : Resource.Drawable.MeasureList_TS;
				int iconIdCoord = Resource.Drawable.CoordList;
				Mobile.Common.ListTool.AddMenuItem(iconIdMsr, Properties.Resources.CommonMenuItem_ReferencePointMeasure, MenuItem.Msr, ref list);
				Mobile.Common.ListTool.AddMenuItem(iconIdCoord, Properties.Resources.CommonMenuItem_ReferencePointCoordinate, MenuItem.Coord, ref list);
			}
		}

		/// <summary>
		/// メニュー項目
		/// </summary>
		public enum MenuItem
		{
			/// <summary>
			/// The aliases below share these values, so Local and InitialPoint equal Msr (0), and
			/// Wld and FinalPoint equal Coord (1).
			/// </summary>
			Msr = 0,        //	測定
			Coord = 1,       //	座標
			// Names the Android screens use.
			Local = Msr,
			Wld = Coord,
			InitialPoint = Msr,
			FinalPoint = Coord,
		}

	}
}
