/*
 * Holds the app-wide measurement units and rounding steps as static properties that load lazily
 * from the registry store through RegistryMgr and write back only when a value changes. Each
 * property keeps a cached field whose sentinel (Invalid for units, -1 for rounding steps) means
 * "not yet loaded", so the first get reads the store and later gets return the cache. Key names
 * come from the nested RegStr class. Several of those names depend on the current DistanceUnit or
 * AngleUnit, so a cached step belongs to the unit that was active when it was loaded, and
 * ReadRound re-reads the steps after a unit switch. The file helpers at the end build storage
 * paths and seed the registry file from the download folder.
 */
using System;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 共通データクラス.<br/>
    /// </summary>
    public static class ConstantData
    {
        /// <summary>
        /// 距離単位.<br/>
        /// </summary>
        public static DistanceUnit DistanceUnit
        {
            // Loads once: the Invalid sentinel triggers a read of the Distance key under
            // Settings\\Unit, defaulting to Meter when the key is absent, and later calls return
            // the cache without touching the store.
            get
            {
                if (m_DistanceUnit == DistanceUnit.Invalid)
                {
                    m_DistanceUnit = RegistryMgr.GetValue<DistanceUnit>(
                        RegStr.Unit, RegStr.DistanceUnit, DistanceUnit.Meter);
                }
                return (m_DistanceUnit);
            }
            set
            {
                // Skips the write when the unit is unchanged, and the cache is updated only after
                // SetValue returns, so a write that throws leaves the old unit cached. Cached
                // rounding steps keyed by distance unit are not refreshed here; ReadRound re-reads
                // them under the new unit.
                if (m_DistanceUnit != value)
                {
                    RegistryMgr.SetValue(RegStr.Unit, RegStr.DistanceUnit, value, DistanceUnit.Meter);
                    m_DistanceUnit = value;
                }
            }
        }

        /// <summary>
        /// 角度単位.<br/>
        /// </summary>
        public static AngleUnit AngleUnit
        {
            get
            {
                // The angle unit is stored as an integer code, not as the enum: 0 maps to DMS, 1
                // to Gon, 2 to Mil, and any other stored number, or an absent key (default 0),
                // yields DMS.
                if (m_AngleUnit == AngleUnit.Invalid)
                {
                    int iAngleUnit = RegistryMgr.GetValue<int>(RegStr.Unit, RegStr.AngleUnit, 0x00);

                    switch (iAngleUnit)
                    {
                        case 0x00: m_AngleUnit = AngleUnit.DMS; break;
                        case 0x01: m_AngleUnit = AngleUnit.Gon; break;
                        case 0x02: m_AngleUnit = AngleUnit.Mil; break;
                        default: m_AngleUnit = AngleUnit.DMS; break;
                    }
                }
                return (m_AngleUnit);
            }
            set
            {
                // Changing the unit does not reload m_AngleRound, although RegStr.AngleRound picks
                // its key from this unit; call ReadRound afterwards to load the step stored for
                // the new unit.
                if (m_AngleUnit != value)
                {
                    int iAngleUnit = 0;
                    // Translates the enum back to the same integer codes. Any unit outside the
                    // three cases, such as Degree, leaves iAngleUnit at 0 and is persisted as DMS,
                    // while the cache holds the given value; a later load from the store would
                    // read it back as DMS.
                    switch (value)
                    {
                        case AngleUnit.DMS: iAngleUnit = 0x00; break;
                        case AngleUnit.Gon: iAngleUnit = 0x01; break;
                        case AngleUnit.Mil: iAngleUnit = 0x02; break;
                    }
                    RegistryMgr.SetValue<int>(RegStr.Unit, RegStr.AngleUnit, iAngleUnit, 0x00);
                    m_AngleUnit = value;
                }

            }
        }

        /// <summary>
        /// 温度単位.<br/>
        /// </summary>
        public static TemperatureUnit TemperatureUnit
        {
            get
            {
                // Same lazy pattern as DistanceUnit, using the key in RegStr.TemperatureUnit and
                // Celsius as the default when it is absent.
                if (m_TemperatureUnit == TemperatureUnit.Invalid)
                {
                    m_TemperatureUnit = RegistryMgr.GetValue<TemperatureUnit>(
                        RegStr.Unit, RegStr.TemperatureUnit, TemperatureUnit.Celsius);
                }
                return (m_TemperatureUnit);
            }
            set
            {
                if (m_TemperatureUnit != value)
                {
                    RegistryMgr.SetValue(RegStr.Unit, RegStr.TemperatureUnit, value, TemperatureUnit.Celsius);
                    m_TemperatureUnit = value;
                }
            }
        }

        /// <summary>
        /// 気圧単位.<br/>
        /// </summary>
        public static PressureUnit PressureUnit
        {
            get
            {
                // Same lazy pattern, defaulting to HechtPascal. The Pressure key name is also used
                // by PressureRound, but under the Settings\\DspForm section, so the two entries
                // are separate.
                if (m_PressureUnit == PressureUnit.Invalid)
                {
                    m_PressureUnit = RegistryMgr.GetValue<PressureUnit>(
                        RegStr.Unit, RegStr.PressureUnit, PressureUnit.HechtPascal);
                }
                return (m_PressureUnit);
            }
            set
            {
                if (m_PressureUnit != value)
                {
                    RegistryMgr.SetValue(RegStr.Unit, RegStr.PressureUnit, value, PressureUnit.HechtPascal);
                    m_PressureUnit = value;
                }
            }
        }

        #region Roundプロパティ

        /// <summary>
        /// 測定時斜距離丸め設定値.<br/>
        /// </summary>
        public static double DistanceMeasureRound
        {
            get
            {
                // 1mm(10-3)が設定値
                // レジストリがない場合は、既定値で返す。
                if (m_DistanceMeasureRound == -1)
                {
                    // RegStr.DistanceMeasure picks a per-unit key name (for example
                    // MeasureDistanceRoundIFeet when DistanceUnit is IFeet), so the step cached
                    // here belongs to whichever distance unit was current at first access; an
                    // absent key yields 0.001.
                    m_DistanceMeasureRound =
                        DistanceRound_ReLoad(RegStr.DistanceMeasure);
                }
                return (m_DistanceMeasureRound);
            }
            set
            {
                // 保存
                if (m_DistanceMeasureRound != value)
                {
                    // The cache is set before the write, so the field keeps the exact value even
                    // though DistanceRound_Write stores it rounded to four decimals.
                    m_DistanceMeasureRound = value;
                    DistanceRound_Write(RegStr.DistanceMeasure, m_DistanceMeasureRound);
                }
            }
        }

        /// <summary>
        /// KeyからDouble値を取得.<br/>
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>Double値</returns>
        private static double DistanceRound_ReLoad(string key)
        {
            // Reads the step as a string under Settings\\DspForm, defaulting to "0.001". The
            // string goes through DoubleParse, so malformed stored text surfaces as a parse
            // exception from the calling property getter.
            return DoubleParse(RegistryMgr.GetValue<string>(RegStr.Round, key, "0.001"));
        }

        private static double DoubleParse(string input)
        {
            // The text passes through NumberDecimalSeparator.Replace before double.Parse, which
            // parses with the current culture; a result it cannot parse makes double.Parse throw.
            input = NumberDecimalSeparator.Replace(input);
            return double.Parse(input);
        }

        /// <summary>
        /// KeyからDouble値を書き込み.<br/>
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="distanceRound">distanceRound</param>
        private static void DistanceRound_Write(string key, double distanceRound)
        {
            // The f4 format writes exactly four decimals in the current culture, so 0.001 is
            // stored as "0.0010" and any finer step is rounded to four places in the store.
            string param = distanceRound.ToString("f4");
            RegistryMgr.SetValue<string>(RegStr.Round, key, param);
        }

        /// <summary>
        /// 測定時厳密水平距離丸め設定値.<br/>
        /// </summary>
        public static double DistanceCoordinateRound
        {
            get
            {
                // 1mm(10-3)が設定値
                // レジストリがない場合は、既定値で返す。
                if (m_DistanceCoordinateRound == -1)
                {
                    // The key comes from RegStr.DistanceCoordinate and is again chosen by the
                    // current DistanceUnit; the default is 0.001 when the key is absent.
                    m_DistanceCoordinateRound =
                        DistanceRound_ReLoad(RegStr.DistanceCoordinate);
                }
                return (m_DistanceCoordinateRound);
            }
            set
            {
                // 保存
                if (m_DistanceCoordinateRound != value)
                {
                    m_DistanceCoordinateRound = value;
                    DistanceRound_Write(RegStr.DistanceCoordinate, m_DistanceCoordinateRound);
                }
            }
        }

        /// <summary>
        /// 測定時高低差、児童水平距離丸め設定値.<br/>
        /// </summary>
        public static double DistanceCumulativeRound
        {
            get
            {
                // 1mm(10-3)が設定値
                // レジストリがない場合は、既定値で返す。
                if (m_DistanceCumulativeRound == -1)
                {
                    // Unlike the other two distance steps, RegStr.DistanceCumulative is a single
                    // fixed key, so this value is shared by all distance units.
                    m_DistanceCumulativeRound =
                        DistanceRound_ReLoad(RegStr.DistanceCumulative);
                }
                return (m_DistanceCumulativeRound);
            }
            set
            {
                // 保存
                if (m_DistanceCumulativeRound != value)
                {
                    m_DistanceCumulativeRound = value;
                    DistanceRound_Write(RegStr.DistanceCumulative, m_DistanceCumulativeRound);
                }
            }
        }

        /// <summary>
        /// 単位ごとの角度丸め設定値.<br/>
        /// 0.5秒(10-4)の場合は、0.5秒単位モードで計算する。
        /// 設定値は計算基礎データとして角度計算に利用する。<br/>
        /// </summary>
        public static double AngleRound
        {
            get
            {
                // レジストリがない場合は、初期値で返す。
                if (m_AngleRound == -1)
                {
                    // AngleRound_ReLoad both assigns m_AngleRound and returns it, so only the
                    // first get reads the store; the key and the default it uses depend on the
                    // current AngleUnit.
                    return AngleRound_ReLoad();
                }
                return (m_AngleRound);
            }
            set
            {
                if (m_AngleRound != value)
                {
                    // The cache is updated before the write. Every branch writes value.ToString()
                    // to RegStr.AngleRound, whose key name follows the current AngleUnit, so the
                    // step is saved under the unit active at the time of the call. Unlike the
                    // distance steps, it is written with default ToString formatting, not f4.
                    m_AngleRound = value;
                    // 単位に応じてDMS秒丸め設定値のみ利用するようにする。
                    // DMSは1"の場合は、1秒単位モードで計算する。
                    // DMSは1"以下の場合は、0.5秒単位モードで計算する。
                    switch (AngleUnit)
                    {
                        // DMS角の場合、1秒(10-0)が設定値
                        case AngleUnit.DMS:
                        case AngleUnit.Degree:
                        default:
                            // DMSを保存
                            RegistryMgr.SetValue<string>(RegStr.Round, RegStr.AngleRound, value.ToString());
                            break;
                        // GON秒の場合、0.0002(無回転方位値での表記が5桁+2桁) (1/PI)*200gon*3600"=206264.81(/1000=206) 206*2=412
                        case AngleUnit.Gon:
                            // GONを保存
                            RegistryMgr.SetValue<string>(RegStr.Round, RegStr.AngleRound, value.ToString());
                            break;
                        // MIL秒の場合、0.005(無回転方位値での表記が4桁+2桁) (1/PI)*6400mil*3600"=6604615(/1000=6605)  6605*1.5(勘定)=9908
                        case AngleUnit.Mil:
                            // MILを保存
                            RegistryMgr.SetValue<string>(RegStr.Round, RegStr.AngleRound, value.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 単位ごとの角度丸め設定値を再読み込みする.<br/>
        /// </summary>
        /// <returns>単位ごとの角度丸め設定値</returns>
        private static double AngleRound_ReLoad()
        {
            // Dispatches on the current AngleUnit: Gon and Mil have their own loaders, and DMS,
            // Degree and every other unit use the DMS loader.
            switch (AngleUnit)
            {
                case Common.AngleUnit.DMS:
                case Common.AngleUnit.Degree:
                default:
                    m_AngleRound = AngleRound_DMSReLoad();
                    break;
                case Common.AngleUnit.Gon:
                    m_AngleRound = AngleRound_GonReLoad();
                    break;
                case Common.AngleUnit.Mil:
                    m_AngleRound = AngleRound_MilReLoad();
                    break;
            }

            return (m_AngleRound);
        }

        /// <summary>
        /// DMS角度丸め値を再読み込みする.<br/>
        /// </summary>
        /// <returns>DMS角度丸め値</returns>
        private static double AngleRound_DMSReLoad()
        {
            string defaultValueDMS = "1";
            // Reads the literal AngleRoundDms key, the same name RegStr.AngleRound returns for
            // DMS, defaulting to 1 when absent. The 0.5-second flag does not affect this loader.
            return DoubleParse(RegistryMgr.GetValue<string>(RegStr.Round, "AngleRoundDms", defaultValueDMS));
        }

        /// <summary>
        /// GON角度丸め値を再読み込みする.<br/>
        /// </summary>
        /// <returns>GON角度丸め値</returns>
        private static double AngleRound_GonReLoad()
        {
            const double C_05_SEC_VALUE = 0.0001;
            double defaultValueGon = 0.0002;
            // The 0.5-second flag only changes the default: 0.0002 normally, 0.0001 once
            // SetAngleRound05Sec has run. C_05_SEC_VALUE is also passed to
            // RegistryDistance.GetValue as an extra argument.
            if (m_AngleRound05SecFlag)
            {
                defaultValueGon = C_05_SEC_VALUE;
            }

            return (double)RegistryDistance.GetValue(RegStr.Round, RegStr.AngleRound,
                                                     defaultValueGon, C_05_SEC_VALUE, DistanceUnit.Meter);
        }

        /// <summary>
        /// MIL角度丸め値を再読み込みする.<br/>
        /// </summary>
        /// <returns>MIL角度丸め値</returns>
        private static double AngleRound_MilReLoad()
        {
            const double C_05_SEC_VALUE = 0.002;
            double defaultValueMil = 0.005;
            // Mil follows the same scheme, with 0.005 as the normal default and 0.002 under the
            // 0.5-second flag; this call passes only the default and DistanceUnit.Meter.
            if (m_AngleRound05SecFlag)
            {
                defaultValueMil = C_05_SEC_VALUE;
            }

            return (double)RegistryDistance.GetValue(RegStr.Round, RegStr.AngleRound,
                                                     defaultValueMil, DistanceUnit.Meter);
        }

        /// <summary>
        /// DMS設定値.<br/>
        /// </summary>
        internal static double AngleRoundDMS
        {
            get
            {
                // レジストリがない場合は、1秒で返す。
                if (m_AngleRoundDMS == -1)
                {
                    // This is a separate cache from m_AngleRound. It always holds the DMS step
                    // whatever the current angle unit, is loaded once on first access, and is not
                    // refreshed by ReadRound.
                    m_AngleRoundDMS = AngleRound_DMSReLoad();
                }
                return m_AngleRoundDMS;
            }
        }
        #endregion

        #region 温度、気圧丸め

        /// <summary>
        /// 温度丸め設定値.<br/>
        /// </summary>
        public static double TemperatureRound
        {
            get
            {
                // 1mm(10-3)が設定値
                // レジストリがない場合は、既定値で返す。
                if (m_TemperatureRound == -1)
                {
                    // Reads the Temperature key under Settings\\DspForm with "1.0" as the default.
                    // The setter stores the value through DistanceRound_Write, so it is also saved
                    // with four decimals.
                    m_TemperatureRound =
                        Round_ReLoad(RegStr.TemperatureRound, "1.0");
                }
                return (m_TemperatureRound);
            }
            set
            {
                // 保存
                if (m_TemperatureRound != value)
                {
                    m_TemperatureRound = value;
                    DistanceRound_Write(RegStr.TemperatureRound, m_TemperatureRound);
                }
            }
        }

        /// <summary>
        /// KeyからDouble値を取得.<br/>
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>Double値</returns>
        private static double Round_ReLoad(string key, string keta)
        {
            // Same as DistanceRound_ReLoad, but the caller supplies the default string, e.g. "1.0"
            // for temperature and pressure.
            return DoubleParse(RegistryMgr.GetValue<string>(RegStr.Round, key, keta));
        }

        /// <summary>
        /// 気圧丸め設定値.<br/>
        /// </summary>
        public static double PressureRound
        {
            get
            {
                // 1mm(10-3)が設定値
                // レジストリがない場合は、既定値で返す。
                if (m_PressureRound == -1)
                {
                    // Loaded lazily from the Pressure key in the rounding section, with "1.0" as
                    // the default.
                    m_PressureRound =
                        Round_ReLoad(RegStr.PressureRound, "1.0");
                }
                return (m_PressureRound);
            }
            set
            {
                // 保存
                if (m_PressureRound != value)
                {
                    m_PressureRound = value;
                    DistanceRound_Write(RegStr.PressureRound, m_PressureRound);
                }
            }
        }

        #endregion

        /// <summary>
        /// 角度丸め0.5秒に設定する.<br/>
        /// </summary>
        public static double SetAngleRound05Sec()
        {
            // The flag is set here and never cleared anywhere in this class, so from now on Gon
            // and Mil loads fall back to the finer defaults. The reload refreshes m_AngleRound for
            // the current unit and returns it.
            m_AngleRound05SecFlag = true;
            return (AngleRound_ReLoad());
        }

        /// <summary>
        /// 角度丸め1秒以下の設定値を1秒に変換する.<br/>
        /// </summary>
        public static void SetAngleRound1Sec()
        {
            // 単位に応じてDMS秒丸め設定値のみ利用するようにする。
            // DMSは1"の場合は、1秒単位モードで計算する。
            // DMSは1"以下の場合は、0.5秒単位モードで計算する。
            switch (AngleUnit)
            {
                // DMS角の場合、1秒(10-0)が設定値
                case AngleUnit.DMS:
                case AngleUnit.Degree:
                default:
                    // Raises the step to a per-unit floor through the AngleRound setter, so the
                    // new value is both cached and persisted. For example, a DMS step of 0.5
                    // becomes 1 and a Gon step of 0.0001 becomes 0.0002; steps already at or above
                    // the floor are left untouched.
                    if (AngleRound < 1)
                    {
                        AngleRound = 1;
                    }
                    break;
                // GON秒の場合、0.0002(無回転方位値での表記が5桁+2桁) (1/PI)*200gon*3600"=206264.81(/1000=206) 206*2=412
                case AngleUnit.Gon:
                    if (AngleRound < 0.0002)
                    {
                        AngleRound = 0.0002;
                    }
                    break;
                // MIL秒の場合、0.005(無回転方位値での表記が4桁+2桁) (1/PI)*6400mil*3600"=6604615(/1000=6605)  6605*1.5(勘定)=9908
                case AngleUnit.Mil:
                    if (AngleRound < 0.005)
                    {
                        AngleRound = 0.005;
                    }
                    break;
            }
        }

        /// <summary>
        /// 丸め設定値を再取得する.<br />
        /// <para>設定画面以外で丸め設定が再読み込みされない問題に対応する。準備プロパティで（丸め設定の単位を切り替えるとき）再取得する。</para>
        /// </summary>
        public static void ReadRound()
        {
            // 1mmが設定値
            m_DistanceMeasureRound = DistanceRound_ReLoad(RegStr.DistanceMeasure);
            // Every cache is overwritten unconditionally, so every RegStr key is re-evaluated
            // against the current DistanceUnit and AngleUnit; call this after switching units so
            // the cached steps match the new unit.
            m_DistanceCoordinateRound = DistanceRound_ReLoad(RegStr.DistanceCoordinate);
            m_DistanceCumulativeRound = DistanceRound_ReLoad(RegStr.DistanceCumulative);
            AngleRound_ReLoad();
            m_TemperatureRound = Round_ReLoad(RegStr.TemperatureRound, "1.0");
            m_PressureRound = Round_ReLoad(RegStr.PressureRound, "1.0");
        }

        public static string AppPath
        {
            get { return "LANDRiV"; }
        }

        public static string AppDownloadPath
        {
            get
            {
                // The download folder is the AppPath name joined to the external storage root
                // reported by Android.OS.Environment.
                return System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, AppPath);
            }
        }

        public static string AppRegistryPath
        {
            get
            {
                // MacAddressを取得
                string strMac = App.Utility.GetMacAddress().Replace(":", "");
                // The registry folder is named after the device MAC address with its colons
                // removed and sits directly under the external storage root; the address is
                // fetched again on every access.
                return System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, strMac);
            }
        }

        public static string RegistryFile
        {
            get { return "Registry.dbReg"; }
        }

        public static bool CopyRegistryFile()
        {
            try
            {
                string strSourcePath = System.IO.Path.Combine(ConstantData.AppDownloadPath, RegistryFile);
                string strDescPath = System.IO.Path.Combine(AppRegistryPath, RegistryFile);

                // An existing registry file is never overwritten: if one is already present, the
                // method reports success without copying.
                if (System.IO.File.Exists(strDescPath))
                {
                    return true;
                }
                // インストール時に作成済みなので、なくても登録自体は可能
                if (!System.IO.Directory.Exists(AppRegistryPath))
                {
                    // The folder must exist before File.Copy, which does not create missing
                    // directories.
                    System.IO.Directory.CreateDirectory(AppRegistryPath);
                }
                // レジストリファイルの初期値があれば、保持しておく
                if (System.IO.File.Exists(strSourcePath))
                {
                    // The seed file is optional; without it the method still returns true and
                    // leaves the destination file absent.
                    System.IO.File.Copy(strSourcePath, strDescPath);
                }
                return true;
            }
            catch (Exception)
            {
                // Any I/O or permission exception is swallowed and reported only as false.
                return false;
            }
        }

        #region 単位設定フィールド

        /// <summary>
        /// 距離単位.<br/>
        /// </summary>
        private static DistanceUnit m_DistanceUnit = DistanceUnit.Invalid;

        /// <summary>
        /// 角度単位.<br/>
        /// </summary>
        private static AngleUnit m_AngleUnit = AngleUnit.Invalid;

        /// <summary>
        /// 温度単位.<br/>
        /// </summary>
        private static TemperatureUnit m_TemperatureUnit = TemperatureUnit.Invalid;

        /// <summary>
        /// 気圧単位.<br/>
        /// </summary>
        private static PressureUnit m_PressureUnit = PressureUnit.Invalid;

        #endregion

        #region Roundフィールド

        /// <summary>
        /// 測定時斜距離丸め設定.<br/>
        /// </summary>
        private static double m_DistanceMeasureRound = -1;

        /// <summary>
        /// 測定時厳密水平距離丸め設定.<br/>
        /// </summary>
        private static double m_DistanceCoordinateRound = -1;

        /// <summary>
        /// 測定時高低差、児童水平距離丸め設定.<br/>
        /// </summary>
        private static double m_DistanceCumulativeRound = -1;

        /// <summary>
        /// 単位ごとの角度丸め設定.<br/>
        /// </summary>
        private static double m_AngleRound = -1;

        /// <summary>
        /// 角度丸め（DMS設定）.<br/>
        /// </summary>
        private static double m_AngleRoundDMS = -1;

        /// <summary>
        /// 温度丸め設定.<br/>
        /// </summary>
        private static double m_TemperatureRound = -1;

        /// <summary>
        /// 気圧丸め設定.<br/>
        /// </summary>
        private static double m_PressureRound = -1;

        /// <summary>
        /// 角度丸め0.5秒に設定するフラグ.<br/>
        /// </summary>
        private static bool m_AngleRound05SecFlag = false;

        #endregion Roundフィールド

        /// <summary>
        /// レジストリに使用する定数.
        /// </summary>
        private static class RegStr
        {
            /// <summary>
            /// Section and key names used with RegistryMgr for the unit settings.
            /// </summary>
            public const string Unit = "Settings\\Unit";
            public const string DistanceUnit = "Distance";
            public const string AngleUnit = "Angle";
            public const string TemperatureUnit = "Temperture";
            public const string PressureUnit = "Pressure";

            /// <summary>
            /// Rounding steps live in a separate section, and several of the key properties below
            /// are computed from the current units rather than fixed.
            /// </summary>
            public const string Round = "Settings\\DspForm";
            public static string AngleRound
            {
                get
                {
                    // Reading ConstantData.AngleUnit may trigger the lazy load of the angle unit
                    // before the key name is chosen.
                    switch (ConstantData.AngleUnit)
                    {
                        case Common.AngleUnit.Gon:
                            return ("AngleRoundGON");
                        case Common.AngleUnit.Mil:
                            return ("AngleRoundMIL");
                        case Common.AngleUnit.DMS:
                        case Common.AngleUnit.Degree:
                        default:
                            return ("AngleRoundDms");
                    }
                }
            }

            public static string _AngleRoundDefault
            {
                get
                {
                    // Returns "3" for Gon and Mil and "1" for every other unit, using the same
                    // switch on ConstantData.AngleUnit.
                    switch (ConstantData.AngleUnit)
                    {
                        case Common.AngleUnit.Gon:
                        case Common.AngleUnit.Mil:
                            return "3";
                        case Common.AngleUnit.DMS:
                        case Common.AngleUnit.Degree:
                        default:
                            return "1";
                    }
                }
            }

            public static string DistanceCoordinate
            {
                get
                {
                    // Any distance unit outside Meter, IFeet and UFeet falls back to the Meter key
                    // name.
                    switch (ConstantData.DistanceUnit)
                    {
                        case Common.DistanceUnit.Meter: return "CoordinateRoundMeter";
                        case Common.DistanceUnit.IFeet: return "CoordinateRoundIFeet";
                        case Common.DistanceUnit.UFeet: return "CoordinateRoundUFeet";
                        default: return "CoordinateRoundMeter";
                    }
                }
            }

            public static string DistanceMeasure
            {
                get
                {
                    switch (ConstantData.DistanceUnit)
                    {
                        case Common.DistanceUnit.Meter: return "MeasureDistanceRoundMeter";
                        case Common.DistanceUnit.IFeet: return "MeasureDistanceRoundIFeet";
                        case Common.DistanceUnit.UFeet: return "MeasureDistanceRoundUFeet";
                        default: return "MeasureDistanceRoundMeter";
                    }
                }
            }

            public static string DistanceCumulative
            {
                get
                {
                    // A constant key, independent of the distance unit.
                    return "CumulativeDistRoundMeter";
                }
            }

            public static string TemperatureRound
            {
                get { return "Temperature"; }
            }

            public static string PressureRound
            {
                // Resolves to the same Pressure string as the unit key; it is used with the
                // Settings\\DspForm section, so it addresses a different entry.
                get { return RegStr.PressureUnit; }
            }

        }
    }
}
