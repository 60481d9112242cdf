namespace ObveDex.Mobile.App.Properties {
    partial class Resources {
        
        internal static string DataEditSubMenu_FormControl {
            get {
                return ResourceManager.GetString("DataEditSubMenu_FormControl", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenu_Tsuikai {
            get {
                return ResourceManager.GetString("DataEditSubMenu_Tsuikai", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenu_XSection {
            get {
                return ResourceManager.GetString("DataEditSubMenu_XSection", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuFormControl_ControlData {
            get {
                return ResourceManager.GetString("DataEditSubMenuFormControl_ControlData", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuFormControl_RegionData {
            get {
                return ResourceManager.GetString("DataEditSubMenuFormControl_RegionData", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuFormControl_UserData {
            get {
                return ResourceManager.GetString("DataEditSubMenuFormControl_UserData", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuXSection_CoordData {
            get {
                return ResourceManager.GetString("DataEditSubMenuXSection_CoordData", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuXSection_RoadData {
            get {
                return ResourceManager.GetString("DataEditSubMenuXSection_RoadData", resourceCulture);
            }
        }
        
        internal static string DataEditSubMenuXSection_WLData {
            get {
                return ResourceManager.GetString("DataEditSubMenuXSection_WLData", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailHeightgrnd {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailHeightgrnd", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailHgtStake {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailHgtStake", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailPoleH {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailPoleH", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailPoleW {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailPoleW", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailStakeHeight {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailStakeHeight", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_DetailStakeHeight2 {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_DetailStakeHeight2", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_EditHeightBM {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_EditHeightBM", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_EditHeightWidth {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_EditHeightWidth", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_EditHeigthCL {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_EditHeigthCL", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_EditLengthWidth {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_EditLengthWidth", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_MenuItemDrawing {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_MenuItemDrawing", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_MenuItemEditHeight {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_MenuItemEditHeight", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidth_MenuItemEditXSection {
            get {
                return ResourceManager.GetString("DataEditXSecWidth_MenuItemEditXSection", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidthTab_Other {
            get {
                return ResourceManager.GetString("DataEditXSecWidthTab_Other", resourceCulture);
            }
        }
        
        internal static string DataEditXSecWidthTab_Weather {
            get {
                return ResourceManager.GetString("DataEditXSecWidthTab_Weather", resourceCulture);
            }
        }
        
        internal static string DataExchange_IntermediatePoint {
            get {
                return ResourceManager.GetString("DataExchange_IntermediatePoint", resourceCulture);
            }
        }
        
        internal static string DataExchangeErrorTitle {
            get {
                return ResourceManager.GetString("DataExchangeErrorTitle", resourceCulture);
            }
        }
        
        internal static string DataExchangeExport_Attribute {
            get {
                return ResourceManager.GetString("DataExchangeExport_Attribute", resourceCulture);
            }
        }
        
        internal static string DataExchangeExport_FileName {
            get {
                return ResourceManager.GetString("DataExchangeExport_FileName", resourceCulture);
            }
        }
        
        internal static string DataExchangeExport_Filter {
            get {
                return ResourceManager.GetString("DataExchangeExport_Filter", resourceCulture);
            }
        }
        
        internal static string DataExchangeExport_Format {
            get {
                return ResourceManager.GetString("DataExchangeExport_Format", resourceCulture);
            }
        }
        
        internal static string DataExchangeExport_Type {
            get {
                return ResourceManager.GetString("DataExchangeExport_Type", resourceCulture);
            }
        }
        
        internal static string DataExchangeExportGNSS_CoordExchange {
            get {
                return ResourceManager.GetString("DataExchangeExportGNSS_CoordExchange", resourceCulture);
            }
        }
        
        internal static string DataExchangeExportGNSS_Diff {
            get {
                return ResourceManager.GetString("DataExchangeExportGNSS_Diff", resourceCulture);
            }
        }
        
        internal static string DataExchangeExportGNSS_SyuboKibo {
            get {
                return ResourceManager.GetString("DataExchangeExportGNSS_SyuboKibo", resourceCulture);
            }
        }
        
        internal static string DataExchangeExportGNSSTitle {
            get {
                return ResourceManager.GetString("DataExchangeExportGNSSTitle", resourceCulture);
            }
        }
        
        internal static string DataExchangeExportTitle {
            get {
                return ResourceManager.GetString("DataExchangeExportTitle", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_APACoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_APACoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_APARaw {
            get {
                return ResourceManager.GetString("DataExchangeFormat_APARaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_APATsuikai {
            get {
                return ResourceManager.GetString("DataExchangeFormat_APATsuikai", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_CSVCrossRoadCoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_CSVCrossRoadCoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_CVSCoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_CVSCoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_CVSCoordinateGNSS {
            get {
                return ResourceManager.GetString("DataExchangeFormat_CVSCoordinateGNSS", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_FormIntermediate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_FormIntermediate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_FormMeasure {
            get {
                return ResourceManager.GetString("DataExchangeFormat_FormMeasure", resourceCulture);
            }
        }
        
        internal static string DataExchangeformat_GNSSLedger {
            get {
                return ResourceManager.GetString("DataExchangeformat_GNSSLedger", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_GTFormControl {
            get {
                return ResourceManager.GetString("DataExchangeFormat_GTFormControl", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_GTRFormControl {
            get {
                return ResourceManager.GetString("DataExchangeFormat_GTRFormControl", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_LogHTML {
            get {
                return ResourceManager.GetString("DataExchangeFormat_LogHTML", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_BellerioRaw {
            get {
                return ResourceManager.GetString("DataExchangeFormat_BellerioRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_RXLRoad {
            get {
                return ResourceManager.GetString("DataExchangeFormat_RXLRoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SDR2xCoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SDR2xCoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SDR2xRaw {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SDR2xRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SDR33Coordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SDR33Coordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SDR33Raw {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SDR33Raw", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMACoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMACoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMACoordinateTSXMeasure {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMACoordinateTSXMeasure", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMARoad {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMARoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMARoadCoordinate {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMARoadCoordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMARoadResult {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMARoadResult", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMAXMeasureRaw {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMAXMeasureRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeFormat_SIMAXMeasureResult {
            get {
                return ResourceManager.GetString("DataExchangeFormat_SIMAXMeasureResult", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_APACoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_APACoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_APARaw {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_APARaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_APATsuikai {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_APATsuikai", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_CSVCoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_CSVCoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_CSVCrossRoadCoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_CSVCrossRoadCoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_GNSSLedger {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_GNSSLedger", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_APACoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_APACoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_CSVCoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_CSVCoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_GTRRoad {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_GTRRoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_RXLRoad {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_RXLRoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_SIMACoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_SIMACoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_Import_SIMARoad {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_Import_SIMARoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_LogHTML {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_LogHTML", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_BellerioRaw {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_BellerioRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_RXL {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_RXL", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SDR2xCoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SDR2xCoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SDR2xRaw {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SDR2xRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SDR33Coord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SDR33Coord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SDR33Raw {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SDR33Raw", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACoordXSecMeasure {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACoordXSecMeasure", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACrossRaw {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACrossRaw", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACrossResult {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACrossResult", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACrossRoadCoord {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACrossRoadCoord", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMACrossRoadResult {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMACrossRoadResult", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_SIMARoad {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_SIMARoad", resourceCulture);
            }
        }
        
        internal static string DataExchangeHelpMessage_XSections {
            get {
                return ResourceManager.GetString("DataExchangeHelpMessage_XSections", resourceCulture);
            }
        }
        
        internal static string DataExchangeImport_FileName {
            get {
                return ResourceManager.GetString("DataExchangeImport_FileName", resourceCulture);
            }
        }
        
        internal static string DataExchangeImport_Format {
            get {
                return ResourceManager.GetString("DataExchangeImport_Format", resourceCulture);
            }
        }
        
        internal static string DataExchangeImport_SIMAPointName {
            get {
                return ResourceManager.GetString("DataExchangeImport_SIMAPointName", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_CannotCreateBrakePoint {
            get {
                return ResourceManager.GetString("DataExchangeMessage_CannotCreateBrakePoint", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_CodeLengthOver {
            get {
                return ResourceManager.GetString("DataExchangeMessage_CodeLengthOver", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_Export {
            get {
                return ResourceManager.GetString("DataExchangeMessage_Export", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ExportCreateData {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ExportCreateData", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ExportFaild {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ExportFaild", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ExportInvalidString {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ExportInvalidString", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ExportNoData {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ExportNoData", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_Format {
            get {
                return ResourceManager.GetString("DataExchangeMessage_Format", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_Import {
            get {
                return ResourceManager.GetString("DataExchangeMessage_Import", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ImportFaild {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ImportFaild", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_ImportNoData {
            get {
                return ResourceManager.GetString("DataExchangeMessage_ImportNoData", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OutOfRange_Attribute {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OutOfRange_Attribute", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OutOfRange_Coordinate {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OutOfRange_Coordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OutOfRange_PointName {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OutOfRange_PointName", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_Over3000Points {
            get {
                return ResourceManager.GetString("DataExchangeMessage_Over3000Points", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OverWrite {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OverWrite", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OverWriteAll {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OverWriteAll", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_OverWriteThisPoint {
            get {
                return ResourceManager.GetString("DataExchangeMessage_OverWriteThisPoint", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_PTNameLengthOver {
            get {
                return ResourceManager.GetString("DataExchangeMessage_PTNameLengthOver", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_RangeOver {
            get {
                return ResourceManager.GetString("DataExchangeMessage_RangeOver", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_RoadDataExist {
            get {
                return ResourceManager.GetString("DataExchangeMessage_RoadDataExist", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_SelectImportFile {
            get {
                return ResourceManager.GetString("DataExchangeMessage_SelectImportFile", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_SerialExportCommection {
            get {
                return ResourceManager.GetString("DataExchangeMessage_SerialExportCommection", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_SerialExportTimeout {
            get {
                return ResourceManager.GetString("DataExchangeMessage_SerialExportTimeout", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_SerialImportConnection {
            get {
                return ResourceManager.GetString("DataExchangeMessage_SerialImportConnection", resourceCulture);
            }
        }
        
        internal static string DataExchangeMessage_SerialImportTimeout {
            get {
                return ResourceManager.GetString("DataExchangeMessage_SerialImportTimeout", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_CENTER_LINE {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_CENTER_LINE", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_CLOTHOID {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_CLOTHOID", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_CURVE {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_CURVE", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_IP_LINE {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_IP_LINE", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_LINE {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_LINE", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_MAIN_LINE {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_MAIN_LINE", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_WIDTH_PALING_LINE_LEFT {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_WIDTH_PALING_LINE_LEFT", resourceCulture);
            }
        }
        
        internal static string DataExchangeSIMARoad_WIDTH_PALING_LINE_RIGHT {
            get {
                return ResourceManager.GetString("DataExchangeSIMARoad_WIDTH_PALING_LINE_RIGHT", resourceCulture);
            }
        }
        
        internal static string DataExchangeSubMenu_Export {
            get {
                return ResourceManager.GetString("DataExchangeSubMenu_Export", resourceCulture);
            }
        }
        
        internal static string DataExchangeSubMenu_Import {
            get {
                return ResourceManager.GetString("DataExchangeSubMenu_Import", resourceCulture);
            }
        }
        
        internal static string DataExchangeType_Coordinate {
            get {
                return ResourceManager.GetString("DataExchangeType_Coordinate", resourceCulture);
            }
        }
        
        internal static string DataExchangeType_Log {
            get {
                return ResourceManager.GetString("DataExchangeType_Log", resourceCulture);
            }
        }
        
        internal static string DataExchangeType_RoadData {
            get {
                return ResourceManager.GetString("DataExchangeType_RoadData", resourceCulture);
            }
        }
        
        internal static string DataExchangeType_SurveyData {
            get {
                return ResourceManager.GetString("DataExchangeType_SurveyData", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class1BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class1BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class1ControlPoint {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class1ControlPoint", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class2BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class2BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class2ControlPoint {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class2ControlPoint", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class3BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class3BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class3ControlPoint {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class3ControlPoint", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class4BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class4BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Class4ControlPoint {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Class4ControlPoint", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_ClassNone {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_ClassNone", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_ClassSimplifiedBenchmark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_ClassSimplifiedBenchmark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade1BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade1BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade1Trypod {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade1Trypod", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade2BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade2BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade2Trypod {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade2Trypod", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade3BenchMark {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade3BenchMark", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade3Trypod {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade3Trypod", resourceCulture);
            }
        }
        
        internal static string DataOperationCoordinate_Grade4Trypod {
            get {
                return ResourceManager.GetString("DataOperationCoordinate_Grade4Trypod", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_CoordOverRange {
            get {
                return ResourceManager.GetString("DataOperationMessage_CoordOverRange", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_DeleteInputData {
            get {
                return ResourceManager.GetString("DataOperationMessage_DeleteInputData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_FailRecordSameName {
            get {
                return ResourceManager.GetString("DataOperationMessage_FailRecordSameName", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_FailRecordSameNameUpperLower {
            get {
                return ResourceManager.GetString("DataOperationMessage_FailRecordSameNameUpperLower", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_InputCoordWhenControlPt {
            get {
                return ResourceManager.GetString("DataOperationMessage_InputCoordWhenControlPt", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NoChangeBM {
            get {
                return ResourceManager.GetString("DataOperationMessage_NoChangeBM", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NoChangeControl {
            get {
                return ResourceManager.GetString("DataOperationMessage_NoChangeControl", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NoDeletableData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NoDeletableData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NoRecordNoHeight {
            get {
                return ResourceManager.GetString("DataOperationMessage_NoRecordNoHeight", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NotPermitDesignData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NotPermitDesignData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NotPermitEditDesignData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NotPermitEditDesignData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NotPermitEditRoadData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NotPermitEditRoadData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NotPermitRoadData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NotPermitRoadData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_NotPermitTransData {
            get {
                return ResourceManager.GetString("DataOperationMessage_NotPermitTransData", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_OverWriteSameCoordinate {
            get {
                return ResourceManager.GetString("DataOperationMessage_OverWriteSameCoordinate", resourceCulture);
            }
        }
        
        internal static string DataOperationMessage_UseInOtherMeasure {
            get {
                return ResourceManager.GetString("DataOperationMessage_UseInOtherMeasure", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_End {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_End", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_FromA {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_FromA", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_FromZ {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_FromZ", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_New {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_New", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_Old {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_Old", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_Order {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_Order", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_PointName {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_PointName", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrder_Start {
            get {
                return ResourceManager.GetString("DataOperationSortOrder_Start", resourceCulture);
            }
        }
        
        internal static string DataOperationSortOrderRecord {
            get {
                return ResourceManager.GetString("DataOperationSortOrderRecord", resourceCulture);
            }
        }
        
        internal static string DataOperationSortTab_Attribute {
            get {
                return ResourceManager.GetString("DataOperationSortTab_Attribute", resourceCulture);
            }
        }
        
        internal static string DataOperationSortTab_Order {
            get {
                return ResourceManager.GetString("DataOperationSortTab_Order", resourceCulture);
            }
        }
        
        internal static string DataOperationSortTab_Type {
            get {
                return ResourceManager.GetString("DataOperationSortTab_Type", resourceCulture);
            }
        }
    }
}
