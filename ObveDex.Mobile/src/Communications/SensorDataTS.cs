/*
 * Wraps one connected total station for the app. It connects through ConstApiTS, subscribes to the
 * instrument's angle, tilt, power, target and tracking events, and turns each callback into
 * UI-thread updates of cached fields followed by app events. Distance shots reach UpdateLastShot
 * either from MeasureCompleted, the callback of an accurate single measurement, or from the
 * tracking stream; there the prism constant, the optional 360° LED correction and averaging are
 * applied. Autofocus reuses that path: it starts a one-shot measurement, blocks on an event that
 * both completion paths set, and drives focus to the distance it gets. The atmospheric ppm comes
 * from a model number parsed from the serial, plus temperature and pressure, and static fields
 * share the singleton, angle tick, autofocus thread and events, and Venus flag process-wide.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using static ObveDex.Mobile.Communications.TSControl;
using System.Threading.Tasks;

namespace ObveDex.Mobile.Communications
{
    public class SensorDataTS : BaseSensorData
    {
        /// <summary>
        /// Backing field for both GetInstance overloads. Nothing in this class sets it back to
        /// null, so once created, the same instance is returned for the rest of the process.
        /// </summary>
        private static SensorDataTS instanceField = null;

        /// <summary>
        /// Model number that CreateInstInfomation parses from the serial, then used by
        /// GetInstrumentName and CalculatePPM. It is static and stays 0 until a connection has read
        /// the serial, so a ppm computed before that takes CalculatePPM's default branch.
        /// </summary>
        private static int m_ConnectionMode = 0;

        // Angle
        private TInstInformation instInformationField;
        /// <summary>
        /// Angles published through LastAngleData. They are normalized and, for a 360° LED prism,
        /// possibly corrected. Only UpdateCurrentAngles writes them.
        /// </summary>
        private TMeasureAngleData lastAngleDataField;
        private App.AngleV0Direction va0DirectionField;
        /// <summary>
        /// Raw angles from the latest idle-angle event. SetHAngle, GetAngleFace and Turn read them,
        /// so all three work relative to the last streamed position rather than a fresh instrument
        /// read.
        /// </summary>
        internal Brimeto.Ssi.SphericalAngles m_AngleLast = null;
        /// <summary>
        /// Tick of the last published angle event or stored shot, shared by DiffMilliseconds and
        /// UpdateLastShot. Zero stands for a timer that has not started.
        /// </summary>
        private static int m_StartTick = 0;
        /// <summary>
        /// Raw, unnormalized angles last accepted by the rounding filter in UpdateCurrentAngles;
        /// UpdateLastShot also overwrites them with shot angles. They start as DataEmpty, which
        /// Round passes through unchanged.
        /// </summary>
        private Angle m_HA = Angle.DataEmpty;
        private Angle m_VA = Angle.DataEmpty;

        // Tilt
        private CorrectionTiltValue correctionTiltField;
        /// <summary>
        /// Last tilt X and Y values. UpdateTilt compares each axis with the new reading to decide
        /// whether anything changed.
        /// </summary>
        private TMeasureTiltData lastTiltDataField;
        /// <summary>
        /// −1 marks an unknown tilt state, so the first evaluated reading always differs from it
        /// and raises an event.
        /// </summary>
        private TiltCorrStatus lastTiltStatField = (TiltCorrStatus)(-1);
        /// <summary>
        /// Counter of consecutive readings for the tilt hysteresis in CheckTiltRange. −1 means no
        /// reading opposite to the current state has been counted yet.
        /// </summary>
        private int m_TiltCounter = -1;

        // AutoFocus
        private static Thread m_ThreadAutoFocus = null;
        /// <summary>
        /// Set by both distance completion paths whenever a shot arrives, and waited on with a 5 s
        /// timeout by the autofocus code. AutoFocusMain or AutoFocusThreadStart create it lazily,
        /// and AutoFocusThreadAbort closes it and sets it to null.
        /// </summary>
        private static AutoResetEvent m_ResetEventGetDist = null;
        /// <summary>
        /// Start signal for the worker loop: FocusAutoAdjustment sets it and AutoFocusThread waits
        /// on it. Only AutoFocusThreadStart creates it, and that must happen before
        /// FocusAutoAdjustment calls Set on it.
        /// </summary>
        private static AutoResetEvent m_ResetEventAutoFocusStart = null;
        /// <summary>
        /// Set at the end of each focus pass by AutoFocusMain or the worker loop and reset at the
        /// start of the next one, so other code in the assembly can wait for a pass to finish.
        /// </summary>
        internal static AutoResetEvent m_ResetEventAutoFocusCompleted = null;
        /// <summary>
        /// Within this class it is only ever written with true: at the top of each worker iteration
        /// and in AutoFocusThreadAbort.
        /// </summary>
        internal static bool m_AutoFocusFinished = true;
        private static bool autoFocusThreadStopField = false;
        /// <summary>
        /// Gate that FocusAutoAdjustment checks before it queues a pass. SetConnection loads it
        /// from the hardware settings, and FocusAutoAdjustmentNoThread turns it off only for the
        /// length of its inline run.
        /// </summary>
        public bool AutoFocusEnable { get; set; } = true;
        /// <summary>
        /// Latest observation container handed over by either completion path, for autofocus to
        /// read after its wait. Autofocus sets it back to null once it has taken a distance from
        /// it.
        /// </summary>
        private Brimeto.Ssi.Interfaces.TotalStation.Observations.IObservationContainer m_AutoFocusMeasure;

        // Measure
        private MsrTarget targetTypeField;
        /// <summary>
        /// With the default of 1, MsrRest starts at 1, so the first shot is both stored and
        /// reported as the average, and the measurement then stops itself.
        /// </summary>
        private int aveCountField = 1;
        /// <summary>
        /// Subtracted from every slope distance in UpdateLastShot and added back inside CalcT360LED
        /// before the distance is split into components.
        /// </summary>
        private Distance prismConstField = (Distance)0D;
        /// <summary>
        /// Data of the latest shot, exposed as CurrentMsrData. UpdateLastShot fills it, and
        /// CalcT360LED can overwrite its HA, VA and SD from both the shot path and the idle-angle
        /// path.
        /// </summary>
        private TMeasureDistData currentMsrDataField;
        /// <summary>
        /// Measuring state that gates the shot path. ON lets UpdateLastShot store shots, OnFocus
        /// marks an autofocus tracking run, and OFF means idle.
        /// </summary>
        private TMeasureDistStatus currentMsrStatusField;

        /// <summary>
        /// Per-run state of the active measurement: mode, target, requested average, shots still
        /// owed (MsrRest), shots taken (MsrCount) and their running sum. MeasureStart and
        /// AutoFocusMeasureStart reset it through Initalize before the instrument starts.
        /// </summary>
        private class CurrentPrm
        {
            /// <summary>
            /// −1 means no mode has been chosen yet; the getter replaces it from the settings on
            /// its first read.
            /// </summary>
            private MsrMode m_MsrMode = (MsrMode)(-1);
            private MsrTarget m_Target;
            private int m_MsrAve;
            private int m_MsrRest;
            private int m_MsrCount;
            private Distance m_MsrSum = (Distance)0D;

            /// <summary>
            /// Starts a new run. For example, ave 3 gives MsrAve = MsrRest = 3, so three shots are
            /// summed before the average is reported. With ave 0, MsrRest is 0 and nothing is
            /// averaged. A negative ave also leaves averaging off, and IsNeedRetry then stays false
            /// because MsrRest is not positive and MsrAve is not 0.
            /// </summary>
            public void Initalize(MsrMode msrMode, MsrTarget target, int ave)
            {
                MsrMode = msrMode;
                Target = target;
                MsrAve = MsrRest = ave;
                MsrCount = 0;
                MsrSum = (Distance)0D;
            }

            public MsrMode MsrMode
            {
                get
                {
                    // The settings are read only while the field still holds −1. After that, the
                    // cached mode is returned until Initalize or the setter replaces it.
                    if (m_MsrMode == (MsrMode)(-1))
                    {
                        // When no mode has been set, the accurate setting chooses accurate measurement
                        // and any other value chooses normal.
                        if (App.TargetSetReg.ReadCurrent().Accuracy == App.MeasureAccuracy.Accurate)
                            m_MsrMode = MsrMode.MSR_ACCURATE;
                        else
                            m_MsrMode = MsrMode.MSR_NORMAL;
                    }
                    return m_MsrMode;
                }
                set
                {
                    m_MsrMode = value;
                }
            }
            public MsrTarget Target
            {
                get { return m_Target; }
                set { m_Target = value; }
            }
            public int MsrAve
            {
                get { return m_MsrAve; }
                set { m_MsrAve = value; }
            }
            public int MsrRest
            {
                get { return m_MsrRest; }
                set { m_MsrRest = value; }
            }
            public int MsrCount
            {
                get { return m_MsrCount; }
                set { m_MsrCount = value; }
            }
            public Distance MsrSum
            {
                get { return m_MsrSum; }
                set { m_MsrSum = value; }
            }
        }
        /// <summary>
        /// One instance is reused for every run, so a new MeasureStart overwrites the counters of
        /// any run still in progress.
        /// </summary>
        private CurrentPrm m_CurrentPrm = new CurrentPrm();

        /// <summary>
        /// Last prism-corrected slope distance of a shot taken with LED correction, kept so
        /// UpdateCurrentAngles can correct streamed angles between shots. While it is DataEmpty,
        /// CalcT360LED returns false and angles pass through uncorrected.
        /// </summary>
        private Distance m_SlopeDistanceBuff = Distance.DataEmpty;

        // Measure2
        private int aveCount2Field = 1;
        /// <summary>
        /// Second measurement set. MeasureStartDist2 uses its target type, and its setters raise
        /// the same MsrConditionChanged event types as the primary set.
        /// </summary>
        private Distance prismConst2Field = (Distance)0D;
        private MsrTarget targetType2Field;

        // Weather Correction
        private Temperature temperatureField = (Temperature)20;
        /// <summary>
        /// Together with the temperature and the correction flag, this feeds AdjustPPM. m_PPM stays
        /// 0 until one of those three setters runs.
        /// </summary>
        private Pressure pressureField = (Pressure)1013;
        /// <summary>
        /// While this is ON, GetPPM computes the atmospheric ppm; OFF makes the ppm 0.
        /// </summary>
        private CorrectionValue correctionMeteorologicalField = CorrectionValue.ON;

        // Target
        private TargetInfoCompare m_TargetPrm = new TargetInfoCompare();

        /// <summary>
        /// The constructor is public, but GetInstance keeps one shared instance in instanceField;
        /// an instance built directly is not that singleton.
        /// </summary>
        public SensorDataTS()
            : base()
        {
        }

        /// <summary>
        /// Lazily created singleton. It is not thread-safe.
        /// </summary>
        public static SensorDataTS GetInstance()
        {
            if (instanceField == null)
            {
                instanceField = new SensorDataTS();
            }
            return instanceField;
        }

        /// <summary>
        /// Returns null when the driver cannot be selected, and in that case the instance is not
        /// created.
        /// </summary>
        public static SensorDataTS GetInstance(SensorManagerTS.DriverType drivertype)
        {
            // Driver selection runs before the instance check, so a successful call can change the
            // driver under an existing instance and then return that instance.
            if (!SensorManagerTS.SetSesor(drivertype))
            {
                return null;
            }
            if (instanceField == null)
            {
                instanceField = new SensorDataTS();
            }
            return instanceField;
        }

        /// <summary>
        /// Detaches every subscriber of this class's public events after the base class clears its
        /// own. The SDK subscriptions made by ConnectionChangedModule are left in place.
        /// </summary>
        public override void ClearEventHandler()
        {
            base.ClearEventHandler();

            AngleChanged = null;
            TiltChanged = null;
            TiltOverRange = null;
            TiltOnRange = null;
            MsrDistChanged = null;
            MsrConditionChanged = null;
            CorrConditionChanged = null;
            PrismLockedStateChanged = null;
            PrismSignalStateChanged = null;
            AutolockStateChanged = null;
            F2BacklightChanged = null;
            ReticleChanged = null;
            LaserPointerChanged = null;
            TracklightChanged = null;
        }

        /// <summary>
        /// GetInstance creates the singleton when none exists, so this call can construct an
        /// instance only to stop its command thread and dispose its sensor.
        /// </summary>
        public static void TPSDKDispose()
        {
            SensorDataTS sensor = SensorDataTS.GetInstance();
            if (sensor != null)
            {
                sensor.TPSDKDisposeMain();
            }
        }

        private void TPSDKDisposeMain()
        {
            CommandThread.Abort();
            if (Sensor != null)
                Sensor.Dispose();
        }

        // --- Connection ---
        // Connect
        public async Task<bool> AutoConnect(TInitializeOrionInfo orionInfo)
        {
            // A missing Sensor skips the disconnect and falls through to return false below.
            if (Sensor != null && Sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                // Disconnect also unsubscribes the streams, switches the tracklight off when the
                // hardware settings ask for it, and stops the command thread, which is started
                // again below.
                Disconnect();
            }

            if (Sensor != null)
            {
                // Kept so that Reconnect and ResumeConnect can repeat the connection with the same
                // parameters.
                _CommInfo = orionInfo;
                // Error code readable after the call: 0 while connecting or on success, 1 when the
                // post-connect setup fails, and otherwise the numeric ConnectError value returned
                // by the API.
                ConnectError = 0;

                // The command thread keeps the sensor it started with, so one left from an
                // earlier connection (a GNSS receiver's) is stopped before this one begins.
                CommandThread.Abort();
                CommandThread.Start();
                // Attached before the awaited connect, so state changes raised while it runs,
                // including Connected, reach connection_StateChanged.
                Sensor.ConnectionStateChanged += connection_StateChanged;

                ConstApiTS.ConnectError ret = await ConstApiTS.AutoConnect(Sensor, orionInfo);
                if (ret == ConstApiTS.ConnectError.NONE)
                {
                    // The link is up at this point. SetConnection's result, which ends with the
                    // autolock result, decides whether the connect succeeds.
                    bool modeChangeRet = SetConnection();

                    if (!modeChangeRet)
                    {
                        // Only the handler is detached and the error recorded; the link itself is
                        // left as it is.
                        Sensor.ConnectionStateChanged -= connection_StateChanged;
                        ConnectError = 1;
                    }
                    return modeChangeRet;
                }
                else
                {
                    Sensor.ConnectionStateChanged -= connection_StateChanged;
                    ConnectError = (int)ret;
                    // On an API failure, the sensor is disconnected through SensorManagerCommon
                    // and the method falls through to return false.
                    SensorManagerCommon.DisconnectSensor();
                }
            }
            return false;
        }

        /// <summary>
        /// Subscribes to streams and reads the instrument, then applies the hardware settings. The
        /// autolock result becomes the connection result.
        /// </summary>
        private bool SetConnection()
        {
            // If the streams cannot be set up, the instrument info and hardware settings are
            // skipped and the connection is reported as failed.
            if (!ConnectionChangedModule(true))
            {
                return false;
            }

            // Runs after the streams are on. It fills instInformationField and sets
            // m_ConnectionMode, which the ppm calculation needs.
            CreateInstInfomation();

            ObveDex.Mobile.App.HardwarePrmIO hardwarePrm = new ObveDex.Mobile.App.HardwarePrmIO();
            // Read loads the stored hardware preferences before the tracklight, autofocus and
            // autolock values are used.
            hardwarePrm.Read();

            // Hardware
            if (hardwarePrm.TrackLight)
            {
                // The tracklight result is ignored, so failing to switch it on does not fail the
                // connection.
                SetTracklightState((int)TrackLightStatus.Stable);
            }

            AutoFocusEnable = hardwarePrm.AutoFocus;

            return SetAutoLockMode(hardwarePrm.AutoLock);
        }

        // Connection Event
        private void connection_StateChanged(object sender, Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs e)
        {
            // −1 is only a placeholder. Each handled state sets its own value before the event is
            // raised, and unhandled states return without raising anything.
            ConnectionEventType eventBit = (ConnectionEventType)(-1);
            switch (e.ConnectionState)
            {
                case Brimeto.Ssi.Connection.ConnectionState.Connected:
                    // The supported target types and the current target are cached in ConstApiTS
                    // before the Connected event is raised, so listeners of that event can already
                    // use them.
                    ConstApiTS.SetSupportedTargetTypesToMemory();
                    ConstApiTS.SetTargetToMemory();
                    eventBit = ConnectionEventType.Connected;
                    // A true value is what ResumeConnect requires before it reconnects; Disconnect
                    // sets it back to false.
                    accessibleField = true;
                    OnConnectionChanged(this, eventBit);
                    break;
                case Brimeto.Ssi.Connection.ConnectionState.Disconnected:
                    eventBit = ConnectionEventType.Disconected;
                    // A plain Disconnected state only undoes the stream subscriptions, and
                    // accessibleField keeps its value here.
                    ConnectionChangedModule(false);
                    OnConnectionChanged(this, eventBit);
                    break;
                // A broken link is shut down on the UI thread and reported as a lost connection.
                case Brimeto.Ssi.Connection.ConnectionState.ConnectedButBroken:
                    if (Activity != null)
                    {
                        // The lambda runs later on the UI thread. eventBit is captured, so the
                        // value assigned inside is the one passed to OnConnectionChanged.
                        Activity.RunOnUiThread(() =>
                        {
                            eventBit = ConnectionEventType.ConnectionLost;
                            SensorManagerCommon.DisconnectSensor();
                            Disconnect();
                            OnConnectionChanged(this, eventBit);
                        });
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With true it subscribes to the angle, tilt, battery, target and tracking events and
        /// turns the angle and tilt streams on. With false it undoes all of that. A failure to
        /// start a stream, or any exception, returns false, possibly leaving some subscriptions
        /// already made.
        /// </summary>
        public bool ConnectionChangedModule(bool mode)
        {
            try
            {
                // Without a usable sensor instance, nothing is subscribed or unsubscribed and the
                // call reports failure.
                if (!ConstApiTS.CheckInstance(Sensor))
                {
                    return false;
                }

                if (mode)
                {
                    if (CommandThread.ConnectionChange == null)
                    {
                        // The handler is assigned only when the slot is empty, so one already
                        // installed on the command thread is kept rather than replaced.
                        CommandThread.ConnectionChange = new EventHandler<Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs>(connection_StateChanged);
                    }
                }
                else
                {
                    if (CommandThread.ConnectionChange != null)
                    {
                        // The null assignment after the removal clears every handler in the slot,
                        // not only this one.
                        CommandThread.ConnectionChange -= connection_StateChanged;
                        CommandThread.ConnectionChange = null;
                    }
                }

                // --- Angle ---
                Brimeto.Ssi.Interfaces.TotalStation.ISsiIdleAngles angles = Sensor.GetInterface<Brimeto.Ssi.Interfaces.TotalStation.ISsiIdleAngles>();
                // Each interface is looked up separately, and one the instrument lacks (null) is
                // skipped without failing the call.
                if (angles != null)
                {
                    if (mode)
                    {
                        // The handler is attached before streaming is turned on, so the first
                        // streamed values are not missed.
                        angles.IdleAnglesChanged += angles_IdleAnglesChanged;

                        if (ConstApiTS.SetStreamingIdleAngles(Sensor, mode) == false)
                            return false;
                    }
                    else
                    {
                        angles.IdleAnglesChanged -= angles_IdleAnglesChanged;
                        // On disable the stream result is ignored, so a failure here does not stop
                        // the rest of the teardown.
                        ConstApiTS.SetStreamingIdleAngles(Sensor, mode);
                    }
                }

                // --- Tilt ---
                Brimeto.Ssi.Interfaces.Tilt.ISsiTilt tilt = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Tilt.ISsiTilt>();
                if (tilt != null)
                {
                    if (mode)
                    {
                        tilt.TiltChanged += tilt_TiltChanged;
                        tilt.TiltStateChanged += tilt_TiltStateChanged;

                        if (ConstApiTS.SetStreamingTiltValues(Sensor, mode) == false)
                            return false;
                    }
                    else
                    {
                        // On disable the order is reversed: streaming stops first and the handlers
                        // are detached after it.
                        ConstApiTS.SetStreamingTiltValues(Sensor, mode);
                        tilt.TiltChanged -= tilt_TiltChanged;
                        tilt.TiltStateChanged -= tilt_TiltStateChanged;

                        // Resetting the state to unknown makes the next connection report tilt
                        // range again.
                        LastTiltStat = (TiltCorrStatus)(-1);
                    }
                }

                // --- Battery ---
                Brimeto.Ssi.Interfaces.Power.ISsiPower power = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Power.ISsiPower>();
                if (power != null)
                {
                    if (mode)
                    {
                        power.CurrentPowerSourceChanged += power_CurrentPowerSourceChanged;
                        // Initial battery read with no event args, so the display is filled
                        // without waiting for the first power-source change.
                        UpdateBattery(true, null);
                    }
                    else
                    {
                        power.CurrentPowerSourceChanged -= power_CurrentPowerSourceChanged;
                    }
                }

                // --- Target ---
                Brimeto.Ssi.Interfaces.TotalStation.Targets.ISsiTargets target
                    = Sensor.GetInterface<Brimeto.Ssi.Interfaces.TotalStation.Targets.ISsiTargets>();
                if (target != null)
                {
                    if (mode)
                    {
                        target.TargetChanged += target_TargetChanged;
                        // Target changes reported by the instrument and those reported through
                        // ConstApiTS both run the same snapshot comparison.
                        ConstApiTS.TargetChanged += target_TargetChanged;
                    }
                    else
                    {
                        target.TargetChanged -= target_TargetChanged;
                        ConstApiTS.TargetChanged -= target_TargetChanged;
                        // Setting the event to null also drops any other subscribers besides this
                        // one.
                        ConstApiTS.TargetChanged = null;
                    }
                }

                // --- Measure ---
                Brimeto.Ssi.Interfaces.TotalStation.Observations.ISsiTracking tracking
                    = Sensor.GetInterface<Brimeto.Ssi.Interfaces.TotalStation.Observations.ISsiTracking>();
                if (tracking != null)
                {
                    if (mode)
                    {
                        // Every tracking batch, whether from a normal, tracking or autofocus run,
                        // arrives through this one handler.
                        tracking.NewTrackingObservations += MeasureCompleted_Tracking;
                    }
                    else
                    {
                        // Tracking is stopped before its handler is detached, so batches still
                        // arriving during the stop are handled.
                        ConstApiTS.BeginStopTracking(Sensor, null);
                        tracking.NewTrackingObservations -= MeasureCompleted_Tracking;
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

            return true;
        }

        // Disconnect
        public bool Disconnect()
        {
            // Without a sensor nothing happens, and the method still returns true, as it does in
            // every case.
            if (Sensor != null)
            {
                ObveDex.Mobile.App.HardwarePrmIO hardwarePrm = new ObveDex.Mobile.App.HardwarePrmIO();
                hardwarePrm.Read();
                // This mirrors SetConnection: the tracklight is switched off only when the
                // preferences would have switched it on at connect.
                if (hardwarePrm.TrackLight == true)
                {
                    SetTracklightState((int)TrackLightStatus.Off);
                }

                // The streams are torn down and accessibleField is cleared before the API
                // disconnect, so ResumeConnect will refuse to reconnect afterwards.
                ConnectionChangedModule(false);
                accessibleField = false;
                ConstApiTS.Disconnect(Sensor);
                // Removing a newly created delegate works because delegate equality compares
                // target and method, so this removes the handler attached in AutoConnect.
                Sensor.ConnectionStateChanged -= new EventHandler<Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs>(connection_StateChanged);
                CommandThread.Abort();
            }

            return true;
        }

        // --- Instrument Informations ---
        public TInstInformation InstInformation
        {
            get { return instInformationField; }
        }

        /// <summary>
        /// Builds the instrument's capabilities from fixed values for this protocol plus queries to
        /// the connected sensor. It must run after a connection, because the queries and the serial
        /// read use Sensor.
        /// </summary>
        public void CreateInstInfomation()
        {

            // Fixed values that do not depend on the instrument. EDM is set provisionally and
            // later replaced by the type CalculatePPM derives.
            instInformationField.JPGrade = JPGradeType.Class2;

            // EDM
            instInformationField.EDM = EDMType.Other;

            instInformationField.TiltSensor = TiltSensorType.Axis2;
            instInformationField.LumiGuide = false;
            instInformationField.Tracklight = ConstApiTS.IsSupportedTrackLight(Sensor);
            instInformationField.ReticleLight = true;
            instInformationField.LaserPointer = true;
            instInformationField.LaserPlummet = false;
            // The Bluetooth flag reflects support for the Speed connection type, and RS232Funnel
            // reflects support for RS232Download.
            instInformationField.Bluetooth = ConstApiTS.IsSupportedConnectionType(Sensor, Brimeto.Ssi.Connection.ConnectionType.Speed);
            instInformationField.WiFi = ConstApiTS.IsSupportedWiFi(Sensor);
            instInformationField.Radio = ConstApiTS.IsSupportedRadio(Sensor);
            instInformationField.AutoFocus = ConstApiTS.IsSupportedServoFocus(Sensor);
            instInformationField.MotorDrive = ConstApiTS.IsSupportedServoMotor(Sensor);
            instInformationField.Tracking = ConstApiTS.IsSupportedTracking(Sensor);
            instInformationField.RS232Funnel = ConstApiTS.IsSupportedConnectionType(Sensor, Brimeto.Ssi.Connection.ConnectionType.RS232Download);
            instInformationField.SupportsCustomPPM = ConstApiTS.IsSupportedPpmCorrectionParameter(Sensor);
            instInformationField.Face2Display = ConstApiTS.IsSupportedFace2(Sensor);

            // Prism is always selectable; NonPrism is OR-ed in only when the instrument supports
            // direct reflex.
            instInformationField.SelectableEDMTarget = SelectableEDMTargetBit.Prism;
            if (ConstApiTS.IsSupportedDirectReflex(Sensor))
            {
                instInformationField.SelectableEDMTarget |= SelectableEDMTargetBit.NonPrism;
            }

            // The FOCUS30 serial may carry a 3-character prefix. That prefix is stripped from the
            // displayed serial, but the model number is still parsed from the full string.
            if (SensorManagerTS.Drivertype == SensorManagerTS.DriverType.FOCUS30) // FOCUS30 should use the 10 digit ID
            {
                string serialNumber = ConstApiTS.GetSerialNumber(Sensor);

                // Only a 13-character serial is trimmed: Substring(3) keeps its last 10
                // characters. Serials of any other length are shown as read.
                if (serialNumber.Length == 13)
                {
                    instInformationField.Serial = serialNumber.Substring(3);
                }
                else
                {
                    instInformationField.Serial = serialNumber;
                }
                m_ConnectionMode = GetInstrumentType(serialNumber);
            }
            else
            {
                instInformationField.Serial = ConstApiTS.GetSerialNumber(Sensor);
                // For other drivers, the displayed serial and the source of the model number are
                // the same string.
                m_ConnectionMode = GetInstrumentType(instInformationField.Serial);
            }

            // The name comes from the model number, so two serials with the same first three
            // digits get the same name.
            instInformationField.Name = GetInstrumentName(m_ConnectionMode);
            // GetInstrumentName returns an empty string for model numbers it does not list, so the
            // name reported by the instrument is used instead.
            if (string.IsNullOrEmpty(instInformationField.Name))
            {
                instInformationField.Name = ConstApiTS.GetInstrumentName(Sensor);
            }

            double dummyDouble;
            TSControl.EDMType edmType;
            // This call is made only to get the EDM type; the computed ppm is thrown away. As a
            // side effect it sets isEDMVenus for the connected model.
            CalculatePPM(m_ConnectionMode, (Temperature)20, (Pressure)1024, out dummyDouble, out edmType);

            // The EDM type comes from the model table, and the same call also sets the static
            // isEDMVenus flag.
            instInformationField.EDM = edmType;

            // Protocol, ID and driver describe how this connection was made; Driver copies the
            // driver chosen in SensorManagerTS.
            instInformationField.Protocol = TSProtocolType.Brimeto;
            instInformationField.ID = TSControl.TotalStationID.TR_ETC;
            instInformationField.Driver = SensorManagerTS.Drivertype;
        }

        // --- Angle ---
        public TMeasureAngleData LastAngleData
        {
            get { return lastAngleDataField; }
        }

        public App.AngleV0Direction VA0Direction
        {
            get { return va0DirectionField; }
            set
            {
                // Only stores the direction and raises VAngle0DirectionChanged on an actual
                // change; nothing is sent to the instrument.
                if (va0DirectionField != value)
                {
                    va0DirectionField = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.VAngle0DirectionChanged);
                }
            }
        }
        /// <summary>
        /// Sets the displayed horizontal angle by rotating the instrument's HA offset by the
        /// difference between the wanted and current angles. For example, with current 10° and
        /// wanted 0°, the offset rotates by −10°, normalized.
        /// </summary>
        public bool SetHAngle(Angle ha)
        {
            Angle hAngle, vAngle;
            if (ConstApiTS.GetLastAngles(m_AngleLast, out hAngle, out vAngle))
            {
                // The difference is normalized before use, so only its position within a full turn
                // matters, and it is applied as a relative rotation of the offset rather than as
                // an absolute angle.
                double rotateAngle = (double)Angle.Normalization(ha - hAngle);
                return RotateHAngle((Angle)rotateAngle);
            }
            // Without a last streamed angle, nothing is rotated and false is returned.
            return false;
        }
        public bool RotateHAngle(Angle rotateAngle)
        {
            Angle angle;
            // Reads the current offset, adds the rotation and normalizes the sum; SetHAngleOffset
            // then folds it into its sending range.
            if (ConstApiTS.GetCurrentHAAdjust(Sensor, out angle))
            {
                angle = Angle.Normalization(angle + rotateAngle);
                return SetHAngleOffset(angle);
            }
            return false;
        }
        /// <summary>
        /// Folds the offset into [−π, π) before sending it. For example, 270° is sent as −90°.
        /// </summary>
        public bool SetHAngleOffset(Angle adjustment)
        {
            if (adjustment >= (Angle)Math.PI)
            {
                // Only one turn is subtracted, so the input must already be normalized, as
                // RotateHAngle does. For example, 3.5 rad is sent as about −2.78 rad.
                adjustment -= (Angle)(Math.PI * 2D);
            }
            // The change event is raised only when the instrument accepts the offset.
            if (ConstApiTS.SetCurrentHAAdjust(Sensor, adjustment))
            {
                OnMsrConditionChanged(this, MsrConditionEventType.HAngleOffsetChanged);
                return true;
            }
            return false;
        }
        public Angle GetHAngleOffset()
        {
            Angle hAngle = Angle.DataEmpty;
            // The read result is ignored, so the value returned is whatever GetCurrentHAAdjust
            // leaves in the out parameter.
            ConstApiTS.GetCurrentHAAdjust(Sensor, out hAngle);
            return hAngle;
        }

        public AngleFace GetAngleFace()
        {
            Angle hAngle, vAngle;
            // The read result is ignored, so an angle left empty falls through to the face 2
            // branch.
            ConstApiTS.GetLastAngles(m_AngleLast, out hAngle, out vAngle);
            // Face 1 means a zenith angle in [0, π). Anything else, including an empty angle, is
            // reported as face 2.
            if (vAngle >= 0D && vAngle < Math.PI)
            {
                return AngleFace.ANGLE_FACE1;
            }
            return AngleFace.ANGLE_FACE2;
        }

        public event EventHandler AngleChanged;
        /// <summary>
        /// Raised only from UpdateCurrentAngles, after both normalized angles have been stored.
        /// </summary>
        private void OnAngleChanged()
        {
            if (AngleChanged != null)
            {
                this.AngleChanged(this, EventArgs.Empty);
            }
        }

        public event MsrConditionEventHandler MsrConditionChanged;
        private void OnMsrConditionChanged(object sender, MsrConditionEventType eventBit)
        {
            if (this.MsrConditionChanged != null)
            {
                MsrConditionEventArgs e = new MsrConditionEventArgs(eventBit);
                MsrConditionChanged(this, e);
            }
        }

        private void angles_IdleAnglesChanged(object sender, Brimeto.Ssi.Interfaces.TotalStation.IdleAnglesEventArgs idleAnglesEventArgs)
        {
            // Without an Activity the reading is dropped, and m_AngleLast keeps its previous
            // value.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    // Written inside the UI lambda, so the raw angles and the filter fields are
                    // updated together on one thread.
                    m_AngleLast = idleAnglesEventArgs.Angles;
                    UpdateCurrentAngles(false);
                });
            }
        }

        /// <summary>
        /// Two filters decide whether an event is raised: first the raw angles are compared after
        /// DMS rounding, then the normalized angles are compared with the published ones.
        /// initialize forces the event past the second filter; within this class it is always
        /// false.
        /// </summary>
        private void UpdateCurrentAngles(bool initialize)
        {
            Angle hAngle, vAngle;
            if (!ConstApiTS.GetLastAngles(m_AngleLast, out hAngle, out vAngle))
            {
                // When no angles can be read, no field changes and no event is raised.
                return;
            }

            // Angles that agree within 0.5 of the last DMS rounding unit count as unchanged. This
            // filters out noise from the streamed angles before any event is raised.
            if (Compare(hAngle, m_HA, 0.5D) == 0 && Compare(vAngle, m_VA, 0.5D) == 0)
            {
                return;
            }

            // The raw values are cached before normalization, so the next call's rounding filter
            // compares raw against raw.
            m_VA = vAngle;
            m_HA = hAngle;
            Angle normalizedHa = Angle.Normalization(hAngle);
            Angle normalizedVa = Angle.Normalization(vAngle);

            // This second check catches raw changes that normalize to the same published angle,
            // such as a difference of a full turn.
            if ((normalizedHa != lastAngleDataField.HA || normalizedVa != lastAngleDataField.VA) || initialize)
            {
                lastAngleDataField.HA = normalizedHa;
                lastAngleDataField.VA = normalizedVa;

                // Both statuses are reported OK for every published reading; nothing here sets any
                // other status.
                lastAngleDataField.HAStatus = lastAngleDataField.VAStatus = AngleStatus.ANGLE_OK;
                // For a 360° LED prism with correction on, the displayed angles are corrected
                // using the last measured slope distance.
                if (PrismTargetID != 0 && PrismType == TPrismType.IM_LIGHTHOUSE
                    && correctionT360LEDField)
                {
                    // CalcT360LED writes HA, VA and SD into currentMsrDataField, so CurrentMsrData
                    // also changes on this idle-angle path, while only the angles are copied to
                    // the published data. If the correction fails, the normalized angles stay.
                    if (CalcT360LED(normalizedHa, normalizedVa, m_SlopeDistanceBuff, PrismConst, ref currentMsrDataField) == true)
                    {
                        lastAngleDataField.HA = currentMsrDataField.HA;
                        lastAngleDataField.VA = currentMsrDataField.VA;
                    }
                }

                OnAngleChanged();

                // The return value is ignored; the call only restarts the shared tick.
                DiffMilliseconds(30);
            }
        }

        /// <summary>
        /// Reports whether at least mSeconds have passed since the last true result, and resets the
        /// start tick whenever it returns true. A start tick of 0 counts as not yet started.
        /// Environment.TickCount can wrap, and the int subtraction still gives the correct elapsed
        /// time across that wrap.
        /// </summary>
        private static bool DiffMilliseconds(int mSeconds)
        {
            // Example: with a start tick of 1000 and mSeconds 30, a call at tick 1025 gives false
            // (diff 25), and a call at tick 1040 gives true and makes 1040 the new start. If the
            // tick happens to be 0 when stored, the next call treats the timer as not started.
            if (m_StartTick == 0)
            {
                m_StartTick = Environment.TickCount;
                return true;
            }

            int currentTick = Environment.TickCount;
            // For instance, a start of int.MaxValue − 4 and a current tick that has wrapped to
            // int.MinValue + 5 give a diff of 10 under the default unchecked arithmetic.
            int diff = currentTick - m_StartTick;
            if (mSeconds <= diff)
            {
                m_StartTick = currentTick;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty angles are passed through unrounded, so two empty angles compare equal in Compare.
        /// </summary>
        private static Angle Round(Angle input, Common.AngleUnit unit, double keta)
        {
            if (input != Angle.DataEmpty)
            {
                return input.Round(unit, keta);
            }
            else
            {
                return Angle.DataEmpty;
            }
        }

        /// <summary>
        /// Rounds both angles in DMS, passing keta to Angle.Round, then returns 0, 1 or −1 in the
        /// manner of a comparer.
        /// </summary>
        private static int Compare(Angle a, Angle b, double keta)
        {
            a = Round(a, Common.AngleUnit.DMS, keta);
            b = Round(b, Common.AngleUnit.DMS, keta);

            if (a == b)
            {
                return 0;
            }
            else if (a > b)
            {
                return 1;
            }
            return -1;
        }

        // --- Tilt ---

        public CorrectionTiltValue CorrectionTilt
        {
            get { return correctionTiltField; }
            set
            {
                // Any value other than OFF is treated as ON, so an out-of-range enum value turns
                // the correction on.
                CorrectionTiltValue newValue = CorrectionTiltValue.ON;
                if (value == CorrectionTiltValue.OFF)
                {
                    newValue = CorrectionTiltValue.OFF;
                }

                // The cached value and the event change only when the instrument accepts the new
                // compensator state; a rejected call leaves both untouched.
                if (ConstApiTS.SetCompensatorState(Sensor, newValue != CorrectionTiltValue.OFF))
                {
                    if (correctionTiltField != newValue)
                    {
                        correctionTiltField = newValue;
                        OnCorrConditionChanged(this, CorrConditionEventType.CorrectionTiltChanged);
                    }
                }
            }
        }

        public TMeasureTiltData LastTiltData
        {
            get { return lastTiltDataField; }
        }

        public TiltCorrStatus LastTiltStat
        {
            get
            {
                return lastTiltStatField;
            }
            // Only this class changes the state, through the hysteresis, a forced over-range, or
            // the reset to unknown on disconnect.
            private set
            {
                lastTiltStatField = value;
            }
        }

        public event EventHandler TiltChanged;
        private void OnTiltChanged()
        {
            if (TiltChanged != null)
            {
                this.TiltChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler TiltOverRange;
        private void OnTiltOverRange()
        {
            // Range events are suppressed while tilt correction is OFF. This relies on OFF being
            // the zero value of the enum.
            if (correctionTiltField != 0)
            {
                if (TiltOverRange != null)
                {
                    this.TiltOverRange(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler TiltOnRange;
        private void OnTiltOnRange()
        {
            if (correctionTiltField != 0)
            {
                if (TiltOnRange != null)
                {
                    this.TiltOnRange(this, EventArgs.Empty);
                }
            }
        }

        public event CorrConditionEventHandler CorrConditionChanged;
        private void OnCorrConditionChanged(object sender, CorrConditionEventType eventBit)
        {
            if (this.CorrConditionChanged != null)
            {
                CorrConditionEventArgs e = new CorrConditionEventArgs(eventBit);
                CorrConditionChanged(this, e);
            }
        }

        private void tilt_TiltChanged(object sender, Brimeto.Ssi.Interfaces.Tilt.TiltChangedEventArgs e)
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    // UpdateTilt runs on the UI thread, so the tilt fields and the hysteresis
                    // counter are changed only there.
                    UpdateTilt(e.Tilt, false);
                });
            }
        }

        private void UpdateTilt(Brimeto.Ssi.Interfaces.Tilt.LevelTilt tilt, bool initialize)
        {
            Angle x = Angle.DataEmpty;
            Angle y = Angle.DataEmpty;
            ConstApiTS.GetCurrentTiltData(tilt, ref x, ref y);
            bool bEvent = false;
            // Each axis is compared on its own, and one changed axis is enough to raise
            // TiltChanged.
            if (LastTiltData.X != x)
            {
                lastTiltDataField.X = x;
                bEvent = true;
            }
            if (LastTiltData.Y != y)
            {
                lastTiltDataField.Y = y;
                bEvent = true;
            }
            // The range check runs only after a changed reading, so repeated identical readings
            // neither raise TiltChanged nor advance the hysteresis counter.
            if (bEvent | initialize)
            {
                OnTiltChanged();
                CheckTiltRangeModule(tilt);
            }
        }

        private void tilt_TiltStateChanged(object sender, Brimeto.Ssi.Interfaces.Tilt.TiltStateChangedEventArgs e)
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    UpdateTiltStatus(sender, e);
                });
            }
        }

        private void UpdateTiltStatus(object sender, Brimeto.Ssi.Interfaces.Tilt.TiltStateChangedEventArgs e)
        {
            // Only non-OK states act here; an OK state from the instrument is ignored.
            Brimeto.Ssi.Interfaces.Tilt.TiltState currentState = e.TiltState;

            // A non-OK state from the instrument forces over-range right away, without the
            // five-reading hysteresis. Returning to OK happens only through the tilt-value path.
            if (currentState != Brimeto.Ssi.Interfaces.Tilt.TiltState.Ok)
            {
                // The hysteresis counter is not reset here, and the event is raised on every
                // non-OK state, even when the state is already over-range.
                LastTiltStat = TiltCorrStatus.TILT_OVERRANGE;
                OnTiltOverRange();
            }
        }

        private void CheckTiltRangeModule(Brimeto.Ssi.Interfaces.Tilt.LevelTilt tilt)
        {
            // The cast relies on TILT_OK being 0 and TILT_OVERRANGE being 1.
            TiltCorrStatus currentStatus = (TiltCorrStatus)(CheckTiltRange(tilt) ? 0 : 1);
            // Example from the unknown state −1: the first in-range reading counts 0 and
            // CheckTiltRange returns false, so the status becomes over-range and TiltOverRange is
            // raised at once. On the sixth consecutive in-range reading, counting that first one,
            // the status becomes OK and TiltOnRange is raised.
            if (LastTiltStat != currentStatus)
            {
                LastTiltStat = currentStatus;
                switch (currentStatus)
                {
                    case TiltCorrStatus.TILT_OK:
                        OnTiltOnRange();
                        break;
                    case TiltCorrStatus.TILT_OVERRANGE:
                    default:
                        OnTiltOverRange();
                        break;
                }
            }
        }

        /// <summary>
        /// While the state is OK, this counts out-of-range readings; in any other state it counts
        /// in-range readings.
        /// </summary>
        private bool CheckTiltRange(Brimeto.Ssi.Interfaces.Tilt.LevelTilt tilt)
        {
            // While the state is OK, mode false means out-of-range readings are counted. In every
            // other state, including unknown −1, in-range readings are counted.
            if (LastTiltStat == TiltCorrStatus.TILT_OK)
            {
                return CheckTiltRange(tilt, false);
            }
            return CheckTiltRange(tilt, true);
        }

        /// <summary>
        /// Hysteresis for changing the tilt state. A reading opposite to the current state has to
        /// be seen five times in a row before the state flips; any other reading resets the
        /// counter. Starting from −1, the count goes 0, 1, 2, 3, 4, 5, and the flip happens when it
        /// reaches 5, so the flip comes on the sixth consecutive reading.
        /// </summary>
        private bool CheckTiltRange(Brimeto.Ssi.Interfaces.Tilt.LevelTilt tilt, bool mode)
        {
            // A reading that matches mode is one opposite to the current state; any other reading
            // puts the counter back to −1.
            if (CheckCurrentTiltRange(tilt) == mode)
            {
                m_TiltCounter++;
                if (m_TiltCounter >= 5)
                {
                    m_TiltCounter = -1;
                    return mode;
                }
                else
                {
                    return !mode;
                }
            }
            m_TiltCounter = -1;
            return !mode;
        }

        private static bool CheckCurrentTiltRange(Brimeto.Ssi.Interfaces.Tilt.LevelTilt tilt)
        {
            Angle x = Angle.DataEmpty;
            Angle y = Angle.DataEmpty;
            // Tilt data that cannot be read counts as out of range.
            if (ConstApiTS.GetCurrentTiltData(tilt, ref x, ref y))
            {
                // Example: x = 0.001 rad and y = −0.0015 rad give absolute values within the
                // 0.001745 rad limit, so the reading is in range; y = −0.002 rad would not be.
                x = (Angle)Math.Abs((double)x);
                y = (Angle)Math.Abs((double)y);
                // The limit is 6 arc minutes in radians, about 0.001745. Both axes must be inside
                // it.
                Angle thresholdLimit = (Angle)(Math.PI / 180 * 6 / 60);
                if ((0 <= x && x <= thresholdLimit) && (0 <= y && y <= thresholdLimit))
                {
                    return true;
                }
            }
            return false;
        }

        // --- Measure ---

        public int AverageCount
        {
            // Read when a run starts, so a change applies to the next MeasureStart and not to a
            // run in progress. A value of 0 selects continuous measuring.
            get { return aveCountField; }
            set
            {
                if (aveCountField != value)
                {
                    aveCountField = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.AverageCountChanged);
                }
            }
        }

        public MsrTarget TargetType
        {
            get { return targetTypeField; }
            set
            {
                // The instrument target is switched before the event is raised, and the result of
                // SetTargetType is ignored. Direct reflex maps to DirectReflex, and every other
                // value maps to Prism.
                if (targetTypeField != value)
                {
                    targetTypeField = value;
                    if (targetTypeField == MsrTarget.TARGET_DR)
                    {
                        ConstApiTS.SetTargetType(Sensor, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.DirectReflex);
                    }
                    else
                    {
                        ConstApiTS.SetTargetType(Sensor, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.Prism);
                    }
                    OnMsrConditionChanged(this, MsrConditionEventType.TargetTypeChanged);
                }
            }
        }

        public Distance PrismConst
        {
            get { return prismConstField; }
            set
            {
                // A change applies only to later shots; distances already stored keep the constant
                // they were corrected with.
                if (prismConstField != value)
                {
                    prismConstField = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.PrismConstChanged);
                }
            }
        }

        /// <summary>
        /// Built by SetStandardDeviation; null means no precision parameter is set.
        /// </summary>
        Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDistancePrecision m_DistancePrecisionParameter;
        public bool SetStandardDeviation(double deviation)
        {
            // A deviation of 0 clears the precision parameter.
            if (deviation == 0)
            {
                // After the parameter is cleared, the method reports success without contacting
                // the instrument.
                m_DistancePrecisionParameter = null;
            }
            else
            {
                return SetStandardDeviation(Sensor, deviation, ref m_DistancePrecisionParameter);
            }
            return true;
        }

        private static bool SetStandardDeviation(Brimeto.Ssi.ISensor sensor, double deviation, ref Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDistancePrecision prm)
        {
            // Every path returns true, so an unusable sensor or an instrument without
            // distance-precision support leaves prm unchanged and still reports success.
            if (ConstApiTS.CheckInstance(sensor))
            {
                Brimeto.Ssi.Interfaces.TotalStation.Observations.ISsiMeasurement measurement
                    = sensor.GetInterface<Brimeto.Ssi.Interfaces.TotalStation.Observations.ISsiMeasurement>();
                if (measurement != null)
                {
                    if (measurement.IsSupported(Brimeto.Ssi.Interfaces.TotalStation.Observations.MeasurementType.Distance, Brimeto.Ssi.Interfaces.TotalStation.Observations.MeasurementParameterType.DistancePrecision))
                    {
                        Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDistancePrecision distancePrecision
                            = (Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDistancePrecision)measurement.CreateMeasurementParameter(Brimeto.Ssi.Interfaces.TotalStation.Observations.MeasurementParameterType.DistancePrecision);
                        // The deviation is set on a new parameter object, which replaces prm only
                        // once it is configured.
                        distancePrecision.StandardDeviation = deviation;
                        prm = distancePrecision;
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Together with a non-zero target ID and the LED prism type, this flag turns on the 360°
        /// LED correction in UpdateLastShot and UpdateCurrentAngles.
        /// </summary>
        bool correctionT360LEDField;
        TPrismType prismTypeField;
        /// <summary>
        /// Zero means no target ID; the LED correction needs a non-zero value.
        /// </summary>
        int prismTargetIdField;
        /// <summary>
        /// Changing the prism type or ID pushes the target ID and autolock to the instrument. When
        /// neither changed, the call succeeds without contacting the instrument, but the LED
        /// correction flag is still updated.
        /// </summary>
        public bool SetPrismTypeAndID(TPrismType prismType, int prismID, bool correctionT360LED)
        {
            bool changed = false;
            if (PrismType != prismType)
            {
                PrismType = prismType;
                // The cast between the two prism enums relies on their numeric values matching,
                // and the result of SetTargetType is ignored.
                ConstApiTS.SetTargetType(Sensor, (ConstApiTS.PRISM_MODE)prismType);
                changed = true;
            }
            if (PrismTargetID != prismID)
            {
                PrismTargetID = prismID;
                changed = true;
            }
            // The LED flag is stored whether or not the type or ID changed.
            correctionT360LEDField = correctionT360LED;
            // Short-circuit: when nothing changed, the instrument call is skipped and true is
            // returned.
            return !changed || ConstApiTS.SetTaregeIDandAutoLock(Sensor, prismID, (ConstApiTS.PRISM_MODE)prismType);
        }

        public TPrismType PrismType
        {
            get { return prismTypeField; }
            private set
            {
                prismTypeField = value;
            }
        }

        public int PrismTargetID
        {
            get { return prismTargetIdField; }
            private set
            {
                prismTargetIdField = value;
            }
        }

        public TSControl.TMeasureDistData CurrentMsrData
        {
            get { return currentMsrDataField; }
        }

        public TSControl.TMeasureDistStatus CurrentMsrStatus
        {
            get { return currentMsrStatusField; }
        }

        public bool SetWeakSignalModeEnabled(bool enabled)
        {
            return ConstApiTS.SetWeakSignalModeEnabled(Sensor, enabled);
        }

        public bool GetWeakSignalModeEnabled(out bool enabled)
        {
            // enabled stays false unless the API sets it through the reference.
            enabled = false;
            return ConstApiTS.GetWeakSignalModeEnabled(Sensor, ref enabled);
        }

        private bool MeasureStopDist()
        {
            // Used by UpdateLastShot after an average completes and by AutoFocusThreadAbort; both
            // wait for tracking to stop.
            return MeasureStopDist(true);
        }

        private async Task<bool> MeasureStopSyncDist()
        {
            return await MeasureStopSyncDist(true);
        }

        /// <summary>
        /// Accurate mode cancels the single measurement; the other modes stop tracking. An ON state
        /// raises StopMsr. Both ON and OnFocus raise a laser-pointer change, because the laser
        /// state reported for Venus EDMs depends on them.
        /// </summary>
        public bool MeasureStopDist(bool waitOne)
        {
            // The mode comes from the current run; before any run, the getter reads it from the
            // settings.
            if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
            {
                StopTracking(Sensor, waitOne);
            }
            else
            {
                BeginCancelMeasure(Sensor);
            }
            bool stopMeasureRet = false;
            bool laserPointerRet = false;
            // ON and OnFocus are exclusive, so at most one of these branches runs. The method
            // returns true whether or not anything was stopped.
            if (CurrentMsrStatus.Measuring == MeasuringType.ON)
            {
                currentMsrStatusField.Measuring = MeasuringType.OFF;
                stopMeasureRet = true;
            }
            if (CurrentMsrStatus.Measuring == MeasuringType.OnFocus)
            {
                currentMsrStatusField.Measuring = MeasuringType.OFF;
                laserPointerRet = true;
            }
            if (stopMeasureRet)
            {
                OnMsrDistChanged(this, MsrDistEventType.StopMsr);
            }

            if (stopMeasureRet | laserPointerRet)
            {
                OnLaserPointerChanged();
            }
            return true;
        }

        public async Task<bool> MeasureStopSyncDist(bool waitOne)
        {
            // Behaves like MeasureStopDist except that stopping tracking is awaited; cancelling an
            // accurate measurement is still only started.
            if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
            {
                await StopSyncTracking(Sensor, waitOne);
            }
            else
            {
                BeginCancelMeasure(Sensor);
            }
            bool stopMeasureRet = false;
            bool laserPointerRet = false;
            if (CurrentMsrStatus.Measuring == MeasuringType.ON)
            {
                currentMsrStatusField.Measuring = MeasuringType.OFF;
                stopMeasureRet = true;
            }
            if (CurrentMsrStatus.Measuring == MeasuringType.OnFocus)
            {
                currentMsrStatusField.Measuring = MeasuringType.OFF;
                laserPointerRet = true;
            }
            if (stopMeasureRet)
            {
                OnMsrDistChanged(this, MsrDistEventType.StopMsr);
            }

            if (stopMeasureRet | laserPointerRet)
            {
                OnLaserPointerChanged();
            }
            return true;
        }

        public bool MeasureStartDist(MsrMode msrMode)
        {
            // The overloads fill a missing target or average from TargetType and AverageCount, and
            // all four go through MeasureStart.
            return MeasureStart(msrMode, TargetType, AverageCount);
        }
        public bool MeasureStartDist(MsrMode msrMode, MsrTarget target)
        {
            return MeasureStart(msrMode, target, AverageCount);
        }
        public bool MeasureStartDist(MsrMode msrMode, int ave)
        {
            return MeasureStart(msrMode, TargetType, ave);
        }
        public bool MeasureStartDist(MsrMode msrMode, MsrTarget target, int ave)
        {
            return MeasureStart(msrMode, target, ave);
        }
        /// <summary>
        /// Direct reflex needs servo and tracklight off. Every other target uses the stored prism
        /// type. The pending shot counters are reset before the instrument starts measuring.
        /// </summary>
        private bool MeasureStart(MsrMode msrMode, MsrTarget target, int ave)
        {
            try
            {
                // The results of the instrument calls here are ignored; only the start of the
                // measurement decides the return value.
                if (target == MsrTarget.TARGET_DR)
                {
                    ConstApiTS.SetServoMode(Sensor, false);
                    SetTracklightState((int)TrackLightStatus.Off);
                    ConstApiTS.SetTargetType(Sensor, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.DirectReflex);
                }
                else
                {
                    // The prism mode comes from prismTypeField as set by SetPrismTypeAndID, cast
                    // through int because the two enums are distinct types.
                    ConstApiTS.PRISM_MODE prismMode = (ConstApiTS.PRISM_MODE)(int)prismTypeField;
                    ConstApiTS.SetTargetType(Sensor, prismMode);
                }
                // The counters are reset before the instrument is told to start, so the first shot
                // already finds the new run.
                m_CurrentPrm.Initalize(msrMode, target, ave);
                switch (msrMode)
                {
                    case MsrMode.MSR_ACCURATE:
                        if (currentMsrStatusField.Measuring == MeasuringType.OnFocus)
                        {
                            // A running focus tracking is stopped first so that the new
                            // measurement does not share the tracking stream with it.
                            StopTracking(Sensor, true);
                        }
                        // The status is set to ON before the start, because UpdateLastShot and
                        // IsNeedRetry act only while it is ON; it goes back to OFF if the start
                        // fails.
                        currentMsrStatusField.Measuring = MeasuringType.ON;
                        if (!BeginMeasure(Sensor))
                        {
                            currentMsrStatusField.Measuring = MeasuringType.OFF;
                            return false;
                        }
                        OnMsrDistChanged(this, MsrDistEventType.StartAccMsr);
                        break;
                    case MsrMode.MSR_NORMAL:
                        if (currentMsrStatusField.Measuring == MeasuringType.OnFocus)
                        {
                            StopTracking(Sensor, true);
                        }
                        currentMsrStatusField.Measuring = MeasuringType.ON;
                        if (!StartTracking(Sensor))
                        {
                            currentMsrStatusField.Measuring = MeasuringType.OFF;
                            return false;
                        }
                        OnMsrDistChanged(this, MsrDistEventType.StartNormalMsr);
                        break;
                    case MsrMode.MSR_TRACKING:
                        // Unlike the accurate and normal modes, a running focus tracking is not
                        // stopped first; starting tracking is simply requested again.
                        currentMsrStatusField.Measuring = MeasuringType.ON;
                        if (!StartTracking(Sensor))
                        {
                            currentMsrStatusField.Measuring = MeasuringType.OFF;
                            return false;
                        }
                        OnMsrDistChanged(this, MsrDistEventType.StartTrackingMsr);
                        break;
                    case MsrMode.MSR_AUTOFOCUS:
                        // The status becomes OnFocus only after a successful start. On failure it
                        // is set to OFF, whatever it was before.
                        if (!StartTracking(Sensor))
                        {
                            currentMsrStatusField.Measuring = MeasuringType.OFF;
                            return false;
                        }
                        // Autofocus tracking is marked OnFocus instead of ON, so UpdateLastShot
                        // ignores its shots.
                        currentMsrStatusField.Measuring = MeasuringType.OnFocus;
                        break;
                    default:
                        // An unknown mode starts nothing, but the method still returns true and
                        // raises the laser pointer event.
                        break;
                }

                // Raised for every started mode, because GetLaserPointerState depends on the
                // measuring state and the target.
                OnLaserPointerChanged();
                return true;
            }
            catch
            {
                // Any exception, including one from the target calls before the start, makes the
                // call return false.
                return false;
            }
        }

        public event MsrDistEventHandler MsrDistChanged;
        private void OnMsrDistChanged(object sender, MsrDistEventType eventBit)
        {
            if (this.MsrDistChanged != null)
            {
                MsrDistEventArgs e = new MsrDistEventArgs(eventBit);
                MsrDistChanged(this, e);
            }
        }

        /// <summary>
        /// An exception is shown to the user as an unexpected error and reported as false.
        /// </summary>
        private bool StartTracking(Brimeto.Ssi.ISensor sensor)
        {
            try
            {
                return ConstApiTS.BeginStartTracking(sensor, null);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
                return false;
            }
        }

        private void StopTracking(Brimeto.Ssi.ISensor sensor, bool waitOne)
        {
            try
            {
                // Exceptions are swallowed, so callers cannot tell whether tracking stopped;
                // waitOne is passed on to the API.
                ConstApiTS.BeginStopTracking(sensor, null, waitOne);
            }
            catch (Exception)
            {
            }
        }

        private async Task<bool> StopSyncTracking(Brimeto.Ssi.ISensor sensor, bool waitOne)
        {
            try
            {
                // The awaited API result is returned, and an exception gives false.
                return await ConstApiTS.StopTracking(sensor, null, waitOne);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Stores the raw observation and releases the autofocus waiter before posting to the UI
        /// thread, so AutoFocusMain, blocked off the UI thread, can read the distance without
        /// waiting on the UI.
        /// </summary>
        private void MeasureCompleted_Tracking(object sender, Brimeto.Ssi.Interfaces.TotalStation.Observations.TrackingObservationsEventArgs e)
        {
            try
            {
                // An invalid batch still carries a measurement in the exception, and that
                // measurement is stored so autofocus still gets a distance.
                m_AutoFocusMeasure = e.GetMeasurement();
            }
            catch (Brimeto.Ssi.Interfaces.TotalStation.Observations.InvalidTrackingObservationsException ex)
            {
                m_AutoFocusMeasure = ex.Measurement;
            }
            if (m_ResetEventGetDist != null)
            {
                // Signalled on the SDK thread before the UI post, so an autofocus wait ends as
                // soon as any batch arrives, valid or not.
                m_ResetEventGetDist.Set();
            }
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            // GetMeasurement is called again on the UI thread with the same
                            // fallback to the exception's measurement; any other exception is
                            // dropped.
                            MeasureCompletedTrackingMain(e.GetMeasurement());
                        }
                        catch (Brimeto.Ssi.Interfaces.TotalStation.Observations.InvalidTrackingObservationsException ex)
                        {
                            MeasureCompletedTrackingMain(ex.Measurement);
                        }
                        catch (Exception)
                        {
                        }
                    });
            }
        }

        private void MeasureCompletedTrackingMain(Brimeto.Ssi.Interfaces.TotalStation.Observations.IObservationContainer observations)
        {
            // Batches without a slope distance are ignored, so UpdateLastShot only ever sees
            // distance shots.
            bool slopeDist = ConstApiTS.IsExsitSlopeDistance(observations);
            if (slopeDist)
            {
                UpdateLastShot(observations);
            }
        }

        private bool BeginMeasure(Brimeto.Ssi.ISensor sensor)
        {
            try
            {
                // MeasureCompleted is the completion callback, so every accurate shot, including
                // retries, ends there. An exception gives false.
                return ConstApiTS.BeginMeasure(sensor, MeasureCompleted);
            }
            catch (Exception)
            {
            }
            return false;
        }

        private void BeginCancelMeasure(Brimeto.Ssi.ISensor sensor)
        {
            try
            {
                // Exceptions are swallowed, and callers get no result.
                ConstApiTS.BeginCancelMeasure(sensor);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Completion callback for an accurate single measurement. Errors thrown while the callback
        /// runs are handled by the catch blocks, but work posted to the UI thread is outside their
        /// reach. The finally block always hands the observation to autofocus and releases any
        /// waiter.
        /// </summary>
        private void MeasureCompleted(IAsyncResult ar)
        {
            try
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                        {
                            // On the UI thread the observation is read from the async result. Both
                            // the shot case and the empty case restart the measurement when
                            // IsNeedRetry says more shots are owed.
                            Brimeto.Ssi.Interfaces.TotalStation.Observations.IObservationContainer observations
                                    = ConstApiTS.GetMsrObservation(Sensor, ar);
                            if (observations != null)
                            {
                                UpdateLastShot(observations);
                                if (IsNeedRetry)
                                {
                                    BeginMeasure(Sensor);
                                }
                            }
                            else
                            {
                                if (IsNeedRetry)
                                {
                                    BeginMeasure(Sensor);
                                }
                            }
                        });
                }
            }
            catch (Brimeto.Ssi.Interfaces.TotalStation.Observations.InvalidMeasurementException ex)
            {
                // An invalid measurement still carries data, which is stored as a shot before the
                // retry decision.
                UpdateLastShot(ex.Measurement);

                if (IsNeedRetry)
                {
                    BeginMeasure(Sensor);
                }

                // The failure reasons are collected here, but nothing in this method uses them.
                List<string> failures = new List<string>();
                if (ex.IsStdDevNotReached)
                {
                    failures.Add("Standard deviation not reached");
                }
                if (ex.IsTiltOutOfRange)
                {
                    failures.Add("Tilt out of range");
                }
                if (ex.IsWrongTargetDistance)
                {
                    failures.Add("Targets distance is not between defined limits");
                }
            }
            catch (Brimeto.Ssi.OperationCanceledException)
            {
            }
            catch (Brimeto.Ssi.OperationTimeoutException)
            {
                // Timeouts, a missing target and generic SSI errors start the measurement again
                // unconditionally, whatever the retry state is.
                BeginMeasure(Sensor);
            }
            catch (Brimeto.Ssi.Interfaces.TotalStation.Targets.NoTargetException)
            {
                BeginMeasure(Sensor);
            }
            catch (Brimeto.Ssi.NotConnectedException)
            {
            }
            catch (Brimeto.Ssi.SensorBusyException)
            {
                // A busy sensor is retried through ConstApiTS directly, without the exception
                // guard that BeginMeasure adds.
                ConstApiTS.BeginMeasure(Sensor, MeasureCompleted);
            }
            catch (Brimeto.Ssi.OperationNotSupportedException)
            {
            }
            catch (Brimeto.Ssi.Interfaces.TotalStation.Targets.NoTargetConfiguredException)
            {
            }
            catch (Brimeto.Ssi.Interfaces.TotalStation.Targets.WrongTargetIdException)
            {
            }
            catch (Brimeto.Ssi.DriverException)
            {
            }
            catch (Brimeto.Ssi.SensorException)
            {
            }
            catch (Brimeto.Ssi.SsiException)
            {
                BeginMeasure(Sensor);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block reads the observation again on the callback thread, so
                // autofocus gets its distance without waiting for the UI post; the result can be
                // null.
                Brimeto.Ssi.Interfaces.TotalStation.Observations.IObservationContainer observations
                    = ConstApiTS.GetMsrObservation(Sensor, ar);
                m_AutoFocusMeasure = observations;
                if (m_ResetEventGetDist != null)
                {
                    m_ResetEventGetDist.Set();
                }
            }
        }

        /// <summary>
        /// Another single measurement is queued only in accurate mode while measuring is ON, and
        /// only when shots are still owed or continuous mode (an average of 0) is selected.
        /// </summary>
        private bool IsNeedRetry
        {
            get
            {
                // Example with an average of 3: after the first and second shots MsrRest is 2 and
                // then 1, so another shot is started each time. After the third, UpdateLastShot
                // has already stopped the run and set the status to OFF, so no retry follows.
                if (CurrentMsrStatus.Measuring == MeasuringType.ON)
                {
                    if (m_CurrentPrm.MsrMode == MsrMode.MSR_ACCURATE)
                    {
                        if (0 < m_CurrentPrm.MsrRest || m_CurrentPrm.MsrAve == 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Stores one distance shot, but only while measuring is ON, so shots taken for autofocus
        /// (OnFocus) or during the autofocus wait do not reach the measurement data. The distance
        /// is ppm-corrected by the API and then has the prism constant subtracted.
        /// </summary>
        private void UpdateLastShot(Brimeto.Ssi.Interfaces.TotalStation.Observations.IObservationContainer observations)
        {
            Angle hAngle, vAngle;
            Distance sd;
            // PPM is passed to the API for the distance correction. If nothing usable is in the
            // observations, no field changes.
            if (!ConstApiTS.GetLastMeasure(observations, PPM, out hAngle, out vAngle, out sd))
            {
                return;
            }

            if (CurrentMsrStatus.Measuring == MeasuringType.ON)
            {
                // The shot angles are stored as the instrument gave them, without normalization.
                currentMsrDataField.HA = hAngle;
                currentMsrDataField.VA = vAngle;
                currentMsrDataField.SD = sd;
                // Restarting the angle throttle and caching the shot angles keeps the next
                // idle-angle update, if it is within rounding, from overwriting the shot angles.
                m_StartTick = Environment.TickCount;
                m_VA = vAngle;
                m_HA = hAngle;
                // Example: a raw distance of 50.000 m with a prism constant of −0.030 m is stored
                // as 50.030 m.
                currentMsrDataField.SD -= PrismConst;
                currentMsrStatusField.DistData = DistDataType.DIST_EXIST;

                if (PrismTargetID != 0 && PrismType == TPrismType.IM_LIGHTHOUSE
                    && correctionT360LEDField)
                {
                    // Buffered before CalcT360LED runs, so the idle-angle path reuses the
                    // prism-corrected distance rather than the LED-corrected one.
                    m_SlopeDistanceBuff = currentMsrDataField.SD;
                    CalcT360LED(hAngle, vAngle, m_SlopeDistanceBuff, PrismConst, ref currentMsrDataField);
                }

                // Raised for every shot with that shot's own distance, before any averaging.
                OnMsrDistChanged(this, MsrDistEventType.GetDistData);
                // Averaging stops once MsrRest reaches 0. When the average is 0, MsrRest starts at
                // 0, so the shot is never averaged and, in accurate mode, IsNeedRetry keeps
                // measuring until it is stopped.
                if (0 < m_CurrentPrm.MsrRest)
                {
                    --m_CurrentPrm.MsrRest;
                    // The sum includes the LED correction when it applied, because it reads
                    // currentMsrDataField.SD after CalcT360LED.
                    m_CurrentPrm.MsrSum += currentMsrDataField.SD;
                    ++m_CurrentPrm.MsrCount;
                    if (m_CurrentPrm.MsrRest == 0)
                    {
                        // The average of the summed shots. For example, shots of 10.002, 10.004
                        // and 10.003 give 10.003.
                        currentMsrDataField.SD = m_CurrentPrm.MsrSum / m_CurrentPrm.MsrCount;
                        OnMsrDistChanged(this, MsrDistEventType.GetAveDist);
                        // Stopping also sets the status to OFF, so IsNeedRetry turns false and
                        // later shots from the same run are no longer stored.
                        MeasureStopDist();
                    }
                }
            }
        }

        /// <summary>
        /// Corrects angles and slope distance for a 360° LED target from the measured VA, SD and
        /// prism constant. It returns false, leaving outData untouched, when SD is empty or the
        /// horizontal component comes to zero.
        /// </summary>
        private static bool CalcT360LED(Angle ha, Angle va, Distance sd, Distance prismConst, ref TSControl.TMeasureDistData outData)
        {
            if (sd == Distance.DataEmpty)
            {
                return false;
            }
            // Converts the zenith angle into an elevation angle. On face 2 (VA ≥ π), π is added so
            // that the sine and cosine keep the same signs as on face 1.
            Angle correctionVa = ((Angle)(Math.PI / 2.0)) - va;
            if (va >= Math.PI)
            {
                correctionVa = correctionVa + Math.PI;
            }
            // The prism constant is added back before the distance is split into vertical and
            // horizontal components.
            Distance dss = (sd - ((Distance)(-1.0) * prismConst));
            // di is the vertical component: dss times the sine of the elevation angle.
            Distance di = dss * (Distance)Math.Sin(correctionVa);

            // The horizontal component is shifted by −prismConst, so only the horizontal offset is
            // removed again. For example, SD 100 m, prismConst −0.0357 m and a level sight (VA =
            // π/2) give dss 99.9643 m, dis 100.0 m, di 0.
            Distance dis = (dss * (Distance)Math.Cos(correctionVa)) + ((Distance)(-1.0) * prismConst);
            if (dis != (Distance)0)
            {

                // The sign of dis is not checked before Atan, so the result is in the range −π/2
                // to π/2 and is taken relative to the horizontal.
                Angle temp9 = (Angle)Math.Atan(di / dis);
                // templ is the length of the corrected vector. In the level example, di 0 and dis
                // 100.0 m give temp9 0, a VA of π/2 and an SD of 100.0 m.
                Distance templ = (Distance)Math.Sqrt((di * di) + (dis * dis));
                // The corrected elevation is turned back into a zenith angle, and on face 2 the
                // same π shift used above is applied again.
                outData.VA = ((Angle)(Math.PI / 2.0)) - temp9;
                if (va >= Math.PI)
                {
                    outData.VA = outData.VA + Math.PI;
                }
                outData.HA = ha;
                outData.SD = templ;
                return true;
            }
            return false;
        }

        /// <summary>
        /// MeasureStartDist2 takes its average as a parameter, so this value matters only to
        /// callers that read it and pass it in.
        /// </summary>
        public int AverageCount2
        {
            get { return aveCount2Field; }
            set
            {
                if (aveCount2Field != value)
                {
                    aveCount2Field = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.AverageCountChanged);
                }
            }
        }

        public Distance PrismConst2
        {
            get { return prismConst2Field; }
            set
            {
                if (prismConst2Field != value)
                {
                    prismConst2Field = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.PrismConstChanged);
                }
            }
        }

        public MsrTarget TargetType2
        {
            get { return targetType2Field; }
            set
            {
                if (targetType2Field != value)
                {
                    targetType2Field = value;
                    OnMsrConditionChanged(this, MsrConditionEventType.TargetTypeChanged);
                }
            }
        }

        public bool MeasureStartDist2(MsrMode msrMode, int ave)
        {
            // Uses the second target type with the given average and otherwise follows the same
            // start path as the primary set.
            return MeasureStart(msrMode, targetType2Field, ave);
        }

        public bool SetFocusPosition(double dDistance)
        {
            // Without autofocus support, nothing is sent and false is returned.
            if (instInformationField.AutoFocus)
            {
                return ConstApiTS.SetServoFocus(Sensor, (Distance)dDistance);
            }
            return false;
        }

        /// <summary>
        /// Queues an autofocus pass on the worker thread. The call is skipped while a focus
        /// tracking run is active, or when autofocus is disabled by hardware settings. It returns
        /// true whenever the instrument supports autofocus.
        /// </summary>
        public bool FocusAutoAdjustment()
        {
            if (instInformationField.AutoFocus)
            {
                // The pass is skipped only while a focus tracking run is actually in progress,
                // that is, with mode AUTOFOCUS and status OnFocus at the same time.
                if (m_CurrentPrm.MsrMode != MsrMode.MSR_AUTOFOCUS ||
                    CurrentMsrStatus.Measuring != MeasuringType.OnFocus)
                {
                    if (AutoFocusEnable)
                    {
                        // This needs the start event created by AutoFocusThreadStart.
                        m_ResetEventAutoFocusStart.Set();
                    }
                }
                // true only means autofocus is supported, not that a pass was queued or finished.
                return true;
            }
            return false;
        }

        public bool FocusAutoAdjustmentNoThread()
        {
            if (instInformationField.AutoFocus)
            {
                if (m_CurrentPrm.MsrMode != MsrMode.MSR_AUTOFOCUS ||
                    CurrentMsrStatus.Measuring != MeasuringType.OnFocus)
                {
                    // Disabling AutoFocusEnable during the inline run keeps FocusAutoAdjustment
                    // from queueing a pass on the worker at the same moment.
                    AutoFocusEnable = false;
                    // Runs the pass on the caller's thread, which blocks for up to 5 s while it
                    // waits for a distance.
                    AutoFocusMain();
                    AutoFocusEnable = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Synchronous autofocus. It takes one distance, waiting up to 5 s for it, then drives
        /// focus to that distance. A measurement that is already ON is reused. Otherwise it starts
        /// a single-shot measurement and stops it afterwards. Direct reflex skips this, but the
        /// completion event is still not set on that path.
        /// </summary>
        public bool AutoFocusMain()
        {
            bool waiting = false;
            bool needStop = false;

            if (m_ResetEventGetDist == null)
            {
                m_ResetEventGetDist = new AutoResetEvent(false);
            }
            if (m_ResetEventAutoFocusCompleted == null)
            {
                m_ResetEventAutoFocusCompleted = new AutoResetEvent(false);
            }

            // The events are reset so that a signal left over from an earlier shot cannot end the
            // wait early.
            m_ResetEventGetDist.Reset();
            m_ResetEventAutoFocusCompleted.Reset();

            if (TargetType == MsrTarget.TARGET_DR)
            {
                // For direct reflex, nothing is measured and true is returned at once.
                return true;
            }

            if (CurrentMsrStatus.Measuring == MeasuringType.ON)
            {
                // A measurement that is ON already delivers shots, so its next shot is awaited and
                // nothing is started or stopped.
                waiting = true;
            }
            else
            {
                // Any other measurement, whether tracking or a pending accurate shot, is stopped
                // first, so the temporary shot is the only one running.
                if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                {
                    StopTracking(Sensor, true);
                }
                else
                {
                    BeginCancelMeasure(Sensor);
                }
                // AutoFocusMeasureStart reuses the current mode and forces an average of 1. Its
                // shots are not stored as measurements, because the status is not set to ON.
                if (AutoFocusMeasureStart(m_CurrentPrm.MsrMode, TargetType))
                {
                    waiting = true;
                    needStop = true;
                }
            }

            if (waiting)
            {
                // Waits up to 5000 ms for any shot; exitContext false means no
                // synchronization-context change.
                if (m_ResetEventGetDist.WaitOne(5000, false))
                {
                    if (needStop)
                    {
                        // The temporary measurement is stopped right after its shot arrives,
                        // before the focus is moved.
                        if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                        {
                            StopTracking(Sensor, true);
                        }
                        else
                        {
                            BeginCancelMeasure(Sensor);
                        }
                        needStop = false;
                    }

                    Angle ha;
                    Angle va;
                    Distance sd;
                    // 0 is passed where UpdateLastShot passes PPM, so the focus distance gets no
                    // atmospheric correction.
                    if (ConstApiTS.GetLastMeasure(m_AutoFocusMeasure, 0, out ha, out va, out sd))
                    {
                        SetFocusPosition((double)sd);
                        // Cleared so that a later pass cannot reuse the same observation.
                        m_AutoFocusMeasure = null;
                    }
                }
                // Still true only when the wait timed out, so the temporary measurement is stopped
                // here as well.
                if (needStop)
                {
                    if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                    {
                        StopTracking(Sensor, true);
                    }
                    else
                    {
                        BeginCancelMeasure(Sensor);
                    }
                }
            }
            // Every path except direct reflex reaches this, including a timed-out wait.
            m_ResetEventAutoFocusCompleted.Set();
            return true;
        }

        /// <summary>
        /// Creates the three events if needed, and the worker thread only if none is running. The
        /// stop flag is cleared after the thread has been started.
        /// </summary>
        private void AutoFocusThreadStart()
        {
            if (m_ResetEventGetDist == null)
            {
                m_ResetEventGetDist = new AutoResetEvent(false);
            }
            if (m_ResetEventAutoFocusStart == null)
            {
                m_ResetEventAutoFocusStart = new AutoResetEvent(false);
            }
            if (m_ResetEventAutoFocusCompleted == null)
            {
                m_ResetEventAutoFocusCompleted = new AutoResetEvent(false);
            }

            // Drops a shot signal left from earlier, so the first pass waits for a fresh one.
            m_ResetEventGetDist.Reset();

            if (m_ThreadAutoFocus == null)
            {
                m_ThreadAutoFocus = new Thread(new ThreadStart(AutoFocusThread));
                // As a background thread, the worker does not keep the process alive.
                m_ThreadAutoFocus.IsBackground = true;
                m_ThreadAutoFocus.Priority = ThreadPriority.Normal;
                m_ThreadAutoFocus.Start();
            }
            autoFocusThreadStopField = false;
        }

        public void AutoFocusThreadAbort()
        {
            // The flag is set first, so the worker, once woken, leaves its loop instead of running
            // a pass.
            autoFocusThreadStopField = true;
            m_AutoFocusFinished = true;
            if (m_ThreadAutoFocus != null)
            {
                // The runtime has no Thread.Abort: the thread is woken to see the stop flag.
                m_ResetEventAutoFocusStart?.Set();
                // Waits at most CommandItem.SetTimeOut for the worker to exit; the events are
                // closed afterwards whether it has exited or not.
                m_ThreadAutoFocus.Join(CommandItem.SetTimeOut);
            }
            if (m_ResetEventGetDist != null)
            {
                m_ResetEventGetDist.Close();
                m_ResetEventGetDist = null;
            }
            if (m_ResetEventAutoFocusStart != null)
            {
                m_ResetEventAutoFocusStart.Close();
                m_ResetEventAutoFocusStart = null;
            }
            if (m_ResetEventAutoFocusCompleted != null)
            {
                m_ResetEventAutoFocusCompleted.Close();
                m_ResetEventAutoFocusCompleted = null;
            }
            // Any measurement still running, including a temporary focus shot, is stopped last.
            MeasureStopDist();
        }

        /// <summary>
        /// Autofocus worker loop. Each start signal runs one focus pass, the same as AutoFocusMain,
        /// and then signals completion. It exits when stopped or aborted, and clears the thread
        /// reference so that AutoFocusThreadStart can create a new one.
        /// </summary>
        private void AutoFocusThread()
        {
            try
            {
                bool waiting = false;
                bool needStop = false;
                while (!autoFocusThreadStopField)
                {
                    // AutoFocusEnd
                    m_AutoFocusFinished = true;

                    // Blocks until FocusAutoAdjustment or AutoFocusThreadAbort sets the start
                    // event.
                    m_ResetEventAutoFocusStart.WaitOne();
                    if (autoFocusThreadStopField)
                    {
                        break;
                    }

                    // AutoFocusStart
                    m_ResetEventAutoFocusStart.Reset();
                    // Old shot and completion signals are cleared, so this pass waits for a new
                    // shot.
                    m_ResetEventGetDist.Reset();
                    m_ResetEventAutoFocusCompleted.Reset();

                    waiting = false;
                    needStop = false;
                    // For direct reflex the pass is skipped and completion is not signalled.
                    if (TargetType != MsrTarget.TARGET_DR)
                    {
                        if (CurrentMsrStatus.Measuring == MeasuringType.ON)
                        {
                            waiting = true;
                        }
                        else
                        {
                            if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                            {
                                StopTracking(Sensor, true);
                            }
                            else
                            {
                                BeginCancelMeasure(Sensor);
                            }
                            if (AutoFocusMeasureStart(m_CurrentPrm.MsrMode, TargetType))
                            {
                                waiting = true;
                                needStop = true;
                            }
                        }
                        if (waiting)
                        {
                            if (m_ResetEventGetDist.WaitOne(5000, false))
                            {
                                if (needStop)
                                {
                                    if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                                    {
                                        StopTracking(Sensor, true);
                                    }
                                    else
                                    {
                                        BeginCancelMeasure(Sensor);
                                    }
                                    needStop = false;
                                }

                                Angle ha;
                                Angle va;
                                Distance sd;
                                // As in AutoFocusMain, 0 is passed instead of PPM.
                                if (ConstApiTS.GetLastMeasure(m_AutoFocusMeasure, 0, out ha, out va, out sd))
                                {
                                    if (SetFocusPosition((double)sd))
                                    {
                                        // Any start request that arrived during a successful pass
                                        // is dropped, so the pass does not repeat straight away.
                                        m_ResetEventAutoFocusStart.Reset();
                                    }
                                    m_AutoFocusMeasure = null;
                                }
                            }
                            if (needStop)
                            {
                                if (m_CurrentPrm.MsrMode != MsrMode.MSR_ACCURATE)
                                {
                                    StopTracking(Sensor, true);
                                }
                                else
                                {
                                    BeginCancelMeasure(Sensor);
                                }
                            }
                        }
                        // An abort during the pass leaves the loop without signalling completion.
                        if (autoFocusThreadStopField)
                        {
                            break;
                        }
                        m_ResetEventAutoFocusCompleted.Set();
                    }
                }
                return;
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Cleared on every exit, including after exceptions, so AutoFocusThreadStart can
                // create a new worker.
                if (m_ThreadAutoFocus != null)
                {
                    m_ThreadAutoFocus = null;
                }
            }
        }

        private bool AutoFocusMeasureStart(MsrMode msrMode, MsrTarget target)
        {
            // Direct reflex starts nothing and returns false, so the caller does not wait.
            if (target == MsrTarget.TARGET_DR)
            {
                return false;
            }
            else
            {
                ConstApiTS.PRISM_MODE prismMode = (ConstApiTS.PRISM_MODE)(int)prismTypeField;
                ConstApiTS.SetTargetType(Sensor, prismMode);
            }
            // A focus shot uses an average of 1, so the shot counters are single-shot values
            // during autofocus.
            m_CurrentPrm.Initalize(msrMode, target, 1);

            // A focus tracking run still marked OnFocus is stopped before the new start; the
            // status itself is not changed here.
            if (currentMsrStatusField.Measuring == MeasuringType.OnFocus)
            {
                StopTracking(Sensor, true);
            }
            switch (msrMode)
            {
                case MsrMode.MSR_ACCURATE:
                    return BeginMeasure(Sensor);
                case MsrMode.MSR_NORMAL:
                case MsrMode.MSR_TRACKING:
                case MsrMode.MSR_AUTOFOCUS:
                    return StartTracking(Sensor);
                default:
                    break;
            }

            // An unknown mode starts nothing yet returns true, so the caller waits until the 5 s
            // timeout.
            return true;
        }

        public Temperature Temperature
        {
            get { return temperatureField; }
            set
            {
                // Unlike CorrectionMeteorological, the ppm and the event are updated even when the
                // value is unchanged; Pressure behaves the same way.
                temperatureField = value;
                AdjustPPM();
                OnCorrConditionChanged(this, CorrConditionEventType.TemperatureChanged);
            }
        }

        public Pressure Pressure
        {
            get { return pressureField; }
            set
            {
                pressureField = value;
                AdjustPPM();
                OnCorrConditionChanged(this, CorrConditionEventType.PressureChanged);
            }
        }

        public CorrectionValue CorrectionMeteorological
        {
            get { return correctionMeteorologicalField; }
            set
            {
                if (correctionMeteorologicalField != value)
                {
                    correctionMeteorologicalField = value;
                    AdjustPPM();
                    OnCorrConditionChanged(this, CorrConditionEventType.CorrectionMeteorologicalChanged);
                }
            }
        }

        private int m_PPM;
        public int PPM
        {
            // The integer ppm passed to GetLastMeasure for every shot. The public setter stores a
            // value directly, bypassing the calculation, and the next AdjustPPM replaces it.
            get { return m_PPM; }
            set { m_PPM = value; }
        }

        /// <summary>
        /// The ppm is truncated to an integer. For example, 3.8 becomes 3 and −3.8 becomes −3. When
        /// there is no sensor, the old value is kept.
        /// </summary>
        private void AdjustPPM()
        {
            double ppm = 0;
            // When GetPPM fails because there is no sensor, m_PPM keeps its previous value.
            if (GetPPM(ref ppm))
            {
                m_PPM = (int)ppm;
            }
        }

        public Pressure GetPressureSensorValue()
        {
            Pressure pressure = Pressure.DataEmpty;
            // The read result is ignored, and the out value is returned as it is.
            ConstApiTS.GetPressure(Sensor, out pressure);
            return pressure;
        }

        public bool GetPPM(ref double ppm)
        {
            // Uses the stored temperature and pressure; the overload below lets callers try other
            // conditions without changing them.
            return GetPPM(temperatureField, pressureField, ref ppm);
        }

        /// <summary>
        /// With meteorological correction OFF, the ppm is 0. Without a sensor it returns false and
        /// leaves ppm unchanged.
        /// </summary>
        public bool GetPPM(Temperature temperature, Pressure pressure, ref double ppm)
        {
            if (Sensor != null)
            {
                // Only the presence of Sensor is checked; the calculation itself does not use it.
                ppm = 0;
                if (correctionMeteorologicalField != CorrectionValue.OFF)
                {
                    // The EDM type is discarded and only the ppm is used, although each call can
                    // still set isEDMVenus.
                    TSControl.EDMType edmType = TSControl.EDMType.Other;
                    CalculatePPM(m_ConnectionMode, temperature, pressure, out ppm, out edmType);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each EDM group, CalculatePPM uses the refractivity constant as its constant term and
        /// the carrier-wavelength value as the coefficient of the pressure term.
        /// </summary>
        private const double TS_5600DR200_RefractiveIndex = 274.41;
        private const double TS_5600DR200_CarrierWavelength = 79.39;
        private const double TS_5600DR200_StandardTemperature = 19.4;
        private const double TS_5600DR200_StandardPressure = 1013;

        private const double TS_5600DR300_RefractiveIndex = 274.11;
        private const double TS_5600DR300_CarrierWavelength = 79.30;
        private const double TS_5600DR300_StandardTemperature = 19.4;
        private const double TS_5600DR300_StandardPressure = 1013;

        private const double TS_5600DRSTD_RefractiveIndex = 278.23;
        private const double TS_5600DRSTD_CarrierWavelength = 80.65;
        private const double TS_5600DRSTD_StandardTemperature = 20.0;
        private const double TS_5600DRSTD_StandardPressure = 1013.25;

        private const double TS_S6DR300_RefractiveIndex = 273.57;
        private const double TS_S6DR300_CarrierWavelength = 79.30;
        private const double TS_S6DR300_StandardTemperature = 20.0;
        private const double TS_S6DR300_StandardPressure = 1013.25;

        private const double TS_S6HIPREC_RefractiveIndex = 278.23;
        private const double TS_S6HIPREC_CarrierWavelength = 80.65;
        private const double TS_S6HIPREC_StandardTemperature = 20.0;
        private const double TS_S6HIPREC_StandardPressure = 1013.25;

        private const double TS_S6DRPLUS_RefractiveIndex = 273.13;
        private const double TS_S6DRPLUS_CarrierWavelength = 79.17;
        private const double TS_S6DRPLUS_StandardTemperature = 20.0;
        private const double TS_S6DRPLUS_StandardPressure = 1013.25;

        private const double TS_S3DR_RefractiveIndex = 278.27;
        private const double TS_S3DR_CarrierWavelength = 80.66;
        private const double TS_S3DR_StandardTemperature = 20.0;
        private const double TS_S3DR_StandardPressure = 1013.25;

        /// <summary>
        /// The flag is static and only ever set to true, so once a Venus model has been seen,
        /// GetLaserPointerState treats every later instrument in the process as Venus.
        /// </summary>
        static bool isEDMVenus = false;
        /// <summary>
        /// Picks refractivity constants and the EDM type from the three-digit model number, then
        /// returns the atmospheric ppm. It always returns true. It also sets the static isEDMVenus
        /// flag, which GetLaserPointerState reads later, and no branch here ever clears that flag.
        /// </summary>
        private static bool CalculatePPM(int modelNumber, Temperature temperature, Pressure pressure, out double ppm, out TSControl.EDMType edmType)
        {
            // These starting values are overwritten in every branch, because the default case
            // catches every model number.
            double refIdx = TS_S6HIPREC_RefractiveIndex;
            double carWly = TS_S6HIPREC_CarrierWavelength;
            edmType = TSControl.EDMType.Other;
            // Model numbers map to three explicit groups; 727, 728 and every number not listed
            // share the default branch.
            switch (modelNumber)
            {
                case 879:
                case 880:
                case 881:
                case 882:
                case 883:
                case 884:
                case 887:
                case 888:
                case 889:
                case 890:
                case 891:
                case 892:
                case 921:
                case 922:
                case 923:
                case 924:
                case 980:
                case 981:
                case 987:
                case 988:
                case 989:
                    // This group uses the same constants as the starting values but marks the EDM
                    // as Venus.
                    refIdx = TS_S6HIPREC_RefractiveIndex;
                    carWly = TS_S6HIPREC_CarrierWavelength;
                    isEDMVenus = true;
                    edmType = TSControl.EDMType.Venus;
                    break;
                case 712:
                case 714:
                case 715:
                case 718:
                case 721:
                case 722:
                case 723:
                case 925:
                case 926:
                case 927:
                case 928:
                case 986:
                    // The second and third groups both report DRPlus, but each uses its own
                    // constant set.
                    refIdx = TS_S6DR300_RefractiveIndex;
                    carWly = TS_S6DR300_CarrierWavelength;
                    edmType = TSControl.EDMType.DRPlus;
                    break;
                case 724:
                case 725:
                case 726:
                case 929:
                case 930:
                case 931:
                case 932:
                case 938:
                case 990:
                    refIdx = TS_S6DRPLUS_RefractiveIndex;
                    carWly = TS_S6DRPLUS_CarrierWavelength;
                    edmType = TSControl.EDMType.DRPlus;
                    break;
                case 727:
                case 728:
                // Unknown model numbers, including 904 (what GetInstrumentType returns for an
                // unparseable serial), use the S3 DR constants and count as Venus.
                default:
                    refIdx = TS_S3DR_RefractiveIndex;
                    carWly = TS_S3DR_CarrierWavelength;
                    isEDMVenus = true;
                    edmType = TSControl.EDMType.Venus;
                    break;
            }

            // Water-vapour partial pressure from the Magnus form at a fixed 60% relative humidity.
            // At 20 °C, 6.1078·exp(17.269·20/257.3) is about 23.4 hPa, so va is about 14.0 hPa.
            double va = 60.0 / 100.0 * 6.1078 * Math.Exp(17.269 * temperature / (237.3 + temperature));
            // The ppm value is the refractivity constant minus the pressure term plus the humidity
            // term, all scaled by absolute temperature. For the fallback constants at 20 °C and
            // 1013 hPa: 278.27 − 80.66·(1013/293.15) + 11.27·(14.0/293.15) gives about 0.1 ppm.
            double result = refIdx - (carWly) * (pressure / (273.15 + temperature)) + 11.27 * (va / (273.15 + temperature));
            ppm = (result);
            return true;
        }

        /// <summary>
        /// Reads the model number from the first three characters of the serial. When the serial is
        /// null, shorter than 3 characters, or starts with anything other than three digits, it
        /// returns 904 instead. For example, "9210123456" gives 921.
        /// </summary>
        private static int GetInstrumentType(string serealNo)
        {
            const int dr = 904;

            if (string.IsNullOrEmpty(serealNo) || 3 > serealNo.Length) return dr;
            string mode = serealNo.Substring(0, 3);
            // The regex admits only the ASCII digits 0–9, so int.Parse cannot fail here; serials
            // that start with a letter or a sign return the fallback.
            if (mode.Length != 3 || !System.Text.RegularExpressions.Regex.Match(mode, @"^[0-9]{3}$").Success) return dr;
            return int.Parse(mode);
        }

        private static string GetInstrumentName(int modelNumber)
        {
            // Several model numbers share one name. Any number not listed returns an empty string,
            // which CreateInstInfomation replaces with the instrument's own name.
            switch (modelNumber)
            {
                case 879:
                case 880:
                case 881:
                    return CreateInstrumentName("FOCUS35", 1, string.Empty);
                case 882:
                case 887:
                    return CreateInstrumentName("FOCUS35", 2, string.Empty);
                case 883:
                case 888:
                case 891:
                    return CreateInstrumentName("FOCUS35", 3, string.Empty);
                case 884:
                case 889:
                case 890:
                case 892:
                    return CreateInstrumentName("FOCUS35", 5, string.Empty);
                case 921:
                    return CreateInstrumentName("S6", 1, "High Precision");
                case 922:
                    return CreateInstrumentName("S6", 2, "High Precision");
                case 923:
                    return CreateInstrumentName("S6", 3, "High Precision");
                case 924:
                    return CreateInstrumentName("S6", 5, "High Precision");
                case 980:
                    return CreateInstrumentName("S8", 1, "High Precision");
                case 981:
                    return CreateInstrumentName("S8", 1, "High Precision");
                case 987:
                case 988:
                case 989:
                    return CreateInstrumentName("S8", 1, "High Precision");
                case 712:
                    return CreateInstrumentName("SPS700", 5, "DR 300+");
                case 714:
                    return CreateInstrumentName("SPS730", 3, "DR 300+");
                case 715:
                    return CreateInstrumentName("SPS930", 1, "DR 300+");
                case 718:
                    return CreateInstrumentName("SPS710", 3, "DR 300+");
                case 721:
                    return CreateInstrumentName("SPS630", 5, "DR 300+");
                case 722:
                    return CreateInstrumentName("SPS730", 3, "DR 300+");
                case 723:
                    return CreateInstrumentName("SPS930", 1, "DR 300+");
                case 925:
                    return CreateInstrumentName("S6", 1, "DR 300+");
                case 926:
                    return CreateInstrumentName("S6", 2, "DR 300+");
                case 927:
                    return CreateInstrumentName("S6", 3, "DR 300+");
                case 928:
                    return CreateInstrumentName("S6", 5, "DR 300+");
                case 986:
                    return CreateInstrumentName("S8", 1, "DR 300+");
                case 724:
                    return CreateInstrumentName("SPS630", 5, "DR Plus");
                case 725:
                    return CreateInstrumentName("SPS730", 3, "DR Plus");
                case 726:
                    return CreateInstrumentName("SPS930", 1, "DR Plus");
                case 929:
                    return CreateInstrumentName("S6", 1, "DR Plus");
                case 930:
                    return CreateInstrumentName("S6", 2, "DR Plus");
                case 931:
                    return CreateInstrumentName("S6", 3, "DR Plus");
                case 932:
                    return CreateInstrumentName("S6", 5, "DR Plus");
                case 938:
                    return CreateInstrumentName("S6", 5, "DR Plus");
                case 990:
                    return CreateInstrumentName("S8", 2, "DR Plus");
                case 727:
                    return CreateInstrumentName("SPS620", 5, "DR");
                case 728:
                    return CreateInstrumentName("SPS720", 3, "DR");
                case 903:
                    return CreateInstrumentName("S3", 2, "DR");
                case 904:
                    return CreateInstrumentName("S3", 5, "DR");
                case 910:
                    return CreateInstrumentName("S3", 2, "DR");
                case 911:
                    return CreateInstrumentName("S3", 5, "DR");
                case 912:
                    return CreateInstrumentName("S3", 2, "DR");
                case 913:
                    return CreateInstrumentName("S3", 5, "DR");
                case 914:
                    return CreateInstrumentName("S3", 2, "DR");
                case 915:
                    return CreateInstrumentName("S3", 5, "DR");
                case 916:
                    return CreateInstrumentName("S3", 2, "DR");
                case 917:
                    return CreateInstrumentName("S3", 2, "DR");
                default:
                    return string.Empty;
            }
        }

        private static string CreateInstrumentName(string instrumentName, int angleAccuracy, string edmType)
        {
            // Formats the model, the angle accuracy in seconds and an optional EDM label. For
            // example, ("X", 2, "DR") gives X 2" DR, and an empty label gives X 2".
            if (string.IsNullOrEmpty(edmType)) return string.Format("{0} {1}\"", instrumentName, angleAccuracy);

            return string.Format("{0} {1}\" {2}", instrumentName, angleAccuracy, edmType);
        }

        public bool GetF2BacklightState()
        {
            return ConstApiTS.GetFace2Backlight(Sensor);
        }

        public bool SetF2BacklightState(bool newState)
        {
            // The event is raised only when the instrument accepts the change.
            if (ConstApiTS.SetFace2Backlight(Sensor, newState))
            {
                OnF2BacklightChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the illumination percentage to levels: 0 gives 0, 1 to 60 gives 1, 61 to 80 gives
        /// 2, and anything higher gives 3. Negative values also give 3.
        /// </summary>
        public int GetReticleLevel()
        {
            int percentage = 0;
            // The read result is ignored; if the percentage is left at 0, level 0 is reported.
            ConstApiTS.GetReticleIlluminationPercentage(Sensor, ref percentage);
            if (percentage == 0)
            {
                return 0;
            }
            // Example: 70% falls in the 61–80 band and gives level 2.
            if (0 < percentage && percentage <= 60)
            {
                return 1;
            }
            if (60 < percentage && percentage <= 80)
            {
                return 2;
            }
            return 3;
        }

        /// <summary>
        /// Level 0 always raises the change event. The other levels raise it only when the level
        /// actually changed, and unknown levels are treated as 100%.
        /// </summary>
        public bool SetReticleLevel(int newState)
        {
            // The level is read before the change so the event can be skipped when it stays the
            // same. For example, setting level 2 while at 80% sends 80 again and raises nothing.
            int currentState = GetReticleLevel();
            if (newState == 0)
            {
                // For level 0 the event is raised whatever the instrument returns, and that result
                // is passed back.
                bool ret = ConstApiTS.SetReticleIlluminationPercentage(Sensor, 0);
                OnReticleChanged();
                return ret;
            }
            int percentage = 0;
            switch (newState)
            {
                case 1:
                    percentage = 60;
                    break;
                case 2:
                    percentage = 80;
                    break;
                case 3:
                default:
                    percentage = 100;
                    break;
            }
            if (!ConstApiTS.SetReticleIlluminationPercentage(Sensor, percentage))
            {
                return false;
            }
            if (currentState != newState)
            {
                OnReticleChanged();
            }
            return true;
        }

        /// <summary>
        /// On Venus EDMs the laser counts as on while a direct-reflex measurement or a focus run is
        /// active, whatever the instrument reports.
        /// </summary>
        public bool GetLaserPointerState()
        {
            if (isEDMVenus)
            {
                // The target checked is the one of the current run in m_CurrentPrm, not the
                // TargetType property.
                if (m_CurrentPrm.Target == TSControl.MsrTarget.TARGET_DR)
                {
                    if (CurrentMsrStatus.Measuring == MeasuringType.ON ||
                        CurrentMsrStatus.Measuring == MeasuringType.OnFocus)
                    {
                        return true;
                    }
                }
            }
            // In every other case, the instrument's own laser state is returned.
            return ConstApiTS.GetLaserPointerState(Sensor);
        }

        /// <summary>
        /// Only some target types can use the laser pointer. With any other target, servo is
        /// switched off and the target is changed to direct reflex before the laser is set.
        /// </summary>
        public bool SetLaserPointerState(bool bOn)
        {
            // The target type is read from the instrument, and the results of the servo and target
            // calls are ignored.
            if (!ConstApiTS.IsUseLaserPointer(ConstApiTS.GetTargetType(Sensor)))
            {
                ConstApiTS.SetServoMode(Sensor, false);
                ConstApiTS.SetTargetType(Sensor, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.DirectReflex);
            }

            // The event is raised only when the instrument accepts the new state.
            if (ConstApiTS.SetLaserPointerState(Sensor, bOn))
            {
                OnLaserPointerChanged();
                return true;
            }
            return false;
        }

        public int GetTracklightState()
        {
            Brimeto.Ssi.Interfaces.TotalStation.TrackLightState mode = ConstApiTS.GetTracklightMode(Sensor);
            // Any mode other than On is reported as Off.
            if (mode != Brimeto.Ssi.Interfaces.TotalStation.TrackLightState.On)
            {
                return (int)TrackLightStatus.Off;
            }
            return (int)TrackLightStatus.Stable;
        }

        public bool SetTracklightState(int newState)
        {
            // Flash falls within the accepted range but is applied as Off, because its case leaves
            // the default target state in place.
            if (newState < (int)TrackLightStatus.Off || newState > (int)TrackLightStatus.Stable)
            {
                return false;
            }
            Brimeto.Ssi.Interfaces.TotalStation.TrackLightState targetState = Brimeto.Ssi.Interfaces.TotalStation.TrackLightState.Off;
            switch (newState)
            {
                case (int)TrackLightStatus.Off:
                    targetState = Brimeto.Ssi.Interfaces.TotalStation.TrackLightState.Off;
                    break;
                case (int)TrackLightStatus.Stable:
                    targetState = Brimeto.Ssi.Interfaces.TotalStation.TrackLightState.On;
                    break;
                case (int)TrackLightStatus.Flash:
                    break;
            }
            // The instrument is written, and the event raised, only when its current mode differs;
            // an equal mode returns true without a write.
            if (ConstApiTS.GetTracklightMode(Sensor) != targetState)
            {
                if (!ConstApiTS.SetTracklightMode(Sensor, targetState))
                {
                    return false;
                }
                OnTracklightChanged();
            }
            return true;
        }

        public event EventHandler F2BacklightChanged;
        public event EventHandler ReticleChanged;
        public event EventHandler LaserPointerChanged;
        public event EventHandler TracklightChanged;

        private void OnF2BacklightChanged()
        {
            if (F2BacklightChanged != null)
            {
                F2BacklightChanged(this, EventArgs.Empty);
            }
        }

        private void OnReticleChanged()
        {
            if (ReticleChanged != null)
            {
                ReticleChanged(this, EventArgs.Empty);
            }
        }

        private void OnLaserPointerChanged()
        {
            if (LaserPointerChanged != null)
            {
                LaserPointerChanged(this, EventArgs.Empty);
            }
        }

        private void OnTracklightChanged()
        {
            if (TracklightChanged != null)
            {
                TracklightChanged(this, EventArgs.Empty);
            }
        }

        // --- Jog Dial ---
        public bool Turn(Angle deltaHA, Angle deltaVA, bool turnSlow)
        {
            // Moves relative to the last streamed angles, so it fails when no angles have been
            // received; the targets are normalized before TurnTo.
            Angle hAngle;
            Angle vAngle;
            if (!ConstApiTS.GetLastAngles(m_AngleLast, out hAngle, out vAngle))
            {
                return false;
            }
            Angle targetHa = Angle.Normalization(hAngle + deltaHA);
            Angle targetVa = Angle.Normalization(vAngle + deltaVA);
            return TurnTo(targetHa, targetVa, turnSlow);
        }

        public bool TurnTo(Angle targetHA, Angle targetVA, bool turnSlow)
        {
            return ConstApiTS.SetPosition(Sensor, targetHA, targetVA, true, turnSlow);
        }

        // --- Flip ---
        public bool Flip(bool mode)
        {
            return ConstApiTS.Flip(Sensor, mode);
        }

        // --- Joystick ---
        public async Task<TsOperation> JoystickTurn(int horzSpeed, int vertSpeed, int acceleration)
        {
            Brimeto.Ssi.Interfaces.Joystick.ISsiJoystick operation = await ConstApiTS.JoystickTurn(Sensor, horzSpeed, vertSpeed, acceleration);
            // null when the API gives no joystick operation; otherwise the operation is wrapped
            // together with the sensor.
            if (operation != null)
            {
                return new TsOperation(Sensor, operation);
            }
            return null;
        }

        private void power_CurrentPowerSourceChanged(object sender, Brimeto.Ssi.Interfaces.Power.PowerSourceEventArgs e)
        {
            // Battery changes are applied on the UI thread; without an Activity they are dropped.
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    UpdateBattery(false, e);
                });
            }
        }

        // --- AutoLock / Target lock ---
        public bool IsLockedOnPrismTarget()
        {
            // True only for LockedOnTarget; any other state, or one that cannot be read, gives
            // false.
            return ConstApiTS.GetTargetState(Sensor) == Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState.LockedOnTarget;
        }

        public int GetTargetLockID()
        {
            // −1 is returned when the instrument is not locked or when the current target type has
            // no ID.
            if (ConstApiTS.GetTargetState(Sensor) == Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState.LockedOnTarget &&
                ConstApiTS.IsUseTargetID(ConstApiTS.GetTargetType(Sensor)))
            {
                return ConstApiTS.GetTargetID(Sensor);
            }
            return -1;
        }

        /// <summary>
        /// If servo mode cannot be set with the current target, it is tried again with the prism
        /// target. A direct-reflex target that was in use before is then put back, and the result
        /// of that second servo call is what gets returned.
        /// </summary>
        public bool SetAutoLockMode(bool autoLockEnabled)
        {
            // The first attempt uses whatever target is currently set on the instrument.
            bool ret = ConstApiTS.SetServoMode(Sensor, autoLockEnabled);
            if (ret == false)
            {
                // The previous target is taken before the type is switched, so a direct-reflex
                // target can be put back afterwards.
                Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target = ConstApiTS.GetTarget();

                ConstApiTS.PRISM_MODE prismMode = (ConstApiTS.PRISM_MODE)PrismType;
                ConstApiTS.SetTargetType(Sensor, prismMode);
                ret = ConstApiTS.SetServoMode(Sensor, autoLockEnabled);
                if (target != null)
                {
                    if (target.TargetType == Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.DirectReflex)
                    {
                        ConstApiTS.SetTargetType(Sensor, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType.DirectReflex);
                    }
                }
            }
            return ret;
        }

        public bool IsAutoLockMode()
        {
            bool state = false;
            // The read result is ignored, and the out value is returned.
            ConstApiTS.GetServoMode(Sensor, out state);
            return state;
        }

        public event EventHandler PrismLockedStateChanged;
        private void OnPrismLockedStateChanged()
        {
            if (PrismLockedStateChanged != null)
            {
                PrismLockedStateChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler PrismSignalStateChanged;
        private void OnPrismSignalStateChanged()
        {
            if (PrismSignalStateChanged != null)
            {
                PrismSignalStateChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler AutolockStateChanged;
        private void OnAutolockStateChanged()
        {
            if (AutolockStateChanged != null)
            {
                AutolockStateChanged(this, EventArgs.Empty);
            }
        }

        private void target_TargetChanged(object sender, Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetChangedEventArgs e)
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    // While ConstApiTS blocks target events, the event is dropped entirely,
                    // snapshot update included, so the next processed event reports every
                    // difference since the last one processed.
                    if (ConstApiTS.TargetChangedBlock)
                    {
                        return;
                    }
                    if (m_TargetPrm != null)
                    {
                        // Events are raised from the differences against the previous snapshot,
                        // and only then is the snapshot updated.
                        foreach (TargetInfoCompare.State diff in m_TargetPrm.Compare(e.Target))
                        {
                            switch (diff)
                            {
                                // A laser pointer change also raises TracklightChanged.
                                case TargetInfoCompare.State.LaserPointerChanged:
                                    OnLaserPointerChanged();
                                    OnTracklightChanged();
                                    break;
                                case TargetInfoCompare.State.AutolockStateChanged:
                                    OnAutolockStateChanged();
                                    break;
                                case TargetInfoCompare.State.PrismLockedStateChanged:
                                    OnPrismLockedStateChanged();
                                    break;
                                case TargetInfoCompare.State.TargetTypeChanged:
                                    // A type change raises nothing by itself, though the snapshot
                                    // below still records the new type.
                                    break;
                            }
                        }
                        m_TargetPrm.SetTarget(e.Target);
                    }
                });
            }
        }

        public double GetLostTargetFollowTime()
        {
            return ConstApiTS.GetLostTargetFollowTime(Sensor);
        }

        public bool SetLostTargetFollowTime(double input)
        {
            return ConstApiTS.SetLostTargetFollowTime(Sensor, input);
        }

        public bool SearchEx(Angle horizontalRange, Angle verticalRange)
        {
            // Autolock is turned on first if needed, and the search is skipped when that fails.
            bool ret = true;
            if (!IsAutoLockMode())
            {
                ret = SetAutoLockMode(true);
            }

            return ret && ConstApiTS.Search(Sensor, horizontalRange, verticalRange, true);
        }

        public void CancelSearch()
        {
            ConstApiTS.CancelSearch(Sensor);
        }

        private void ForceChangeTargetType()
        {
            // Switches to the plain prism target only when the current target type cannot lock.
            if (!ConstApiTS.IsUseTargetLock(ConstApiTS.GetTargetType(Sensor)))
            {
                ConstApiTS.SetTargetType(Sensor, ConstApiTS.PRISM_MODE.IM_PRISM);
            }
        }

        public TsSearchOperation Search(Angle horizontalRange, Angle verticalRange)
        {
            bool ret = true;
            if (!IsAutoLockMode())
            {
                ret = SetAutoLockMode(true);
            }
            // Without autolock, no search operation is created and null is returned.
            if (ret)
            {
                return SearchAsyncMain(horizontalRange, verticalRange);
            }
            return null;
        }

        /// <summary>
        /// Returns null when the sensor is gone or either range is empty.
        /// </summary>
        private TsSearchOperation SearchAsyncMain(Angle horizontalRange, Angle verticalRange)
        {
            if (ConstApiTS.CheckInstance(Sensor) && horizontalRange.HasValue && verticalRange.HasValue)
            {
                // The search runs asynchronously; TsSearchOperation wraps it together with the
                // sensor.
                Brimeto.Ssi.Interfaces.TotalStation.Search.ISsiSearch search = ConstApiTS.SearchAsync(Sensor, horizontalRange, verticalRange);
                return new TsSearchOperation(Sensor, search);
            }
            return null;
        }

        public bool ScanTrackerChannel(ref int prismID)
        {
            // The autolock result is ignored. Only the channel scan result is returned, with
            // prismID updated by reference.
            SetAutoLockMode(true);

            return ConstApiTS.ScanTrackerChannel(Sensor, ref prismID);
        }

        public async Task<bool> ResumeConnect()
        {
            // Reconnects only after a connection has set accessibleField and no Disconnect has
            // cleared it since.
            if (accessibleField)
            {
                return await AutoConnect(_CommInfo);
            }
            return false;
        }

        public bool ResumeConnection()
        {
            // Always true; nothing is contacted. The other resume members below likewise do
            // nothing or return fixed values.
            return true;
        }

        public async Task<bool> Reconnect()
        {
            // Unlike ResumeConnect, this reconnects with the stored parameters regardless of
            // accessibleField.
            return await AutoConnect(_CommInfo);
        }

        public void SuspendDisconnect()
        {
        }
        public void ResumeConnectThreadStart()
        {
        }
        public void ResumeConnectThreadStop()
        {
        }
        public void ResumeConnectThreadWait()
        {
        }
        public TThreadState ResumeConnectThreadState
        {
            get
            {
                // Always reports Running; no thread is tracked here.
                return TThreadState.Running;
            }
        }

        public bool MeasureResetDist()
        {
            return true;
        }

        public bool DeleteMessage_DistanceShot()
        {
            return true;
        }

        public int GetTargetLockStatus()
        {
            // Always 1, without reading the instrument.
            return 1;
        }

        /// <summary>
        /// Snapshot of the last processed target, used to turn raw target events into specific
        /// change events. Compare lists the differences, and SetTarget then records the new state.
        /// </summary>
        private class TargetInfoCompare
        {
            /// <summary>
            /// −1 marks an unknown type, so the first target always reports TargetTypeChanged.
            /// </summary>
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType m_TargetType = unchecked((Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType)(-1));
            private Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType TargetType
            {
                get { return m_TargetType; }
                set { m_TargetType = value; }
            }

            private bool UseLaserPointerState { get; set; }

            /// <summary>
            /// The initial lock state is LockedOutOfTarget, so a first target reading that is
            /// already locked reports a change.
            /// </summary>
            Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState m_PrismLockedState = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState.LockedOutOfTarget;
            private Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState PrismLockedState
            {
                get { return m_PrismLockedState; }
                set { m_PrismLockedState = value; }
            }

            /// <summary>
            /// −1 marks an unknown autolock mode, so the first lock-capable target always reports
            /// AutolockStateChanged.
            /// </summary>
            Brimeto.Ssi.Interfaces.TotalStation.Targets.WorkingMode m_AutoLockState = unchecked((Brimeto.Ssi.Interfaces.TotalStation.Targets.WorkingMode)(-1));
            private Brimeto.Ssi.Interfaces.TotalStation.Targets.WorkingMode AutoLockState
            {
                get { return m_AutoLockState; }
                set { m_AutoLockState = value; }
            }

            public bool SetTarget(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target)
            {
                // A null target leaves the snapshot unchanged and returns false.
                if (target != null)
                {
                    TargetType = target.TargetType;
                    UseLaserPointerState = GetUseLaserPointerState(target);

                    // The lock fields are updated only for lock-capable types; for other types
                    // they keep their earlier values.
                    if (ConstApiTS.IsUseTargetLock(target.TargetType))
                    {
                        PrismLockedState = GetPrismLockedState(target);
                        AutoLockState = GetAutoLockState(target);
                    }
                    return true;
                }
                return false;
            }

            public enum State
            {
                None = 0,
                TargetTypeChanged = 1,
                AutolockStateChanged = 2,
                PrismLockedStateChanged = 3,
                LaserPointerChanged = 4,
            }

            /// <summary>
            /// Lists which tracked target properties differ from the stored snapshot. Lock and
            /// autolock states are compared only for target types that support lock.
            /// </summary>
            public List<State> Compare(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target)
            {
                // Differences are listed in a fixed order: type, laser pointer, lock state,
                // autolock. A null target gives an empty list.
                List<State> ret = new List<State>();
                if (target != null)
                {
                    if (TargetType != target.TargetType)
                    {
                        ret.Add(State.TargetTypeChanged);
                    }
                    if (UseLaserPointerState != GetUseLaserPointerState(target))
                    {
                        ret.Add(State.LaserPointerChanged);
                    }

                    if (ConstApiTS.IsUseTargetLock(target.TargetType))
                    {
                        if (PrismLockedState != GetPrismLockedState(target))
                        {
                            ret.Add(State.PrismLockedStateChanged);
                        }
                        if (AutoLockState != GetAutoLockState(target))
                        {
                            ret.Add(State.AutolockStateChanged);
                        }
                    }
                }
                return ret;
            }

            private static bool GetUseLaserPointerState(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target)
            {
                if (target != null)
                {
                    // Reads the static sensor in BaseConstApi, not this instance's Sensor; a
                    // target seen while not connected counts as laser pointer off.
                    if (BaseConstApi.Sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Connected)
                    {
                        if (ConstApiTS.IsUseLaserPointer(target.TargetType))
                        {
                            // The cast relies on every type accepted by IsUseLaserPointer
                            // implementing IDirectReflexTarget.
                            return ((Brimeto.Ssi.Interfaces.TotalStation.Targets.IDirectReflexTarget)target).UseLaserPointer;
                        }
                    }
                }
                return false;
            }

            private static Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState GetPrismLockedState(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target)
            {
                if (target != null)
                {
                    if (BaseConstApi.Sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Connected)
                    {
                        if (ConstApiTS.IsUseTargetLock(target.TargetType))
                        {
                            // The lock state is read through IPrismAdvancedTarget, which every
                            // lock-capable target type has to implement for this read to work.
                            return (target as Brimeto.Ssi.Interfaces.TotalStation.Targets.IPrismAdvancedTarget).State;
                        }
                    }
                }
                // −1 is returned when the state cannot be read: no target, not connected, or a
                // target type without lock.
                return unchecked((Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetState)(-1));
            }

            private static Brimeto.Ssi.Interfaces.TotalStation.Targets.WorkingMode GetAutoLockState(Brimeto.Ssi.Interfaces.TotalStation.Targets.ITarget target)
            {
                if (target != null)
                {
                    if (BaseConstApi.Sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Connected)
                    {
                        if (ConstApiTS.IsUseTargetLock(target.TargetType))
                        {
                            return (target as Brimeto.Ssi.Interfaces.TotalStation.Targets.IPrismAdvancedTarget).WorkingMode;
                        }
                    }
                }
                // −1 is returned when the mode cannot be read, for the same reasons as in
                // GetPrismLockedState.
                return unchecked((Brimeto.Ssi.Interfaces.TotalStation.Targets.WorkingMode)(-1));
            }
        }

    }
}
