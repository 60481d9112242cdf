/*
 * Handles the foresight step of a cross-section width survey. Each observation from the total
 * station becomes a signed horizontal distance and a height difference, both measured from the
 * backsight target. These are shown on the measure page and, when recorded, written to the
 * database; on the first point the backsight, and the benchmark if used, are written too. XSecData
 * and LeftSideNormal carry state between calls: Calc refreshes the left/right orientation from
 * every observation, and DoWork reads it back when saving. After a turning point or center is
 * saved, the point type is reset to Regular and written to the stored settings, so the next
 * foresight starts as a plain point.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 横断測量 前視観測
	/// </summary>
	public class SurveyXSectionWidthMeasureFSView : BaseMeasureTSView
    {
        /// <summary>
        /// The upper-case members are aliases with the same values, so FINISH and StationSetup are
        /// both 1 and compare equal.
        /// </summary>
        public enum OptionMenuItem
        {
            Next = 0, StationSetup = 1, Pole = 2,
            // Names the Android screens use.
            NEXT = Next,
            FINISH = StationSetup,
            POLE = Pole,
        }
        #region コンストラクタ・初期化
        /// <summary>
        /// The orientation starts as Normal_Right until the first observation is computed, and the
        /// title reflects the point type already set in xSecData.
        /// </summary>
        public SurveyXSectionWidthMeasureFSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, 
            XSecWidthData xSecData, bool isFirst)
            : base(dataCenter, tsControl, targetSet)
        {
            XSecData = xSecData;
            IsFirst = isFirst;
            LeftSideNormal = XSecWidthCalc.RightLeft.Normal_Right;
            ViewTitle = Properties.Resources.Menu_Survey_XSection_WL;
            TitleMessage.TextMain = GetTitleMessage(XSecData);
        }

		#region 測定条件
		/// <summary>測定条件</summary>
		private static string GetTitleMessage(XSecWidthData xSecData)
        {
            // Example: TurningPoint with TPNumber 0 shows the turning-point label followed by "1",
            // because stored numbers start at zero; Continue and any unlisted type share the
            // Regular label.
            switch (xSecData.XSectionPointType)
            {
                case XSectionPointType.Center:
                    return BaseMeasure.MeasureMessage(Properties.Resources.SurveyXSectionWidth_PointTypeCenter);
                case XSectionPointType.TurningPoint:
                    return BaseMeasure.MeasureMessage(Properties.Resources.SurveyXSectionWidth_PointTypeTP + (xSecData.TPNumber + 1).ToString());
                case XSectionPointType.Regular:
                case XSectionPointType.Continue:
                default:
                    return BaseMeasure.MeasureMessage(Properties.Resources.SurveyXSectionWidth_PointTypeRegular);
            }
        }
		#endregion

		public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }
        private SurveyXSectionMeasureSettingPrmIO MeasureSettingPrm { get; set; }
        public XSecWidthData XSecData { get; set; }
        public override bool InitialButtonOKEnabled { get { return false; } }
        public bool IsFirst { get; set; }
        /// <summary>
        /// Orientation from the latest CalcDirect result; it is used as the LeftSide value for
        /// every point except the first.
        /// </summary>
        private XSecWidthCalc.RightLeft LeftSideNormal { get; set; }
        #endregion
        #region オプションメニュー
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The next-section, station-change and pole items are appended only when IsFirst
                // is false, in enum order 0, 1, 2.
                if (IsFirst) { return base.OptionMenuDatas; }
                List<SelectItemData> menuDatas = base.OptionMenuDatas;
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_StationNextXSection, OptionMenuItem.Next, ref menuDatas);
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_StationChange, OptionMenuItem.StationSetup, ref menuDatas);
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.SurveyXSectionWidth_PoleManage, OptionMenuItem.Pole, ref menuDatas);
                return menuDatas;
            }
        }
        #endregion

        /// <summary>
        /// 測定設定を読み込む
        /// </summary>
        public override void OnPageCreated()
        {
            try
            {
                base.OnPageCreated();
                // OnMeasureCompleted reads RecordType from these settings, so it relies on this
                // having run first.
                MeasureSettingPrm = new SurveyXSectionMeasureSettingPrmIO();
                MeasureSettingPrm.Read();
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

		/// <summary>
		/// 測定画面 表示アイテム初期化
		/// </summary>
        internal override void OnInitViewItems()
        {
            base.OnInitViewItems();

            // Column 0 shows the signed horizontal distance and column 1 the relative height, both
            // formatted as distances; Calc later writes into these two slots of the last display
            // page.
            var dspData = new MeasureDataTool(AnglePrmIO, CoordRes);
            dspData.SetDefaultTitleString();
            dspData.ListTitleF1[0] = Properties.Resources.Items_HD;
            dspData.ListTitleF1[1] = Properties.Resources.CommonRoad_RelativeHeight;

			dspData.ListViewType[0] = MeasureDataTool.MeasureViewType.Distance;
            dspData.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
            dspData.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;

            dspData.PageTitle = Properties.Resources.MainMenu_Survey_XSection;
            ListDspData.Add(dspData);
		}

        /// <summary>
        /// 観測データをTS機器より受信
        /// </summary>
        /// <param name="tsRawData">Control で受信した観測データ</param>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureDataReceived(tsRawData);
                // Live observations only update the display and the orientation; nothing is saved
                // here.
                Calc(tsRawData);
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        /// <summary>
        /// A null observation leaves the display and state untouched. Properties cannot be passed
        /// by ref, so XSecData and LeftSideNormal go through locals and are written back
        /// afterwards.
        /// </summary>
        private void Calc(TSRawData tsRawData)
        {
            if (tsRawData != null)
            {
                var data = XSecData;
                var leftSideNormal = LeftSideNormal;
                Distance hd, vd;
                CalcMain(ref data, tsRawData, IsFirst, ref leftSideNormal, out hd, out vd);
                XSecData = data;
                LeftSideNormal = leftSideNormal;
                int index = ListDspData.Count - 1;
                ListDspData[index].ListMsrF1Data[0] = AppResources.ToString(hd);
                ListDspData[index].ListMsrF1Data[1] = AppResources.ToString(vd);
            }
        }

        /// <summary>
        /// Both targets are turned into coordinates from the same station. On the backsight, an
        /// Outside instrument position replaces the target height with the instrument height, and a
        /// set stake length is added on top. Example: direction -1 with a 3.2 horizontal distance
        /// gives hd = -3.2, while vd keeps its own sign whatever the side.
        /// </summary>
        private static void CalcMain(ref XSecWidthData xSecData, TSRawData tsRawData, bool isFirst, ref XSecWidthCalc.RightLeft leftSideNormal, out Distance hd, out Distance vd)
        {
            var tsRawDataBS = new TSRawData(xSecData.TSRawDataBS);
            if (xSecData.InstrumentPosition == InstrumentPosition.Outside) { tsRawDataBS.TargetHeight = xSecData.HeightInstrument; }
            if (xSecData.HeightStakeBS != Distance.DataEmpty) { tsRawDataBS.TargetHeight += xSecData.HeightStakeBS; }
            var coordBS = xSecData.Station.GetTargetCoordinate(tsRawDataBS);

            var tsRawDataFS = new TSRawData(tsRawData); 
            if (xSecData.HeightStake != Distance.DataEmpty) { tsRawDataFS.TargetHeight += xSecData.HeightStake; }
            var coordFS = xSecData.Station.GetTargetCoordinate(tsRawDataFS);

            // TSRawDataFirst must hold the first observation before CalcDirect runs, because it is
            // passed in as the reference reading.
            if (isFirst)
            { xSecData.TSRawDataFirst.Copy(tsRawData); }

            var direction = CalcDirect(xSecData, tsRawData, isFirst, ref leftSideNormal);
            hd = direction * coordBS.CalcHorizontalDistance(coordFS);
            vd = coordBS.CalcVerticalDistance(coordFS);
        }

        private static int CalcDirect(XSecWidthData xSecData, TSRawData tsRawData, bool isFirst, ref XSecWidthCalc.RightLeft leftSideNormal)
        {
            // instPos is 0 for Outside and 1 for any other position; a result of 1 maps to
            // Normal_Right and any other value to Normal_Left.
            int instPos = xSecData.InstrumentPosition == InstrumentPosition.Outside ? 0 : 1;
            bool isFirstSideLeft = xSecData.LeftSideFirst == XSecWidthCalc.RightLeft.First_Left;
            var d = XSecWidthCalc.CalcDirect(xSecData.TSRawDataBS, xSecData.TSRawDataFirst, tsRawData, instPos, isFirstSideLeft, isFirst);
            if (d == 1) { leftSideNormal = XSecWidthCalc.RightLeft.Normal_Right; }
            else { leftSideNormal = XSecWidthCalc.RightLeft.Normal_Left; }
            return d;
        }

        /// <summary>
        /// 測定完了
        /// </summary>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureCompleted(tsRawData);
                // Calc runs first so that XSecData and the orientation match this observation
                // before it is recorded automatically.
                Calc(tsRawData);

                if (MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
                {
                    OnMeasureAndRecord(true);
                }
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        public override void OnAngleChanged()
        {
        }
        /// <summary>
        /// Order matters here. The point is saved first, and only then are the raw data and display
        /// cleared. The title is rebuilt after XSecData is reassigned, because DoWorkMain may have
        /// reset the point type to Regular.
        /// </summary>
        public void DoWork()
        {
            var data = XSecData;
            DoWorkMain(ref data, TSRawDataMeasured, IsFirst, LeftSideNormal);
            MesBox.ShowRecordMessage();

            this.TSRawData.Empty();
            ClearMsrData(true);
            XSecData = data;            
            TitleMessage.TextMain = GetTitleMessage(XSecData);

            // The stored settings are read before being written, so fields other than the measure
            // way keep their saved values.
            BaseSurveyXSectionWidthPointTypePrmIO iO = new BaseSurveyXSectionWidthPointTypePrmIO();
            iO.Read();
            iO.XSectionMeasureWay = data.XSectionMeasureWay;
            iO.Write();

            PreMeasureSetup();
        }

        /// <summary>
        /// On the first point, the benchmark is recorded only when heights refer to a benchmark,
        /// followed by the backsight and then the foresight using LeftSideFirst. Later points use
        /// the computed orientation and are also appended to ListTSRawData.
        /// </summary>
        private static void DoWorkMain(ref XSecWidthData xSecData, TSRawData tsRawData, bool isFirst, XSecWidthCalc.RightLeft leftSideNormal)
        {
            if (isFirst)
            {
                if (xSecData.XSectionHeightRefPoint == XSectionHeightRefPoint.Benchmark) { Record_BM(ref xSecData); }
                Record_BS(ref xSecData);
                Record_FS(ref xSecData, tsRawData, true, leftSideNormal);
            }
            else
            {
                Record_FS(ref xSecData, tsRawData, false, leftSideNormal);
                var raw = new TSRawData(tsRawData);
                xSecData.ListTSRawData.Add(raw);
            }
            // The stake height and TP number are cleared so the next point does not inherit them.
            xSecData.HeightStake = Distance.DataEmpty;
            xSecData.TPNumber = -1;

            // Turning point and center are one-shot types: both the data and the stored settings
            // revert to Regular.
            if (xSecData.XSectionPointType == XSectionPointType.TurningPoint
                || xSecData.XSectionPointType == XSectionPointType.Center)
            {
                xSecData.XSectionPointType = XSectionPointType.Regular;
                BaseSurveyXSectionWidthPointTypePrmIO iO = new BaseSurveyXSectionWidthPointTypePrmIO();
                iO.Read();
                iO.XSectionPointType = XSectionPointType.Regular;
                iO.Write();
            }
        }

        /// <summary>
        /// The center height is the reference Z plus dH from benchmark to backsight, minus the
        /// instrument height when Outside and minus the backsight stake when set. Example: 10.000 +
        /// 1.500 - 1.200 - 0.300 gives 10.000.
        /// </summary>
        private static void Record_BM(ref XSecWidthData xSecData)
        {
            xSecData.AddToDBLocalStation();
            xSecData.TSRawDataBM.CoordID = xSecData.CoordHeightRefPoint.CoordID;
            xSecData.AddToDB(xSecData.XMeasurePntBM, xSecData.TSRawDataBM);
            if (xSecData.XSectionBSPoint == XSectionBSPoint.Center
                && xSecData.XSectionHeightRefPoint == XSectionHeightRefPoint.Benchmark)
            {
                var dH = XSecWidthCalc.CalcBMtoBS_dH(xSecData.TSRawDataBM, xSecData.TSRawDataBS);
                xSecData.XMeasurePnts.HeightCenter = (double)(xSecData.CoordHeightRefPoint.Coordinate.Z + dH);
                if (xSecData.InstrumentPosition == InstrumentPosition.Outside)
                { xSecData.XMeasurePnts.HeightCenter -= xSecData.HeightInstrument; }

                if ((Distance)xSecData.XMeasurePntBS.StakeLen != Distance.DataEmpty)
                { xSecData.XMeasurePnts.HeightCenter -= xSecData.XMeasurePntBS.StakeLen; }

                xSecData.UpdateToDB_Pnts();
            }
            // After saving, the in-memory center height and reference point are reset, the latter
            // to the origin, so they do not carry into later points.
            xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
            xSecData.CoordHeightRefPoint = new SurveyCoordinate(0, 0, 0);
        }

        private static void Record_BS(ref XSecWidthData xSecData)
        {
            xSecData.AddToDBLocalStation();
            xSecData.AddToDB(xSecData.XMeasurePntBS, xSecData.TSRawDataBS);
            xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
        }

        /// <summary>
        /// mode is true only for the first point, which takes its side from LeftSideFirst. Sharing
        /// the backsight's ParentID links the foresight to the same parent record.
        /// </summary>
        private static void Record_FS(ref XSecWidthData xSecData, TSRawData tsRawData, bool mode, XSecWidthCalc.RightLeft leftSideNormal)
        {
            xSecData.XMeasurePnt.ParentID = xSecData.XMeasurePntBS.ParentID;
            xSecData.XMeasurePnt.BackSight = false;
            xSecData.SetMsrState();
            xSecData.XMeasurePnt.StakeLen = xSecData.HeightStake;

            bool isCenter = false;
            // A center is stored as a turning point whose number is XSecWidthCalc.Center. Continue
            // differs from Regular only by setting NoSortFlag; any unlisted type leaves these
            // three fields as they were.
            switch (xSecData.XSectionPointType)
            {
                case XSectionPointType.Regular:
                    xSecData.XMeasurePnt.PointType = (int)XsecPointType.XY;
                    xSecData.XMeasurePnt.NoSortFlag = false;
                    xSecData.XMeasurePnt.TPNumber = -1;
                    break;
                case XSectionPointType.Continue:
                    xSecData.XMeasurePnt.PointType = (int)XsecPointType.XY;
                    xSecData.XMeasurePnt.NoSortFlag = true;
                    xSecData.XMeasurePnt.TPNumber = -1;
                    break;
                case XSectionPointType.TurningPoint:
                    xSecData.XMeasurePnt.PointType = (int)XsecPointType.TP;
                    xSecData.XMeasurePnt.NoSortFlag = false;
                    xSecData.XMeasurePnt.TPNumber = xSecData.TPNumber;
                    break;
                case XSectionPointType.Center:
                    xSecData.XMeasurePnt.PointType = (int)XsecPointType.TP;
                    xSecData.XMeasurePnt.NoSortFlag = false;
                    xSecData.XMeasurePnt.TPNumber = XSecWidthCalc.Center;
                    isCenter = true;
                    break;
            }

            if (mode) { xSecData.XMeasurePnt.LeftSide = (int)xSecData.LeftSideFirst; }
            else { xSecData.XMeasurePnt.LeftSide = (int)leftSideNormal; }
            xSecData.AddToDB(xSecData.XMeasurePnt, tsRawData);

            // Once a center is saved, the section's center height and width are recomputed from
            // the stored points.
            if (isCenter)
            {
                var editor = new XSecWidthEditParts(xSecData.DataCenter);
                editor.UpdateToDB_HeightCenter(xSecData.XMeasurePnts, false);
                UpdateToDB_Width(ref xSecData);
            }
        }

        /// <summary>
        /// The width is stored as the negated length, so a length of 4.5 gives Width -4.5.
        /// HeightRef is set only when heights refer to the center, as the center height minus the
        /// height difference; the Width reference leaves it unchanged.
        /// </summary>
        private static void UpdateToDB_Width(ref XSecWidthData xSecData)
        {
            var calc = new XSecWidthCalc(xSecData.DataCenter);
            var width = calc.CalcXSecDiff(xSecData.XMeasurePnts);
            switch (xSecData.XSectionHeightRefPoint)
            {
                case XSectionHeightRefPoint.Center:
                    xSecData.XMeasurePnts.HeightRef = calc.GetHeightCenter(xSecData.XMeasurePnts) - width.Height;
                    break;
                case XSectionHeightRefPoint.Width:
                    break;
            }
            xSecData.XMeasurePnts.Width = width.Length * -1;
            xSecData.XMeasureControl.UpdateToDB(xSecData.XMeasurePnts);
        }

    }
}
