/*
 * Edits how a GNSS rover gets correction data, in one of two modes: VRS, which needs a provider,
 * port, data format, user ID and password, and RTK, which needs a format plus serial port, baud
 * rate and parity. OnInitialzeView fills the rows from the stored VRS and RTK settings. Choosing a
 * rover type shows one mode's rows and hides the other's, and choosing a provider rebuilds the
 * port and format choices and reloads that provider's stored values. DoWork writes back only the
 * selected mode's settings and refuses VRS without credentials.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Core.Portable;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GNSS接続設定(ローバー用)画面
    /// </summary>
    public class HardwareGNSSRoverPrmView : Common.BaseView
    {
        public Action OnGNSSRoverTypeChanged;

        public HardwareGNSSRoverPrmView()
        {
            Initialize();
        }


        /// <summary>
        /// 画面初期化
        /// </summary>
        private void Initialize()
        {
            // Rows are added in display order; both the VRS rows and the RTK and serial rows stay
            // in the list, and the rover type handler only toggles their visibility.
            ViewList = new List<Common.BaseViewObject>();

            ViewTitle = App.Properties.Resources.CommunicationsGNSSSettingsRover;

            LayoutType = Common.LayoutType.Setting;

            ViewGNSSRoverType = new View_GNSSRoverType();
            ViewGNSSRoverType.TextMain = Properties.Resources.CommunicationsGNSSReferenceType;
            // The handler switches which group of rows is visible; the rover type row itself is
            // never hidden by it.
            ViewGNSSRoverType.SelectedChanged = viewGNSSRover_SelectedChenged;
            ViewGNSSRoverType.TextMainWeight = 1f;
            ViewGNSSRoverType.TextDataWeight = 2f;
            ViewList.Add(ViewGNSSRoverType);

            ViewCompany = new View_GNSSPrmCompany();
            ViewCompany.TextMain = Properties.Resources.CommunicationsGNSSCompany;
            // A provider change reloads the port and format choices and the stored VRS values for
            // that provider.
            ViewCompany.SelectedChanged = viewPrmCompany_SelectedChanged;
            ViewCompany.TextMainWeight = 1f;
            ViewCompany.TextDataWeight = 2f;
            ViewList.Add(ViewCompany);

            ViewPortType = new View_GNSSPrmPort();
            // Replaces the label that the View_GNSSPrmPort constructor assigns, because Initialize
            // runs after that constructor.
            ViewPortType.TextMain = Properties.Resources.CommunicationsGNSSPrm_Port;
            ViewPortType.TextMainWeight = 1f;
            ViewPortType.TextDataWeight = 2f;
            ViewList.Add(ViewPortType);

            ViewDataFormat = new View_GNSSPrmType();
            // Replaces the label that the View_GNSSPrmType constructor assigns.
            ViewDataFormat.TextMain = Properties.Resources.CommunicationsGNSSPrm_Type;
            ViewDataFormat.TextMainWeight = 1f;
            ViewDataFormat.TextDataWeight = 2f;
            ViewList.Add(ViewDataFormat);

            ViewUserID = new Common.ViewString();
            ViewUserID.TextMain = Properties.Resources.CommonDetail_UserID;
            ViewUserID.TextMainWeight = 1f;
            ViewUserID.TextDataWeight = 2f;
            ViewList.Add(ViewUserID);

            ViewPassword = new Common.ViewStringPassword();
            ViewPassword.TextMain = Properties.Resources.CommonDetail_Password;
            ViewPassword.TextMainWeight = 1f;
            ViewPassword.TextDataWeight = 2f;
            ViewList.Add(ViewPassword);

            // No label is assigned here to the RTK format or serial rows.
            ViewRtkFormat = new ViewRtkFormat();
            ViewRtkFormat.TextMainWeight = 1f;
            ViewRtkFormat.TextDataWeight = 2f;
            ViewList.Add(ViewRtkFormat);

            ViewSerialPort = new ViewSerialPort();
            ViewSerialPort.TextMainWeight = 1f;
            ViewSerialPort.TextDataWeight = 2f;
            ViewList.Add(ViewSerialPort);

            ViewSerialBaudRate = new ViewSerialBaudRate();
            ViewSerialBaudRate.TextMainWeight = 1f;
            ViewSerialBaudRate.TextDataWeight = 2f;
            ViewList.Add(ViewSerialBaudRate);
            ViewSerialParity = new ViewSerialParity();
            ViewSerialParity.TextMainWeight = 1f;
            ViewSerialParity.TextDataWeight = 2f;
            ViewList.Add(ViewSerialParity);
        }


        /// <summary>
        /// 配置のタイプ変更イベント
        /// </summary>
        private void viewGNSSRover_SelectedChenged(object sender, EventArgs e)
        {
            try
            {
                // Only the VRS rover type counts as VRS; RTK, or any other value, shows the RTK
                // format and serial rows and hides the five VRS rows.
                bool isVRS = ViewGNSSRoverType.Item == Communications.GNSSSurveySettings.Type.VRSRover;
                ViewCompany.Visible = isVRS;
                ViewPortType.Visible = isVRS;
                ViewDataFormat.Visible = isVRS;
                ViewUserID.Visible = isVRS;
                ViewPassword.Visible = isVRS;
                ViewRtkFormat.Visible = !isVRS;
                ViewSerialPort.Visible = !isVRS;
                ViewSerialBaudRate.Visible = !isVRS;
                ViewSerialBaudRate.Visible = !isVRS;
                ViewSerialParity.Visible = !isVRS;
            }
            catch (Exception ex)
            {
                // Failures are shown in a message box instead of being thrown out of the selection
                // event.
                Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 提供会社変更イベント
        /// </summary>
        private void viewPrmCompany_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // SetViewVRS overwrites the port, format, user ID and password rows with the new
                // provider's stored values, so unsaved edits to those rows are lost.
                SetViewVRS(ViewCompany.Item);
            }
            catch (Exception ex)
            {
                Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// VRS設定を画面に反映
        /// </summary>
        private void SetViewVRS(Communications.CorrectionDataSourceVRSDefine.Company compay)
        {
            // The settings are fetched for the given provider, not for whichever provider was
            // saved as current.
            var vrsRover = Communications.GNSSSurveySettings.GetSettingsVRSRover(compay).VrsRover;
            // AddStack runs before each Item assignment so that the choices belong to this
            // provider when the stored value is selected.
            ViewPortType.AddStack(compay);
            // The stored port is a number, and GetPortType turns it back into the Port enum, the
            // reverse of the GetPort call in DoWork.
            ViewPortType.Item = Communications.CorrectionDataSourceVRSDefine.GetPortType(vrsRover.ServerPort);
            ViewDataFormat.AddStack(compay);
            ViewDataFormat.Item = vrsRover.DataFormat;
            ViewUserID.Item = vrsRover.UserID;
            ViewPassword.Item = vrsRover.Password;
        }

        /// <summary>
        /// RTK設定を画面に反映
        /// </summary>
        private void SetViewRTK(Communications.CorrectionDataSourceRtkRoverPrmIO prm)
        {
            // Uses the RTK parameters the caller already read; the serial settings come separately
            // from GetCurrentSerialPrm.
            var rtk = Communications.GNSSSurveySettings.GetCurrentSettingsRTKRover(prm);
            ViewRtkFormat.Item = rtk.RTKRover.RtkFormat;

            var rs232c = Communications.GNSSSurveySettings.GetCurrentSerialPrm();
            // Only port, baud rate and parity from the serial settings are placed on rows.
            ViewSerialPort.Item = rs232c.Port;
            ViewSerialBaudRate.Item = rs232c.BaudRate;
            ViewSerialParity.Item = rs232c.Parity;
        }


        /// <summary>
        /// 配置のタイプ
        /// </summary>
        public View_GNSSRoverType ViewGNSSRoverType { private set; get; }

        /// <summary>
        /// 提供会社
        /// </summary>
        public View_GNSSPrmCompany ViewCompany { private set; get; }

        /// <summary>
        /// 受信ポート
        /// </summary>
        public View_GNSSPrmPort ViewPortType { private set; get; }

        /// <summary>
        /// 配信フォーマット
        /// </summary>
        public View_GNSSPrmType ViewDataFormat { private set; get; }

        /// <summary>
        /// UserID
        /// </summary>
        public Common.ViewString ViewUserID { private set; get; }

        /// <summary>
        /// Password
        /// </summary>
        public Common.ViewStringPassword ViewPassword { private set; get; }

        /// <summary>
        /// RTK Format
        /// </summary>
        public ViewRtkFormat ViewRtkFormat { private set; get; }

        /// <summary>
        /// RTK Serial Port
        /// </summary>
        public ViewSerialPort ViewSerialPort { private set; get; }

        /// <summary>
        /// RTK Serial Baud Rate
        /// </summary>
        public ViewSerialBaudRate ViewSerialBaudRate { private set; get; }

        /// <summary>
        /// RTK Serial Data Bits
        /// </summary>
        public ViewSerialDataBits ViewSerialDataBits { private set; get; }

        /// <summary>
        /// RTK Serial Parity
        /// </summary>
        public ViewSerialParity ViewSerialParity { private set; get; }

        /// <summary>
        /// RTK Serial Stop Bits
        /// </summary>
        public ViewSerialStopBits ViewSerialStopBits { private set; get; }



        /// <summary>
        /// Viewの初期化イベント
        /// </summary>
        public override void OnInitialzeView()
        {
            // The provider row is set before SetViewVRS so that the provider row, the choice lists
            // and the loaded values all refer to the same provider.
            var vrs = Communications.GNSSSurveySettings.GetCurrentSettingsVRSRover();

            ViewCompany.Item = vrs.VrsRover.Company;
            SetViewVRS(vrs.VrsRover.Company);

            // One read of the RTK parameters supplies both the selected rover type and the RTK
            // rows.
            var prm = new Communications.CorrectionDataSourceRtkRoverPrmIO();
            prm.Read();

            ViewGNSSRoverType.Item = prm.CorrectionDataSourceType;
            SetViewRTK(prm);
        }



        /// <summary>
        /// 作業イベント
        /// </summary>
        public bool DoWork()
        {
            // A fresh settings object collects only the selected mode's rows, so the other mode's
            // stored settings are not written by this call.
            var gNSS = new Communications.GNSSSurveySettings();
            gNSS.CorrectionDataSourceType = ViewGNSSRoverType.Item;
            // For VRS, the provider chosen in ViewCompany is passed to SetCurrentSettingsVRSRover
            // alongside gNSS instead of being set on the VRS fields.
            if (ViewGNSSRoverType.Item == Communications.GNSSSurveySettings.Type.VRSRover)
            {
                // VRSの場合
                var vrsRover = gNSS.VrsRover;
                // Converts the chosen Port enum to its port number for storage; SetViewVRS
                // reverses this with GetPortType.
                vrsRover.ServerPort = Communications.CorrectionDataSourceVRSDefine.GetPort(ViewPortType.Item);
                vrsRover.DataFormat = ViewDataFormat.Item;
                vrsRover.UserID = ViewUserID.Item;
                vrsRover.Password = ViewPassword.Item;

                // 必須チェック
                if (string.IsNullOrEmpty(vrsRover.UserID) || string.IsNullOrEmpty(vrsRover.Password))
                {
                    // Both user ID and password must be non-empty, or a warning is shown, false is
                    // returned and nothing is saved.
                    Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_InputData);
                    return false;
                }

                // 保存
                Communications.GNSSSurveySettings.SetCurrentSettingsVRSRover(ViewCompany.Item, gNSS);
                return true;
            }

            // RTKの場合
            gNSS.RTKRover.RtkFormat = ViewRtkFormat.Item;
            // In RTK mode only the RTK format is set on gNSS before it is saved.
            Communications.GNSSSurveySettings.SetCurrentSettingsRTKRover(gNSS);

            // The serial settings are read, patched with the three values shown on this screen and
            // written back, so other members of the returned object keep their loaded values.
            var rs232c = Communications.GNSSSurveySettings.GetCurrentSerialPrm();
            rs232c.Port = ViewSerialPort.Item;
            rs232c.BaudRate = ViewSerialBaudRate.Item;
            rs232c.Parity = ViewSerialParity.Item;
            Communications.GNSSSurveySettings.SetCurrentSerialPrm(rs232c);

            // DoWork returns false only when VRS credentials are missing; the RTK path always
            // reports success.
            return true;
        }


        public override List<Common.SelectItemData> OptionMenuDatas
        {
            get
            {
                // A new list is built on every get and holds one Serial entry tagged with
                // OptionMenuItem.Serial.
                var result = new List<Common.SelectItemData>();
                Common.SelectItemData.AddMenuItem(Properties.Resources.CommunicationsDevice_Serial, OptionMenuItem.Serial, ref result);
                return result;
            }
        }

        /// <summary>
        /// Tags that identify option menu entries; Serial is the only one defined.
        /// </summary>
        public enum OptionMenuItem
        {
            Serial,         // シリアル
        }

        /// <summary>
        /// 配置のタイプ
        /// </summary>
        public class View_GNSSRoverType : Common.ViewObject
        {
            public View_GNSSRoverType()
            {
                // Offers VRS first and RTK second, with labels from the static ToString below.
                StackList.Add(new Common.SelectItemData(
                    Communications.GNSSSurveySettings.Type.VRSRover, ToString(Communications.GNSSSurveySettings.Type.VRSRover)));
                StackList.Add(new Common.SelectItemData(
                    Communications.GNSSSurveySettings.Type.RTKRover, ToString(Communications.GNSSSurveySettings.Type.RTKRover)));
                TextMain = App.Properties.Resources.CommunicationsGNSSReferenceType;
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// 基準局データのタイプ
            /// </summary>
            public Communications.GNSSSurveySettings.Type Item
            {
                // Casts the selected entry's data back to the rover type; the setter passes the
                // value and its label to SetData.
                get { return (Communications.GNSSSurveySettings.Type)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            /// <summary>
            /// Labels the current selection by passing Item to the static overload.
            /// </summary>
            public override string ToString() { return ToString(Item); }

            /// <summary>
            /// Takes the type explicitly so that the constructor can label entries that are not
            /// selected.
            /// </summary>
            private static string ToString(Communications.GNSSSurveySettings.Type type)
            {
                switch (type)
                {
                    case Communications.GNSSSurveySettings.Type.VRSRover: return "VRS";
                    case Communications.GNSSSurveySettings.Type.RTKRover: return "RTK";
                    // Any value outside the two cases is labelled VRS.
                    default: return "VRS";
                }
            }
        }



        /// <summary>
        /// GNSS接続設定(ローバー用)画面 会社
        /// </summary>
        public class View_GNSSPrmCompany : Common.ViewObject
        {
            public View_GNSSPrmCompany()
            {
                // Offers three providers in this order, each labelled from resources.
                StackList.Add(new Common.SelectItemData(
                    Communications.CorrectionDataSourceVRSDefine.Company.TerasatJapan, ToString(Communications.CorrectionDataSourceVRSDefine.Company.TerasatJapan)));
                StackList.Add(new Common.SelectItemData(
                    Communications.CorrectionDataSourceVRSDefine.Company.Jenoba, ToString(Communications.CorrectionDataSourceVRSDefine.Company.Jenoba)));
                StackList.Add(new Common.SelectItemData(
                    Communications.CorrectionDataSourceVRSDefine.Company.NipponGPSDataService, ToString(Communications.CorrectionDataSourceVRSDefine.Company.NipponGPSDataService)));
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// 提供会社
            /// </summary>
            public Communications.CorrectionDataSourceVRSDefine.Company Item
            {
                // Casts the selected entry's data back to the provider enum; the setter passes the
                // value and its resource label to SetData.
                get { return (Communications.CorrectionDataSourceVRSDefine.Company)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            public override string ToString() { return ToString(Item); }

            private static string ToString(Communications.CorrectionDataSourceVRSDefine.Company pointType)
            {
                switch (pointType)
                {
                    case Communications.CorrectionDataSourceVRSDefine.Company.TerasatJapan:
                        return App.Properties.Resources.CommunicationsGNSSCompany_TerasatJapan;
                    case Communications.CorrectionDataSourceVRSDefine.Company.Jenoba:
                        return App.Properties.Resources.CommunicationsGNSSCompany_Jenoba;
                    case Communications.CorrectionDataSourceVRSDefine.Company.NipponGPSDataService:
                        return App.Properties.Resources.CommunicationsGNSSCompany_NipponGPSDataService;
                    default:
                        // A provider outside the three cases gets an empty label.
                        return string.Empty;
                }
            }
        }


        /// <summary>
        /// GNSS接続設定(ローバー用)画面 ポート
        /// </summary>
        public class View_GNSSPrmPort : Common.ViewObject
        {
            /// <summary>
            /// The choice list stays empty until AddStack fills it for a provider.
            /// </summary>
            public View_GNSSPrmPort()
            {
                TextMain = Properties.Resources.JobManagerPointPrefix_Type;
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// 受信ポート
            /// </summary>
            public Communications.CorrectionDataSourceVRSDefine.Port Item
            {
                // Casts the selected entry's data back to the Port enum; a port that is not among
                // the current provider's choices comes from whatever SetData does with it.
                get { return (Communications.CorrectionDataSourceVRSDefine.Port)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            public override string ToString() { return ToString(Item); }

            private static string ToString(Communications.CorrectionDataSourceVRSDefine.Port portType)
            {
                // The label is the numeric port that GetPort returns for the enum, turned into a
                // string.
                return Communications.CorrectionDataSourceVRSDefine.GetPort(portType).ToString();
            }

            public void AddStack(Communications.CorrectionDataSourceVRSDefine.Company company)
            {
                // Clearing first makes each call replace the choices rather than add to them; a
                // provider outside the switch leaves the list empty.
                StackList.Clear();

                switch (company)
                {
                    // The three providers offer three, two and three ports respectively, listed in
                    // the order shown.
                    case Communications.CorrectionDataSourceVRSDefine.Company.TerasatJapan:
                        {
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port5001, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port5001)));
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port5002, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port5002)));
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port5003, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port5003)));
                        }
                        break;
                    case Communications.CorrectionDataSourceVRSDefine.Company.Jenoba:
                        {
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port2101, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port2101)));
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port80, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port80)));
                        }
                        break;
                    case Communications.CorrectionDataSourceVRSDefine.Company.NipponGPSDataService:
                        {
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port2101, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port2101)));
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port80, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port80)));
                            StackList.Add(new Common.SelectItemData(
                                Communications.CorrectionDataSourceVRSDefine.Port.Port443, ToString(Communications.CorrectionDataSourceVRSDefine.Port.Port443)));
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// GNSS接続設定(ローバー用)画面 配信データタイプ
        /// </summary>
        public class View_GNSSPrmType : Common.ViewObject
        {
            /// <summary>
            /// The choice list stays empty until AddStack fills it for a provider.
            /// </summary>
            public View_GNSSPrmType()
            {
                TextMain = Properties.Resources.JobManagerPointPrefix_Type;
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// 配信フォーマット
            /// </summary>
            public Communications.CorrectionDataSourceVRSDefine.Type Item
            {
                // Casts the selected entry's data back to the format enum; the setter labels it
                // with its mount point string.
                get { return (Communications.CorrectionDataSourceVRSDefine.Type)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            public override string ToString() { return ToString(Item); }

            private static string ToString(Communications.CorrectionDataSourceVRSDefine.Type type)
            {
                // The label is the mount point string that GetMountPoint returns for the format.
                return Communications.CorrectionDataSourceVRSDefine.GetMountPoint(type);
            }

            public void AddStack(Communications.CorrectionDataSourceVRSDefine.Company company)
            {
                // Clearing first makes each call replace the choices; the three providers offer
                // 10, 7 and 12 formats in the listed order, and a provider outside the switch
                // leaves the list empty.
                StackList.Clear();

                switch (company)
                {
                    case Communications.CorrectionDataSourceVRSDefine.Company.TerasatJapan:
                        {
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMRx));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMR_Plus));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMR));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMR_VRS_RTCM3));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMR_VRS_RTCM32));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_RTK_CMRx));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_RTK_CMR_Plus));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_RTK_CMR));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_RTK_CMR_RTK_RTCM3));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.TJ_RTK_CMR_RTK_RTCM32));
                        } break;
                    case Communications.CorrectionDataSourceVRSDefine.Company.Jenoba:
                        {
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JVR32));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JVR30G));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JVR30));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JVR23));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JRR32));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JRR30G));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.JRR30));
                        }
                        break;
                    case Communications.CorrectionDataSourceVRSDefine.Company.NipponGPSDataService:
                        {
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_GNSS_CMR_X));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_GNSS_CMR_P));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_CMR_PLUS));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_CMR));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_GNSS_RTCM32));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_GNSS_RTCM3));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_RTCM30));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_VRS_RTCM23));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_RRS_GNSS_RTCM32));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_RRS_GNSS_RTCM3));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_RRS_RTCM30));
                            StackList.Add(GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type.NS_RRS_RTCM23));
                        }
                        break;
                }
            }

            /// <summary>
            /// Pairs a format with its mount point label so that every entry added by AddStack is
            /// labelled the same way as the Item setter labels it.
            /// </summary>
            private static Common.SelectItemData GetSelectItemData(Communications.CorrectionDataSourceVRSDefine.Type type)
            {
                return new Common.SelectItemData(type, ToString(type));
            }
        }
    }
}
