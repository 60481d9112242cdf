/*
 * Coordinates the batter-rail workflow. It owns one RoadPlanXSectionData, one BatterRailData and
 * one BatterRailSelectData, and passes these same instances to every list, map, selection and
 * measurement view it creates, so a change made in one view is seen by the others. SetupXSection
 * or SetupUserXSection records which kind of cross section the workflow uses, and Clear resets
 * both data objects. The measurement and stakeout-point views also receive XSection as it stands
 * when they are created, so a later change to XSection doesn't reach views already built.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class BatterRailLogic
    {
        #region Construction
        public BatterRailLogic(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
            // The cross-section data is built from the same DataCenter the views receive, and
            // SetupXSection fills its list.
            this.RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
            this.BatterRailData = new BatterRailData();
            this.BatterRailSelectData = new BatterRailSelectData();
        }
        #endregion

        #region Private Property
        private DataCenter DataCenter { get; set; }

        internal RoadPlanXSectionData RoadPlanXSectionData { get; set; }
        #endregion

        #region Public Property
        public XSection XSection { get; set; }

        public BatterRailData BatterRailData { get; set; }

        public BatterRailSelectData BatterRailSelectData { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// The list and map selection views share RoadPlanXSectionData, so a section picked in one
        /// is visible to the other.
        /// </summary>
        public CommonXSectionSelectListView GetBatterRailXSectionSelectListView()
        {
            return new CommonXSectionSelectListView(this.DataCenter, this.RoadPlanXSectionData);
        }

        public CommonXSectionSelectMapView GetBatterRailXSectionSelectMapView()
        {
            return new CommonXSectionSelectMapView(this.DataCenter, this.RoadPlanXSectionData);
        }

        public BatterRailSelectElementView GetBatterRailSelectElementView()
        {
            return new BatterRailSelectElementView(this.DataCenter, this.RoadPlanXSectionData, this.BatterRailData, this.BatterRailSelectData);
        }

        public BatterRailSelectDetailView GetBatterRailSelectDetailView()
        {
            return new BatterRailSelectDetailView(this.DataCenter, this.BatterRailData, this.BatterRailSelectData);
        }

        /// <summary>
        /// This and the GNSS variant take a DataCenter argument rather than the stored one, plus
        /// the instrument control. They pass on the XSection reference held at this moment.
        /// </summary>
        public BatterRailMeasureView GetBatterRailMeasureTSView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
        {
            return new BatterRailMeasureView(dataCenter, tsControl, targetSet, this.XSection, this.BatterRailData, this.BatterRailSelectData);
        }
        public BatterRailMeasureGNSSView GetBatterRailMeasureGNSSView(DataCenter dataCenter, Communications.GNSSControl gnssControl)
        {
            return new BatterRailMeasureGNSSView(dataCenter, gnssControl, this.XSection, this.BatterRailData, this.BatterRailSelectData);
        }

        /// <summary>
        /// The stakeout measurement views receive only BatterRailData, not the selection data or
        /// the cross section.
        /// </summary>
        public BatterRailStakeoutMeasureTSView GetBatterRailStakeoutMeasureTSView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
        {
            return new BatterRailStakeoutMeasureTSView(dataCenter, tsControl, targetSet, this.BatterRailData);
        }

        public BatterRailStakeoutMeasureGNSSView GetBatterRailStakeoutMeasureGNSSView(DataCenter dataCenter, Communications.GNSSControl gnssControl)
        {
            return new BatterRailStakeoutMeasureGNSSView(dataCenter, gnssControl, this.BatterRailData);
        }

        public BatterRailSelectStakeoutPtView GetBatterRailSelectStakeoutPtView()
        {
            return new BatterRailSelectStakeoutPtView(this.DataCenter, this.RoadPlanXSectionData, this.XSection, this.BatterRailData, this.BatterRailSelectData);
        }

        public void Clear()
        {
            // The null-conditional calls skip a property that was assigned null. The references
            // themselves are not replaced, so views already created keep pointing at the cleared
            // objects.
            this.BatterRailData?.Clear();
            this.BatterRailSelectData?.Clear();
        }
        #endregion

        #region Root XSection
        public void SetupXSection()
        {
            // Only the flag is reset; UserXSection and its measured coordinate keep their previous
            // values.
            this.BatterRailData.IsUserXSection = false;
            // Loads the full cross-section list that the selection views offer.
            this.RoadPlanXSectionData.SetXSectionListAll();
            this.BatterRailData.BatterRailType = BatterRailData.BatterRailDefMethod.ControlXSection;
        }

        public void SetupUserXSection(XSection userXSection, TSRawData tsRawData)
        {
            // A null user section leaves all batter-rail data unchanged, including the method
            // type.
            if (userXSection != null)
            {
                this.BatterRailData.IsUserXSection = true;
                this.BatterRailData.UserXSection = userXSection;
                this.BatterRailData.BatterRailType = BatterRailData.BatterRailDefMethod.UserXSection;

                // A coordinate is derived from the current station only when raw data exists and
                // has a measured slope distance. Otherwise all three components are set to
                // Distance.DataEmpty, so no coordinate from an earlier run remains.
                if (tsRawData != null && tsRawData.SlopeDistance != Distance.DataEmpty)
                {
                    this.BatterRailData.UserXSectionMeasureCoordinate = this.DataCenter.CurrentStation.GetTargetCoordinate(tsRawData);
                }
                else
                {
                    this.BatterRailData.UserXSectionMeasureCoordinate = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
                }
            }
        }
        #endregion
    }
}
