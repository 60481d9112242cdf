/*
 * Groups selection values under one object that BaseApplication creates in its constructor and
 * exposes as SelectData. It holds a survey coordinate list, with SurveyCoordinate taken from it
 * through Util.Find with 0, plus TS and GNSS raw data and further coordinate, distance,
 * cross-section and Intent values.
 */
using System.Collections.Generic;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
    /// 
    /// </summary>
    public class SelectData
    {
        /// <summary>
        /// 
        /// </summary>
        public SelectData()
        {
            // The list and both raw data objects start non-null; the remaining properties start
            // unset.
            SurveyCoordinates = new List<SurveyCoordinate>();
            TSRawData = new TSRawData();
            GNSSRawData = new GNSSRawData();
        }

        /// <summary>
        /// 
        /// </summary>
        public List<SurveyCoordinate> SurveyCoordinates { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public SurveyCoordinate SurveyCoordinate { get { return Util.Find<SurveyCoordinate>(SurveyCoordinates, 0); } }

        /// <summary>
        /// 
        /// </summary>
        public TSRawData TSRawData { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public GNSSRawData GNSSRawData { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public RTKBaseCoordinate RTKBaseCoordinate { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public Distance CumulativeDist { get; set; }

        public SurveyCoordinate CoordInst { get; set; }

        public Distance RadiusInst { get; set; }

        public XSection XSection { get; set; }

        public Intent Intent { get; set; }
    }
}
