/*
 * Keeps a list of GNSS sensors, one per driver the Brimeto driver manager reports, and lets the
 * caller pick one as the shared Sensor. InitDriver must run first: it creates a DriverManager,
 * registers the SP80 and MockGnss driver assemblies, and stores each reported driver with a sensor
 * created from it. SensorManagerTS can also feed this list through AddSensorItem. SetSesor maps a
 * DriverType to a license name, disconnects the current Sensor and assigns the first listed sensor
 * whose driver carries that license.
 */
using Android.Content;
using Android.OS;
using ObveDex.Mobile.Common;
using System;
using System.Collections.ObjectModel;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.DriverCommon.Core.Android;
using Brimeto.Ssi.DriverManagement;


namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// GNSSセンサ管理
    /// </summary>
    public class SensorManagerGNSS : SensorManagerCommon
    {
        /// <summary>
        /// ドライバ選択枝
        /// </summary>
        public enum DriverType
        {
            /// <summary>
            /// 未選択
            /// </summary>
            NONE,
            /// <summary>
            /// SP80
            /// </summary>
            SP80,
            /// <summary>
            /// R12i
            /// </summary>
            R12i,

            /// <summary>
            /// Mock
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
        /// <returns></returns>
        public static bool InitDriver(Context context, EventHandler<Exception> handler)
        {
            if (context != null && context.ApplicationInfo != null)
            {
                // The native library folder is set before the DriverManager is created and any
                // driver assembly is registered.
                NativeDependencyLoader.Instance.LibDir = context.ApplicationInfo.NativeLibraryDir;
                IDriverReadyListener driverManager = LoadReceiverDriver(context, handler);
                if (driverManager != null)
                {
                    // Items are only appended, never replaced or removed, so if a license is
                    // reported more than once the earlier item stays first and is the one SetSesor
                    // finds.
                    driverManager.NewDriver += (sender, e) =>
                    {
                        SensorItem item = new SensorItem();
                        item.driver = e.Driver;
                        item.sensor = e.Driver.CreateSensor();
                        m_SensorList.Add(item);
                    };
                    return true;
                }
            }
            // False when the context or its ApplicationInfo is null, or when loading failed; no
            // NewDriver handler is attached in either case, so the list is left as it was.
            return false;
        }


        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="item"></param>
        public static void AddSensorItem(SensorItem item)
        {
            // Null items are dropped; SensorManagerTS calls this for the GNSS drivers its own
            // driver manager reports.
            if (item == null) return;
            if (m_SensorList == null) return;

            m_SensorList.Add(item);
        }

        /// <summary>
        /// ドライバロード
        /// </summary>
        /// <param name="context"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        private static IDriverReadyListener LoadReceiverDriver(Context context, EventHandler<Exception> handler)
        {
            if (context != null)
            {
                DriverManager driverManager = new DriverManager(LicensingMode.Beta, new IsvDetails("YOUR_ISV_APPLICATION_NAME", "YOUR_GNSS_ISV_APPLICATION_ID"), context);

                // Any exception from registration is shown to the user and turned into a null
                // result, which InitDriver reports as false.
                try
                {
                    // SP80SensorDriverを使う場合
                    driverManager.RegisterDriverAssembly(typeof(Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android.SP80Driver).Assembly);
                    driverManager.RegisterDriverAssembly(typeof(Brimeto.Ssi.Driver.MockGnss.MockSensor).Assembly);

                    if (handler != null)
                    {
                        // The caller's handler is attached only after both assemblies registered
                        // without throwing.
                        driverManager.LicenseException += handler;
                    }
                }
                catch (Exception ex)
                {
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
            // Until a NewDriver event or AddSensorItem has added at least one item, this returns
            // false for every type.
            if (m_SensorList != null && m_SensorList.Count >= 1)
            {
                string license = string.Empty;
                // Drivertype is assigned before the search, so it keeps the requested type even
                // when no listed driver has the license and false is returned.
                switch (type)
                {
                    case DriverType.SP80:
                        license = _SpectraPrecisionGNSS;
                        Drivertype = DriverType.SP80;
                        break;
                    case DriverType.R12i:
                        license = _BrimetoRSeries;
                        Drivertype = DriverType.R12i;
                        break;
                    case DriverType.Mock:
                        license = _BrimetoMockGnss;
                        Drivertype = DriverType.Mock;
                        break;
                    // NONE and any undefined value return false without touching Drivertype or
                    // Sensor.
                    default:
                        return false;
                }

                foreach (var item in m_SensorList)
                {
                    // Example: for DriverType.Mock the license is "BrimetoMockGnss", and the first
                    // item whose driver reports that exact, case-sensitive name is chosen.
                    if (item.driver.Information.LicenseName.Equals(license))
                    {
                        // The previous sensor is disconnected or its connect cancelled first;
                        // Sensor is the base-class slot shared with SensorManagerTS, and if its
                        // state is not one DisconnectSensorMain handles, the exception leaves
                        // Sensor unchanged.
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
