/*
 * Holds the VRS connection settings for three provider slots, A, B and C, plus the Company
 * currently selected, and moves them to and from one registry key. Each slot has its own port,
 * data format, user ID and password. Read and Write each touch all thirteen values, so a caller
 * that edits one slot must Read first to keep the other two. GNSSSurveySettings ties slots to
 * providers in Company declaration order: the first member uses A, the second B and the third C.
 */
using System;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// ＶＲＳ接続時の接続情報読み書き
    /// </summary>
    internal class CorrectionDataSourceVRSPrmIO
    {
        /// <summary>
        /// These are the registry value names, and the A, B or C suffix marks the slot. Read and
        /// Write share these constants, so a renamed constant no longer reaches the value stored
        /// under the old name.
        /// </summary>
        private const string RegCompany = "Company";
        private const string RegPortA = "PortA";
        private const string RegPortB = "PortB";
        private const string RegPortC = "PortC";
        private const string RegTypeA = "TypeA";
        private const string RegTypeB = "TypeB";
        private const string RegTypeC = "TypeC";
        private const string RegUserIDA = "UserIDA";
        private const string RegUserIDB = "UserIDB";
        private const string RegUserIDC = "UserIDC";
        private const string RegPasswordA = "PasswordA";
        private const string RegPasswordB = "PasswordB";
        private const string RegPasswordC = "PasswordC";

        /// <summary>
        /// 補正情報 提供会社
        /// </summary>
        public CorrectionDataSourceVRSDefine.Company Company { get; set; }

        /// <summary>
        /// 指定会社 1ポート
        /// </summary>
        public CorrectionDataSourceVRSDefine.Port PortTypeA { get; set; }

        /// <summary>
        /// 指定会社 2ポート
        /// </summary>
        public CorrectionDataSourceVRSDefine.Port PortTypeB { get; set; }

        /// <summary>
        /// 指定会社 3ポート
        /// </summary>
        public CorrectionDataSourceVRSDefine.Port PortTypeC { get; set; }

        /// <summary>
        /// 指定会社 1データフォーマット
        /// </summary>
        public CorrectionDataSourceVRSDefine.Type DataFormatA { get; set; }

        /// <summary>
        /// 指定会社 2データフォーマット
        /// </summary>
        public CorrectionDataSourceVRSDefine.Type DataFormatB { get; set; }

        /// <summary>
        /// 指定会社 3データフォーマット
        /// </summary>
        public CorrectionDataSourceVRSDefine.Type DataFormatC { get; set; }

        /// <summary>
        /// 指定会社 1UserID
        /// </summary>
        public string UserIDA { get; set; }

        /// <summary>
        /// 指定会社 2UserID
        /// </summary>
        public string UserIDB { get; set; }

        /// <summary>
        /// 指定会社 3UserID
        /// </summary>
        public string UserIDC { get; set; }

        /// <summary>
        /// 指定会社 1Password
        /// </summary>
        public string PasswordA { get; set; }

        /// <summary>
        /// 指定会社 2Password
        /// </summary>
        public string PasswordB { get; set; }

        /// <summary>
        /// 指定会社 3Password
        /// </summary>
        public string PasswordC { get; set; }

        /// <summary>
        /// 読み込む
        /// </summary>
        public void Read()
        {
            // Each value is fetched separately from the same key, and the matching DefaultValue
            // field is passed as the fallback for each enum-typed value.
            this.Company = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Company>(RegKeyName, RegCompany, DefaultValue.Company);
            // The port properties hold Port members, not numbers;
            // CorrectionDataSourceVRSDefine.GetPort turns them into 5001, 2101 and so on.
            this.PortTypeA = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortA, DefaultValue.PortA);
            this.PortTypeB = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortB, DefaultValue.PortB);
            this.PortTypeC = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortC, DefaultValue.PortC);
            this.DataFormatA = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeA, DefaultValue.TypeA);
            this.DataFormatB = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeB, DefaultValue.TypeB);
            this.DataFormatC = ObveDex.Mobile.Common.RegistryMgr.GetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeC, DefaultValue.TypeC);
            // User IDs and passwords fall back to string.Empty rather than null, which matches the
            // empty strings that CorrectionDataSourceVRS sets in its constructor.
            this.UserIDA = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegUserIDA, string.Empty);
            this.UserIDB = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegUserIDB, string.Empty);
            this.UserIDC = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegUserIDC, string.Empty);
            this.PasswordA = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegPasswordA, string.Empty);
            this.PasswordB = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegPasswordB, string.Empty);
            this.PasswordC = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>(RegKeyName, RegPasswordC, string.Empty);
        }

        /// <summary>
        /// 書き込む
        /// </summary>
        public void Write()
        {
            // Every slot is written whichever Company is selected, so the slots not being edited
            // are saved back with whatever Read loaded into them.
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Company>(RegKeyName, RegCompany, this.Company, DefaultValue.Company);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortA, this.PortTypeA, DefaultValue.PortA);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortB, this.PortTypeB, DefaultValue.PortB);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Port>(RegKeyName, RegPortC, this.PortTypeC, DefaultValue.PortC);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeA, this.DataFormatA, DefaultValue.TypeA);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeB, this.DataFormatB, DefaultValue.TypeB);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<CorrectionDataSourceVRSDefine.Type>(RegKeyName, RegTypeC, this.DataFormatC, DefaultValue.TypeC);
            // The string values use the SetValue overload without a default argument, unlike the
            // enum values above.
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegUserIDA, this.UserIDA);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegUserIDB, this.UserIDB);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegUserIDC, this.UserIDC);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegPasswordA, this.PasswordA);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegPasswordB, this.PasswordB);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<string>(RegKeyName, RegPasswordC, this.PasswordC); 
        }

        /// <summary>
        /// レジストリキー
        /// </summary>
        private static string RegKeyName { get { return "Settings\\GNSSCommunication"; } }

        /// <summary>
        /// デフォルト値定義
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Defaults per slot: A uses port 5001, and B and C use port 2101. Each slot's default
            /// format is a Type member from its provider's group in the Type enum. The default
            /// Company is the first member, which GetSettings maps to slot A.
            /// </summary>
            public static readonly CorrectionDataSourceVRSDefine.Company Company = CorrectionDataSourceVRSDefine.Company.TerasatJapan;
            public static readonly CorrectionDataSourceVRSDefine.Port PortA = CorrectionDataSourceVRSDefine.Port.Port5001;
            public static readonly CorrectionDataSourceVRSDefine.Port PortB = CorrectionDataSourceVRSDefine.Port.Port2101;
            public static readonly CorrectionDataSourceVRSDefine.Port PortC = CorrectionDataSourceVRSDefine.Port.Port2101;
            public static readonly CorrectionDataSourceVRSDefine.Type TypeA = CorrectionDataSourceVRSDefine.Type.TJ_VRS_CMRx;
            public static readonly CorrectionDataSourceVRSDefine.Type TypeB = CorrectionDataSourceVRSDefine.Type.JVR30G;
            public static readonly CorrectionDataSourceVRSDefine.Type TypeC = CorrectionDataSourceVRSDefine.Type.NS_VRS_GNSS_CMR_X;
        }
    }
}
