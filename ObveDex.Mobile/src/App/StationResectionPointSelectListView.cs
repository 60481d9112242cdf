/*
 * Lists the known points of a resection, each showing its coordinate, its error length and a check
 * image for whether it is selected. A selected point whose error fails the XY tolerance read from
 * the station setup parameters is highlighted in light pink. ReinitializeListView rebuilds the
 * whole list each time, behind a title row, and reuses the existing List object when there is one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class StationResectionPointSelectListView : BaseStationResectionPointView
	{
		public StationResectionPointSelectListView(StationResectionPointLogicData resectionPointData)
			: base(resectionPointData)
		{
		}


		#region プロパティ

		public List<ViewObject> ViewResectionArray
		{
			get; private set;
		}

		public static String TabName
		{
			get
			{
				return Properties.Resources.CommonItem_List;
			}
		}

		#endregion

		
		#region 初期化

		/// <summary>
		/// 初期化の再実行
		/// </summary>
		public override bool ReinitializeListView()
		{
			base.ReinitializeListView();


			//　アイテムリスト全般
			ViewList.Clear();

			var title = new ViewDetail();	//ヘルプ用のメッセージ貼っつけ
			title.TextMain = Properties.Resources.UtilityTransCoord_KnownPointList;
			title.BackColor = Color.LightGray;
			title.ViewControlSize = ViewControlSize.Small;
			ViewList.Add(title);
			List<ViewObject> viewArray = ViewResectionArray;

			//　アイテムリスト系
			if (AddListResectionItem(ResectionPointData, ref viewArray))
			{
				ViewResectionArray = viewArray;
				this.ViewListAddRange(viewArray);
			}
			
			return true;
		}

		/// <summary>
		/// The list is cleared or created before the data is checked. With no resection data the
		/// method returns false after clearing the list passed in, which is the same object held in
		/// ViewResectionArray when that property was already set.
		/// </summary>
		private static bool AddListResectionItem(StationResectionPointLogicData resectionPointData, ref List<ViewObject> viewResectionArray)
		{
			if (viewResectionArray != null)
			{
				viewResectionArray.Clear();
			}
			else
			{
				viewResectionArray = new List<ViewObject>();
			}

			if (resectionPointData != null && resectionPointData.ResectionArray != null)
			{
				// The settings are read once per rebuild, before the loop, to supply the XY
				// tolerance used for highlighting.
				StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
				stationSetupPrmIO.Read();

				foreach (ResectionArray resectionArray in resectionPointData.ResectionArray)
				{
					ViewObject viewObject = new ViewObject();
					viewObject.ViewControlType = ViewControlType.ListView;
					viewObject.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
					viewObject.SelectItemData = new SelectItemData(resectionArray, resectionArray.Coord.PointName);
					viewObject.TextMain = resectionArray.Coord.PointName;
                    String strViewInfo = ListTool.GetStringCoordinate(resectionArray.Coord.Coordinate, new CoordinateResources());
					
                    // The error length is computed by CalcErrorLength from the station and this
                    // point, and is appended to the coordinate text after the stakeout-difference
                    // label.
                    Distance errLen = CalcErrorLength(resectionPointData.Station, resectionArray);
                    strViewInfo += String.Format("{0}:{1}", Properties.Resources.MsrPageTitle_StakeoutDiff, AppResources.ToString(errLen));
					viewObject.TextSub = strViewInfo;
					viewObject.Image = resectionArray.Checked ? AppResources.GetImage(Resource.Drawable.CheckOn) : AppResources.GetImage(Resource.Drawable.CheckOff);

					if (resectionArray.Checked)
					{
						//　チェック配列ＯＮの時は比較する
						//　 1.座標の差により計算された公差
						//　 2.システム設定で登録された残存誤差のXY
						viewObject.BackColor = !ListTool.CheckDiffData(errLen, stationSetupPrmIO.DiffXY) ? Color.LightPink : viewObject.BackColor;
					}
					viewResectionArray.Add(viewObject);
				}
				return true;
			}
			return false;
		}
		#endregion
		
		#region 初期化

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void OnInitialzeView()
		{
            MapInfo.VisibleCadControl = false;
		}
		#endregion

	}
}
