/*
 * Wraps one GNSS receiver as a single shared object. It connects the receiver through
 * ConstApiGNSS, hooks the receiver's positioning, survey, satellite, power, electronic bubble,
 * calibration and IMU interfaces, and raises each of their events again as its own event on the UI
 * thread of Activity. The latest data is kept in SatelliteInfo, GNSSRawData, LastTiltData and
 * LastTiltStat, so screens can read current values between events. AutoConnect must run before the
 * command methods: it subscribes connection_StateChanged and then calls
 * ConnectionChangedModule(true). Disconnect and the Disconnected state call
 * ConnectionChangedModule(false) to unhook everything again. Most of the remaining methods pass
 * Sensor to a matching ConstApiGNSS call and return its result.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Calibration;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Power;
using DisconnectMode = ObveDex.Mobile.Communications.GNSSControl.DisconnectMode;
using InertialNavigationMode = ObveDex.Mobile.Communications.GNSSControl.InertialNavigationMode;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// SRXポーリングセンサ管理クラス
    /// </summary>
    public class SensorDataGNSS : BaseSensorData
    {
        #region プロパティ

        /// <summary>
        /// 衛星情報
        /// </summary>
        public SatelliteInfo SatelliteInfo
        { get; set; }
        /// <summary>
        /// RAWデータ
        /// </summary>
        public GNSSRawData GNSSRawData { get; private set; }

        /// <summary>
        /// 機器情報
        /// </summary>
        public GNSSControl.TInstInformation InstInformation
        { get { return instInformationField; } }

        /// <summary>
        /// 現傾斜データ
        /// </summary>
        public GNSSControl.TiltData LastTiltData
        {
            get
            {
                // Holds the X and Y copied in electronicBubbleBeta_TiltValuesChanged. That handler
                // returns early when TiltValuesChanged has no listener, so without a listener this
                // keeps its previous or default value.
                return lastTiltDataField;
            }
            private set
            {
                lastTiltDataField = value;
            }
        }
        /// <summary>
        /// 現傾斜バブルステータス
        /// </summary>
        public GNSSControl.BubbleState LastTiltStat
        {
            get
            {
                // Starts as NotAvailable, is set to Ok or NotAvailable by
                // electronicBubbleBeta_ElectronicBubbleStateChanged, and is reset to NotAvailable
                // when ConnectionChangedModule(false) unhooks the bubble, so no stale state is
                // shown after teardown.
                return lastTiltStatField;
            }
            private set
            {
                lastTiltStatField = value;
            }
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// Creates empty containers so readers never see null before the first connection;
        /// connection_StateChanged replaces both with fresh ones on every Connected state.
        /// </summary>
        public SensorDataGNSS()
        {
            SatelliteInfo = new SatelliteInfo();

            GNSSRawData = new GNSSRawData();

        }

        /// <summary>
        /// Filled by CreateInstInfomation only after a successful AutoConnect and never cleared
        /// here, so after a disconnect it still describes the last receiver that was connected.
        /// </summary>
        private GNSSControl.TInstInformation instInformationField;

        /// <summary>
        /// 現傾斜データ
        /// </summary>
        private GNSSControl.TiltData lastTiltDataField;

        /// <summary>
        /// GNSSセンサ管理クラスのインスタンス
        /// </summary>
        private static SensorDataGNSS instanceField;

        /// <summary>
        /// 現傾斜バブルステータス
        /// </summary>
        private GNSSControl.BubbleState lastTiltStatField = GNSSControl.BubbleState.NotAvailable;

        /// <summary>
        /// GNSSセンサ管理クラスのインスタンスを取得
        /// </summary>
        /// <returns></returns>
        public static SensorDataGNSS GetInstance()
        {
            // Creates the instance lazily on the first call. Later calls return the same object,
            // so every caller shares one cache and one set of event subscriptions.
            if (instanceField == null)
            {
                instanceField = new SensorDataGNSS();
            }

            return instanceField;
        }

        /// <summary>
        /// GNSSセンサ管理クラスのインスタンスを取得
        /// </summary>
        /// <returns></returns>
        public static SensorDataGNSS GetInstance(SensorManagerGNSS.DriverType drivertype)
        {
            // Selects the driver first. If SensorManagerGNSS.SetSesor rejects it, null is returned
            // and no instance is created. On success the same shared instance as the parameterless
            // overload is returned.
            if (!Communications.SensorManagerGNSS.SetSesor(drivertype))
            {
                return null;
            }

            if (instanceField == null)
            {
                instanceField = new SensorDataGNSS();
            }

            return instanceField;
        }

        /// <summary>
        /// sensorを開放する
        /// </summary>
        public static void TPSDKDispose()
        {
            // Goes through the parameterless GetInstance, so an instance is created if none exists
            // yet, and is then disposed.
            SensorDataGNSS instance = GetInstance();

            if (instance != null)
            {
                instance.TPSDKDisposeMain();
            }
        }

        /// <summary>
        /// 定期通信用スレッドを破棄
        /// </summary>
        private void TPSDKDisposeMain()
        {
            // Stops CommandThread before Sensor is disposed. Disposal is skipped when no Sensor is
            // assigned.
            CommandThread.Abort();

            if (Sensor != null)
            {
                Sensor.Dispose();
            }
        }

        /// <summary>
        /// イベントハンドラを削除する
        /// </summary>
        public override void ClearEventHandler()
        {
            // Adds nothing to the base behaviour.
            base.ClearEventHandler();
        }

        /// <summary>
        /// 自動接続
        /// </summary>
        /// <returns></returns>
        public async Task<bool> AutoConnect(TSControl.TInitializeOrionInfo orionInfo)
        {
            // A receiver that is already connected is first disconnected in LowPower mode.
            // Disconnect runs ConnectionChangedModule(false), so the connect below starts with no
            // interface handlers and empty calibration step lists.
            if (Sensor != null && Sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                this.Disconnect(DisconnectMode.LowPower);
            }

            // Without a Sensor the method returns false and leaves ConnectError unchanged.
            if (Sensor != null)
            {
                // Resets the error code, keeps orionInfo so Reconnect can reuse it, and restarts
                // CommandThread before the connection attempt.
                ConnectError = (int)BaseConstApi.ConnectError.noError;
                _CommInfo = orionInfo;
                CommandThread.Abort();
                CommandThread.Start();

                // Removing before adding keeps exactly one subscription when AutoConnect is called
                // repeatedly; removing a handler that is not subscribed does nothing in C#.
                Sensor.ConnectionStateChanged -= connection_StateChanged;
                Sensor.ConnectionStateChanged += connection_StateChanged;

                // ConstApiGNSS.AutoConnect reports the outcome as a ConnectError code; only
                // noError goes on to hook the receiver's interfaces.
                BaseConstApi.ConnectError con_err = await ConstApiGNSS.AutoConnect(Sensor, orionInfo);
                if (con_err == BaseConstApi.ConnectError.noError)
                {
                    // Hooks the interfaces and starts streams. The device information below is
                    // read only when every required interface was hooked.
                    bool result = ConnectionChangedModule(true);
                    if (result)
                    {
                        // 機器情報取得
                        CreateInstInfomation();

                        // The antenna ID is written to the measurement settings only when the
                        // receiver reports one other than None. Read runs first so the other saved
                        // settings are written back unchanged.
                        if (instInformationField.AntennaID != (int)AntennaVM.Antenna_ID.None)
                        {
                            MeasureSettingGNSSPrmIO io = new MeasureSettingGNSSPrmIO();
                            io.Read();
                            io.AntennaID = (AntennaVM.Antenna_ID)instInformationField.AntennaID;
                            io.Write();
                        }
                    }
                    else
                    {
                        // Rolls back the connection: unhooks the state handler, records
                        // connectionError and has SensorManagerCommon drop the sensor.
                        Sensor.ConnectionStateChanged -= connection_StateChanged;

                        ConnectError = (int)BaseConstApi.ConnectError.connectionError;
                        SensorManagerCommon.DisconnectSensor();
                    }

                    return result;
                }
                else
                {
                    Sensor.ConnectionStateChanged -= connection_StateChanged;

                    // The specific error code returned by ConstApiGNSS is kept so callers can tell
                    // the failure apart from connectionError.
                    ConnectError = (int)con_err;
                    SensorManagerCommon.DisconnectSensor();

                    return false;
                }
            }

            return false;
        }


        private void connection_StateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // Handles both Sensor.ConnectionStateChanged and CommandThread.ConnectionChange. The
            // state is mapped to a ConnectionEventType, and Unknown means nothing is raised.
            ConnectionEventType type = ConnectionEventType.Unknown;

            try
            {
                switch (e.ConnectionState)
                {
                    case Brimeto.Ssi.Connection.ConnectionState.Connected:
                        // On Connected, a non-null sender resets the cached satellites and raw
                        // data and marks the sensor accessible. A null sender is reported as
                        // GNSSInitFailed instead.
                        if (sender != null)
                        {
                            SatelliteInfo = new SatelliteInfo();
                            GNSSRawData = new GNSSRawData();

                            type = ConnectionEventType.Connected;
                            accessibleField = true;
                        }
                        else
                        {
                            type = ConnectionEventType.GNSSInitFailed;
                        }
                        break;

                    case Brimeto.Ssi.Connection.ConnectionState.Disconnected:
                        {
                            // On Disconnected, every interface handler is unhooked through
                            // ConnectionChangedModule(false), before Disconnected is raised below.
                            type = ConnectionEventType.Disconected;

                            // モジュール破棄
                            this.ConnectionChangedModule(false);
                        }
                        break;

                    case Brimeto.Ssi.Connection.ConnectionState.ConnectionLost:
                        // On ConnectionLost, the work is queued to the UI thread: ConnectionLost
                        // is raised there and then Disconnect(LowPower) runs. Without an Activity
                        // nothing is done for this state.
                        if (this.Activity != null)
                        {
                            this.Activity.RunOnUiThread(() =>
                            {
                                /// PosiTipが切断された場合イベントが発行される
                                type = ConnectionEventType.ConnectionLost;
                                this.OnConnectionChanged(this, type);

                                this.Disconnect(DisconnectMode.LowPower);
                            });
                        }
                        break;
                }

                // States not handled above leave type as Unknown and raise nothing.
                if (type != ConnectionEventType.Unknown)
                {
                    this.OnConnectionChanged(this, type);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user instead of passing back to whatever raised the
                // connection event.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 機種ごとのイベント登録設定
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool ConnectionChangedModule(bool mode)
        {
            // With mode true this subscribes handlers and starts streams; with mode false it
            // unsubscribes and stops them. The positioning, RTK survey, satellites, power and
            // electronic bubble interfaces are required: the first one missing returns false at
            // that point, and interfaces handled before it stay as they were changed. Calibration
            // and IMU are optional and are skipped when absent.
            try
            {
                // If ConstApiGNSS does not accept the Sensor, nothing is changed and false is
                // returned.
                if (ConstApiGNSS.CheckInstance(Sensor) == false)
                {
                    return false;
                }

                if (mode)
                {
                    // Adding only while the delegate is null keeps a single subscription. On
                    // teardown the delegate is also set to null, which drops any other handler
                    // attached to it.
                    if (CommandThread.ConnectionChange == null)
                    {
                        CommandThread.ConnectionChange += connection_StateChanged;
                    }

                    // 角度単位を取得
                    CheckAngleRound();
                }
                else
                {
                    if (CommandThread.ConnectionChange != null)
                    {
                        CommandThread.ConnectionChange -= connection_StateChanged;
                        CommandThread.ConnectionChange = null;
                    }
                }

                /////////////////////////////////////////////////////
                /// positioning

                {
                    // Position observations and streaming state changes are forwarded by
                    // positioning_NewPositioningObservations and posioning_StreamingStateChanged.
                    var positioning = Sensor.GetInterface<ISsiPositioning>();
                    if (positioning != null)
                    {
                        if (mode)
                        {
                            positioning.NewPositioningObservations += positioning_NewPositioningObservations;
                            positioning.StreamingStateChanged += posioning_StreamingStateChanged;
                        }
                        else
                        {
                            positioning.NewPositioningObservations -= positioning_NewPositioningObservations;
                            positioning.StreamingStateChanged -= posioning_StreamingStateChanged;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                {
                    // Survey state changes are forwarded through SurveyStateChanged.
                    var survey = Sensor.GetInterface<ISsiRtkSurvey>();
                    if (survey != null)
                    {
                        if (mode)
                        {
                            survey.SurveyStateChanged += surveyState_SurveyStateChanged;
                        }
                        else
                        {
                            survey.SurveyStateChanged -= surveyState_SurveyStateChanged;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                {
                    // Satellite updates refill SatelliteInfo and are forwarded through
                    // SatellitesUpdate.
                    var satellites = Sensor.GetInterface<ISsiSatellites>();
                    if (satellites != null)
                    {
                        if (mode)
                        {
                            satellites.SatellitesUpdate += satellite_SatellitesUpdate;
                        }
                        else
                        {
                            satellites.SatellitesUpdate -= satellite_SatellitesUpdate;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                {
                    var power = Sensor.GetInterface<ISsiPower>();
                    if (power != null)
                    {
                        if (mode)
                        {
                            // After subscribing, the battery state is read once with (true, null),
                            // so the UI has a value before the first power source change arrives.
                            power.CurrentPowerSourceChanged += power_CurrentPowerSourceChanged;

                            // バッテリ
                            UpdateBatteryTPSDK(true, null);
                        }
                        else
                        {
                            power.CurrentPowerSourceChanged -= power_CurrentPowerSourceChanged;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                /////////////////////////////////////////////////////
                /// TiltData
              
                {
                    // Connecting fails unless tilt streaming can be switched on. On teardown the
                    // result of switching streaming off is ignored, so the handlers are always
                    // removed.
                    var electronicBubbleBeta = Sensor.GetInterface<ISsiElectronicBubble>();
                    if (electronicBubbleBeta != null)
                    {
                        if (mode)
                        {
                            electronicBubbleBeta.TiltValuesChanged += electronicBubbleBeta_TiltValuesChanged;

                            electronicBubbleBeta.ElectronicBubbleStateChanged += electronicBubbleBeta_ElectronicBubbleStateChanged;

                            if (!ConstApiGNSS.SetStreamingTiltValues(Sensor, mode))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            ConstApiGNSS.SetStreamingTiltValues(Sensor, mode);

                            electronicBubbleBeta.TiltValuesChanged -= electronicBubbleBeta_TiltValuesChanged;

                            electronicBubbleBeta.ElectronicBubbleStateChanged -= electronicBubbleBeta_ElectronicBubbleStateChanged;

                            this.LastTiltStat = GNSSControl.BubbleState.NotAvailable;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                {
                    // for Tilt sensor calibration
                    var calibration = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Calibration.ISsiCalibration>();
                    // Each supported calibration type puts its container and steps into static
                    // members of ConstApiGNSS, and each step's StateChanged is forwarded through
                    // the matching event. Steps are appended; the lists are emptied only by the
                    // mode false branch below, which Disconnect runs before AutoConnect connects a
                    // receiver that is already connected.
                    if (calibration != null)
                    {
                        if (mode)
                        {
                            IEnumerable<Brimeto.Ssi.Interfaces.Calibration.CalibrationType> supportedCalibrationsTypes = calibration.ListSupportedCalibrationsTypes();

                            // A null or empty list of supported types leaves every container and
                            // step list untouched.
                            if (supportedCalibrationsTypes != null && supportedCalibrationsTypes.Any())
                            {
                                foreach (var calibrationType in supportedCalibrationsTypes)
                                {
                                    if (calibrationType == CalibrationType.TiltSensorCalibration)
                                    {
                                        ConstApiGNSS.TiltSensorCalibrationContainer = calibration.GetCalibration(calibrationType);

                                        foreach (var step in ConstApiGNSS.TiltSensorCalibrationContainer.Steps)
                                        {
                                            step.StateChanged += TiltSensorCalibrationStep_StateChanged;
                                            ConstApiGNSS.TiltSensorCalibrationSteps.Add(step);
                                        }
                                    }
                                    else if (calibrationType == CalibrationTypeGNSS.MechanicalMisalignmentCalibration)
                                    {
                                        ConstApiGNSS.MechanicalMisalignmentCalibrationContainer = calibration.GetCalibration(calibrationType);

                                        foreach (var step in ConstApiGNSS.MechanicalMisalignmentCalibrationContainer.Steps)
                                        {
                                            step.StateChanged += MechanicalMisalignmentCalibrationStep_StateChanged;
                                            ConstApiGNSS.MechanicalMisalignmentCalibrationSteps.Add(step);
                                        }
                                    }
                                    else if (calibrationType == CalibrationTypeGNSS.MechanicalMisalignmentCalibrationReset)
                                    {
                                        ConstApiGNSS.MechanicalMisalignmentCalibrationResetContainer = calibration.GetCalibration(calibrationType);

                                        foreach (var step in ConstApiGNSS.MechanicalMisalignmentCalibrationResetContainer.Steps)
                                        {
                                            step.StateChanged += MechanicalMisalignmentCalibrationResetStep_StateChanged;
                                            ConstApiGNSS.MechanicalMisalignmentCalibrationResetSteps.Add(step);
                                        }
                                    }
                                    else if (calibrationType == CalibrationTypeGNSS.BiasCalibration)
                                    {
                                        ConstApiGNSS.BiasCalibrationContainer = calibration.GetCalibration(calibrationType);

                                        foreach (var step in ConstApiGNSS.BiasCalibrationContainer.Steps)
                                        {
                                            step.StateChanged += BiasCalibrationStep_StateChanged;
                                            ConstApiGNSS.BiasCalibrationSteps.Add(step);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Teardown empties all four step lists and nulls their containers, so
                            // the calibration methods have no stale steps from an earlier
                            // receiver.
                            ConstApiGNSS.TiltSensorCalibrationSteps.Clear();
                            ConstApiGNSS.TiltSensorCalibrationContainer = null;

                            ConstApiGNSS.MechanicalMisalignmentCalibrationSteps.Clear();
                            ConstApiGNSS.MechanicalMisalignmentCalibrationContainer = null;

                            ConstApiGNSS.MechanicalMisalignmentCalibrationResetSteps.Clear();
                            ConstApiGNSS.MechanicalMisalignmentCalibrationResetContainer = null;

                            ConstApiGNSS.BiasCalibrationSteps.Clear();
                            ConstApiGNSS.BiasCalibrationContainer = null;
                        }
                    }
                }

                /////////////////////////////////////////////////////
                /// for IMU

                {
                    // IMU handlers are hooked whenever the interface exists, but IMU data
                    // streaming is switched on or off only when the receiver's inertial navigation
                    // mode is On.
                    var imu = Sensor.GetInterface<ISsiInertialNavigation>();
                    if (imu != null)
                    {
                        if (mode)
                        {
                            imu.ImuStateChanged += OnInertialNavigation_ImuStateChanged;
                            imu.ImuDataChanged += OnInertialNavigation_ImuDataChanged;

                            InertialNavigationMode inertialNavigationMode = ConstApiGNSS.GetInertialNavigationMode(Sensor);
                            if (inertialNavigationMode == InertialNavigationMode.On)
                            {
                                // PosiTip2 IMU on
                                ConstApiGNSS.SetStreamingImuData(Sensor, true);
                            }
                        }
                        else
                        {
                            imu.ImuStateChanged -= OnInertialNavigation_ImuStateChanged;
                            imu.ImuDataChanged -= OnInertialNavigation_ImuDataChanged;

                            InertialNavigationMode inertialNavigationMode = ConstApiGNSS.GetInertialNavigationMode(Sensor);
                            if (inertialNavigationMode == InertialNavigationMode.On)
                            {
                                // IMU OFF
                                ConstApiGNSS.SetStreamingImuData(Sensor, false);
                            }
                        }
                    }
                }

            }
            catch (Brimeto.Ssi.SensorBusyException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            // Reached only when every required interface was found and no exception occurred.
            return true;
        }


        /// <summary>
        /// 再接続
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Reconnect()
        {
            // Reuses the connection info kept by the last AutoConnect, including its
            // disconnect-first behaviour for a receiver that is already connected.
            return await this.AutoConnect(_CommInfo);
        }

        /// <summary>
        /// 角度単位に合わせて角度丸めを調整する
        /// </summary>
        private static void CheckAngleRound()
        {
            // Sets the global ConstantData.AngleRound from the current angle unit: DMS, Degree and
            // any other unit get 1, Gon gets 0.0002 and Mil gets 0.005. This method is private,
            // and in this class it runs only from ConnectionChangedModule(true), so a unit change
            // applies from the next connect.
            switch (ObveDex.Mobile.Common.ConstantData.AngleUnit)
            {
                case ObveDex.Mobile.Common.AngleUnit.DMS:
                case ObveDex.Mobile.Common.AngleUnit.Degree:
                default:
                    ObveDex.Mobile.Common.ConstantData.AngleRound = 1;
                    break;

                case ObveDex.Mobile.Common.AngleUnit.Gon:
                    ObveDex.Mobile.Common.ConstantData.AngleRound = 0.0002;
                    break;

                case ObveDex.Mobile.Common.AngleUnit.Mil:
                    ObveDex.Mobile.Common.ConstantData.AngleRound = 0.005;
                    break;
            }
        }
        /// <summary>
        /// 固定値情報取得
        /// </summary>
        private void CreateInstInfomation()
        {
            // Each field comes from a separate ConstApiGNSS query against the connected Sensor.
            // AutoConnect calls this only after ConnectionChangedModule(true) succeeded.
            instInformationField.Name = ConstApiGNSS.GetInstrumentModel(Sensor);
            instInformationField.ID = ConstApiGNSS.GetReceiverID(Sensor);
            instInformationField.Serial = ConstApiGNSS.GetSerialNumber(Sensor);
            instInformationField.Firmware = ConstApiGNSS.GetFirmware(Sensor);
            instInformationField.AntennaID = ConstApiGNSS.GetAntennaID(Sensor);
            instInformationField.SupportedSatellites = ConstApiGNSS.GetSupportedSatellites(Sensor);
            instInformationField.SupportedRoverCorrectionDataFormats = ConstApiGNSS.GetSupportedRoverCorrectionDataFormats(Sensor);
            instInformationField.SupportedBaseCorrectionDataFormats = ConstApiGNSS.GetSupportedBaseCorrectionDataFormats(Sensor);
        }

        /// <summary>
        /// バッテリ残量状態の切替わり通知ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void power_CurrentPowerSourceChanged(object sender, PowerSourceEventArgs e)
        {
            // The update is moved to the UI thread with the event args. As in every handler here,
            // a null Activity means the event is dropped.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    // バッテリ
                    UpdateBatteryTPSDK(false, e);
                });
            }
        }

        /// <summary>
        /// GNSSローバによる観測が行われ、新しい結果値が算出された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void positioning_NewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            if (this.Activity != null)
            {
                // A property cannot be passed by ref in C#, so GNSSRawData is copied to a local,
                // updated by ConstApiGNSS.UpdateObservationInfo and assigned back before
                // PositionChanged is raised. Handlers can therefore read the new data.
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        var positions = e.GetObservations();
                        var gnssRawData = this.GNSSRawData;

                        ConstApiGNSS.UpdateObservationInfo(positions, ref gnssRawData);

                        this.GNSSRawData = gnssRawData;

                        if (PositionChanged != null)
                        {
                            // position changedのハンドラを呼出元で登録時実行
                            PositionChanged(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// StreamingStateが変わった通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void posioning_StreamingStateChanged(object sender, Brimeto.Ssi.Interfaces.StreamingStateChangedEventArgs e)
        {
            // Only forwards the library's sender and args on the UI thread; nothing is cached.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        if (this.StreamingStateChanged != null)
                        {
                            StreamingStateChanged(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Raised on the UI thread with the library's original sender and
        /// PositioningObservationEventArgs, after GNSSRawData holds the new observations.
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// サーベイ状態の切替わり通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void surveyState_SurveyStateChanged(object sender, SurveyStateChangedEventArgs e)
        {
            // Only forwards the library's sender and args on the UI thread; nothing is cached.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        if (this.SurveyStateChanged != null)
                        {
                            SurveyStateChanged(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 衛星位置計算が行われ、衛星の位置が修正・追加された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void satellite_SatellitesUpdate(object sender, SatelliteUpdateEventArgs e)
        {
            // SatelliteInfo is cleared and refilled only when the update carries a non-null list,
            // so it holds exactly that update's satellites. For example, an update listing 12
            // satellites leaves exactly those 12. SatellitesUpdate is raised whether or not the
            // list was present.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        var satellites = e.SatelliteContainer.Satellites;
                        if (satellites != null)
                        {
                            this.SatelliteInfo.Clear();

                            foreach (var sat in satellites)
                            {
                                this.SatelliteInfo.Sattelites.Add(sat);
                            }
                        }
                        if (this.SatellitesUpdate != null)
                        {
                            SatellitesUpdate(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// These three events carry the library's own event args, passed through as EventHandler
        /// arguments.
        /// </summary>
        public event EventHandler SatellitesUpdate;

        public event EventHandler StreamingStateChanged;
        public event EventHandler SurveyStateChanged;


        /// <summary>
        /// 傾斜が変わった通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void electronicBubbleBeta_TiltValuesChanged(object sender, TiltValuesChangedEventArgs e)
        {
            // Returns before reaching the UI thread when nobody listens, which also means
            // LastTiltData is not updated in that case.
            if (this.TiltValuesChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                // The listener is checked again with ?. because it may unsubscribe between the
                // early check and the queued UI thread work.
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        // The library's tilt values are cast to Angle before they are stored in
                        // the cached tilt data.
                        this.lastTiltDataField.X = (Angle)e.TiltValues.X;
                        this.lastTiltDataField.Y = (Angle)e.TiltValues.Y;

                        this.TiltValuesChanged?.Invoke(sender, e);
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// 傾斜バブルの状態が変わった通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void electronicBubbleBeta_ElectronicBubbleStateChanged(object sender, ElectronicBubbleStateChangedEventArgs e)
        {
            // Unlike the tilt handler, this has no early return, so the bubble state is stored
            // even when there is no listener.
            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        // The bubble state is stored even when there is no listener, so
                        // LastTiltStat always follows the receiver. A receiver whose bubble has no
                        // valid reading reports Invalid; any other state is a usable bubble.
                        this.LastTiltStat = e.ElectronicBubbleState == Brimeto.Ssi.Interfaces.Gnss.MotionSensorState.Invalid ? GNSSControl.BubbleState.NotAvailable : GNSSControl.BubbleState.Ok;

                        // Forwards the library's original args after LastTiltStat has been
                        // updated.
                        if (this.BubbleStateChanged != null)
                        {
                            BubbleStateChanged(sender, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        public event EventHandler TiltValuesChanged;
        public event EventHandler BubbleStateChanged;


        /// <summary>
        /// Returns early without a listener. Otherwise the step's State and Progress are wrapped in
        /// a CalibrationEventArgs and raised on the UI thread, and the listener is checked again
        /// there.
        /// </summary>
        private void TiltSensorCalibrationStep_StateChanged(object sender, Brimeto.Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs e)
        {
            if (TiltSensorCalibrationStateChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        this.TiltSensorCalibrationStateChanged?.Invoke(sender, new CalibrationEventArgs(e.State, e.Progress));
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as the tilt sensor step handler, for steps registered under
        /// MechanicalMisalignmentCalibration.
        /// </summary>
        private void MechanicalMisalignmentCalibrationStep_StateChanged(object sender, Brimeto.Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs e)
        {
            if (MechanicalMisalignmentCalibrationStateChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        this.MechanicalMisalignmentCalibrationStateChanged?.Invoke(sender, new CalibrationEventArgs(e.State, e.Progress));
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern, for steps registered under MechanicalMisalignmentCalibrationReset.
        /// </summary>
        private void MechanicalMisalignmentCalibrationResetStep_StateChanged(object sender, Brimeto.Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs e)
        {
            if (MechanicalMisalignmentCalibrationResetStateChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        this.MechanicalMisalignmentCalibrationResetStateChanged?.Invoke(sender, new CalibrationEventArgs(e.State, e.Progress));
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern, for steps registered under BiasCalibration.
        /// </summary>
        private void BiasCalibrationStep_StateChanged(object sender, Brimeto.Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs e)
        {
            if (BiasCalibrationStateChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        this.BiasCalibrationStateChanged?.Invoke(sender, new CalibrationEventArgs(e.State, e.Progress));
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Each event reports progress only for the calibration types the receiver listed when
        /// ConnectionChangedModule(true) ran.
        /// </summary>
        public event EventHandler<CalibrationEventArgs> TiltSensorCalibrationStateChanged;
        public event EventHandler<CalibrationEventArgs> MechanicalMisalignmentCalibrationStateChanged;
        public event EventHandler<CalibrationEventArgs> MechanicalMisalignmentCalibrationResetStateChanged;
        public event EventHandler<CalibrationEventArgs> BiasCalibrationStateChanged;


        /// <summary>
        /// 保持されているImuの状態が変化したときの通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInertialNavigation_ImuStateChanged(object sender, Brimeto.Ssi.Interfaces.Gnss.InertialNavigation.ImuStateChangedEventArgs e)
        {
            // Returns early without a listener. Otherwise the IMU state is copied into a new
            // ImuStateChangedEventArgs and raised on the UI thread.
            if (ImuStateChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        this.ImuStateChanged?.Invoke(sender, new ImuStateChangedEventArgs(e.ImuState));
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }
        /// <summary>
        /// 保持されているImuの値が変化したときの通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInertialNavigation_ImuDataChanged(object sender, Brimeto.Ssi.Interfaces.Gnss.InertialNavigation.ImuDataChangedEventArgs e)
        {
            // Returns early without a listener. Otherwise seven values are copied, in the order
            // yaw, pitch, roll, tilt X, tilt Y, tilt and tilt distance, into a new ImuData and
            // raised on the UI thread.
            if (ImuDataChanged == null)
            {
                return;
            }

            if (this.Activity != null)
            {
                this.Activity.RunOnUiThread(() =>
                {
                    try
                    {
                        var imuDataArg = new ImuDataChangedEventArgs(new ImuData(e.ImuData.Yaw, e.ImuData.Pitch, e.ImuData.Roll, e.ImuData.TiltX, e.ImuData.TiltY, e.ImuData.Tilt, e.ImuData.TiltDistance));
                        ImuDataChanged?.Invoke(sender, imuDataArg);
                    }
                    catch (Exception ex)
                    {
                        MesBox.ShowUnexpected(ex);
                    }
                });
            }
        }

        /// <summary>
        /// Both are raised on the UI thread with args built in this class, not the library's args.
        /// </summary>
        public event EventHandler<ImuStateChangedEventArgs> ImuStateChanged;
        public event EventHandler<ImuDataChangedEventArgs> ImuDataChanged;

        #region プロパティ

        /// <summary>
        /// Interfaces are unhooked and streams stopped while the receiver is still connected. Then
        /// the accessible flag is lowered, the receiver is disconnected, and finally the state
        /// handler is removed. It always returns true, and does nothing when there is no Sensor.
        /// </summary>
        public bool Disconnect(DisconnectMode mode = DisconnectMode.LowPower)
        {
            if (Sensor != null)
            {
                ConnectionChangedModule(false);

                /// フラグ降ろす
                accessibleField = false;

                // 切断
                ConstApiGNSS.Disconnect(Sensor, mode);

                Sensor.ConnectionStateChanged -= connection_StateChanged;
            }

            return true;
        }

        /// <summary>
        /// Comes from static state on ConstApiGNSS, so it is shared with any other user of that
        /// class.
        /// </summary>
        public string MeasureErrorMessage
        {
            get
            {
                return ConstApiGNSS.MeasureErrorMessage;
            }
        }

        /// <summary>
        /// サーベイ開始
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task<bool> StartSurvey(GNSSSurveySettings param)
        {
            // Awaits the survey start; BeginStartSurvey below is the variant that returns without
            // awaiting.
            return await ConstApiGNSS.StartSurvey(Sensor, param);
        }

        /// <summary>
        /// サーベイ開始
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool BeginStartSurvey(GNSSSurveySettings param)
        {
            // Returns ConstApiGNSS's immediate result instead of awaiting the survey start.
            return ConstApiGNSS.BeginStartSurvey(Sensor, param);
        }

        /// <summary>
        /// サーベイ終了
        /// </summary>
        /// <returns></returns>
        public bool EndSurvey()
        {
            // Survey state changes caused by this reach callers through SurveyStateChanged.
            return ConstApiGNSS.EndSurvey(Sensor);
        }

        /// <summary>
        /// 観測開始
        /// </summary>
        public bool StartPositioningRoving()
        {
            // false selects roving positioning; StartPositioningStatic passes true for static.
            return ConstApiGNSS.BeginStartPositioning(Sensor, false);
        }

        /// <summary>
        /// スタティック観測開始
        /// </summary>
        public bool StartPositioningStatic()
        {
            // true selects static positioning in the same ConstApiGNSS call used for roving.
            return ConstApiGNSS.BeginStartPositioning(Sensor, true);
        }

        /// <summary>
        /// 観測停止
        /// </summary>
        public bool StopPositioning()
        {
            // Returns the result of the stop call; BeginStopPositioning below passes the stop on
            // without returning a result.
            return ConstApiGNSS.StopPositioning(Sensor);
        }
        /// <summary>
        /// 観測停止
        /// </summary>
        public void BeginStopPositioning()
        {
            // false only stops; BeginStopPositioingAndStartPositioning passes true to restart
            // positioning after the stop.
            ConstApiGNSS.BeginStopPositioning(Sensor, false);
        }
        /// <summary>
        /// 観測停止して観測開始
        /// </summary>
        public void BeginStopPositioingAndStartPositioning()
        {
            // true asks ConstApiGNSS to start positioning again once the stop has been made.
            ConstApiGNSS.BeginStopPositioning(Sensor, true);
        }

        /// <summary>
        /// 衛星マスク設定
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool SetSatelliteMask(GNSSSatelliteMask param)
        {
            // The mask is handed to ConstApiGNSS's Begin variant, and its return value is passed
            // back.
            return ConstApiGNSS.BeginSetSatelliteMask(Sensor, param);
        }

        /// <summary>
        /// サテライト通知開始
        /// </summary>
        public bool StartSatelliteStreaming()
        {
            // Satellite data then arrives through satellite_SatellitesUpdate, which refills
            // SatelliteInfo.
            return ConstApiGNSS.BeginStartSatelliteStreaming(Sensor);
        }
        /// <summary>
        /// サテライト通知停止
        /// </summary>
        public void StopSatelliteStreaming()
        {
            // Returns nothing, so callers cannot see here whether the stop was accepted.
            ConstApiGNSS.BeginStopSatelliteStreaming(Sensor);
        }


        /// <summary>
        /// GNSSリセット
        /// </summary>
        /// <returns></returns>
        public bool BeginRset()
        {
            // Returns ConstApiGNSS's result for the reset request.
            return ConstApiGNSS.BeginReset(Sensor);
        }

        /// <summary>
        /// 傾斜情報送信ON/OFF
        /// </summary>
        /// <returns></returns>
        public bool SetStreamingTiltValues(bool mode)
        {
            // The same ConstApiGNSS call ConnectionChangedModule uses to switch tilt streaming on
            // at connect and off at teardown.
            return ConstApiGNSS.SetStreamingTiltValues(Sensor, mode);
        }

        /// <summary>
        /// キャリブレーションの限界時期の取得
        /// </summary>
        /// <returns></returns>
        public CalibrationAgeInformation GetCalibrationAgeLimit()
        {
            // The result object is created by ConstApiGNSS from the connected Sensor.
            return ConstApiGNSS.GetCalibrationAgeLimit(Sensor);
        }

        /// <summary>
        /// キャリブレーションの限界時期の設定
        /// </summary>
        /// <returns></returns>
        public bool SetCalibrationAgeLimit(int calibrationAgeLimit)
        {
            // The limit value is passed to ConstApiGNSS unchanged.
            return ConstApiGNSS.SetCalibrationAgeLimit(Sensor, calibrationAgeLimit);
        }

        /// <summary>
        /// 水平製所校正開始
        /// </summary>
        /// <returns></returns>
        public bool StartTiltSensorCalibration()
        {
            // Progress of this calibration reaches callers through
            // TiltSensorCalibrationStateChanged, whose step handlers are hooked only when the
            // receiver listed this type at connect.
            return ConstApiGNSS.BeginStartTiltSensorCalibration(Sensor);
        }

        /// <summary>
        /// 水平製所校正実行
        /// </summary>
        /// <returns></returns>
        public bool ConfirmTiltSensorCalibration()
        {
            // Continues the tilt sensor calibration begun by StartTiltSensorCalibration.
            return ConstApiGNSS.ConfirmTiltSensorCalibration(Sensor);
        }

        /// <summary>
        /// 水平製所校正中止
        /// </summary>
        /// <returns></returns>
        public bool CancelTiltSensorCalibration()
        {
            // Cancels the tilt sensor calibration through ConstApiGNSS and returns its result.
            return ConstApiGNSS.CancelTiltSensorCalibration(Sensor);
        }

        /// <summary>
        /// 傾斜補正校正開始
        /// </summary>
        /// <returns></returns>
        public bool StartMechanicalMisalignmentCalibration()
        {
            // Progress is reported through MechanicalMisalignmentCalibrationStateChanged.
            return ConstApiGNSS.BeginStartMechanicalMisalignmentCalibration(Sensor);
        }

        /// <summary>
        /// 傾斜補正校正実行
        /// </summary>
        /// <returns></returns>
        public bool ConfirmMechanicalMisalignmentCalibration()
        {
            // Continues the calibration begun by StartMechanicalMisalignmentCalibration.
            return ConstApiGNSS.ConfirmMechanicalMisalignmentCalibration(Sensor);
        }

        /// <summary>
        /// 傾斜補正校正中止
        /// </summary>
        /// <returns></returns>
        public bool CancelMechanicalMisalignmentCalibration()
        {
            // Cancels that calibration through ConstApiGNSS and returns its result.
            return ConstApiGNSS.CancelMechanicalMisalignmentCalibration(Sensor);
        }


        /// <summary>
        /// 傾斜補正校正リセット開始
        /// </summary>
        /// <returns></returns>
        public bool StartMechanicalMisalignmentCalibrationReset()
        {
            // Progress is reported through MechanicalMisalignmentCalibrationResetStateChanged.
            return ConstApiGNSS.BeginStartMechanicalMisalignmentCalibrationReset(Sensor);
        }

        /// <summary>
        /// 傾斜補正校正リセット実行
        /// </summary>
        /// <returns></returns>
        public bool ConfirmMechanicalMisalignmentCalibrationReset()
        {
            // Continues the reset begun by StartMechanicalMisalignmentCalibrationReset.
            return ConstApiGNSS.ConfirmMechanicalMisalignmentCalibrationReset(Sensor);
        }

        /// <summary>
        /// 傾斜補正校正リセット中止
        /// </summary>
        /// <returns></returns>
        public bool CancelMechanicalMisalignmentCalibrationReset()
        {
            // Cancels the reset through ConstApiGNSS and returns its result.
            return ConstApiGNSS.CancelMechanicalMisalignmentCalibrationReset(Sensor);
        }


        /// <summary>
        /// 角度ドリフト校正開始
        /// </summary>
        /// <returns></returns>
        public bool StartBiasCalibration()
        {
            // Progress is reported through BiasCalibrationStateChanged.
            return ConstApiGNSS.BeginStartBiasCalibration(Sensor);
        }

        /// <summary>
        /// 角度ドリフト校正実行
        /// </summary>
        /// <returns></returns>
        public bool ConfirmBiasCalibration()
        {
            // Continues the bias calibration begun by StartBiasCalibration.
            return ConstApiGNSS.ConfirmBiasCalibration(Sensor);
        }

        /// <summary>
        /// 角度ドリフト校正中止
        /// </summary>
        /// <returns></returns>
        public bool CancelBiasCalibration()
        {
            // Cancels the bias calibration through ConstApiGNSS and returns its result.
            return ConstApiGNSS.CancelBiasCalibration(Sensor);
        }

        #endregion

        #endregion
    }
}
