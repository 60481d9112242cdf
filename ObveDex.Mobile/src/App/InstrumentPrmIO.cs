/*
 * Loads and saves the instrument settings: the instrument type, EDM type, grade, serial number,
 * model, EDM target, measure mode, protocol, checksum, end mark, timeout, three on/off options and
 * the observer name. The constructor fills every property from the nested default table, so a new
 * object is usable before any read. Read then replaces each property through RegistryMgr.GetValue
 * under the one key "Settings\Target", passing the matching default. Write stores each property
 * through RegistryMgr.SetValue under the same key and value name. Callers change properties
 * between Read and Write.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using static ObveDex.Mobile.Communications.TSControl;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 取得器情報設定書類のIO
    /// </summary>
    public class InstrumentPrmIO
    {
        #region DefalutValue内部クラス

        /// <summary>
        /// 取得器情報のデフォルト値群
        /// </summary>
        private class DefalutValue
        {
            /// <summary>
            /// TypeMsrMode has a default here, and the constructor copies it like the others.
            /// </summary>
            public static readonly TSType TypeTS = TSType.Other;
            /// <summary>
            /// Each default in this table is used twice: the constructor copies it as the starting
            /// value, and Read and Write pass it to RegistryMgr. Changing one default therefore
            /// changes both what a new object holds and what is handed to the registry calls.
            /// </summary>
            public static readonly ObveDex.Mobile.Communications.TSControl.EDMType TypeEDM = ObveDex.Mobile.Communications.TSControl.EDMType.NPL;
            public static readonly ObveDex.Mobile.Communications.TSControl.JPGradeType TypeJPGrade = ObveDex.Mobile.Communications.TSControl.JPGradeType.None;
            /// <summary>
            /// The serial number and model name start as empty strings, not null.
            /// </summary>
            public static readonly string SerialNo = string.Empty;
            public static readonly string ModelName = string.Empty;
            /// <summary>
            /// The key name "EDMTarge" is spelt this way in stored settings, so changing it would
            /// lose values already saved.
            /// </summary>
            public static readonly int TypeEDMTarge = 1;
            public static readonly int TypeMsrMode = 3;
            /// <summary>
            /// A new object starts on the Brimeto protocol with a checksum of 0 and no end mark.
            /// </summary>
            public static readonly ObveDex.Mobile.Communications.TSControl.TSProtocolType Protocol = ObveDex.Mobile.Communications.TSControl.TSProtocolType.Brimeto;
            public static readonly int Checksum = 0;
            public static readonly ObveDex.Mobile.Communications.TSControl.TerminalType EndMark = ObveDex.Mobile.Communications.TSControl.TerminalType.None;
            /// <summary>
            /// The timeout starts at 5000, which is also what Read passes to RegistryMgr for the
            /// Timeout value.
            /// </summary>
            public static readonly int Timeout = 5000;
            /// <summary>
            /// All three on/off options start false.
            /// </summary>
            public static readonly bool IsUseHACommand = false;
            public static readonly bool TurnToStakeout = false;
            public static readonly bool IsUseRemoteCatcher = false;
            public static readonly string Observer = string.Empty;
        }
        #endregion

        #region 属性群

        /// <summary>
        /// キー名
        /// </summary>
        private const string keyName_TS = @"Settings\Target";
        /// <summary>
        /// Each constant here is a value name under keyName_TS. Read and Write use the same
        /// constant for a property, so renaming one changes where that property is stored.
        /// </summary>
        private const string TSTypeSec = "Instrument";
        private const string EDMTypeSec = "EDMType";
        /// <summary>
        /// The grade is stored under "Class", not under a name like its property's, so search by
        /// this constant when tracing where the grade is kept.
        /// </summary>
        private const string JPGradeTypeSec = "Class";
        private const string SNSec = "SerialNumber";
        private const string ModelNameSec = "ModelName";
        /// <summary>
        /// ProtocolName has no Sec suffix but plays the same role as the other value-name
        /// constants.
        /// </summary>
        private const string ProtocolName = "Protocol";
        private const string EDMTargeSec = "EDMTarge";
        private const string MsrModeSec = "MeasureMode";
        private const string ObserverSec = "Observer";
        private const string EndMarkSec = "EndMark";
        private const string ChecksumSec = "Checksum";
        private const string TimeoutSec = "Timeout";
        private const string IsUseHaCommandSec = "IsUseHACommand";
        /// <summary>
        /// IsTurnToStakeout holds a value name, not a flag; it pairs with the TurnToStakeout
        /// property.
        /// </summary>
        private const string IsTurnToStakeout = "TurnToStakeout";
        private const string IsUseRemoteCatcherSec = "IsUseRemoteCatcher";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InstrumentPrmIO()
        {
            // Every property is set from the default table, so a fresh object matches a Read made
            // against a registry with none of these values stored.
            TypeTS = DefalutValue.TypeTS;
            TypeEDM = DefalutValue.TypeEDM;
            TypeJPGrade = DefalutValue.TypeJPGrade;
            SerialNo = DefalutValue.SerialNo;
            ModelName = DefalutValue.ModelName;
            TypeEDMTarge = DefalutValue.TypeEDMTarge;
            TypeMsrMode = DefalutValue.TypeMsrMode;
            Protocol = DefalutValue.Protocol;
            Checksum = DefalutValue.Checksum;
            EndMark = DefalutValue.EndMark;
            Timeout = DefalutValue.Timeout;
            IsUseHACommand = DefalutValue.IsUseHACommand;
            TurnToStakeout = DefalutValue.TurnToStakeout;
            IsUseRemoteCatcher = DefalutValue.IsUseRemoteCatcher;
            Observer = DefalutValue.Observer;
        }

        /// <summary>
        /// Target種別プロパティ
        /// </summary>
        public TSType TypeTS { get; set; }

        /// <summary>
        /// EDM種別プロパティ
        /// </summary>
        public TSControl.EDMType TypeEDM { get; set; }

        /// <summary>
        /// 日本登録製品 種別プロパティ
        /// </summary>
        public TSControl.JPGradeType TypeJPGrade { get; set; }

        /// <summary>
        /// 機器製造シリアル番号プロパティ
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 機器モデル名プロパティ
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// EDM用ターゲット種別プロパティ
        /// </summary>
        public int TypeEDMTarge { get; set; }

        /// <summary>
        /// 計測モード種別プロパティ
        /// </summary>
        public int TypeMsrMode { get; set; }

        /// <summary>
        /// プロトコルプロパティ
        /// </summary>
        public TSControl.TSProtocolType Protocol { get; set; }

        /// <summary>
        /// チェックサムのプロパティ
        /// </summary>
        public int Checksum { get; set; }

        /// <summary>
        /// コマンドの終端文字種別プロパティ
        /// </summary>
        public TSControl.TerminalType EndMark { get; set; }

        /// <summary>
        /// タイムアウトのプロパティ
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// HA（Horizontalangle）コマンド使用可否のプロパティ
        /// </summary>
        public bool IsUseHACommand { get; set; }

        /// <summary>
        /// ターゲット方向に望遠鏡を向ける使用可否のプロパティ
        /// </summary>
        public bool TurnToStakeout { get; set; }

        /// <summary>
        /// リモート捕捉使用可否プロパティ
        /// </summary>
        public bool IsUseRemoteCatcher { get; set; }

        /// <summary>
        /// 観測者名
        /// </summary>
        public string Observer { get; set; }
        #endregion

        #region フレームワーク処理

        #region インスタンスメソッド

        /// <summary>
        /// 取得器情報の値読み込む
        /// </summary>
        public void Read()
        {
            // Read sets every property, TypeMsrMode included, from the key or from its default.
            TypeTS = RegistryMgr.GetValue<TSType>(keyName_TS, TSTypeSec, DefalutValue.TypeTS);
            // The grade is read before the range check below, so the check sees the stored value.
            TypeJPGrade = RegistryMgr.GetValue<TSControl.JPGradeType>(keyName_TS, JPGradeTypeSec, DefalutValue.TypeJPGrade);
            // A stored grade above C1F is reset to None, so an out-of-range number never reaches
            // the rest of the code as a grade.
            if (TypeJPGrade > JPGradeType.C1F)
            {
                // None is also the grade default, so an out-of-range stored grade ends up the same
                // as a missing one.
                TypeJPGrade = TSControl.JPGradeType.None;
            }
            // Strings, ints, bools and enums all go through the same generic GetValue, with the
            // type argument matching the property's type.
            ModelName = RegistryMgr.GetValue<string>(keyName_TS, ModelNameSec, DefalutValue.ModelName);
            TypeEDMTarge = RegistryMgr.GetValue<int>(keyName_TS, EDMTargeSec, DefalutValue.TypeEDMTarge);
            TypeMsrMode = RegistryMgr.GetValue<int>(keyName_TS, MsrModeSec, DefalutValue.TypeMsrMode);
            Protocol = RegistryMgr.GetValue<TSControl.TSProtocolType>(keyName_TS, ProtocolName, DefalutValue.Protocol);
            EndMark = RegistryMgr.GetValue<TSControl.TerminalType>(keyName_TS, EndMarkSec, DefalutValue.EndMark);
            Checksum = RegistryMgr.GetValue<int>(keyName_TS, ChecksumSec, DefalutValue.Checksum);
            // Timeout is read as a plain int; no range check is made on it here, unlike the grade.
            Timeout = RegistryMgr.GetValue<int>(keyName_TS, TimeoutSec, DefalutValue.Timeout);
            IsUseHACommand = RegistryMgr.GetValue<bool>(keyName_TS, IsUseHaCommandSec, DefalutValue.IsUseHACommand);
            TurnToStakeout = RegistryMgr.GetValue<bool>(keyName_TS, IsTurnToStakeout, DefalutValue.TurnToStakeout);
            IsUseRemoteCatcher = RegistryMgr.GetValue<bool>(keyName_TS, IsUseRemoteCatcherSec, DefalutValue.IsUseRemoteCatcher);
            // The read order differs from the write order, but each key is independent, so the
            // order has no effect.
            TypeEDM = RegistryMgr.GetValue<TSControl.EDMType>(keyName_TS, EDMTypeSec, DefalutValue.TypeEDM);
            // SerialNo and Observer come last in Read but are written near the start of Write;
            // both use the same value names in each method.
            SerialNo = RegistryMgr.GetValue<string>(keyName_TS, SNSec, DefalutValue.SerialNo);
            Observer = RegistryMgr.GetValue<string>(keyName_TS, ObserverSec, DefalutValue.Observer);
        }

        /// <summary>
        /// 取得器情報の値書き込む
        /// </summary>
        public void Write()
        {
            // Enums go through the generic SetValue; the TSType numbering must stay stable because
            // the stored values depend on it.
            RegistryMgr.SetValue<TSType>(keyName_TS, TSTypeSec, TypeTS, DefalutValue.TypeTS);
            // Write stores the EDM type under "EDMType", the same name Read uses, so a Write
            // followed by a Read returns the same EDM type.
            RegistryMgr.SetValue<TSControl.EDMType>(keyName_TS, EDMTypeSec, TypeEDM, DefalutValue.TypeEDM);
            RegistryMgr.SetValue<TSControl.JPGradeType>(keyName_TS, JPGradeTypeSec, TypeJPGrade, DefalutValue.TypeJPGrade);
            // Each SetValue call also receives the property's default.
            RegistryMgr.SetValue<string>(keyName_TS, SNSec, SerialNo, DefalutValue.SerialNo);
            RegistryMgr.SetValue<string>(keyName_TS, ObserverSec, Observer, DefalutValue.Observer);
            RegistryMgr.SetValue<string>(keyName_TS, ModelNameSec, ModelName, DefalutValue.ModelName);
            // The EDM target and measure mode are stored as ints, so any number set on these
            // properties is written as it stands, with no check against a list of allowed values.
            RegistryMgr.SetValue<int>(keyName_TS, EDMTargeSec, TypeEDMTarge, DefalutValue.TypeEDMTarge);
            RegistryMgr.SetValue<int>(keyName_TS, MsrModeSec, TypeMsrMode, DefalutValue.TypeMsrMode);
            RegistryMgr.SetValue<TSControl.TSProtocolType>(keyName_TS, ProtocolName, Protocol, DefalutValue.Protocol);
            RegistryMgr.SetValue<TSControl.TerminalType>(keyName_TS, EndMarkSec, EndMark, DefalutValue.EndMark);
            RegistryMgr.SetValue<int>(keyName_TS, ChecksumSec, Checksum, DefalutValue.Checksum);
            RegistryMgr.SetValue<int>(keyName_TS, TimeoutSec, Timeout, DefalutValue.Timeout);
            // The three option flags are written as bools under their own value names, in the same
            // order as in Read.
            RegistryMgr.SetValue<bool>(keyName_TS, IsUseHaCommandSec, IsUseHACommand, DefalutValue.IsUseHACommand);
            RegistryMgr.SetValue<bool>(keyName_TS, IsTurnToStakeout, TurnToStakeout, DefalutValue.TurnToStakeout);
            RegistryMgr.SetValue<bool>(keyName_TS, IsUseRemoteCatcherSec, IsUseRemoteCatcher, DefalutValue.IsUseRemoteCatcher);
        }
        #endregion
        #endregion

        #region 内部型

        /// <summary>
        /// 対象者種類
        /// </summary>
        public enum TSType
        {
            /// <summary>
            /// Other is -1, so the named models are numbered from 0.
            /// </summary>
            Other = -1,
            /// <summary>
            /// Counting from Other at -1, DTM500 is 0, DTM600 is 1, NST200 is 2, NST300N is 3,
            /// NST300NV is 4, GF400 is 5 and GF400N is 6.
            /// </summary>
            DTM500,
            DTM600,
            NST200,
            NST300N,
            NST300NV,
            GF400,
            /// <summary>
            /// GF400N is the last member, so a model added after it takes 7 and leaves the numbers
            /// above unchanged.
            /// </summary>
            GF400N
        }
        #endregion
    }
}
