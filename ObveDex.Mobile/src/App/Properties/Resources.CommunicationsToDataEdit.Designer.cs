namespace ObveDex.Mobile.App.Properties {
    using System;
    
    
    public partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to BT Device Selection.
        /// </summary>
        internal static string Communications_BTSelectTitle {
            get {
                return ResourceManager.GetString("Communications_BTSelectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Now Connecting....
        /// </summary>
        internal static string Communications_Connecting {
            get {
                return ResourceManager.GetString("Communications_Connecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        internal static string Communications_Device {
            get {
                return ResourceManager.GetString("Communications_Device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to H.A Setting.
        /// </summary>
        internal static string Communications_HASetting {
            get {
                return ResourceManager.GetString("Communications_HASetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measuring....
        /// </summary>
        internal static string Communications_Measuring {
            get {
                return ResourceManager.GetString("Communications_Measuring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check Measurement Point(s)...
        ///SELECT &lt; YES or NO &gt;.
        /// </summary>
        internal static string Communications_MsrConfirm {
            get {
                return ResourceManager.GetString("Communications_MsrConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Send.
        /// </summary>
        internal static string Communications_NotSend {
            get {
                return ResourceManager.GetString("Communications_NotSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth START &lt;YES or NO&gt;.
        /// </summary>
        internal static string Communications_PreBTSelect {
            get {
                return ResourceManager.GetString("Communications_PreBTSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnecting....
        /// </summary>
        internal static string Communications_ReConnecting {
            get {
                return ResourceManager.GetString("Communications_ReConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search....
        /// </summary>
        internal static string Communications_Search {
            get {
                return ResourceManager.GetString("Communications_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        internal static string Communications_Send {
            get {
                return ResourceManager.GetString("Communications_Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measureing.
        /// </summary>
        internal static string Communications_Title {
            get {
                return ResourceManager.GetString("Communications_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Focus35.
        /// </summary>
        internal static string CommunicationsBland_Focus35 {
            get {
                return ResourceManager.GetString("CommunicationsBland_Focus35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Designer.
        /// </summary>
        internal static string CommunicationsBland_SSeries {
            get {
                return ResourceManager.GetString("CommunicationsBland_SSeries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GS.
        /// </summary>
        internal static string CommunicationsBrand_LEICA1 {
            get {
                return ResourceManager.GetString("CommunicationsBrand_LEICA1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TS.
        /// </summary>
        internal static string CommunicationsBrand_LEICA2 {
            get {
                return ResourceManager.GetString("CommunicationsBrand_LEICA2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bellerio.
        /// </summary>
        internal static string CommunicationsBrand_Bellerio {
            get {
                return ResourceManager.GetString("CommunicationsBrand_Bellerio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SX-Series.
        /// </summary>
        internal static string CommunicationsBrand_Pentax1 {
            get {
                return ResourceManager.GetString("CommunicationsBrand_Pentax1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to M-Series.
        /// </summary>
        internal static string CommunicationsBrand_Pentax2 {
            get {
                return ResourceManager.GetString("CommunicationsBrand_Pentax2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DORTATOR.
        /// </summary>
        internal static string CommunicationsBrand_DORTATOR {
            get {
                return ResourceManager.GetString("CommunicationsBrand_DORTATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SELVATRO.
        /// </summary>
        internal static string CommunicationsBrand_SELVATRO {
            get {
                return ResourceManager.GetString("CommunicationsBrand_SELVATRO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth.
        /// </summary>
        internal static string CommunicationsDevice_Bluetooth {
            get {
                return ResourceManager.GetString("CommunicationsDevice_Bluetooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BluetoothRadio.
        /// </summary>
        internal static string CommunicationsDevice_BluetoothRadio {
            get {
                return ResourceManager.GetString("CommunicationsDevice_BluetoothRadio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNSS Receiver.
        /// </summary>
        internal static string CommunicationsDevice_HistoryGNSS {
            get {
                return ResourceManager.GetString("CommunicationsDevice_HistoryGNSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Station.
        /// </summary>
        internal static string CommunicationsDevice_HistoryTS {
            get {
                return ResourceManager.GetString("CommunicationsDevice_HistoryTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial.
        /// </summary>
        internal static string CommunicationsDevice_Serial {
            get {
                return ResourceManager.GetString("CommunicationsDevice_Serial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TYPE 1.
        /// </summary>
        internal static string CommunicationsEDMType_1 {
            get {
                return ResourceManager.GetString("CommunicationsEDMType_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TYPE 2.
        /// </summary>
        internal static string CommunicationsEDMType_2 {
            get {
                return ResourceManager.GetString("CommunicationsEDMType_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        internal static string CommunicationsEDMType_Other {
            get {
                return ResourceManager.GetString("CommunicationsEDMType_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDM Settings.
        /// </summary>
        internal static string CommunicationsEDMType_Title {
            get {
                return ResourceManager.GetString("CommunicationsEDMType_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNSS Receiver.
        /// </summary>
        internal static string CommunicationsGNSSCompany {
            get {
                return ResourceManager.GetString("CommunicationsGNSSCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JENOBA.
        /// </summary>
        internal static string CommunicationsGNSSCompany_Jenoba {
            get {
                return ResourceManager.GetString("CommunicationsGNSSCompany_Jenoba", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nippon GPS Data Serivices.
        /// </summary>
        internal static string CommunicationsGNSSCompany_NipponGPSDataService {
            get {
                return ResourceManager.GetString("CommunicationsGNSSCompany_NipponGPSDataService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terasat Japan.
        /// </summary>
        internal static string CommunicationsGNSSCompany_TerasatJapan {
            get {
                return ResourceManager.GetString("CommunicationsGNSSCompany_TerasatJapan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        internal static string CommunicationsGNSSPrm_Port {
            get {
                return ResourceManager.GetString("CommunicationsGNSSPrm_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string CommunicationsGNSSPrm_Type {
            get {
                return ResourceManager.GetString("CommunicationsGNSSPrm_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNSS Connection Method.
        /// </summary>
        internal static string CommunicationsGNSSReferenceType {
            get {
                return ResourceManager.GetString("CommunicationsGNSSReferenceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base.
        /// </summary>
        internal static string CommunicationsGNSSSettingsBase {
            get {
                return ResourceManager.GetString("CommunicationsGNSSSettingsBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate.
        /// </summary>
        internal static string CommunicationsGNSSSettingsBase_Coordinate {
            get {
                return ResourceManager.GetString("CommunicationsGNSSSettingsBase_Coordinate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rover.
        /// </summary>
        internal static string CommunicationsGNSSSettingsRover {
            get {
                return ResourceManager.GetString("CommunicationsGNSSSettingsRover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help for \k;Communication\r\nHelp for Communication\r\n
        ///\k; Devices Select\r\n
        ///\r\n
        ///Select \k;EDM Type\r\n
        ///Select &lt;EDM TYPE 1, EDM TYPE 2, OTHER&gt; assigned to MENU Button.\r\n
        ///\z ;\r\n
        ///\k;Communication Settings\r\n
        ///1. Connection methods\r\n
        ///Selectable connection methods depending on selected device or brand as follows;\r\nSelect device while ON-Line mode.\r\nSelect brand while OFF-Line(Mock) mode.\r\n
        ///\z;.
        /// </summary>
        internal static string CommunicationsHelpMessage_Bellerio {
            get {
                return ResourceManager.GetString("CommunicationsHelpMessage_Bellerio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help for \k;Communication\r\nHelp for Communication\r\n
        ///\z;\r\n
        ///\k;Devices selections\r\nDevice can select bluetooth or serial.\r\n\z;\r\n
        ///\k;Communication settings\r\n
        ///1. \k;Connection methods\r\n
        ///Select the Connection method according to the device selected.\r\nSelect add \k;bluetooth selections\r\n\z;.
        /// </summary>
        internal static string CommunicationsHelpMessage_Pentax2 {
            get {
                return ResourceManager.GetString("CommunicationsHelpMessage_Pentax2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help for \k;Communication\r\nHelp for Communication\r\n
        ///\k; Devices Selection\r\nSelect\k; bluetooth \z;or\k; serial.\r\n
        ///\r\n
        ///\k;Communication Settings\r\n
        ///1. Connection method\r\n
        ///Select Connection method depending on selected type.\r\nSelect\k; free bluetooth settings \z;or\k; free Serial port settings.\r\n.
        /// </summary>
        internal static string CommunicationsHelpMessage_Selvatro {
            get {
                return ResourceManager.GetString("CommunicationsHelpMessage_Selvatro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNSS battery is low.\r\nPlease change battery..
        /// </summary>
        internal static string CommunicationsMessage_BattteryLowGNSS {
            get {
                return ResourceManager.GetString("CommunicationsMessage_BattteryLowGNSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Station battery is low.\r\nPlease change battery..
        /// </summary>
        internal static string CommunicationsMessage_BattteryLowTS {
            get {
                return ResourceManager.GetString("CommunicationsMessage_BattteryLowTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not use Bluetooth.\r\nPlease Bluetooth Setting Check..
        /// </summary>
        internal static string CommunicationsMessage_BTNone {
            get {
                return ResourceManager.GetString("CommunicationsMessage_BTNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not setup.\r\nCheck Owner and Operation mode..
        /// </summary>
        internal static string CommunicationsMessage_CannnotControl {
            get {
                return ResourceManager.GetString("CommunicationsMessage_CannnotControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check measure point.\r\nNow measuring..
        /// </summary>
        internal static string CommunicationsMessage_CheckMeasure {
            get {
                return ResourceManager.GetString("CommunicationsMessage_CheckMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device connection.
        /// </summary>
        internal static string CommunicationsMessage_ConnectDevice {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth ID.
        /// </summary>
        internal static string CommunicationsMessage_ConnectDeviceBluetooth {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectDeviceBluetooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel ID.
        /// </summary>
        internal static string CommunicationsMessage_ConnectDeviceChannelID {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectDeviceChannelID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GNSS receiver.
        /// </summary>
        internal static string CommunicationsMessage_ConnectDeviceGNSS {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectDeviceGNSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection failed.
        /// </summary>
        internal static string CommunicationsMessage_ConnectFail {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection failed.\r\nPlease check Battery.
        /// </summary>
        internal static string CommunicationsMessage_ConnectFailCheckBattery {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectFailCheckBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection failed.\r\nPlease check Channel ID setting..
        /// </summary>
        internal static string CommunicationsMessage_ConnectFailCheckChannelID {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectFailCheckChannelID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully connected.
        /// </summary>
        internal static string CommunicationsMessage_ConnectSuccess {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ConnectSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to cancel the measure and disconnect device?.
        /// </summary>
        internal static string CommunicationsMessage_IsDisconnect {
            get {
                return ResourceManager.GetString("CommunicationsMessage_IsDisconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.\r\nDisconnect device, please check measure point..
        /// </summary>
        internal static string CommunicationsMessage_MeasureFail {
            get {
                return ResourceManager.GetString("CommunicationsMessage_MeasureFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure succeeded.
        /// </summary>
        internal static string CommunicationsMessage_MeasureSuccess {
            get {
                return ResourceManager.GetString("CommunicationsMessage_MeasureSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connect history..
        /// </summary>
        internal static string CommunicationsMessage_NoConnectionHistory {
            get {
                return ResourceManager.GetString("CommunicationsMessage_NoConnectionHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not re-connect, please measure any points to connect..
        /// </summary>
        internal static string CommunicationsMessage_ReConnectFail {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ReConnectFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnecting....
        /// </summary>
        internal static string CommunicationsMessage_ReConnecting {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ReConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re-connection succeeded..
        /// </summary>
        internal static string CommunicationsMessage_ReConnectSuccess {
            get {
                return ResourceManager.GetString("CommunicationsMessage_ReConnectSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check sum.
        /// </summary>
        internal static string CommunicationsPrm_CheckSum {
            get {
                return ResourceManager.GetString("CommunicationsPrm_CheckSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exist.
        /// </summary>
        internal static string CommunicationsPrm_Exist {
            get {
                return ResourceManager.GetString("CommunicationsPrm_Exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto catch.
        /// </summary>
        internal static string CommunicationsPrm_RemoteCatcher {
            get {
                return ResourceManager.GetString("CommunicationsPrm_RemoteCatcher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel.
        /// </summary>
        internal static string CommunicationsRadioPrm_Channel {
            get {
                return ResourceManager.GetString("CommunicationsRadioPrm_Channel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID.
        /// </summary>
        internal static string CommunicationsRadioPrm_ID {
            get {
                return ResourceManager.GetString("CommunicationsRadioPrm_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial.
        /// </summary>
        internal static string CommunicationsSerial {
            get {
                return ResourceManager.GetString("CommunicationsSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baudrate.
        /// </summary>
        internal static string CommunicationsSerial_Baudrate {
            get {
                return ResourceManager.GetString("CommunicationsSerial_Baudrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DataBits.
        /// </summary>
        internal static string CommunicationsSerial_DataBits {
            get {
                return ResourceManager.GetString("CommunicationsSerial_DataBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parity.
        /// </summary>
        internal static string CommunicationsSerial_Parity {
            get {
                return ResourceManager.GetString("CommunicationsSerial_Parity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Even.
        /// </summary>
        internal static string CommunicationsSerial_ParityEven {
            get {
                return ResourceManager.GetString("CommunicationsSerial_ParityEven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string CommunicationsSerial_ParityNone {
            get {
                return ResourceManager.GetString("CommunicationsSerial_ParityNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odd.
        /// </summary>
        internal static string CommunicationsSerial_ParityOdd {
            get {
                return ResourceManager.GetString("CommunicationsSerial_ParityOdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        internal static string CommunicationsSerial_Port {
            get {
                return ResourceManager.GetString("CommunicationsSerial_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port Number.
        /// </summary>
        internal static string CommunicationsSerial_PortName {
            get {
                return ResourceManager.GetString("CommunicationsSerial_PortName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop bits.
        /// </summary>
        internal static string CommunicationsSerial_Stopbits {
            get {
                return ResourceManager.GetString("CommunicationsSerial_Stopbits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mock.
        /// </summary>
        internal static string CommunicationsSettings_Mock {
            get {
                return ResourceManager.GetString("CommunicationsSettings_Mock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prism.
        /// </summary>
        internal static string CommunicationsSettings_Radio {
            get {
                return ResourceManager.GetString("CommunicationsSettings_Radio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication Devices Select.
        /// </summary>
        internal static string CommunicationsSubMenu_Title {
            get {
                return ResourceManager.GetString("CommunicationsSubMenu_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CR.
        /// </summary>
        internal static string CommunicationsTerminalType_CR {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_CR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRLF.
        /// </summary>
        internal static string CommunicationsTerminalType_CRLF {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_CRLF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string CommunicationsTerminalType_None {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string CommunicationsTerminalType_NonForSelvatro {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_NonForSelvatro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminal.
        /// </summary>
        internal static string CommunicationsTerminalType_Title {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Terminal Type.
        /// </summary>
        internal static string CommunicationsTerminalType_TitleForSelvatro {
            get {
                return ResourceManager.GetString("CommunicationsTerminalType_TitleForSelvatro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout(msec).
        /// </summary>
        internal static string CommunicationsTimeout_Title {
            get {
                return ResourceManager.GetString("CommunicationsTimeout_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to msec.
        /// </summary>
        internal static string CommunicationsTimeout_UnitString {
            get {
                return ResourceManager.GetString("CommunicationsTimeout_UnitString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transition to Surveying.
        /// </summary>
        internal static string CommunicationsTurntoStakeout_Title {
            get {
                return ResourceManager.GetString("CommunicationsTurntoStakeout_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate input.
        /// </summary>
        internal static string CoordInput {
            get {
                return ResourceManager.GetString("CoordInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 　
        ///[&lt;F1&gt;/&lt;F2&gt;] Switch Position
        ///[&lt;Tab&gt;] Go to next cross section.
        ///[&lt;1&gt; to &lt;9&gt;] Go to corresponded cross section.
        ///[&lt;Up arrow&gt; or &lt;Down arrow&gt;]
        ///				Go to previous / next point.
        ///[&lt;Left arrow&gt; or &lt;Right arrow&gt;]
        ///				Go to previous / next point(When multiple cross sections).
        ///[ESC]		Return to work selected menu screen.
        ///
        /// </summary>
        internal static string CummunicationsSub_Help {
            get {
                return ResourceManager.GetString("CummunicationsSub_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot edit because cross-sectional center line edits for each cross-section point are not consistent..
        /// </summary>
        internal static string DataEdit_XSectRoadCLVerDiff {
            get {
                return ResourceManager.GetString("DataEdit_XSectRoadCLVerDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Edit.
        /// </summary>
        internal static string DataEditBasicMsr_DataEdit {
            get {
                return ResourceManager.GetString("DataEditBasicMsr_DataEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data List.
        /// </summary>
        internal static string DataEditBasicMsr_DataList {
            get {
                return ResourceManager.GetString("DataEditBasicMsr_DataList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail.
        /// </summary>
        internal static string DataEditBasicMsr_StationDetail {
            get {
                return ResourceManager.GetString("DataEditBasicMsr_StationDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string DataEditBasicMsr_StationEdit {
            get {
                return ResourceManager.GetString("DataEditBasicMsr_StationEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Station List.
        /// </summary>
        internal static string DataEditBasicMsr_StationList {
            get {
                return ResourceManager.GetString("DataEditBasicMsr_StationList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete station.
        /// </summary>
        internal static string DataEditBasicMsrMenuItem_DeleteStation {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMenuItem_DeleteStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail station.
        /// </summary>
        internal static string DataEditBasicMsrMenuItem_DetailStation {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMenuItem_DetailStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit station.
        /// </summary>
        internal static string DataEditBasicMsrMenuItem_EditStation {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMenuItem_EditStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to List raw data.
        /// </summary>
        internal static string DataEditBasicMsrMenuItem_ListSvData {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMenuItem_ListSvData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Instrument height?.
        /// </summary>
        internal static string DataEditBasicMsrMessage_ChangeInstrumentHeight {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMessage_ChangeInstrumentHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to delete because the station is being used..
        /// </summary>
        internal static string DataEditBasicMsrMessage_FailDeleteUseOthers {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMessage_FailDeleteUseOthers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to delete the current station..
        /// </summary>
        internal static string DataEditBasicMsrMessage_NotPermitDeleteCurrentStation {
            get {
                return ResourceManager.GetString("DataEditBasicMsrMessage_NotPermitDeleteCurrentStation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        internal static string DataEditFormCtrl_Back {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Top.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_AngleLeft {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_AngleLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Top.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_AngleRight {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_AngleRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve Left.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_CurveLeft {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_CurveLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve right.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_CurveRight {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_CurveRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_Left {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string DataEditFormCtrl_Braket_Right {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Braket_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other.
        /// </summary>
        internal static string DataEditFormCtrl_CtlItems_Other {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_CtlItems_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date format: {0}.
        /// </summary>
        internal static string DataEditFormCtrl_DateFormat {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depth.
        /// </summary>
        internal static string DataEditFormCtrl_Deep {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Deep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section Length Diff(AveCL).
        /// </summary>
        internal static string DataEditFormCtrl_DiffCLLength {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_DiffCLLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height diff.
        /// </summary>
        internal static string DataEditFormCtrl_DiffHeight {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_DiffHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section Area Diff.
        /// </summary>
        internal static string DataEditFormCtrl_DiffXSection {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_DiffXSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Front.
        /// </summary>
        internal static string DataEditFormCtrl_Front {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Front", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string DataEditFormCtrl_Height {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string DataEditFormCtrl_Left {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long.
        /// </summary>
        internal static string DataEditFormCtrl_Long {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Long", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        internal static string DataEditFormCtrl_Low {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Low", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Narrow.
        /// </summary>
        internal static string DataEditFormCtrl_Narrow {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Narrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string DataEditFormCtrl_Right {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shallow.
        /// </summary>
        internal static string DataEditFormCtrl_Shallow {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Shallow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Short.
        /// </summary>
        internal static string DataEditFormCtrl_Short {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thick.
        /// </summary>
        internal static string DataEditFormCtrl_Thick {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Thick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thin.
        /// </summary>
        internal static string DataEditFormCtrl_Thin {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Thin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        internal static string DataEditFormCtrl_Time {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time format: {0}.
        /// </summary>
        internal static string DataEditFormCtrl_TimeFormat {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_TimeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record time.
        /// </summary>
        internal static string DataEditFormCtrl_TimeStamp {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_TimeStamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        internal static string DataEditFormCtrl_While {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_While", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wide.
        /// </summary>
        internal static string DataEditFormCtrl_Wide {
            get {
                return ResourceManager.GetString("DataEditFormCtrl_Wide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve Left.
        /// </summary>
        internal static string DataEditFormCtrlBraket_CurveLeft {
            get {
                return ResourceManager.GetString("DataEditFormCtrlBraket_CurveLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve Right.
        /// </summary>
        internal static string DataEditFormCtrlBraket_CurveRight {
            get {
                return ResourceManager.GetString("DataEditFormCtrlBraket_CurveRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CNF.
        /// </summary>
        internal static string DataEditFormCtrlLabel_Cnf {
            get {
                return ResourceManager.GetString("DataEditFormCtrlLabel_Cnf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section length.
        /// </summary>
        internal static string DataEditFormCtrlLabel_XSectionLength {
            get {
                return ResourceManager.GetString("DataEditFormCtrlLabel_XSectionLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness Presentation.
        /// </summary>
        internal static string DataEditFormCtrlLabelShowThickness {
            get {
                return ResourceManager.GetString("DataEditFormCtrlLabelShowThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        internal static string DataEditFormCtrlList_Code {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column.
        /// </summary>
        internal static string DataEditFormCtrlList_Column {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Column", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConfPoint Height.
        /// </summary>
        internal static string DataEditFormCtrlList_ConfpntHeight {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_ConfpntHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coordinate record.
        /// </summary>
        internal static string DataEditFormCtrlList_CoordRecord {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_CoordRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        internal static string DataEditFormCtrlList_Data {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string DataEditFormCtrlList_Date {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depth.
        /// </summary>
        internal static string DataEditFormCtrlList_Depth {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Depth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accumulation Dist Diff.
        /// </summary>
        internal static string DataEditFormCtrlList_DiffCumulativeDist {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_DiffCumulativeDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depth Diff.
        /// </summary>
        internal static string DataEditFormCtrlList_DiffDepth {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_DiffDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HD Diff.
        /// </summary>
        internal static string DataEditFormCtrlList_DiffHD {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_DiffHD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height diff.
        /// </summary>
        internal static string DataEditFormCtrlList_DiffHeight {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_DiffHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness Diff.
        /// </summary>
        internal static string DataEditFormCtrlList_DiffThickness {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_DiffThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string DataEditFormCtrlList_Height {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        internal static string DataEditFormCtrlList_Length {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure.
        /// </summary>
        internal static string DataEditFormCtrlList_Measure {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Measure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured value.
        /// </summary>
        internal static string DataEditFormCtrlList_MeasureData {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_MeasureData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure depth.
        /// </summary>
        internal static string DataEditFormCtrlList_MeasureDepth {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_MeasureDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure gradient.
        /// </summary>
        internal static string DataEditFormCtrlList_MeasureSlope {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_MeasureSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measure width.
        /// </summary>
        internal static string DataEditFormCtrlList_MeasureWidth {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_MeasureWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plan.
        /// </summary>
        internal static string DataEditFormCtrlList_Plan {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Plan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record.
        /// </summary>
        internal static string DataEditFormCtrlList_Record {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Record", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thickness.
        /// </summary>
        internal static string DataEditFormCtrlList_Thickness {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_Thickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path Center.
        /// </summary>
        internal static string DataEditFormCtrlList_UserpntHeight {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_UserpntHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section area.
        /// </summary>
        internal static string DataEditFormCtrlList_XSectArea {
            get {
                return ResourceManager.GetString("DataEditFormCtrlList_XSectArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot be measured at measured points.
        ///It is not possible to edit at measured points at this time.
        ///Handle with the same procedure of normal rod editing.
        /// </summary>
        internal static string DataEditFormCtrlListview_MeasureNotCompleted {
            get {
                return ResourceManager.GetString("DataEditFormCtrlListview_MeasureNotCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a measurement point you want to edit.
        ///If you select a point and press the MENU button, the menu is displayed..
        /// </summary>
        internal static string DataEditFormCtrlMessage_ChoseMeasuredPoint {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_ChoseMeasuredPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Code.
        /// </summary>
        internal static string DataEditFormCtrlMessage_InputCode {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_InputCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Name.
        /// </summary>
        internal static string DataEditFormCtrlMessage_InputName {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_InputName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intersection cannot be computed because there is no cross section line condition..
        /// </summary>
        internal static string DataEditFormCtrlMessage_NoCalcIntersect {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_NoCalcIntersect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New surveying not computed.
        /// </summary>
        internal static string DataEditFormCtrlMessage_NonTaikakuCalc {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_NonTaikakuCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No coordinate data.
        /// </summary>
        internal static string DataEditFormCtrlMessage_NotCoordData {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_NotCoordData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start point not measured.
        /// </summary>
        internal static string DataEditFormCtrlMessage_NotStart {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_NotStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Same name exist.
        /// </summary>
        internal static string DataEditFormCtrlMessage_SameName {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_SameName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select measurement point you want to edit.
        ///If you select a point and press the menu button, the menu will be displayed..
        /// </summary>
        internal static string DataEditFormCtrlMessage_SelectPoint {
            get {
                return ResourceManager.GetString("DataEditFormCtrlMessage_SelectPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control.
        /// </summary>
        internal static string DataEditFormCtrlTitle_Control {
            get {
                return ResourceManager.GetString("DataEditFormCtrlTitle_Control", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detail.
        /// </summary>
        internal static string DataEditFormCtrlTitle_Detail {
            get {
                return ResourceManager.GetString("DataEditFormCtrlTitle_Detail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record Check.
        /// </summary>
        internal static string DataEditFormCtrlTitle_RecordCheck {
            get {
                return ResourceManager.GetString("DataEditFormCtrlTitle_RecordCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Cross-Section.
        /// </summary>
        internal static string DataEditFormCtrlTitle_UserXSection {
            get {
                return ResourceManager.GetString("DataEditFormCtrlTitle_UserXSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section area (2D).
        /// </summary>
        internal static string DataEditFormCtrlView_Areas2D {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_Areas2D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cross-section area(3D).
        /// </summary>
        internal static string DataEditFormCtrlView_Areas3D {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_Areas3D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length diff.
        /// </summary>
        internal static string DataEditFormCtrlView_DiffLength {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_DiffLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plane diff.
        /// </summary>
        internal static string DataEditFormCtrlView_DiffPlan {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_DiffPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record diff.
        /// </summary>
        internal static string DataEditFormCtrlView_DiffRecord {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_DiffRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Square.
        /// </summary>
        internal static string DataEditFormCtrlView_Square {
            get {
                return ResourceManager.GetString("DataEditFormCtrlView_Square", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic measurement.
        /// </summary>
        internal static string DataEditSubMenu_BasicMeasure {
            get {
                return ResourceManager.GetString("DataEditSubMenu_BasicMeasure", resourceCulture);
            }
        }
    }
}
