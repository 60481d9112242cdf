namespace ObveDex.Mobile.App.Properties {
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するためのメソッドが用意されています。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    public partial class Resources {
        
        internal static string DataOperationSortType_CurrentPosition {
            get {
                return ResourceManager.GetString("DataOperationSortType_CurrentPosition", resourceCulture);
            }
        }
        
        internal static string DataOperationSortType_HelpMessage {
            get {
                return ResourceManager.GetString("DataOperationSortType_HelpMessage", resourceCulture);
            }
        }
        
        internal static string DataOperationSortType_SearchRange {
            get {
                return ResourceManager.GetString("DataOperationSortType_SearchRange", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorAddToDB {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorAddToDB", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorCalcRoad {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorCalcRoad", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorDeleteToDB {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorDeleteToDB", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorInput {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorInput", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorSameCoordValue {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorSameCoordValue", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorSameName {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorSameName", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorUndefined {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorUndefined", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_ErrorUpdateToDB {
            get {
                return ResourceManager.GetString("DCExceptionMessage_ErrorUpdateToDB", resourceCulture);
            }
        }
        
        internal static string DCExceptionMessage_UserAbort {
            get {
                return ResourceManager.GetString("DCExceptionMessage_UserAbort", resourceCulture);
            }
        }

        internal static string ElementNameClothoid {
            get {
                return ResourceManager.GetString("ElementNameClothoid", resourceCulture);
            }
        }
        
        internal static string ElementNameCurve {
            get {
                return ResourceManager.GetString("ElementNameCurve", resourceCulture);
            }
        }
        
        internal static string ElementNameLine {
            get {
                return ResourceManager.GetString("ElementNameLine", resourceCulture);
            }
        }
        
        internal static string ErrMes_HAData {
            get {
                return ResourceManager.GetString("ErrMes_HAData", resourceCulture);
            }
        }
        
        internal static string ERRROR_PARAMETER {
            get {
                return ResourceManager.GetString("ERRROR_PARAMETER", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_Check {
            get {
                return ResourceManager.GetString("FormCtrlView_Check", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_DiffPlan {
            get {
                return ResourceManager.GetString("FormCtrlView_DiffPlan", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_DiffRecord {
            get {
                return ResourceManager.GetString("FormCtrlView_DiffRecord", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_DistanceDiff {
            get {
                return ResourceManager.GetString("FormCtrlView_DistanceDiff", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_Measure {
            get {
                return ResourceManager.GetString("FormCtrlView_Measure", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_Plan {
            get {
                return ResourceManager.GetString("FormCtrlView_Plan", resourceCulture);
            }
        }
        
        internal static string FormCtrlView_Record {
            get {
                return ResourceManager.GetString("FormCtrlView_Record", resourceCulture);
            }
        }
        
        internal static string GNSS_MeasureSetting {
            get {
                return ResourceManager.GetString("GNSS_MeasureSetting", resourceCulture);
            }
        }
        
        internal static string GNSSBubbleLimit_Error {
            get {
                return ResourceManager.GetString("GNSSBubbleLimit_Error", resourceCulture);
            }
        }
        
        internal static string GNSSPoleWait {
            get {
                return ResourceManager.GetString("GNSSPoleWait", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_CoordReceive {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_CoordReceive", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_CorrDataNone {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_CorrDataNone", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_CorrDataReceive {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_CorrDataReceive", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_DataNotSynced {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_DataNotSynced", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_InvalidSearchSatellite {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_InvalidSearchSatellite", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_LessThan4SVs {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_LessThan4SVs", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_LessThan5SVs {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_LessThan5SVs", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_NotEnoughL2 {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_NotEnoughL2", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_NotEnoughSatellite {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_NotEnoughSatellite", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_NotEnoughSatelliteData {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_NotEnoughSatelliteData", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_OutOfDeviation {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_OutOfDeviation", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_OutOfPdop {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_OutOfPdop", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverMessage_RadioLinkDown {
            get {
                return ResourceManager.GetString("GNSSRtkRoverMessage_RadioLinkDown", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverRtkType_RTK {
            get {
                return ResourceManager.GetString("GNSSRtkRoverRtkType_RTK", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverRtkType_VRS {
            get {
                return ResourceManager.GetString("GNSSRtkRoverRtkType_VRS", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverSolutionType_Autonomous {
            get {
                return ResourceManager.GetString("GNSSRtkRoverSolutionType_Autonomous", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverSolutionType_Error {
            get {
                return ResourceManager.GetString("GNSSRtkRoverSolutionType_Error", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverSolutionType_Fix {
            get {
                return ResourceManager.GetString("GNSSRtkRoverSolutionType_Fix", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverSolutionType_Float {
            get {
                return ResourceManager.GetString("GNSSRtkRoverSolutionType_Float", resourceCulture);
            }
        }
        
        internal static string GNSSRtkRoverSolutionType_None {
            get {
                return ResourceManager.GetString("GNSSRtkRoverSolutionType_None", resourceCulture);
            }
        }
        
        internal static string HASetupMessage_ClearStationSetup {
            get {
                return ResourceManager.GetString("HASetupMessage_ClearStationSetup", resourceCulture);
            }
        }
        
        internal static string HASetupTitle {
            get {
                return ResourceManager.GetString("HASetupTitle", resourceCulture);
            }
        }
        
        internal static string HASetupTitle_HA0 {
            get {
                return ResourceManager.GetString("HASetupTitle_HA0", resourceCulture);
            }
        }
        
        internal static string HASetupTitle_HAInput {
            get {
                return ResourceManager.GetString("HASetupTitle_HAInput", resourceCulture);
            }
        }
        
        internal static string Items_Ave {
            get {
                return ResourceManager.GetString("Items_Ave", resourceCulture);
            }
        }
        
        internal static string Items_AZ {
            get {
                return ResourceManager.GetString("Items_AZ", resourceCulture);
            }
        }
        
        internal static string Items_Continuance {
            get {
                return ResourceManager.GetString("Items_Continuance", resourceCulture);
            }
        }
        
        internal static string Items_dHA {
            get {
                return ResourceManager.GetString("Items_dHA", resourceCulture);
            }
        }
        
        internal static string Items_HA {
            get {
                return ResourceManager.GetString("Items_HA", resourceCulture);
            }
        }
        
        internal static string Items_HD {
            get {
                return ResourceManager.GetString("Items_HD", resourceCulture);
            }
        }
        
        internal static string Items_HL {
            get {
                return ResourceManager.GetString("Items_HL", resourceCulture);
            }
        }
        
        internal static string Items_Lat {
            get {
                return ResourceManager.GetString("Items_Lat", resourceCulture);
            }
        }
        
        internal static string Items_Lon {
            get {
                return ResourceManager.GetString("Items_Lon", resourceCulture);
            }
        }
        
        internal static string Items_Radiation {
            get {
                return ResourceManager.GetString("Items_Radiation", resourceCulture);
            }
        }
        
        internal static string Items_rGD {
            get {
                return ResourceManager.GetString("Items_rGD", resourceCulture);
            }
        }
        
        internal static string Items_rHA {
            get {
                return ResourceManager.GetString("Items_rHA", resourceCulture);
            }
        }
        
        internal static string Items_rHD {
            get {
                return ResourceManager.GetString("Items_rHD", resourceCulture);
            }
        }
        
        internal static string Items_rSD {
            get {
                return ResourceManager.GetString("Items_rSD", resourceCulture);
            }
        }
        
        internal static string Items_rVD {
            get {
                return ResourceManager.GetString("Items_rVD", resourceCulture);
            }
        }
        
        internal static string Items_rVP {
            get {
                return ResourceManager.GetString("Items_rVP", resourceCulture);
            }
        }
        
        internal static string Items_SD {
            get {
                return ResourceManager.GetString("Items_SD", resourceCulture);
            }
        }
        
        internal static string Items_SD1 {
            get {
                return ResourceManager.GetString("Items_SD1", resourceCulture);
            }
        }
        
        internal static string Items_SD2 {
            get {
                return ResourceManager.GetString("Items_SD2", resourceCulture);
            }
        }
        
        internal static string Items_StakeoutFrontBack {
            get {
                return ResourceManager.GetString("Items_StakeoutFrontBack", resourceCulture);
            }
        }
        
        internal static string Items_StakeoutRightLeft {
            get {
                return ResourceManager.GetString("Items_StakeoutRightLeft", resourceCulture);
            }
        }
        
        internal static string Items_StakeoutUpDown {
            get {
                return ResourceManager.GetString("Items_StakeoutUpDown", resourceCulture);
            }
        }
        
        internal static string Items_VA {
            get {
                return ResourceManager.GetString("Items_VA", resourceCulture);
            }
        }
        
        internal static string Items_VD {
            get {
                return ResourceManager.GetString("Items_VD", resourceCulture);
            }
        }
        
        internal static string Items_VP {
            get {
                return ResourceManager.GetString("Items_VP", resourceCulture);
            }
        }
        
        internal static string Items_WgsHgt {
            get {
                return ResourceManager.GetString("Items_WgsHgt", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_CRCorrection {
            get {
                return ResourceManager.GetString("JobManagerDetail_CRCorrection", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_JobName {
            get {
                return ResourceManager.GetString("JobManagerDetail_JobName", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_JobType {
            get {
                return ResourceManager.GetString("JobManagerDetail_JobType", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_MapScale {
            get {
                return ResourceManager.GetString("JobManagerDetail_MapScale", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_ProjectionCorrection {
            get {
                return ResourceManager.GetString("JobManagerDetail_ProjectionCorrection", resourceCulture);
            }
        }
        
        internal static string JobManagerDetail_SchemaVersion {
            get {
                return ResourceManager.GetString("JobManagerDetail_SchemaVersion", resourceCulture);
            }
        }
        
        internal static string JobManagerJobType_Normal {
            get {
                return ResourceManager.GetString("JobManagerJobType_Normal", resourceCulture);
            }
        }
        
        internal static string JobManagerJobType_TSForm {
            get {
                return ResourceManager.GetString("JobManagerJobType_TSForm", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_AlreadyJobChange {
            get {
                return ResourceManager.GetString("JobManagerMessage_AlreadyJobChange", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_AlreadyJobExist {
            get {
                return ResourceManager.GetString("JobManagerMessage_AlreadyJobExist", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_CanNOTImportSchemaVer4 {
            get {
                return ResourceManager.GetString("JobManagerMessage_CanNOTImportSchemaVer4", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_ConfirmImportMsrPntCoord {
            get {
                return ResourceManager.GetString("JobManagerMessage_ConfirmImportMsrPntCoord", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_DifferCurrentAndControl {
            get {
                return ResourceManager.GetString("JobManagerMessage_DifferCurrentAndControl", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_ExceptionDesignData {
            get {
                return ResourceManager.GetString("JobManagerMessage_ExceptionDesignData", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_FailChangeJobName {
            get {
                return ResourceManager.GetString("JobManagerMessage_FailChangeJobName", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_FaildCreateJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_FaildCreateJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_LogRepair {
            get {
                return ResourceManager.GetString("JobManagerMessage_LogRepair", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_MissingXmlItem {
            get {
                return ResourceManager.GetString("JobManagerMessage_MissingXmlItem", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_NotPermitChangeNameOfSelectJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_NotPermitChangeNameOfSelectJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_NotPermitDeleteOfSelectJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_NotPermitDeleteOfSelectJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_NotPermitSelectControlJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_NotPermitSelectControlJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_NotPermitSetControlOfSelectJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_NotPermitSetControlOfSelectJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_ScaleCorrFailCalc {
            get {
                return ResourceManager.GetString("JobManagerMessage_ScaleCorrFailCalc", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_ScaleCorrOtherOne {
            get {
                return ResourceManager.GetString("JobManagerMessage_ScaleCorrOtherOne", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_ScaleCorrOverRange {
            get {
                return ResourceManager.GetString("JobManagerMessage_ScaleCorrOverRange", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_SetControlJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_SetControlJob", resourceCulture);
            }
        }
        
        internal static string JobManagerMessage_StopControlJob {
            get {
                return ResourceManager.GetString("JobManagerMessage_StopControlJob", resourceCulture);
            }
        }
        
        internal static string JobManagerPointDspStyle_CumulativeDist {
            get {
                return ResourceManager.GetString("JobManagerPointDspStyle_CumulativeDist", resourceCulture);
            }
        }
        
        internal static string JobManagerPointDspStyle_NO_AddDist {
            get {
                return ResourceManager.GetString("JobManagerPointDspStyle_NO_AddDist", resourceCulture);
            }
        }
        
        internal static string JobManagerPointDspStyle_SP_CumulativeDist {
            get {
                return ResourceManager.GetString("JobManagerPointDspStyle_SP_CumulativeDist", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_BC {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_BC", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_EC {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_EC", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_IP {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_IP", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_KA {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_KA", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_KE {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_KE", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_NO {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_NO", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_SP {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_SP", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_Title {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_Title", resourceCulture);
            }
        }
        
        internal static string JobManagerPointPrefix_Type {
            get {
                return ResourceManager.GetString("JobManagerPointPrefix_Type", resourceCulture);
            }
        }
        
        internal static string JobManagerTitle_Create {
            get {
                return ResourceManager.GetString("JobManagerTitle_Create", resourceCulture);
            }
        }
        
        internal static string JobManagerTitle_Detail {
            get {
                return ResourceManager.GetString("JobManagerTitle_Detail", resourceCulture);
            }
        }
        
        internal static string JobManagerTitle_Edit {
            get {
                return ResourceManager.GetString("JobManagerTitle_Edit", resourceCulture);
            }
        }
        
        internal static string JobManagerTitle_Select {
            get {
                return ResourceManager.GetString("JobManagerTitle_Select", resourceCulture);
            }
        }
        
        internal static string JobManagerViewTitle_NewJobName {
            get {
                return ResourceManager.GetString("JobManagerViewTitle_NewJobName", resourceCulture);
            }
        }
        
        internal static string JobManagerViewTitle_XmlFile {
            get {
                return ResourceManager.GetString("JobManagerViewTitle_XmlFile", resourceCulture);
            }
        }
        
        internal static string JobRestorationMessage_Completed {
            get {
                return ResourceManager.GetString("JobRestorationMessage_Completed", resourceCulture);
            }
        }
        
        internal static string JobRestorationMessage_FileNotFound {
            get {
                return ResourceManager.GetString("JobRestorationMessage_FileNotFound", resourceCulture);
            }
        }
        
        internal static string JobRestorationMessage_Over24H {
            get {
                return ResourceManager.GetString("JobRestorationMessage_Over24H", resourceCulture);
            }
        }
        
        internal static string JobRestorationMessage_Restoration {
            get {
                return ResourceManager.GetString("JobRestorationMessage_Restoration", resourceCulture);
            }
        }
        
        internal static string JobRestorationTitle {
            get {
                return ResourceManager.GetString("JobRestorationTitle", resourceCulture);
            }
        }
        
        internal static string ListView_Left {
            get {
                return ResourceManager.GetString("ListView_Left", resourceCulture);
            }
        }
        
        internal static string ListView_Right {
            get {
                return ResourceManager.GetString("ListView_Right", resourceCulture);
            }
        }
        
        internal static string LogClassAll {
            get {
                return ResourceManager.GetString("LogClassAll", resourceCulture);
            }
        }
        
        internal static string LogFamilyAll {
            get {
                return ResourceManager.GetString("LogFamilyAll", resourceCulture);
            }
        }
        
        internal static string LogNothig {
            get {
                return ResourceManager.GetString("LogNothig", resourceCulture);
            }
        }
        
        internal static string LogSettings_Category {
            get {
                return ResourceManager.GetString("LogSettings_Category", resourceCulture);
            }
        }
        
        internal static string LogSettings_CategoryCogo {
            get {
                return ResourceManager.GetString("LogSettings_CategoryCogo", resourceCulture);
            }
        }
        
        internal static string LogSettings_CategoryMeasure {
            get {
                return ResourceManager.GetString("LogSettings_CategoryMeasure", resourceCulture);
            }
        }
        
        internal static string LogSettings_CategoryStakeout {
            get {
                return ResourceManager.GetString("LogSettings_CategoryStakeout", resourceCulture);
            }
        }
        
        internal static string LogSettings_Item {
            get {
                return ResourceManager.GetString("LogSettings_Item", resourceCulture);
            }
        }
        
        internal static string LogSettings_Span {
            get {
                return ResourceManager.GetString("LogSettings_Span", resourceCulture);
            }
        }
        
        internal static string LogSettings_SpanAll {
            get {
                return ResourceManager.GetString("LogSettings_SpanAll", resourceCulture);
            }
        }
        
        internal static string LogSettings_SpanToday {
            get {
                return ResourceManager.GetString("LogSettings_SpanToday", resourceCulture);
            }
        }
        
        internal static string LogSettings_SpanWeek {
            get {
                return ResourceManager.GetString("LogSettings_SpanWeek", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo {
            get {
                return ResourceManager.GetString("MainMenu_Cogo", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_AngDist {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_AngDist", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_Area {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_Area", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_Division {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_Division", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_Intersection {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_Intersection", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_Offset {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_Offset", resourceCulture);
            }
        }
        
        internal static string MainMenu_Cogo_RoadCalc {
            get {
                return ResourceManager.GetString("MainMenu_Cogo_RoadCalc", resourceCulture);
            }
        }
        
        internal static string MainMenu_GNSSCalibration {
            get {
                return ResourceManager.GetString("MainMenu_GNSSCalibration", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job {
            get {
                return ResourceManager.GetString("MainMenu_Job", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_Coordinate {
            get {
                return ResourceManager.GetString("MainMenu_Job_Coordinate", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_DataIO {
            get {
                return ResourceManager.GetString("MainMenu_Job_DataIO", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_DesignData {
            get {
                return ResourceManager.GetString("MainMenu_Job_DesignData", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_JobSelect {
            get {
                return ResourceManager.GetString("MainMenu_Job_JobSelect", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_Log {
            get {
                return ResourceManager.GetString("MainMenu_Job_Log", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_ObservationData {
            get {
                return ResourceManager.GetString("MainMenu_Job_ObservationData", resourceCulture);
            }
        }
        
        internal static string MainMenu_Job_RoadSelect {
            get {
                return ResourceManager.GetString("MainMenu_Job_RoadSelect", resourceCulture);
            }
        }
        
        internal static string MainMenu_MenuItemDisconnect {
            get {
                return ResourceManager.GetString("MainMenu_MenuItemDisconnect", resourceCulture);
            }
        }
        
        internal static string MainMenu_MenuItemProgramInfo {
            get {
                return ResourceManager.GetString("MainMenu_MenuItemProgramInfo", resourceCulture);
            }
        }

        internal static string MainMenu_MenuItemRestart {
            get {
                return ResourceManager.GetString("MainMenu_MenuItemRestart", resourceCulture);
            }
        }

        internal static string MainMenu_MenuItemShutdown {
            get {
                return ResourceManager.GetString("MainMenu_MenuItemShutdown", resourceCulture);
            }
        }
        
        internal static string MainMenu_MenuItemVersion {
            get {
                return ResourceManager.GetString("MainMenu_MenuItemVersion", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_AngDist {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_AngDist", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_BatterRail {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_BatterRail", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_Coord {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_Coord", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_Corner {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_Corner", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_Division {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_Division", resourceCulture);
            }
        }
        
        internal static string MainMenu_Stakeout_Offset {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_Offset", resourceCulture);
            }
        }

        internal static string MainMenu_Stakeout_Road {
            get {
                return ResourceManager.GetString("MainMenu_Stakeout_Road", resourceCulture);
            }
        }
        
        internal static string MainMenu_StationSetup {
            get {
                return ResourceManager.GetString("MainMenu_StationSetup", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey {
            get {
                return ResourceManager.GetString("MainMenu_Survey", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_AsBuilt {
            get {
                return ResourceManager.GetString("MainMenu_Survey_AsBuilt", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_Basic {
            get {
                return ResourceManager.GetString("MainMenu_Survey_Basic", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_FormCtrl {
            get {
                return ResourceManager.GetString("MainMenu_Survey_FormCtrl", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_Offset {
            get {
                return ResourceManager.GetString("MainMenu_Survey_Offset", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_Remote {
            get {
                return ResourceManager.GetString("MainMenu_Survey_Remote", resourceCulture);
            }
        }

        internal static string MainMenu_Survey_Slope {
            get {
                return ResourceManager.GetString("MainMenu_Survey_Slope", resourceCulture);
            }
        }

        internal static string MainMenu_Survey_Tsuikai {
            get {
                return ResourceManager.GetString("MainMenu_Survey_Tsuikai", resourceCulture);
            }
        }
        
        internal static string MainMenu_Survey_XSection {
            get {
                return ResourceManager.GetString("MainMenu_Survey_XSection", resourceCulture);
            }
        }
        
        internal static string MainMenu_Title {
            get {
                return ResourceManager.GetString("MainMenu_Title", resourceCulture);
            }
        }
        
        internal static string MainMenu_TransferCoord {
            get {
                return ResourceManager.GetString("MainMenu_TransferCoord", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility {
            get {
                return ResourceManager.GetString("MainMenu_Utility", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_AppSett {
            get {
                return ResourceManager.GetString("MainMenu_Utility_AppSett", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_ChangeInstrument {
            get {
                return ResourceManager.GetString("MainMenu_Utility_ChangeInstrument", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_CommSett {
            get {
                return ResourceManager.GetString("MainMenu_Utility_CommSett", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_HardSett {
            get {
                return ResourceManager.GetString("MainMenu_Utility_HardSett", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_HardSettGNSS {
            get {
                return ResourceManager.GetString("MainMenu_Utility_HardSettGNSS", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_InitSett {
            get {
                return ResourceManager.GetString("MainMenu_Utility_InitSett", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_RegCode {
            get {
                return ResourceManager.GetString("MainMenu_Utility_RegCode", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_RegString {
            get {
                return ResourceManager.GetString("MainMenu_Utility_RegString", resourceCulture);
            }
        }
        
        internal static string MainMenuMessage_ChangePassCodeReboot {
            get {
                return ResourceManager.GetString("MainMenuMessage_ChangePassCodeReboot", resourceCulture);
            }
        }
        
        internal static string MainMenuMessage_Disconnect {
            get {
                return ResourceManager.GetString("MainMenuMessage_Disconnect", resourceCulture);
            }
        }
        
        internal static string MainMenuMessage_EndAplication {
            get {
                return ResourceManager.GetString("MainMenuMessage_EndAplication", resourceCulture);
            }
        }
        
        internal static string MainMenuMessage_Restart {
            get {
                return ResourceManager.GetString("MainMenuMessage_Restart", resourceCulture);
            }
        }
        
        internal static string MainMenuMessage_SelectJob {
            get {
                return ResourceManager.GetString("MainMenuMessage_SelectJob", resourceCulture);
            }
        }
    }
}
