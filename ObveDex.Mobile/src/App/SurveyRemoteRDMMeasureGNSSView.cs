/*
 * GNSS counterpart of the total-station RDM measure screen, working on a shared RemoteData. The
 * constructor titles the view by RemoteWay, shows the next free point name and sets the start
 * coordinate. Each received fix is converted to a target coordinate and passed to
 * SurveyRemoteRDMMeasureView's static helpers, which compute and display the live result.
 * Measurement completion stores the latest coordinate as the end point, and OK copies the measured
 * raw data into RemoteData and commits it through CalcResults.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    public class SurveyRemoteRDMMeasureGNSSView : BaseMeasureGNSSView
    {
        private RemoteData Data
        { get; set; }

        private Coordinate CoordMsr
        { get; set; }

        public SurveyRemoteRDMMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, RemoteData data)
            : base(dataCenter, gnssControl)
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
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();

                // Reuses the total-station page layout, so both views show the same two result
                // pages.
                ListDspData = SurveyRemoteRDMMeasureView.GetViewItems(this);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureDataReceived(gnssRawData);
                CalcCreateView(gnssRawData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void CalcCreateView(GNSSRawData gnssRawData)
        {
            CoordMsr = Data.DataCenter.GetTargetCoordinate(gnssRawData, false);
            SurveyCoordinate dataCoord = new SurveyCoordinate(CoordMsr);

            // UpdateViewItems takes RemoteData by ref and also stores the live result in its
            // RdmResult.
            RemoteData remote = Data;
            ListDspData = SurveyRemoteRDMMeasureView.UpdateViewItems(this, dataCoord, ref remote);
            Data = remote;
        }

        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                if (Data != null)
                {
                    // CoordMsr holds the coordinate of the last fix received.
                    Data.EndCoordinate.Coordinate = CoordMsr;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                // CalcResults converts this copy of the measured GNSS data, names it and appends
                // it, or rolls back on failure, before the measurement display is cleared.
                Data.RawData = RawDataTool.GetNewInstance(GNSSRawDataMeasured);
                //新規修正点の座標計算
                Data.CalcResults();
                ClearMsrData(true);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region public method

        public void UpdatePointName()
        {
            string pointName = Data.GetPointName();
            PointName.SetData(pointName, pointName);
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);
        }
        #endregion

    }
}
