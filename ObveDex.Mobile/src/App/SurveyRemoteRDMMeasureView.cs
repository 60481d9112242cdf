/*
 * Total-station screen for remote distance measurement, plus static helpers that the GNSS screen
 * shares. GetViewItems adds two result pages, one for distances and one for the angle and slopes.
 * While measuring, each observation is converted to a target coordinate, and UpdateViewItems
 * computes the result from the current start point and fills those pages. Measurement completion
 * records the last coordinate as the end point, and OK hands the raw observation to
 * RemoteData.CalcResults, which appends the point permanently.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    public class SurveyRemoteRDMMeasureView : BaseMeasureTSView
    {
        private RemoteData Data
        { get; set; }

        private Coordinate CoordMsr
        { get; set; }

        public SurveyRemoteRDMMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, RemoteData data)
            : base(dataCenter, tsControl, targetSet)
        {
            Data = data;
            ViewTitle = (data.RemoteWay == RemoteWay.Radiation)
                ? global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM
                : global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM_Continu;
            ButtonOK.TextMain = global::ObveDex.Mobile.App.Properties.Resources.CommonCaption_OK;
            
            CoordMsr = new Coordinate();
            UpdatePointName();
            Data.InitStartCoordinate();
        }

        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }

        #region modified create view functions

        /// <summary>
        /// Appends two pages to the base view's list and returns that same list. Page PageAdd0
        /// shows slope, vertical and horizontal distance, and page PageAdd1 shows horizontal angle,
        /// slope as VP and grade as GP. The fourth slot of each page is blank, with view type None.
        /// </summary>
        internal static List<MeasureDataTool> GetViewItems(BaseMeasureView instance)
        {
            MeasureDataTool childItem = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            childItem.ListTitleF1[0] = global::ObveDex.Mobile.App.Properties.Resources.Items_rSD;
            childItem.ListTitleF1[1] = global::ObveDex.Mobile.App.Properties.Resources.Items_rVD;
            childItem.ListTitleF1[2] = global::ObveDex.Mobile.App.Properties.Resources.Items_rHD;
            childItem.ListTitleF1[3] = string.Empty;
            
            childItem.ListViewType[0] = MeasureDataTool.MeasureViewType.Distance;
            childItem.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
            childItem.ListViewType[2] = MeasureDataTool.MeasureViewType.Distance;
            childItem.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            childItem.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            childItem.PageTitle = global::ObveDex.Mobile.App.Properties.Resources.MsrPageTitle_2PtDistance;
            
            instance.ListDspData.Add(childItem);

            childItem = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            childItem.ListTitleF1[0] = global::ObveDex.Mobile.App.Properties.Resources.Items_rHA;
            childItem.ListTitleF1[1] = global::ObveDex.Mobile.App.Properties.Resources.Items_rVP;
            childItem.ListTitleF1[2] = global::ObveDex.Mobile.App.Properties.Resources.Items_rGD;
            childItem.ListTitleF1[3] = string.Empty;
            
            childItem.ListViewType[0] = MeasureDataTool.MeasureViewType.Angle;
            childItem.ListViewType[1] = MeasureDataTool.MeasureViewType.SlopeVP;
            childItem.ListViewType[2] = MeasureDataTool.MeasureViewType.SlopeGP;
            childItem.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            childItem.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd1;
            childItem.PageTitle = global::ObveDex.Mobile.App.Properties.Resources.MsrPageTitle_2PtAngle;
            
            instance.ListDspData.Add(childItem);

            return instance.ListDspData;
        }

        /// <summary>
        /// Computes a live result without changing ListPoint. The temporary connection runs from
        /// StartCoordinate, or in Continuance mode from the last measured point when one exists, to
        /// the coordinate just observed. The result is stored in data.RdmResult even when the
        /// calculation fails, and the first page is located by its type rather than by a fixed
        /// position.
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItems(BaseMeasureView instance, SurveyCoordinate coord, ref RemoteData data)
        {
            ConnectionData dataCalucate = new ConnectionData();
            dataCalucate.SurveyCoordinateStart = data.StartCoordinate;
            // For example, in Continuance mode with two points the start is ListPoint[1], whatever
            // StartCoordinate holds.
            if (data.RemoteWay == RemoteWay.Continuance)
            {
                if (data.ListPoint.Count != 0)
                {
                    dataCalucate.SurveyCoordinateStart = data.ListPoint[data.ListPoint.Count - 1].SurveyCoordinate;
                }
            }
            dataCalucate.SurveyCoordinateEnd = coord;

            RdmResult rdmResult = new RdmResult();
            BasicCalc2D.Status status = data.CalcRdm(dataCalucate, out rdmResult);

            data.RdmResult = rdmResult;

            int index = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);

            return CalcCreateView(instance, rdmResult, status, index);
        }

        /// <summary>
        /// Fills the PageAdd0 page at index and the page right after it, so PageAdd1 must directly
        /// follow PageAdd0 in the list, as GetViewItems adds them. On failure the pages show zero
        /// distances, a zero angle, and the fixed values given to the slope and grade formatters.
        /// </summary>
        private static List<MeasureDataTool> CalcCreateView(BaseMeasureView instance, RdmResult rdmResult, BasicCalc2D.Status status, int index)
        {
            if (status == BasicCalc2D.Status.SUCCESS)
            {
                instance.ListDspData[index].SetMsrData(0, rdmResult.rSd);
                instance.ListDspData[index].SetMsrData(1, rdmResult.rVd);
                instance.ListDspData[index].SetMsrData(2, rdmResult.rHd);
                index++;
                instance.ListDspData[index].SetMsrData(0, rdmResult.rHa);
                instance.ListDspData[index].SetMsrData(1, AppResources.ToString_rVp(rdmResult.rVp));
                instance.ListDspData[index].SetMsrData(2, AppResources.ToString_rGd(rdmResult.rGd, true));
            }
            else
            {
                Distance dist = 0;
                instance.ListDspData[index].SetMsrData(0, dist);
                instance.ListDspData[index].SetMsrData(1, dist);
                instance.ListDspData[index].SetMsrData(2, dist);
                index++;
                instance.ListDspData[index].SetMsrData(0, (Angle)0d);
                instance.ListDspData[index].SetMsrData(1, AppResources.ToString_rVp(101d));
                instance.ListDspData[index].SetMsrData(2, AppResources.ToString_rGd((Distance)1001d));
            }

            return instance.ListDspData;
        }
        #endregion

        #region protected method

        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                ListDspData = GetViewItems(this);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// A null observation still reaches the base handler but skips the live calculation.
        /// </summary>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureDataReceived(tsRawData);

                if (tsRawData != null)
                {
                    CalcCreateView(tsRawData);
                }
            }
            catch (Exception ex)
            {
               MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Keeps the converted coordinate in CoordMsr for OnMeasureCompleted and refreshes the
        /// pages; the ref argument is written back to Data.
        /// </summary>
        private void CalcCreateView(TSRawData tsRawData)
        {
            CoordMsr = Data.DataCenter.GetTargetCoordinate(tsRawData, false);
            SurveyCoordinate dataCoord = new SurveyCoordinate(CoordMsr);

            RemoteData remote = Data;
            ListDspData = UpdateViewItems(this, dataCoord, ref remote);
            Data = remote;
        }

        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                if (Data != null)
                {
                    // Only the coordinate is set; the end point's name is left as it was.
                    Data.EndCoordinate.Coordinate = CoordMsr;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Stores a copy of the measured observation as RemoteData.RawData for CalcResults, which
        /// names and appends the point or rolls back on failure, then clears the measurement
        /// display.
        /// </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                Data.RawData = RawDataTool.GetNewInstance(TSRawDataMeasured);
                Data.CalcResults();
                ClearMsrData(true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region public method

        /// <summary>
        /// Shows the next free numeric name from RemoteData.GetPointName in the point name field
        /// and in the title prompt.
        /// </summary>
        public void UpdatePointName()
        {
            string pointName = Data.GetPointName();
            PointName.SetData(pointName, pointName);
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);
        }
        #endregion
    }
}
