namespace ObveDex.Mobile.App.Properties {
    partial class Resources {
        
        internal static string CommonCaption_0Set {
            get {
                return ResourceManager.GetString("CommonCaption_0Set", resourceCulture);
            }
        }
        
        internal static string CommonCaption_Search {
            get {
                return ResourceManager.GetString("CommonCaption_Search", resourceCulture);
            }
        }
        
        internal static string CommonItem_PointName {
            get {
                return ResourceManager.GetString("CommonItem_PointName", resourceCulture);
            }
        }
        
        internal static string CommonItem_RoadName {
            get {
                return ResourceManager.GetString("CommonItem_RoadName", resourceCulture);
            }
        }
        
        internal static string CommonItem_XSectionMeasure {
            get {
                return ResourceManager.GetString("CommonItem_XSectionMeasure", resourceCulture);
            }
        }
        
        internal static string DCExceptionMes_ErrorAddToDB {
            get {
                return ResourceManager.GetString("DCExceptionMes_ErrorAddToDB", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_Compass {
            get {
                return ResourceManager.GetString("MainMenu_Utility_Compass", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_Initialization {
            get {
                return ResourceManager.GetString("MainMenu_Utility_Initialization", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_Joystick {
            get {
                return ResourceManager.GetString("MainMenu_Utility_Joystick", resourceCulture);
            }
        }
        
        internal static string MainMenu_Utility_TransCoord {
            get {
                return ResourceManager.GetString("MainMenu_Utility_TransCoord", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettRecord_Guide {
            get {
                return ResourceManager.GetString("UtilityInitSettRecord_Guide", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettRecord_PointIncrease {
            get {
                return ResourceManager.GetString("UtilityInitSettRecord_PointIncrease", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettStationSetup_WayDebug {
            get {
                return ResourceManager.GetString("UtilityInitSettStationSetup_WayDebug", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettStationSetup_WayRelease {
            get {
                return ResourceManager.GetString("UtilityInitSettStationSetup_WayRelease", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Angle {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Angle", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Coord {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Coord", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Corr {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Corr", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Disp {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Disp", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Model {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Model", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Ranging {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Ranging", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Record {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Record", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettTab_Unit {
            get {
                return ResourceManager.GetString("UtilityInitSettTab_Unit", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_Angle {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_Angle", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_AngleDMS {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_AngleDMS", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_AngleGon {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_AngleGon", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_AngleMil {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_AngleMil", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_Distance {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_Distance", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_DistanceIFeet {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_DistanceIFeet", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_DistanceMeter {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_DistanceMeter", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_DistanceUFeet {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_DistanceUFeet", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_Pressure {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_Pressure", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_PressureHechtPascal {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_PressureHechtPascal", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_PressureInchHg {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_PressureInchHg", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_PressureMillimeterHg {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_PressureMillimeterHg", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_Temperature {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_Temperature", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_TemperatureCelsius {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_TemperatureCelsius", resourceCulture);
            }
        }
        
        internal static string UtilityInitSettUnit_TemperatureFahrenheit {
            get {
                return ResourceManager.GetString("UtilityInitSettUnit_TemperatureFahrenheit", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibrationMessage_Reset {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibrationMessage_Reset", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_1 {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_1", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_2 {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_2", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Clockwise {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Clockwise", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Counterclockwise {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Counterclockwise", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Guide {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Guide", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Reset {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Reset", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Start {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Start", resourceCulture);
            }
        }
        
        internal static string UtilityMechanicalMisalignmentCalibration_Title {
            get {
                return ResourceManager.GetString("UtilityMechanicalMisalignmentCalibration_Title", resourceCulture);
            }
        }
        
        internal static string UtilityRotateTab_Angle {
            get {
                return ResourceManager.GetString("UtilityRotateTab_Angle", resourceCulture);
            }
        }
        
        internal static string UtilityRotateTab_Coord {
            get {
                return ResourceManager.GetString("UtilityRotateTab_Coord", resourceCulture);
            }
        }
        
        internal static string UtilitySetting_Antenna {
            get {
                return ResourceManager.GetString("UtilitySetting_Antenna", resourceCulture);
            }
        }
        
        internal static string UtilityTiltSensorCalibration_Title {
            get {
                return ResourceManager.GetString("UtilityTiltSensorCalibration_Title", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_ConvertParameter {
            get {
                return ResourceManager.GetString("UtilityTransCoord_ConvertParameter", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_Empty {
            get {
                return ResourceManager.GetString("UtilityTransCoord_Empty", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_Enable {
            get {
                return ResourceManager.GetString("UtilityTransCoord_Enable", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_ErrorMes {
            get {
                return ResourceManager.GetString("UtilityTransCoord_ErrorMes", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_HDiff {
            get {
                return ResourceManager.GetString("UtilityTransCoord_HDiff", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_HOffset {
            get {
                return ResourceManager.GetString("UtilityTransCoord_HOffset", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_H_Enable {
            get {
                return ResourceManager.GetString("UtilityTransCoord_H_Enable", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_H_Enable_Mes {
            get {
                return ResourceManager.GetString("UtilityTransCoord_H_Enable_Mes", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_KnownPoint {
            get {
                return ResourceManager.GetString("UtilityTransCoord_KnownPoint", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_KnownPointList {
            get {
                return ResourceManager.GetString("UtilityTransCoord_KnownPointList", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_NoneSetting {
            get {
                return ResourceManager.GetString("UtilityTransCoord_NoneSetting", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_ObsPoint {
            get {
                return ResourceManager.GetString("UtilityTransCoord_ObsPoint", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_SDDiff {
            get {
                return ResourceManager.GetString("UtilityTransCoord_SDDiff", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_SettingDone {
            get {
                return ResourceManager.GetString("UtilityTransCoord_SettingDone", resourceCulture);
            }
        }
        
        internal static string UtilityTransCoord_Title {
            get {
                return ResourceManager.GetString("UtilityTransCoord_Title", resourceCulture);
            }
        }
        
        internal static string ViewTitle_BubbleLimit {
            get {
                return ResourceManager.GetString("ViewTitle_BubbleLimit", resourceCulture);
            }
        }
        
        internal static string ViewTitle_BubbleSense {
            get {
                return ResourceManager.GetString("ViewTitle_BubbleSense", resourceCulture);
            }
        }
        
        internal static string ViewTitle_DeleteCoord {
            get {
                return ResourceManager.GetString("ViewTitle_DeleteCoord", resourceCulture);
            }
        }
        
        internal static string ViewTitle_EditCoord {
            get {
                return ResourceManager.GetString("ViewTitle_EditCoord", resourceCulture);
            }
        }
        
        internal static string ViewTitle_InputCoord {
            get {
                return ResourceManager.GetString("ViewTitle_InputCoord", resourceCulture);
            }
        }
        
        internal static string ViewTitle_InputDumyStation {
            get {
                return ResourceManager.GetString("ViewTitle_InputDumyStation", resourceCulture);
            }
        }
        
        internal static string ViewTitle_LastStation {
            get {
                return ResourceManager.GetString("ViewTitle_LastStation", resourceCulture);
            }
        }
        
        internal static string ViewTitle_ManualMeasure {
            get {
                return ResourceManager.GetString("ViewTitle_ManualMeasure", resourceCulture);
            }
        }
        
        internal static string ViewTitle_MeasureStart {
            get {
                return ResourceManager.GetString("ViewTitle_MeasureStart", resourceCulture);
            }
        }
        
        internal static string ViewTitle_SaveCoord {
            get {
                return ResourceManager.GetString("ViewTitle_SaveCoord", resourceCulture);
            }
        }
        
        internal static string ViewTitle_SaveRawData {
            get {
                return ResourceManager.GetString("ViewTitle_SaveRawData", resourceCulture);
            }
        }
        
        internal static string View_MeasureTitle_Mes {
            get {
                return ResourceManager.GetString("View_MeasureTitle_Mes", resourceCulture);
            }
        }
        
        internal static string View_OverRange {
            get {
                return ResourceManager.GetString("View_OverRange", resourceCulture);
            }
        }
        
        internal static string XSectTypeSelectTitle {
            get {
                return ResourceManager.GetString("XSectTypeSelectTitle", resourceCulture);
            }
        }
        
        internal static string XSectionMessage_StationSetup {
            get {
                return ResourceManager.GetString("XSectionMessage_StationSetup", resourceCulture);
            }
        }
        
        internal static string XSectionSelectTitle {
            get {
                return ResourceManager.GetString("XSectionSelectTitle", resourceCulture);
            }
        }
    }
}
