namespace ObveDex.Mobile.App.Properties {
    public partial class Resources {
        
        internal static string SurveyFormCtrlMessage_SelectControledData {
            get {
                return ResourceManager.GetString("SurveyFormCtrlMessage_SelectControledData", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlMessage_SelectSurveyXSection {
            get {
                return ResourceManager.GetString("SurveyFormCtrlMessage_SelectSurveyXSection", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlMessage_StartNormalJob {
            get {
                return ResourceManager.GetString("SurveyFormCtrlMessage_StartNormalJob", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlMessage_UseInOtherFunc {
            get {
                return ResourceManager.GetString("SurveyFormCtrlMessage_UseInOtherFunc", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlMessage_UseInOtherMeasure {
            get {
                return ResourceManager.GetString("SurveyFormCtrlMessage_UseInOtherMeasure", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlSectionType_ByInspector {
            get {
                return ResourceManager.GetString("SurveyFormCtrlSectionType_ByInspector", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlSectionType_BySupervisor {
            get {
                return ResourceManager.GetString("SurveyFormCtrlSectionType_BySupervisor", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlSectionType_Controled {
            get {
                return ResourceManager.GetString("SurveyFormCtrlSectionType_Controled", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlSectionType_QualityInspection {
            get {
                return ResourceManager.GetString("SurveyFormCtrlSectionType_QualityInspection", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlXSection_Measured {
            get {
                return ResourceManager.GetString("SurveyFormCtrlXSection_Measured", resourceCulture);
            }
        }
        
        internal static string SurveyFormCtrlXSection_UnMeasured {
            get {
                return ResourceManager.GetString("SurveyFormCtrlXSection_UnMeasured", resourceCulture);
            }
        }
        
        internal static string SurveyLineOffset_OffsetLength {
            get {
                return ResourceManager.GetString("SurveyLineOffset_OffsetLength", resourceCulture);
            }
        }
        
        internal static string SurveyLineOffset_OffsetWidth {
            get {
                return ResourceManager.GetString("SurveyLineOffset_OffsetWidth", resourceCulture);
            }
        }
        
        internal static string SurveyLineOffsetTitle {
            get {
                return ResourceManager.GetString("SurveyLineOffsetTitle", resourceCulture);
            }
        }
        
        internal static string SurveyOffsetSubMenu_Curve {
            get {
                return ResourceManager.GetString("SurveyOffsetSubMenu_Curve", resourceCulture);
            }
        }
        
        internal static string SurveyOffsetSubMenu_Line {
            get {
                return ResourceManager.GetString("SurveyOffsetSubMenu_Line", resourceCulture);
            }
        }
        
        internal static string SurveyRemote_Height_Calc {
            get {
                return ResourceManager.GetString("SurveyRemote_Height_Calc", resourceCulture);
            }
        }
        
        internal static string SurveyRemote_Height_RefPoint {
            get {
                return ResourceManager.GetString("SurveyRemote_Height_RefPoint", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionSubMenuCoord_Help {
            get {
                return ResourceManager.GetString("SurveyXSectionSubMenuCoord_Help", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionSubMenuRoad_Help1 {
            get {
                return ResourceManager.GetString("SurveyXSectionSubMenuRoad_Help1", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionSubMenuRoad_Help2 {
            get {
                return ResourceManager.GetString("SurveyXSectionSubMenuRoad_Help2", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionSubMenuWidth_Help {
            get {
                return ResourceManager.GetString("SurveyXSectionSubMenuWidth_Help", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_BSType {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_BSType", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_Direction {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_Direction", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_DirectionBSLeft {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_DirectionBSLeft", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_DirectionBSRight {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_DirectionBSRight", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_DirectionInstrumentLeft {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_DirectionInstrumentLeft", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_DirectionInstrumentRight {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_DirectionInstrumentRight", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_HeightRefCoord {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_HeightRefCoord", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_HeightRefCoordType {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_HeightRefCoordType", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_HeightStakeBS {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_HeightStakeBS", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_HeightStakeInstrument {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_HeightStakeInstrument", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_InstPosition {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_InstPosition", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_InstPositionOther {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_InstPositionOther", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_InstPositionXSection {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_InstPositionXSection", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_MeasureSettings {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_MeasureSettings", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointType {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointType", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeBenchMark {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeBenchMark", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeCenter {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeCenter", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeContinious {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeContinious", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypePole {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypePole", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypePrev {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypePrev", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeRegular {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeRegular", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeTP {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeTP", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeTurningPoint {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeTurningPoint", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PointTypeWidth {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PointTypeWidth", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_PoleManage {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_PoleManage", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_StationChange {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_StationChange", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_StationNextXSection {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_StationNextXSection", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidth_TPSelect {
            get {
                return ResourceManager.GetString("SurveyXSectionWidth_TPSelect", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_EndSurvey {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_EndSurvey", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_EndSurveyCenter {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_EndSurveyCenter", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_EndSurveyStation {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_EndSurveyStation", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_NoMoreCreateTP {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_NoMoreCreateTP", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_NotDeleteBMPoint {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_NotDeleteBMPoint", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_NotDeleteBS {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_NotDeleteBS", resourceCulture);
            }
        }
        
        internal static string SurveyXSectionWidthMessage_NotDeleteRefPoint {
            get {
                return ResourceManager.GetString("SurveyXSectionWidthMessage_NotDeleteRefPoint", resourceCulture);
            }
        }
        
        internal static string TargetSet_Accuracy {
            get {
                return ResourceManager.GetString("TargetSet_Accuracy", resourceCulture);
            }
        }
        
        internal static string TargetSet_AccuracyAccurate {
            get {
                return ResourceManager.GetString("TargetSet_AccuracyAccurate", resourceCulture);
            }
        }
        
        internal static string TargetSet_AccuracyCoarse {
            get {
                return ResourceManager.GetString("TargetSet_AccuracyCoarse", resourceCulture);
            }
        }
        
        internal static string TargetSet_AccuracyNormal {
            get {
                return ResourceManager.GetString("TargetSet_AccuracyNormal", resourceCulture);
            }
        }
        
        internal static string TargetSet_AverageCount {
            get {
                return ResourceManager.GetString("TargetSet_AverageCount", resourceCulture);
            }
        }
        
        internal static string TargetSet_Contious {
            get {
                return ResourceManager.GetString("TargetSet_Contious", resourceCulture);
            }
        }
        
        internal static string TargetSet_HT {
            get {
                return ResourceManager.GetString("TargetSet_HT", resourceCulture);
            }
        }
        
        internal static string TargetSet_PrismConst {
            get {
                return ResourceManager.GetString("TargetSet_PrismConst", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordType {
            get {
                return ResourceManager.GetString("TargetSet_RecordType", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeCheck {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeCheck", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeCheckGNSS {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeCheckGNSS", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeManual {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeManual", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeManualGNSS {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeManualGNSS", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeRecord {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeRecord", resourceCulture);
            }
        }
        
        internal static string TargetSet_RecordTypeRecordGNSS {
            get {
                return ResourceManager.GetString("TargetSet_RecordTypeRecordGNSS", resourceCulture);
            }
        }
        
        internal static string TargetSet_Target {
            get {
                return ResourceManager.GetString("TargetSet_Target", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypeDirectReflection {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypeDirectReflection", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypeMT1000 {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypeMT1000", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypePrism {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypePrism", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypePrism360 {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypePrism360", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypeRefSheet {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypeRefSheet", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypeT360LED {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypeT360LED", resourceCulture);
            }
        }
        
        internal static string TargetSet_TargetTypeT360SL_LED {
            get {
                return ResourceManager.GetString("TargetSet_TargetTypeT360SL_LED", resourceCulture);
            }
        }
        
        internal static string TSMeasure_MeasureSetting {
            get {
                return ResourceManager.GetString("TSMeasure_MeasureSetting", resourceCulture);
            }
        }
        
        internal static string TSPOSITION_NOTFOUND {
            get {
                return ResourceManager.GetString("TSPOSITION_NOTFOUND", resourceCulture);
            }
        }
        
        internal static string UserXSectionMeasureTitle {
            get {
                return ResourceManager.GetString("UserXSectionMeasureTitle", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_1 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_1", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_2 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_2", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_3 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_3", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_4 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_4", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_5 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_5", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_6 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_6", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_7 {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_7", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_Progress {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_Progress", resourceCulture);
            }
        }
        
        internal static string UtilityBiasCalibration_Title {
            get {
                return ResourceManager.GetString("UtilityBiasCalibration_Title", resourceCulture);
            }
        }
        
        internal static string UtilityBluetoothSearchMessage_PressRadioButton {
            get {
                return ResourceManager.GetString("UtilityBluetoothSearchMessage_PressRadioButton", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_Complete {
            get {
                return ResourceManager.GetString("UtilityCalibration_Complete", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_End {
            get {
                return ResourceManager.GetString("UtilityCalibration_End", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_Failed {
            get {
                return ResourceManager.GetString("UtilityCalibration_Failed", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_Init {
            get {
                return ResourceManager.GetString("UtilityCalibration_Init", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_Start {
            get {
                return ResourceManager.GetString("UtilityCalibration_Start", resourceCulture);
            }
        }
        
        internal static string UtilityCalibration_Step {
            get {
                return ResourceManager.GetString("UtilityCalibration_Step", resourceCulture);
            }
        }
        
        internal static string UtilityCalibrationMessage_Antenna {
            get {
                return ResourceManager.GetString("UtilityCalibrationMessage_Antenna", resourceCulture);
            }
        }
        
        internal static string UtilityChangeInstrument_InstrumnetStyle {
            get {
                return ResourceManager.GetString("UtilityChangeInstrument_InstrumnetStyle", resourceCulture);
            }
        }
        
        internal static string UtilityChangeInstrument_TypeGNSS {
            get {
                return ResourceManager.GetString("UtilityChangeInstrument_TypeGNSS", resourceCulture);
            }
        }
        
        internal static string UtilityChangeInstrument_TypeTS {
            get {
                return ResourceManager.GetString("UtilityChangeInstrument_TypeTS", resourceCulture);
            }
        }
        
        internal static string UtilityGNSSLimit_GALILEO {
            get {
                return ResourceManager.GetString("UtilityGNSSLimit_GALILEO", resourceCulture);
            }
        }
        
        internal static string UtilityGNSSLimit_GLONASS {
            get {
                return ResourceManager.GetString("UtilityGNSSLimit_GLONASS", resourceCulture);
            }
        }
        
        internal static string UtilityGNSSLimit_GPSL1L2 {
            get {
                return ResourceManager.GetString("UtilityGNSSLimit_GPSL1L2", resourceCulture);
            }
        }
        
        internal static string UtilityGNSSLimit_GPSL5 {
            get {
                return ResourceManager.GetString("UtilityGNSSLimit_GPSL5", resourceCulture);
            }
        }
        
        internal static string UtilityGNSSLimit_QZSS {
            get {
                return ResourceManager.GetString("UtilityGNSSLimit_QZSS", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareCalibSettingBubble_Interval {
            get {
                return ResourceManager.GetString("UtilityHardwareCalibSettingBubble_Interval", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareCalibSettingBubble_LastAdjustment {
            get {
                return ResourceManager.GetString("UtilityHardwareCalibSettingBubble_LastAdjustment", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareCalibSettingBubble_Title {
            get {
                return ResourceManager.GetString("UtilityHardwareCalibSettingBubble_Title", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_AntennaInfo {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_AntennaInfo", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_IMU {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_IMU", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_InstrumentInfo {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_InstrumentInfo", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_InstrumentInfoAbelableBase {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_InstrumentInfoAbelableBase", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_InstrumentInfoAbelableRover {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_InstrumentInfoAbelableRover", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_InstrumentInfoAbelableSatellite {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_InstrumentInfoAbelableSatellite", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_Reset {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_Reset", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareGNSS_SkyPlot {
            get {
                return ResourceManager.GetString("UtilityHardwareGNSS_SkyPlot", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSearch_HA {
            get {
                return ResourceManager.GetString("UtilityHardwareSearch_HA", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSearch_VA {
            get {
                return ResourceManager.GetString("UtilityHardwareSearch_VA", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSearchMessage_Failed {
            get {
                return ResourceManager.GetString("UtilityHardwareSearchMessage_Failed", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSearchMessage_FailedNonPrism {
            get {
                return ResourceManager.GetString("UtilityHardwareSearchMessage_FailedNonPrism", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSearchMessage_Succsess {
            get {
                return ResourceManager.GetString("UtilityHardwareSearchMessage_Succsess", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_AutoFocus {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_AutoFocus", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_Autolock {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_Autolock", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_Battery {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_Battery", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_LaserPointer {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_LaserPointer", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_ReticleLight {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_ReticleLight", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_ReticleLightLevel1 {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_ReticleLightLevel1", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_ReticleLightLevel2 {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_ReticleLightLevel2", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_ReticleLightLevel3 {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_ReticleLightLevel3", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_ReticleLightOff {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_ReticleLightOff", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsItem_TrackLight {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsItem_TrackLight", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_AutoLock {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_AutoLock", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_BubbleOverRange {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_BubbleOverRange", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_LaserPointer {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_LaserPointer", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_LockAndGo {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_LockAndGo", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_NonPri {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_NonPri", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingsMessage_TrackLight {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingsMessage_TrackLight", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingSubMenu_Bubble {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingSubMenu_Bubble", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingSubMenu_Demo {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingSubMenu_Demo", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingSubMenu_JoyStick {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingSubMenu_JoyStick", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingSubMenu_LockAndGo {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingSubMenu_LockAndGo", resourceCulture);
            }
        }
        
        internal static string UtilityHardwareSettingSubMenu_Search {
            get {
                return ResourceManager.GetString("UtilityHardwareSettingSubMenu_Search", resourceCulture);
            }
        }
        
        internal static string UtilityIMUCalibration_Unaligned {
            get {
                return ResourceManager.GetString("UtilityIMUCalibration_Unaligned", resourceCulture);
            }
        }
        
        internal static string UtilityIMUTiltSensorCalibration_1 {
            get {
                return ResourceManager.GetString("UtilityIMUTiltSensorCalibration_1", resourceCulture);
            }
        }
        
        internal static string UtilityIMUTiltSensorCalibration_Coarse {
            get {
                return ResourceManager.GetString("UtilityIMUTiltSensorCalibration_Coarse", resourceCulture);
            }
        }
        
        internal static string UtilityIMUTiltSensorCalibration_Doing {
            get {
                return ResourceManager.GetString("UtilityIMUTiltSensorCalibration_Doing", resourceCulture);
            }
        }
        
        internal static string UtilityIMUTiltSensorCalibration_Fine {
            get {
                return ResourceManager.GetString("UtilityIMUTiltSensorCalibration_Fine", resourceCulture);
            }
        }
        
        internal static string UtilityIMUTiltSensorCalibration_Title {
            get {
                return ResourceManager.GetString("UtilityIMUTiltSensorCalibration_Title", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettAngle_0DirectionHA {
            get {
                return ResourceManager.GetString("UtilityInitSettAngle_0DirectionHA", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettAngle_0DirectionHA_North {
            get {
                return ResourceManager.GetString("UtilityInitSettAngle_0DirectionHA_North", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettAngle_0DirectionVA {
            get {
                return ResourceManager.GetString("UtilityInitSettAngle_0DirectionVA", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettAngle_0DirectionVA_Horizontal {
            get {
                return ResourceManager.GetString("UtilityInitSettAngle_0DirectionVA_Horizontal", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettAngle_0DirectionVA_Top {
            get {
                return ResourceManager.GetString("UtilityInitSettAngle_0DirectionVA_Top", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_CoordSys {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_CoordSys", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_CoordSysMathXYZ {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_CoordSysMathXYZ", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_CoordSysSurveyNEZ {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_CoordSysSurveyNEZ", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_CoordSysSurveyXYZ {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_CoordSysSurveyXYZ", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_Order {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_Order", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_OrderXYZ {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_OrderXYZ", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettCoord_OrderZXY {
            get {
                return ResourceManager.GetString("UtilityInitSettCoord_OrderZXY", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettDisplay_Angle {
            get {
                return ResourceManager.GetString("UtilityInitSettDisplay_Angle", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettDisplay_Distance {
            get {
                return ResourceManager.GetString("UtilityInitSettDisplay_Distance", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettMeasure_Way {
            get {
                return ResourceManager.GetString("UtilityInitSettMeasure_Way", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettMeasure_WayDebug {
            get {
                return ResourceManager.GetString("UtilityInitSettMeasure_WayDebug", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettMeasure_WayRelease {
            get {
                return ResourceManager.GetString("UtilityInitSettMeasure_WayRelease", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettModel_JPGradeClass1 {
            get {
                return ResourceManager.GetString("UtilityInitSettModel_JPGradeClass1", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettModel_JPGradeClass2 {
            get {
                return ResourceManager.GetString("UtilityInitSettModel_JPGradeClass2", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettModel_JPGradeClass3 {
            get {
                return ResourceManager.GetString("UtilityInitSettModel_JPGradeClass3", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettModel_Regist {
            get {
                return ResourceManager.GetString("UtilityInitSettModel_Regist", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettRecord_DisplayCode {
            get {
                return ResourceManager.GetString("UtilityInitSettRecord_DisplayCode", resourceCulture);
            }
        }
    }
}
