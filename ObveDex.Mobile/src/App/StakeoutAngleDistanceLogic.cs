/*
 * Holds the inputs of an angle-and-distance stakeout: horizontal angle, offset length, vertical
 * difference and default point name, on top of the shared reference position data. Length and
 * VerticalDiff start from the values StakeoutAngleDistancePrmIO last saved, while HA always starts
 * empty.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class StakeoutAngleDistanceLogic : BaseReferncePositionData
    {
        public StakeoutAngleDistanceLogic( DataCenter dataCenter )
        {
            DataCenter = dataCenter;
            CoordPT = new SurveyCoordinate();
            RawDataPT = new BaseRawData();

            var io = new StakeoutAngleDistancePrmIO();
            io.Read();
            HA = Angle.DataEmpty;
            Length = io.Length;
            VerticalDiff = io.VerticalDiff;

            DefaultPointName = string.Empty;
        }
                
        public Angle     HA           { get; set; }
        public Distance  Length       { get; set; }
        public Distance  VerticalDiff { get; set; }
        public string    DefaultPointName { get; set; }
        
        /// <summary>
        /// Clear empties HA, Length and the point data but keeps VerticalDiff and DefaultPointName.
        /// </summary>
        public override void Clear()
        {
            HA = Angle.DataEmpty;
            Length = Distance.DataEmpty;
            CoordPT.Empty();
            RawDataPT = RawDataTool.Empty( RawDataPT);
        }
    }

}
