/*
 * Builds the tab that chooses Release or Debug handling for ranging and, optionally, for station
 * setup, and stores the choices in the debug parameters. The station setup row exists only when
 * the constructor's flag is true, and all later uses check it for null. That row is shown, and
 * saved, only while the stored debug flag is set.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettRangingView
    /// </summary>
    public class InitSettRangingView : BaseView
    {
        //===================++++++++++++++========================
        #region Property

        #endregion
        #region ViewList
        public ViewObject ViewRanging { get; private set; }
        /// <summary>
        /// This property is null when the view is built with visibleStation false.
        /// </summary>
        public ViewObject ViewSetup { get; private set; }
        #endregion

        /// <summary>
        /// Title of every tab container.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Ranging; }
        }
        //===================++++++++++++++========================
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InitSettRangingView"/> class.
        /// </summary>
        public InitSettRangingView(bool visibleStation)
        {
            Initialize(visibleStation);
        }

        //===================++++++++++++++========================
        #region Initialize
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize(bool visibleStation)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;

            ViewRanging = new ViewObject();
            ViewRanging.ViewControlType = ViewControlType.Select;
            ViewRanging.StackList.Add(new SelectItemData(DebugWay.Release, Resources.UtilityInitSettMeasure_WayRelease));
            ViewRanging.StackList.Add(new SelectItemData(DebugWay.Debug, Resources.UtilityInitSettMeasure_WayDebug));
            ViewRanging.TextMain = Resources.UtilityInitSettMeasure_Way;
            ViewRanging.IsGoneIcon = true;
            ViewList.Add(ViewRanging);

            // Without the station row, the list holds only the ranging choice.
            if (visibleStation)
            {
                ViewSetup = new ViewObject();
                ViewSetup.ViewControlType = ViewControlType.Select;
                ViewSetup.StackList.Add(new SelectItemData(DebugWay.Release, Resources.UtilityInitSettStationSetup_WayRelease));
                ViewSetup.StackList.Add(new SelectItemData(DebugWay.Debug, Resources.UtilityInitSettStationSetup_WayDebug));
                ViewSetup.TextMain = Resources.MainMenu_StationSetup;
                ViewSetup.IsGoneIcon = true;
                ViewList.Add(ViewSetup);
            }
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
            var prmIO = new DebugPrmIO();
            prmIO.Read();
            // Each call reads a new DebugPrmIO, so the selection reflects the last write.
            ViewRanging.SelectItemData.Data = prmIO.CommWay;
            if (ViewSetup != null)
            {
                ViewSetup.SelectItemData.Data = prmIO.StationSetupWay;
                // The station setup row is shown only while the stored debug flag is on.
                ViewSetup.Visible = prmIO.IsDebug;
            }
        }
        #endregion
        #region Execute

        /// <summary>
        /// The base on base view.
        /// </summary>
        public void DoWork()
        {
            var prmIO = new DebugPrmIO();
            prmIO.Read();
            prmIO.CommWay = (DebugWay)ViewRanging.SelectItemData.Data;
            // The station setup way is saved only when its row exists and debug is on. Otherwise
            // the value that was read is kept.
            if (ViewSetup != null && prmIO.IsDebug)
                prmIO.StationSetupWay = (DebugWay)ViewSetup.SelectItemData.Data;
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
