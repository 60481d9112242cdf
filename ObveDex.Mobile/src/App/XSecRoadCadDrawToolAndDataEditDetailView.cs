/*
 * Draws a road cross-section from survey data on a CAD control, lets the user pick its segments
 * and points, and lists the details of one surveyed point. XSecRoadCadDrawTool loads a list of
 * XSecRoadDispData, draws each item as an icon and joins neighbouring items with lines whose
 * DataHandle packs two pole IDs. The same list stays in ListData so later selection events can map
 * a picked line or point back to its data, so DrawElement or GetXSecRoadDispData must run before
 * FindSelectedData or SetSelectedItemInfo can find anything. For river structure types every
 * displayed coordinate has its E value negated, and drawing and hit matching both go through that
 * same transform. DataEditXSecRoadDataEditDetailView loads the same kind of list for the selected
 * road section and, for each index, fills a detail list with result, offset, elevation, cumulative
 * distance, coordinate, raw measurement and note rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	#region クラス
	/********************************************************************************
	 * クラス名		：XSecRoadCadDrawTool
	 * 機能概要		：XSecRoadCadDrawクラス
	 * 能動素子		：なし
	 * 受動素子		：DataCenter
	 * 入力		    ：なし
	 * 出力    	    ：なし
	 ********************************************************************************/
	/// <summary>
	/// 道路ｘＳ図面作成クラス
	/// </summary>
	public class XSecRoadCadDrawTool
	{
		/// <summary>
		/// DataCenter is set only here; DrawElement returns false when it is null.
		/// </summary>
		public XSecRoadCadDrawTool(DataCenter dataCenter)
        {
			DataCenter = dataCenter;
        }

		private DataCenter DataCenter 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Display list shared by drawing, selection and deletion. DrawElement, GetXSecRoadDispData
		/// and a successful DeletePoleData replace it, and FindSelectedData, SetSelectedItemInfo
		/// and IsOK read it; it stays null until one of the loaders runs.
		/// </summary>
		private List<XSecRoadDispData> ListData
		{
			get;
			set;
		}
		/// <summary>
		/// 図形描画関数
		/// </summary>
		/// <param name="xSection"></param>
		/// <param name="cadControl"></param>
		/// <returns></returns>
		public bool DrawElement(XSection xSection, CadControl cadControl)
		{
			if (DataCenter == null) return false;
			if (xSection == null) return false;
			if (cadControl == null) return false;

			// Reloaded on every draw, so later selection matches against exactly the items that
			// were drawn.
			ListData = DataEditXSecionData.GetXSecRoadDispData(DataCenter, xSection);
			// Clears the highlight layer so a segment highlighted in an earlier drawing does not
			// stay red; the CadDraw it returns is not needed.
			InitLayer(cadControl, "SurveXSecRoadMapLine");
			var cadDraw = InitLayer(cadControl, "SurveXSecRoadMap");
			XSectionCadControl.MaxMin maxMin = new XSectionCadControl.MaxMin();
			// Draws the icons and segments into the freshly recreated map layer and widens maxMin
			// to cover every displayed coordinate.
			DrawPointData(DataCenter, cadDraw, ListData, ref maxMin);
			XSectionCadControl.CalcMaxMin(new System.Drawing.Size(50, 50), ref maxMin);
			// Adds one extra line at a second coordinate of 0, running between the two bounds left
			// in maxMin after CalcMaxMin, which is given a fixed 50 by 50 size.
			cadDraw.DrawLine(new Coordinate(maxMin.MaxHeight, 0), new Coordinate(maxMin.MinHeight, 0), CadDraw.CadDrawColor.BlackOrWhite);
			return true;
		}
		/// <summary>
		/// 図面へのポイント描画関数
		/// </summary>
		/// <param name="dataCenter">データクラス</param>
		/// <param name="cadDraw">図面描画クラス</param>
		/// <param name="listData">道路diff_xセク測定データ</param>
		/// <returns></returns>
		private static bool DrawPointData(DataCenter dataCenter, CadDraw cadDraw, List<XSecRoadDispData> listData, ref XSectionCadControl.MaxMin prm)
		{
			// Called before the null checks. When no item has a measured point, the poles are
			// still drawn and no point is marked as the latest.
			XSecRoadDispData lastMeasurePoint = FindLastMeasurePoint(listData);
			if (cadDraw == null) return false;
			if (listData == null) return false;
			if (listData.Count == 0) return false;

			if (listData.Count > 0)
			{
				// The first item's displayed coordinate seeds the bounds, and the loop below then
				// adds every item, the first included, with Set.
				var coord = GetXSecCoordinate(dataCenter, listData[0].XSecCoordinate.Coordinate);
				prm.Init(coord.N, coord.E);
			}

			foreach (var item in listData)
            {
				// Icon rule: an item with a measured point is yellow if it is the latest measured
				// point and green otherwise; an item without one gets the pole icon.
				var img = AppResources.GetImage(Resource.Drawable.PointGreen);
				if (item.XRadialMeasurePnt != null)
				{
					if (lastMeasurePoint == item)
						img = AppResources.GetImage(Resource.Drawable.PointYellow);
					else
						img = AppResources.GetImage(Resource.Drawable.PointGreen);
				}
				else
                {
					img = AppResources.GetImage(Resource.Drawable.Icon_PoleObserve);
				}

				// Drawn at the display coordinate, which is mirrored for rivers. The CoordID
				// passed with it is the value CalcXSectionPointInfo later compares with a picked
				// point's DataHandle.
				var coordinate = GetXSecCoordinate(dataCenter, item.XSecCoordinate.Coordinate);
				cadDraw.DrawPoint(item.SurveyCoordinate.PointName, coordinate, item.SurveyCoordinate.CoordID, img, item.SurveyCoordinate.PointCode);
				prm.Set(coordinate.N, coordinate.E);
			}

			// Joins each item to the next in list order, so n items give n − 1 segments.
			for (int i = 0; i < (listData.Count - 1); i++)
			{
				var cd1 = Util.Find(listData, i);
				var cd2 = Util.Find(listData, i + 1);
				if (cd1 != null && cd2 != null)
				{
					// A segment is drawn in BlackOrWhite when its start item has a pole with
					// IsReverse true or its end item has a pole with IsReverse false. Only such
					// segments can be matched by FindFilterLine.
					bool isLeftOrRight = false;
					var ln = cadDraw.DrawLine(GetXSecCoordinate(dataCenter, cd1.XSecCoordinate.Coordinate), GetXSecCoordinate(dataCenter, cd2.XSecCoordinate.Coordinate));
					int firstInfo = 0, secondInfo = 0;
					if (cd1.XRadialMeasurePole != null)
					{
						firstInfo = cd1.XRadialMeasurePole.XRadialMeasurePoleID;
						if (cd1.IsReverse == true)
						{
							isLeftOrRight = true;
						}
					}
					if (cd2.XRadialMeasurePole != null)
					{
						secondInfo = cd2.XRadialMeasurePole.XRadialMeasurePoleID;
						if (cd2.IsReverse == false)
						{
							isLeftOrRight = true;
						}
					}
					// Start pole ID goes into the low 16 bits and end pole ID into the high 16
					// bits; an item without a pole contributes 0.
					ln.DataHandle = (int)MakeLParam(firstInfo, secondInfo);
					if (isLeftOrRight == true)
					{
						ln.ColorNumber = (int)CadDraw.CadDrawColor.BlackOrWhite;
					}
				}
			}

			cadDraw.ZoomExtent();
			return true;
		}

		private static uint MakeLParam(int loWord, int hiWord)
		{
			// Packs two values into one 32-bit word. Example: loWord 5, hiWord 3 gives (3 << 16) |
			// 5 = 196613. Because of the ushort casts, values above 65535 keep only their low 16
			// bits; for instance, 70000 becomes 4464.
			return ((uint)(((ushort)(hiWord)) << 16) | ((ushort)(loWord)));
		}

		internal static bool IsStructureTypeRiver(DataCenter dataCenter)
		{
			// Both River and PaviorRiver count as river types; every other structure type uses
			// coordinates unchanged.
			if (dataCenter.JobInfo.StructureType == StructureType.River || dataCenter.JobInfo.StructureType == StructureType.PaviorRiver)
			{
				return true;
			}

			return false;
		}

		#region 引数等変換

		/// <summary>
		/// 表示座標取得
		/// </summary>
		/// <returns>座標</returns>
		private static Coordinate GetXSecCoordinate(DataCenter dataCenter, Coordinate coord)
		{
			if (IsStructureTypeRiver(dataCenter))
			{
				// Mirrors the section for rivers by negating E and keeping N and Z; an E of 3.5 is
				// displayed at −3.5.
				return new Coordinate(coord.N, (Distance)(-1) * coord.E, coord.Z);
			}

			return coord;
		}


		#endregion

		/// <summary>
		/// 直近の道路ｘＳ計測点を検索する
		/// </summary>
		/// <param name="listData">地ｘＳデータリスト</param>
		/// <returns>道路ｘＳデータ</returns>
		public static XSecRoadDispData FindLastMeasurePoint(List<XSecRoadDispData> listData)
		{
			if (listData != null)
			{
				// FindAll never returns null, so the inner check always passes; an empty result
				// still reaches Util.Find.
				var findCoord = listData.FindAll(input => input.XRadialMeasurePnt != null);
				if (findCoord != null)
				{
					// Sorts by descending XRadialMeasurePntID, so index 0 is the point with the
					// highest ID. List.Sort is not stable, so items with equal IDs come out in no
					// fixed order.
					findCoord.Sort((a, b) => { return b.XRadialMeasurePnt.XRadialMeasurePntID - a.XRadialMeasurePnt.XRadialMeasurePntID; });
					return Util.Find(findCoord, 0);
				}
			}

			return null;
		}
		/// <summary>
		/// セグメントに接続された測定単位を検索する
		/// </summary>
		/// <param name="item">描画オブジェクト</param>
		/// <param name="cadControl">CADコントロール</param>
		/// <returns>選択された測定単位</returns>
		public XRadialMeasurePole FindSelectedData(CadLineEntity item, CadControl cadControl)
		{
			if (item == null) return null;
			if (cadControl == null) return null;
			if (ListData == null) return null;

			// Returns the pole of the first item whose pole ID matches the picked line. On a match
			// the segment is redrawn as a highlight and a sound is played.
			XSecRoadDispData find = ListData.Find(input => FindFilterLine(input, item));
			if (find != null)
			{
				DrawLine(cadControl, item);
				Sound.Play(Sound.CommonSound.Pic);
				return find.XRadialMeasurePole;
			}

			return null;
		}

		/// <summary>
		/// 線のフィルタ関数
		/// </summary>
		/// <param name="poleData">用地幅杭測定データ</param>
		/// <param name="ln">描画オブジェクト</param>
		/// <returns>true:線のフィルタがあった場合　false:線のフィルタが無い場合</returns>
		private static bool FindFilterLine(XSecRoadDispData poleData, CadLineEntity ln)
		{
			// Only BlackOrWhite segments carry a pole that can be selected; any other colour
			// returns false.
			if (poleData.XRadialMeasurePole != null
				   && ln != null
				   && ln.ColorNumber == (int)CadDraw.CadDrawColor.BlackOrWhite)
			{
				int leftInfo, rightInfo;
				GetParam(ln.DataHandle, out leftInfo, out rightInfo);
				// The side of the packed handle depends on IsReverse. A pole with IsReverse false
				// colours a segment it ends, so its ID is in the high word; a pole with IsReverse
				// true colours a segment it starts, so its ID is in the low word.
				if (poleData.IsReverse == false)
				{
					return poleData.XRadialMeasurePole.XRadialMeasurePoleID == rightInfo;
				}
				else
				{
					return poleData.XRadialMeasurePole.XRadialMeasurePoleID == leftInfo;
				}
			}
			return false;
		}
		/// <summary>
		/// 引数を分割
		/// </summary>
		/// <param name="input">入力データ</param>
		/// <param name="lParam">LWINDパラメータ</param>
		/// <param name="hParam">HWINDパラメータ</param>
		private static void GetParam(int input, out int lParam, out int hParam)
		{
			// Reverses MakeLParam: 196613 gives low 5 and high 3. Because the >> 16 is masked with
			// 0xFFFF, a handle that became negative in the uint-to-int cast still yields the
			// correct high word.
			lParam = input & 0xFFFF;
			int n = input >> 16;
			hParam = n & 0xFFFF;
		}
		/// <summary>
		/// CAD上の選択された直線を描く
		/// ※描画再開時に更新させる方法が不明なため、描き直す
		/// </summary>
		/// <param name="cadControl"></param>
		/// <returns></returns>
		private static CadLineEntity DrawLine(CadControl cadControl, CadLineEntity inputEntity)
		{
			if (cadControl == null) return null;
			if (inputEntity == null) return null;

			// Recreating the line layer deletes any earlier highlight, so at most one segment
			// appears highlighted at a time.
			var dwn = InitLayer(cadControl, "SurveXSecRoadMapLine");
			CadLineEntity line = dwn.DrawLine(inputEntity.LocationStart, inputEntity.LocationEnd);
			// Drawn as a wide red copy over the original segment, with the same endpoints.
			line.LineWidth = 10;
			line.ColorNumber = (int)CadDraw.CadDrawColor.Red;

			return line;
		}
		/// <summary>
		/// 層設定
		/// </summary>
		/// <param name="layerName"></param>
		private static CadDraw InitLayer(CadControl cadControl, string layerName)
		{
			if (cadControl == null) return null;

			// A new CadDraw is made on every call. Deleting the layer before creating it leaves
			// the named layer empty.
			var cadDraw = new CadDraw(cadControl);
			cadDraw.DeleteLayer(layerName);
			cadDraw.CreateLayer(layerName);

			return cadDraw;
		}
		/// <summary>
		/// 選択観測に情報を設定する
		/// </summary>
		/// <param name="e">CAD描画ツールの配置イベント引数</param>
		/// <param name="xSection">地ｘＳ情報</param>
		/// <param name="cadControl">CADコントロール</param>
		/// <returns>選択オブジェクトに情報設定完了</returns>
		public bool SetSelectedItemInfo(CadControl.SelectEntityEventArgs e, XSection xSection, CadControl cadControl)
		{
			// When cadControl is not an XSectionCadControl the cast gives null, and
			// SetCadControlEntitySelected then returns false without clearing any message.
			var cadContorl = cadControl as XSectionCadControl;
			if (SetCadControlEntitySelected(DataCenter, e.EntityList, xSection, ListData, ref cadContorl) == true)
			{
				cadControl = cadContorl;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 選択オブジェクトに情報設定する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// /// <param name="entList"></param>
		/// <param name="xSection"></param>
		/// <returns></returns>
		private static bool SetCadControlEntitySelected(DataCenter dataCenter, List<CadEntity> entList, XSection xSection, List<XSecRoadDispData> listData, ref XSectionCadControl xSectionCadControl)
		{
			bool isLine = false;
			if (entList != null && xSection != null && listData != null && xSectionCadControl != null)
			{
				// Every selected line that resolves is reported to the control and processing
				// continues. The first selected point that resolves is reported and ends the
				// method at once with true.
				foreach (var item in entList)
				{
					switch (item.Type)
					{
						case CadEntity.EntityType.Line:
							CadLineEntity line = item as CadLineEntity;
							if (line != null)
							{
								XSectionLineInfo info = new XSectionLineInfo();
								if (CalcXSectionLineInfo(dataCenter, xSection, line, listData, ref info) == true)
								{
									XSectionLineInfoEx infoEx = new XSectionLineInfoEx(info);
									xSectionCadControl.SelectedLineEntityFunction(infoEx);
									isLine = true;
								}
							}
							break;
						case CadEntity.EntityType.Point:
							CadPointEntity point = item as CadPointEntity;
							if (point != null)
							{
								ComposedPoint composedPoint = new ComposedPoint();
								if (CalcXSectionPointInfo(point, listData, ref composedPoint) == true)
								{
									xSectionCadControl.SelectedPointEntityFunction(xSection, composedPoint);
									return true;
								}
							}
							break;
					}
				}
			}
			// When no line resolved, the control's selection message is cleared, so a pick of
			// empty space or an unmatched point leaves no stale text.
			if (isLine == false && xSectionCadControl != null)
			{
                xSectionCadControl.SelectedItemMessage = string.Empty;
			}
			return isLine;
		}

		/// <summary>
		/// 線選択情報計算
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="xSection"></param>
		/// <param name="ln"></param>
		/// <param name="xSecData"></param>
		/// <param name="info"></param>
		/// <returns></returns>
		private static bool CalcXSectionLineInfo(DataCenter dataCenter, XSection xSection, CadLineEntity ln, List<XSecRoadDispData> listData, ref XSectionLineInfo info)
		{
			if (xSection == null) return false;
			if (ln == null) return false;
			if (listData == null) return false;
			if (info == null) return false;

			// Endpoints are matched in 2D against the same mirrored display coordinates used for
			// drawing. If the line's start or end matches no item, no info is produced.
			var itemSt = listData.Find(input => RoundCalc.Equals2D(GetXSecCoordinate(dataCenter, input.XSecCoordinate.Coordinate), ln.LocationStart));
			var itemEn = listData.Find(input => RoundCalc.Equals2D(GetXSecCoordinate(dataCenter, input.XSecCoordinate.Coordinate), ln.LocationEnd));
			if (itemSt != null && itemEn != null)
			{
				return CalcXSectionInfo(xSection, itemSt, itemEn, ref info);
			}

			return false;
		}

		private static bool CalcXSectionInfo(XSection xSection, XSecRoadDispData itemSt, XSecRoadDispData itemEn, ref XSectionLineInfo info)
		{
			if (xSection == null) return false;
			if (itemSt == null) return false;
			if (itemEn == null) return false;
			if (info == null) return false;

			// Measures both items against the cross-section; the reflected points give the height
			// and length, and FromCenterLine gives the horizontal offset.
			var fromXSectionStart = FromXSection.Calculate(xSection, itemSt.SurveyCoordinate.Coordinate);
			var reflectPointStart = fromXSectionStart.ReflectPoint;
			var fromXSectionEnd = FromXSection.Calculate(xSection, itemEn.SurveyCoordinate.Coordinate);
			var reflectPointEnd = fromXSectionEnd.ReflectPoint;
			// Height and Slope are reset first, so no earlier values survive in the caller's info
			// object.
			info.Height = 0;
			info.Slope = 0;
			// Length is the slope distance between the two reflected points, while LineWidth is
			// only the horizontal offset between them.
			info.Length = reflectPointStart.CalcSlopeDistance(reflectPointEnd);
			info.LineWidth = System.Math.Abs(RoundCalc.Round(fromXSectionEnd.FromCenterLine - fromXSectionStart.FromCenterLine));
			// Zero rounded width means the segment is vertical: Height is the plain Z difference,
			// and Slope and SlopeRatio are both set to Double.MaxValue whatever the sign of
			// Height.
			if (info.LineWidth == 0)
			{
				info.Height = reflectPointEnd.Z - reflectPointStart.Z;
				info.Slope = info.Height > 0 ? Double.MaxValue : Double.MaxValue;
				info.SlopeRatio = info.Height > 0 ? Double.MaxValue : Double.MaxValue;
			}
			else
			{
				// The height sign follows the side of the centre line where the segment starts.
				// When the start is at or right of 0, Height is end minus start; otherwise it is
				// start minus end.
				if (RoundCalc.Round(fromXSectionStart.FromCenterLine) >= (Distance)0)
				{
					info.Height = (Distance)reflectPointEnd.Z - (Distance)reflectPointStart.Z;
				}
				else
				{
					info.Height = (Distance)reflectPointStart.Z - (Distance)reflectPointEnd.Z;
				}
				// Example: offsets 2.0 and 5.0 with Z 10.0 and 10.3 give LineWidth 3.0 and Height
				// 0.3, so Slope is 0.3 / 3.0 × 100 = 10 and SlopeRatio is 3.0 / 0.3 = 10, each
				// then rounded by RoundCalc.
				info.Slope = RoundCalc.Round(info.Height / info.LineWidth * 100);
				info.SlopeRatio = RoundCalc.Round(System.Math.Abs(info.LineWidth) / info.Height);
			}
			return true;
		}

		/// <summary>
		/// 単点情報計算
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="xSecData"></param>
		/// <param name="cp"></param>
		/// <returns></returns>
		private static bool CalcXSectionPointInfo(CadPointEntity pt, List<XSecRoadDispData> listData, ref ComposedPoint cp)
		{
			if (pt == null) return false;
			if (listData == null) return false;
			if (cp == null) return false;

			// Matches the picked point's DataHandle against the CoordID that DrawPointData passed
			// to DrawPoint.
			var item = listData.Find(input => input.SurveyCoordinate.CoordID == pt.DataHandle);
			if (item != null)
			{
				// 中線からの距離
				cp.CLLength = item.FromXSectionResult.FromCenterLine;
				// 点コード
				cp.Code = item.SurveyCoordinate.PointName;
				// 標高
				cp.Height = item.SurveyCoordinate.Coordinate.Z;
				// Fills the point from the raw survey coordinate, not from the mirrored display
				// coordinate.
				cp.Coordinate = item.SurveyCoordinate.Coordinate;
				return true;
			}

			return false;
		}
		/// <summary>
		/// 用地幅ピン削除処理
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="xSection"></param>
		/// <param name="poleID"></param>
		/// <returns></returns>
		public async Task<bool> DeletePoleData(DataCenter dataCenter, XSection xSection, int poleID)
		{
			// ListData is passed to the delete routine and reloaded only on success; on failure
			// the list is left unchanged.
			if (await DataEditXSecRoadDataEditPoleView.DeletePoleData(dataCenter, ListData, poleID))
			{
				ListData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, xSection);
				return true;
			}
			return false;
		}

		public bool GetXSecRoadDispData(DataCenter dataCenter, XSection xSection)
		{
			// A null section returns false and keeps the previous ListData.
			if (xSection != null)
			{
				ListData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, xSection);
				return ListData != null;
			}
			return false;
		}

		public bool IsOK()
		{
			// True when the display list has an element at index 0, i.e. something was loaded to
			// draw or select.
			return Util.Find(ListData, 0) != null;
		}
	}
	#endregion

	#region クラス
	/********************************************************************************
	 * クラス名		：DataEditXSecRoadDataEditDetailView
	 * 機能概要		：計測結果画面・詳細設定画面の基底クラス
	 * 能動素子		：なし
	 * 受動素子		：なし
	 * 入力		    ：なし
	 * 出力    	    ：なし
	 ********************************************************************************/
	/// <summary>
	/// 計測結果画面・詳細設定画面の基底クラス
	/// </summary>
	public class DataEditXSecRoadDataEditDetailView : BaseDetailView
	{
		private DataEditXSecionData Data
		{
			get;
			set;
		}

		private List<XSecRoadDispData> ListData
		{
			get;
			set;
		}

		// 地ｘＳ情報
		private XSection XSection
		{
			get;
			set;
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter">データセンタ</param>
		/// <param name="dataEditXSecionData">地物横断データ</param>
		public DataEditXSecRoadDataEditDetailView(DataCenter dataCenter, DataEditXSecionData dataEditXSecionData)
			: base(dataCenter, null)
		{
			Data = dataEditXSecionData;
			// Data is kept for OnInitialzeView, where the section and display list are actually
			// loaded.
			ViewTitle = Properties.Resources.MainMenu_Job_Coordinate;
		}

		/// <summary>
		/// 画面初期化時処理
		/// </summary>
		public override void OnInitialzeView()
		{
			DataEditXSecionData data = Data;
			DataCenter dataCenter = DataCenter;
			// The section and list load only when the data centre, the edit data and its selected
			// road data all exist; otherwise they keep their previous values, which are null on
			// first use.
			if (dataCenter != null && data != null && data.SelectedRoadData != null)
			{
				XSection = data.SelectedRoadData.GetXSection();
				if(XSection != null)
				{
					ListData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, XSection);
				}
			}
			// XSection and ListData are set before base.OnInitialzeView is called.
			base.OnInitialzeView();
		}

		protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
		{
			// The detail rows come from ListData by index, and the data argument is not used. An
			// item found at the index gives true even when viewList is null and nothing is filled.
			XSecRoadDispData getData = Util.Find(this.ListData, index);
			if (getData != null)
			{
				if (viewList != null)
				{
					SetViewCoordDetail(DataCenter, XSection, getData, ref viewList);
				}
				return true;
			}
			return false;
		}

		private static bool SetViewCoordDetail(DataCenter dataCenter, XSection xSection, XSecRoadDispData input, ref List<BaseViewObject> listViewDetail)
		{
			if (input == null) return false;
			if (listViewDetail == null) return false;

			// 座標算出
			Coordinate coord = input.SurveyCoordinate.Coordinate;
			// 詳細画面リスト初期化
			listViewDetail.Clear();
			// View values are calculated from the raw survey coordinate, so river mirroring does
			// not affect the figures listed here.
			XSecRoadViewData prm = new XSecRoadViewData();
			prm.Calc(dataCenter, xSection, coord);

			// 表示リスト項目追加
			// 詳細リスト設定	
			AddList_Result(prm, input.SurveyCoordinate, ref listViewDetail);
			// Sections are added in a fixed order: result, offset, elevation difference,
			// cumulative distance, coordinate, raw measurement data and note.
			AddList_Diff(prm, input.SurveyCoordinate, ref listViewDetail);
			AddList_DiffHeight(prm, input.SurveyCoordinate, ref listViewDetail);
			AddList_CumulativeDist(dataCenter, xSection, input.SurveyCoordinate, ref listViewDetail);
			AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, input.SurveyCoordinate.PointName, coord, ref listViewDetail);
			AddList_MeasureData(dataCenter, input.SurveyCoordinate.CoordID, ref listViewDetail);
			ListTool.AddList(Properties.Resources.CommonDetail_Note, input.SurveyCoordinate.Note, ref listViewDetail);

			return true;
		}

		private static bool AddList_Result(XSecRoadViewData prm, SurveyCoordinate coordinate, ref List<BaseViewObject> listView)
		{
			if (listView == null) return false;

			ListTool.AddList(FormCtrlView.AddBrakets(Properties.Resources.CommonTitle_MeasureResult), coordinate.PointName, ref listView);
			// Each section starts with a bracketed title row and ends with an empty row as a
			// separator.
			ListTool.AddList(Properties.Resources.CommonRoad_CLWidth, AppResources.ToString(prm.FromCenterLine), ref listView);
			ListTool.AddList(Properties.Resources.CommonDetail_Elevation, AppResources.ToString(coordinate.Coordinate.Z), ref listView);
			ListTool.AddList(string.Empty, string.Empty, ref listView);

			return true;
		}

		private static bool AddList_Diff(XSecRoadViewData prm, SurveyCoordinate coordinate, ref List<BaseViewObject> listView)
		{
			if (listView == null) return false;

			ListTool.AddList(FormCtrlView.AddBrakets(Properties.Resources.MsrPageTitle_Offset), coordinate.PointName, ref listView);
			ListTool.AddList(Properties.Resources.CommonRoad_DiffXSection, XSecRoadViewData.ToString(prm.FromXSection, prm.FromXSectionSubStr), ref listView);
			ListTool.AddList(Properties.Resources.CommonRoad_DiffVertical, XSecRoadViewData.ToString(prm.HeightDiff, prm.HeightDiffSubStr), ref listView);
			// The offset section repeats the centre-line width already shown in the result
			// section.
			ListTool.AddList(Properties.Resources.CommonRoad_CLWidth, AppResources.ToString(prm.FromCenterLine), ref listView);
			ListTool.AddList(string.Empty, string.Empty, ref listView);

			return true;
		}

		private static void AddList_DiffHeight(XSecRoadViewData prm, SurveyCoordinate coordinate, ref List<BaseViewObject> listView)
		{
			// Plan height, measured Z and their difference go into one four-row block.
			AddList_DiffHeightMain(prm.HeightPlan, coordinate.Coordinate.Z, prm.HeightDiff, prm.HeightDiffSubStr, ref listView);
		}
		/// <summary>
		/// 本格的な標高差画面表示
		/// </summary>
		/// <param name="heightPlan"></param>
		/// <param name="heightMeasure"></param>
		/// <param name="heightDiff"></param>
		/// <param name="heightDiffStr"></param>
		/// <param name="listView"></param>
		private static void AddList_DiffHeightMain(Distance heightPlan, Distance heightMeasure, Distance heightDiff, string heightDiffStr, ref List<BaseViewObject> listView)
		{
			ViewDetail viewDetail = new ViewDetail();
			viewDetail.TextMain = FormCtrlView.AddBrakets(Properties.Resources.CommonDetail_Elevation);
			viewDetail.TextData = string.Empty;
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 設計
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
			viewDetail.TextData = AppResources.ToString(heightPlan);
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 計測
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
			viewDetail.TextData = AppResources.ToString(heightMeasure);
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 標高差
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
			// The difference is shown as an absolute value, and heightDiffStr is placed in the sub
			// text to carry the side or sign.
			viewDetail.TextData = AppResources.ToStringAbs(heightDiff);
			viewDetail.TextSub = heightDiffStr;

			listView.Add(viewDetail);

			// 改行
			listView.Add(new BaseViewObject());
		}
		/// <summary>
		/// 画面に展開する構造物としての累積距離のリスト項目追加処理
		/// </summary>
		/// <param name="listView">画面に展開する一覧</param>
		/// <param name="coord">座標管理結果の現況横断のCADのデータ</param>
		private static void AddList_CumulativeDist(DataCenter dataCenter, XSection xSection, SurveyCoordinate coordinate, ref List<BaseViewObject> listView)
		{
			// XSecRoadViewData is calculated again here from the same survey coordinate, so its
			// FromXSection matches the offset section.
			XSecRoadViewData prm = new XSecRoadViewData();
			prm.Calc(dataCenter, xSection, coordinate.Coordinate);
			// The section is skipped entirely when RoadCalc.CalcAsBuilt returns null.
			RoadPosition ret = RoadCalc.CalcAsBuilt(dataCenter, coordinate.Coordinate);
			if (ret != null)
			{
				// Plan is the section's stored cumulative distance, measured is the as-built
				// result, and the difference row shows the cross-section offset.
				AddList_CumulativeDistMain(xSection.CumulativDist, ret.CumulativeDist, prm.FromXSection, prm.FromXSectionSubStr, ref listView);
			}
		}

		/// <summary>
		/// 本格的な路線横断距離画面表示
		/// </summary>
		/// <param name="centerPlan"></param>
		/// <param name="centerMeasure"></param>
		/// <param name="centerDiff"></param>
		/// <param name="centerDiffStr"></param>
		/// <param name="listView"></param>
		private static void AddList_CumulativeDistMain(Distance cumulativeDistPlan, Distance cumulativeDistMeasure, Distance cumulativeDistDiff, string cumulativeDistDiffStr, ref List<BaseViewObject> listView)
		{
			ViewDetail viewDetail = new ViewDetail();
			viewDetail.TextMain = FormCtrlView.AddBrakets(Properties.Resources.CommonRoad_Cumulative);
			viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffXSection;
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 設計
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
			viewDetail.TextData = AppResources.ToString(cumulativeDistPlan);
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 計測
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
			viewDetail.TextData = AppResources.ToString(cumulativeDistMeasure);
			viewDetail.TextSub = string.Empty;

			listView.Add(viewDetail);

			// 標高差
			viewDetail = new ViewDetail();
			viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
			// The difference row shows the absolute value, with the offset's sub string beside it.
			viewDetail.TextData = AppResources.ToStringAbs(cumulativeDistDiff);
			viewDetail.TextSub = cumulativeDistDiffStr;

			listView.Add(viewDetail);

			// 改行
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// 座標管理値を表示するためのリスト作成処理
		/// </summary>
		/// <param name="listView">作成するリスト</param>
		/// <param name="coord">座標管理結果</param>
		internal static void AddList_Coord(string str, string name, Coordinate coord, ref List<BaseViewObject> listView)
		{
			ViewDetail viewDetail = new ViewDetail();
			// Title row with the point name, followed by the three coordinate rows added by
			// AddListVertical3D.
			viewDetail.TextMain = FormCtrlView.AddBrakets(str);
			viewDetail.TextData = name;
			listView.Add(viewDetail);

			// 3次元座標を表示
			CoordinateResources res = new CoordinateResources();
			ListTool.AddListVertical3D(coord, res, ref listView);
		}

		/// <summary>
		/// 詳細情報の計測日時処理を追加する処理。
		/// </summary>
		/// <param name="listViewDetail"></param>
		internal static bool AddList_MeasureData(DataCenter dataCenter, int coordID, ref List<BaseViewObject> listView)
		{
			if (CheckInstance(dataCenter, coordID, listView) == true)
			{
				// Total-station raw data takes precedence; only the first record's target height
				// and measurement date and time are shown.
				var rawDataList = DbTSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordID);
				if (rawDataList != null && rawDataList.Count > 0)
				{
					ListTool.AddList(Properties.Resources.CommonHeight_Target, AppResources.ToString(rawDataList[0].Ht), ref listView);
					ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, AppResources.ToStringDate(rawDataList[0].MsrDate), ref listView);
					ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, AppResources.ToStringTime(rawDataList[0].MsrDate), ref listView);
					return true;
				}
				// GNSS raw data is searched only when no total-station record exists, and antenna
				// height is shown in place of target height.
				var gnssRawDataList = DbGPSRawData.SearchDbByCoordID(dataCenter.DBConnection, coordID);
				if (gnssRawDataList != null && gnssRawDataList.Count > 0)
				{
					ListTool.AddList(Properties.Resources.CommonGNSS_AntennaHeight, AppResources.ToString(gnssRawDataList[0].AntennaHeight), ref listView);
					// Date and time are formatted with DateTime's short date and long time
					// strings, which follow the current culture, rather than AppResources.
					ListTool.AddList(Properties.Resources.CommonDetail_MeasureDate, gnssRawDataList[0].MsrDate.ToShortDateString(), ref listView);
					ListTool.AddList(Properties.Resources.CommonDetail_MeasureTime, gnssRawDataList[0].MsrDate.ToLongTimeString(), ref listView);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// 入力データチェック関数
		/// </summary>
		/// <param name="dataCenter">データセンタ</param>
		/// <param name="coordID">座標ID</param>
		/// <param name="listViewDetail">詳細画面リスト</param>
		/// <returns></returns>
		private static bool CheckInstance(DataCenter dataCenter, int coordID, List<BaseViewObject> listViewDetail)
		{
			if (dataCenter == null) return false;
			// A coordinate ID of zero or below counts as no saved coordinate, so no database
			// search is made.
			if (coordID <= 0) return false;
			if (listViewDetail == null) return false;

			return true;
		}
	}

	#endregion
}
