/*
 * Carries GNSS correction settings between the registry-backed parameter classes and the rest of
 * the app, and offers static get and set methods for each mode. VRS rover settings come from
 * CorrectionDataSourceVRSPrmIO: GetSettings picks the A, B or C slot by Company and resolves its
 * port and mount point through CorrectionDataSourceVRSDefine. Saving a VRS rover setting writes
 * that slot and then marks VRSRover as the active mode in the RTK rover store, while the RTK rover
 * setter marks RTKRover there. RTK base settings and serial settings go through their own
 * parameter classes, and both RTK getters attach the current serial settings.
 */
using System;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// GNSS共通受け渡しパラメータクラス
    /// </summary>
    public class GNSSSurveySettings
    {
        /// <summary>
        /// 補正情報種別
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// VRSローバ
            /// </summary>
            VRSRover,

            /// <summary>
            /// RTKローバ
            /// </summary>
            RTKRover,

            /// <summary>
            /// RTK基地局
            /// </summary>
            RTKBase,

            /// <summary>
            /// These aliases share values with the members above: VRS and RoverVRS equal VRSRover
            /// (0), and RTK and RoverRTK equal RTKRover (1). They therefore compare equal, and
            /// ToString may return any of the names that share a value.
            /// </summary>
            VRS = VRSRover,
            RoverVRS = VRSRover,
            RTK = RTKRover,
            RoverRTK = RTKRover
        }

        /// <summary>
        /// 補正情報詳細取得種別
        /// </summary>
        public class CorrectionDataSourceVRS
        {
            public CorrectionDataSourceVRS()
            {
                // Strings start empty instead of null, and port 0 matches no PortTable entry.
                // DataFormat is set to (Type)(-1), which is not a declared member, to mark the
                // format as unset. Company keeps its default, the first member.
                MountPoint = string.Empty;
                Password = string.Empty;
                UserID = string.Empty;
                ServerAddress = string.Empty;
                ServerPort = 0;
                DataFormat = (CorrectionDataSourceVRSDefine.Type)(-1);
            }

            /// <summary>
            /// 提供会社
            /// </summary>
            public CorrectionDataSourceVRSDefine.Company Company { get; set; }

            /// <summary>
            /// NTRIPマウント
            /// </summary>
            public string MountPoint { get; set; }

            /// <summary>
            /// NTRIPパスワード
            /// </summary>
            public string Password { get; set; }

            /// <summary>
            /// NTRIPユーザID
            /// </summary>
            public string UserID { get; set; }

            /// <summary>
            /// サーバアドレス
            /// </summary>
            public string ServerAddress { get; set; }

            /// <summary>
            /// サーバポート
            /// </summary>
            public int ServerPort { get; set; }

            /// <summary>
            /// 補正情報フォーマット
            /// </summary>
            public CorrectionDataSourceVRSDefine.Type DataFormat { get; set; }
        }

        /// <summary>
        /// RTK補正情報共通設定
        /// </summary>
        public abstract class BaseCorrectionDataSourceRTK
        {
            public BaseCorrectionDataSourceRTK()
            {

            }

            /// <summary>
            /// 補正情報フォーマット
            /// </summary>
            public CorrectionDataFormat RtkFormat { get; set; }
        }

        /// <summary>
        /// RTKローバ用補正情報取得種別
        /// </summary>
        public class CorrectionDataSourceRtkRover : BaseCorrectionDataSourceRTK
        {
            public CorrectionDataSourceRtkRover()
            {
            }
        }

        /// <summary>
        /// RTK基地局補正情報送信設定
        /// </summary>
        public class CorrectionDataSourceRtkBase : BaseCorrectionDataSourceRTK
        {
            /// <summary>
            /// Only Coordinate is created here, through the parameterless RTKBaseCoordinate
            /// constructor, so all of its fields start at their defaults; AntennaHeight is left
            /// unset.
            /// </summary>
            public CorrectionDataSourceRtkBase()
            {
                // 基地局座標
                Coordinate = new RTKBaseCoordinate();
            }

            /// <summary>
            /// 地局座標
            /// </summary>
            public RTKBaseCoordinate Coordinate { get; set; }

            /// <summary>
            /// アンテナ高
            /// </summary>
            public Distance AntennaHeight { get; set; }
        }

        /// <summary>
        /// RS232C設定
        /// </summary>
        public class RS232C
        {
            /// <summary>
            /// ボーレート
            /// </summary>
            public int BaudRate { get; set; }

            /// <summary>
            /// データ長
            /// </summary>
            public int DataBits { get; set; }

            /// <summary>
            /// パリティ
            /// </summary>
            public Parity Parity { get; set; }

            /// <summary>
            /// ポート
            /// </summary>
            public int Port { get; set; }

            /// <summary>
            /// ストップビット
            /// </summary>
            public int StopBits { get; set; }
        }

        /// <summary>
        /// VRSローバ用補正情報取得種別
        /// </summary>
        public CorrectionDataSourceVRS VrsRover { get; set; } = new CorrectionDataSourceVRS();

        /// <summary>
        /// RTKローバ用補正情報取得種別
        /// </summary>
        public CorrectionDataSourceRtkRover RTKRover { get; set; } = new CorrectionDataSourceRtkRover();

        /// <summary>
        /// RTK基地局補正情報送信
        /// </summary>
        public CorrectionDataSourceRtkBase RTKBase { get; set; } = new CorrectionDataSourceRtkBase();

        /// <summary>
        /// RS232C設定
        /// </summary>
        public RS232C Serial { get; private set; } = new RS232C();

        /// <summary>
        /// 補正情報種別
        /// </summary>
        public Type CorrectionDataSourceType { get; set; }

        /// <summary>
        /// 現在のVRSローバ動作モードの設定を取得します。
        /// </summary>
        /// <returns>設定済みのGNSS共通受けわたしクラス</returns>
        public static GNSSSurveySettings GetCurrentSettingsVRSRover()
        {
            // Reads all three slots and then uses the stored Company to choose one of them.
            CorrectionDataSourceVRSPrmIO roverPrm = new CorrectionDataSourceVRSPrmIO();
            roverPrm.Read();

            return GetSettings(roverPrm.Company, roverPrm);
        }

        /// <summary>
        /// VRSローバ動作モードの指定会社設定を取得します。
        /// </summary>
        /// <param name="company">取得会社名</param>
        /// <returns></returns>
        public static GNSSSurveySettings GetSettingsVRSRover(CorrectionDataSourceVRSDefine.Company company)
        {
            // Works like the current-settings read, but the slot is chosen by the company
            // argument; the stored Company is neither used nor changed.
            CorrectionDataSourceVRSPrmIO roverPrm = new CorrectionDataSourceVRSPrmIO();
            roverPrm.Read();

            return GetSettings(company, roverPrm);
        }

        /// <summary>
        /// GNSS接続設定を取得する
        /// </summary>
        /// <param name="company">会社情報</param>
        /// <param name="roverPrm">ローバパラメータ</param>
        /// <returns></returns>
        private static GNSSSurveySettings GetSettings(CorrectionDataSourceVRSDefine.Company company, CorrectionDataSourceVRSPrmIO roverPrm)
        {
            // CorrectionDataSourceType is not assigned, so it keeps its default 0, which is
            // VRSRover; Serial and the RTK parts keep their fresh instances.
            GNSSSurveySettings res = new GNSSSurveySettings();

            res.VrsRover.Company = company;
            // The first Company member reads slot A, the second slot B and the third slot C. For
            // example, with PortTypeB set to Port2101 and the second member given, ServerPort
            // becomes 2101. Any other Company value leaves VrsRover with the constructor's empty
            // strings, port 0 and DataFormat (Type)(-1), with only Company set.
            switch (company)
            {
                case CorrectionDataSourceVRSDefine.Company.TerasatJapan:
                    // GNSS共通受け渡し形式へ変換
                    res.VrsRover.ServerAddress = CorrectionDataSourceVRSDefine.GetIPAddress(company);
                    // GetPort and GetMountPoint index dictionaries, so a stored port of (Port)(-1)
                    // or an undeclared format number throws KeyNotFoundException here; the same
                    // holds for the other two slots.
                    res.VrsRover.ServerPort = CorrectionDataSourceVRSDefine.GetPort(roverPrm.PortTypeA);
                    res.VrsRover.MountPoint = CorrectionDataSourceVRSDefine.GetMountPoint(roverPrm.DataFormatA);
                    res.VrsRover.DataFormat = roverPrm.DataFormatA;
                    res.VrsRover.Password = roverPrm.PasswordA;
                    res.VrsRover.UserID = roverPrm.UserIDA;
                    break;

                case CorrectionDataSourceVRSDefine.Company.Jenoba:
                    // GNSS共通受け渡し形式へ変換
                    res.VrsRover.ServerAddress = CorrectionDataSourceVRSDefine.GetIPAddress(company);
                    res.VrsRover.ServerPort = CorrectionDataSourceVRSDefine.GetPort(roverPrm.PortTypeB);
                    res.VrsRover.MountPoint = CorrectionDataSourceVRSDefine.GetMountPoint(roverPrm.DataFormatB);
                    res.VrsRover.DataFormat = roverPrm.DataFormatB;
                    res.VrsRover.Password = roverPrm.PasswordB;
                    res.VrsRover.UserID = roverPrm.UserIDB;
                    break;

                case CorrectionDataSourceVRSDefine.Company.NipponGPSDataService:
                    // GNSS共通受け渡し形式へ変換
                    res.VrsRover.ServerAddress = CorrectionDataSourceVRSDefine.GetIPAddress(company);
                    res.VrsRover.ServerPort = CorrectionDataSourceVRSDefine.GetPort(roverPrm.PortTypeC);
                    res.VrsRover.MountPoint = CorrectionDataSourceVRSDefine.GetMountPoint(roverPrm.DataFormatC);
                    res.VrsRover.DataFormat = roverPrm.DataFormatC;
                    res.VrsRover.Password = roverPrm.PasswordC;
                    res.VrsRover.UserID = roverPrm.UserIDC;
                    break;
            }

            return res;
        }

        /// <summary>
        /// 現在のVRSローバ動作モードの設定を保存します。
        /// </summary>
        /// <param name="company">保存する会社</param>
        /// <param name="prm">保存する設定</param>
        public static void SetCurrentSettingsVRSRover(CorrectionDataSourceVRSDefine.Company company, GNSSSurveySettings prm)
        {
            CorrectionDataSourceVRSPrmIO roverPrm = new CorrectionDataSourceVRSPrmIO();
            // Loading first keeps the two slots that are not being edited, because Write below
            // saves all three.
            roverPrm.Read();

            // The company argument becomes the selected Company; prm.VrsRover.Company is not
            // consulted.
            roverPrm.Company = company;
            // ServerPort is turned back into a Port member with GetPortType: 2101 becomes
            // Port2101, while a number with no entry, such as the 0 of a fresh
            // CorrectionDataSourceVRS, is stored as (Port)(-1). ServerAddress and MountPoint are
            // not saved, because GetSettings rebuilds them from Company and DataFormat.
            switch (company)
            {
                case CorrectionDataSourceVRSDefine.Company.TerasatJapan:

                    // GNSS共通受け渡し形式へ変換
                    roverPrm.PortTypeA = CorrectionDataSourceVRSDefine.GetPortType(prm.VrsRover.ServerPort);
                    roverPrm.DataFormatA = prm.VrsRover.DataFormat;
                    roverPrm.PasswordA = prm.VrsRover.Password;
                    roverPrm.UserIDA = prm.VrsRover.UserID;
                    break;

                case CorrectionDataSourceVRSDefine.Company.Jenoba:

                    // GNSS共通受け渡し形式へ変換
                    roverPrm.PortTypeB = CorrectionDataSourceVRSDefine.GetPortType(prm.VrsRover.ServerPort);
                    roverPrm.DataFormatB = prm.VrsRover.DataFormat;
                    roverPrm.PasswordB = prm.VrsRover.Password;
                    roverPrm.UserIDB = prm.VrsRover.UserID;
                    break;

                case CorrectionDataSourceVRSDefine.Company.NipponGPSDataService:

                    // GNSS共通受け渡し形式へ変換
                    roverPrm.PortTypeC = CorrectionDataSourceVRSDefine.GetPortType(prm.VrsRover.ServerPort);
                    roverPrm.DataFormatC = prm.VrsRover.DataFormat;
                    roverPrm.PasswordC = prm.VrsRover.Password;
                    roverPrm.UserIDC = prm.VrsRover.UserID;
                    break;
            }

            roverPrm.Write();

            // 補正情報種別をVRSローバに設定する
            CorrectionDataSourceRtkRoverPrmIO rtkPrm = new CorrectionDataSourceRtkRoverPrmIO();
            // The RTK rover store is read first so that its other values, such as RtkFormat,
            // survive the Write; only CorrectionDataSourceType changes, to VRSRover.
            rtkPrm.Read();
            rtkPrm.CorrectionDataSourceType = Type.VRSRover;
            rtkPrm.Write();
        }

        /// <summary>
        /// 現在のRTKローバ動作モードの設定を取得します。
        /// </summary>
        /// <returns>設定済みのGNSS共通受けわたしクラス</returns>
        public static GNSSSurveySettings GetCurrentSettingsRTKRover(CorrectionDataSourceRtkRoverPrmIO roverPrm)
        {
            // RTKRover = { ... } is a nested initializer, so it sets RtkFormat on the instance
            // created by the property initializer rather than replacing it. roverPrm is used as
            // given, so it must already have been Read to carry stored values. Serial can be
            // assigned despite its private setter because this code is inside the class.
            return new GNSSSurveySettings
            {
                RTKRover = { RtkFormat = roverPrm.RtkFormat },
                CorrectionDataSourceType = roverPrm.CorrectionDataSourceType,
                Serial = GetCurrentSerialPrm()
            };
        }

        /// <summary>
        /// 現在のRTKローバ動作モードの設定を保存します。
        /// </summary>
        /// <param name="prm">保存する設定</param>
        public static void SetCurrentSettingsRTKRover(GNSSSurveySettings prm)
        {
            // No Read comes before this Write, so every value other than RtkFormat and the
            // RTKRover mode is written as a fresh CorrectionDataSourceRtkRoverPrmIO holds it.
            CorrectionDataSourceRtkRoverPrmIO roverPrm = new CorrectionDataSourceRtkRoverPrmIO
            {
                RtkFormat = prm.RTKRover.RtkFormat,
                CorrectionDataSourceType = Type.RTKRover
            };

            roverPrm.Write();
        }

        /// <summary>
        /// 現在のRS232C通信設定を取得します。
        /// </summary>
        /// <returns>RS232C通信設定</returns>
        public static RS232C GetCurrentSerialPrm()
        {
            // Serial settings are read fresh from the PPJeCorrectionDataSourceRtkPrmIO store on
            // each call, and all five fields are copied.
            PPJeCorrectionDataSourceRtkPrmIO prm = new PPJeCorrectionDataSourceRtkPrmIO();
            prm.Read();

            return new RS232C
            {
                Port = prm.Port,
                BaudRate = prm.BaudRate,
                Parity = prm.Parity,
                DataBits = prm.DataBits,
                StopBits = prm.StopBits
            };
        }

        /// <summary>
        /// 現在のRS232C通信設定を保存します。
        /// </summary>
        /// <param name="prm">保存する設定</param>
        public static void SetCurrentSerialPrm(GNSSSurveySettings.RS232C prm)
        {
            // A new store object is written without reading first, so only the five serial fields
            // come from prm.
            PPJeCorrectionDataSourceRtkPrmIO pairingPrm = new PPJeCorrectionDataSourceRtkPrmIO
            {
                BaudRate = prm.BaudRate,
                DataBits = prm.DataBits,
                Parity = prm.Parity,
                Port = prm.Port,
                StopBits = prm.StopBits
            };

            pairingPrm.Write();
        }

        /// <summary>
        /// 現在のRTKベース動作モードの設定を取得します。
        /// </summary>
        /// <returns>現在設定されているRTKベース受け渡しクラス</returns>
        public static GNSSSurveySettings GetCurrentSettingsRTKBase()
        {
            CorrectionDataSourceRtkBasePrmIO prm = new CorrectionDataSourceRtkBasePrmIO();
            prm.Read();

            // Only RtkFormat is copied from the stored base parameters. The stored CoordinateID
            // and AntennaHeight are not copied, so RTKBase.Coordinate and RTKBase.AntennaHeight
            // keep their constructor values. The mode is set to RTKBase rather than read.
            return new GNSSSurveySettings
            {
                RTKBase = { RtkFormat = prm.RtkFormat },
                CorrectionDataSourceType = Type.RTKBase,
                Serial = GetCurrentSerialPrm()
            };
        }

        /// <summary>
        /// 現在のRTKベース動作モードの設定を保存します。
        /// </summary>
        /// <param name="prm">保存する設定</param>
        public static void SetCurrentSettingsRTKBase(GNSSSurveySettings prm)
        {
            // 送信型式設定
            CorrectionDataSourceRtkBasePrmIO basePrm = new CorrectionDataSourceRtkBasePrmIO();
            // Reading before Write keeps the stored coordinate ID, antenna height and base-class
            // values, since Write saves all of them and only RtkFormat is replaced.
            basePrm.Read();
            basePrm.RtkFormat = prm.RTKBase.RtkFormat;
            basePrm.Write();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GNSSSurveySettings() { }
    }
}
