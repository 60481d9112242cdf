/*
 * Lets the user enter a position by hand in place of a GNSS fix. The position is either latitude
 * and longitude, or plane X/Y converted to latitude and longitude through the job's coordinate
 * system, plus a height. DoWork puts the coordinate into GNSSRawData with fixed quality values and
 * stores the typed latitude, longitude and height under a registry key through
 * ManualMeasureGNSSPrmIO. SetupData prefills the fields from given GNSS data or from those stored
 * values. OnSelectedChanged switches which input pair is shown.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace ObveDex.Mobile.App
{
    public class ManualMeasureGNSSView : BaseView
    {
        public ManualMeasureGNSSView(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.ViewTitle_ManualMeasure;

            ViewEnable = new ViewBool();
            ViewEnable.TextMain = Properties.Resources.CoordInput;
            // The handler checks every field for null, so it can run before the later fields in
            // this method exist.
            ViewEnable.SelectedChanged += OnSelectedChanged;
            // Starts in latitude/longitude mode, which is why X and Y are created hidden below.
            ViewEnable.Item = false;
            ViewList.Add(ViewEnable);

            ViewLatitude = new ViewAngle();
            ViewLatitude.IsLatLon = true;
            ViewLatitude.TextMain = Properties.Resources.Items_Lat;
            ViewList.Add(ViewLatitude);

            ViewLongitude = new ViewAngle();
            ViewLongitude.IsLatLon = true;
            ViewLongitude.TextMain = Properties.Resources.Items_Lon;
            ViewList.Add(ViewLongitude);

            ViewX = new ViewDistance();
            ViewX.TextMain = Properties.Resources.CommonCoordinate_X;
            ViewX.Item = 0.000;
            ViewX.Visible = false;
            // X, Y and the height get stack paths. DoWork calls WriteStack on these three only
            // after a successful X/Y conversion.
            ViewX.StackPath = StackTool.GetStackPath(null, "Debug\\GNSSLocalX");
            ViewList.Add(ViewX);

            ViewY = new ViewDistance();
            ViewY.TextMain = Properties.Resources.CommonCoordinate_Y;
            ViewY.Item = 0.000;
            ViewY.Visible = false;
            ViewY.StackPath = StackTool.GetStackPath(null, "Debug\\GNSSLocalY");
            ViewList.Add(ViewY);

            ViewWgsHgt = new ViewDistance();
            ViewWgsHgt.TextMain = Properties.Resources.Items_WgsHgt;
            ViewWgsHgt.StackPath = StackTool.GetStackPath(null, "Debug\\GNSSLocalZ");
            ViewList.Add(ViewWgsHgt);

            GNSSRawData = new GNSSRawData();
        }

        public ViewBool ViewEnable { get; private set; }

        public ViewAngle ViewLatitude { get; private set; }

        public ViewAngle ViewLongitude { get; private set; }

        public ViewDistance ViewWgsHgt { get; private set; }

        public ViewDistance ViewX { get; private set; }

        public ViewDistance ViewY { get; private set; }

        #region データプロパティ

        public GNSSRawData GNSSRawData { get; private set; }

        private DataCenter DataCenter { get; set; }

        #endregion

        /// <summary>
        /// Returns false only when the X/Y conversion fails. In that case GNSSRawData and the
        /// stored values are left untouched.
        /// </summary>
        public bool DoWork()
        {
            if(ViewEnable.Item)
            {
                var plane = DataCenter.JobInfo.CoordinateSystemNo;
                var coordManager = CoordinateManager.GetInstance();
                double lat, lon;
                double? pole;
                double? ang;
                // pole and ang go in as null by ref. Their results are not used here.
                pole = null;
                ang = null;
                // Converts the plane X/Y to latitude and longitude in the job's coordinate system
                // number; the height is taken unchanged from ViewWgsHgt.
                bool isSucceed = coordManager.Examination_XYtoBL(plane, ViewX.Item, ViewY.Item, out lat, out lon, ref pole, ref ang);
                if(isSucceed)
                {
                    GNSSRawData.SetCoordinate(lat, lon, ViewWgsHgt.Item);
                    ViewX.WriteStack();
                    ViewY.WriteStack();
                    ViewWgsHgt.WriteStack();
                }
                else
                {
                    // Toast text says the latitude and longitude cannot be calculated.
                    MesBox.ShowToast("緯度経度を計算できません。");
                    return false;
                }
            }
            else
            {
                GNSSRawData.SetCoordinate(ViewLatitude.Item, ViewLongitude.Item, ViewWgsHgt.Item);
            }
            // These quality values are the same for every manual entry: 10 satellites, PDOP 1.5,
            // precision 0.1 and 0.3, and a single solution.
            GNSSRawData.SetNumberOfSatellites(10);
            GNSSRawData.SetPDOP(1.5);
            GNSSRawData.SetPrecision(0.1, 0.3);
            GNSSRawData.SetSolutionType(SolutionType.Single);
            
            // Read comes first so HeightAntenna keeps its stored value, because Write saves all
            // four fields. The latitude and longitude saved are those in the angle fields, even in
            // X/Y mode, not the converted ones.
            ManualMeasureGNSSPrmIO ioManualMeasure = new ManualMeasureGNSSPrmIO();
            ioManualMeasure.Read();
            ioManualMeasure.Latitude = ViewLatitude.Item;
            ioManualMeasure.Longitude = ViewLongitude.Item;
            ioManualMeasure.WgsHgt = ViewWgsHgt.Item;
            ioManualMeasure.Write();
            return true;
        }

        public override void OnInitialzeView()
        {
            // no work.
        }

        public void SetupData(GNSSRawData gnssRawData)
        {
            // The given data is used only when its height has a value. Otherwise the last stored
            // manual values are shown.
            if (gnssRawData != null && gnssRawData.PositionWgsHgt.HasValue)
            {
                ViewLatitude.Item = gnssRawData.PositionLatitude;
                ViewLongitude.Item = gnssRawData.PositionLongitude;
                ViewWgsHgt.Item = gnssRawData.PositionWgsHgt;
            }
            else
            {
                ManualMeasureGNSSPrmIO ioManualMeasure = new ManualMeasureGNSSPrmIO();
                ioManualMeasure.Read();
                ViewLatitude.Item = ioManualMeasure.Latitude;
                ViewLongitude.Item = ioManualMeasure.Longitude;
                ViewWgsHgt.Item = ioManualMeasure.WgsHgt;
            }
        }

        /// <summary>
        /// A true Item means X/Y entry: X and Y are shown, latitude and longitude are hidden, and
        /// the height is relabelled as Z.
        /// </summary>
        private void OnSelectedChanged(object sender, EventArgs e)
        {
            if (ViewEnable == null)
            {
                return;
            }

            bool item = ViewEnable.Item;
            if(ViewLatitude != null)
            {
                ViewLatitude.Visible = !item;
            }
            if(ViewLongitude != null)
            {
                ViewLongitude.Visible = !item;
            }
            if(ViewX != null)
            {
                ViewX.Visible = item;
            }
            if(ViewY != null)
            {
                ViewY.Visible = item;
            }
            if (ViewWgsHgt != null)
            {
                ViewWgsHgt.TextMain = item ? Properties.Resources.CommonCoordinate_Z : Properties.Resources.Items_WgsHgt;
            }
        }
    }

    /// <summary>
    /// Persists four values under the App\ManualMeasureGNSS registry key. A missing value reads
    /// back as its DataEmpty default.
    /// </summary>
    class ManualMeasureGNSSPrmIO
    {
        private const string RegLatitude = "Latitude";
        private const string RegLongitude = "Longitude";
        private const string RegWgsHgt = "WgsHgt";
        private const string RegHeightAntenna = "HeightAntenna";

        #region DefaultValue

        private class DefaultValue
        {
            public static readonly Angle Latitude = Angle.DataEmpty;
            public static readonly Angle Longitude = Angle.DataEmpty;
            public static readonly Distance WgsHgt = Distance.DataEmpty;
            public static readonly Distance HeightAntenna = Distance.DataEmpty;
        }
        #endregion

        public Angle Latitude { get; set; }
        public Angle Longitude { get; set; }
        public Distance WgsHgt { get; set; }
        public Distance HeightAntenna { get; set; }

        private static string RegKeyName { get { return "App\\ManualMeasureGNSS"; } }

        public void Read()
        {
            Latitude = RegistryMgr.GetValue(RegKeyName, RegLatitude, DefaultValue.Latitude);
            Longitude = RegistryMgr.GetValue(RegKeyName, RegLongitude, DefaultValue.Longitude);
            WgsHgt = RegistryMgr.GetValue(RegKeyName, RegWgsHgt, DefaultValue.WgsHgt);
            HeightAntenna = RegistryMgr.GetValue(RegKeyName, RegHeightAntenna, DefaultValue.HeightAntenna);
        }

        public void Write()
        {
            RegistryMgr.SetValue(RegKeyName, RegLatitude, Latitude);
            RegistryMgr.SetValue(RegKeyName, RegLongitude, Longitude);
            RegistryMgr.SetValue(RegKeyName, RegWgsHgt, WgsHgt);
            RegistryMgr.SetValue(RegKeyName, RegHeightAntenna, HeightAntenna);
        }
    }
}
