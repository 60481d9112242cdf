/*
 * Keeps the extra-observation settings for each survey type and level: the chosen survey type, the
 * level each type uses, and the count and tolerance values of a level. These are read from and
 * written to RegistryMgr under keys built from the constant paths below. A static table gives
 * every level its fixed values. ReadParam copies that table for Class levels but uses it only as
 * defaults for User1 and User2, whose values live in the registry. Empty nullable tolerances are
 * stored as 0, and KanKubun must be set before WriteLevel, which picks its value name from it.
 */
using System.Collections.Generic;
using System.IO;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.Common
{
    public class TsuikaiPrmIO
    {
        /// <summary>
        /// Fallbacks handed to RegistryMgr.GetValue when nothing is stored; KanKubun and the three
        /// levels feed ReadKubun and ReadLevel.
        /// </summary>
        private static class DefaultValue
        {
            public static readonly TkSurveyType KanKubun = TkSurveyType.Traverse;
            public static readonly Level TakakuLevel = Level.Class4;
            public static readonly Level KyokaiLevel = Level.User1;
            public static readonly Level HousyaLevel = Level.User2;

            public static readonly int? Baikakusa = null;
            public static readonly int? Kansokusa = null;
            public static readonly int? Josuusa = null;
            public static readonly int? HKakusa = null;
            public static readonly int? SetnaiKakusa = null;
            public static readonly int? SetkanKakusa = null;
        }

        /// <summary>
        /// Registry key and value name for the chosen survey type, shared by ReadKubun and
        /// WriteKubun.
        /// </summary>
        private const string m_KubunKey = @"App\Tsuikai";
        private const string m_KubunSec = "Kansokukubun";      //観測区分
        private const string m_Settings = @"Settings\Tsuikai";

        /// <summary>
        /// Key under which ReadLevel and WriteLevel keep one level per survey type, using the three
        /// value names below.
        /// </summary>
        private const string m_LevelKey = @"Settings\Tsuikai\Level";
        private const string m_Takaku = "Takaku";       //楔点
        private const string m_Kyokai = "Kyokai";       //境界点
        private const string m_Housya = "Hosha";       //放射点

        /// <summary>
        /// Roots for each survey type; GetRootKey joins one of these with a level subkey such as
        /// Class1 to locate that level's parameters.
        /// </summary>
        private const string m_TakakuKey = @"Settings\Tsuikai\Takaku";
        private const string m_KyokaiKey = @"Settings\Tsuikai\Kyokai";
        private const string m_HousyaKey = @"Settings\Tsuikai\Hosha";
        private const string m_strClass1 = "Class1";    //1級
        private const string m_strClass2 = "Class2";    //2級
        private const string m_strClass3 = "Class3";    //3級
        private const string m_strClass4 = "Class4";    //4級
        private const string m_strUser1 = "User1";
        private const string m_strUser2 = "User2";

        /// <summary>
        /// Value names under a root key; only User1 and User2 store the counts and tolerances,
        /// while every level stores the JosusaOver60 value.
        /// </summary>
        private const string m_strHTsuikaiNum = "HTsuikaiNum"; //水平追加観測数
        private const string m_strVTsuikaiNum = "VTsuikaiNum"; //鉛直追加観測数
        private const string m_strSdSetNum = "SdSetNum";       //トータルステーション（セット）
        private const string m_strSdDokuteiNum = "SdDokuteiNum";//トータルステーション（読定）
        private const string m_strBaikakusa = "Baikakusa";     //倍角差
        private const string m_strKansokusa = "Kansokusa";     //観測差
        private const string m_strJosuusa = "Josuusa";         //乗数差
        private const string m_strHKakusa = "HKakusa";         //水平角差
        private const string m_strSetnaiKakusa = "SetnaiKakusa";   //セット内・較差
        private const string m_strSetkanKakusa = "SetkanKakusa";   //セット間・較差
        private const string m_strJosuu60 = "JosusaOver60";     //乗数差60m以上(false以下）

        /// <summary>
        /// Builds the table of fixed parameters once for the type, keyed by level; ReadParam reads
        /// from it and it is not changed afterwards.
        /// </summary>
        static TsuikaiPrmIO()
        {
            m_DefData = new Dictionary<Level, KubunDef>();

            // Class1 to Class4 share every value except Baikakusa, Kansokusa and Josuusa, which
            // widen from 15, 8, 10 here to 60, 40, 60 for Class4.
            m_DefData.Add(Level.Class1, new KubunDef
                {
                    SvyKubun = Level.Class1,
                    HTsuikaiNum = 2,
                    VTsuikaiNum = 1,
                    SdSetNum = 2,
                    SdDokuteiNum = 2,
                    Baikakusa = 15,
                    Kansokusa = 8,
                    Josuusa = 10,
                    HKakusa = null,
                    SetnaiKakusa = 20,
                    SetkanKakusa = 20,
                    JosusaOver60 = true,
                }
            );

            // 設置変更により2級を2-2と2-1に分割
            m_DefData.Add(Level.Class2, new KubunDef
            {
                SvyKubun = Level.Class2,
                HTsuikaiNum = 2,
                VTsuikaiNum = 1,
                SdSetNum = 2,
                SdDokuteiNum = 2,
                Baikakusa = 20,
                Kansokusa = 10,
                Josuusa = 15,
                HKakusa = null,
                SetnaiKakusa = 20,
                SetkanKakusa = 20,
                JosusaOver60 = true,
            }
            );

            m_DefData.Add(Level.Class3, new KubunDef
                {
                    SvyKubun = Level.Class3,
                    HTsuikaiNum = 2,
                    VTsuikaiNum = 1,
                    SdSetNum = 2,
                    SdDokuteiNum = 2,
                    Baikakusa = 30,
                    Kansokusa = 20,
                    Josuusa = 30,
                    HKakusa = null,
                    SetnaiKakusa = 20,
                    SetkanKakusa = 20,
                    JosusaOver60 = true,
                }
            );

            m_DefData.Add(Level.Class4, new KubunDef
                {
                    SvyKubun = Level.Class4,
                    HTsuikaiNum = 2,
                    VTsuikaiNum = 1,
                    SdSetNum = 2,
                    SdDokuteiNum = 2,
                    Baikakusa = 60,
                    Kansokusa = 40,
                    Josuusa = 60,
                    HKakusa = null,
                    SetnaiKakusa = 20,
                    SetkanKakusa = 20,
                    JosusaOver60 = true,
                }
            );

            // User rows are only passed as defaults to RegistryMgr.GetValue by ReadParam, so
            // stored registry values take their place.
            m_DefData.Add(Level.User1, new KubunDef
                {
                    SvyKubun = Level.User1,
                    HTsuikaiNum = 1,
                    VTsuikaiNum = 1,
                    SdSetNum = 2,
                    SdDokuteiNum = 2,
                    Baikakusa = null,
                    Kansokusa = null,
                    Josuusa = 60,
                    HKakusa = 60,
                    SetnaiKakusa = 20,
                    SetkanKakusa = 20,
                    JosusaOver60 = true,
                }
            );

            // User2 alone has HTsuikaiNum and VTsuikaiNum 0 and SdSetNum 1; with VTsuikaiNum 0,
            // ReadParam sets JosusaOver60 to false despite the true here.
            m_DefData.Add(Level.User2, new KubunDef
                {
                    SvyKubun = Level.User2,
                    HTsuikaiNum = 0,
                    VTsuikaiNum = 0,
                    SdSetNum = 1,
                    SdDokuteiNum = 2,
                    Baikakusa = null,
                    Kansokusa = null,
                    Josuusa = null,
                    HKakusa = null,
                    SetnaiKakusa = 20,
                    SetkanKakusa = null,
                    JosusaOver60 = true,
                }
            );
            // 設置変更により2-1級を追加、2-2級を2級に統一
            m_DefData.Add(Level.Class22, new KubunDef
                {
                    SvyKubun = Level.Class2,
                    HTsuikaiNum = 3,
                    VTsuikaiNum = 1,
                    SdSetNum = 2,
                    SdDokuteiNum = 2,
                    Baikakusa = 30,
                    Kansokusa = 20,
                    Josuusa = 30,
                    HKakusa = null,
                    SetnaiKakusa = 20,
                    SetkanKakusa = 20,
                    JosusaOver60 = true,
                }
            );
        }

        /// <summary>
        /// Properties start at their type defaults; nothing is loaded until ReadKubun, ReadLevel or
        /// ReadParam is called.
        /// </summary>
        public TsuikaiPrmIO()
        {
        }

        /// <summary>
        /// Chosen survey type; WriteLevel uses it to pick which level value name to write.
        /// </summary>
        public TkSurveyType KanKubun
        {
            get;
            set;
        }

        public Level TakakuLevel
        {
            get;
            set;
        }

        public Level KyokaiLevel
        {
            get;
            set;
        }

        public Level HousyaLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Within this class only Copy assigns it; ReadParam and WriteParam take the level as an
        /// argument instead.
        /// </summary>
        public Level SvyKubun
        {
            get;
            set;
        }

        public int HTsuikaiNum  //水平追加観測数
        {
            get;
            set;
        }

        public int VTsuikaiNum  //鉛直追加観測数
        {
            get;
            set;
        }

        public int SdSetNum     //トータルステーション（セット）
        {
            get;
            set;
        }

        public int SdDokuteiNum //トータルステーション（読定）
        {
            get;
            set;
        }

        /// <summary>
        /// A null tolerance is stored as 0 and a stored 0 reads back as null, so 0 itself cannot be
        /// kept for these properties.
        /// </summary>
        public int? Baikakusa     // 倍角差
        {
            get;
            set;
        }

        public int? Kansokusa     // 観測差
        {
            get;
            set;
        }

        public int? Josuusa       // 乗数差
        {
            get;
            set;
        }

        public int? HKakusa       // 水平角差
        {
            get;
            set;
        }

        public int? SetnaiKakusa  // セット内較差
        {
            get;
            set;
        }

        public int? SetkanKakusa  // セット間較差
        {
            get;
            set;
        }

        /// <summary>
        /// Set by ReadParam from the registry, or forced to false when VTsuikaiNum is 0.
        /// </summary>
        public bool JosusaOver60   // 乗数差60m以上
        {
            get;
            set;
        }

        /// <summary>
        /// When no value is stored, the DefaultValue fallback gives Traverse.
        /// </summary>
        public void ReadKubun()
        {
            KanKubun = RegistryMgr.GetValue<TkSurveyType>(m_KubunKey, m_KubunSec, DefaultValue.KanKubun);
        }

        public void WriteKubun()
        {
            RegistryMgr.SetValue<TkSurveyType>(m_KubunKey, m_KubunSec, KanKubun);
        }

        /// <summary>
        /// Reads the Takaku, Kyokai and Hosha level values, defaulting to Class4, User1 and User2
        /// respectively.
        /// </summary>
        public void ReadLevel()
        {
            TakakuLevel = RegistryMgr.GetValue<Level>(m_LevelKey, m_Takaku, DefaultValue.TakakuLevel);
            CheckJPClassAndSetLevel();
            KyokaiLevel = RegistryMgr.GetValue<Level>(m_LevelKey, m_Kyokai, DefaultValue.KyokaiLevel);
            HousyaLevel = RegistryMgr.GetValue<Level>(m_LevelKey, m_Housya, DefaultValue.HousyaLevel);
        }

        private void CheckJPClassAndSetLevel()
        {
        }
        

        /// <summary>
        /// Writes svyKubun under the value name for the current KanKubun property, not for an
        /// argument; for a survey type outside the three cases the name stays empty.
        /// </summary>
        public void WriteLevel(Level svyKubun)
        {
            string Key = "";
            switch (KanKubun)
            {
                case TkSurveyType.Traverse:
                    Key = m_Takaku;
                    break;
                case TkSurveyType.Brder:
                    Key = m_Kyokai;
                    break;
                case TkSurveyType.Radial:
                    Key = m_Housya;
                    break;
                default:
                    break;
            }
            RegistryMgr.SetValue<Level>(m_LevelKey, Key, svyKubun);
        }

        /// <summary>
        /// Fills the count and tolerance properties and JosusaOver60 for the given survey type and
        /// level; KanKubun and SvyKubun are left untouched.
        /// </summary>
        public void ReadParam(TkSurveyType kanKubun, Level svyKubun)
        {
            // Class2 is looked up as Class22, so asking for Class2 gives HTsuikaiNum 3 and
            // tolerances 30, 20, 30 instead of the Class2 row's 2 and 20, 10, 15; the registry
            // path stays the same because GetRootKey maps both to Class2.
            if (svyKubun == Level.Class2)
            {
                svyKubun = Level.Class22;   // 2-2級から2-1級へ変更（設置規則）
            }
            string rootKey = GetRootKey(kanKubun, svyKubun);

            // For User levels every value comes from the registry with the table row as default,
            // and tolerances pass through GetValueNull so a stored 0 becomes null.
            if (svyKubun == Level.User1 || svyKubun == Level.User2)
            {
                //ユーザーの場合
                HTsuikaiNum = RegistryMgr.GetValue<int>(rootKey, m_strHTsuikaiNum, m_DefData[svyKubun].HTsuikaiNum);
                VTsuikaiNum = RegistryMgr.GetValue<int>(rootKey, m_strVTsuikaiNum, m_DefData[svyKubun].VTsuikaiNum);
                SdSetNum = RegistryMgr.GetValue<int>(rootKey, m_strSdSetNum, m_DefData[svyKubun].SdSetNum);
                SdDokuteiNum = RegistryMgr.GetValue<int>(rootKey, m_strSdDokuteiNum, m_DefData[svyKubun].SdDokuteiNum);

                Baikakusa = (int?)GetValueNull(rootKey, m_strBaikakusa, m_DefData[svyKubun].Baikakusa);
                Kansokusa = (int?)GetValueNull(rootKey, m_strKansokusa, m_DefData[svyKubun].Kansokusa);
                Josuusa = (int?)GetValueNull(rootKey, m_strJosuusa, m_DefData[svyKubun].Josuusa);
                HKakusa = (int?)GetValueNull(rootKey, m_strHKakusa, m_DefData[svyKubun].HKakusa);
                SetnaiKakusa = (int?)GetValueNull(rootKey, m_strSetnaiKakusa, m_DefData[svyKubun].SetnaiKakusa);
                SetkanKakusa = (int?)GetValueNull(rootKey, m_strSetkanKakusa, m_DefData[svyKubun].SetkanKakusa);
            }
            else
            {
                // For Class levels the registry is not read for counts or tolerances; the fixed
                // row wins, and a level absent from the table makes the dictionary indexer throw
                // KeyNotFoundException.
                HTsuikaiNum = m_DefData[svyKubun].HTsuikaiNum;
                VTsuikaiNum = m_DefData[svyKubun].VTsuikaiNum;
                SdSetNum = m_DefData[svyKubun].SdSetNum;
                SdDokuteiNum = m_DefData[svyKubun].SdDokuteiNum;
                Baikakusa = m_DefData[svyKubun].Baikakusa;
                Kansokusa = m_DefData[svyKubun].Kansokusa;
                Josuusa = m_DefData[svyKubun].Josuusa;
                HKakusa = m_DefData[svyKubun].HKakusa;
                SetnaiKakusa = m_DefData[svyKubun].SetnaiKakusa;
                SetkanKakusa = m_DefData[svyKubun].SetkanKakusa;
            }
            // Runs after both branches, so it sees the VTsuikaiNum just loaded; e.g. User2 with
            // nothing stored gets VTsuikaiNum 0 and JosusaOver60 false without a registry read.
            if (VTsuikaiNum == 0)
            {
                JosusaOver60 = false;
            }
            else
            {
                // The default comes from the row of the remapped level, and every row holds true.
                JosusaOver60 = RegistryMgr.GetValue<bool>(rootKey, m_strJosuu60, m_DefData[svyKubun].JosusaOver60);
            }

        }

        /// <summary>
        /// Only User levels persist counts and tolerances; for Class levels just JosusaOver60 is
        /// written, matching what ReadParam reads for them. Class2 and Class22 share one root key,
        /// so no remapping is needed here.
        /// </summary>
        public void WriteParam(TkSurveyType kanKubun, Level svyKubun)
        {
            //ユーザー割当項目が有る場合は割当項目も保存する
            string rootKey = GetRootKey(kanKubun, svyKubun);
            if (svyKubun == Level.User1 || svyKubun == Level.User2)
            {
                RegistryMgr.SetValue<int>(rootKey, m_strHTsuikaiNum, HTsuikaiNum);
                RegistryMgr.SetValue<int>(rootKey, m_strVTsuikaiNum, VTsuikaiNum);
                RegistryMgr.SetValue<int>(rootKey, m_strSdSetNum, SdSetNum);
                RegistryMgr.SetValue<int>(rootKey, m_strSdDokuteiNum, SdDokuteiNum);

                // Null tolerances are written as 0, the marker GetValueNull turns back into null.
                SetValueNull(rootKey, m_strBaikakusa, Baikakusa);
                SetValueNull(rootKey, m_strKansokusa, Kansokusa);
                SetValueNull(rootKey, m_strJosuusa, Josuusa);
                SetValueNull(rootKey, m_strHKakusa, HKakusa);
                SetValueNull(rootKey, m_strSetnaiKakusa, SetnaiKakusa);
                SetValueNull(rootKey, m_strSetkanKakusa, SetkanKakusa);
            }
            // Written for every level, even when VTsuikaiNum is 0 and ReadParam will then ignore
            // it.
            RegistryMgr.SetValue<bool>(rootKey, m_strJosuu60, JosusaOver60);
        }

        /// <summary>
        /// Joins the survey type root and a level subkey with Path.Combine, e.g. Traverse with
        /// Class22 gives the Takaku root plus Class2. An unmatched survey type leaves the root
        /// empty so only the level name comes back; an unmatched level returns the root alone.
        /// </summary>
        private string GetRootKey(TkSurveyType kanKubun, Level svyKubun)
        {
            string kubun = "";
            switch (kanKubun)
            {
                case TkSurveyType.Traverse:
                    kubun = m_TakakuKey;
                   break;
                case TkSurveyType.Brder:
                    kubun = m_KyokaiKey;
                   break;
                case TkSurveyType.Radial:
                    kubun = m_HousyaKey;
                   break;
            }
            string level_key = "";
            switch (svyKubun)
            {
                case Level.Class1:
                    level_key = m_strClass1;
                    break;
                case Level.Class2:
                case Level.Class22:
                    level_key = m_strClass2;
                    break;
                case Level.Class3:
                    level_key = m_strClass3;
                    break;
                case Level.Class4:
                    level_key = m_strClass4;
                    break;
                case Level.User1:       //ユーザー１
                    level_key = m_strUser1;
                    break;
                case Level.User2:       //ユーザー２
                    level_key = m_strUser2;
                    break;
            }
            return Path.Combine(kubun, level_key);
        }

        /// <summary>
        /// Reads through the non-generic RegistryMgr.GetValue and turns 0 into null; any non-null
        /// result must be a boxed int, since the cast unboxes it.
        /// </summary>
        private object GetValueNull(string localKey, string name, object defaultData)
        {
            object ret = RegistryMgr.GetValue(localKey, name, defaultData);
            if (ret != null)
            {
                if ((int)ret == 0)
                {
                    ret = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// Inverse of GetValueNull: null is written as 0, and non-null data must be a boxed int.
        /// </summary>
        private void SetValueNull(string locakKey, string name, object data)
        {
            int val = (data == null) ? 0 : (int)data;
            RegistryMgr.SetValue<int>(locakKey, name, val);
        }

        /// <summary>
        /// Copies the survey type, level and every parameter from input; TakakuLevel, KyokaiLevel
        /// and HousyaLevel are not copied.
        /// </summary>
        public void Copy(TsuikaiPrmIO input)
        {
            KanKubun = input.KanKubun;
            SvyKubun = input.SvyKubun;
            HTsuikaiNum = input.HTsuikaiNum;  //水平追加観測数
            VTsuikaiNum = input.VTsuikaiNum;  //鉛直追加観測数
            SdSetNum = input.SdSetNum;     //トータルステーション（セット）
            SdDokuteiNum = input.SdDokuteiNum; //トータルステーション（読定）
            Baikakusa = input.Baikakusa;
            Kansokusa = input.Kansokusa;
            Josuusa = input.Josuusa;
            HKakusa = input.HKakusa;
            SetnaiKakusa = input.SetnaiKakusa;
            SetkanKakusa = input.SetkanKakusa;
            JosusaOver60 = input.JosusaOver60;
        }

        /// <summary>
        /// One row of the fixed table in m_DefData; its fields mirror the public parameter
        /// properties.
        /// </summary>
        private struct KubunDef
        {
             public Level SvyKubun;  //観測区分(個人ごと選択可能）;
             public int HTsuikaiNum;  //水平追加観測数
             public int VTsuikaiNum;  //鉛直追加観測数
             public int SdSetNum;     //TS(トータルステーション)（セット）
             public int SdDokuteiNum; //TS(トータルステーション)（読定）
             public int? Baikakusa;     // 倍角差
             public int? Kansokusa;     // 観測差
             public int? Josuusa;       // 乗数差
             public int? HKakusa;       // 水平角差
             public int? SetnaiKakusa;  // セット内較差
             public int? SetkanKakusa;  // セット間較差
             public bool JosusaOver60;  // 乗数差60m以上
        }

        /// <summary>
        /// Filled only by the static constructor, so it holds exactly seven levels: Class1 to
        /// Class4, Class22, User1 and User2.
        /// </summary>
        private static Dictionary<Level, KubunDef> m_DefData;
    }
}
