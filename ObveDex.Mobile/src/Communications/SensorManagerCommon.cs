using Android.Content;
using ObveDex.Mobile.Common;
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.DriverCommon.Core.Android;
using Brimeto.Ssi.DriverManagement;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// 平板センサ管理共通クラス
    /// </summary>
    public abstract class SensorManagerCommon
    {
        /// <summary>
        /// 共通Sensor
        /// </summary>
        public static ISensor Sensor { get; protected set; }

        /// <summary>
        /// SDKドライブバージョン
        /// </summary>
        public static string SDKVersion { get { return DriverVersion.SdkVersion; } }

        /// <summary>
        /// 共通機器をきる
        /// </summary>
        public static void DisconnectSensor()
        {
            // Sensor is one static shared by SensorManagerTS and SensorManagerGNSS, so this
            // disconnects whichever instrument was picked last, of either kind. Nothing happens
            // when no sensor has been picked yet.
            DisconnectSensorMain(Sensor);
        }

        /// <summary>
        /// Sensor切る共通処理
        /// </summary>
        /// <param name="sensor"></param>
        protected static void DisconnectSensorMain(ISensor sensor)
        {
            // A null sensor is a no-op, so callers may pass the current Sensor before any
            // selection.
            if (sensor != null)
            {
                switch (sensor.ConnectionState)
                {
                    // After a cancel, whether or not it worked, no call is made on the sensor.
                    case ConnectionState.CancelConnectSucceeded:
                        break;
                    case ConnectionState.CancelConnectFailed:
                        break;
                    case ConnectionState.ConnectSucceeded:
                        sensor.Disconnect();
                        break;
                    // A connection that has only started is cancelled rather than disconnected.
                    case ConnectionState.StartConnect:
                        sensor.CancelConnect();
                        break;
                    case ConnectionState.Connecting:
                        sensor.Disconnect();
                        break;
                    // A sensor that is already disconnected needs nothing.
                    case ConnectionState.Disconnected:
                        break;
                    default:
                        // Any other connection state throws here, so callers reach this with the
                        // sensor still assigned.
                        throw new ArgumentOutOfRangeException();
                }
            }

        }

        #region 構造体

        /// <summary>
        /// Sensor管理アイテム
        /// </summary>
        public class SensorItem
        {
            /// <summary>
            /// 機器
            /// </summary>
            public ISensor sensor;

            /// <summary>
            /// ドライバー
            /// </summary>
            public IDriver driver;
        }

        #endregion

        #region 定義

        /// <summary>
        /// SPECTRA PRECISION GNSS
        /// </summary>
        protected static readonly string _SpectraPrecisionGNSS = "SpectraPrecisionGNSS";

        /// <summary>
        /// Brimeto MockGNSS
        /// </summary>
        protected static readonly string _BrimetoMockGnss = "BrimetoMockGnss";

        /// <summary>
        /// SPECTRA FOCUS 30
        /// </summary>
        protected static readonly string _SpectraPrecisionFOCUS30 = "SpectraPrecisionFOCUS30";

        /// <summary>
        /// BRIMETO_SERIES_S
        /// </summary>
        protected static readonly string _BrimetoSSeries = "BrimetoSSeries";

        /// <summary>
        /// BRIMETO MOCK TS
        /// </summary>
        protected static readonly string _BrimetoMockTS = "BrimetoMockTS";

        /// <summary>
        /// Brimeto RSeries
        /// </summary>
        protected static readonly string _BrimetoRSeries = "BrimetoRSeries";
        #endregion
    }
}
