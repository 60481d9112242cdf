/*
 * Two measurement views store a total-station reading taken during station setup for a
 * cross-section width survey: one keeps it as the bench mark reading and the other as the
 * backsight reading. The backsight view also copies the stake height, updates the point heights in
 * continuous mode, and resets a turning-point or center point type to Regular, both in the data
 * and in the stored settings.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	public class SurveyXSectionWidthMeasureBMView : BaseSurveyXSectionWidthMeasureView
	{
		public SurveyXSectionWidthMeasureBMView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, XSecWidthData xSecData)
			: base(dataCenter, tsControl, targetSet, xSecData)
		{
			ViewTitle = Resources.MainMenu_StationSetup;
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(Resources.SurveyXSectionWidth_PointTypeBenchMark);
		}

        public override void DoWork()
        {
            // CoordID is saved before Copy and put back after it, so only the other fields take
            // the new reading's values.
            int originalCoordId = this.XSecData.TSRawDataBM.CoordID;
            this.XSecData.TSRawDataBM.Copy(this.TSRawData);
            this.XSecData.TSRawDataBM.CoordID = originalCoordId;
        }
	}

	public class SurveyXSectionWidthMeasureBSView : BaseSurveyXSectionWidthMeasureView
	{
		public SurveyXSectionWidthMeasureBSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, XSecWidthData xSecData)
			: base(dataCenter, tsControl, targetSet, xSecData)
		{
			ViewTitle = Resources.MainMenu_StationSetup;
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(Resources.CommonCaption_BS);
		}

        /// <summary>
        /// CoordID 以外のコピーが必要であることに注意すること
        /// </summary>
        public override void DoWork()
        {
            XSecWidthData xsec = this.XSecData;
            // DoWorkMain works on a local reference passed by ref, and that local is then assigned
            // back to the property.
            DoWorkMain(ref xsec, this.TSRawData);
            MesBox.ShowStationSetupMessage();
            this.XSecData = xsec;
        }

        private static void DoWorkMain(ref XSecWidthData xSecData, TSRawData tsRawData)
        {
            // CoordID is kept across Copy here in the same way as for the bench mark.
            int originalCoordId = xSecData.TSRawDataBS.CoordID;
            xSecData.TSRawDataBS.Copy(tsRawData);
            xSecData.TSRawDataBS.CoordID = originalCoordId;

            xSecData.HeightStakeBS = xSecData.HeightStake;
            if (xSecData.Continue)
            {
                // In continuous mode, the target height is computed with the instrument Z replaced
                // by HeightInstrumentZ; an empty result leaves the points unchanged.
                var height = GetTargetCoordinate(tsRawData, xSecData.Station, xSecData.HeightInstrumentZ);
                if (height != Distance.DataEmpty)
                {
                    UpdateToDB_Pnts(ref xSecData, height);
                }
            }

            // The stored setting is reset as well, so the settings view next opens on Regular
            // rather than on a turning point or center.
            if (xSecData.XSectionPointType == XSectionPointType.TurningPoint || xSecData.XSectionPointType == XSectionPointType.Center)
            {
                xSecData.XSectionPointType = XSectionPointType.Regular;

                var prm = new BaseSurveyXSectionWidthPointTypePrmIO();
                prm.Read();
                prm.XSectionPointType = XSectionPointType.Regular;
                prm.Write();
            }
        }
        private static Distance GetTargetCoordinate(TSRawData tsRawData, Station station, Distance instrumentZ)
        {
            // Returns DataEmpty when there is no reading, no slope distance or no station.
            if (tsRawData != null && tsRawData.SlopeDistance != Distance.DataEmpty && station != null)
            {
                // A new Station built from station receives the replacement coordinate, which
                // keeps N and E and uses instrumentZ as Z.
                var clone = new Station(station);
                clone.SetInstrumentCoordinate(new Coordinate(station.InstrumentCoordinate.N, station.InstrumentCoordinate.E, instrumentZ));
                Coordinate coord = clone.GetTargetCoordinate(tsRawData);
                return coord.Z;
            }
            return Distance.DataEmpty;
        }
        /// <summary>
        /// Returns false only for null data; DoWorkMain ignores the result.
        /// </summary>
        private static bool UpdateToDB_Pnts(ref XSecWidthData xSecData, Distance height)
        {
            if (xSecData != null)
            {
                switch (xSecData.XSectionBSPoint)
                {
                    case XSectionBSPoint.Center:
                    default:
                        {
                            // Example: a measured height of 12.50 with a stake height of 1.20
                            // gives HeightCenter 11.30 and HeightInput 12.50. An empty stake
                            // height counts as 0, and every point type other than Width takes this
                            // branch.
                            Distance heightTarget = (xSecData.HeightStake != Distance.DataEmpty ? xSecData.HeightStake : 0.0);
                            xSecData.XMeasurePnts.HeightCenter = height - heightTarget;
                            xSecData.XMeasurePnts.HeightInput = height;
                            xSecData.UpdateToDB_Pnts();
                            break;
                        }
                    case XSectionBSPoint.Width:
                        {
                            // For Width, the center height is cleared and the height type is set
                            // to WidthWidth, so only the input height carries the measurement.
                            xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
                            xSecData.XMeasurePnts.HeightType = XSecWidthCalc.WidthWidth;
                            xSecData.XMeasurePnts.HeightInput = height;
                            xSecData.UpdateToDB_Pnts();
                            break;
                        }
                }
                return true;
            }
            return false;
        }
	}
}
