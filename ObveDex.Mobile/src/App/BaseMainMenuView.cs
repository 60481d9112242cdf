/*
 * Builds the main-menu screens: an abstract base sets the menu layout and title and chooses the
 * option-menu entries from the instrument connection state, and five subclasses each fill the
 * shared view list with their own icon-and-label items. Call SetConnectType with the current
 * controls before reading OptionMenuDatas, because the option menu depends on the private
 * connection state that this call stores. JobRoadCheck is a separate helper that checks a
 * DataCenter for an open job, an open road or a finished station setup, and shows the matching
 * prompt dialogs.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// メインメニュークラス
    /// </summary>
    public abstract class BaseMainMenuView : BaseReferencePositionView
    {
        /// <summary>
        /// コントロールの受け渡し動作状態
        /// </summary>
        private enum Connect_Type
        {
            /// <summary>
            /// None is the zero value, so ConnectType is None until SetConnectType assigns it, and
            /// until then the option menu shows only the version entry.
            /// </summary>
            None,
            TotalStation,
            GNSS
        }

        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public enum OptionMenuItem
        {
            Version,
            ProgramInfo,
            Disconnect,
            Restart,
            Shutdown,
            /// <summary>
            /// An alias has the same underlying value as the member it names, so CommunicationLog
            /// equals Version and Information equals ProgramInfo. A switch cannot list an alias and
            /// its target as separate cases.
            /// </summary>
            CommunicationLog = Version,
            Information = ProgramInfo,
        }

        public BaseMainMenuView()
        {
            // Running Initialize here gives every subclass a non-null, empty ViewList before its
            // OnInitialzeView clears and fills it.
            Initialize();
        }

        private void Initialize()
        {
            // Each instance gets its own list, and the subclasses fill this same object instead of
            // allocating another one.
            ViewList = new List<BaseViewObject>();

            ViewTitle = Resources.MainMenu_Title;

            LayoutType = LayoutType.MainMenu;
        }
        /// <summary>
        /// 機器接続状態を設定
        /// </summary>
        public void SetConnectType(TSControl tscontrol, GNSSControl gnssControl)
        {
            // The instrument-style setting decides which control is examined, and the other
            // argument is ignored. With GNSS style, a connected total station still gives None if
            // gnssControl is null or not connected.
            if (!ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                // A missing control counts as no connection, and returning early keeps the ternary
                // below from dereferencing null.
                if (tscontrol == null)
                {
                    ConnectType = Connect_Type.None;
                    return;
                }

                // Only the Connected state counts; every other state maps to None, which leaves
                // the disconnect entry out of the option menu.
                ConnectType = (tscontrol.ConnectionState == TSControl.TConnectionState.Connected) ?
                               Connect_Type.TotalStation : Connect_Type.None;
            }
            else
            {
                if (gnssControl == null)
                {
                    ConnectType = Connect_Type.None;
                    return;
                }

                // Example: with GNSS style, a connected gnssControl gives GNSS, and the same
                // control in any other state gives None.
                ConnectType = (gnssControl.ConnectionState == TSControl.TConnectionState.Connected) ?
                               Connect_Type.GNSS : Connect_Type.None;
            }
        }

        /// <summary>
        /// The main menu loads no view data of its own, so this override does nothing.
        /// </summary>
        public override void OnGetViewData()
        {

        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The list is rebuilt on every read, so the menu matches ConnectType at the moment
                // it is accessed.
                List<SelectItemData> datas = new List<SelectItemData>();

                // The version entry is added first and unconditionally, so the returned list is
                // never empty.
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_MenuItemVersion, OptionMenuItem.Version, ref datas);

                // Both connected states add the same Disconnect entry, and None adds nothing more.
                // Example: GNSS connected gives [Version, Disconnect], while None gives [Version].
                // Restart and Shutdown are never added by this getter.
                switch (ConnectType)
                {
                    case Connect_Type.TotalStation:
                        SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_MenuItemDisconnect, OptionMenuItem.Disconnect, ref datas);
                        break;
                    case Connect_Type.GNSS:
                        SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_MenuItemDisconnect, OptionMenuItem.Disconnect, ref datas);
                        break;
                    default:
                        break;
                }

                return datas;
            }
        }

        /// <summary>
        /// Written only by SetConnectType and read only by OptionMenuDatas.
        /// </summary>
        private Connect_Type ConnectType { get; set; }

        /// <summary>
        /// 機器切断メッセージ
        /// </summary>
        public static string MainMenuMessage_Disconnect
        {
            // These static properties pass localized resource strings through, so callers can show
            // the messages without an instance of the view.
            get { return Properties.Resources.MainMenuMessage_Disconnect; }
        }

        public static string MainMenuMessage_Restart
        {
            get { return Properties.Resources.MainMenuMessage_Restart; }
        }

        public static string MainMenuMessage_Shutdown
        {
            get { return Properties.Resources.MainMenuMessage_Shutdown; }
        }

        public static string MainMenuMessage_EndAplication
        {
            get { return Resources.MainMenuMessage_EndAplication; }
        }

        public static string MainMenuMessage_ChangePassCodeReboot
        {
            get { return Resources.MainMenuMessage_ChangePassCodeReboot; }
        }
    }

    public class MainMenuJobTSView : BaseMainMenuView
    {
        /// <summary>
        /// The prefixed members take values 0 to 7, and the short names are aliases with the same
        /// values, so either name selects the same entry.
        /// </summary>
        public enum MenuItem
        {
            Job_Select,
            Job_RoadSelect,
            Job_CoordinateData,
            Job_DesignData,
            Job_ObservationData,
            Job_DataIO,
            Job_Log,
            StationSetup,
            JobManager = Job_Select,
            RoadSelect = Job_RoadSelect,
            CoordinateData = Job_CoordinateData,
            DesignData = Job_DesignData,
            ObservationData = Job_ObservationData,
            DataExchange = Job_DataIO,
            Log = Job_Log,
        }

        public MainMenuJobTSView()
            : base()
        {

        }

        public override void OnInitialzeView()
        {
            // Reuses the list created in the base Initialize. Clearing it first means a second
            // call rebuilds the menu instead of appending duplicates.
            List<BaseViewObject> viewList = ViewList;

            viewList.Clear();
            // Each call appends one entry made of an icon, a label and an enum value, and the call
            // order gives the item order in the list.
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_JobManager, Resources.MainMenu_Job_JobSelect, MenuItem.Job_Select, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_RoadManager, Resources.MainMenu_Job_RoadSelect, MenuItem.Job_RoadSelect, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CoordinateData, Resources.MainMenu_Job_Coordinate, MenuItem.Job_CoordinateData, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_DesignData, Resources.MainMenu_Job_DesignData, MenuItem.Job_DesignData, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.ObservationData, Resources.MainMenu_Job_ObservationData, MenuItem.Job_ObservationData, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_DataIO, Resources.MainMenu_Job_DataIO, MenuItem.Job_DataIO, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_Log, Resources.MainMenu_Job_Log, MenuItem.Job_Log, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_StationSetup, Resources.MainMenu_StationSetup, MenuItem.StationSetup, ref viewList);
            // Writes the filled list back through the ViewList setter.
            ViewList = viewList;
        }
    }

    public class MainMenuMeasureTSView : BaseMainMenuView
    {
        public enum MenuItem
        {
            Survey_BasicMeasure,
            Survey_FormCtrl,
            Survey_XSection,
            Survey_Tsuikai,
            Survey_Remote,
            Survey_OffsetLine,
            Survey_AsBuilt,
            StationSetup,
            BasicMeasure = Survey_BasicMeasure,
            FormCtrl = Survey_FormCtrl,
            XSection = Survey_XSection,
            Tsuikai = Survey_Tsuikai,
            Remote = Survey_Remote,
            OffsetLine = Survey_OffsetLine,
            AsBuilt = Survey_AsBuilt,
        }

        public MainMenuMeasureTSView()
            : base()
        {

        }

        public override void OnInitialzeView()
        {
            // Same clear-then-fill pattern as the job menu, on the inherited list instance.
            List<BaseViewObject> viewList = ViewList;

            viewList.Clear();
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyBasicMeasure, Resources.MainMenu_Survey_Basic, MenuItem.Survey_BasicMeasure, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyFormCtrl, Resources.MainMenu_Survey_FormCtrl, MenuItem.Survey_FormCtrl, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyXSection, Resources.MainMenu_Survey_XSection, MenuItem.Survey_XSection, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyRemote, Resources.MainMenu_Survey_Remote, MenuItem.Survey_Remote, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetLine, Resources.MainMenu_Survey_Offset, MenuItem.Survey_OffsetLine, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyAsBuilt, Resources.MainMenu_Survey_AsBuilt, MenuItem.Survey_AsBuilt, ref viewList);
            // As in the job and stakeout menus, StationSetup is appended last.
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_StationSetup, Resources.MainMenu_StationSetup, MenuItem.StationSetup, ref viewList);
            ViewList = viewList;
        }
    }

    public class MainMenuStakeoutTSView : BaseMainMenuView
    {
        public enum MenuItem
        {
            Stakeout_BatterRail,
            Stakeout_Road,
            Stakeout_Coord,
            Stakeout_AngleDist,
            Stakeout_Division,
            Stakeout_Offset,
            Stakeout_Corner,
            StationSetup,
            BatterRail = Stakeout_BatterRail,
            Road = Stakeout_Road,
            Coord = Stakeout_Coord,
            AngleDist = Stakeout_AngleDist,
            Division = Stakeout_Division,
            Offset = Stakeout_Offset,
            Corner = Stakeout_Corner,
        }

        public MainMenuStakeoutTSView()
            : base()
        {

        }

        public override void OnInitialzeView()
        {
            // Clears and refills the inherited list so that repeated calls do not duplicate
            // entries.
            List<BaseViewObject> viewList = ViewList;

            viewList.Clear();
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_BatterRail, Resources.MainMenu_Stakeout_BatterRail, MenuItem.Stakeout_BatterRail, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutRoad, Resources.MainMenu_Stakeout_Road, MenuItem.Stakeout_Road, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutCoord, Resources.MainMenu_Stakeout_Coord, MenuItem.Stakeout_Coord, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutAngleDist, Resources.MainMenu_Stakeout_AngDist, MenuItem.Stakeout_AngleDist, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutDivision, Resources.MainMenu_Stakeout_Division, MenuItem.Stakeout_Division, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutOffset, Resources.MainMenu_Stakeout_Offset, MenuItem.Stakeout_Offset, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutCorner, Resources.MainMenu_Stakeout_Corner, MenuItem.Stakeout_Corner, ref viewList);
            // StationSetup closes the stakeout list, using the same icon and label as the other
            // menus.
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_StationSetup, Resources.MainMenu_StationSetup, MenuItem.StationSetup, ref viewList);
            ViewList = viewList;
        }
    }

    public class MainMenuCogoTSView : BaseMainMenuView
    {
        public enum MenuItem
        {
            Cogo_RoadCalc,         //道路計算
            Cogo_Intersection,     //交点計算
            Cogo_RawCoordExchange, //座標変換
            Cogo_Division,         //区分計算
            Cogo_OffsetPoint,      //見通し計算
            Cogo_Area,             //面積計算
            RoadCalc = Cogo_RoadCalc,
            Intersection = Cogo_Intersection,
            RawCoordExchange = Cogo_RawCoordExchange,
            Division = Cogo_Division,
            OffsetPoint = Cogo_OffsetPoint,
            CalcArea = Cogo_Area,
        }

        public MainMenuCogoTSView()
            : base()
        {

        }

        public override void OnInitialzeView()
        {
            // Clears the inherited list before adding the six calculation entries.
            List<BaseViewObject> viewList = ViewList;

            viewList.Clear();
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CogoWidthStake, Resources.MainMenu_Cogo_RoadCalc, MenuItem.Cogo_RoadCalc, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CogoIntersection, Resources.MainMenu_Cogo_Intersection, MenuItem.Cogo_Intersection, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CogoRawCoordExchange, Resources.MainMenu_Cogo_AngDist, MenuItem.Cogo_RawCoordExchange, ref viewList);
            // The division entry reuses the StakeoutDivision icon that the stakeout menu also
            // uses.
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.StakeoutDivision, Resources.MainMenu_Cogo_Division, MenuItem.Cogo_Division, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CogoOffsetPoint, Resources.MainMenu_Cogo_Offset, MenuItem.Cogo_OffsetPoint, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CogoArea, Resources.MainMenu_Cogo_Area, MenuItem.Cogo_Area, ref viewList);
            // Unlike the job, measure and stakeout menus, this list ends without a StationSetup
            // entry.
            ViewList = viewList;
        }
    }

    public class MainMenuUtilityTSView : BaseMainMenuView
    {
        public enum MenuItem
        {
            Utility_ChangeInstrument,
            Utility_CommSettings,
            Utility_InitialSettings,
            Utility_AppSettings,
            Utility_HardSettings,
            Utility_RegString,
            Utility_RegCode,
            ChangeInstrument = Utility_ChangeInstrument,
            CommSettings = Utility_CommSettings,
            InitialSettings = Utility_InitialSettings,
            AppSettings = Utility_AppSettings,
            HardSettings = Utility_HardSettings,
            RegCode = Utility_RegCode,
        }

        public MainMenuUtilityTSView()
            : base()
        {

        }

        public override void OnInitialzeView()
        {
            // Clears and refills the inherited list with the six utility entries in the order of
            // the calls.
            List<BaseViewObject> viewList = ViewList;

            viewList.Clear();
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_ModelConfig, Resources.MainMenu_Utility_ChangeInstrument, MenuItem.Utility_ChangeInstrument, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_CommSettings, Resources.MainMenu_Utility_CommSett, MenuItem.Utility_CommSettings, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_InitialSettings, Resources.MainMenu_Utility_InitSett, MenuItem.Utility_InitialSettings, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_AppSettings, Resources.MainMenu_Utility_AppSett, MenuItem.Utility_AppSettings, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_HardSettings, Resources.MainMenu_Utility_HardSett, MenuItem.Utility_HardSettings, ref viewList);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_RegCode, Resources.MainMenu_Utility_RegCode, MenuItem.Utility_RegCode, ref viewList);
            ViewList = viewList;
        }
    }

    /// <summary>
    /// Keeps the DataCenter passed at construction. Each property re-evaluates that object's
    /// current state on every read, so later changes to its connection, road or station show up.
    /// The static ...Main methods hold the actual checks.
    /// </summary>
    public class JobRoadCheck
    {
        public JobRoadCheck(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
        }

        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 工事を開いているか
        /// </summary>
        public bool IsOpenJob
        {
            get
            { 
                return IsOpenJobMain(this.DataCenter);
            }
        }

        /// <summary>
        /// 工事を開いているか
        /// </summary>
        private static bool IsOpenJobMain(DataCenter dataCenter)
        {
            // True only when the DataCenter exists, has a connection and that connection reports
            // open. A null DataCenter, a null connection or a closed connection all give false.
            if (!(dataCenter == null || dataCenter.DBConnection == null || !dataCenter.DBConnection.IsOpen))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 路線を開いているか
        /// </summary>
        public bool IsOpenRoad
        {
            get
            {
                return IsOpenRoadMain(this.DataCenter);
            }
        }

        /// <summary>
        /// 路線を開いているか
        /// </summary>
        private static bool IsOpenRoadMain(DataCenter dataCenter)
        {
            // Short-circuit order guards each dereference. A road counts as open only when
            // HorizontalID is above zero, so an ID of 0 gives false even when Horizontal is set.
            return dataCenter != null &&
                   dataCenter.DBConnection != null &&
                   dataCenter.Horizontal != null && dataCenter.Horizontal.HorizontalID > 0;
        }

        /// <summary>
        /// 器械点を設置しているか
        /// </summary>
        public bool IsStationSetupDone
        {
            get
            {
                return IsStationSetupDoneMain(this.DataCenter);
            }
        }

        /// <summary>
        /// 器械点を設置しているか
        /// </summary>
        public static bool IsStationSetupDoneMain(DataCenter dataCenter)
        {
            // This check is public static, so callers can test a DataCenter directly without
            // constructing a JobRoadCheck.
            return dataCenter != null &&
                   dataCenter.CurrentStation != null &&
                   dataCenter.CurrentStation.SetupDone;
        }

        /// <summary>
        /// 工事が選択されていない時表示
        /// </summary>
        public async Task<bool> ShowQuestion_SelectJob()
        {
            // Awaits the question dialog and returns the user's answer unchanged, leaving the
            // caller to decide what to do next.
            return await Common.MesBox.ShowQuestionAsync(Resources.MainMenuMessage_SelectJob);
        }

        /// <summary>
        /// 路線が選択されていない時表示
        /// </summary>
        public async Task<bool> ShowQuestion_SelectRoad()
        {
            // Returns the answer to the road-selection question, like the job prompt above.
            return await Common.MesBox.ShowQuestionAsync(Resources.MainMenuMessage_SelectRoad);
        }

        /// <summary>
        /// 器械点が設置されていない時表示
        /// </summary>
        public async Task<bool> ShowQuestion_SelectStationSetup()
        {
            // Returns the answer to the station-setup question.
            return await Common.MesBox.ShowQuestionAsync(Resources.MainMenuMessage_SelectStationSetup);
        }

        /// <summary>
        /// 公共座標が設定されていない時表示
        /// </summary>
        public async Task<bool> ShowWarning_SetCoordTrans()
        {
            // Uses a warning dialog instead of a question and passes its boolean result through.
            return await Common.MesBox.ShowWarningAsync(Resources.MainMenuMessage_SetCoordTrans);
        }
    }
}
