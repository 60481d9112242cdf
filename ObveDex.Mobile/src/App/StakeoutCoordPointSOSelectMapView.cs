/*
 * Draws one selectable check icon on the map for each visible point figure that has a positive
 * data handle, and lets the user toggle those icons. OnCadControlDrawBase builds a check list from
 * the drawing's point entities and copies the stored Checked flag onto it by CoordID. It then
 * redraws every icon into a dedicated layer and keeps the results in ListMapData. A tap on a point
 * or icon flips the matching MapData, redraws its icon and records it in CheckChangedItemList,
 * while ChangeCheckAll sets every item at once. DoWork splits ListMapData into checked and
 * unchecked coordinates and passes both to StakeoutCoordPointSOSelectListView.DoWork.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;


namespace ObveDex.Mobile.App
{
	public class StakeoutCoordPointSOSelectMapView : BaseDeleteCoordView
	{
		/// <summary>
		/// CreateLayer deletes and recreates this layer on every full redraw, so icons from an
		/// earlier draw do not pile up.
		/// </summary>
		const string m_LayerName = "StakeoutSelectCoord";

		/// <summary>
		/// The items that GetCheckList reports. It starts empty, holds only the last toggled item
		/// after a tap, and holds the whole list after ChangeCheckAll.
		/// </summary>
		List<DBManager.DbCheckCoordinate> CheckChangedItemList { get; set; } = new List<DBManager.DbCheckCoordinate>();

		public StakeoutCoordPointSOSelectMapView(DataCenter data)
			:base(data)
		{
			ListMapData = new List<MapData>();
			ViewTitle = Properties.Resources.CommonMenuItem_CoordSelect;
		}

		List<MapData> ListMapData { get; set; }

		List<DBManager.DbSoCoordItemInfo> SoCoordItemInfoList { get; set; }

		/// <summary>
		/// Always All; it is passed to StakeoutCoordPointSOSelectListView.GetIconID whenever an
		/// icon is drawn.
		/// </summary>
		Use_StakeoutType UseStakeoutType { get { return Use_StakeoutType.All; } }

		#region プロパティ

		public override void OnCadControlDrawBase(Mobile.Cad.CadControl cadcontrol)
		{
			try
			{
				base.OnCadControlDrawBase(cadcontrol);

				if (cadcontrol is RoadCadControl roadCadControl)
				{
					RoadCadControl = roadCadControl;
					// 画面描画のレイヤー情報の取得
					CadDraw = new CadDraw(roadCadControl);
					// 画面のレイヤー情報の削除
					OnDeleteLayer(roadCadControl);

					List<DBManager.DbCheckCoordinate> chckList = new List<DBManager.DbCheckCoordinate>();
					List<DBManager.DbSoCoordItemInfo> soCoordItemInfoList = new List<DBManager.DbSoCoordItemInfo>();

					// 編集データの取得
					GetCoordList(DataCenter, RoadCadControl, ref chckList, ref soCoordItemInfoList);

					// Kept so that later single-icon redraws after a tap can look up each
					// coordinate's stored record without querying again.
					SoCoordItemInfoList = soCoordItemInfoList;

					List<MapData> listMapData = ListMapData;
					// 全設定点データを描画する
					DrawDataAll(CadDraw, UseStakeoutType, chckList, soCoordItemInfoList, ref listMapData);
					ListMapData = listMapData;
				}
			}
			catch (Exception ex)
			{
				Mobile.Common.MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Rebuilds chckList from the drawing, with every entry unchecked, and replaces
		/// soCoordItemInfoList with the records from SearchDB. Each record whose CoordID is found
		/// in chckList then overwrites that entry's IsChecked. Coordinates with no record stay
		/// false, and records with no matching point are ignored.
		/// </summary>
		static void GetCoordList(DataCenter dataCenter, RoadCadControl roadCadControl, ref List<DBManager.DbCheckCoordinate> chckList, ref List<DBManager.DbSoCoordItemInfo> soCoordItemInfoList)
		{
			if (chckList == null)
			{
				chckList = new List<DBManager.DbCheckCoordinate>();
			}
			else
			{
				chckList.Clear();
			}

			// 図面からチェックリストの作成
			GetDbCheckCoordList(roadCadControl, ref chckList);

			soCoordItemInfoList = DBManager.DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, null);

			// データの突合
			if (soCoordItemInfoList != null && chckList != null)
			{
				foreach (DBManager.DbSoCoordItemInfo item in soCoordItemInfoList)
				{
					DBManager.DbCheckCoordinate dbCheckCoordInfo = chckList.Find(input => { return input.CoordID == item.CoordID; });
					if (dbCheckCoordInfo != null)
					{
						dbCheckCoordInfo.IsChecked = item.Checked;
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when GetEntities gives null, which leaves chckList untouched.
		/// Entities that are not points, have a DataHandle of 0 or less, or are not visible are
		/// skipped. Duplicates are removed by CoordID and the first one wins; for example, two
		/// points with handle 5 give one entry.
		/// </summary>
		static bool GetDbCheckCoordList(RoadCadControl roadCadControl, ref List<DBManager.DbCheckCoordinate> chckList)
		{
			List<Mobile.Cad.CadEntity> entityList = roadCadControl.GetEntities();
			if (entityList != null)
			{
				foreach (Mobile.Cad.CadEntity ent in entityList)
				{
					// 点図形の場合
					if (!(ent is Mobile.Cad.CadPointEntity pointEnt))
					{
						continue;
					}

					if (pointEnt.DataHandle <= 0 || !pointEnt.Vsible)
					{
						continue;
					}

					DBManager.DbCoordinate dbCoord = new DBManager.DbCoordinate();
					dbCoord.CoordID = pointEnt.DataHandle;
					dbCoord.CoordValue = pointEnt.Location;

					DBManager.DbCheckCoordinate dbCheckCoord = new DBManager.DbCheckCoordinate(dbCoord);
					dbCheckCoord.IsChecked = false;

					if (chckList.Find(input => { return input.CoordID == dbCoord.CoordID; }) == null)
					{
						chckList.Add(dbCheckCoord);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Full redraw: clears listMapData, recreates the layer and draws one icon per coordinate,
		/// carrying over its checked state. When cadDraw is null it returns false and changes
		/// nothing.
		/// </summary>
		static bool DrawDataAll(
										CadDraw cadDraw,
										Use_StakeoutType type,
										List<DBManager.DbCheckCoordinate> coordList,
										List<DBManager.DbSoCoordItemInfo> soCoordItemInfoList,
										ref List<MapData> listMapData)
		{
			if (cadDraw != null)
			{
				listMapData.Clear();

				// レイヤーの作成
				CreateLayer(cadDraw);

				if (coordList != null)
				{
					// アイコン描画
					foreach (var item in coordList)
					{
						MapData mapData = new MapData();

						SurveyCoordinate coord = new SurveyCoordinate(item.CoordValue);
						coord.CoordID = item.CoordID;

						mapData.Coord = coord;
						mapData.Checked = item.IsChecked;

						// 地図描画
						ReDrawSelectIcon(cadDraw, type, soCoordItemInfoList, ref mapData);

						if (listMapData == null)
						{
							listMapData = new List<MapData>();
						}
						listMapData.Add(mapData);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Updates existing icons in place instead of recreating them. Only entries whose IsChecked
		/// differs from the stored MapData get the CheckOn or CheckOff image. Entries are matched
		/// through the icon's DataHandle, which ReDrawSelectIcon sets to the CoordID.
		/// </summary>
		static bool DrawDataCheckItem(CadDraw cadDraw, List<DBManager.DbCheckCoordinate> coordList, ref List<MapData> listMapData)
		{
			if (cadDraw != null && coordList != null && listMapData != null)
			{
				foreach (DBManager.DbCheckCoordinate item in coordList)
				{
					// チェックリストと突合して対象のマッピングデータを取得する。
					MapData mapData = listMapData.Find(input => { return input.CadIconEntity.DataHandle == item.CoordID; });
					if (mapData != null && item.IsChecked != mapData.Checked)
					{
						// ラジオボタンクリック
						int iconID = item.IsChecked ? Resource.Drawable.CheckOn : Resource.Drawable.CheckOff;
						mapData.CadIconEntity.Icon = AppResources.GetImage(iconID);
						cadDraw.EditEntity(mapData.CadIconEntity);
						mapData.Checked = item.IsChecked;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 地図レイヤーの作成
		/// </summary>
		/// <param name="cadDraw"></param>
		/// <returns></returns>
		static bool CreateLayer(CadDraw cadDraw)
		{
			if (cadDraw != null)
			{
				cadDraw.DeleteLayer(m_LayerName);
				cadDraw.CreateLayer(m_LayerName);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deletes any previous icon first, so a toggle leaves exactly one icon per coordinate. The
		/// icon ID comes from GetIconID using the stored record for the CoordID, or a default
		/// CoordSOInfo when no record exists, with Checked taken from mapData.
		/// </summary>
		static bool ReDrawSelectIcon(CadDraw cadDraw, Use_StakeoutType type, List<DBManager.DbSoCoordItemInfo> soCoordItemInfo, ref MapData mapData)
		{
			if (cadDraw != null && mapData != null)
			{
				if (mapData.CadIconEntity != null)
				{
					// 既存のアイテムを削除する
					cadDraw.DeleteIcon(mapData.CadIconEntity);
					mapData.CadIconEntity = null;
				}

				Size iconSize = new Size(30, 30);

				DBManager.DbSoCoordItemInfo dbSoCoordItemInfo = null;

				if (soCoordItemInfo != null)
				{
					int coordID = mapData.Coord.CoordID;
					dbSoCoordItemInfo = soCoordItemInfo.Find(input => input.CoordID == coordID);
				}

				CoordSOInfo coordSOInfo = dbSoCoordItemInfo != null ? new CoordSOInfo(dbSoCoordItemInfo) : new CoordSOInfo();
				coordSOInfo.Checked = mapData.Checked;

				// アイコンを地図に貼り付け
				var iconId = StakeoutCoordPointSOSelectListView.GetIconID(type, coordSOInfo);
				mapData.CadIconEntity = cadDraw.DrawIcon(iconId, mapData.Coord, iconSize);

				// 地図データのIDを設定する。
				mapData.CadIconEntity.DataHandle = mapData.Coord.CoordID;
				return true;
			}
			return false;
		}


		public override void OnDeleteLayer(Mobile.Cad.CadControl cadControl)
		{
			if (CadDraw != null)
			{
				this.CadDraw.DeleteLayer(m_LayerName);
			}
		}

		/// <summary>
		/// コンテキストメニュー
		/// </summary>
		public override List<Mobile.Common.SelectItemData> PopupMenuMap{ get { return GetPopupMenuMap_RotateScalePointName(); } }
		

		#endregion

		/// <summary>
		/// Values 10 and 11 identify the two check-all entries that OptionMenuDatas adds.
		/// </summary>
		public enum OptionMenuItem
		{
			CheckAllON = 10,	// チェックオール表示にする
			CheckAllOFF = 11,	// チェックオールを非表示にする
			
			// Names the Android screens use.
			SelectAll = CheckAllON,
			DeselectAll = CheckAllOFF,
		}

		/// <summary>
		/// Three entries in this order: sort, taken from
		/// BaseCoordSelectMapView.OptionMenuItem.Settings, then check all on, then check all off.
		/// </summary>
		public override List<Mobile.Common.SelectItemData> OptionMenuDatas
		{
			get
			{
				List<Mobile.Common.SelectItemData> menuData = new List<Mobile.Common.SelectItemData>();
				Mobile.Common.SelectItemData.AddMenuItem<BaseCoordSelectMapView.OptionMenuItem>(Properties.Resources.CommonCaption_Sort, BaseCoordSelectMapView.OptionMenuItem.Settings, ref menuData);
				Mobile.Common.SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommonCaption_CheckAllON, OptionMenuItem.CheckAllON, ref menuData);
				Mobile.Common.SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.CommonCaption_CheckAllOFF, OptionMenuItem.CheckAllOFF, ref menuData);
				return menuData;
			}
		}

		/// <summary>
		/// 図形選択？
		/// </summary>
		/// <param name="entList"></param>
		/// <param name="me"></param>
		/// <returns></returns>
		public bool SetEntitySelected(List<Mobile.Cad.CadEntity> entList, Mobile.Cad.MouseEventArgs me)
		{
			if (entList != null)
			{
				bool bEntSelected = false;

				foreach (var ent in entList)
				{
					if (ent == null)
					{
						continue;
					}

					// 座標
					if (ent.Type == Mobile.Cad.CadEntity.EntityType.Point)
					{
						Mobile.Cad.CadPointEntity pt = ent as Mobile.Cad.CadPointEntity;
						bEntSelected = SelectPointEntity(pt);
						break;
					}
					else if (ent.Type == Mobile.Cad.CadEntity.EntityType.Icon)
					{
						Mobile.Cad.CadIconEntity it = ent as Mobile.Cad.CadIconEntity;
						bEntSelected = SelectIconEntity(it);
						break;
					}
				}

				ReinitializeListView();

				return bEntSelected;
			}
			return false;
		}


		/// <summary>
		/// 座標のダブルクリックで起動した画面により、マップ上で選択した座標点を「使用する」にする。
		/// </summary>
		private bool SelectPointEntity(Mobile.Cad.CadPointEntity pt)
		{
			var cadDraw = CadDraw;
			var listMapData = ListMapData;
			bool ret = false;
			for (int i = 0; i < listMapData.Count; i++)
			{
				var mapData = Mobile.Common.Util.Find(listMapData, i);
				if (pt.DataHandle == mapData.CadIconEntity.DataHandle)
				{
					Sound_Pic();
					ret = true;
					// ボタンを切り替える
					mapData.Checked = !mapData.Checked;
					ReDrawSelectIcon(cadDraw, UseStakeoutType, SoCoordItemInfoList, ref mapData);
					SetCheckList(ConvertToDbCheckCoordinate(mapData));
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Matches by reference to the icon object, which is replaced on every redraw, so only
		/// icons from the current draw can match.
		/// </summary>
		private bool SelectIconEntity(Mobile.Cad.CadIconEntity it)
		{
			bool ret = false;
			var cadDraw = CadDraw;
			var listMapData = ListMapData;
			for (int i = 0; i < listMapData.Count; i++)
			{
				var mapData = Mobile.Common.Util.Find(listMapData, i);
				if (it == mapData.CadIconEntity)
				{
					Sound_Pic();
					ret = true;
					// ボタンを切り替える
					mapData.Checked = !mapData.Checked;
					ReDrawSelectIcon(cadDraw, UseStakeoutType, SoCoordItemInfoList, ref mapData);
					SetCheckList(ConvertToDbCheckCoordinate(mapData));
					ListMapData = listMapData;
					break;
				}
			}
			return ret;
		}


		static void Sound_Pic()
		{
			Sound.Play(Sound.CommonSound.Pic);
		}

		static void Sound_Fail()
		{
			Sound.Play(Sound.CommonSound.Fail);
		}

		/// <summary>
		/// Builds the coordinate from the icon's DataHandle and Location rather than from
		/// mapData.Coord, so CadIconEntity must already be drawn.
		/// </summary>
		static DBManager.DbCheckCoordinate ConvertToDbCheckCoordinate(MapData item)
		{
			DBManager.DbCheckCoordinate dbCheckCoordinate = new DBManager.DbCheckCoordinate(new DBManager.DbCoordinate { CoordID = item.CadIconEntity.DataHandle, CoordValue = item.CadIconEntity.Location });
			dbCheckCoordinate.IsChecked = item.Checked;
			return dbCheckCoordinate;
		}

		public void SetCheckList(List<DBManager.DbCheckCoordinate> coordList)
		{
			List<MapData> listMapData = ListMapData;

			DrawDataCheckItem(CadDraw, coordList, ref listMapData);

			ListMapData = listMapData;
		}

		/// <summary>
		/// Reads the points from the drawing again and ignores stored flags, sets every entry to
		/// flag, redraws everything and makes the whole list the changed set. Nothing happens when
		/// GetEntities returns null.
		/// </summary>
		public void ChangeCheckAll(bool flag)
		{
			List<DBManager.DbCheckCoordinate> chckList = new List<DBManager.DbCheckCoordinate>();

			if (GetDbCheckCoordList(RoadCadControl, ref chckList))
			{
				foreach (DBManager.DbCheckCoordinate item in chckList)
				{
					item.IsChecked = flag;
				}
				List<MapData> listMapData = ListMapData;
				DrawDataAll(CadDraw, UseStakeoutType, chckList, SoCoordItemInfoList, ref listMapData);
				ListMapData = listMapData;

				CheckChangedItemList = chckList;
			}
		}

		public List<DBManager.DbCheckCoordinate> GetCheckList()
		{
			return CheckChangedItemList;
		}

		/// <summary>
		/// Replaces, rather than appends to, the changed set, so after a tap GetCheckList returns
		/// just that one item.
		/// </summary>
		void SetCheckList(DBManager.DbCheckCoordinate input)
		{
			CheckChangedItemList.Clear();
			CheckChangedItemList.Add(input);
		}

		public bool DoWork()
		{
			var checkList = GetCoordList(true, ListMapData);
			var uncheckList = GetCoordList(false, ListMapData);

			return StakeoutCoordPointSOSelectListView.DoWork(DataCenter, checkList, uncheckList);
		}

		/// <summary>
		/// Returns null, not an empty list, when no MapData has the requested status; for example,
		/// when every icon is checked, the unchecked list is null.
		/// </summary>
		static List<DBManager.DbCheckCoordinate> GetCoordList(bool checkStatus, List<MapData> mapDataList)
		{
			List<DBManager.DbCheckCoordinate> dbCheckCoordinates = null;

			if (mapDataList != null)
			{
				foreach (MapData mapData in mapDataList)
				{
					if (mapData.Checked == checkStatus)
					{
						if (dbCheckCoordinates == null)
						{
							dbCheckCoordinates = new List<DBManager.DbCheckCoordinate>();
						}

						// マッピングデータから座標IDを取得する
						DBManager.DbCheckCoordinate _DbCheckCoordinate = ConvertToDbCheckCoordinate(mapData);
						dbCheckCoordinates.Add(_DbCheckCoordinate);
					}
				}
			}
			return dbCheckCoordinates;
		}


		/// <summary>
		/// 地図情報
		/// </summary>
		class MapData
		{
			/// <summary>
			/// CadIconEntity stays null until ReDrawSelectIcon draws the icon.
			/// </summary>
			public MapData()
			{
				Checked = false;
				Coord = new SurveyCoordinate();
			}

			public bool Checked { get; set; }
			public SurveyCoordinate Coord { get; set; }
			public Mobile.Cad.CadIconEntity CadIconEntity { get; set; }
		}
	}
}
