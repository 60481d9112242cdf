/*
 * Wraps the Brimeto SSI driver for a GNSS receiver in static calls that the app makes with an
 * ISensor it already holds. Every feature call first fetches the matching SDK interface through
 * GetInterface, which yields null unless CheckInstance accepts the sensor. It then catches any SDK
 * exception and records the text in the shared MeasureErrorMessage, which the last failing call
 * overwrites. Connection must come first: AutoConnect stores the connect info and opens the link,
 * and Disconnect closes it. Calibrations use shared static containers and step lists: BeginRun
 * starts the container's run, and Confirm or Cancel then act on the manual steps held in the
 * matching list. Some calls (StartSurvey, BeginReset, the IMU setters) run their SDK work on the
 * thread pool and return a task or return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using BluetoothCommunicator = ObveDex.Mobile.Communications.BaseBluetoothCommunicator;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// GNSS受信機の操作: the receiver counterpart of ConstApiTS, over the SDK's GNSS interfaces
    /// (positioning, satellites, RTK survey, antenna, electronic bubble, calibration, inertial
    /// navigation). Each call returns false, an empty value or null when the receiver is not
    /// connected or lacks the interface, and keeps the message of a failure in MeasureErrorMessage.
    /// </summary>
    public class ConstApiGNSS : BaseConstApi
    {
        #region 接続

        /// <summary>
        /// 受信機へ接続する. A Bluetooth device is handed to the driver as an external link;
        /// without one, the receiver is connected over the first link type it offers.
        /// </summary>
        public static async Task<ConnectError> AutoConnect(ISensor sensor, TSControl.TInitializeOrionInfo orionInfo)
        {
            if (sensor == null)
            {
                return ConnectError.Fail;
            }
            // Stored before the connect attempt, so the info is kept even when the connection then
            // fails.
            _CommInfo = orionInfo;
            try
            {
                ConnectionSettings settings;
                // A Bluetooth device makes this an external link: the app's own communicator
                // carries the bytes and the driver only speaks the protocol over it.
                if (orionInfo.cBluetoothDevice != null)
                {
                    // A direct cast, so a parameter object of any other type throws here and the
                    // catch below turns that into Fail.
                    var external = (IConnectionParameterExternalSettings)sensor.CreateConnectionParameter(ConnectionParameterType.External);
                    external.Communicator = new BluetoothCommunicator(orionInfo.cBluetoothDevice);
                    settings = new ConnectionSettings(ConnectionType.Bluetooth, new IConnectionParameter[] { external });
                }
                else
                {
                    // Without a device, the first connection type in the receiver's list is used.
                    // An empty list makes First throw, which also ends in Fail.
                    settings = new ConnectionSettings(sensor.ListSupportedConnectionTypes().First());
                }
                // FromAsync turns the BeginConnect/EndConnect pair into an awaitable task. An
                // error raised by EndConnect surfaces at this await and reaches the catch.
                await Task.Factory.FromAsync(sensor.BeginConnect, sensor.EndConnect, settings, null);
                // Clearing the message on success means a stale error from an earlier call is not
                // left behind after a good connect.
                MeasureErrorMessage = string.Empty;
                return ConnectError.None;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                // A connect that failed half way is put back to an idle state.
                if (sensor.ConnectionState == ConnectionState.Connecting)
                {
                    sensor.CancelConnect();
                }
                return ConnectError.Fail;
            }
        }

        /// <summary>受信機との接続を切る. The mode is handed to the receiver when it supports it.</summary>
        public static bool Disconnect(ISensor sensor, GNSSControl.DisconnectMode mode)
        {
            if (sensor == null)
            {
                return false;
            }
            try
            {
                // The app's mode becomes the SDK's by its numeric value alone, so the two enums
                // must keep matching numbers for each mode.
                var sdkMode = (DisconnectMode)(int)mode;
                // When the receiver does not list that mode, it is disconnected plainly and the
                // requested mode is dropped rather than reported as a failure.
                if (sensor.ListSupportedDisconnectModes().Contains(sdkMode))
                {
                    sensor.Disconnect(sdkMode);
                }
                else
                {
                    sensor.Disconnect();
                }
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>最後に失敗した操作のメッセージ(失敗がなければ空)</summary>
        public static string MeasureErrorMessage { get; private set; } = string.Empty;

        #endregion

        #region 器械情報

        /// <summary>器機ID: the ID of the receiver's built-in antenna, which names the integrated receiver, else 0.</summary>
        public static int GetReceiverID(ISensor sensor)
        {
            // A sensor that fails CheckInstance gives 0 without the antenna being queried.
            return CheckInstance(sensor) ? GetAntennaID(sensor) : 0;
        }

        /// <summary>対応衛星: the satellite systems whose tracking the receiver's mask can switch.</summary>
        public static List<SatelliteMaskParameterType> GetSupportedSatellites(ISensor sensor)
        {
            // A null interface, from an unconnected sensor or a receiver without satellite
            // control, yields an empty list rather than null.
            var satellites = GetInterface<ISsiSatellites>(sensor);
            if (satellites == null)
            {
                return new List<SatelliteMaskParameterType>();
            }
            // MinElevation is one of the mask parameter types but is an angle, not a
            // constellation, so it is filtered out. For example, [MinElevation, TrackGPS,
            // TrackGlonass] becomes [TrackGPS, TrackGlonass].
            return satellites.ListSupportedSatelliteMaskParameterTypes().Where(x => x != SatelliteMaskParameterType.MinElevation).ToList();
        }

        /// <summary>ローバーで受信できるRTK補正データの形式</summary>
        public static List<CorrectionDataFormat> GetSupportedRoverCorrectionDataFormats(ISensor sensor)
        {
            return GetSupportedFormats(sensor, CorrectionDataSourceType.RadioRover);
        }

        /// <summary>基地局で送信できるRTK補正データの形式</summary>
        public static List<CorrectionDataFormat> GetSupportedBaseCorrectionDataFormats(ISensor sensor)
        {
            return GetSupportedFormats(sensor, CorrectionDataSourceType.RadioBase);
        }

        private static List<CorrectionDataFormat> GetSupportedFormats(ISensor sensor, CorrectionDataSourceType type)
        {
            // Shared by the rover and base queries. Only the source type passed in differs.
            var survey = GetInterface<ISsiRtkSurvey>(sensor);
            try
            {
                // The null-conditional skips creation when there is no survey interface. The `as`
                // cast gives null when the created source is not a CorrectionDataSourceSettings,
                // and both cases fall through to the empty list.
                var source = survey?.CreateCorrectionDataSource(type) as CorrectionDataSourceSettings;
                if (source != null)
                {
                    return source.SupportedFormats.ToList();
                }
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
            }
            return new List<CorrectionDataFormat>();
        }

        #endregion

        #region 測位

        /// <summary>測位データをGNSSRawDataへ写す (solution, precisions, PDOP, position and satellite count)</summary>
        public static void UpdateObservationInfo(Brimeto.Ssi.Interfaces.Gnss.Positioning.IObservationContainer positions, ref GNSSRawData gnssRawData)
        {
            // With no observations the caller's object is left as it is. A null object is not even
            // created in that case.
            if (positions == null)
            {
                return;
            }
            // ref lets a null target be replaced by a fresh GNSSRawData that the caller then sees.
            if (gnssRawData == null)
            {
                gnssRawData = new GNSSRawData();
            }
            // Each observation is copied only when the container reports it. A kind missing from
            // this batch leaves the value from an earlier update in place, so the fields can come
            // from different epochs.
            if (positions.HasObservation<SolutionTypeObservation>(ObservationType.SolutionType))
            {
                gnssRawData.SetSolutionType(positions.GetObservation<SolutionTypeObservation>(ObservationType.SolutionType).SolutionType);
            }
            if (positions.HasObservation<PrecisionObservation>(ObservationType.Precision))
            {
                var precision = positions.GetObservation<PrecisionObservation>(ObservationType.Precision);
                gnssRawData.SetPrecision(precision.HorizontalPrecision, precision.VerticalPrecision);
            }
            if (positions.HasObservation<DilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision))
            {
                gnssRawData.SetPDOP(positions.GetObservation<DilutionOfPrecisionObservation>(ObservationType.DilutionOfPrecision).PDOP);
            }
            if (positions.HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                // The receiver reports latitude and longitude in radians and the height in metres.
                var coordinates = positions.GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
                gnssRawData.SetCoordinate(coordinates.Latitude, coordinates.Longitude, coordinates.Height);
                // The receiver applies the antenna height that SetAntennaHeight gave it, so its
                // coordinate is the ground mark's, which the app turns into site coordinates.
                gnssRawData.SetGroundCoordinate(coordinates.Latitude, coordinates.Longitude, coordinates.Height);
            }
            if (positions.HasObservation<SatellitesObservation>(ObservationType.Satellites))
            {
                // The satellite count is copied last, under the same presence rule as the other
                // observations.
                gnssRawData.SetNumberOfSatellites(positions.GetObservation<SatellitesObservation>(ObservationType.Satellites).NumberOfSatellites);
            }
        }

        /// <summary>測位を開始する: static positioning where the receiver offers it, else moving.</summary>
        public static bool BeginStartPositioning(ISensor sensor, bool isStatic)
        {
            // Without a positioning interface, nothing is started and false is returned.
            var positioning = GetInterface<ISsiPositioning>(sensor);
            if (positioning == null)
            {
                return false;
            }
            try
            {
                var parameters = new List<IPositioningParameter>();
                // The motion parameter is only built when the receiver supports it. Otherwise
                // positioning starts with an empty parameter list and the receiver's own default
                // motion state.
                if (positioning.IsSupported(PositioningParameterType.MotionState))
                {
                    var motion = positioning.CreatePositioningParameter(PositioningParameterType.MotionState) as PositioningParameterMotionState;
                    MotionState state = isStatic ? MotionState.Static : MotionState.Dynamic;
                    // A requested state that the parameter does not list is not set, so the
                    // parameter keeps whatever state it was created with.
                    if (motion != null && motion.SupportedMotionStates.Contains(state))
                    {
                        motion.MotionState = state;
                    }
                    parameters.Add(motion);
                }
                // All chosen parameters go to the receiver in one start call.
                positioning.StartPositioning(new PositioningSettings(parameters));
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>測位を止める</summary>
        public static bool StopPositioning(ISensor sensor)
        {
            // Without a positioning interface there is nothing to stop, so the call reports false.
            var positioning = GetInterface<ISsiPositioning>(sensor);
            if (positioning == null)
            {
                return false;
            }
            try
            {
                positioning.StopPositioning();
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>測位を止める. With restart, moving positioning starts again once it has stopped.</summary>
        public static void BeginStopPositioning(ISensor sensor, bool restart)
        {
            // The restart runs only after a stop that succeeded. It always asks for moving
            // positioning, whatever mode was running before.
            if (StopPositioning(sensor) && restart)
            {
                BeginStartPositioning(sensor, false);
            }
        }

        #endregion

        #region 衛星

        /// <summary>
        /// 衛星マスクを設定する: the elevation mask and the GLONASS, Galileo and QZSS tracking, each
        /// where the receiver offers that setting. GPS is always tracked.
        /// </summary>
        public static bool BeginSetSatelliteMask(ISensor sensor, GNSSSatelliteMask param)
        {
            var satellites = GetInterface<ISsiSatellites>(sensor);
            // A null mask is treated like a missing interface, and no settings are sent.
            if (satellites == null || param == null)
            {
                return false;
            }
            try
            {
                var parameters = new List<ISatelliteMaskParameter>();
                // One parameter is built for each type the receiver supports. For example, a
                // receiver offering MinElevation, TrackGPS and TrackQZSS gets the minimum angle,
                // GPS on and param.Qzss, and the GLONASS and Galileo flags are ignored.
                foreach (var type in satellites.ListSupportedSatelliteMaskParameterTypes())
                {
                    ISatelliteMaskParameter parameter = satellites.CreateSatelliteMaskParameter(type);
                    switch (parameter)
                    {
                        case ISatelliteMaskParameterMinElevation minElevation:
                            minElevation.MinElevation = param.MinimumAngle;
                            break;
                        case ISatelliteMaskParameterTrackGPS gps:
                            gps.TrackGPS = true;
                            break;
                        case ISatelliteMaskParameterTrackGlonass glonass:
                            glonass.TrackGlonass = param.Glonass;
                            break;
                        case ISatelliteMaskParameterTrackGalileo galileo:
                            galileo.TrackGalileo = param.Galileo;
                            break;
                        case ISatelliteMaskParameterTrackQZSS qzss:
                            qzss.TrackQZSS = param.Qzss;
                            break;
                        // A parameter type not handled here is skipped by continue, so it is left
                        // out of the mask sent below rather than sent with default values.
                        default:
                            continue;
                    }
                    parameters.Add(parameter);
                }
                // The whole mask is applied in a single call, so either every parameter is sent or
                // an exception leaves the receiver's mask unchanged by this call.
                satellites.SetSatelliteMask(new SatelliteMask(parameters));
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>衛星情報の配信を開始する</summary>
        public static bool BeginStartSatelliteStreaming(ISensor sensor)
        {
            var satellites = GetInterface<ISsiSatellites>(sensor);
            if (satellites == null)
            {
                return false;
            }
            try
            {
                // Start and stop are separate calls. A false return means only that the interface
                // was missing or the SDK threw.
                satellites.StartSatelliteStreaming();
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>衛星情報の配信を停止する</summary>
        public static bool BeginStopSatelliteStreaming(ISensor sensor)
        {
            var satellites = GetInterface<ISsiSatellites>(sensor);
            if (satellites == null)
            {
                return false;
            }
            try
            {
                satellites.StopSatelliteStreaming();
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        #endregion

        #region RTK観測

        /// <summary>RTK観測を開始する(完了を待つ)</summary>
        public static Task<bool> StartSurvey(ISensor sensor, GNSSSurveySettings param)
        {
            // Runs the blocking start on the thread pool, so the caller can await it without
            // holding its own thread. The task's result is BeginStartSurvey's return value.
            return Task.Run(() => BeginStartSurvey(sensor, param));
        }

        /// <summary>
        /// RTK観測を開始する: a VRS rover takes its corrections from the NTRIP caster through the
        /// controller's internet, an RTK rover and a base use the radio.
        /// </summary>
        public static bool BeginStartSurvey(ISensor sensor, GNSSSurveySettings param)
        {
            var survey = GetInterface<ISsiRtkSurvey>(sensor);
            // A missing interface or null settings return false before any correction source is
            // created.
            if (survey == null || param == null)
            {
                return false;
            }
            try
            {
                ICorrectionDataSource source;
                switch (param.CorrectionDataSourceType)
                {
                    case GNSSSurveySettings.Type.VRSRover:
                        // A direct cast, so a source object of another type throws and the catch
                        // below returns false. The mount point is copied from the app's VRS
                        // settings.
                        var ntrip = (CorrectionDataSourceNTRIPSettings)survey.CreateCorrectionDataSource(CorrectionDataSourceType.NTRIPWithVRSPosition);
                        ntrip.MountPoint = param.VrsRover.MountPoint;
                        source = ntrip;
                        break;
                    case GNSSSurveySettings.Type.RTKBase:
                        var radioBase = (CorrectionDataSourceRadioBaseSettings)survey.CreateCorrectionDataSource(CorrectionDataSourceType.RadioBase);
                        // A base with no chosen point (CoordID 0) keeps the position the receiver proposes.
                        var baseCoordinate = param.RTKBase.Coordinate;
                        // The coordinate is handed over as latitude, longitude and height in the
                        // same units the receiver reports its own position.
                        if (baseCoordinate != null && baseCoordinate.CoordID != 0)
                        {
                            radioBase.Coordinates = new Brimeto.Ssi.Interfaces.Gnss.Coordinates(baseCoordinate.Latitude, baseCoordinate.Longitude, baseCoordinate.Height);
                        }
                        source = radioBase;
                        break;
                    // Every other source type, including the RTK rover, uses the radio rover
                    // source with no further settings.
                    default:
                        source = survey.CreateCorrectionDataSource(CorrectionDataSourceType.RadioRover);
                        break;
                }
                survey.StartSurvey(new SurveySettings(source));
                // A successful start clears any earlier error text, so callers can read
                // MeasureErrorMessage right after a true result.
                MeasureErrorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>RTK観測を終了する</summary>
        public static bool EndSurvey(ISensor sensor)
        {
            // Without an RTK survey interface, nothing is ended and false is returned.
            var survey = GetInterface<ISsiRtkSurvey>(sensor);
            if (survey == null)
            {
                return false;
            }
            try
            {
                survey.EndSurvey();
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>RTKリセット: a running survey is ended and started again with its settings.</summary>
        public static bool BeginReset(ISensor sensor)
        {
            var survey = GetInterface<ISsiRtkSurvey>(sensor);
            // A reset needs a survey that is running and has settings to restart with. Otherwise
            // it reports false at once and touches nothing.
            if (survey == null || survey.SurveyState != SurveyState.Running || survey.SurveySettings == null)
            {
                return false;
            }
            // Read on the calling thread, before EndSurvey runs, so the restart reuses the
            // settings of the survey that was running.
            SurveySettings settings = survey.SurveySettings;
            // The end and restart run in the background without being awaited. The true below
            // means only that the reset was started, and a failure shows up solely in
            // MeasureErrorMessage.
            Task.Run(() =>
            {
                try
                {
                    survey.EndSurvey();
                    survey.StartSurvey(settings);
                }
                catch (Exception ex)
                {
                    MeasureErrorMessage = ex.Message;
                }
            });
            return true;
        }

        #endregion

        #region アンテナ・気泡管

        /// <summary>内蔵アンテナの高さを設定する(m), measured as the antenna already is.</summary>
        public static bool SetAntennaHeight(ISensor sensor, double val)
        {
            var antennas = GetInterface<ISsiAntenna>(sensor);
            if (antennas == null)
            {
                return false;
            }
            try
            {
                // Only the internal antenna is set. A receiver that returns no internal antenna
                // gives false without any change.
                IAntenna antenna = antennas.GetAntenna(AntennaType.Internal);
                if (antenna == null)
                {
                    return false;
                }
                // The measurement method already configured is kept and only the height changes.
                // With no configuration yet, the first supported method is used, and an empty list
                // throws into the catch.
                MeasurementMethod method = antenna.HeightConfiguration != null ? antenna.HeightConfiguration.MeasurementMethod : antenna.SupportedMeasurementMethods.First();
                antenna.HeightConfiguration = new AntennaHeightConfiguration(val, method);
                // The updated antenna object is written back to the receiver. Changing
                // HeightConfiguration alone does not send it.
                antennas.SetAntenna(antenna);
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>電子気泡管の傾斜値の配信を開始(true)・停止(false)する</summary>
        public static bool SetStreamingTiltValues(ISensor sensor, bool mode)
        {
            // Without an electronic bubble interface, streaming cannot be switched and false is
            // returned.
            var bubble = GetInterface<ISsiElectronicBubble>(sensor);
            if (bubble == null)
            {
                return false;
            }
            try
            {
                if (mode)
                {
                    bubble.StartStreamingTiltValues();
                }
                else
                {
                    bubble.StopStreamingTiltValues();
                }
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>気泡管の最終キャリブレーション日時と有効期限(時間)</summary>
        public static CalibrationAgeInformation GetCalibrationAgeLimit(ISensor sensor)
        {
            var bubble = GetInterface<ISsiElectronicBubble>(sensor);
            try
            {
                // Without a bubble interface, or with no information returned, the method falls
                // through to null, the same result as a failed read.
                var information = bubble?.GetCalibrationAgeInformation();
                if (information != null)
                {
                    // A new object is built from the two values, so the caller holds a copy of the
                    // last calibration time and the age limit.
                    return new CalibrationAgeInformation(information.LastCalibration, information.CalibrationAgeLimit);
                }
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
            }
            return null;
        }

        /// <summary>気泡管キャリブレーションの有効期限(時間)を設定する</summary>
        public static bool SetCalibrationAgeLimit(ISensor sensor, int calibrationAgeLimit)
        {
            // Without a bubble interface, the age limit is not sent and false is returned.
            var bubble = GetInterface<ISsiElectronicBubble>(sensor);
            if (bubble == null)
            {
                return false;
            }
            try
            {
                // The hour count is passed as given. Any range check is left to the receiver,
                // whose rejection lands in the catch.
                bubble.SetCalibrationAgeLimit(calibrationAgeLimit);
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        #endregion

        #region キャリブレーション

        /// <summary>傾斜センサキャリブレーション</summary>
        public static CalibrationContainer TiltSensorCalibrationContainer { get; set; }

        /// <summary>
        /// Confirm and Cancel for the tilt sensor act on whatever steps this list holds at the
        /// moment they are called.
        /// </summary>
        public static List<ICalibrationStep> TiltSensorCalibrationSteps { get; } = new List<ICalibrationStep>();

        /// <summary>機械的ずれのキャリブレーション</summary>
        public static CalibrationContainer MechanicalMisalignmentCalibrationContainer { get; set; }

        public static List<ICalibrationStep> MechanicalMisalignmentCalibrationSteps { get; } = new List<ICalibrationStep>();

        /// <summary>機械的ずれのキャリブレーションのリセット</summary>
        public static CalibrationContainer MechanicalMisalignmentCalibrationResetContainer { get; set; }

        public static List<ICalibrationStep> MechanicalMisalignmentCalibrationResetSteps { get; } = new List<ICalibrationStep>();

        /// <summary>バイアスキャリブレーション</summary>
        public static CalibrationContainer BiasCalibrationContainer { get; set; }

        public static List<ICalibrationStep> BiasCalibrationSteps { get; } = new List<ICalibrationStep>();

        /// <summary>
        /// Each calibration kind pairs a container with a step list: Start runs the container, and
        /// Confirm or Cancel act on the manual steps in the list of the same kind.
        /// </summary>
        public static bool BeginStartTiltSensorCalibration(ISensor sensor) => BeginRunCalibration(sensor, TiltSensorCalibrationContainer);

        public static bool ConfirmTiltSensorCalibration(ISensor sensor) => ConfirmCalibration(sensor, TiltSensorCalibrationSteps);

        public static bool CancelTiltSensorCalibration(ISensor sensor) => CancelCalibration(sensor, TiltSensorCalibrationSteps);

        public static bool BeginStartMechanicalMisalignmentCalibration(ISensor sensor) => BeginRunCalibration(sensor, MechanicalMisalignmentCalibrationContainer);

        public static bool ConfirmMechanicalMisalignmentCalibration(ISensor sensor) => ConfirmCalibration(sensor, MechanicalMisalignmentCalibrationSteps);

        public static bool CancelMechanicalMisalignmentCalibration(ISensor sensor) => CancelCalibration(sensor, MechanicalMisalignmentCalibrationSteps);

        public static bool BeginStartMechanicalMisalignmentCalibrationReset(ISensor sensor) => BeginRunCalibration(sensor, MechanicalMisalignmentCalibrationResetContainer);

        public static bool ConfirmMechanicalMisalignmentCalibrationReset(ISensor sensor) => ConfirmCalibration(sensor, MechanicalMisalignmentCalibrationResetSteps);

        public static bool CancelMechanicalMisalignmentCalibrationReset(ISensor sensor) => CancelCalibration(sensor, MechanicalMisalignmentCalibrationResetSteps);

        public static bool BeginStartBiasCalibration(ISensor sensor) => BeginRunCalibration(sensor, BiasCalibrationContainer);

        public static bool ConfirmBiasCalibration(ISensor sensor) => ConfirmCalibration(sensor, BiasCalibrationSteps);

        public static bool CancelBiasCalibration(ISensor sensor) => CancelCalibration(sensor, BiasCalibrationSteps);

        /// <summary>
        /// Runs the calibration on the SDK's worker; its steps report their states through the
        /// handlers SensorDataGNSS attached, and a failed run raises OnCalibrationFailed.
        /// </summary>
        private static bool BeginRunCalibration(ISensor sensor, CalibrationContainer container)
        {
            // A null container means that calibration kind is not set up, so nothing starts and
            // false is returned.
            if (!CheckInstance(sensor) || container == null)
            {
                return false;
            }
            try
            {
                // Starts with no calibration parameters. The callback runs when the run ends, and
                // EndRunCalibration rethrows any failure of the run. The true returned below means
                // only that the run was started.
                container.BeginRunCalibration(Enumerable.Empty<ICalibrationParameter>(), ar =>
                {
                    try
                    {
                        container.EndRunCalibration(ar);
                    }
                    catch (Exception ex)
                    {
                        MeasureErrorMessage = ex.Message;
                        // The failing container is passed as the sender, so a listener can tell
                        // which calibration kind failed.
                        OnCalibrationFailed?.Invoke(container, EventArgs.Empty);
                    }
                }, null);
                return true;
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>A calibration only waits at a step the user carries out, so confirming goes to those steps.</summary>
        private static bool ConfirmCalibration(ISensor sensor, IEnumerable<ICalibrationStep> steps)
        {
            // Only manual steps can be confirmed; other step types in the list are ignored. For
            // example, a list with one automatic and one manual step confirms the manual one and
            // returns true. An empty list, or a sensor that fails CheckInstance, gives false.
            var manualSteps = CheckInstance(sensor) ? steps.OfType<ICalibrationStepManual>().ToList() : new List<ICalibrationStepManual>();
            manualSteps.ForEach(step => step.Confirm());
            return manualSteps.Count > 0;
        }

        private static bool CancelCalibration(ISensor sensor, IEnumerable<ICalibrationStep> steps)
        {
            // Cancel follows the same rule as confirm: only manual steps are cancelled, and false
            // means none were found or the sensor failed CheckInstance.
            var manualSteps = CheckInstance(sensor) ? steps.OfType<ICalibrationStepManual>().ToList() : new List<ICalibrationStepManual>();
            manualSteps.ForEach(step => step.Cancel());
            return manualSteps.Count > 0;
        }

        #endregion

        #region 慣性航法(IMU)

        /// <summary>慣性航法の設定を取得する; -1 when the receiver has no inertial navigation.</summary>
        public static GNSSControl.InertialNavigationMode GetInertialNavigationMode(ISensor sensor)
        {
            var imu = GetInterface<ISsiInertialNavigation>(sensor);
            try
            {
                if (imu != null)
                {
                    // The SDK mode becomes the app's by its numeric value, so the two enums must
                    // keep matching numbers.
                    return (GNSSControl.InertialNavigationMode)(int)imu.Mode;
                }
            }
            catch (Exception ex)
            {
                MeasureErrorMessage = ex.Message;
            }
            // -1 is outside the enum's named values and stands for both "no inertial navigation"
            // and "read failed". MeasureErrorMessage tells the two apart only after an exception.
            return (GNSSControl.InertialNavigationMode)(-1);
        }

        /// <summary>慣性航法の設定を変更する</summary>
        public static Task<bool> SetInertialNavigationMode(ISensor sensor, GNSSControl.InertialNavigationMode mode)
        {
            var imu = GetInterface<ISsiInertialNavigation>(sensor);
            if (imu == null)
            {
                // An already completed task is returned, so callers await both outcomes the same
                // way without a thread being used.
                return Task.FromResult(false);
            }
            return Task.Run(() =>
            {
                try
                {
                    // The mode is set on the thread pool. An exception from the receiver turns
                    // into a false result rather than a faulted task.
                    imu.Mode = (InertialNavigationMode)(int)mode;
                    return true;
                }
                catch (Exception ex)
                {
                    MeasureErrorMessage = ex.Message;
                    return false;
                }
            });
        }

        /// <summary>IMUデータの配信を開始(true)・停止(false)する</summary>
        public static Task<bool> SetStreamingImuData(ISensor sensor, bool mode)
        {
            var imu = GetInterface<ISsiInertialNavigation>(sensor);
            if (imu == null)
            {
                // Without the interface the result is false at once, with no thread used.
                return Task.FromResult(false);
            }
            return Task.Run(() =>
            {
                try
                {
                    // One call either starts or stops IMU streaming. A false result means the SDK
                    // threw, and the message is kept.
                    if (mode)
                    {
                        imu.StartStreamingImuData();
                    }
                    else
                    {
                        imu.StopStreamingImuData();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    MeasureErrorMessage = ex.Message;
                    return false;
                }
            });
        }

        #endregion

        /// <summary>The feature interface of a connected receiver, else null.</summary>
        private static T GetInterface<T>(ISensor sensor) where T : class
        {
            // The sensor is queried only after CheckInstance accepts it, so every feature call
            // above can treat a null result as "not connected or not offered".
            return CheckInstance(sensor) ? sensor.GetInterface<T>() : null;
        }
    }
}
