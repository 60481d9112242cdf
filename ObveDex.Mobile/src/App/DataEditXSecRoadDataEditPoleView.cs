/*
 * Adds a pole offset to a road cross-section survey, or edits an existing one, and deletes poles.
 * Poles form a chain: each pole's coordinate comes from the previous row's surveyed coordinate,
 * shifted by the pole's width and height along the road's tangent angle at the cross-section's
 * cumulative distance. Set EditPointID first. OnInitialzeView then loads the cross-section rows
 * into ListData and fills the inputs, either from the stored pole or from the last saved defaults.
 * DoWork saves the inputs as new defaults and passes them to AddEditPoleData, which either appends
 * a pole after the latest measurement or recomputes the edited pole and every pole after it in the
 * chain.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
	public class DataEditXSecRoadDataEditPoleView : BaseView
	{
		/// <summary>
		/// Keeps the edit data, because OnInitialzeView builds the rows through
		/// DataEditXSecionData.
		/// </summary>
		public DataEditXSecRoadDataEditPoleView(DataCenter dataCenter, DataEditXSecionData dataEditXSecionData)
		{
			Data = dataEditXSecionData.SelectedRoadData;
			DataEditXSecionData = dataEditXSecionData;
			Initialize();
		}

		/// <summary>
		/// Only sets the road data; DataEditXSecionData is not assigned here.
		/// </summary>
		public DataEditXSecRoadDataEditPoleView(DataCenter dataCenter, XSecRoadData xSecRoadData)
		{
			Data = xSecRoadData;
			Initialize();
		}

		/// <summary>
		/// Builds two lists. The top list shows cross-section and point names; the main list holds
		/// the side, width and height inputs.
		/// </summary>
		private void Initialize()
		{
			ViewList = new List<BaseViewObject>();

			ViewTitle = Resources.SurveyXSectionWidth_PoleManage;

			LayoutType = LayoutType.Normal;

			ViewListTop = new List<BaseViewObject>();

			// 横断名
			ViewXSectionName = new ViewDetail();
			ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;
			ViewListTop.Add(ViewXSectionName);

			// ポイント名
			ViewPointName = new ViewDetail();
			ViewPointName.TextMain = Resources.CommonDetail_PointName;
			ViewListTop.Add(ViewPointName);

			// 左右
			ViewRightLeft = new ViewRightLeft();
			ViewRightLeft.TextMain = Resources.CommonRoad_HD_XSectionItemDirection;
			ViewList.Add(ViewRightLeft);

			// 幅
			ViewWidth = new ViewDistance();
			ViewWidth.TextMain = Resources.CommonRoad_HD_XSectionItem;
			// Width is entered without a sign, from 0 to 99.99, because the side selector supplies
			// the sign; GetRealWidth joins the two in DoWork.
			ViewWidth.Min = (Distance)0.00;
			ViewWidth.Max = (Distance)99.99;
			// The stack path names the input history that WriteStack in GetViewData appends to.
			ViewWidth.StackPath = StackTool.GetStackPath(null, @"XSecRoad\PoleWidth");
			ViewList.Add(ViewWidth);

			// 高さ
			ViewHeight = new ViewDistance();
			ViewHeight.TextMain = Resources.CommonRoad_RelativeHeight;
			// Height is a signed offset, from -99.99 to 99.99.
			ViewHeight.Min = (Distance)(-99.99);
			ViewHeight.Max = (Distance)99.99;
			ViewHeight.StackPath = StackTool.GetStackPath(null, @"XSecRoad\PoleHeight");
			ViewList.Add(ViewHeight);
		}

		#region プロパティ

		private DataEditXSecionData DataEditXSecionData { get; set; }

		public ViewDetail ViewXSectionName { get; private set; }

		public ViewDetail ViewPointName { get; private set; }

		public ViewRightLeft ViewRightLeft { get; private set; }

		public ViewDistance ViewWidth { get; private set; }

		public ViewDistance ViewHeight { get; private set; }

		/// <summary>
		/// ID of the pole being edited. A value above 0 selects edit mode in OnInitialzeView and
		/// AddEditPoleData; 0 or less adds a new pole.
		/// </summary>
		public int EditPointID { get; set; }

		protected XSecRoadData Data { get; set; }

		/// <summary>
		/// Rows of the current cross-section, filled in OnInitialzeView. Their order is the chain
		/// order that the index arithmetic below walks.
		/// </summary>
		protected List<XSecRoadDispData> ListData { get; set; }

		#endregion

		/// <summary>
		/// Returns false when there is no road data or when AddEditPoleData rejects the input or
		/// finds no parent point. Without a cross-section the distance falls back to
		/// Distance.DataEmpty.
		/// </summary>
		public bool DoWork()
		{
			XSecRoadData data = Data;
			if (data != null)
			{
				DataCenter dataCenter = Data.DataCenter;
				XSection xSection = Data.GetXSection();
				Distance cumulativDist = (xSection != null) ? xSection.CumulativDist : Distance.DataEmpty;
				// Saves the entered values as defaults before the record is written, so the next
				// new pole opens with them.
				GetViewData(ref data);
				// Combines the side and the unsigned width into the signed offset that is stored
				// on the pole.
				Distance width = StakeoutRoadSelectPointView.GetRealWidth(dataCenter, ViewRightLeft.Item, ViewWidth.Item);
				return AddEditPoleData(dataCenter, EditPointID, ListData, cumulativDist, width, ViewHeight.Item);
			}
			return false;
		}

		/// <summary>
		/// The defaults are read before the null check, but they are only used in the add branch.
		/// ListData is set only when a cross-section exists.
		/// </summary>
		public override void OnInitialzeView()
		{
			XSectionPolePrmIO xSectionPolePrmIO = new XSectionPolePrmIO();
			xSectionPolePrmIO.Read();
			XSecRoadData data = Data;
			if (data == null)
			{
				return ;
			}
			DataCenter dataCenter = data.DataCenter;
			XSection xSection = data.GetXSection();
			if (xSection != null)
			{
				ListData = DataEditXSecionData.GetXSecRoadDispData(dataCenter, xSection);
			}
			ViewXSectionName.TextData = ((xSection != null) ? xSection.Name : string.Empty);
			if (EditPointID > 0)
			{
				// Edit mode: the form shows the stored pole. GetRealRightLeft turns the sign of
				// OffsetW back into a side, and the absolute value fills the unsigned width input.
				DbXRadialMeasurePole poleData = DbXRadialMeasurePole.SearchDB(dataCenter.DBConnection, EditPointID);
				ViewRightLeft.Item = StakeoutRoadSelectPointView.GetRealRightLeft(dataCenter, (Distance)poleData.OffsetW);
				ViewWidth.Item = (Distance)Math.Abs(poleData.OffsetW);
				ViewHeight.Item = (Distance)poleData.OffsetH;
				ViewPointName.TextData = GetPointNameEdit(dataCenter, poleData);
			}
			else
			{
				// Add mode: the form shows the signed width and height last saved by GetViewData,
				// split into side and magnitude in the same way.
				ViewRightLeft.Item = StakeoutRoadSelectPointView.GetRealRightLeft(dataCenter, xSectionPolePrmIO.OffsetW);
				ViewWidth.Item = (Distance)Math.Abs((double)xSectionPolePrmIO.OffsetW);
				ViewHeight.Item = xSectionPolePrmIO.OffsetH;
				// A new pole hangs under the point with the highest ID, which is the same choice
				// AddEditPoleData makes.
				XRadialMeasurePnt pnt = FindLastXRadialMeasurePnt(ListData);
				ViewPointName.TextData = GetPointNameNew(dataCenter, pnt);
			}
		}

		/// <summary>
		/// Looks up the name through the pole's TS or GNSS raw ID and returns empty text if no
		/// coordinate is found.
		/// </summary>
		private static string GetPointNameEdit(DataCenter dataCenter, DbXRadialMeasurePole poleData)
		{
			XRadialTool xRadialTool = new XRadialTool(dataCenter);
			SurveyCoordinate surveyCoordinate = xRadialTool.SearchSurveyCoordinateFromRawID(poleData.TSRawID, poleData.GPSRawID);
			if (surveyCoordinate != null)
			{
				return surveyCoordinate.PointName;
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds "parent-n", where n is the parent's pole count plus one. For example, parent
		/// "P10" with 2 poles gives "P10-3". With PoleExist false the count is not queried, so the
		/// result is "P10-1". If the point is null or has no coordinate, the name is empty.
		/// </summary>
		private static string GetPointNameNew(DataCenter dataCenter, XRadialMeasurePnt pnt)
		{
			XRadialTool xRadialTool = new XRadialTool(dataCenter);
			SurveyCoordinate parentPoint = (pnt != null) ? xRadialTool.SearchSurveyCoordinateFromRawID(pnt.TSRawID, pnt.GPSRawID) : null;
			if (parentPoint != null)
			{
				string name = parentPoint.PointName;
				int index = 0;
				if (pnt.PoleExist)
				{
					List<XRadialMeasurePole> list = xRadialTool.GetXRadialMeasurePoleList(pnt);
					if (list != null)
					{
						index = list.Count;
					}
				}
				return string.Format("{0}-{1}", name, (index + 1).ToString());
			}
			return string.Empty;
		}

		/// <summary>
		/// Writes the signed width and height back to the pole defaults and pushes both inputs to
		/// their history stacks. The ref argument is only checked for null.
		/// </summary>
		protected void GetViewData(ref XSecRoadData data)
		{
			XSectionPolePrmIO xSectionPolePrmIO = new XSectionPolePrmIO();
			xSectionPolePrmIO.Read();
			if (data != null)
			{
				Distance distance = StakeoutRoadSelectPointView.GetRealWidth(Data.DataCenter, ViewRightLeft.Item, ViewWidth.Item);
				xSectionPolePrmIO.OffsetW = distance;
				xSectionPolePrmIO.OffsetH = ViewHeight.Item;
				xSectionPolePrmIO.Write();
				ViewWidth.WriteStack();
				ViewHeight.WriteStack();
			}
		}

		/// <summary>
		/// Every argument must be present, otherwise the method returns false. An editPointID of 0
		/// or less appends a pole; a positive ID edits that pole and everything after it in the
		/// chain. It returns true after showing the record message, including on the add path, even
		/// if AddPoleData wrote nothing.
		/// </summary>
		public static bool AddEditPoleData(DataCenter dataCenter, int editPointID, List<XSecRoadDispData> listData, Distance cumulativDist, Distance clLengthReal, Distance height)
		{
			if (dataCenter != null && listData != null && cumulativDist.HasValue && clLengthReal.HasValue && height.HasValue)
			{
				// The road position at the cross-section gives the centre coordinate and tangent
				// angle that every pole calculation below uses.
				RoadPositionInfo roadPosition = GetRoadPositionInfo(dataCenter, cumulativDist);
				if (editPointID <= 0)
				{
					// The highest TS and GNSS raw IDs mark the latest measurement, which becomes
					// the reference the new pole is offset from.
					int num = FindLastTSRawID(listData);
					int lastGNSSRawID = FindLastGNSSRawID(listData);
					XRadialMeasurePnt xradialMeasurePnt = FindLastXRadialMeasurePnt(listData);
					AddPoleData(dataCenter, roadPosition, xradialMeasurePnt, num, lastGNSSRawID, clLengthReal, height);
					MesBox.ShowRecordMessage();
					return true;
				}
				// Finds the row holding the pole, then its parent point: either the row's own
				// point or the point matching the pole's parent ID.
				int poleIndex = FindXRadialMeasurePoleIndex(listData, editPointID);
				XRadialMeasurePnt xradialMeasurePnt2 = FindXRadialMeasurePnt(listData, poleIndex);
				if (xradialMeasurePnt2 != null)
				{
					EditPoleData(dataCenter, listData, poleIndex, roadPosition, xradialMeasurePnt2, clLengthReal, height);
					MesBox.ShowRecordMessage();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null without a coordinate control list or a distance.
		/// </summary>
		private static RoadPositionInfo GetRoadPositionInfo(DataCenter dataCenter, Distance cumulativeDist)
		{
			if (dataCenter != null && dataCenter.CoordinateControlList != null && cumulativeDist.HasValue)
			{
				CoordinateControlList coordinateControlList = dataCenter.CoordinateControlList;
				List<DbPVIPnt> listPvi = null;
				// The vertical profile points are passed only when a vertical alignment is
				// selected (VerticalID not 0); otherwise null is passed.
				if (dataCenter.Vertical.VerticalID != 0)
				{
					listPvi = dataCenter.PVIPntList;
				}
				// The offset is 0, so the result describes the centre-line position at the
				// cumulative distance.
				return RoadCalculator.CalcCoordinate(cumulativeDist, (Distance)0.0, coordinateControlList.ListEM, coordinateControlList.ListGM, listPvi, new bool?(dataCenter.AlignmentValid), false);
			}
			return null;
		}

		/// <summary>
		/// Sorts the rows that hold a point by descending point ID and takes the first. For
		/// example, IDs 3, 7 and 5 give the point with ID 7. The result is null when no row holds a
		/// point.
		/// </summary>
		private static XRadialMeasurePnt FindLastXRadialMeasurePnt(List<XSecRoadDispData> listData)
		{
			if (listData != null)
			{
				List<XSecRoadDispData> list = listData.FindAll((XSecRoadDispData input) => input.XRadialMeasurePnt != null);
				if (list != null && list.Count > 0)
				{
					list.Sort((XSecRoadDispData a, XSecRoadDispData b) => b.XRadialMeasurePnt.XRadialMeasurePntID - a.XRadialMeasurePnt.XRadialMeasurePntID);
					return Util.Find<XSecRoadDispData>(list, 0).XRadialMeasurePnt;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the largest TS raw ID in the rows, or 0 if there is none. A row's point ID is
		/// used when it has one; the row's pole ID is checked only otherwise.
		/// </summary>
		private static int FindLastTSRawID(List<XSecRoadDispData> listData)
		{
			int result = 0;
			if (listData != null)
			{
				foreach (XSecRoadDispData xsecRoadDispData in listData)
				{
					// A point whose TSRawID is null falls through to the pole check in the else
					// branch.
					if (xsecRoadDispData.XRadialMeasurePnt != null && xsecRoadDispData.XRadialMeasurePnt.TSRawID != null)
					{
						if (result < xsecRoadDispData.XRadialMeasurePnt.TSRawID.Value)
						{
							result = xsecRoadDispData.XRadialMeasurePnt.TSRawID.Value;
						}
					}
					else if (xsecRoadDispData.XRadialMeasurePole != null && xsecRoadDispData.XRadialMeasurePole.TSRawID != null && result < xsecRoadDispData.XRadialMeasurePole.TSRawID.Value)
					{
						result = xsecRoadDispData.XRadialMeasurePole.TSRawID.Value;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Works like FindLastTSRawID, but for GNSS raw IDs.
		/// </summary>
		private static int FindLastGNSSRawID(List<XSecRoadDispData> listData)
		{
			int result = 0;
			if (listData != null)
			{
				foreach (XSecRoadDispData xsecRoadDispData in listData)
				{
					if (xsecRoadDispData.XRadialMeasurePnt != null && xsecRoadDispData.XRadialMeasurePnt.GPSRawID != null)
					{
						if (result < xsecRoadDispData.XRadialMeasurePnt.GPSRawID.Value)
						{
							result = xsecRoadDispData.XRadialMeasurePnt.GPSRawID.Value;
						}
					}
					else if (xsecRoadDispData.XRadialMeasurePole != null && xsecRoadDispData.XRadialMeasurePole.GPSRawID != null && result < xsecRoadDispData.XRadialMeasurePole.GPSRawID.Value)
					{
						result = xsecRoadDispData.XRadialMeasurePole.GPSRawID.Value;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Does nothing unless the reference coordinate of the latest measurement is found.
		/// </summary>
		private static void AddPoleData(DataCenter dataCenter, RoadPositionInfo roadPosition, XRadialMeasurePnt parentPnt, int lastTSRawID, int lastGNSSRawID, Distance poleWidth, Distance poleHeight)
		{
			if (dataCenter != null && roadPosition != null && parentPnt != null)
			{
				XRadialTool xRadialTool = new XRadialTool(dataCenter);
				SurveyCoordinate surveyCoordinate = xRadialTool.SearchSurveyCoordinateFromRawID(new int?(lastTSRawID), new int?(lastGNSSRawID));
				if (surveyCoordinate != null)
				{
					// The pole coordinate is the reference shifted by width and height using the
					// tangent angle. Calc then measures its distance from the centre line, which
					// is stored as CLLength.
					Coordinate refPoleCoord = XSecRoadCalc.CalcPoleCoord(surveyCoordinate.Coordinate, roadPosition.TangentLineAngle, poleWidth, poleHeight);
					FromXSectionResult fromXSectionResult;
					XSecRoadCalc.Calc(refPoleCoord, roadPosition.CenterCoord, roadPosition.TangentLineAngle, out fromXSectionResult);
					XRadialMeasurePole xradialMeasurePole = new XRadialMeasurePole();
					xradialMeasurePole.XRadialMeasurePntID = parentPnt.XRadialMeasurePntID;
					xradialMeasurePole.OffsetH = (double)poleHeight;
					xradialMeasurePole.OffsetW = (double)poleWidth;
					xradialMeasurePole.CLLength = (double)fromXSectionResult.FromCenterLine;
					xradialMeasurePole.Height = (double)refPoleCoord.Z;
					SurveyCoordinate surveyCoordinate2 = new SurveyCoordinate(refPoleCoord);
					surveyCoordinate2.PointName = GetPointNameNew(dataCenter, parentPnt);
					// TS takes precedence over GNSS when both raw IDs are positive. The raw data
					// object passed is new and empty.
					if (lastTSRawID > 0)
					{
						TSRawData rawData = new TSRawData();
						Station fromStation = null;
						// Uses the current station when it is set up; otherwise it uses the
						// station that recorded the reference TS measurement.
						if (!dataCenter.CurrentStation.SetupDone)
						{
							DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, lastTSRawID);
							if (dbTSRawData != null)
							{
								fromStation = StationControl.SearchDB(dataCenter, dbTSRawData.StationID);
							}
						}
						else
						{
							fromStation = dataCenter.CurrentStation;
						}
						XRadialMeasureControl.AddToDBXRadialMeasurePole(dataCenter, fromStation, xradialMeasurePole, surveyCoordinate2, rawData);
					}
					else if (lastGNSSRawID > 0)
					{
						GNSSRawData rawData2 = new GNSSRawData();
						Station fromStation2 = dataCenter.CurrentStation;
						XRadialMeasureControl.AddToDBXRadialMeasurePole(dataCenter, fromStation2, xradialMeasurePole, surveyCoordinate2, rawData2);
					}
					// Marks the parent point as having poles, which GetPointNameNew uses to count
					// siblings.
					parentPnt.PoleExist = true;
					XRadialMeasureControl.UpdateToDBXRadialMeasurePnt(dataCenter, parentPnt);
				}
			}
		}

		/// <summary>
		/// Returns -1 for a missing list or an ID of 0 or less.
		/// </summary>
		private static int FindXRadialMeasurePoleIndex(List<XSecRoadDispData> listData, int id)
		{
			if (listData != null && id > 0)
			{
				return listData.FindIndex((XSecRoadDispData inptut) => inptut.XRadialMeasurePole != null && inptut.XRadialMeasurePole.XRadialMeasurePoleID == id);
			}
			return -1;
		}

		/// <summary>
		/// Returns null for an index outside the list, including -1 from
		/// FindXRadialMeasurePoleIndex.
		/// </summary>
		protected static XRadialMeasurePnt FindXRadialMeasurePnt(List<XSecRoadDispData> listData, int index)
		{
			if (0 <= index && index < listData.Count)
			{
				XSecRoadDispData xsecRoadDispData = listData[index];
				if (xsecRoadDispData.XRadialMeasurePnt != null)
				{
					return xsecRoadDispData.XRadialMeasurePnt;
				}
				if (xsecRoadDispData.XRadialMeasurePole != null)
				{
					return FindXRadialMeasurePntMain(xsecRoadDispData.XRadialMeasurePole, listData);
				}
			}
			return null;
		}

		/// <summary>
		/// Matches a pole to its parent by XRadialMeasurePntID. It returns the first matching row's
		/// point, or null.
		/// </summary>
		protected static XRadialMeasurePnt FindXRadialMeasurePntMain(XRadialMeasurePole input, List<XSecRoadDispData> listData)
		{
			foreach (XSecRoadDispData xsecRoadDispData in listData)
			{
				if (xsecRoadDispData.XRadialMeasurePnt != null && xsecRoadDispData.XRadialMeasurePnt.XRadialMeasurePntID == input.XRadialMeasurePntID)
				{
					return xsecRoadDispData.XRadialMeasurePnt;
				}
			}
			return null;
		}

		/// <summary>
		/// Walks the parent's poles in database order. Nothing happens until the pole stored at the
		/// starting index appears. From then on, each pole is recomputed from the coordinate of the
		/// row before it in the chain, and the index moves one row in the chain direction. The n-th
		/// pole after the match is therefore written to the n-th row after the start, so the
		/// database order must follow the row order. For example, editing pole A at row 1 before
		/// pole B at row 2 recomputes A from row 0, then B from A.
		/// </summary>
		private static void EditPoleData(DataCenter dataCenter, List<XSecRoadDispData> listData, int index, RoadPositionInfo roadPosition, XRadialMeasurePnt pnt, Distance poleWidth, Distance poleHeight)
		{
			bool startFlag = false;
			bool flag = false;
			bool isReverse = IsReverse(listData, index);
			List<XRadialMeasurePole> xradialMeasurePoleListFromDB = XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, pnt.XRadialMeasurePntID);
			if (xradialMeasurePoleListFromDB != null)
			{
				foreach (XRadialMeasurePole pole in xradialMeasurePoleListFromDB)
				{
					// Once the flag is set it stays on for all later poles.
					startFlag = GetStartFlag(listData, index, pole, startFlag);
					if (!startFlag)
					{
						continue;
					}
					int prevTSRawID = GetPrevTSRawID(listData, index, isReverse);
					int prevGNSSRawID = GetPrevGNSSRawID(listData, index, isReverse);
					// If no coordinate is found, this pole is skipped without moving the index or
					// changing the flag.
					SurveyCoordinate surveyCoordinate = XRadialTool.SearchSurveyCoordinateFromRawID(dataCenter, prevTSRawID, prevGNSSRawID);
					if (surveyCoordinate == null)
					{
						continue;
					}
					Distance poleWidth2;
					Distance poleHeight2;
					// Only the first pole written gets the entered values. Later poles keep their
					// stored offsets but move with their recomputed reference.
					GetEditPoleData(pole, flag, poleWidth, poleHeight, out poleWidth2, out poleHeight2);
					OverwriteToDB_XRadialMeasurePole(dataCenter, listData, index, roadPosition, surveyCoordinate.Coordinate, poleWidth2, poleHeight2);
					flag = true;
					if (!isReverse)
					{
						index++;
					}
					else
					{
						index--;
					}
				}
			}
		}

		/// <summary>
		/// Returns false when there is no row at the index.
		/// </summary>
		private static bool IsReverse(List<XSecRoadDispData> listData, int index)
		{
			bool result = false;
			XSecRoadDispData xsecRoadDispData = Util.Find<XSecRoadDispData>(listData, index);
			if (xsecRoadDispData != null)
			{
				return xsecRoadDispData.IsReverse;
			}
			return result;
		}

		/// <summary>
		/// A latch: it turns true when the pole's row index equals the start index and is never
		/// reset here.
		/// </summary>
		private static bool GetStartFlag(List<XSecRoadDispData> listData, int index, XRadialMeasurePole pole, bool startFlag)
		{
			if (!startFlag && SearchListDataIndex(listData, pole) == index)
			{
				startFlag = true;
			}
			return startFlag;
		}

		/// <summary>
		/// Returns the first row whose pole has the same ID, or -1.
		/// </summary>
		protected static int SearchListDataIndex(List<XSecRoadDispData> listData, XRadialMeasurePole pole)
		{
			if (pole != null && listData != null)
			{
				for (int i = 0; i < listData.Count; i++)
				{
					XSecRoadDispData xsecRoadDispData = listData[i];
					if (xsecRoadDispData.XRadialMeasurePole != null && xsecRoadDispData.XRadialMeasurePole.XRadialMeasurePoleID == pole.XRadialMeasurePoleID)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// The previous row in the chain is index-1, or index+1 when the chain is reversed. It
		/// returns 0 when that row is outside the list.
		/// </summary>
		private static int GetPrevTSRawID(List<XSecRoadDispData> listData, int index, bool isReverse)
		{
			int result = 0;
			int num = isReverse ? (index + 1) : (index - 1);
			if (0 <= num && num < listData.Count)
			{
				XSecRoadDispData xsecRoadDispData = listData[num];
				XRadialMeasurePnt xradialMeasurePnt = xsecRoadDispData.XRadialMeasurePnt;
				if (xradialMeasurePnt != null)
				{
					// A pole in the same row overrides the point's ID. A missing raw ID gives 0.
					result = xradialMeasurePnt.TSRawID.GetValueOrDefault();
				}
				XRadialMeasurePole xradialMeasurePole = xsecRoadDispData.XRadialMeasurePole;
				if (xradialMeasurePole != null)
				{
					result = xradialMeasurePole.TSRawID.GetValueOrDefault();
				}
			}
			return result;
		}

		private static int GetPrevGNSSRawID(List<XSecRoadDispData> listData, int index, bool isReverse)
		{
			int result = 0;
			int num = isReverse ? (index + 1) : (index - 1);
			if (0 <= num && num < listData.Count)
			{
				XSecRoadDispData xsecRoadDispData = listData[num];
				XRadialMeasurePnt xradialMeasurePnt = xsecRoadDispData.XRadialMeasurePnt;
				if (xradialMeasurePnt != null)
				{
					result = xradialMeasurePnt.GPSRawID.GetValueOrDefault();
				}
				XRadialMeasurePole xradialMeasurePole = xsecRoadDispData.XRadialMeasurePole;
				if (xradialMeasurePole != null)
				{
					result = xradialMeasurePole.GPSRawID.GetValueOrDefault();
				}
			}
			return result;
		}

		/// <summary>
		/// Distance.DataEmpty for width or height keeps the pole's stored value. When isNext is
		/// true, the stored offsets win over the entered ones.
		/// </summary>
		private static void GetEditPoleData(XRadialMeasurePole pole, bool isNext, Distance poleWidth, Distance poleHeight, out Distance width, out Distance height)
		{
			if (poleWidth == Distance.DataEmpty)
			{
				poleWidth = (Distance)pole.OffsetW;
			}
			if (poleHeight == Distance.DataEmpty)
			{
				poleHeight = (Distance)pole.OffsetH;
			}
			width = ((!isNext) ? poleWidth : (Distance)pole.OffsetW);
			height = ((!isNext) ? poleHeight : (Distance)pole.OffsetH);
		}

		/// <summary>
		/// Recomputes the coordinate and centre-line distance of the pole at the index from
		/// coordRef, then overwrites the pole, its survey coordinate record and its TS raw data, if
		/// any.
		/// </summary>
		private static void OverwriteToDB_XRadialMeasurePole(DataCenter dataCenter, List<XSecRoadDispData> listData, int index, RoadPositionInfo roadPosition, Coordinate coordRef, Distance poleWidth, Distance poleHeight)
		{
			Coordinate coordinate = XSecRoadCalc.CalcPoleCoord(coordRef, roadPosition.TangentLineAngle, poleWidth, poleHeight);
			FromXSectionResult fromXSectionResult;
			XSecRoadCalc.Calc(coordinate, roadPosition.CenterCoord, roadPosition.TangentLineAngle, out fromXSectionResult);
			if (0 <= index && index < listData.Count)
			{
				XRadialMeasurePole pole = listData[index].XRadialMeasurePole;
				pole.OffsetW = (double)poleWidth;
				pole.OffsetH = (double)poleHeight;
				pole.CLLength = (double)fromXSectionResult.FromCenterLine;
				pole.Height = (double)coordinate.Z;
				// A pole measured by GNSS has no TS raw data to carry over.
				DbTSRawData dbTSRawData = pole.TSRawID.HasValue ? DbTSRawData.SearchDB(dataCenter.DBConnection, pole.TSRawID.Value) : null;
				TSRawData data = pole.TSRawID.HasValue ? RawDataControl.ConvertToDc(dataCenter, dbTSRawData) : null;
				SurveyCoordinate record = XRadialTool.SearchSurveyCoordinateFromRawID(dataCenter, pole.TSRawID, pole.GPSRawID);
				// The existing coordinate record is reused with the new position, so the point
				// name is kept.
				record.Coordinate = coordinate;
				XRadialMeasureControl.OverwriteToDB_XRadialMeasurePole(dataCenter, pole, record, data);
			}
		}

		/// <summary>
		/// Returns false when the pole is not found, when the user declines, or when the next row
		/// in the chain also holds a pole. That next pole is measured from this one, so only the
		/// last pole of a chain can be deleted.
		/// </summary>
		public static async Task<bool> DeletePoleData(DataCenter dataCenter, List<XSecRoadDispData> listData, int poleID)
		{
			if (dataCenter != null && listData != null && poleID > 0)
			{
				int index = listData.FindIndex((XSecRoadDispData input) => input.XRadialMeasurePole != null && input.XRadialMeasurePole.XRadialMeasurePoleID == poleID);
				XSecRoadDispData pole = Util.Find<XSecRoadDispData>(listData, index);
				if (pole != null)
				{
					// Despite its name, this is the row after the pole in the chain: index+1
					// normally, index-1 when reversed.
					int prevIndex = ((!pole.IsReverse) ? (index + 1) : (index - 1));
					XSecRoadDispData prevPole = Util.Find<XSecRoadDispData>(listData, prevIndex);
					if (prevPole != null && prevPole.XRadialMeasurePole != null)
					{
						MesBox.ShowWarning(Resources.SurveyXSectionWidthMessage_NotDeleteRefPoint);
						return false;
					}
					if (await DeleteFromDBXRadialMeasurePole(dataCenter, pole))
					{
						// After a deletion, the parent point's PoleExist flag is cleared if no
						// poles remain.
						UpdateToDBXRadialMeasurePnt(dataCenter, listData, pole.XRadialMeasurePole.XRadialMeasurePntID);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes only after the user confirms the prompt naming the pole's point.
		/// </summary>
		private static async Task<bool> DeleteFromDBXRadialMeasurePole(DataCenter dataCenter, XSecRoadDispData xSecRoadDispData)
		{
			if (!(await MesBox.ShowQuestionAsync(string.Format(Resources.CommonMessage_DeleteData, xSecRoadDispData.SurveyCoordinate.PointName))))
			{
				return false;
			}
			XRadialMeasureControl.DeleteFromDBXRadialMeasurePole(dataCenter, xSecRoadDispData.XRadialMeasurePole.XRadialMeasurePoleID);
			return true;
		}

		/// <summary>
		/// Returns true only when the database holds no poles for the point and the point's row is
		/// found. That row's PoleExist is then cleared and saved.
		/// </summary>
		internal static bool UpdateToDBXRadialMeasurePnt(DataCenter dataCenter, List<XSecRoadDispData> listData, int xRadialMeasurePntID)
		{
			List<XRadialMeasurePole> xradialMeasurePoleListFromDB = XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, xRadialMeasurePntID);
			if (xradialMeasurePoleListFromDB == null || xradialMeasurePoleListFromDB.Count == 0)
			{
				XSecRoadDispData xsecRoadDispData = listData.Find((XSecRoadDispData input) => input.XRadialMeasurePnt != null && input.XRadialMeasurePnt.XRadialMeasurePntID == xRadialMeasurePntID);
				if (xsecRoadDispData != null)
				{
					xsecRoadDispData.XRadialMeasurePnt.PoleExist = false;
					XRadialMeasureControl.UpdateToDBXRadialMeasurePnt(dataCenter, xsecRoadDispData.XRadialMeasurePnt);
					return true;
				}
			}
			return false;
		}
	}
}
