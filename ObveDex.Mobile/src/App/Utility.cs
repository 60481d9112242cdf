/*
 * Static helpers shared across the Android app. They read package details such as the version and
 * label, keep files visible through the MediaStore, copy bundled assets into the personal folder
 * at start-up, and build and configure a TSControl from the instrument, target and correction
 * settings saved through the PrmIO classes. Each helper that needs settings creates a fresh PrmIO
 * object and calls Read, so every call sees the last saved values. CheckAngleRound changes the
 * global rounding value in ConstantData. CreateTSContorol returns the control that SetParameter,
 * CheckAngleRound and EnableLockAndGoInit then take as input, but none of these helpers call one
 * another in that order themselves.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Util;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// タブレットユーティリティクラス
    public class Utility
    {
        /// <summary>
        /// バージョンを取得する
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()
        {
            // Returns the VersionName of the app's own package as the package manager reports it.
            return Application.Context.PackageManager
                .GetPackageInfo(Application.Context.PackageName, 0).VersionName;
        }

        /// <summary>
        /// バージョンを取得する
        /// </summary>
        /// <param name="version"></param>
        /// <param name="build"></param>
        /// <returns></returns>
        public static bool GetVersion(ref string version, ref string build)
        {
            string ver = GetVersion();

            if (!string.IsNullOrEmpty(ver))
            {
                build = string.Empty;

                string[] data = ver.Split('.');
                if (data.Length == 4)
                {
                    version = string.Empty;
                    for(int i = 0; i < 3; i++)
                    {
                        version += data[i];
                        if (i != 2)
                            version += ".";
                    }
                    build = data[data.Length - 1];

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// プログラム名を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetProgramName()
        {
            // The label is looked up in two steps: the package info gives the package name, and
            // the application info for that name then yields the label.
            PackageInfo packageInfo = Application.Context.PackageManager
                .GetPackageInfo(Application.Context.PackageName, 0);
            ApplicationInfo appInfo = Application.Context.PackageManager
                .GetApplicationInfo(packageInfo.PackageName, 0);

            return Application.Context.PackageManager.GetApplicationLabel(appInfo);
        }

        /// <summary>
        /// アプリのバージョンを取得する
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetAppVersion(string name)
        {
            // Searches the launcher activities for one whose label equals name exactly, case
            // included, and returns that package's VersionName. The first match wins; no match, or
            // an app with no launcher entry, gives an empty string.
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            // インストールされているアプリのインタントフィルターを取得
            Intent intent = new Intent(Intent.ActionMain, null);
            intent.AddCategory(Intent.CategoryLauncher);

            //インストールしているアプリの情報とインテント情報をマッチング
            PackageManager packageManager = Application.Context.PackageManager;
            IList<ResolveInfo> activitylist = 
                packageManager.QueryIntentActivities(intent, 0);

            int length = activitylist.Count;
            for (int i = 0; i < length; i++)
            {
                // アプリの情報
                ActivityInfo activityInfo = activitylist[i].ActivityInfo;
                string label = activityInfo.LoadLabel(packageManager);

                if (label == name)
                {
                    // VersionNameを取得
                    PackageInfo packageInfo = packageManager.GetPackageInfo(activityInfo.PackageName, 0);
                    return packageInfo.VersionName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// ファイルをスキャンする
        /// </summary>
        /// <param name="filePath"></param>
        public static void ScanFile(string filePath)
        {
            // Removing the old MediaStore entry before scanning makes the scan register the file
            // afresh, so the index reflects its current contents; the null callbacks mean the scan
            // reports nothing back.
            if (string.IsNullOrEmpty(filePath))
                return;
            
            // MediaStoreによる、ファイルとデータの紐付けの削除
            DeleteFile(filePath);
            
            string[] pathlist = new string[] { filePath };
            global::Android.Media.MediaScannerConnection.ScanFile(Application.Context, pathlist, null, null);
        }

        /// <summary>
        /// ファイルを削除する
        /// </summary>
        /// <param name="filePath"></param>
        public static void DeleteFile(string filePath)
        {
            // Works on the MediaStore index and never calls File.Delete: it removes rows of the
            // external files table whose _data column equals filePath. File.Exists is false for
            // directories and missing files, so those paths are left alone.
            if (string.IsNullOrEmpty(filePath))
                return;

            if (File.Exists(filePath))
            {
                string[] name = new string[] { filePath };
                Application.Context.ContentResolver.Delete(MediaStore.Files.GetContentUri("external"), "_data=?", name);
            }
        }

        /// <summary>
        /// MacAddressの取得を行う
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            // Below API 23 the Bluetooth adapter address is used; from 23 on the hardware address
            // of the wlan0 interface is formatted instead. An empty string comes back when no
            // wlan0 interface with an address is found, and any exception gives a fixed fallback
            // string.
            string MacAddress = string.Empty;
            try
            {
                // 落ちることがあるので、とりあえずキャッチしておく
                if ((int)Build.VERSION.SdkInt < 23)
                {
                    // BluetoothAdapterから情報を取得
                    MacAddress = BluetoothAdapter.DefaultAdapter.Address;
                }
                else
                {
                    foreach (object item in Java.Util.Collections.List(Java.Net.NetworkInterface.NetworkInterfaces))
                    {
                        Java.Net.NetworkInterface itemNetworkInterface = item as Java.Net.NetworkInterface;
                        if (itemNetworkInterface == null)
                            continue;

                        //　無線接続からの情報を取得
                        if (itemNetworkInterface.Name == "wlan0")
                        {
                            byte[] mac = itemNetworkInterface.GetHardwareAddress();
                            if (mac == null)
                                continue;
                            StringBuilder buf = new StringBuilder();

                            foreach (byte value in mac)
                            {
                                // Each byte becomes two uppercase hex digits plus a colon, e.g.
                                // bytes 0x0A and 0xFF give "0A:FF:", and the trailing colon is
                                // removed after the loop.
                                buf.Append("%02X:".Replace("%02X", (value & 0xff).ToString("X2")));
                            }

                            MacAddress = buf.ToString().Remove(buf.Length - 1);
                            break;
                        }
                    }
                }
            }
            catch
            {
                MacAddress = "00:00:00:00:00:00";
            }

            return MacAddress;
        }

        /// <summary>
        /// 指定した接続先があるかどうかで true,false を返す
        /// </summary>
        /// <param name="btAddress"></param>
        /// <param name="btDevice"></param>
        /// <returns></returns>
        public static bool GetBluetoothInfo(string btAddress, ref BluetoothDevice btDevice)
        {
            // True means only that a non-empty address was passed and a device object was obtained
            // for it; no pairing or connection is checked here.
            if (!string.IsNullOrEmpty(btAddress))
            {
                btDevice = BluetoothAdapter.DefaultAdapter.GetRemoteDevice(btAddress);
                return true;
            }

            return false;
        }

        /// <summary>
        /// TSControlインスタンスを生成する
        /// </summary>
        public static TSControl CreateTSContorol()
        {
            // Reads the saved instrument settings and builds a TSControl for the chosen protocol.
            // Returns null for a protocol with no case here, BrimetoSSeries included.
            TSControl instance = null;

            InstrumentPrmIO instIO = new InstrumentPrmIO();
            instIO.Read();

            // TSControlインスタンスの生成
            int timeout = instIO.Timeout;
            // Each branch passes the ID to the constructor and also sets it again with
            // SetTotalStationID. The Brimeto branch applies neither the timeout nor the
            // turn-to-stakeout setting.
            switch (instIO.Protocol)
            {
                case TSControl.TSProtocolType.Brimeto:
                    instance = new TSControl(TSControl.TotalStationID.TR_ETC);
                    instance.SetTotalStationID(TSControl.TotalStationID.TR_ETC);
                    break;
                case TSControl.TSProtocolType.BellerioDR:

                    // Bellerio has one ID per EDM type. An EDM type with no case here leaves instance
                    // null, and the lines after this switch then throw NullReferenceException.
                    switch (instIO.TypeEDM)
                    {
                        case TSControl.EDMType.NPL:
                            instance = new TSControl(TSControl.TotalStationID.NT_ETCN);
                            instance.SetTotalStationID(TSControl.TotalStationID.NT_ETCN);
                            break;
                        case TSControl.EDMType.Venus:
                            instance = new TSControl(TSControl.TotalStationID.NT_ETCV);
                            instance.SetTotalStationID(TSControl.TotalStationID.NT_ETCV);
                            break;
                        case TSControl.EDMType.Other:
                            instance = new TSControl(TSControl.TotalStationID.NT_ETC);
                            instance.SetTotalStationID(TSControl.TotalStationID.NT_ETC);
                            break;
                    }

                    instance.BaseTimeout = timeout;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    break;
                case TSControl.TSProtocolType.Dortator:
                    instance = new TSControl(TSControl.TotalStationID.SO_ETC);
                    instance.SetTotalStationID(TSControl.TotalStationID.SO_ETC);
                    // Any non-zero Checksum setting enables checksums; only zero disables them.
                    instance.ChecksumEnabled = (instIO.Checksum == 0) ? false : true;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    instance.BaseTimeout = timeout;
                    break;
                case TSControl.TSProtocolType.Selvatro:
                    instance = new TSControl(TSControl.TotalStationID.TO_ETC);
                    instance.SetTotalStationID(TSControl.TotalStationID.TO_ETC);
                    // TerminalEnabled follows the EndMark setting for the Selvatro protocol and
                    // both Leica protocols.
                    instance.TerminalEnabled = instIO.EndMark;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    instance.BaseTimeout = timeout;
                    break;
                case TSControl.TSProtocolType.Leica:
                    instance = new TSControl(TSControl.TotalStationID.LE_ETC);
                    instance.SetTotalStationID(TSControl.TotalStationID.LE_ETC);
                    instance.TerminalEnabled = instIO.EndMark;
                    instance.BaseTimeout = timeout;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    break;
                case TSControl.TSProtocolType.Leica2:
                    instance = new TSControl(TSControl.TotalStationID.LE_ETCGC);
                    instance.SetTotalStationID(TSControl.TotalStationID.LE_ETCGC);
                    instance.TerminalEnabled = instIO.EndMark;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    instance.BaseTimeout = timeout;
                    break;
                case TSControl.TSProtocolType.Pentax:
                    instance = new TSControl(TSControl.TotalStationID.PE_ETCN);
                    instance.SetTotalStationID(TSControl.TotalStationID.PE_ETCN);
                    instance.BaseTimeout = timeout;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    break;
                case TSControl.TSProtocolType.Pentax2:
                    instance = new TSControl(TSControl.TotalStationID.PE_ETCSP);
                    instance.SetTotalStationID(TSControl.TotalStationID.PE_ETCSP);
                    // Only the Pentax2 branch carries the IsUseHACommand setting over to the
                    // control.
                    instance.IsUseHACommand = instIO.IsUseHACommand;
                    instance.BaseTimeout = timeout;
                    instance.IsTurnToStakeout = instIO.TurnToStakeout;
                    break;
                default:
                    return null;
            }

            return instance;
        }

        /// <summary>
        /// モックのインスタンスを生成
        /// </summary>
        /// <returns></returns>
        public static TSControl SetMockInstance()
        {
            // Builds a control with the mock station ID and reads no saved settings, so none of
            // the saved timeout or protocol options are applied.
            TSControl instance = new TSControl(TSControl.TotalStationID.TR_MOCK);
            instance.SetTotalStationID(TSControl.TotalStationID.TR_MOCK);
            return instance;
        }

        /// <summary>
        /// プロトコル名取得
        /// </summary>
        /// <returns></returns>
        public static string GetProcolName()
        {
            // Maps the saved protocol to its display name from the string resources.
            // BrimetoSSeries uses a fixed literal, and a protocol with no case gives an empty
            // string.
            InstrumentPrmIO instIO = new InstrumentPrmIO();
            instIO.Read();

            string protocolName = string.Empty;
            switch (instIO.Protocol)
            {
                case TSControl.TSProtocolType.Brimeto:
                    protocolName = Properties.Resources.CommunicationsBland_Focus35;
                    break;
                case TSControl.TSProtocolType.BrimetoSSeries:
                    protocolName = "BrimetoSSeries";
                    break;
                case TSControl.TSProtocolType.BellerioDR:
                    protocolName = Properties.Resources.CommunicationsBrand_Bellerio;
                    break;
                case TSControl.TSProtocolType.Dortator:
                    protocolName = Properties.Resources.CommunicationsBrand_DORTATOR;
                    break;
                case TSControl.TSProtocolType.Selvatro:
                    protocolName = Properties.Resources.CommunicationsBrand_SELVATRO;
                    break;
                case TSControl.TSProtocolType.Leica:
                    protocolName = Properties.Resources.CommunicationsBrand_LEICA1;
                    break;
                case TSControl.TSProtocolType.Leica2:
                    protocolName = Properties.Resources.CommunicationsBrand_LEICA2;
                    break;
                case TSControl.TSProtocolType.Pentax:
                    protocolName = Properties.Resources.CommunicationsBrand_Pentax1;
                    break;
                case TSControl.TSProtocolType.Pentax2:
                    protocolName = Properties.Resources.CommunicationsBrand_Pentax2;
                    break;
                default:
                    return string.Empty;
            }

            return protocolName;
        }

        /// <summary>
        /// 角度丸めのチェック(FОCUSのみ)
        /// </summary>
        /// <param name="tsControl"></param>
        public static void CheckAngleRound(TSControl tsControl)
        {
            // 角度丸めのチェック(FОCUSのみ)
            if (tsControl == null)
                return;
            // Only Brimeto FOCUS30 instruments are adjusted. For others the rounding setting is
            // left as it is.
            if (tsControl.InstInformation.Protocol != TSControl.TSProtocolType.Brimeto ||
                tsControl.InstInformation.Driver != SensorManagerTS.DriverType.FOCUS30)
                return;

            // The rounding value is a global setting changed in place. For DMS, Degree and any
            // other unit it must be 5 or 10, and anything else becomes 5, e.g. 1 becomes 5. For
            // Gon only 0.0002 is raised to 0.001, and for Mil only 0.005 is raised to 0.02; other
            // values stay.
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.DMS:
                    if (ConstantData.AngleRound != 5 && ConstantData.AngleRound != 10)
                        ConstantData.AngleRound = 5;
                    break;
                case AngleUnit.Degree:
                    if (ConstantData.AngleRound != 5 && ConstantData.AngleRound != 10)
                        ConstantData.AngleRound = 5;
                    break;
                case AngleUnit.Gon:
                    if (ConstantData.AngleRound == 0.0002)
                        ConstantData.AngleRound = 0.001;
                    break;
                case AngleUnit.Mil:
                    if (ConstantData.AngleRound == 0.005)
                        ConstantData.AngleRound = 0.02;
                    break;
                default:
                    if (ConstantData.AngleRound != 5 && ConstantData.AngleRound != 10)
                        ConstantData.AngleRound = 5;
                    break;
            }
        }


        /// <summary>
        /// パラメータをTsControlユニットに送る
        /// </summary>
        public static void SetParameter(TSControl tsControl)
        {
            // Runs in three steps: the instrument's name and serial are saved to the instrument
            // settings, the current target set is sent to the control, and then the meteorological
            // correction is applied.
            if (tsControl == null)
                return;

            // 機種名、シリアルをパラメータに保存
            InstrumentPrmIO instIO = new InstrumentPrmIO();
            instIO.Read();

            // Name and serial overwrite the saved values only when the instrument reported them,
            // so an empty reply keeps the stored ones; the JP grade is copied every time.
            if (!string.IsNullOrEmpty(tsControl.InstInformation.Name))
                instIO.ModelName = tsControl.InstInformation.Name;
            if (!string.IsNullOrEmpty(tsControl.InstInformation.Serial))
                instIO.SerialNo = tsControl.InstInformation.Serial;

            instIO.TypeJPGrade = tsControl.InstInformation.JPGrade;
            instIO.Write();

            // パラメータから順次TsControlユニットに送る
            // 目標点用
            TargetSetData target = TargetSetReg.ReadCurrent();
            TargetSetTool.SetTSControl(tsControl, target);


            CorrectionPrmIO correctIO = new CorrectionPrmIO();
            correctIO.Read();
            // With correction off, only PPM is sent, as 0, and temperature and pressure are not
            // sent at all.
            if (correctIO.CorrectionMeteorological == true)
            {
                tsControl.Temperature = correctIO.Temperature;
                tsControl.Pressure = correctIO.Pressure;
            }
            else
            {
                tsControl.PPM = 0;
            }
        }


        /// <summary>
        /// 共同誘導観測のトータルステーション測距データとデータコレクタ測距データを比較して、
        /// 全て同じならtrue、異なっていればfalse
        /// </summary>
        public static bool IsSameSyncData(Communications.TSControlDR.DoYouSetData SyncData)
        {
            // A null argument counts as matching. Each of the six pairs is compared only when both
            // sides hold a value, so a side left at its DataEmpty marker never causes a mismatch.
            // For example, PressureDR set with PressureTS empty passes, while two different set
            // values return false at the first such pair.
            if (SyncData == null)
                return true;

            // 平均測定数
            if ((SyncData.AverageDR != Distance.DataEmpty)
                && (SyncData.AverageTS != Distance.DataEmpty)
                && (SyncData.AverageDR != SyncData.AverageTS))
            {
                return false;
            }

            // 測距ターゲット
            if ((SyncData.TargetTypeDR != MeasureTarget.Unknown)
                && (SyncData.TargetTypeTS != MeasureTarget.Unknown)
                && (SyncData.TargetTypeDR != SyncData.TargetTypeTS))
            {
                return false;
            }

            // 気圧
            if ((SyncData.PressureDR != Pressure.DataEmpty)
                && (SyncData.PressureTS != Pressure.DataEmpty)
                && (SyncData.PressureDR != SyncData.PressureTS))
            {
                return false;
            }

            // プリズム定数
            if ((SyncData.PrismConstDR != Distance.DataEmpty)
                && (SyncData.PrismConstTS != Distance.DataEmpty)
                && (SyncData.PrismConstDR != SyncData.PrismConstTS))
            {
                return false;
            }

            // 気温
            if ((SyncData.TemperatureDR != Temperature.DataEmpty)
                && (SyncData.TemperatureTS != Temperature.DataEmpty)
                && (SyncData.TemperatureDR != SyncData.TemperatureTS))
            {
                return false;
            }

            // TGL補正値
            if ((SyncData.V0DirectionDR != Distance.DataEmpty)
                && (SyncData.V0DirectionTS != Distance.DataEmpty)
                && (SyncData.V0DirectionDR != SyncData.V0DirectionTS))
            {
                return false;
            }
            return true;
        }

        /// シリアル番号の取得
        public static string GetSerialNumber()
        {
            // Returns Android's Build.Serial value directly.
            return Build.Serial;
        }

        /// <summary>
        /// C#コントロールの終了
        /// </summary>
        public static void CloseApp()
        {
            // Kills the app's own process at once, so nothing after this call runs.
            global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
        }

        /// <summary>
        /// Assert\Download\Install内のファイルを起動時にインストールする
        /// </summary>
        public static void InitAssertFile()
        {
            // ファイルを表示するので個々に指定
            foreach (fileinfo info in Assets_file)
            {
                // GetAssertFile keeps any copy already present, except LogData.xsl, so these
                // assets are normally copied only on the first start.
                GetAssertFile(info.file, info.encoding);
            }

            // SDK_860対応
            // Installはレジストリに保存しておく取込JGD旧端末対策で一時的に使えるようにしているだけなので、
            // 起動の度に以下の対応を入れておく
            try
            {
                // Directory.GetFiles throws if the Install folder does not exist, and the empty
                // catch absorbs that; each file found is passed to DeleteFile, which removes its
                // MediaStore entry.
                string install_path = Path.Combine(ConstantData.AppDownloadPath, "Install");
                string[] 不要ファイル群 = Directory.GetFiles(install_path);
                foreach (var 削除対象ファイル in 不要ファイル群)
                {
                    DeleteFile(削除対象ファイル);
                }
                DeleteFile(install_path);
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// ファイルを取得する
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetAssertFile(string file, Encoding encoding)
        {
            // Returns the path of the copy in the personal folder, or null for an empty name or
            // any failure such as an asset that cannot be opened. An existing copy is returned as
            // it is, except LogData.xsl, which is deleted and copied again on every call so the
            // bundled stylesheet replaces the old one.
            if (string.IsNullOrEmpty(file))
                return null;

            string path = Path.Combine(Filepath, file);
            try
            {
                // ファイルが存在するかどうか
                if (File.Exists(path))
                {
                    if (file == "LogData.xsl")
                    {
                        File.Delete(path);
                    }
                    else
                    {
                        return path;
                    }
                }

                // アセットフォルダからstreamを取得
                using (StreamReader streamReader = new StreamReader(Application.Context.Assets.Open(file), encoding))
                {
                    // The target file does not exist at this point, so AppendText creates it; the
                    // StreamReader decodes with the given encoding, while AppendText writes UTF-8.
                    using (StreamWriter streamWriter = File.AppendText(path))
                    {
                        // アセットフォルダのファイルを読み込む
                        streamWriter.Write(streamReader.ReadToEnd());
                        streamWriter.Close();
                    }
                    streamReader.Close();
                }

                // Mediaに登録する対象ファイル
                ScanFile(path);
                return path;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// アクセスフォルダの取得
        /// </summary>
        /// <returns></returns>
        public static string GetAssertFolder()
        {
            // Returns the personal folder that GetAssertFile copies the assets into, so callers
            // such as LogToHTML find them there.
            return Filepath;
        }

        /// <summary>
        /// メモリ情報ファイルへ書き込み
        /// </summary>
        /// <param name="msg"></param>
        public static bool WriteMeminfo(string msg)
        {
            // Appends one record to meminfo.txt in the download folder. The record holds a
            // timestamp of four-digit year, month, day, hour, minute and second joined by hyphens,
            // then the optional message, then total and available memory in whole megabytes and
            // the low-memory flag. Returns false on any exception.
            try
            {
                using (ActivityManager.MemoryInfo memory = new ActivityManager.MemoryInfo())
                {
                    ((ActivityManager)Application.Context.GetSystemService(Context.ActivityService)).GetMemoryInfo(memory);
                    DateTime now = DateTime.Now;
                    string memoryInfo = string.Format("{0}-{1}-{2}-{3}-{4}-{5}",
                        now.Year.ToString("0000"), now.Month.ToString("00"), now.Day.ToString("00"),
                        now.Hour.ToString("00"), now.Minute.ToString("00"), now.Second.ToString("00")) + "\n";

                    if (!string.IsNullOrEmpty(msg))
                        memoryInfo += msg + "\n";

                    if (memory != null)
                    {
                        memoryInfo += "<メモリ情報>\n";
                        // Sizes are in bytes, and integer division by 1024 twice truncates them to
                        // whole MB, e.g. 3,221,225,472 bytes gives 3072.
                        memoryInfo += "全体のHeapサイズ[MB]:" + (memory.TotalMem / 1024 / 1024).ToString() + "\n";
                        memoryInfo += "利用可能な空きメモリ[MB]:" + (memory.AvailMem / 1024 / 1024).ToString() + "\n";
                        memoryInfo += "低メモリフラグ(trueでメモリ不足):" + memory.LowMemory.ToString() + "\n\n";
                    }

                    string fileMemory = Path.Combine(ConstantData.AppDownloadPath, "meminfo.txt");
                    // The file is written as Shift_JIS and rescanned after each append so it stays
                    // visible in the MediaStore.
                    File.AppendAllText(fileMemory, memoryInfo, Encoding.GetEncoding("Shift_Jis"));
                    ScanFile(fileMemory);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        // 固定のファイル
        private static readonly fileinfo[] Assets_file = new fileinfo[] {
            // デモセッションダウンロード対応
            new fileinfo() { file = "demo_default.scp",      encoding = Encoding.GetEncoding("SHIFT_JIS") },
            new fileinfo() { file = "LogData.xsl",           encoding = Encoding.UTF8 },
            // e-基準点入力対応
            new fileinfo() { file = "GTFormControlData-1.1.xsd",   encoding = Encoding.UTF8 },
            new fileinfo() { file = "RoadGMxml.xsd",         encoding = Encoding.UTF8 },
            new fileinfo() { file = "RoadGMxml_20.xsd",      encoding = Encoding.UTF8 },
            new fileinfo() { file = "RoadGMxml-1.0.xsd",     encoding = Encoding.UTF8 },
            new fileinfo() { file = "RoadGMxml-1.1.xsd",     encoding = Encoding.UTF8 },
            new fileinfo() { file = "RoadXMLSchema-6.3.xsd", encoding = Encoding.UTF8 },
            // ノンプリ対応によるスキーマ拡張
            new fileinfo() { file = "TSFormControlData_20.xsd",   encoding = Encoding.UTF8 },
            // 測点名が全角20文字の場合SCP内で重複が発生することを抑止
            new fileinfo() { file = "TSFormControlData-4.0.xsd",   encoding = Encoding.UTF8 },
            // EX基準点入力対応
            new fileinfo() { file = "TSFormControlData-4.1.xsd",   encoding = Encoding.UTF8 },
            // TSFormControl対応（測地学的網平均計算を除去）
            new fileinfo() { file = "MAFF_RoadGMxml-1.1.xsd",   encoding = Encoding.UTF8 },
            new fileinfo() { file = "TSForm_Control_MAFF-1.0.xsd",   encoding = Encoding.UTF8 },
            // 出来形管理対応
            new fileinfo() { file = "WorkProgressControlSVSet.xsd",   encoding = Encoding.UTF8 },
            new fileinfo() { file = "CodeList.xml",   encoding = Encoding.UTF8 },
            // 「DefaultCodeList.xml」ファイルを読み込んで最後に「CodeList.xml」に複製
            new fileinfo() { file = "DefaultCodeList.xml",   encoding = Encoding.UTF8 }
        };

        /// <summary>
        /// ファイル情報
        /// </summary>
        private struct fileinfo
        {
            /// <summary>
            /// Asset name, used both for Assets.Open and as the file name of the copy.
            /// </summary>
            public string file;
            /// <summary>
            /// Encoding used to read the asset.
            /// </summary>
            public Encoding encoding;
        }

        /// 固定フォルダ
        private static string Filepath = System.Environment.GetFolderPath(
                                    System.Environment.SpecialFolder.Personal);

        /// <summary>
        /// ロックアンドGoの初期化必要性判定
        /// </summary>
        public static async Task<bool> EnableLockAndGoInit(TSControl tsControl)
        {
            // Returns false when there is no control or in data recorder mode. It also returns
            // false when lock-and-go is enabled but the control's target is TARGET_DR, after first
            // awaiting a message telling the user that initialisation is skipped for the non-prism
            // target. Otherwise the saved Enable flag decides.
            if (tsControl == null)
                return false;

            if (TSControl.IsDataRecorderMode == true)
                return false;

            LockAndGoPrmIO lockAndGoPrmIO = new LockAndGoPrmIO();
            lockAndGoPrmIO.Read();

            if ((lockAndGoPrmIO.Enable == true) &&
                (tsControl.TargetType == TSControl.MsrTarget.TARGET_DR)) {
                await MesBox.ShowOKAsync("測距ターゲットの設定がノンプリのため、ロックアンドGOの初期化を行いません。");
                return false;
            }

            return lockAndGoPrmIO.Enable;
        }
    }
}
