/*
 * Settings screen for the satellite systems used in measurement: GPS L1/L2, which cannot be turned
 * off, plus GPS L5, GLONASS, QZSS and Galileo. OnInitialzeView loads the stored choices. DoWork
 * saves them, copies them into CommonData.MeasureSetting when it is set, and calls RecodeData,
 * which may raise the minimum satellite count for GLONASS or Galileo.
 */
using ObveDex.Mobile.Common;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class MeasureSettingGNSSSatelliteView : BaseView
    {
        public MeasureSettingGNSSSatelliteView()
        {
            Initalize();
        }

        private void Initalize()
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();

            ViewTitle = Properties.Resources.GNSS_MeasureSetting;
            LayoutType = LayoutType.Setting;

            ViewGPSL1L2 = new ViewBool();
            ViewGPSL1L2.TextMain = Properties.Resources.UtilityGNSSLimit_GPSL1L2;
            // The handler turns this switch back on whenever it is turned off.
            ViewGPSL1L2.SelectedChanged += OnGPSL1L2SelectedChanged;
            ViewList.Add(ViewGPSL1L2);

            ViewGPSL5 = new ViewBool();
            ViewGPSL5.TextMain = Properties.Resources.UtilityGNSSLimit_GPSL5;
            ViewList.Add(ViewGPSL5);

            ViewGLONASS = new ViewBool();
            ViewGLONASS.TextMain = Properties.Resources.UtilityGNSSLimit_GLONASS;
            ViewList.Add(ViewGLONASS);

            ViewQZSS = new ViewBool();
            ViewQZSS.TextMain = Properties.Resources.UtilityGNSSLimit_QZSS;
            ViewList.Add(ViewQZSS);

            ViewGALILEO = new ViewBool();
            ViewGALILEO.TextMain = Properties.Resources.UtilityGNSSLimit_GALILEO;
            ViewList.Add(ViewGALILEO);
        }

        public ViewBool ViewGPSL1L2 { get; private set; }

        public ViewBool ViewGPSL5 { get; private set; }

        public ViewBool ViewGLONASS { get; private set; }

        public ViewBool ViewQZSS { get; private set; }

        public ViewBool ViewGALILEO { get; private set; }

        #region コントローラから使用するメソッド

        public override void OnInitialzeView()
        {
            MeasureSettingGNSSPrmIO io = new MeasureSettingGNSSPrmIO();
            io.Read();
            // GPS L1/L2 is always shown as on. It is not read here and not written by
            // WriteSatellite.
            ViewGPSL1L2.Item = true;
            ViewGPSL5.Item = io.SatelliteGPSL5;
            ViewGLONASS.Item = io.SatelliteGLONASS;
            ViewQZSS.Item = io.SatelliteQZSS;
            ViewGALILEO.Item = io.SatelliteGALILEO;
        }

        #endregion

        /// <summary>
        /// Choices are saved first. RecodeData then uses the copied GLONASS and Galileo flags, and
        /// only acts once the shared tab counter has reached two.
        /// </summary>
        public async System.Threading.Tasks.Task DoWork()
        {
            WriteSatellite();

            if (CommonData.MeasureSetting != null)
            {
                CommonData.MeasureSetting.SatelliteGPSL5 = ViewGPSL5.Item;
                CommonData.MeasureSetting.SatelliteGLONASS = ViewGLONASS.Item;
                CommonData.MeasureSetting.SatelliteQZSS = ViewQZSS.Item;
                CommonData.MeasureSetting.SatelliteGALILEO = ViewGALILEO.Item;
                await CommonData.RecodeData();
            }
        }

        /// <summary>
        /// Same shared counter as the limit screen's TabCountUp.
        /// </summary>
        public void TabCountUp()
        {
            CommonData.TabCount ++;
        }

        private void WriteSatellite()
        {
            // A new object is filled with only the four satellite flags, without a prior Read.
            MeasureSettingGNSSPrmIO io = new MeasureSettingGNSSPrmIO();
            io.SatelliteGPSL5 = ViewGPSL5.Item;
            io.SatelliteGLONASS = ViewGLONASS.Item;
            io.SatelliteQZSS = ViewQZSS.Item;
            io.SatelliteGALILEO = ViewGALILEO.Item;
            io.WriteSatellite();
        }

        private void OnGPSL1L2SelectedChanged(object sender, System.EventArgs e)
        {
            if (ViewGPSL1L2 == null)
            {
                return;
            }

            // Setting Item back to true keeps GPS L1/L2 always selected.
            if (!ViewGPSL1L2.Item)
            {
                ViewGPSL1L2.Item = true;
            }
        }
    }
}
