/*
 * Keeps a list of total-station sensors discovered through the Brimeto driver manager and lets the
 * caller pick one as the shared Sensor of the base class. InitDriver creates a DriverManager and
 * registers the FOCUS30 and mock total-station assemblies, adding the SP80, RSeries and MockGnss
 * ones when includeGNSS is true. It sorts each reported driver by license name: GNSS licenses go
 * to SensorManagerGNSS, the rest to this class's list. SetSesor maps a DriverType to a license and
 * takes the first matching item. CopyLicenseFile copies a license.xml into the app's external
 * files folder.
 */
using Android.Content;
using Android.OS;
using ObveDex.Mobile.Common;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.DriverCommon.Core.Android;
using Brimeto.Ssi.DriverManagement;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// 平板トータルステーションセンサ管理
    /// </summary>
    public class SensorManagerTS : SensorManagerCommon
    {
        // License生成ファイルの場所
        private const string GeospatialLicensing = "com.brimeto.geospatial.licensing";

        /// <summary>
        /// Driver選択枝
        /// </summary>
        public enum DriverType
        {
            /// <summary>
            /// 未選択
            /// </summary>
            NONE,

            /// <summary>
            /// SPECTRA FOCUS 30
            /// </summary>
            FOCUS30,

            /// <summary>
            /// BRIMETO_SERIES_S
            /// </summary>
            SSeries,

            /// <summary>
            /// MockSensor
            /// </summary>
            Mock
        };

        /// <summary>
        /// ドライバ種類
        /// </summary>
        public static DriverType Drivertype { get; set; }

        /// <summary>
        /// センサー単体のリスト
        /// </summary>
        private static readonly ObservableCollection<SensorItem> m_SensorList = new ObservableCollection<SensorItem>();

        #region 初期化

        /// <summary>
        /// ドライバを登録する
        /// </summary>
        /// <param name="context"></param>
        /// <param name="handler"></param>
        /// <param name="includeGNSS">GNSSを含ませる場合はTrue</param>
        /// <returns></returns>
        public static bool InitDriver(Context context, EventHandler<Exception> handler, bool includeGNSS)
        {
            if (context != null && context.ApplicationInfo != null)
            {
                // Set before the driver manager is created and any assembly is loaded.
                NativeDependencyLoader.Instance.LibDir = context.ApplicationInfo.NativeLibraryDir;
                IDriverReadyListener driverManager = LoadReceiverDriver(context, handler, includeGNSS);
                if (driverManager != null)
                {
                    // Runs once per driver the manager reports; the item and its sensor are built
                    // before the license check, so GNSS drivers reach SensorManagerGNSS already
                    // paired with a sensor.
                    driverManager.NewDriver += (sender, e) =>
                    {
                        SensorItem item = new SensorItem();
                        item.driver = e.Driver;
                        item.sensor = e.Driver.CreateSensor();

                        string licenseName = item.driver.Information.LicenseName;
                        // Example: a driver reporting "BrimetoRSeries" goes to the GNSS list,
                        // while "SpectraPrecisionFOCUS30" or "BrimetoSSeries" stays here; names
                        // are compared case-sensitively.
                        if (licenseName.Equals(_SpectraPrecisionGNSS) || licenseName.Equals(_BrimetoRSeries) || licenseName.Equals(_BrimetoMockGnss))
                        {
                            SensorManagerGNSS.AddSensorItem(item);
                            return;
                        }

                        m_SensorList.Add(item);
                    };
                    return true;
                }
            }
            // False when the context or its ApplicationInfo is null or assembly loading failed;
            // nothing is subscribed in that case.
            return false;
        }

        /// <summary>
        /// ライセンスファイルコピー
        /// </summary>
        public static void CopyLicenseFile()
        {
            // Uses the application context rather than a parameter, so it does not depend on
            // InitDriver having run.
            var packageName = Android.App.Application.Context.ApplicationInfo.PackageName;
            // Target is the app's own external files folder, e.g. "<external
            // root>/Android/data/<package>/files/com.brimeto.geospatial.licensing".
            string extDir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android/data/" + packageName + "/files", GeospatialLicensing);

            // The target folder is created even when no source license file exists.
            if (!Directory.Exists(extDir))
            {
                Directory.CreateDirectory(extDir);
            }

            string fileDir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android/data/" + GeospatialLicensing);
            // The source is a shared folder under Android/data named after the licensing package;
            // if license.xml is absent nothing is copied, otherwise any existing copy at the
            // target is overwritten.
            if (File.Exists(fileDir + "/license.xml"))
            {
                File.Copy(fileDir + "/license.xml", extDir + "/license.xml", true);
            }
        }

        /// <summary>
        /// ドライバロード
        /// </summary>
        /// <param name="context"></param>
        /// <param name="handler"></param>
        /// <param name="includeGNSS"></param>
        /// <returns></returns>
        private static IDriverReadyListener LoadReceiverDriver(Context context, EventHandler<Exception> handler, bool includeGNSS)
        {
            if (context != null)
            {
                DriverManager driverManager = new DriverManager(LicensingMode.Beta, new IsvDetails("YOUR_ISV_APPLICATION_NAME", "YOUR_TS_ISV_APPLICATION_ID"), context);

                // Assemblies are loaded by name, so a missing one throws here; with includeGNSS
                // true a single missing GNSS assembly makes the whole load fail, total-station
                // drivers included.
                try
                {
                    // FOCUSデバイス登録
                    driverManager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.Focus30.Android"));
                    driverManager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.MockTotalStation.Android"));

                    if (includeGNSS)
                    {
                        driverManager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android"));
                        driverManager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.CarpoBased.Driver.RSeries.Android"));
                        driverManager.RegisterDriverAssembly(Assembly.Load("Brimeto.Ssi.Driver.MockGnss.Android"));
                    }

                    if (handler != null)
                    {
                        driverManager.LicenseException += handler;
                    }
                }
                catch (Exception ex)
                {
                    // The error message is shown and null returned, which InitDriver turns into
                    // false.
                    MesBox.ShowError(ex.Message);
                    return null;
                }
                return driverManager;
            }
            return null;
        }

        /// <summary>
        /// エラー時のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        static void driverManager_LicenseException(object sender, Exception ex)
        {
            MesBox.ShowError(ex.Message);
        }

        #endregion

        #region センサー設定

        /// <summary>
        /// 利用するセンサーを選択する
        /// </summary>
        public static bool SetSesor(DriverType type)
        {
            // Only items routed here by the NewDriver handler are searched, so GNSS license names
            // never match in this list.
            if (m_SensorList != null && m_SensorList.Count >= 1)
            {
                string license = string.Empty;
                // Drivertype changes before the search and keeps the requested type even if false
                // is returned for lack of a matching driver.
                switch (type)
                {
                    case DriverType.FOCUS30:
                        license = _SpectraPrecisionFOCUS30;
                        Drivertype = DriverType.FOCUS30;
                        break;
                    case DriverType.SSeries:
                        license = _BrimetoSSeries;
                        Drivertype = DriverType.SSeries;
                        break;
                    case DriverType.Mock:
                        license = _BrimetoMockTS;
                        Drivertype = DriverType.Mock;
                        break;
                    // NONE and undefined values leave Drivertype and Sensor unchanged.
                    default:
                        return false;
                }

                foreach (var item in m_SensorList)
                {
                    // Example: DriverType.SSeries looks for "BrimetoSSeries"; with two such items
                    // the earlier one in discovery order is chosen.
                    if (item.driver.Information.LicenseName.Equals(license))
                    {
                        // Because Sensor is shared with SensorManagerGNSS, this also disconnects a
                        // GNSS sensor selected there.
                        DisconnectSensorMain(Sensor);
                        Sensor = item.sensor;
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
