/*
 * Total-station measurement screen for road cross sections, which also holds the static helpers
 * the GNSS screen uses for the page layout, display update, point naming, recording and logging. A
 * reading goes through Calc, then UpdateViewItems, then CalcCreateViewMain, and the OK button
 * records the FromXSectionResult left by the last Calc. Recording finds or creates the point group
 * for the cross section's cumulative distance, adds the point, then writes logs. The static
 * m_CumulativeDistBackup is shared by both screens, so the cross-section log header is written
 * only when the cumulative distance changes.
 */
namespace ObveDex.Mobile.App
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ObveDex.Mobile.Communications;
	using ObveDex.Mobile.Common;

	public class SurveyXSectionRoadMeasureView : BaseMeasureTSView
	{
		#region Enumeration
		/// <summary>
		/// The values are Next 0, StationSetup 1 and Pole 2. OffsetSetup and RestartPoint are
		/// aliases of Next and Pole.
		/// </summary>
		public enum OptionMenuItem
		{
			Next,
			StationSetup,
			Pole,
			// Names the Android screens use.
			OffsetSetup = Next,
			RestartPoint = Pole,
		}
		#endregion

		#region Variables
		/// <summary>
		/// 累積距離のバックアップ用
		/// </summary>
		private static Distance m_CumulativeDistBackup = Distance.DataEmpty;
		#endregion

		public SurveyXSectionRoadMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, XSecRoadData xsecRoadData)
			: base(dataCenter, tsControl, targetSet)
		{
			this.ViewTitle = Properties.Resources.CommonTitle_Measure;
			this.Data = xsecRoadData;
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(string.Empty);
			ButtonOK.TextMain = Properties.Resources.CommonCaption_Record;
			this.FromXSectionResult = new FromXSectionResult();
			this.XSection = xsecRoadData.GetXSection();
			this.PointName.Item = GetPointName(xsecRoadData);
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);

		}
		#region property
		private XSecRoadData Data
        {
            get;
            set;
        }

		private FromXSectionResult FromXSectionResult
        { 
            get;
            set; 
        }

		private XSection XSection
        {
            get; 
            set;
        }

		/// <summary>
		/// 測定設定
		/// </summary>
		private SurveyXSectionMeasureSettingPrmIO MeasureSettingPrm { get; set; }
		#endregion
		public override Dimention Dimention
		{
			get
			{
				return Dimention.Dimention_3D;
			}
		}

        /// <summary>
        /// Builds the extra page for both screens, with three distance rows in a fixed order:
        /// difference to the cross section, vertical difference and centre-line width.
        /// CalcCreateViewMain fills the rows by position, so both places must keep this order.
        /// </summary>
        internal static MeasureDataTool GetViewItems(BaseMeasureView instance)
        {
			MeasureDataTool measureDataTool = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
			measureDataTool.SetDefaultTitleString();
			measureDataTool.ListTitleF1[0] = Properties.Resources.CommonRoad_DiffXSection;
			measureDataTool.ListTitleF1[1] = Properties.Resources.CommonRoad_DiffVertical;
			measureDataTool.ListTitleF1[2] = Properties.Resources.CommonRoad_CLWidth;
			measureDataTool.ListViewType[0] = MeasureDataTool.MeasureViewType.Distance;
			measureDataTool.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
			measureDataTool.ListViewType[2] = MeasureDataTool.MeasureViewType.Distance;
			measureDataTool.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
			measureDataTool.PageTitle = Properties.Resources.RoadManagerXSection_Name;
			return measureDataTool;
        }

        /// <summary>
        /// A null prm means the calculation failed. The warning appears only when flag is true, so
        /// live updates stay quiet. The method returns the instance's own list, which callers
        /// assign back to ListDspData.
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItems(BaseMeasureView instance, XSecRoadViewData prm, bool flag, ref XSecRoadData data)
        {
			bool status = prm != null;
			int idx = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
			var listItem = instance.ListDspData.Find(idx);
			if(listItem != null)
            {
				CalcCreateViewMain(prm, status, ref listItem);
				instance.ListDspData[idx] = listItem;
            }

			if(!status && flag)
            {
				MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
            }
            return instance.ListDspData;
        }

		/// <summary>
		/// Rows are filled by position. The first two rows use ToStringAbs and put prm's matching
		/// SubStr into ListInfo. The third row uses ToString and writes no info.
		/// </summary>
		private static void CalcCreateViewMain(XSecRoadViewData prm, bool status, ref MeasureDataTool listItem)
		{
			if (listItem != null)
			{
				if (status)
				{
					int row = 0;
					// A DataEmpty value shows the uncalculated label with empty info. The row
					// counter still moves on, so later values stay on their own rows.
					if (prm.FromXSection != Distance.DataEmpty)
					{
						listItem.SetMsrData(row, AppResources.ToStringAbs(prm.FromXSection));
						listItem.ListInfo[row++] = prm.FromXSectionSubStr;
					}
					else
					{
						listItem.SetMsrData(row, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[row++] = string.Empty;
					}
					if (prm.HeightDiff != Distance.DataEmpty)
					{
						listItem.SetMsrData(row, AppResources.ToStringAbs(prm.HeightDiff));
						listItem.ListInfo[row++] = prm.HeightDiffSubStr;
					}
					else
					{
						listItem.SetMsrData(row, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[row++] = string.Empty;
					}
					if (prm.FromCenterLine != Distance.DataEmpty)
					{
						listItem.SetMsrData(row++, AppResources.ToString(prm.FromCenterLine));
					}
					else
					{
						listItem.SetMsrData(row++, Properties.Resources.BatterRailLabel_Uncalculation);
					}
				}
				else
				{
					listItem.SetMsrData(0, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(1, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(2, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(3, Properties.Resources.BatterRailLabel_Uncalculation);
				}
			}
		}

		public override void OnPageCreated()
		{
			try
			{
				base.OnPageCreated();
				MeasureSettingPrm = new SurveyXSectionMeasureSettingPrmIO();
				MeasureSettingPrm.Read();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		internal override void OnInitViewItems()
		{
			try
			{
				base.OnInitViewItems();
				var dataTool = GetViewItems(this);
				ListDspData.Add(dataTool);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		
		protected override void OnMeasureDataReceived(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureDataReceived(tsRawData);
				this.CalcCreateView(tsRawData, false);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		private void CalcCreateView(TSRawData tsRawData, bool flag)
		{
			XSecRoadData data = this.Data;
			XSecRoadViewData prm = this.Calc(tsRawData);
			ListDspData = UpdateViewItems(this, prm, flag, ref data);
			this.Data = data;
		}

		private XSecRoadViewData Calc(TSRawData tsRawData)
		{
			// Unlike the GNSS screen, this needs a Station, because the target coordinate is
			// computed from it.
			if (tsRawData != null && this.Station != null && this.XSection != null)
			{
				XSecRoadViewData data = new XSecRoadViewData();
				Coordinate coord = this.Station.GetTargetCoordinate(tsRawData);
				data.Calc(this.DataCenter, this.XSection, coord);
				this.FromXSectionResult = data.CalcResult;
				return data;
			}
			return null;
		}
		
		protected override void OnMeasureCompleted(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureCompleted(tsRawData);
				this.CalcCreateView(tsRawData, true);
				if (MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
				{
					this.OnMeasureAndRecord(true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		
		public override void OnManualMeasureCompleted(TSRawData tsRawData)
		{
			try
			{
				base.OnManualMeasureCompleted(tsRawData);
				// A manual completion without a slope distance does not calculate or record, and
				// the display keeps its previous values.
				if (tsRawData.SlopeDistance != Distance.DataEmpty)
				{
					this.CalcCreateView(tsRawData, true);
					if (MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
					{
						this.OnMeasureAndRecord(true);
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Overridden with an empty body, so a change in angle alone does not trigger a new
		/// calculation.
		/// </summary>
		public override void OnAngleChanged()
		{
		}

        /// <summary>
		/// Record button click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);

				//記録
				int coordID = 0;
				// The saved reading is TSRawDataMeasured, while the clearing step that follows
				// empties TSRawData.
				if (!SurveyXSectionRoadMeasureView.RecordXSection(this.DataCenter, this.XSection, this.FromXSectionResult, this.Station, TSRawDataMeasured, PointName.Item, ref coordID))
				{
					return;
				}
				SurveyXSectionRoadMeasureView.RecordXSectionLog(this.DataCenter, this.XSection, coordID );

				MesBox.ShowRecordMessage();

				//clear
				this.TSRawData.Empty();

				PointName.Item = GetPointName(this.Data);
				TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);

				ClearMsrData(true);
				PreMeasureSetup();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}


		/// <summary>
		/// Get-or-create: a new group with this distance and name is added to the database only
		/// when none matches. Points in the same cross section therefore share one
		/// XRadialMeasurePntsID.
		/// </summary>
		private static XRadialMeasurePnts FindXRadialMeasurePnts(DataCenter dataCenter, Distance cumulativeDist, string name)
		{
			XRadialMeasurePnts data = FindXRadialMeasurePnts(dataCenter, cumulativeDist);
			if (data == null)
			{
				data = new XRadialMeasurePnts();
				data.CumulativeDist = cumulativeDist;
				data.Name = name;

				XRadialMeasureControl.AddToDBXRadialMeasurePnts(dataCenter, data);
			}
			return data;
		}

		private static XRadialMeasurePnts FindXRadialMeasurePnts(DataCenter dataCenter, Distance cumulativeDist)
		{
			
			List<XRadialMeasurePnts> list = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);
			if (list != null)
			{
				// A group matches when RoundCalc.Subtract gives exactly zero, and Find returns the
				// first match in list order.
				return list.Find(input => RoundCalc.Subtract(input.CumulativeDist, cumulativeDist) == (Distance)0.0);
			}
			return null;
		}

		/// <summary>
		/// 累積距離のログ出力判定
		/// </summary>
		/// <param name="xsection"></param>
		/// <returns></returns>
		private static bool IsWriteCumulativeDistLog(XSection xsection)
		{
			// The backup starts as DataEmpty, so the first call returns true. For cumulative
			// distances 100, 100, 120 in turn, the results are true, false, true, and each true
			// also updates the backup.
			if (xsection != null)
			{
				if (SurveyXSectionRoadMeasureView.m_CumulativeDistBackup == Distance.DataEmpty)
				{
					SurveyXSectionRoadMeasureView.m_CumulativeDistBackup = xsection.CumulativDist;
					return true;
				}
				else if (RoundCalc.Compare(xsection.CumulativDist, SurveyXSectionRoadMeasureView.m_CumulativeDistBackup) != 0)
				{
					SurveyXSectionRoadMeasureView.m_CumulativeDistBackup = xsection.CumulativDist;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 記録
		/// </summary>
		private static bool LogWriteXSection(DataCenter dc, XSection xsection)
		{
			// If any of these is null, nothing is written and false is returned.
			if (dc != null && dc.LogWriter != null && dc.CurrentStation != null && xsection != null)
			{
				LogRecord log = new LogRecord(dc.LogWriter, dc.CurrentStation);
				log.LogStart(TagNo.SvyXSectionRoad);
				log.LogOutValue(AtrNo.SvXSec_Cumulative, xsection.CumulativDist);
				log.LogOutValue(AtrNo.SvXSec_XSectionName, xsection.Name);
				log.LogOutCoord(xsection.Name, xsection.CenterCoordinate);

				log.LogEnd();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 記録
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="coord"></param>
		/// <returns></returns>
		private static bool LogWriteSurveyCoordinate(DataCenter dc, SurveyCoordinate coord)
		{
			// The same null guards apply as in LogWriteXSection. Only the point name and
			// coordinate are logged, under the point's own tag.
			if (dc != null && dc.LogWriter != null && dc.CurrentStation != null && coord != null)
			{
				LogRecord log = new LogRecord(dc.LogWriter, dc.CurrentStation);
				log.LogStart(TagNo.SvyXSectionRoadCoord);
				log.LogOutCoord(coord.PointName, coord.Coordinate);
				log.LogEnd();
				return true;
			}
			return false;
		}


        #region A-68-771-1050
        /// <summary>
		/// 経済設計対応測点名CSV対応
		/// </summary>
		/// <param name="xSecRoadData"></param>
		/// <returns></returns>
		internal static string GetPointName(XSecRoadData xSecRoadData)
        {
			XSecCoordMeasurePrmIO prm = new XSecCoordMeasurePrmIO();
			prm.Read();
			NamePrmIO io = new NamePrmIO();
			io.Read();

			//日数増分しないと行けないので
			string initPointName = PointNameUtility.IncrementPointName(prm.AddString, io.Increment);

			List<XSecRoadDispData> listSv = null; 
            // listSv is filled as a side effect here. It is non-null whenever the returned name is
            // non-empty, and the loop below searches it.
            string retPointName = GetLastMeasurePointName(xSecRoadData, ref listSv);
			
			if (!string.IsNullOrEmpty(retPointName))
			{
				retPointName = PointNameUtility.IncrementPointName(retPointName, io.Increment);
				if (initPointName == retPointName)
                {
					//追加文字列と測点名が被っていないなら即座に返す
					return initPointName;
				}
                else
                {
					string ret = initPointName;
					int number = io.Increment;
					var prevPoint = string.Empty;
					while (listSv.Any(x => x.SurveyCoordinate.PointName == ret))
					{
						//小数の場合後から追加文字列追加する場合、増分は整数でしか
						//増分しないので、小数の場合は整数に直しただけ増分させる
						number += io.Increment;
						prevPoint = ret;
						ret = PointNameUtility.IncrementPointName(prm.AddString, number);
						
						//同じなら地獄に陥る
						if (prevPoint == ret)
						{
							break;
						}
					}
					return ret;
				}				
			}
			return initPointName;
		}

		/// <summary>
		/// GetLastMeasurePointName
		/// 直近に計測したポイント名を取得
		/// </summary>
		/// <param name="xSecRoadData"></param>
		/// <returns></returns>
		private static string GetLastMeasurePointName(XSecRoadData xSecRoadData, ref List<XSecRoadDispData> listSv)
		{
			// Only entries linked to an XRadialMeasurePnt are considered. The name of the one with
			// the highest ID is returned, or an empty string if there are none.
			if (xSecRoadData != null)
			{
				var list = DataEditXSecionData.GetXSecRoadDispDataAll(xSecRoadData.DataCenter);
				if (list != null)
				{
					listSv = list.FindAll(input => input.XRadialMeasurePnt != null);
					if(listSv != null)
					{
						//DBの並び順が不定なのでID降順に並べて直近に登録したデータを取得する
						listSv.Sort((a, b) => { return b.XRadialMeasurePnt.XRadialMeasurePntID - a.XRadialMeasurePnt.XRadialMeasurePntID; });
						var data = listSv.Find(0);
						if (data != null)
						{
							return data.SurveyCoordinate.PointName;
						}
					}
				}
			}
			return string.Empty;
		}

		private static string GetLastMeasurePointNameIncludeAddString(string addString, List<XSecRoadDispData> listSv)
		{
			if (listSv != null && !string.IsNullOrEmpty(addString))
			{
				var list = listSv.FindAll(input => input.SurveyCoordinate.PointName.IndexOf(addString) == 0);
				if (list.Find(0) != null)
				{
					//DBの並び順が不定なのでID降順に並べて直近に登録したデータを取得する
					list.Sort((a, b) => { return b.XRadialMeasurePnt.XRadialMeasurePntID - a.XRadialMeasurePnt.XRadialMeasurePntID; });
					var data = list.Find(0);
					if (data != null)
					{
						return data.SurveyCoordinate.PointName;
					}
				}
			}
			return string.Empty;
		}
        #endregion

        #region 測定方法
        public override List<SelectItemData> OptionMenuDatas
		{
			get
			{
				var datas = base.OptionMenuDatas;

				SelectItemData.AddMenuItem(Properties.Resources.RoadManagerXSection_Select, OptionMenuItem.Next, ref datas);
				// The station-setup item appears only when IsGNSS is false, and it sits between
				// the Next and Pole items.
				if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
				{
					SelectItemData.AddMenuItem(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.StationSetup, ref datas);
				}
				SelectItemData.AddMenuItem(Properties.Resources.SurveyXSectionWidth_PoleManage, OptionMenuItem.Pole, ref datas);
				return datas;
			}
		}
		#endregion

		/// <summary>
		/// The coordinate is computed again here through dataCenter.GetTargetCoordinate. CLLength
		/// comes from the passed result and Height from the coordinate's Z. If any checked argument
		/// is null, the method returns false and leaves coordID unchanged.
		/// </summary>
		internal static bool RecordXSection(DataCenter dataCenter, XSection xSection, FromXSectionResult xSectionResult, Station station, BaseRawData rawData, string pointName, ref int coordID)
        {
			if (dataCenter != null && xSection != null
				&& station != null && rawData != null)
			{
				Coordinate coord = dataCenter.GetTargetCoordinate(rawData, false);

				var xradialMeasufePnts = FindXRadialMeasurePnts(dataCenter, xSection.CumulativDist, xSection.Name);
				XRadialMeasurePnt xrm = new XRadialMeasurePnt();
				xrm.CLLength = (double)xSectionResult.FromCenterLine;
				xrm.Height = (double)coord.Z;
				xrm.XRadialMeasurePntsID = xradialMeasufePnts.XRadialMeasurePntsID;

				SurveyCoordinate svCood = new SurveyCoordinate(coord);
				svCood.PointName = pointName;

				XRadialMeasureControl.AddToDBXRadialMeasurePnt(dataCenter, station, xrm, svCood, rawData);
				// coordID is read after the add call, so the caller gets the value as it stands
				// once the point is stored.
				coordID = svCood.CoordID;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true once both arguments are non-null, even if the log helpers write nothing
		/// because no log writer or current station is set.
		/// </summary>
		internal static bool RecordXSectionLog(DataCenter dataCenter, XSection xsection, int coordID)
        {
			if (dataCenter != null && xsection != null)
			{
				// This check updates the shared backup even when LogWriteXSection then writes
				// nothing. The header is therefore not tried again for the same distance.
				if (IsWriteCumulativeDistLog(xsection))
				{
					LogWriteXSection(dataCenter, xsection);
				}
				//記録した座標値が引数で渡された距離値と違うかもしれないのでIDから見つけだす
				SurveyCoordinate coord = XSecRoadCalc.FindSurveyCoordinate(dataCenter, coordID);

				LogWriteSurveyCoordinate(dataCenter, coord);
				return true;
			}
			return false;
		}

    }
}
