/*
 * Wraps the GNSS receiver's sensor data object for the app: the constructor picks a driver from
 * the GNSSType, gets the SensorDataGNSS instance for it and subscribes to its notifications. Each
 * notification handler re-raises the matching event of this class through BeginInvoke, first
 * copying position and satellite data into GNSSRawData and SatelliteInfo, and shows any exception
 * through MesBox instead of rethrowing it. Most command methods read SensorData once into a local
 * and give false, null, an empty string or a sentinel value, or do nothing, when no instance was
 * obtained. Nested types define receiver kinds, disconnect modes, IMU modes, bubble states and
 * calibration states, several with alias names sharing one value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Components.Core.Formats;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using static ObveDex.Mobile.Communications.TSControl;
using System.Threading.Tasks;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    ///ＧＮＳＳ制御クラス
    /// </summary>
    public class GNSSControl : BaseControl
    {
        /// <summary>
        ///バッテリー情報（TSControlのバッテリー情報を流用）
        /// </summary>
        TBatteryInfo m_TBatteryInfo;

        /// <summary>
        /// overrides BaseControl.SensorData, SensorData with proper upcast (from
        /// ISensorData to SensorDataGNSS)
        /// </summary>
        protected new SensorDataGNSS SensorData
        {
            // Declared new, so a read through a BaseControl-typed reference gets the base
            // property, not this one.
            get
            {
                // The as cast gives null rather than throwing when BaseSensorData is unset or
                // holds another sensor type; the null checks in the members below test for exactly
                // this.
                return BaseSensorData as SensorDataGNSS;
            }
            // Stores into BaseSensorData, so the base class and this property see the same object;
            // only the constructor assigns it.
            private set
            {
                BaseSensorData = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">GNSSの種別</param>
        public GNSSControl(GNSSType id)
        {
            SensorManagerGNSS.DriverType type = GetDriverType(id);
            // If GetInstance gives null, the subscription block is skipped and the guarded members
            // below report failure instead of throwing.
            SensorData = SensorDataGNSS.GetInstance(type);

            if (SensorData != null)
            {
                //イベントハンドラを生成して各通知用メソッドに結び付け
                SensorData.ClearEventHandler();

                // Each sensor event is wired to the handler of the same name, which re-raises this
                // class's event of that name; the handlers are attached after ClearEventHandler so
                // that call does not remove them.
                SensorData.ConnectionChanged += sensorDataField_ConnectionChanged;
                SensorData.BatteryChanged += sensorDataField_BatteryChanged;
                SensorData.BatteryLevelWaning += sensorDataField_BatteryLevelWaning;
                SensorData.PositionChanged += sensorDataField_PositionChanged;
                SensorData.SatellitesUpdate += sensorDataField_SatellitesUpdate;
                SensorData.StreamingStateChanged += sensorDataField_StreamingStateChanged;
                SensorData.SurveyStateChanged += sensorDataField_SurveyStateChanged;
                SensorData.TiltValuesChanged += sensorDataField_TiltValuesChanged;
                SensorData.BubbleStateChanged += sensorDataField_BubbleStateChanged;
                // The four calibration events carry CalibrationEventArgs, which the handlers pass
                // on without change.
                SensorData.TiltSensorCalibrationStateChanged += sensorDataField_TiltSensorCalibrationStateChanged;
                SensorData.MechanicalMisalignmentCalibrationStateChanged +=
                    sensorDataField_MechanicalMisalignmentCalibrationStateChanged;
                SensorData.MechanicalMisalignmentCalibrationResetStateChanged +=
                    sensorDataField_MechanicalMisalignmentCalibrationResetStateChanged;
                SensorData.BiasCalibrationStateChanged += sensorDataField_BiasCalibrationStateChanged;
                SensorData.ImuStateChanged += sensorDataField_ImuStateChanged;
                SensorData.ImuDataChanged += sensorDataField_ImuDataChanged;
            }

            // Created even when no sensor instance exists, so GNSSRawData and SatelliteInfo are
            // never null for callers and the position and satellite handlers have a copy target.
            GNSSRawData = new GNSSRawData();
            SatelliteInfo = new SatelliteInfo();
        }


        /// <inheritdoc />
        private static SensorManagerGNSS.DriverType GetDriverType(GNSSType id)
        {
            // MockGNSS has the same value as Mock and so takes the Mock case; a value outside 0 to
            // 2, such as (GNSSType)5, reaches default and gets the SP80 driver.
            switch (id)
            {
                case GNSSType.SP80:
                    return SensorManagerGNSS.DriverType.SP80;
                case GNSSType.R12i:
                    return SensorManagerGNSS.DriverType.R12i;
                case GNSSType.Mock:
                    return SensorManagerGNSS.DriverType.Mock;
                default:
                    return SensorManagerGNSS.DriverType.SP80;
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された接続状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // The null check skips dispatch when nothing is subscribed; the sensor's
            // ConnectionEventArgs is passed on unchanged with this control as sender.
            try
            {
                if (ConnectionChanged != null)
                {
                    // Sender and arguments go to BeginInvoke in an object array instead of
                    // invoking the delegate here.
                    BeginInvoke(ConnectionChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                // The exception is shown to the user and not rethrown, so it does not return into
                // the sensor's notification call.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたバッテリー状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_BatteryChanged(object sender, EventArgs e)
        {
            try
            {
                // Refreshes m_TBatteryInfo before subscribers are notified, so the cached values
                // match the change that raised the event.
                GetBatteryData();

                if (BatteryChanged != null)
                {
                    BeginInvoke(BatteryChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 現在のバッテリー情報を取得
        /// </summary>
        public TBatteryInfo GetBatteryInfo()
        {
            // Builds a new value on each call and needs a sensor instance; e.g. external battery
            // present, internal level 80 and external 50 give Type Int_And_Ext, BatteryLeft 80,
            // BatteryEx 50, while without the external battery Type is Int and BatteryEx still
            // takes ExtBattelyLevel.
            return new TBatteryInfo()
            {
                Type = SensorData.IsExtBattely ? CurrentUsed.Int_And_Ext : CurrentUsed.Int,
                BatteryLeft = SensorData.IntBattelyLevel,
                BatteryEx = SensorData.ExtBattelyLevel,
            };
        }

        /// <summary>
        /// バッテリー情報をGNSSControlで取得する
        /// </summary>
        private void GetBatteryData()
        {
            // Same mapping as GetBatteryInfo, written into the field instead of a new value.
            m_TBatteryInfo.Type = SensorData.IsExtBattely ? CurrentUsed.Int_And_Ext : CurrentUsed.Int;
            m_TBatteryInfo.BatteryLeft = SensorData.IntBattelyLevel;
            m_TBatteryInfo.BatteryEx = SensorData.ExtBattelyLevel;
        }

        /// <summary>
        /// 低バッテリー状態を知らせるバッテリー容量の閾値
        /// </summary>
        public int BatteryLowThreshold
        {
            get
            {
                // Passes straight through to SensorData with no null check, so reading or setting
                // the threshold needs a sensor instance from the constructor.
                return SensorData.BatteryLowThreshold;
            }
            set
            {
                SensorData.BatteryLowThreshold = value;
            }
        }

        /// <summary>
        /// バッテリー切れ状態を知らせるバッテリー容量の閾値
        /// </summary>
        public int BatteryEmptyThreshold
        {
            get
            {
                // Same pass-through as BatteryLowThreshold, with the same need for a sensor
                // instance.
                return SensorData.BatteryEmptyThreshold;
            }
            set
            {
                SensorData.BatteryEmptyThreshold = value;
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたバッテリー低下状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_BatteryLevelWaning(object sender, BatteryWaningEventArgs e)
        {
            try
            {
                if (BatteryLevelWaning != null)
                {
                    // The sensor's BatteryWaningEventArgs reaches subscribers unchanged.
                    BeginInvoke(BatteryLevelWaning, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された最新の測位点情報をアプリ側へ通知
        /// </summary>
        private void sensorDataField_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the sensor's raw data into this control's GNSSRawData before dispatch, so
                // subscribers read the position from GNSSRawData.
                GNSSRawData.Copy(SensorData.GNSSRawData);

                if (PositionChanged != null)
                {
                    BeginInvoke(PositionChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された衛星情報更新の通知をアプリ側へ通知
        /// </summary>
        private void sensorDataField_SatellitesUpdate(object sender, EventArgs e)
        {
            try
            {
                // Replaces SatelliteInfo's list with a new list of the sensor's satellites, or
                // empties it when the sensor's info is null, before dispatch.
                SatelliteInfo.Copy(SensorData.SatelliteInfo);

                if (SatellitesUpdate != null)
                {
                    // Here the sender passed on is the SatelliteInfo copy, not this control, so
                    // subscribers can read the satellites from the sender.
                    BeginInvoke(SatellitesUpdate, new object[] { SatelliteInfo, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された非測量系の状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_StreamingStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (StreamingStateChanged != null)
                {
                    // No streaming state is cached here; only the notification itself is
                    // forwarded.
                    BeginInvoke(StreamingStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された測量の状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_SurveyStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (SurveyStateChanged != null)
                {
                    BeginInvoke(SurveyStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたＸＹ方向の傾斜値糸をアプリ側へ通知する
        /// </summary>
        private void sensorDataField_TiltValuesChanged(object sender, EventArgs e)
        {
            try
            {
                // Tilt values are not copied here; subscribers read them through LastTiltData,
                // which queries the sensor at the moment of reading.
                if (TiltValuesChanged != null)
                {
                    BeginInvoke(TiltValuesChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された水平器状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_BubbleStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The bubble state is likewise read on demand through LastTiltStat.
                if (BubbleStateChanged != null)
                {
                    BeginInvoke(BubbleStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された傾斜センサーキャリブレーションの状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_TiltSensorCalibrationStateChanged(object sender, CalibrationEventArgs e)
        {
            try
            {
                // The CalibrationEventArgs, with its state and progress, is passed on unchanged,
                // as in the other three calibration handlers.
                if (TiltSensorCalibrationStateChanged != null)
                {
                    BeginInvoke(TiltSensorCalibrationStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された機械的誤差キャリブレーションの状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_MechanicalMisalignmentCalibrationStateChanged(object sender,
                                                                                   CalibrationEventArgs e)
        {
            try
            {
                if (MechanicalMisalignmentCalibrationStateChanged != null)
                {
                    // Same forwarding as the tilt calibration handler, for the mechanical
                    // misalignment calibration event.
                    BeginInvoke(MechanicalMisalignmentCalibrationStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知された機械的誤差キャリブレーションリセットの状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_MechanicalMisalignmentCalibrationResetStateChanged(object sender,
                                                                                        CalibrationEventArgs e)
        {
            try
            {
                if (MechanicalMisalignmentCalibrationResetStateChanged != null)
                {
                    // Same forwarding for the reset of the mechanical misalignment calibration.
                    BeginInvoke(MechanicalMisalignmentCalibrationResetStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたバイアスキャリブレーションの状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_BiasCalibrationStateChanged(object sender, CalibrationEventArgs e)
        {
            try
            {
                if (BiasCalibrationStateChanged != null)
                {
                    // Same forwarding for the bias calibration event.
                    BeginInvoke(BiasCalibrationStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたＩＭＵ（慣性計測装置）の状態をアプリ側へ通知
        /// </summary>
        private void sensorDataField_ImuStateChanged(object sender, ImuStateChangedEventArgs e)
        {
            try
            {
                if (ImuStateChanged != null)
                {
                    // The MotionSensorState arrives wrapped in ImuStateChangedEventArgs and is
                    // forwarded as received.
                    BeginInvoke(ImuStateChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ＧＮＳＳから通知されたＩＭＵ（慣性計測装置）が生成したデータをアプリ側へ通知
        /// </summary>
        private void sensorDataField_ImuDataChanged(object sender, ImuDataChangedEventArgs e)
        {
            try
            {
                if (ImuDataChanged != null)
                {
                    // IMU samples are forwarded in their ImuDataChangedEventArgs without being
                    // stored on this control.
                    BeginInvoke(ImuDataChanged, new object[] { this, e });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 器械情報
        /// </summary>
        public TInstInformation InstInformation => SensorData.InstInformation;

        /// <summary>
        /// 通信状態
        /// </summary>
        public TConnectionState ConnectionState => SensorData.ConnectionState;

        /// <summary>
        /// 通信種別
        /// </summary>
        public TConnectionType ConnectionType => SensorData.ConnectionType;

        /// <summary>
        /// 通信エラーコード
        /// </summary>
        public int ConnectError => SensorData.ConnectError;

        /// <summary>
        /// 取得したＧＮＳＳRAWデータをまとめる転送用クラス
        /// </summary>
        public GNSSRawData GNSSRawData { get; private set; }

        /// <summary>
        /// 取得したＧＮＳＳ衛星情報をまとめる転送用クラス
        /// </summary>
        public SatelliteInfo SatelliteInfo { get; private set; }

        /// <summary>
        /// 最近の傾斜情報
        /// </summary>
        public TiltData LastTiltData => SensorData.LastTiltData;

        /// <summary>
        /// 最近の水平状態
        /// </summary>
        public BubbleState LastTiltStat => SensorData.LastTiltStat;

        /// <summary>
        /// ＧＮＳＳの種別
        /// </summary>
        public enum GNSSType
        {
            SP80 = 0,
            R12i = 1,
            Mock = 2,
            /// <summary>
            /// An alias with the same value 2 as Mock, so the two compare equal and GetDriverType
            /// treats them alike.
            /// </summary>
            MockGNSS = Mock,
        }

        /// <inheritdoc />
        public async Task<bool> AutoConnect(TInitializeOrionInfo orionInfo)
        {
            // SensorData is read once into a local so the null test and the call use the same
            // object; with no instance the && short-circuits and false is returned without
            // awaiting.
            var data = SensorData;
            return data != null && await data.AutoConnect(orionInfo);
        }

        /// <summary>
        /// ＧＮＳＳとの通信の切断モード
        /// </summary>
        public enum DisconnectMode
        {
            /// <summary>
            /// 処理による切断
            /// </summary>
            KeepRunning = 0,
            /// <summary>
            /// 電源再起動を伴う切断
            /// </summary>
            Restart = 1,
            /// <summary>
            /// 電源が切断
            /// </summary>
            ShutDown = 2,
            /// <summary>
            /// 電源も切断されない通信切断
            /// </summary>
            RestartCommunication = 3,
            /// <summary>
            /// 電源を切る切断(ShutDown)
            /// </summary>
            Shutdown = ShutDown,
            /// <summary>
            /// Shutdown and PowerOff share the value 2 with ShutDown, so passing any of them is the
            /// same as passing ShutDown.
            /// </summary>
            PowerOff = ShutDown,
            /// <summary>
            /// 受信機を動かしたままの通常の切断(KeepRunning)
            /// </summary>
            LowPower = KeepRunning,
            /// <summary>
            /// NoDisconnect through General, like LowPower, all equal KeepRunning (0), which is
            /// also the default mode of Disconnect.
            /// </summary>
            NoDisconnect = KeepRunning,
            MotorDisconnect = KeepRunning,
            FinishComm = KeepRunning,
            Normal = KeepRunning,
            General = KeepRunning
        }

        /// <inheritdoc />
        public bool Disconnect(DisconnectMode mode = DisconnectMode.KeepRunning)
        {
            var data = SensorData;
            // False without a sensor instance; otherwise the result is the sensor's own Disconnect
            // result for that mode.
            return data != null && data.Disconnect(mode);
        }

        /// <inheritdoc />
        public async Task<bool> Reconnect()
        {
            var data = SensorData;
            return data != null && await data.Reconnect();
        }

        /// <inheritdoc />
        public string MeasureErrorMessage
        {
            get
            {
                var data = SensorData;
                // Gives String.Empty rather than null when no sensor instance exists, so the value
                // can be displayed without a null check.
                return data != null ? data.MeasureErrorMessage : String.Empty;
            }
        }

        /// <inheritdoc />
        public bool BeginStartSurveyRover(GNSSSurveySettings param)
        {
            var data = SensorData;
            // The settings go to the sensor unchanged; unlike StartSurveyBase no correction source
            // is forced and nothing is awaited.
            return data != null && data.BeginStartSurvey(param);
        }

        /// <inheritdoc />
        public async Task<bool> StartSurveyBase(GNSSSurveySettings param)
        {
            var data = SensorData;
            if (data != null)
            {
                // Overwrites CorrectionDataSourceType on the caller's own settings object, so the
                // object keeps RTKBase after the call whatever source was set before.
                param.CorrectionDataSourceType = GNSSSurveySettings.Type.RTKBase;
                return await data.StartSurvey(param);
            }
            // Without a sensor instance the settings object is left untouched and false is
            // returned.
            return false;
        }

        /// <inheritdoc />
        public bool EndSurvey()
        {
            var data = SensorData;
            return data != null && data.EndSurvey();
        }

        /// <inheritdoc />
        public bool StartPositioningRoving()
        {
            var data = SensorData;
            // Roving and static positioning each start through the sensor's matching method and
            // return false when there is no instance.
            return data != null && data.StartPositioningRoving();
        }

        /// <inheritdoc />
        public bool StartPositioningStatic()
        {
            var data = SensorData;
            return data != null && data.StartPositioningStatic();
        }

        /// <inheritdoc />
        public bool StopPositioning()
        {
            var data = SensorData;
            return data != null && data.StopPositioning();
        }

        /// <inheritdoc />
        public void BeginStopPositioning()
        {
            var data = SensorData;
            // Being void, the request is dropped with no signal to the caller when no sensor
            // instance exists.
            if (data != null)
            {
                data.BeginStopPositioning();
            }
        }

        /// <inheritdoc />
        public void BeginStopPositioingAndStartPositioing()
        {
            var data = SensorData;
            if (data != null)
            {
                data.BeginStopPositioingAndStartPositioning();
            }
        }

        /// <inheritdoc />
        public bool SetSatelliteMask(GNSSSatelliteMask param)
        {
            var data = SensorData;
            return data != null && data.SetSatelliteMask(param);
        }

        /// <inheritdoc />
        public bool StartSatelliteStreaming()
        {
            var data = SensorData;
            return data != null && data.StartSatelliteStreaming();
        }

        /// <inheritdoc />
        public void StopSatelliteStreaming()
        {
            var data = SensorData;
            // As with BeginStopPositioning, nothing happens and nothing is reported when there is
            // no sensor instance.
            if (data != null)
            {
                data.StopSatelliteStreaming();
            }
        }

        /// <inheritdoc />
        public bool Reset()
        {
            var data = SensorData;
            // Calls the sensor's BeginRset and returns that call's result.
            return data != null && data.BeginRset();
        }

        /// <inheritdoc />
        public bool SetStreamingTiltValues(bool mode)
        {
            var data = SensorData;
            return data != null && data.SetStreamingTiltValues(mode);
        }

        /// <inheritdoc />
        public CalibrationAgeInformation GetCalibrationAgeLimit()
        {
            var data = SensorData;
            // Gives null, not an empty CalibrationAgeInformation, when there is no sensor
            // instance, so callers must check before reading LastCalibration.
            return data != null ? data.GetCalibrationAgeLimit() : null;
        }

        /// <inheritdoc />
        public bool SetCalibrationAgeLimit(Int32 calibrationAgeLimit)
        {
            var data = SensorData;
            return data != null && data.SetCalibrationAgeLimit(calibrationAgeLimit);
        }

        /// <inheritdoc />
        public Int32 TiltSensorCalibrationStepCount => ConstApiGNSS.TiltSensorCalibrationSteps.Count;

        /// <inheritdoc />
        public bool StartTiltSensorCalibration()
        {
            var data = SensorData;
            // The bool is only the result of the sensor call; step state and progress are reported
            // through TiltSensorCalibrationStateChanged.
            return data != null && data.StartTiltSensorCalibration();
        }

        /// <inheritdoc />
        public bool ConfirmTiltSensorCalibration()
        {
            var data = SensorData;
            return data != null && data.ConfirmTiltSensorCalibration();
        }

        /// <inheritdoc />
        public bool CancelTiltSensorCalibration()
        {
            var data = SensorData;
            return data != null && data.CancelTiltSensorCalibration();
        }

        /// <inheritdoc />
        public Int32 MechanicalMisalignmentCalibrationStepCount => ConstApiGNSS.MechanicalMisalignmentCalibrationSteps.Count;

        /// <inheritdoc />
        public bool StartMechanicalMisalignmentCalibration()
        {
            var data = SensorData;
            // State and progress of this calibration arrive through
            // MechanicalMisalignmentCalibrationStateChanged.
            return data != null && data.StartMechanicalMisalignmentCalibration();
        }

        /// <inheritdoc />
        public bool ConfirmMechanicalMisalignmentCalibration()
        {
            var data = SensorData;
            return data != null && data.ConfirmMechanicalMisalignmentCalibration();
        }

        /// <inheritdoc />
        public bool CancelMechanicalMisalignmentCalibration()
        {
            var data = SensorData;
            return data != null && data.CancelMechanicalMisalignmentCalibration();
        }

        /// <inheritdoc />
        public Int32 MechanicalMisalignmentCalibrationResetStepCount => ConstApiGNSS.MechanicalMisalignmentCalibrationResetSteps.Count;

        /// <inheritdoc />
        public bool StartMechanicalMisalignmentCalibrationReset()
        {
            var data = SensorData;
            // State and progress of the reset arrive through
            // MechanicalMisalignmentCalibrationResetStateChanged.
            return data != null && data.StartMechanicalMisalignmentCalibrationReset();
        }

        /// <inheritdoc />
        public bool ConfirmMechanicalMisalignmentCalibrationReset()
        {
            var data = SensorData;
            return data != null && data.ConfirmMechanicalMisalignmentCalibrationReset();
        }

        /// <inheritdoc />
        public bool CancelMechanicalMisalignmentCalibrationReset()
        {
            var data = SensorData;
            return data != null && data.CancelMechanicalMisalignmentCalibrationReset();
        }

        /// <inheritdoc />
        public Int32 BiasCalibrationStepCount => ConstApiGNSS.BiasCalibrationSteps.Count;

        /// <inheritdoc />
        public bool StartBiasCalibration()
        {
            var data = SensorData;
            // State and progress of the bias calibration arrive through
            // BiasCalibrationStateChanged.
            return data != null && data.StartBiasCalibration();
        }

        /// <inheritdoc />
        public bool ConfirmBiasCalibration()
        {
            var data = SensorData;
            return data != null && data.ConfirmBiasCalibration();
        }

        /// <inheritdoc />
        public bool CancelBiasCalibration()
        {
            var data = SensorData;
            return data != null && data.CancelBiasCalibration();
        }

        /// <inheritdoc />
        public EventHandler OnCalibrationFailed
        {
            // Nothing is stored on this control; the property reads and writes
            // BaseConstApi.OnCalibrationFailed, and assigning replaces the handler held there
            // instead of adding one.
            get => BaseConstApi.OnCalibrationFailed;
            set => BaseConstApi.OnCalibrationFailed = value;
        }

        /// <summary>
        /// IMUの利用状況
        /// </summary>
        public enum InertialNavigationMode
        {
            /// <summary>
            /// IMUが利用されない状態
            /// </summary>
            Off = 0,

            /// <summary>
            /// 測量ポール使用状態
            /// </summary>
            SurveyPole = 1,

            /// <summary>
            /// オフロード車両使用状態
            /// </summary>
            OffRoadVehicle = 2,

            /// <summary>
            /// 慣性航法あり(測量ポール)
            /// </summary>
            On = SurveyPole,

            /// <summary>
            /// The names the screens give these modes: the IMU in use, or not.
            /// </summary>
            Imu = SurveyPole,
            /// <summary>
            /// Mode1, Mode3DBasic, Recommended and LunchStandardError all equal SurveyPole (1), as
            /// do On and Imu, so a value read back cannot show which of these names was used.
            /// </summary>
            Mode1 = SurveyPole,
            Mode3DBasic = SurveyPole,
            Recommended = SurveyPole,
            LunchStandardError = SurveyPole,
            /// <summary>
            /// Disable, Idle and ModeNormal equal Off (0); OffRoadVehicle (2) has no alias.
            /// </summary>
            Disable = Off,
            Idle = Off,
            ModeNormal = Off
        }

        /// <inheritdoc />
        public InertialNavigationMode GetInertialNavigationMode()
        {
            var data = SensorData;
            // Without a sensor instance the result is (InertialNavigationMode)(-1), a value
            // carried by none of the declared names, so it can be told apart from Off.
            return data != null ? ConstApiGNSS.GetInertialNavigationMode(data.Sensor) : (InertialNavigationMode)(-1);
        }

        public async Task<bool> SetInertialNavigationMode(InertialNavigationMode newState)
        {
            var data = SensorData;
            // The mode is applied through ConstApiGNSS on the sensor's Sensor object; with no
            // instance false is returned without awaiting.
            return data != null && await ConstApiGNSS.SetInertialNavigationMode(data.Sensor, newState);
        }

        /// <inheritdoc />
        public new bool SetAntennaHeight(double val)
        {
            // Declared new: a call through a BaseControl-typed reference does not reach this
            // method.
            var data = SensorData;
            return data != null && ConstApiGNSS.SetAntennaHeight(data.Sensor, val);
        }

        /// <inheritdoc />
        public async Task<bool> SetStreamingImuData(bool mode)
        {
            var data = SensorData;
            // Same null short-circuit as SetInertialNavigationMode, with the mode applied through
            // ConstApiGNSS.
            return data != null && await ConstApiGNSS.SetStreamingImuData(data.Sensor, mode);
        }

        /// <inheritdoc />
        public static string IMUAnglesFormat(double val)
        {
            // Formatting is the SDK's angle format.
            return Units.Angles.Format(val);
        }

        #region event
        /// <summary>
        /// 球接続状況の変更が起こった時に発生するイベント
        /// </summary>
        [Category("Connection")]
        [Description("接続状況が変化ときに発生するイベントです。")]
        public event ConnectionEventHandler ConnectionChanged;

        /// <summary>
        /// バッテリー状態変化時に発生するイベント
        /// </summary>
        [Category("Hardware switches")]
        [Description("バッテリー状態が変化したときに発生するイベントです。")]
        public event EventHandler BatteryChanged;

        /// <summary>
        /// バッテリー低下時に発生するイベント
        /// </summary>
        [Category("Hardware switches")]
        [Description("バッテリー残量が低下または復帰したときに発生するイベントです。")]
        public event BatteryLevelWaningEventHandler BatteryLevelWaning;

        /// <summary>
        /// 最新の計測データの変更を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// 衛星計測情報の更新を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler SatellitesUpdate;

        /// <summary>
        /// 非測量動作状態の変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler StreamingStateChanged;

        /// <summary>
        /// 測量動作状態の変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler SurveyStateChanged;

        /// <summary>
        /// XY方向傾斜値の変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler TiltValuesChanged;

        /// <summary>
        /// Raised with this control as sender and the sensor's EventArgs; the new state is read
        /// through LastTiltStat.
        /// </summary>
        public event EventHandler BubbleStateChanged;

        /// <summary>
        /// 傾斜センサーキャリブレーションの状態変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler<CalibrationEventArgs> TiltSensorCalibrationStateChanged;

        /// <summary>
        /// 機械的誤差キャリブレーションの状態変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler<CalibrationEventArgs> MechanicalMisalignmentCalibrationStateChanged;

        /// <summary>
        /// 機械的誤差キャリブレーションリセットの状態変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler<CalibrationEventArgs> MechanicalMisalignmentCalibrationResetStateChanged;

        /// <summary>
        /// バイアスキャリブレーションの状態変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler<CalibrationEventArgs> BiasCalibrationStateChanged;

        /// <summary>
        /// IMU状態の変化を知らせるイベントのデリゲート
        /// </summary>
        public event EventHandler<ImuStateChangedEventArgs> ImuStateChanged;

        /// <summary>
        /// Raised with this control as sender; the sample itself is in the ImuData property of the
        /// arguments.
        /// </summary>
        public event EventHandler<ImuDataChangedEventArgs> ImuDataChanged;

        #endregion event
        /// <summary>
        /// 器械情報を保持する構造体
        /// </summary>
        public struct TInstInformation
        {
            /// <summary>
            /// Bluetooth対応の有無
            /// </summary>
            public bool Bluetooth;

            /// <summary>
            /// WiFi対応の有無
            /// </summary>
            public bool WiFi;

            /// <summary>
            /// 名称
            /// </summary>
            public string Name;

            /// <summary>
            /// シリアルNO
            /// </summary>
            public string Serial;

            /// <summary>
            /// ファームウエアVersion
            /// </summary>
            public string Firmware;

            /// <summary>
            /// 器機ＩＤ
            /// </summary>
            public Int32 ID;

            /// <summary>
            /// アンテナＩＤ
            /// </summary>
            public Int32 AntennaID;

            /// <summary>
            /// 対応衛星.
            /// </summary>
            public List<SatelliteMaskParameterType> SupportedSatellites;

            /// <summary>
            /// ローバーで対応したRTK補正可能データフォーマット.
            /// </summary>
            public List<CorrectionDataFormat> SupportedRoverCorrectionDataFormats;

            /// <summary>
            /// ベースで対応したRTK補正可能データフォーマット.
            /// </summary>
            public List<CorrectionDataFormat> SupportedBaseCorrectionDataFormats;
        };


        /// <summary>
        /// 電子気泡管の現状態
        /// </summary>
        public enum BubbleState
        {
            /// <summary>
            /// No values are given explicitly, so Ok is 0 and NotAvailable is 3, and
            /// default(BubbleState) is Ok.
            /// </summary>
            Ok,
            NeedsCalibration,
            CalibrationExpired,
            /// <summary>
            /// 気泡管の状態を取得できない(未接続、または受信機が有効な値を持たない)
            /// </summary>
            NotAvailable,
        }

        public struct TiltData
        {
            /// <summary>
            /// Being a struct, each read of LastTiltData gives a copy, and changing X or Y on it
            /// does not reach the sensor.
            /// </summary>
            public Angle X, Y;
        }

        /// <summary>
        /// キャリブレーション演算の状態
        /// </summary>
        public enum CalibrationState
        {
            /// <summary>
            /// 経過なし
            /// </summary>
            Idle,

            /// <summary>
            /// 準備段階
            /// </summary>
            Prepare,

            /// <summary>
            /// ユーザ完了確認待ち
            /// </summary>
            WaitForConfirm,

            /// <summary>
            /// ユーザキャンセル処理
            /// </summary>
            Canceled,

            /// <summary>
            /// 計算中
            /// </summary>
            Running,

            /// <summary>
            /// 完了完了確認後
            /// </summary>
            Complete,

            /// <summary>
            /// The names the calibration screens give these states.
            /// </summary>
            Confirm = WaitForConfirm,
            /// <summary>
            /// ConfirmRequired, Executing and Start all equal WaitForConfirm (2); since they share
            /// one value, a switch can carry only one case label for them.
            /// </summary>
            ConfirmRequired = WaitForConfirm,
            Executing = WaitForConfirm,
            Start = WaitForConfirm,
            /// <summary>
            /// Doing, Progress, Processing and Calibrating equal Running (4), the value the
            /// SDK-state constructor of CalibrationEventArgs gives for a running step.
            /// </summary>
            Doing = Running,
            Progress = Running,
            Processing = Running,
            Calibrating = Running,
            /// <summary>
            /// Completed and Succeeded equal Complete (5), where the SDK-state constructor puts
            /// every SDK state other than Cancelled and Running.
            /// </summary>
            Completed = Complete,
            Succeeded = Complete,
            /// <summary>
            /// Failed equals Canceled (3), so a failure and a user cancel carry the same value.
            /// </summary>
            Failed = Canceled,
            // Exit and End are states of their own, after Complete, not the aliases' values.
            Exit = Complete + 1,
            /// <summary>
            /// Takes the value after Exit: Exit is 6 and End is 7.
            /// </summary>
            End
        }
    }
}
