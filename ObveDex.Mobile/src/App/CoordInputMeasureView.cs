/*
 * A 3D total-station measurement view that, once a measurement holds a slope distance, turns it
 * into one input coordinate through the station inherited from BaseMeasureTSView.
 */
namespace ObveDex.Mobile.App
{
    public class CoordInputMeasureView : BaseMeasureTSView
    {
        public CoordInputMeasureView(DataCenter dataCenter, 
            Communications.TSControl tsControl, TargetSetData targetSet) 
            : base(dataCenter, tsControl, targetSet) 
        {}


        /// <summary>
        /// 次元
        /// </summary>
        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }


        /// <summary>
        /// 入力座標
        /// </summary>
        public SurveyCoordinate InputCoord { get; private set; }


        public bool DoWork()
        {
            // Only a measurement with a slope distance yields a coordinate. Otherwise InputCoord
            // is reset to null, so a value from an earlier call never outlives a failed one;
            // callers should check the returned flag before reading InputCoord.
            if (this.TSRawDataMeasured.SlopeDistance.HasValue == true)
            {
                this.InputCoord = new SurveyCoordinate()
                {
                    Coordinate = this.Station.GetTargetCoordinate(this.TSRawDataMeasured),

                    CoordID = -1,
                    PointName = "<観測点>"
                };

                return true;
            }
            else
            {
                this.InputCoord = null;
                return false;
            }
        }
    };
}
