/*
 * Edits the weather, wind, temperature and pressure for a cross section as one tab of a tabbed
 * editor. OnInitialzeView fills the four controls from the section record and from
 * ReadTempPressPrm, and locks temperature and pressure in Edit mode. DoWork assigns weather and
 * wind onto the XMeasurePnts object held by XSecManageData. For New and Next it also stores all
 * four values in the weather and correction parameter files.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;


namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthXSecManagerEditWeatherView : BaseView
    {
        public DataEditXSecWidthXSecManagerEditWeatherView(XSecWidthManageData xSecManageData)
        {
            XSecManageData = xSecManageData;
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.RoadPlanXSection_Title;
            LayoutType = LayoutType.Setting;

            ViewWeather = new ViewWeather();
            ViewWeather.TextMain = Properties.Resources.SettingsWeatherCode;
            ViewList.Add(ViewWeather);

            ViewWind = new ViewWind();
            ViewWind.TextMain = Properties.Resources.SettingsWindCode;
            ViewList.Add(ViewWind);

            ViewTemperature = new ViewTemperature();
            ViewTemperature.TextMain = Properties.Resources.SettingsCorrection_Temperature;
            ViewList.Add(ViewTemperature);

            ViewPressure = new ViewPressure();
            ViewPressure.TextMain = Properties.Resources.SettingsCorrection_Pressure;
            ViewList.Add(ViewPressure);
        }

        private XSecWidthManageData XSecManageData { get; set; }

        public ViewWeather ViewWeather { get; private set; }

        public ViewWind ViewWind { get; private set; }

        public ViewTemperature ViewTemperature { get; private set; }

        public ViewPressure ViewPressure { get; private set; }


        /// <summary>
        /// Static, so the tab caption can be read without creating the view.
        /// </summary>
        public static string TabName
        {
            get
            {
                return Properties.Resources.DataEditXSecWidthTab_Weather;
            }
        }

        /// <summary>
        /// Temperature and pressure are never put on the section record. They go only to
        /// CorrectionPrmIO, and only for New and Next, so in Edit mode the values in those controls
        /// are not written.
        /// </summary>
        public void DoWork()
        {
            XMeasurePnts xMeasurePnts = XSecManageData.XMeasurePnts;
            xMeasurePnts.WeatherCode = ViewWeather.Item;
            xMeasurePnts.WindScale = ViewWind.Item;

            switch (XSecManageData.XSectionManageType)
            {
                // Only newly created sections (New and Next) write the values back as the global
                // defaults for later surveys.
                case XSectionManageType.New:
                case XSectionManageType.Next:
                    {
                        // Each parameter object is read before two fields are changed, so Write
                        // keeps its other stored values.
                        WeatherPrmIO weatherIo = new WeatherPrmIO();
                        weatherIo.Read();
                        weatherIo.Weather = ViewWeather.Item;
                        weatherIo.Wind = ViewWind.Item;
                        weatherIo.Write();

                        CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
                        correctionPrmIO.Read();
                        correctionPrmIO.Temperature = ViewTemperature.Item;
                        correctionPrmIO.Pressure = ViewPressure.Item;
                        correctionPrmIO.Write();
                    }
                    break;
            }

        }

        public override void OnInitialzeView()
        {
            SetViewData(XSecManageData.XSectionManageType == XSectionManageType.Edit);
        }

        /// <summary>
        /// These starting values are always replaced, because ReadTempPressPrm returns both values
        /// through out parameters.
        /// </summary>
        private void SetViewData(bool isEdit)
        {
            Temperature temperature = 20.0;
            Pressure pressure = 1024.0;

            XSecManageData.ReadTempPressPrm(out temperature, out pressure);

            // A null stored code shows as Undefined. Otherwise the stored number is cast to the
            // enum; the same applies to wind below.
            ViewWeather.Item = (XSecManageData.XMeasurePnts.WeatherCode == null)
                ? WeatherCode.Undefined
                : (WeatherCode)XSecManageData.XMeasurePnts.WeatherCode;

            ViewWind.Item = (XSecManageData.XMeasurePnts.WindScale == null)
                ? WindScale.Undefined
                : (WindScale)XSecManageData.XMeasurePnts.WindScale;

            ViewTemperature.Item = temperature;
            ViewPressure.Item = pressure;

            // Read-only in Edit mode, which matches DoWork writing these two values only for New
            // and Next.
            if (isEdit)
            {
                ViewTemperature.ReadOnly = true;
                ViewPressure.ReadOnly = true;
            }
        }
    }
}
