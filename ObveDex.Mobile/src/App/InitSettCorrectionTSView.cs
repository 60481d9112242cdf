/*
 * Builds the correction tab, with a weather-correction toggle, temperature, pressure, a PPM field
 * and read-only job detail rows. The toggle and the temperature and pressure fields raise handlers
 * that push their values to the instrument controller, when there is one, and refresh PPM.
 * CheckCalcPPM decides whether PPM is derived and read-only or entered by hand. OnInitialzeView
 * loads the stored correction parameters, and DoWork saves them back; PPM is saved only when it is
 * entered by hand.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettCorrectionTSView
    /// </summary>
    public class InitSettCorrectionTSView : BaseView
    {
        //===================++++++++++++++========================
        #region Property

        private TSControl TSControl { get; set; }
        #endregion
        #region ViewList
        public ViewBool ViewWeather { get; private set; }
        public ViewTemperature ViewTemperature { get; private set; }
        public ViewPressure ViewPressure { get; private set; }
        public ViewDistance ViewPPM { get; private set; }
        public ViewDetail ViewScale { get; private set; }
        public ViewDetail ViewProjection { get; private set; }
        public ViewDetail ViewDifference { get; private set; }
        #endregion

        /// <summary>
        /// Title of every tab container.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Corr; }
        }
        //===================++++++++++++++========================
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InitSettCorrectionTSView"/> class.
        /// </summary>
        public InitSettCorrectionTSView(DataCenter dataCenter, TSControl tsControl)
        {
            // The controller is kept for the handlers and DoWork. It may be null when there is no
            // instrument, and each use checks for that.
            TSControl = tsControl;
            Initialize(dataCenter, tsControl);
        }

        //===================++++++++++++++========================
        #region Initialize

        /// <summary>
        /// Initializes the specified data center.
        /// </summary>
        /// <param name="dataCenter">The data center.</param>
        /// <param name="tsControl">The ts control.</param>
        private void Initialize(DataCenter dataCenter, TSControl tsControl)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;

            ViewWeather = new ViewBool();
            ViewWeather.TextMain = Resources.SettingsCorrection_Meteorological;
            ViewWeather.IsGoneIcon = true;
            ViewWeather.SelectedChanged += weather_SelectedChanged;
            ViewList.Add(ViewWeather);

            ViewTemperature = new ViewTemperature();
            ViewTemperature.TextMain = Resources.SettingsCorrection_Temperature;
            ViewTemperature.IsGoneIcon = true;
            ViewTemperature.SelectedChanged += tempPress_SelectedChanted;
            ViewList.Add(ViewTemperature);

            ViewPressure = new ViewPressure();
            ViewPressure.TextMain = Resources.SettingsCorrection_Pressure;
            ViewPressure.IsGoneIcon = true;
            ViewPressure.SelectedChanged += tempPress_SelectedChanted;
            ViewList.Add(ViewPressure);

            ViewPPM = new ViewDistance();
            ViewPPM.TextMain = "PPM";
            ViewPPM.IsGoneIcon = true;
            // When PPM is derived from the instrument the field is read-only; when it is entered
            // by hand the field stays editable.
            ViewPPM.ReadOnly = CheckCalcPPM(tsControl);
            ViewPPM.Round = 1.0;
            ViewPPM.UnitString = "ppm";
            ViewList.Add(ViewPPM);
            // With no controller, CalcPPM gives Distance.DataEmpty, so the field starts empty.
            ViewPPM.Item = CalcPPM(tsControl);

            // detailTitles starts as the same list reference as ViewList, so the detail rows are
            // meant to be appended after the PPM row.
            var detailTitles = ViewList;
            JobInfo jobInfo = dataCenter.JobInfo;
            // With no job loaded, no detail rows are added. The map scale is shown with six
            // decimals, so 1 becomes "1.000000".
            if (jobInfo != null)
            {
                //Map Scale Factor
                ListTool.AddList(Resources.JobManagerDetail_MapScale, jobInfo.MapScale.ToString("f6"), ref detailTitles);
                //Use Projection Correction
                ListTool.AddList(Resources.JobManagerDetail_ProjectionCorrection, jobInfo.UseProjectionCorrection, ref detailTitles);

                //use C.R.Correction
                ListTool.AddList(Resources.JobManagerDetail_CRCorrection, jobInfo.UseCRCorrection, ref detailTitles);
            }

        }

        /// <summary>
        /// Runs when the weather toggle changes. It locks or unlocks temperature and pressure and
        /// sets PPM either to a derived value or to empty.
        /// </summary>
        private void weather_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // When weather correction is off, temperature and pressure become read-only, so
                // they cannot be edited while they have no effect.
                ViewPressure.ReadOnly = !ViewWeather.Item;
                ViewTemperature.ReadOnly = !ViewWeather.Item;
                if (ViewWeather.Item)
                {
                    if (TSControl != null)
                    {
                        TSControl.Temperature = ViewTemperature.Item;
                        TSControl.Pressure = ViewPressure.Item;
                        // PPM is recomputed only when it is derived. With manual entry the field
                        // keeps the value the user typed.
                        if (CheckCalcPPM(TSControl))
                        {
                            ViewPPM.Item = CalcPPM(TSControl);
                            // The cast to int truncates toward zero, so a derived 12.7 is sent to
                            // the instrument as 12.
                            TSControl.PPM = (int)(double)ViewPPM.Item;
                        }
                    }
                    else
                    {
                        //doesn't have Instrument
                        Distance ppm = CalcPPM(TSControl);
                        // CheckCalcPPM is true for a null controller, but CalcPPM returns
                        // DataEmpty when there is no controller, so the field is cleared.
                        ViewPPM.Item = ppm;
                    }
                }
                else
                {
                    // Turning weather correction off sets the instrument's PPM to 0 and clears the
                    // field.
                    if (TSControl != null)
                        TSControl.PPM = 0;
                    ViewPPM.Item = Distance.DataEmpty;
                }
            }
            catch (Exception e1)
            {
                // Exceptions are shown to the user and not passed on, so a failed instrument call
                // does not end the event dispatch.
                MesBox.ShowUnexpected(e1);
            }
        }

        /// <summary>
        /// Handles edits to both temperature and pressure. Without a controller it does nothing,
        /// and it runs whether or not weather correction is on.
        /// </summary>
        private void tempPress_SelectedChanted(object sender, EventArgs e)
        {
            try
            {
                if (TSControl != null)
                {
                    TSControl.Temperature = ViewTemperature.Item;
                    TSControl.Pressure = ViewPressure.Item;
                    if (CheckCalcPPM(TSControl))
                        ViewPPM.Item = CalcPPM(TSControl);
                }
            }
            catch (Exception e1)
            {
                MesBox.ShowUnexpected(e1);
            }
        }
        /// <summary>
        /// Returns true when PPM is derived from weather and so shown read-only. With no controller
        /// the result is true. With protocol 0 it is true unless the ID is NT_ETC. With Brimeto it
        /// is true. Any other protocol gives false, which means manual entry.
        /// </summary>
        private static bool CheckCalcPPM(TSControl tsControl)
        {
            if (tsControl != null)
            {
                // The protocol is compared as an integer with 0 instead of a named enum member.
                if (((int)tsControl.InstInformation.Protocol == 0))
                {
                    if (tsControl.InstInformation.ID != TSControl.TotalStationID.NT_ETC)
                        return true;
                }
                else if (tsControl.InstInformation.Protocol == TSControl.TSProtocolType.Brimeto)
                {
                    return true;
                }
                else
                {
                    return false; //no correct setup
                }
            }
            else
            {
                return true;
            }
            // Reached only when the protocol is 0 and the ID is NT_ETC.
            return false;
        }
        /// <summary>
        /// Returns the instrument's PPM only when PPM is derived and a controller exists. In every
        /// other case it returns Distance.DataEmpty.
        /// </summary>
        private static Distance CalcPPM(TSControl tsControl)
        {
            if (CheckCalcPPM(tsControl))
            {
                if (tsControl != null)
                    return (Distance)TSControl.GetDistPPM();
            }
            return Distance.DataEmpty;
        }
        #endregion
        #endregion
        //===================++++++++++++++========================
        #region InitializeView
        /// <summary>
        /// Called when [initialize view].
        /// </summary>
        public override void OnInitialzeView()
        {
            // Loads the stored correction values into the four fields, and the weather flag is set
            // last.
            var prmIO = new CorrectionPrmIO();
            prmIO.Read();
            ViewTemperature.Item = prmIO.Temperature;
            ViewPressure.Item = prmIO.Pressure;
            ViewPPM.Item = (Distance)prmIO.PPM;
            ViewWeather.Item = prmIO.CorrectionMeteorological;
        }
        #endregion
        #region Execute

        /// <summary>
        /// The base on base view.
        /// </summary>
        public void DoWork()
        {
            // The stored parameters are read first, so fields this tab does not edit are kept.
            var prmIO = new CorrectionPrmIO();
            prmIO.Read();
            prmIO.CorrectionMeteorological = ViewWeather.Item;
            prmIO.Temperature = ViewTemperature.Item;
            prmIO.Pressure = ViewPressure.Item;
            // A derived PPM is not saved, so the stored PPM keeps the value that was read.
            if (!CheckCalcPPM(TSControl))
            {
                prmIO.PPM = (double)ViewPPM.Item;
            }
            prmIO.Write();
        }

        #endregion
        //===================++++++++++++++========================
        #region Factory method

        #endregion
        #region override
        #endregion


    }
}
