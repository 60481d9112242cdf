using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;
using Brimeto.Ssi.Interfaces.Tilt;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;
using Brimeto.Ssi.Interfaces.Display;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using BluetoothCommunicator = ObveDex.Mobile.Communications.BaseBluetoothCommunicator;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Every member is static, so all callers share one angle offset, one target cache, one
    /// measurement state and one reconnect thread. Changing one of these from any screen affects
    /// every other user of the class.
    /// </summary>
    public class ConstApiTS : BaseConstApi
    {
        #region 初期化設定関数
        /// <summary>
        /// Starts the reconnect watcher before connecting and keeps the settings in _CommInfo, so a
        /// later timeout reconnect reuses the same radio, serial or Bluetooth choice.
        /// </summary>
        public static async Task<ConnectError> AutoConnect(ISensor sensor, TSControl.TInitializeOrionInfo orionInfo)
        {
            // Every exception from building the settings or starting the connection lands in one
            // of the catch blocks below. Only ConnectionException shows a message, and all of them
            // end at the final return of Fail.
            try
            {
                // Reset first, because m_Error is static and would otherwise still hold the result
                // of the previous attempt.
                m_Error = ConnectError.None;

                // The watcher thread is started, or re-armed if it already exists, before the
                // connection is tried. It then waits on its event and holds no settings until
                // _CommInfo is written below.
                TimeoutThreadStart();

                // Stored even when no settings can be built. ConnectForTimeout later rebuilds the
                // settings from this same object, so a later reconnect also gets null settings in
                // that case.
                _CommInfo = orionInfo;

                // Null when the sensor is null or no transport flag is set; the method then falls
                // through and reports Fail without trying to connect.
                ConnectionSettings settings = GetConnectionSettings(sensor, orionInfo);
                // Only the sensor argument is checked for null inside GetConnectionSettings.
                // BeginConnect and the connection parameters use the static Sensor, so both are
                // expected to refer to the same instrument.
                if (null != settings)
                {
                    // OnConnectionCompleted writes m_Error before the result is marked completed,
                    // so the value returned after the polling loop belongs to this attempt.
                    var res = Sensor.BeginConnect(settings, OnConnectionCompleted);
                    // Polls every 200 ms instead of blocking, so the awaiting caller's thread
                    // stays free while the connection is made.
                    while (!res.IsCompleted)
                    {
                        // A connection that takes 1.1 s is noticed on the sixth poll, about 1.2 s
                        // after the start, because the completed flag is checked only between 200
                        // ms delays.
                        await Task.Delay(200);
                    }

                    // The value is None, Fail or BatteryLow, as set by OnConnectionCompleted for
                    // this attempt.
                    return m_Error;
                }
            }
            catch (Brimeto.Ssi.DriverException ex)
            { }
            catch (Brimeto.Ssi.OperationCanceledException ex)
            { }
            catch (Brimeto.Ssi.OperationTimeoutException ex)
            { }
            catch (Brimeto.Ssi.Connection.AlreadyConnectedException ex)
            { }
            catch (Brimeto.Ssi.Connection.AuthorizationException ex)
            { }
            catch (Brimeto.Ssi.Connection.ConnectionException ex)
            {
                // This branch shows the battery-low text for any ConnectionException, whatever its
                // message. The method then still returns Fail, not BatteryLow.
                MesBox.ShowError(App.Properties.Resources.CommunicationsMessage_BattteryLowTS);
            }
            catch (Exception ex)
            { }            
            // Reached after any exception, and also when no settings could be built.
            return ConnectError.Fail;
        }

        /// <summary>
        /// 接続するためのプロパティを返す
        /// </summary>
        /// <returns></returns>
        private static ConnectionSettings GetConnectionSettings(ISensor sensor, TSControl.TInitializeOrionInfo orionInfo)
        {
            // Stays null when the sensor is null, when no transport flag is set, or when a
            // Bluetooth mode has no device.
            ConnectionSettings connectSettings = null;
            // The flags are checked in a fixed order: radio, serial, Bluetooth, Bluetooth plus
            // radio, then the built-in radio. If both bEnableRadio and bEnableBT are true, only
            // the radio settings are built.
            if (null != sensor)
            {
                #region 無線接続
                // Radio: the channel and network id come from the stored connection info, and both
                // must match the instrument or the association cannot succeed.
                if (orionInfo.bEnableRadio)
                {
                    // The parameter comes from the static Sensor, not from the sensor argument
                    // that was null-checked above.
                    var RadioSettings = (IConnectionParameterRadioCommonSettings)Sensor.CreateConnectionParameter(ConnectionParameterType.AssociationRadioHf);

                    RadioSettings.Channel = orionInfo.iRadioChannel;
                    RadioSettings.NetworkId = orionInfo.iRadioAddress;

                    connectSettings = new ConnectionSettings(ConnectionType.RadioToAssociationProtocol, new[] { RadioSettings });
                }
                #endregion

                #region シリアル接続(無線モデム)
                else if (orionInfo.bEnableSerial)
                {
                    // The serial path needs only the port number. No channel or network id is set
                    // for it.
                    var Settings = (IConnectionParameterSerialSettings)Sensor.CreateConnectionParameter(ConnectionParameterType.Serial);

                    Settings.Port = orionInfo.iRadioSerialPort;

                    // SerialToSsiProtocol pairs the serial parameter with the SSI protocol. The
                    // parameter list holds this one entry.
                    connectSettings = new ConnectionSettings(ConnectionType.SerialToSsiProtocol, new[] { Settings });
                }
                #endregion

                #region Bluetooth接続
                else if (orionInfo.bEnableBT)
                {
                    // With no paired Bluetooth device the result stays null, and the caller
                    // reports Fail.
                    if (null != orionInfo.cBluetoothDevice)
                    {
                        // BluetoothCommunicator is the alias for BaseBluetoothCommunicator
                        // declared in the using list. It wraps the stored device, and a new one is
                        // made on every call, including each reconnect.
                        var port = new BluetoothCommunicator(orionInfo.cBluetoothDevice);

                        var paramters = new List<IConnectionParameter>();
                        // These parameters come from SensorManagerCommon.Sensor, while the radio
                        // path uses the class's own static Sensor.
                        var extSettings = (IConnectionParameterExternalSettings)SensorManagerCommon.Sensor.CreateConnectionParameter(ConnectionParameterType.External);
                        extSettings.Communicator = port;
                        paramters.Add(extSettings);

                        // The Bluetooth link goes through an external communicator parameter
                        // rather than a built-in transport type.
                        connectSettings = new ConnectionSettings(ConnectionType.SsiProtocol, paramters);
                    }
                }
                #endregion

                #region BT + Radio
                else if (orionInfo.bEnableBTRadio)
                {
                    // Bluetooth plus radio sends both parameters in one list: the Bluetooth
                    // communicator first, then the radio channel and network id.
                    if (null != orionInfo.cBluetoothDevice)
                    {
                        // A fresh communicator is built for the combined mode in the same way as
                        // in the plain Bluetooth branch.
                        var port = new BluetoothCommunicator(orionInfo.cBluetoothDevice);

                        var paramters = new List<IConnectionParameter>();
                        var extSettings = (IConnectionParameterExternalSettings)SensorManagerCommon.Sensor.CreateConnectionParameter(ConnectionParameterType.External);
                        extSettings.Communicator = port;
                        paramters.Add(extSettings);

                        var radioSettings = (IConnectionParameterRadioCommonSettings)SensorManagerCommon.Sensor.CreateConnectionParameter(ConnectionParameterType.AssociationRadioHf);
                        radioSettings.Channel = orionInfo.iRadioChannel;
                        radioSettings.NetworkId = orionInfo.iRadioAddress;
                        paramters.Add(radioSettings);

                        // The combined mode uses the _SsiToBaseRadioProtocol connection type with
                        // the two-item list built above.
                        connectSettings = new ConnectionSettings(ConnectionType._SsiToBaseRadioProtocol, paramters);
                    }
                }
                #endregion

                #region タブレット内蔵無線
                else if (orionInfo.bEnableInternal)
                {
                    // The built-in radio needs no parameters.
                    connectSettings = new ConnectionSettings(ConnectionType.SsiProtocol);
                }
                #endregion
            }

            // Null tells both AutoConnect and ConnectForTimeout that no connection can be
            // attempted.
            return connectSettings;
        }

        /// <summary>
        /// Completion callback for BeginConnect. It runs on a library thread, and its only output
        /// is m_Error.
        /// </summary>
        private static void OnConnectionCompleted(IAsyncResult ar)
        {
            // The completion callback is given to BeginConnect, so it runs once per AutoConnect
            // call that got as far as starting the connection.
            try
            {
                // EndConnect rethrows any connection failure. Nothing after it in the try runs
                // unless the connection succeeded.
                Sensor.EndConnect(ar);
                // Set again here, even though AutoConnect already reset it, so a success always
                // overwrites any earlier Fail.
                m_Error = ConnectError.None;
            }
            catch (Exception ex)
            {
                // Fail is the default for every exception. Only the exact power message below
                // turns it into BatteryLow.
                m_Error = ConnectError.Fail;
                if (ex.Message != null)
                {
                    // Only this exact message text is mapped to BatteryLow. Any other failure,
                    // including a reworded message, stays Fail.
                    if (ex.Message == "Could not connect-EN_NO_POWER: Connection process stops, not enough power (2026)")
                    {
                        m_Error = ConnectError.BatteryLow;
                    }
                }
                // After a failed connect the sensor is put back to an idle state, so the next
                // attempt does not start half-connected.
                switch (Sensor.ConnectionState)
                {
                    // EndConnect threw, yet the state can still read Connected; disconnecting here
                    // leaves the sensor idle for the next attempt.
                    case Brimeto.Ssi.Connection.ConnectionState.Connected:
                        Sensor.Disconnect();
                        break;
                    // A connection still in progress is cancelled rather than left to finish after
                    // the failure has been reported.
                    case Brimeto.Ssi.Connection.ConnectionState.Connecting:
                        Sensor.CancelConnect();
                        break;
                    // Disconnect is called again while a disconnect is already under way.
                    case Brimeto.Ssi.Connection.ConnectionState.Disconnecting:
                        Sensor.Disconnect();
                        break;
                    default:
                        // States not listed here throw from inside the callback.
                        throw new ArgumentOutOfRangeException();
                    // Already idle or lost, so nothing is done and m_Error keeps the value set
                    // above.
                    case Brimeto.Ssi.Connection.ConnectionState.Disconnected:
                    case Brimeto.Ssi.Connection.ConnectionState.ConnectionLost:
                        break;
                }
            }
        }

        /// <summary>
        /// 切断する。
        /// </summary>
        /// <param name="sensor">Sensorインターフェース</param>
        /// <returns>true:切断成功</returns>
        public static bool Disconnect(ISensor sensor)
        {
            // Stops the reconnect watcher before disconnecting, so the disconnect is not seen as a
            // timeout and undone by a reconnect.
            TimeoutThreadAbort();

            // Builds a query command whose worker reports true only if it actually disconnected a
            // connected sensor.
            var command = new CommandItem();
            command.GetFunction(sensor, DisconnectInThread);
            // Returns false when the sensor was not connected: the worker then returns null, and
            // the default false is used.
            var result = command.GetCommand<bool>(false);

            return (result);
        }
        /// <summary>
        /// Returns a boxed true or null, never false, so the default given to GetCommand stands in
        /// for every case that did not disconnect.
        /// </summary>
        private static object DisconnectInThread(CommandItem data)
        {
            if (null != data)
            {
                // 切断
                if (null != data.Sensor)
                {
                    // Only the Connected state is acted on. A sensor that is still Connecting or
                    // already Disconnecting is left as it is, and the result is false.
                    if (ConnectionState.Connected == data.Sensor.ConnectionState)
                    {
                        data.Sensor.Disconnect();
                        return true;
                    }
                }
            }
            // Reached when the command item, its sensor, or a connected state is missing.
            return null;
        }

        #endregion

        #region 角度
        /// <summary>
        /// 前回観測の角度を得る
        /// </summary>
        /// <param name="input">spherical</param>
        /// <param name="dLastHA">前回観測の水平角</param>
        /// <param name="dLastVA">前回観測の鉛直角</param>
        /// <returns>true:成功</returns>
        public static bool GetLastAngles(SphericalAngles input, out Angle dLastHA, out Angle dLastVA)
        {
            // Both outputs are set to DataEmpty first, so callers get defined values even when the
            // method returns false.
            dLastHA = dLastVA = Angle.DataEmpty;

            // Empty spherical angles give false with both outputs left as DataEmpty.
            if (false == input.IsEmpty)
            {
                // Only the horizontal angle goes through the offset. The vertical angle is passed
                // through unchanged, as in GetLastMeasure.
                dLastHA = GetHorizontalAngle(input.HorizontalAngle);
                dLastVA = input.VerticalAngle;

                return true;
            }

            return false;
        }
        /// <summary>
        /// Offset between the instrument's horizontal circle and the app's horizontal angle. It is
        /// held only in this process, and it is added to every angle read and subtracted from every
        /// turn target.
        /// </summary>
        private static Angle m_AngleOffset = 0;

        /// <summary>
        /// 水平角のオフセット取得
        /// </summary>
        /// <param name="sensor">Sensorインターフェース</param>
        /// <param name="angleOffset">現状の水平角のオフセット</param>
        /// <returns>true:成功</returns>
        public static bool GetCurrentHAAdjust(ISensor sensor, out Angle angleOffset)
        {
            // Returns the stored offset without talking to the instrument, so the sensor argument
            // is not used and the result is always true.
            angleOffset = m_AngleOffset;
            return true;
        }

        /// <summary>
        /// 水平角オフセット値を設定・機器に反映
        /// </summary>
        /// <param name="sensor">Sensorインターフェース</param>
        /// <param name="angleOffset">水平角オフセット値</param>
        /// <returns>true:成功</returns>
        public static bool SetCurrentHAAdjust(ISensor sensor, Angle angleOffset)
        {
            // Only the static field changes; nothing is sent to the instrument. The new value
            // takes effect for later reads through GetHorizontalAngle and for turn targets built
            // by CreateTurnToSettings.
            m_AngleOffset = angleOffset;
            return true;
        }

        /// <summary>
        /// 距離と角度を測定する
        /// </summary>
        /// <param name="observations">観測結果</param>
        /// <param name="ppm">補正値</param>
        /// <param name="ha">水平角(ラジアン)</param>
        /// <param name="va">鉛直角(ラジアン)</param>
        /// <param name="sd">斜距離</param>
        /// <returns></returns>
        public static bool GetLastMeasure(IObservationContainer observations, int ppm, out Angle ha, out Angle va, out Distance sd)
        {
            // All three outputs start as DataEmpty, so a missing part of the observation is left
            // empty rather than holding a stale value.
            ha = va = Angle.DataEmpty;
            sd = Distance.DataEmpty;

            if (null != observations)
            {
                // The angle and distance parts are read independently. A container can hold either
                // one, both, or neither.
                if (true == observations.HasObservation<IAngleObservation>())
                {
                    var xangobs = observations.GetObservation<IAngleObservation>();
                    if (null != xangobs)
                    {
                        // The horizontal angle gets the offset through GetHorizontalAngle. The
                        // vertical angle is copied as received.
                        ha = GetHorizontalAngle(xangobs.Angles.HorizontalAngle);
                        va = xangobs.Angles.VerticalAngle;
                    }
                }

                // The distance read does not depend on the angle read, so a missing angle still
                // lets the distance be filled in.
                if (true == observations.HasObservation<IDistanceObservation>())
                {
                    var xdistobs = observations.GetObservation<IDistanceObservation>();
                    if (null != xdistobs)
                    {
                        sd = xdistobs.SlopeDistance;
                        // Applies the ppm scale correction. Example: with 100 m and ppm 20, the
                        // result is 100 + 20 × 0.000001 × 100 = 100.002 m. The line before it is
                        // overwritten by this one.
                        sd = xdistobs.SlopeDistance + (ppm * 0.000001 * xdistobs.SlopeDistance);
                    }
                }

                // True requires all three values. Example: a container with angles but no distance
                // fills ha and va, yet returns false.
                if (false == ha.HasValue || false == va.HasValue || false == sd.HasValue)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 水平角にオフセットを足して返す
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>input + m_AngleOffsetの水平角度、nullの場合はnull</returns>
        public static Angle GetHorizontalAngle(Angle input)
        {
            // Example: an offset of 0.1 rad and a raw reading of 6.25 rad sum to 6.35 rad, which
            // normalizes to about 0.067 rad.
            return Angle.Normalization(input + m_AngleOffset);
        }

        /// <summary>
        /// 斜距離の戻り値を返す
        /// </summary>
        /// <returns>true:戻り値有り、false:戻り値無し</returns>
        public static bool IsExsitSlopeDistance(IObservationContainer observations)
        {
            // A null container gives false, as does a container without a distance part.
            if (null != observations)
            {
                if (true == observations.HasObservation<IDistanceObservation>())
                {
                    var xobs = observations.GetObservation<IDistanceObservation>();
                    if (null != xobs)
                    {
                        // NaN is how an empty slope distance shows, so any number, including 0,
                        // counts as present.
                        return !double.IsNaN(xobs.SlopeDistance);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when the sensor is unusable, there is no tilt interface, or no reading is
        /// available.
        /// </summary>
        public static LevelTilt GetLastTilt(ISensor sensor)
        {
            // The tilt read goes through the command item. Null is the default when the worker
            // returns nothing.
            var command = new CommandItem();
            command.GetFunction(sensor, GetLastTiltInThread);
            return command.GetCommand<LevelTilt>(null);
        }
        /// <summary>
        /// Passes only the sensor on, since reading the tilt needs no input.
        /// </summary>
        private static object GetLastTiltInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetLastTiltMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// Reads the tilt and rewrites it in the app's axes, keeping the reported state.
        /// </summary>
        private static LevelTilt GetLastTiltMain(ISensor sensor)
        {
            // CheckInstance decides whether the sensor can be used. When it fails, null is
            // returned without touching the tilt interface.
            if (true == CheckInstance(sensor))
            {
                // 機体の傾きを取得する
                ISsiTilt tilt = sensor.GetInterface<ISsiTilt>();
                if (null != tilt)
                {
                    // A null reading from the instrument is passed on as null rather than as an
                    // empty LevelTilt.
                    LevelTilt data = tilt.GetTilt();
                    if (null != data)
                    {
                        // 機体座標系～測定座標系に変換
                        Angle xtiltx = Angle.DataEmpty;
                        Angle yTily = Angle.DataEmpty;
                        // The converted axes are written through the ref arguments. The returned
                        // bool is ignored because data is known to be non-null here.
                        GetCurrentTiltData(data, ref xtiltx, ref yTily);

                        // A new LevelTilt is built, so the instrument's object is not changed.
                        // Only the two axes differ from it.
                        return new LevelTilt(data.State, xtiltx, yTily);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 傾斜補正変換
        /// </summary>
        /// <param name="tilt"></param>
        /// <param name="newX"></param>
        /// <param name="newY"></param>
        /// <returns></returns>
        public static bool GetCurrentTiltData(LevelTilt tilt, ref Angle newX, ref Angle newY)
        {
            // Both outputs are reset first, so a null tilt gives DataEmpty for both and false.
            newX = Angle.DataEmpty;
            newY = Angle.DataEmpty;

            if (null != tilt)
            {
                // 傾き補正変換
                newX = double.IsNaN(tilt.Trunnion) ? Angle.DataEmpty : tilt.Trunnion;
                // The sign flip makes Y positive in the opposite direction to the instrument's
                // sighting axis. A sighting value of 0.001 rad becomes -0.001.
                newY = double.IsNaN(tilt.Sighting) ? Angle.DataEmpty : -tilt.Sighting;
                // True as soon as the tilt exists, even when both axes came out as DataEmpty
                // because the readings were NaN.
                return true;
            }

            return false;
        }

        /// <summary>
        /// The flag travels as the command input, and SetCommand returns the worker's result.
        /// </summary>
        public static bool SetCompensatorState(ISensor sensor, bool enabled)
        {
            var command = new CommandItem();
            command.SetFunction(sensor, enabled, SetCompensatorStateInThread);
            return command.SetCommand();
        }
        private static bool SetCompensatorStateInThread(CommandItem data)
        {
            if (null != data)
            {
                // If the command item holds no input, false is used, which disables the
                // compensator.
                bool enabled = data.GetInput(false);

                return SetCompensatorStateMain(data.Sensor, enabled);
            }
            return false;
        }
        private static bool SetCompensatorStateMain(ISensor sensor, bool enabled)
        {
            // Any exception from the compensator is swallowed, and the method returns false.
            if (CheckInstance(sensor) && (null != sensor))
            {
                try
                {
                    // A sensor without a compensator interface gives false without throwing.
                    var compensator = sensor.GetInterface<ISsiTiltCompensator>();
                    if (null != compensator)
                    {
                        if (enabled)
                        {
                            // Enable and disable are separate calls, so the current compensator
                            // state is not read first.
                            compensator.EnableCompensator();
                        }
                        else
                        {
                            compensator.DisableCompensator();
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return false;
        }
        #endregion

        #region レチクル設定
        /// <summary>
        /// The read is tagged Normal with the Reticle id. The ref value is always overwritten, even
        /// with -1 when the read fails.
        /// </summary>
        public static bool GetReticleIlluminationPercentage(ISensor sensor, ref int level)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetReticleIlluminationPercentageInThread);
            // -1 is the failure marker: it is the default if the call gives nothing, and it is
            // also what the worker returns when reticle control is missing.
            level = command.GetCommand(CommandItem.Attribute.Normal, CommandItem.ID.Reticle, -1);
            return (-1 != level);
        }
        /// <summary>
        /// Boxes the brightness as an object, so the int comes back through the command item's
        /// generic getter.
        /// </summary>
        private static object GetReticleIlluminationPercentageInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetReticleIlluminationPercentageMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// Returns whatever brightness the instrument reports, or -1 when the sensor or reticle
        /// interface is missing.
        /// </summary>
        private static int GetReticleIlluminationPercentageMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ILightingControl = sensor.GetInterface<ISsiReticle>();
                if (null != _ILightingControl)
                {
                    return _ILightingControl.GetReticleBrightness();
                }
            }
            return -1;
        }

        /// <summary>
        /// The level is sent as given. Range handling happens later, in
        /// SetReticleIlluminationPercentageMain.
        /// </summary>
        public static bool SetReticleIlluminationPercentage(ISensor sensor, int level)
        {
            var command = new CommandItem();
            command.SetFunction(sensor, level, SetReticleIlluminationPercentageInThread);
            return command.SetCommand();
        }
        private static bool SetReticleIlluminationPercentageInThread(CommandItem data)
        {
            if (null != data)
            {
                // A missing input gives -1, which the Main method then turns into 0, so a command
                // without input switches the reticle off.
                int level = data.GetInput(-1);
                return SetReticleIlluminationPercentageMain(data.Sensor, level);
            }
            return false;
        }
        /// <summary>
        /// Levels outside 0..100 are not clamped to the nearest limit. They become 0, so 150 turns
        /// the reticle off instead of setting it to full.
        /// </summary>
        private static bool SetReticleIlluminationPercentageMain(ISensor sensor, int level)
        {
            if (CheckInstance(sensor))
            {
                ISsiReticle interfaceControl = sensor.GetInterface<ISsiReticle>();
                if (null != interfaceControl)
                {
                    // Example: -5 becomes 0 and 100 is kept, so only values 0 through 100 are sent
                    // as requested.
                    if (0 > level || 100 < level)
                    {
                        level = 0;
                    }
                    interfaceControl.SetReticleBrightness(level);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asynchronous variant. Unlike the synchronous setter, it rejects a level outside 0..100
        /// and returns false instead of sending 0.
        /// </summary>
        private static bool BeginSetReticleBrightnessInThread(CommandItem data)
        {
            // Both ends are accepted: 0 and 100 start the change, while -1 or 101 give false and
            // nothing is sent.
            if (null != data)
            {
                if (true == CheckInstance(data.Sensor))
                {
                    // The interface is fetched through GetReticleInterface, which checks the
                    // sensor for null but not CheckInstance. That check is done just above.
                    var _ILightingControl = GetReticleInterface(data.Sensor);
                    int level = data.GetInput(-1);
                    if ((null != _ILightingControl) && (0 <= level && 100 >= level))
                    {
                        // The brightness change completes later in
                        // BeginSetReticleBrightnessCompleted. True here only means the request was
                        // started.
                        _ILightingControl.BeginSetReticleBrightness(level, BeginSetReticleBrightnessCompleted);

                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Completion callback. It queues the End call as a command tagged Reticle, so the End runs
        /// on the command thread rather than on the library's callback thread.
        /// </summary>
        private static void BeginSetReticleBrightnessCompleted(IAsyncResult ar)
        {
            // The static Sensor is used because the callback receives only the async result.
            var command = new CommandItem();
            command.SetFunction(Sensor, ar, EndSetReticleBrightnessInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.Reticle);
        }
        private static bool EndSetReticleBrightnessInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                IAsyncResult ar = data.GetInput<IAsyncResult>(null);
                return EndSetReticleBrightnessMain(data.Sensor, ar);
            }
            return false;
        }
        private static bool EndSetReticleBrightnessMain(ISensor sensor, IAsyncResult ar)
        {
            // Without a usable sensor or async result, the End call is skipped and false is
            // returned.
            if (CheckInstance(sensor) && (null != ar))
            {
                try
                {
                    var _ILightingControl = GetReticleInterface(sensor);
                    if (null != _ILightingControl)
                    {
                        // Finishes the brightness request. Cancellation, timeout and no-target
                        // errors are caught below and give false.
                        _ILightingControl.EndSetReticleBrightness(ar);
                        return true;
                    }
                }
                catch (Brimeto.Ssi.OperationCanceledException ex)
                { }
                catch (OperationTimeoutException ex)
                { }
                catch (NoTargetException ex)
                {}
            }
            return false;
        }
        /// <summary>
        /// Returns null for a null sensor. It does not call CheckInstance, so callers check the
        /// sensor themselves.
        /// </summary>
        private static ISsiReticle GetReticleInterface(ISensor sensor)
        {
            if (null != sensor)
            {
                return sensor.GetInterface<ISsiReticle>();
            }
            return null;
        }
        #endregion

        #region トラックライト設定
        /// <summary>
        /// Unknown is the fallback when the command gives nothing.
        /// </summary>
        public static TrackLightState GetTracklightMode(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetTracklightModeInThread);
            // The GetCommand overload without an attribute or id is used here, unlike the reticle
            // read.
            return command.GetCommand(TrackLightState.Unknown);
        }
        private static object GetTracklightModeInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetTracklightModeMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// Unknown means either the feature is unsupported or the sensor is unusable; the two cases
        /// are not told apart.
        /// </summary>
        private static TrackLightState GetTracklightModeMain(ISensor sensor)
        {
            // サポートチェック
            if (true == CheckInstance(sensor))
            {
                // The track light interface is fetched on every call and not cached between calls.
                var _ILightingControl = sensor.GetInterface<ISsiTrackLight>();
                if (null != _ILightingControl)
                {
                    return _ILightingControl.GetTrackLightState();
                }
            }
            return TrackLightState.Unknown;
        }

        /// <summary>
        /// The requested state travels as the command input. SetCommand returns the worker's bool
        /// result.
        /// </summary>
        public static bool SetTracklightMode(ISensor sensor, TrackLightState input)
        {
            var command = new CommandItem();
            command.SetFunction(sensor, input, SetTracklightModeInThread);
            return command.SetCommand();
        }
        private static bool SetTracklightModeInThread(CommandItem data)
        {
            if (null != data)
            {
                // With no input, Unknown is passed on and sent to the instrument as it is.
                var state = data.GetInput(TrackLightState.Unknown);

                return SetTracklightModeMain(data.Sensor, state);
            }
            return false;
        }
        private static bool SetTracklightModeMain(ISensor sensor, TrackLightState input)
        {
            // サポートチェック
            if (true == CheckInstance(sensor))
            {
                var _ILightingControl = sensor.GetInterface<ISsiTrackLight>();
                if (null != _ILightingControl)
                {
                    // No support check is made for the chosen state before it is sent. Any error
                    // from the driver is not caught here.
                    _ILightingControl.SetTrackLightState(input);
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region バックライト設定
        /// <summary>
        /// FACE2バックライトの点灯・消灯の設定を取得
        /// </summary>
        /// <param name="sensor">Sensorインターフェース</param>
        /// <returns>true:点灯中</returns>
        public static bool GetFace2Backlight(ISensor sensor)
        {
            // False is the default, so "off", "not supported" and "no result" all read the same to
            // the caller.
            var command = new CommandItem();
            command.GetFunction(sensor, GetFace2BacklightInThread);
            return command.GetCommand(false);
        }
        private static object GetFace2BacklightInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetFace2BacklightMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// Reads the illumination through the display beta interface. False covers both "off" and
        /// "not available".
        /// </summary>
        private static bool GetFace2BacklightMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                // The backlight state is read through the display beta interface.
                var _ILightingControl = sensor.GetInterface<ISsiDisplayBeta>();
                if (null != _ILightingControl)
                {
                    return _ILightingControl.GetIllumination();
                }
            }
            return false;
        }

        /// <summary>
        /// FACE2バックライトの点灯・消灯を設定する
        /// </summary>
        /// <param name="mode">true:ON, false:OFF</param>
        /// <returns>true:ON, false:OFF</returns>
        public static bool SetFace2Backlight(ISensor sensor, bool mode)
        {
            // The on or off flag travels as the command input. The return value is the worker's
            // result, not the light state.
            var command = new CommandItem();
            command.SetFunction(sensor, mode, SetFace2BacklightInThread);
            return command.SetCommand();
        }
        private static bool SetFace2BacklightInThread(CommandItem data)
        {
            if (null != data)
            {
                // A missing input gives false, which switches the backlight off.
                var mode = data.GetInput(false);
                return SetFace2BacklightMain(data.Sensor, mode);
            }
            return false;
        }
        /// <summary>
        /// Returns true when the command was issued, not whether the light is now on or off.
        /// </summary>
        private static bool SetFace2BacklightMain(ISensor sensor, bool mode)
        {
            // サポートチェック
            if (true == CheckInstance(sensor))
            {
                var _ILightingControl = sensor.GetInterface<ISsiDisplayBeta>();
                if (null != _ILightingControl)
                {
                    _ILightingControl.SetIllumination(mode);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region ServoFocus
        /// <summary>
        /// フォーカスを設定する
        /// </summary>
        /// <param name="distance">フォーカス 単位：ミリ</param>
        /// <returns>成功･失敗</returns>
        public static bool SetServoFocus(ISensor sensor, Distance distance)
        {
            // The focus distance travels as the command input.
            var command = new CommandItem();
            command.SetFunction(sensor, distance, SetServoFocusInThread);
            return command.SetCommand();
        }
        private static bool SetServoFocusInThread(CommandItem data)
        {
            if (null != data)
            {
                // A missing input gives DataEmpty, which the Main method refuses before reaching
                // the instrument.
                var distance = data.GetInput(Distance.DataEmpty);

                return SetServoFocusMain(data.Sensor, distance);
            }
            return false;
        }
        /// <summary>
        /// An empty distance is refused before the instrument is touched. Exceptions are shown to
        /// the user and reported as false.
        /// </summary>
        private static bool SetServoFocusMain(ISensor sensor, Distance distance)
        {
            try
            {
                // Both the sensor check and the distance check must pass before the focus
                // interface is fetched.
                if (CheckInstance(sensor) && (true == distance.HasValue))
                {
                    var _ISsiServoFocus = sensor.GetInterface<ISsiServoFocus>();
                    if (null != _ISsiServoFocus)
                    {
                        _ISsiServoFocus.SetFocusDistance(distance);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The user sees the error dialog here, and the command reports false.
                MesBox.ShowUnexpected(ex);
                return false;
            }
            return false;
        }
        #endregion

        #region Turn
        /// <summary>
        /// 指定した方向に向ける
        /// </summary>
        /// <param name="horizontalAngle">水平角</param>
        /// <param name="verticalAngle">鉛直角</param>
        /// <param name="bWaitForFinish">判断コマンドの呼び出しを終了するまで待つか</param>
        /// <param name="bTurnSlow">ターンの速度をゆっくりにするか</param>
        /// <returns>成功･失敗</returns>
        public static bool SetPosition(ISensor sensor, Angle horizontalAngle, Angle verticalAngle, bool bWaitForFinish, bool bTurnSlow)
        {
            // The waiting path queues a command with a time limit and retries the turn. The other
            // path only begins the turn and finishes later through callbacks.
            if (bWaitForFinish)
            {
                return TurnTo(sensor, horizontalAngle, verticalAngle, bTurnSlow);
            }
            else
            {
                // The non-waiting path returns true as soon as the servo exists, even if no
                // settings could be built.
                return BeginTurnMain(sensor, horizontalAngle, verticalAngle, bTurnSlow);
            }
        }

        /// <summary>
        /// Fails when either angle is empty, because no settings can be built for it.
        /// </summary>
        private static bool TurnTo(ISensor sensor, Angle horizontalAngle, Angle verticalAngle, bool bTurnSlow)
        {
            // An unusable sensor or missing servo gives false without building settings.
            if (CheckInstance(sensor))
            {
                var _SsiServo = GetServoInterface(sensor);
                if (null != _SsiServo)
                {
                    // The slow turn uses a slew speed of 0.2. Otherwise the speed is left empty
                    // and no speed feature is sent.
                    var speed = bTurnSlow ? (Angle)0.2 : Angle.DataEmpty;
                    // The offset is taken out inside CreateTurnToSettings, so horizontalAngle is
                    // in the app's frame here.
                    var settings = CreateTurnToSettings(_SsiServo, horizontalAngle, verticalAngle, speed);
                    if (null != settings)
                    {
                        // bTurnSlow is passed on but has no further effect there; the speed is
                        // already inside the settings.
                        return TurnToMain(sensor, settings, bTurnSlow);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Always returns true, whatever the turn result on the command thread was.
        /// </summary>
        private static bool TurnToMain(ISensor sensor, TurnToSettings param, bool bTurnSlow)
        {
            var command = new CommandItem();
            // The settings travel as the command input to TurnToInThread, which does the turn and
            // the angle check.
            command.SetFunction(sensor, param, TurnToInThread);
            // 10000 is the time limit given to the command.
            command.SetCommand(10000);

            return true;
        }
        /// <summary>
        /// Tries the turn up to twice. A try counts as successful only if the last stored angle,
        /// with the offset applied, lies within 5° of the requested direction.
        /// </summary>
        private static bool TurnToInThread(CommandItem data)
        {
            // data.Sensor is read before data is checked, so this worker expects a non-null
            // command item.
            if (CheckInstance(data.Sensor))
            {
                // Turnコマンドチェック用
                var param = data.GetInput<TurnToSettings>(null);
                // The cast happens before the null check below, so a null param throws here.
                ITurnToParameterAngle prm = (ITurnToParameterAngle)param.Parameter;

                // The servo interface is fetched again on the command thread rather than reused
                // from the caller.
                var _SsiServo = GetServoInterface(data.Sensor);
                if ((null != _SsiServo) && (null != param) && (null != prm))
                {
                    try
                    {
                        // 回転に失敗する場合は、角度に見当がつく場合２回リトライする。
                        // 回転終了後に角度チェックし回転不十分な場合はリトライする。
                        for (int cnt = 0; cnt < 2; cnt++)
                        {
                            // TurnTo blocks until the turn ends. The second try runs only when the
                            // angle check after the first one fails.
                            _SsiServo.TurnTo(param);

                            // Uses the latest angle stored by SensorDataTS, not a fresh reading.
                            // How close the check is depends on that value being updated once the
                            // turn has finished.
                            SphericalAngles Angle = SensorDataTS.GetInstance().m_AngleLast;
                            // The requested angle is compared with the last stored angle, not with
                            // a value returned by TurnTo.
                            if (CheckRotatedAngle(prm, Angle))
                            {
                                return true;
                            }
                        }
                        // Both tries ended outside the 5° window. No exception was thrown, so the
                        // false comes from the angle check.
                        return false;
                    }
                    catch (Brimeto.Ssi.OperationCanceledException ex)
                    { }
                    catch (OperationTimeoutException ex)
                    { }
                    catch (SsiException ex)
                    { }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares horizontal angles only; the vertical angle is not checked.
        /// </summary>
        private static bool CheckRotatedAngle(ITurnToParameterAngle prm, SphericalAngles sphericalAngles)
        {
            // A null parameter counts as a failed check.
            if (null != prm)
            {
                // Puts the offset back, because the turn parameter holds the instrument-frame
                // angle and GetLastAngles returns the app-frame angle.
                Angle turnHa = Angle.Normalization(prm.Angles.HorizontalAngle + m_AngleOffset);
                // The outputs are DataEmpty when the stored angles are empty. The vertical output
                // is read but not compared.
                GetLastAngles(sphericalAngles, out Angle last_ha, out Angle last_va);

                // Example: offset 0.1 and a parameter angle of 0.9 give turnHa 1.0. A raw reading
                // of 0.95 gives last_ha 1.05. The difference 0.05 is below 0.0873, so the check
                // passes.
                Angle ang = Math.Abs(last_ha - turnHa);
                // 5° is converted to radians once per call, about 0.0873, and used for both the
                // near-zero and near-2π windows.
                Angle CheckDegree = Angle.DegreeToRadian(5);
                // Accepts differences within 5° (about 0.0873 rad) of 0 or of 2π, so a wraparound
                // counts as a match. Example: a raw difference of 6.25 rad is above 2π − 0.0873 ≈
                // 6.196, so it passes.
                if ((0.0 <= ang && ang < CheckDegree) || ((2.0 * Math.PI - CheckDegree) < ang && ang <= 2.0 * Math.PI))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region BeginTurn
        /// <summary>
        /// 指定した方向に向ける
        /// </summary>
        /// <param name="horizontalAngle">水平角</param>
        /// <param name="verticalAngle">鉛直角</param>
        /// <param name="bTurnSlow">ターンの速度をゆっくりにするか</param>
        /// <returns>成功･失敗</returns>
        private static bool BeginTurnMain(ISensor sensor, Angle horizontalAngle, Angle verticalAngle, bool bTurnSlow)
        {
            // Same sensor and servo checks as TurnTo, but no time limit or angle check follows.
            if (CheckInstance(sensor))
            {
                var _SsiServo = GetServoInterface(sensor);
                if (null != _SsiServo)
                {
                    // The slow speed is 0.2, the same as in TurnTo. When bTurnSlow is false the
                    // speed feature is left out.
                    var speed = bTurnSlow ? (Angle)0.2 : Angle.DataEmpty;
                    var settings = CreateTurnToSettings(_SsiServo, horizontalAngle, verticalAngle, speed);
                    if (null != settings)
                    {
                        // The Begin command is tagged Turn, and its End comes back through
                        // OnTurnToCompleted with the same id.
                        var command = new CommandItem();
                        command.SetFunction(sensor, settings, BeginTurnInThread);
                        command.SetCommand(CommandItem.Attribute.Begin, CommandItem.ID.Turn);
                    }

                    // Returned once a servo exists, whether or not settings were built and the
                    // command was queued.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Begin part of the non-waiting turn. Completion comes back through OnTurnToCompleted.
        /// </summary>
        private static bool BeginTurnInThread(CommandItem data)
        {
            if (null != data)
            {
                // コマンドリスト側と共通
                if (CheckInstance(data.Sensor))
                {
                    var _SsiServo = GetServoInterface(data.Sensor);
                    // The settings built in BeginTurnMain arrive here as the command input.
                    var input = data.GetInput(default(TurnToSettings));

                    if ((null != _SsiServo) && (null != input))
                    {
                        // BeginTurnTo returns at once. The turn's result is reported later through
                        // EndTurnTo in EndTurnToMain.
                        _SsiServo.BeginTurnTo(input, OnTurnToCompleted);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the library's callback thread. It hands EndTurnTo to the command thread, tagged
        /// Turn, so the end call is serialized with the other commands.
        /// </summary>
        private static void OnTurnToCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor because the callback receives only the async result.
            command.SetFunction(Sensor, ar, EndTurnInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.Turn);
        }

        private static bool EndTurnInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndTurnToMain(data.Sensor, ar);
            }
            return false;
        }

        /// <summary>
        /// Cancel, timeout and other SSI errors from the turn are only reported as false.
        /// </summary>
        private static bool EndTurnToMain(ISensor sensor, IAsyncResult ar)
        {
            // A null async result skips EndTurnTo entirely and gives false.
            if (CheckInstance(sensor) && (null != ar))
            {
                try
                {
                    var _SsiServo = GetServoInterface(sensor);
                    if (null != _SsiServo)
                    {
                        // EndTurnTo raises any error from the turn. The catch blocks below turn
                        // those errors into false.
                        _SsiServo.EndTurnTo(ar);

                        return true;
                    }
                }
                catch (Brimeto.Ssi.OperationCanceledException ex)
                { }
                catch (OperationTimeoutException ex)
                { }
                catch (SsiException ex)
                { }
            }
            return false;
        }

        #endregion

        #region 共通部分
        /// <summary>
        /// Returns null if either angle is empty. The offset is removed here, so the instrument
        /// receives its own circle reading. Example: offset 0.1 and target 1.0 give 0.9 sent to the
        /// servo.
        /// </summary>
        private static TurnToSettings CreateTurnToSettings(ISsiServo servo, Angle horizontalAngle, Angle verticalAngle, Angle speed)
        {
            // Both angles must hold values, so a target with only a horizontal angle builds
            // nothing.
            if ((null != servo) && (true == horizontalAngle.HasValue) && (true == verticalAngle.HasValue))
            {
                var angle = (ITurnToParameterAngle)servo.CreateTurnToParameter(TurnToParameterType.Angle);
                // Normalization wraps the result as in GetHorizontalAngle. Example: target 0.05
                // with offset 0.1 gives -0.05, which wraps to about 6.233 rad.
                var hAngle = Angle.Normalization(horizontalAngle - m_AngleOffset);
                // The vertical angle is sent as given, because the offset applies only to the
                // horizontal circle.
                angle.Angles = new SphericalAngles(hAngle, verticalAngle);
                // The feature sequence is made here but only runs when it is enumerated later.
                var feature = CreateTurnToFeasure(servo, speed);
                return new TurnToSettings(angle, feature);
            }
            return null;
        }

        /// <summary>
        /// Lazy sequence. It yields the speed feature only when a speed is set, and is otherwise
        /// empty.
        /// </summary>
        private static IEnumerable<ITurnToFeature> CreateTurnToFeasure(ISsiServo servo, Angle speed)
        {
            if ((null != servo) && (true == speed.HasValue))
            {
                var feature = (ITurnToFeatureSpeed)servo.CreateTurnToFeature(TurnToFeatureType.SlewSpeed);
                // Speed comes from the caller, which only sets 0.2 or leaves it empty.
                feature.Speed = speed;
                yield return feature;
            }
        }

        private static ISsiServo GetServoInterface(ISensor sensor)
        {
            // Returns null for a null sensor or when the interface is missing. GetInterface is
            // called a second time to produce the result.
            return (null != sensor && null != sensor.GetInterface<ISsiServo>()) ? sensor.GetInterface<ISsiServo>() : null;
        }
        #endregion

        #region Flip
        /// <summary>
        /// Flipを行う
        /// </summary>
        /// <param name="bWaitForFinish">判断コマンドの呼び出しを終了するまで待つか</param>
        /// <returns>成功･失敗</returns>
        public static bool Flip(ISensor sensor, bool bWaitForFinish)
        {
            // The waiting flip blocks on a timed command. The other path starts the flip and
            // finishes through callbacks.
            if (bWaitForFinish)
            {
                return Flip(sensor);
            }
            else
            {
                return BeginFlipMain(sensor);
            }
        }
        /// <summary>
        /// Waiting flip. Like the waiting turn, it always returns true once queued.
        /// </summary>
        private static bool Flip(ISensor sensor)
        {
            // A missing face interface gives false before any command is queued.
            if (CheckInstance(sensor))
            {
                var _ISsiFace = GetFaceInterface(sensor);
                if (null != _ISsiFace)
                {
                    return ChangeFaceMain(sensor, _ISsiFace);
                }
            }
            return false;
        }
        private static bool ChangeFaceMain(ISensor sensor, ISsiFace face)
        {
            var command = new CommandItem();
            // The face interface itself is the command input, so the worker does not fetch it
            // again.
            command.SetFunction(sensor, face, ChangeFaceInThread);
            // 10000 is passed as the limit for the waiting flip, the same value the waiting turn
            // uses.
            command.SetCommand(10000);
            return true;
        }
        private static bool ChangeFaceInThread(CommandItem data)
        {
            // Both the command item and its sensor must pass before the face change is tried.
            if ((null != data) && (true == CheckInstance(data.Sensor)))
            {
                try
                {
                    // The face interface is passed through the command input and is not fetched
                    // again.
                    var _ISsiFace = data.GetInput(default(ISsiFace));

                    if (null != _ISsiFace)
                    {
                        // ChangeFace blocks until the face change finishes. SsiException is the
                        // only exception caught, and it gives false.
                        _ISsiFace.ChangeFace();

                        return true;
                    }
                }
                catch (SsiException ex)
                { }
            }
            return false;
        }

        /// <summary>
        /// Returns the queue result of the Begin command. The flip result arrives later through
        /// OnFlipCompleted.
        /// </summary>
        private static bool BeginFlipMain(ISensor sensor)
        {
            // The flip is queued only when the face interface exists, so a sensor without one
            // gives false.
            if (CheckInstance(sensor))
            {
                var _ISsiFace = GetFaceInterface(sensor);
                if (null != _ISsiFace)
                {
                    var command = new CommandItem();
                    command.SetFunction(sensor, _ISsiFace, BeginFlipInThread);
                    // Tagged Begin with the Flip id. Its End is queued under the same id by
                    // OnFlipCompleted.
                    return command.SetCommand(CommandItem.Attribute.Begin, CommandItem.ID.Flip);
                }
            }
            return false;
        }
        private static bool BeginFlipInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                // Fetches the face interface again instead of reading the one passed in as input.
                var _ISsiFace = GetFaceInterface(data.Sensor);
                if (null != _ISsiFace)
                {
                    // BeginChangeFace returns at once. Completion arrives through OnFlipCompleted.
                    _ISsiFace.BeginChangeFace(OnFlipCompleted);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Queues EndChangeFace on the command thread, tagged Flip.
        /// </summary>
        private static void OnFlipCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor because the callback receives only the async result.
            command.SetFunction(Sensor, ar, EndChangeFaceInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.Flip);
        }

        private static bool EndChangeFaceInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                // A null async result skips the End call, and the worker returns false.
                var ar = data.GetInput(default(IAsyncResult));

                if (null != ar)
                {
                    return EndChangeFaceMain(data.Sensor, ar);
                }
            }
            return false;
        }

        private static bool EndChangeFaceMain(ISensor sensor, IAsyncResult ar)
        {
            if (CheckInstance(sensor) && (null != ar))
            {
                try
                {
                    var _ISsiFace = GetFaceInterface(sensor);
                    if (null != _ISsiFace)
                    {
                        // EndChangeFace reports the result of the flip. SsiException is turned
                        // into false, and other exceptions are not caught here.
                        _ISsiFace.EndChangeFace(ar);

                        return true;
                    }
                }
                catch (SsiException ex)
                { }
            }
            return false;
        }
        private static ISsiFace GetFaceInterface(ISensor sensor)
        {
            // Returns null for a null sensor or when the interface is missing, asking for it twice
            // when it is present.
            return (null != sensor && null != sensor.GetInterface<ISsiFace>()) ? sensor.GetInterface<ISsiFace>() : null;
        }

        #endregion

        #region Joystick
        /// <summary>
        /// ジョイスティック動作を開始する
        /// </summary>
        /// <param name="horizontalSpeed">水平方向のパーセント値 -100..100</param>
        /// <param name="verticalSpeed">垂直方向のパーセント値 -100..100</param>
        /// <param name="acceleration">加速度</param>
        /// <returns>成功･失敗</returns>
        public static async Task<ISsiJoystick> JoystickTurn(ISensor sensor, int horizontalSpeed, int verticalSpeed, int acceleration)
        {
            // Each failed check returns null, so a null result means no joystick was started.
            if (CheckInstance(sensor))
            {
                var _ISsiJoystick = GetJoysticInterface(sensor);
                if (null != _ISsiJoystick)
                {
                    // Percentages are turned into speeds inside CreateJoystickSettings. A null
                    // result means the variable-direction joystick is not supported.
                    var settings = CreateJoystickSettings(_ISsiJoystick, horizontalSpeed, verticalSpeed, acceleration);
                    if (null != settings)
                    {
                        var command = new CommandItem();

                        // _isEnd and _result are shared with StopTracking's synchronous path.
                        // Resetting them under the lock keeps a value left over from an earlier
                        // command from ending this wait early.
                        lock (_syncObject)
                        {
                            _isEnd = false;
                            _result = false;
                        }
                        command.SetFunction(sensor, settings, StartJoystickInThread);
                        // When the command is queued, the wait below depends on
                        // StartJoystickInThread setting _isEnd.
                        if (command.SetCommand())
                        {
                            // Polls every 50 ms with no upper limit. The loop ends only when a
                            // worker sets _isEnd, either StartJoystickInThread or
                            // StopTrackingInSyncThread.
                            while (_isEnd == false)
                            {
                                await Task.Delay(50);
                            }
                            // The interface comes back only when the start succeeded. A failure
                            // reported by the worker gives null.
                            return (true == _result) ? _ISsiJoystick : null;
                        }
                        // Reached when SetCommand returned false. The interface is returned
                        // although the start was not confirmed.
                        return _ISsiJoystick;
                    }
                }
            }
            return null;
        }

        private static bool StartJoystickInThread(CommandItem data)
        {
            if (null != data)
            {
                // The settings built by CreateJoystickSettings are the command input. Default null
                // is then refused in StartJoystickMain.
                var settings = data.GetInput(default(IJoystickTurnVariableDirection));

                // Stores the result and the end flag together under the lock, so the waiting
                // caller sees a consistent pair.
                lock (_syncObject)
                {
                    _result = StartJoystickMain(data.Sensor, settings);
                    _isEnd = true;
                }
            }
            // Reads _result outside the lock, so another writer may have changed it by the time it
            // returns.
            return _result;
        }
        /// <summary>
        /// An exception from the start is shown to the user and reported as false.
        /// </summary>
        private static bool StartJoystickMain(ISensor sensor, IJoystickTurnVariableDirection input)
        {
            // An exception from any step, including the interface fetch, is shown to the user.
            try
            {
                if (CheckInstance(sensor))
                {
                    var _ISsiJoystick = GetJoysticInterface(sensor);
                    if ((null != _ISsiJoystick) && (null != input))
                    {
                        // StartJoystick is synchronous. Motion then continues until JoystickStop
                        // or another stop call.
                        _ISsiJoystick.StartJoystick(input);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        /// <summary>
        /// Asynchronous start. Completion is queued as an End command tagged JoystickStart.
        /// </summary>
        private static bool BeginStartJoystickInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                // Both the interface and the settings input must be present for the asynchronous
                // start.
                var _ISsiJoystick = GetJoysticInterface(data.Sensor);
                var input = data.GetInput(default(IJoystickTurnVariableDirection));

                if ((null != _ISsiJoystick) && (null != input))
                {
                    // The completion callback queues the End under the JoystickStart id.
                    _ISsiJoystick.BeginStartJoystick(input, OnBeginStartJoystickCompleted);

                    return true;
                }
            }
            return false;
        }

        private static void OnBeginStartJoystickCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndStartJoystickInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.JoystickStart);
        }

        private static bool EndStartJoystickInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndStartJoystickMain(data.Sensor, ar);
            }
            return false;
        }

        private static bool EndStartJoystickMain(ISensor sensor, IAsyncResult ar)
        {
            if (CheckInstance(sensor) && (null != ar))
            {
                try
                {
                    var _ISsiJoystick = GetJoysticInterface(sensor);

                    if (null != _ISsiJoystick)
                    {
                        // Cancellation, timeout and no-target errors are caught below. Any other
                        // exception leaves this method.
                        _ISsiJoystick.EndStartJoystick(ar);

                        return true;
                    }
                }
                catch (Brimeto.Ssi.OperationCanceledException ex)
                { }
                catch (OperationTimeoutException ex)
                { }
                catch (NoTargetException ex)
                { }
            }
            return false;
        }

        private static ISsiJoystick GetJoysticInterface(ISensor sensor)
        {
            // Returns null for a null sensor or when the interface is missing, asking for it twice
            // when it is present.
            return (null != sensor && null != sensor.GetInterface<ISsiJoystick>()) ? sensor.GetInterface<ISsiJoystick>() : null;
        }

        /// <summary>
        /// Only the variable-direction joystick is used. Instruments without it give null, and no
        /// command is sent.
        /// </summary>
        private static IJoystickTurnVariableDirection CreateJoystickSettings(ISsiJoystick instance, int horizontalSpeed, int verticalSpeed, int acceleration)
        {
            // IsSupported is checked first, so the cast below does not meet an unsupported
            // joystick type.
            if ((null != instance) && instance.IsSupported(JoystickTurnType.JoystickTurnVariableDirection))
            {
                var param = (IJoystickTurnVariableDirection)instance.CreateTurn(JoystickTurnType.JoystickTurnVariableDirection);
                // Both axes go through the same percentage-to-speed conversion and limit.
                param.HorizontalSpeed = CalcSpeed(param, horizontalSpeed);
                param.VerticalSpeed = CalcSpeed(param, verticalSpeed);
                return param;
            }
            return null;
        }
        /// <summary>
        /// Converts a percentage of the maximum speed and clamps it to ±maximum. With a maximum of
        /// 1.0: input 50 gives 0.5, 150 gives 1.0, and -150 gives -1.0.
        /// </summary>
        private static double CalcSpeed(IJoystickTurnVariableDirection param, int input)
        {
            // Example: with a maximum of 2.0 and an input of -30, ori is 2.0 × -30 / 100 = -0.6.
            double ori = param.MaximumSpeed * input / 100.0;
            // The fallback is picked from the sign: below -maximum it becomes -maximum, otherwise
            // +maximum.
            double newSpeed = ori < -param.MaximumSpeed ? -param.MaximumSpeed : param.MaximumSpeed;
            // Example: with a maximum of 2.0, input 120 gives ori 2.4, which is out of range. 2.4
            // is not below -2.0, so 2.0 is returned.
            return -param.MaximumSpeed <= ori && ori <= param.MaximumSpeed ? ori : newSpeed;
        }
        #endregion

        #region StopJoystick
        /// <summary>
        /// ジョイスティック動作を停止する
        /// </summary>
        /// <returns>成功･失敗</returns>
        public static bool JoystickStop(ISensor sensor)
        {
            // The sensor is checked before queuing, so an unusable sensor never creates a command.
            if (BaseConstApi.CheckInstance(sensor))
            {
                var command = new CommandItem();
                // The stop needs no input, so null is sent with an explicit ISsiJoystick type
                // argument.
                command.SetFunction<ISsiJoystick>(sensor, null, StopJoystickInThread);
                return command.SetCommand();
            }
            return false;
        }

        private static bool StopJoystickInThread(CommandItem data)
        {
            // A null command item gives false without reaching the joystick.
            return ((null != data) && StopJoystickMain(data.Sensor));
        }

        private static bool StopJoystickMain(ISensor sensor)
        {
            try
            {
                if (CheckInstance(sensor))
                {
                    var _ISsiJoystick = GetJoysticInterface(sensor);

                    if (null != _ISsiJoystick)
                    {
                        // StopJoystick is synchronous. Exceptions are shown to the user and turned
                        // into false.
                        _ISsiJoystick.StopJoystick();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        /// <summary>
        /// Does not check the interface for null, unlike the other stop paths.
        /// </summary>
        private static bool BeginStopJoystickInThread(CommandItem data)
        {
            if (null != data)
            {
                // コマンドリスト側と共通
                data.Sensor.GetInterface<ISsiJoystick>().BeginStopJoystick(OnBeginStopJoystickCompleted);

                return true;
            }
            return false;
        }

        private static void OnBeginStopJoystickCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndStopJoystickInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.JoystickStop);
        }

        private static bool EndStopJoystickInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndStopJoystickMain(data.Sensor, ar);
            }
            return false;
        }

        private static bool EndStopJoystickMain(ISensor sensor, IAsyncResult ar)
        {
            if (CheckInstance(sensor) && (null != ar))
            {
                var _ISsiJoystick = GetJoysticInterface(sensor);

                if (null != _ISsiJoystick)
                {
                    // There is no try block here, so an exception from EndStopJoystick leaves this
                    // method.
                    _ISsiJoystick.EndStopJoystick(ar);

                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Search
        /// <summary>
        /// 目標へのサーチを行う
        /// </summary>
        /// <param name="horizontalRange">サーチレンジ(水平)</param>
        /// <param name="verticalRange">サーチレンジ(鉛直)</param>
        /// <param name="bWaitForFinish">判断コマンドの呼び出しを終了するまで待つか</param>
        /// <returns>成功･失敗</returns>
        public static bool Search(ISensor sensor, Angle horizontalRange, Angle verticalRange, bool bWaitForFinish)
        {
            // The waiting search blocks in SearchInThread until the search ends. The other path
            // only begins it.
            if (bWaitForFinish)
            {
                return Search(sensor, horizontalRange, verticalRange);
            }
            // The SearchAsync result is not checked, so this branch returns true even when the
            // search could not be started.
            SearchAsync(sensor, horizontalRange, verticalRange);
            return true;
        }

        /// <summary>
        /// Set to false when an asynchronous search begins, and back to true when its End call
        /// runs, whatever the outcome.
        /// </summary>
        public static bool IsSearchFinshed { get; private set; } = true;
        public static void CancelSearch(ISensor sensor)
        {
            var command = new CommandItem();
            // The cancel goes through the query form of the command item, so it is handled like a
            // read.
            command.GetFunction(sensor, CancelSearchInThread);
            // The result is ignored, and the caller gets no sign of whether anything was
            // cancelled.
            command.GetCommand(false);
        }
        /// <summary>
        /// Cancels only a search that is running, and always reports true.
        /// </summary>
        private static object CancelSearchInThread(CommandItem data)
        {
            if (null != data)
            {
                // The sensor is not checked with CheckInstance before its search interface is
                // fetched here.
                var _SsiSearch = data.Sensor.GetInterface<ISsiSearch>();
                if (null != _SsiSearch && _SsiSearch.SearchState == SearchState.Running)
                {
                    _SsiSearch.CancelSearch();
                }
            }
            return true;
        }

        private static bool Search(ISensor sensor, Angle horizontalRange, Angle verticalRange)
        {
            if (true == CheckInstance(sensor))
            {
                // The search interface must exist before the range settings are built.
                var _SsiSearch = sensor.GetInterface<ISsiSearch>();
                if (null != _SsiSearch)
                {
                    // Null when either range is empty. SearchMain still queues the command, and
                    // the worker then returns false.
                    var param = CreateSearchSettings(_SsiSearch, horizontalRange, verticalRange);
                    return SearchMain(sensor, param);
                }
            }
            return false;
        }
        private static bool SearchMain(ISensor sensor, ISearchParameterRelativeAngles param)
        {
            var command = new CommandItem();
            // The relative-angle parameter is the command input.
            command.SetFunction(sensor, param, SearchInThread);
            return command.SetCommand();
        }
        private static bool SearchInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                var param = data.GetInput(default(ISearchParameterRelativeAngles));
                // A null parameter, meaning an empty range, ends the worker with false.
                if (null != param)
                {
                    var _SsiSearch = data.Sensor.GetInterface<ISsiSearch>();
                    if (null != _SsiSearch)
                    {
                        try
                        {
                            // Search blocks until it finishes. Cancellation, timeout and no target
                            // found give false.
                            _SsiSearch.Search(param);
                            return true;
                        }
                        catch (Brimeto.Ssi.OperationCanceledException ex)
                        { }
                        catch (OperationTimeoutException ex)
                        { }
                        catch (Brimeto.Ssi.Interfaces.TotalStation.Targets.NoTargetException ex)
                        { }
                    }
                }
            }
            return false;
        }

        public static ISsiSearch SearchAsync(ISensor sensor, Angle horizontalRange, Angle verticalRange)
        {
            if (true == CheckInstance(sensor))
            {
                // Returns null only when the sensor or search interface is missing.
                var _SsiSearch = sensor.GetInterface<ISsiSearch>();
                if (null != _SsiSearch)
                {
                    // The parameter may be null here. BeginSearchInThread then refuses it, and no
                    // search starts.
                    var param = CreateSearchSettings(_SsiSearch, horizontalRange, verticalRange);

                    var command = new CommandItem();
                    command.SetFunction(sensor, param, BeginSearchInThread);
                    // Tagged Begin with the Search id. OnSearchCompleted queues the End under the
                    // same id.
                    command.SetCommand(CommandItem.Attribute.Begin, CommandItem.ID.Search);

                    // The interface is returned right after queuing, before the search has
                    // actually begun.
                    return _SsiSearch;
                }
            }
            return null;
        }
        /// <summary>
        /// Clamps both ranges to 0.03491..0.8727 rad, about 2°..50°. Example: 0.01 becomes 0.03491,
        /// and 1.2 becomes 0.8727. Returns null if either range is empty.
        /// </summary>
        private static ISearchParameterRelativeAngles CreateSearchSettings(ISsiSearch instance, Angle horizontalRange, Angle verticalRange)
        {
            if ((null != instance) && (true == horizontalRange.HasValue) && (true == verticalRange.HasValue))
            {
                // The relative parameter type means the ranges are spans around the current
                // direction.
                var param = (ISearchParameterRelativeAngles)instance.CreateParameter(SearchParameterType.Relative);
                Angle angleMin = 0.03491;
                horizontalRange = horizontalRange < angleMin ? angleMin : horizontalRange;
                verticalRange = verticalRange < angleMin ? angleMin : verticalRange;

                Angle angleMax = 0.8727;
                horizontalRange = horizontalRange > angleMax ? angleMax : horizontalRange;
                verticalRange = verticalRange > angleMax ? angleMax : verticalRange;

                // The clamped values are written, so the caller's own angles stay unchanged.
                param.HorizontalAngle = horizontalRange;
                param.VerticalAngle = verticalRange;
                return param;
            }
            return null;
        }
        private static bool BeginSearchInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                var _SsiSearch = data.Sensor.GetInterface<ISsiSearch>();
                var param = data.GetInput(default(ISearchParameterRelativeAngles));
                // Cleared before BeginSearch, so a failure notice can be held back while a search
                // is in progress.
                if ((null != _SsiSearch) && (null != param) && (null != _SsiSearch))
                {
                    // サーチで失敗のエラー通知を消したかったため
                    IsSearchFinshed = false;
                    // BeginSearch returns at once. OnSearchCompleted queues EndSearch when the
                    // instrument finishes.
                    _SsiSearch.BeginSearch(param, OnSearchCompleted);
                    return true;
                }
            }
            return false;
        }

        private static void OnSearchCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor because the callback receives only the async result.
            command.SetFunction(Sensor, ar, EndSearchInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.Search);
        }

        /// <summary>
        /// Internal, not private, so code elsewhere in the assembly can also run the End step for a
        /// search.
        /// </summary>
        internal static bool EndSearchInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndSearchMain(data.Sensor, ar);
            }
            return false;
        }
        /// <summary>
        /// The finally block marks the search finished even when EndSearch throws. Every exception
        /// is swallowed and reported as false.
        /// </summary>
        private static bool EndSearchMain(ISensor sensor, IAsyncResult ar)
        {
            // When the sensor check fails or ar is null, the finally block is never entered, so
            // IsSearchFinshed keeps its value.
            if (CheckInstance(sensor) && (null != ar))
            {
                try
                {
                    var _SsiSearch = sensor.GetInterface<ISsiSearch>();
                    if (null != _SsiSearch)
                    {
                        // EndSearch raises an error when the search failed. The flag is then reset
                        // in the finally block instead of on the line below.
                        _SsiSearch.EndSearch(ar);
                        IsSearchFinshed = true;
                        return true;
                    }
                }
                catch (Brimeto.Ssi.OperationCanceledException ex)
                { }
                catch (OperationTimeoutException ex)
                { }
                catch (NoTargetException ex)
                { }
                catch
                {}
                finally
                {
                    IsSearchFinshed = true;
                }
            }
            return false;
        }
        #endregion

        #region タレットプリズム
        /// <summary>
        /// 対応ターゲットタイプ配列をメモリ保存
        /// </summary>
        private static IEnumerable<TargetType> m_SupportedTargetTypes = null;
        /// <summary>
        /// 対応ターゲットタイプ配列をメモリ保存
        /// </summary>
        /// <returns>成功･失敗</returns>
        public static bool SetSupportedTargetTypesToMemory()
        {
            // Uses the static Sensor, not a parameter, so the cache always describes the connected
            // instrument.
            var command = new CommandItem();
            command.GetFunction(Sensor, GetSupportedTargetTypesInThread);
            // The list is replaced on every call, including with null, so a failed read also
            // clears the previous cache.
            m_SupportedTargetTypes = command.GetCommand(default(IEnumerable<TargetType>));
            return m_SupportedTargetTypes != null;
        }
        private static object GetSupportedTargetTypesInThread(CommandItem data)
        {
            if (null != data)
            {
                // Returns the enumerable produced by the driver, and it is stored as it is.
                return GetSupportedTargetTypesMain(data.Sensor);
            }
            return null;
        }
        private static IEnumerable<TargetType> GetSupportedTargetTypesMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    // ListSupportedTargetTypes is stored without being copied into a list. Each
                    // enumeration reads the driver's sequence again.
                    return _ISsiTargets.ListSupportedTargetTypes();
                }
            }
            return null;
        }

        /// <summary>
        /// 対応ターゲットタイプ配列を取得
        /// </summary>
        /// <returns>取得配列</returns>
        public static IEnumerable<TargetType> GetSupportedTargetTypes()
        {
            // Null until SetSupportedTargetTypesToMemory succeeds. IsSupoprtedTargetType then
            // reports Unknown for every type.
            return m_SupportedTargetTypes;
        }

        //------------------------------------

        /// <summary>
        /// ターゲット情報をメモリ保存
        /// </summary>
        private static ITarget m_ITarget = null;

        /// <summary>
        /// ターゲットタイプ配列をメモリ保存
        /// </summary>
        /// <returns>成功･失敗</returns>
        public static bool SetTargetToMemory()
        {
            // Uses the static Sensor, and the read is tagged with the Target id.
            var command = new CommandItem();
            command.GetFunction(Sensor, GetTargetInThread);
            // A failed read stores null, so GetTarget and every cached-target check then fail.
            m_ITarget = command.GetCommand(CommandItem.Attribute.Normal, CommandItem.ID.Target, default(ITarget));
            return m_ITarget != null;
        }
        private static object GetTargetInThread(CommandItem data)
        {
            if (null != data)
            {
                // Passes only the sensor on; reading the current target needs no input.
                return GetTargetMain(data.Sensor);
            }
            return null;
        }
        private static ITarget GetTargetMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    // Reads the live target from the instrument. Both SetTargetToMemory and
                    // SetTargetMain store this result.
                    return _ISsiTargets.GetTarget();
                }
            }
            return null;
        }

        /// <summary>
        /// ターゲット情報を取得
        /// </summary>
        /// <returns>取得ターゲット情報</returns>
        public static ITarget GetTarget()
        {
            // Returns the cached target. It changes only through SetTargetToMemory and
            // SetTargetMain.
            return m_ITarget;
        }

        /// <summary>
        /// ターゲットタイプを指定してセットする
        /// </summary>
        /// <param name="input">ターゲット情報</param>
        /// <param name="isAutolockMode">AutoLockフラグ</param>
        /// <param name="isAutolock">AutoLock設定</param>
        /// <returns>成功･失敗</returns>
        public static bool SetTarget(ISensor sensor, ITarget input, bool isAutolockMode = false, bool isAutolock = false)
        {
            // Starts true, so a call made during a measurement, which sends nothing, still reports
            // success.
            var result = true;
            try
            {
                var TrackFlag = false;
                var MeasureFlag = false;

                // トラッキング状態の場合は停止する
                if (true == IsTracking(sensor))
                {
                    // Remembered so tracking can be started again after the new target is set.
                    TrackFlag = true;
                    // Tracking counts as running when it is Working or Paused.
                    BeginStopTracking(sensor, null);
                }
                else if (true == IsMeasuring(sensor))
                {
                    // A measurement in progress blocks the target change entirely.
                    MeasureFlag = true;
                }
                // 測定中の場合は何もしない。
                if (false == MeasureFlag)
                {
                    // Only with isAutolockMode set is the working mode touched. The change is made
                    // on the caller's own target object.
                    if (input is IPrismAdvancedTarget && isAutolockMode)
                    {
                        (input as IPrismAdvancedTarget).WorkingMode = (true == isAutolock) ? WorkingMode.AutoLock : WorkingMode.Tracking;
                    }
                    // The target is sent through the command item, and the result is the worker's
                    // bool.
                    result = SetTargetAsyncMain(sensor, input);
                }
                // スタートトラッキングする
                if (TrackFlag)
                {
                    // The two-argument start overload does not wait, so tracking restarts in the
                    // background.
                    BeginStartTracking(sensor, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception in this sequence, including one from the stop or start, is shown
                // to the user and gives false.
                MesBox.ShowUnexpected(ex);
                return false;
            }
            return result;
        }
        private static bool IsTracking(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTracking = sensor.GetInterface<ISsiTracking>();
                if (null != _ISsiTracking)
                {
                    // Paused counts as tracking, so a paused tracker is also stopped and restarted
                    // around a target change.
                    return (TrackingState.Working == _ISsiTracking.TrackingState || TrackingState.Paused == _ISsiTracking.TrackingState);
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the state kept by this class from MeasurementStateChanged, not a live query.
        /// </summary>
        private static bool IsMeasuring(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiMeasurement = sensor.GetInterface<ISsiMeasurement>();
                if (null != _ISsiMeasurement)
                {
                    // The live measurement state is not queried here; only the static
                    // _MeasurementState is compared.
                    if (_MeasurementState == MeasurementState.Working)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool SetTargetAsyncMain(ISensor sensor, ITarget input)
        {
            if (CheckInstance(sensor) && (null != input))
            {
                // The interface lookup result is not used. Only SetTargetMain uses the interface
                // to apply the target.
                GetISsiTargets(sensor);

                var command = new CommandItem();
                // コマンドリスト側と共通
                command.SetFunction(sensor, input, SetTargetInThread);

                // Returns the worker's result, which is false for a null sensor or target.
                return command.SetCommand();
            }
            return false;
        }
        private static bool SetTargetInThread(CommandItem data)
        {
            if (null != data)
            {
                // The target travels as the command input, so the worker sets exactly the object
                // the caller built.
                var input = data.GetInput(default(ITarget));

                return SetTargetMain(data.Sensor, input);
            }
            return false;
        }
        /// <summary>
        /// The block flag is raised across SetTarget and the re-read of the cache, so handlers that
        /// check TargetChangedBlock can tell this change apart from one made elsewhere.
        /// TargetChanged is raised with the requested target, not the one read back.
        /// </summary>
        private static bool SetTargetMain(ISensor sensor, ITarget input)
        {
            if (CheckInstance(sensor) && (null != input))
            {
                // GetISsiTargets applies CheckInstance again, which already passed above.
                ISsiTargets xiTargets = GetISsiTargets(sensor);
                m_TargetChangedBlock = true;
                // SetTarget blocks until the instrument accepts the target, and only then is the
                // cache refreshed.
                xiTargets.SetTarget(input);
                // Refreshes the cache from the instrument, so it holds what the instrument
                // accepted.
                m_ITarget = GetTargetMain(sensor);
                m_TargetChangedBlock = false;

                // Raised after the block flag is lowered. A new object is used as sender, so
                // handlers cannot identify the caller from it.
                TargetChanged.Invoke(new object(), new TargetChangedEventArgs(input));

                return true;
            }
            return false;
        }

        /// <summary>
        /// ターゲットタイプを指定してセットする用のフラグ
        /// </summary>
        private static bool m_TargetChangedBlock = false;
        /// <summary>
        /// Read-only view of the flag. It is true only between SetTarget and the cache refresh in
        /// SetTargetMain.
        /// </summary>
        public static bool TargetChangedBlock
        {
            get
            {
                return m_TargetChangedBlock;
            }
        }

        private static bool BeginSetTargetInThread(CommandItem data)
        {
            if ((null != data) && CheckInstance(data.Sensor))
            {
                var _ISsiTargets = GetISsiTargets(data.Sensor);
                // The input is not checked for null before BeginSetTarget.
                var input = data.GetInput(default(ITarget));

                if (null != _ISsiTargets)
                {
                    // Completion is queued by OnBeginsetTargetCompleted under the Target id.
                    _ISsiTargets.BeginSetTarget(input, OnBeginsetTargetCompleted);

                    return true;
                }
            }
            return false;
        }
        private static void OnBeginsetTargetCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndSetTargetInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.Target);
        }

        private static bool EndSetTargetInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndSetTargetMain(data.Sensor, ar);
            }
            return false;
        }
        private static bool EndSetTargetMain(ISensor sensor, IAsyncResult ar)
        {
            if (CheckInstance(sensor) && (null != ar))
            {
                var _ISsiTargets = GetISsiTargets(sensor);

                if (null != _ISsiTargets)
                {
                    // The cache and TargetChanged are not updated on this asynchronous path; they
                    // change only in SetTargetMain.
                    _ISsiTargets.EndSetTarget(ar);

                    return true;
                }
            }
            return false;
        }
        private static ISsiTargets GetISsiTargets(ISensor sensor)
        {
            // Returns null for an unusable sensor. Callers that skip the null check rely on
            // CheckInstance having passed already.
            return CheckInstance(sensor) ? sensor.GetInterface<ISsiTargets>() : null;
        }
        #endregion

        #region ターゲットタイプ設定
        /// <summary>
        /// A delegate field, not an event, so any internal code can assign or call it directly.
        /// SetTargetMain invokes it on every target change.
        /// </summary>
        internal static EventHandler<TargetChangedEventArgs> TargetChanged;
        /// <summary>
        /// Answers from the cache, and only while the static Sensor is connected. In every other
        /// case it returns Unknown.
        /// </summary>
        public static TargetType GetTargetType(ISensor sensor)
        {
            try
            {
                // Uses the static Sensor, so the sensor argument plays no part in the result.
                if (ConnectionState.Connected == Sensor.ConnectionState)
                {
                    // Unknown covers both an empty cache and a cached target.
                    return GetTarget()?.TargetType ?? TargetType.Unknown;
                }
            }
            catch { }
            return TargetType.Unknown;
        }

        /// <summary>
        /// ターゲットタイプを Targetsで設定
        /// </summary>
        /// <param name="targetType">設定ターゲットタイプ</param>
        /// <returns>成功･失敗</returns>
        public static bool SetTargetType(ISensor sensor, TargetType targetType)
        {
            // Unknown never changes anything, and a type equal to the cached one is not sent
            // again. Both cases return true.
            return (GetTargetType(sensor) == targetType || TargetType.Unknown == targetType || SetTargetTypeMain(sensor, targetType));
        }
        /// <summary>
        /// Creates a fresh target of the type with the driver's defaults. Then it goes through
        /// SetTarget, which stops and restarts tracking around the change.
        /// </summary>
        private static bool SetTargetTypeMain(ISensor sensor, TargetType targetType)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    var xITargets = _ISsiTargets.CreateTarget(targetType);
                    return SetTarget(sensor, xITargets);
                }
            }
            return false;
        }

        /// <summary>
        /// ターゲットタイプを PRISM_MODEで設定
        /// </summary>
        /// <param name="prismMode">プリズムモード</param>
        /// <returns>成功･失敗</returns>
        public static bool SetTargetType(ISensor sensor, PRISM_MODE prismMode)
        {
            // PRISM_MODEからTargetTypesに変換
            TargetType targetType = ConvertPismModeToTargetType(sensor, prismMode);

            // A mode whose target type is not in the cached list becomes Unknown, which
            // SetTargetType reports as success without sending anything.
            return SetTargetType(sensor, targetType);
        }

        /// <summary>
        /// Values start at 0 in declaration order. ConvertPismModeToTargetTypeMain relies on the
        /// names, not the numbers.
        /// </summary>
        public enum PRISM_MODE : int
        {
            /// <summary>
            /// The numbering starts at 0, so IM_LIGHTHOUSE_SEMI_ACTIVE is 6. SetTaregeIDandAutoLock
            /// has no case for it and returns false.
            /// </summary>
            IM_PRISM = 0,
            IM_SIMPLE_ID,
            IM_SIMPLE_ID_MEASURE,
            IM_LIGHTHOUSE,
            IM_OSCAR,
            IM_SPLIT,
            IM_LIGHTHOUSE_SEMI_ACTIVE,
        };

        /// <summary>
        /// ロック有無状態を取得する
        /// </summary>
        /// <param name="autoLock">取得結果</param>
        /// <returns>成功･失敗</returns>
        public static bool GetServoMode(ISensor sensor, out bool autoLock)
        {
            // Cleared first, so autoLock reads false whenever the method returns false.
            autoLock = false;
            // Reads the cached target, not the instrument, so the answer is only as fresh as the
            // last cache refresh.
            var _ITarget = GetTarget();
            if ((null != _ITarget) && IsUseTargetLock(_ITarget.TargetType))
            {
                var workingmode = ((IPrismAdvancedTarget)_ITarget).WorkingMode;
                // Example: FineLock or AutoLock gives autoLock true, Tracking gives false, and any
                // other mode also gives false.
                if (WorkingMode.Tracking == workingmode || (WorkingMode.FineLock != workingmode && WorkingMode.AutoLock != workingmode))
                {
                    autoLock = false;
                    return true;
                }
                else
                {
                    autoLock = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// AutoLockを設定
        /// </summary>
        /// <param name="autoLock">AutoLock設定</param>
        /// <returns>成功･失敗</returns>
        public static bool SetServoMode(ISensor sensor, bool autoLock)
        {
            // Fetches the live target through a command. It is null unless the current type counts
            // as lockable in IsUseTargetLock.
            var _IPrismAdvancedTarget = GetIPrismAdvancedTarget(sensor);
            if (null != _IPrismAdvancedTarget)
            {
                var workingmode = autoLock ? WorkingMode.AutoLock : WorkingMode.Tracking;
                // An unsupported working mode gives false before the target is changed.
                if (_IPrismAdvancedTarget.IsSupported(workingmode))
                {
                    // The mode is set on the fetched object before it is passed on, and SetTarget
                    // later sends that object.
                    _IPrismAdvancedTarget.WorkingMode = workingmode;
                    return SetServoModeMain(sensor, _IPrismAdvancedTarget, autoLock);
                }
            }
            return false;
        }

        private static bool SetServoModeMain(ISensor sensor, IPrismAdvancedTarget targetData, bool autoLock)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                // The instrument's target is read again here instead of reusing targetData.
                if ((null != _ISsiTargets) && IsUseTargetLock(_ISsiTargets.GetTarget().TargetType))
                {
                    // isAutolockMode is true, so SetTarget writes the working mode again from the
                    // autoLock flag.
                    return SetTarget(sensor, targetData, true, autoLock);
                }
            }
            return false;
        }

        public static IPrismAdvancedTarget GetIPrismAdvancedTarget(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetIPrismAdvancedTargetInThread);
            // Null when the sensor, the interface or a lockable target type is missing.
            return command.GetCommand(default(IPrismAdvancedTarget));
        }
        private static object GetIPrismAdvancedTargetInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetIPrismAdvancedTargetMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// IsUseTargetLock defaults to true, so unlisted target types are also cast to
        /// IPrismAdvancedTarget here.
        /// </summary>
        private static IPrismAdvancedTarget GetIPrismAdvancedTargetMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    // The target is not checked for null before its type is read.
                    var input = _ISsiTargets.GetTarget();

                    if (IsUseTargetLock(input.TargetType))
                    {
                        return (IPrismAdvancedTarget)input;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 最後に取得されたターゲットの状態を取得
        /// </summary>
        /// <returns>取得値</returns>
        public static TargetState GetTargetState(ISensor sensor)
        {
            // Unlike most readers here, this one queries the instrument directly and does not use
            // a command item.
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    var input = _ISsiTargets.GetTarget();

                    if (IsUseTargetLock(input.TargetType))
                    {
                        // Only lockable target types report a state. Others give Unknown through
                        // the final return.
                        return ((IPrismAdvancedTarget)input).State;
                    }
                }
            }
            return TargetState.Unknown;
        }

        /// <summary>
        /// レーザーポインタ設定を取得
        /// </summary>
        /// <returns>取得値</returns>
        public static bool GetLaserPointerState(ISensor sensor)
        {
            // Reads the cached target. Only the prism types listed in IsUseLaserPointer are read
            // as direct-reflex targets.
            var _ITarget = GetTarget();
            if ((null != _ITarget) && IsUseLaserPointer(_ITarget.TargetType))
            {
                IDirectReflexTarget targetData = (IDirectReflexTarget)_ITarget;
                // The direct cast above would already have thrown for a wrong type, so this check
                // only catches a null.
                if (null != targetData)
                {
                    return targetData.UseLaserPointer;
                }
            }
            return false;
        }

        /// <summary>
        /// レーザーポインタ設定を設定
        /// </summary>
        /// <param name="mode">true:ON、false:OFF</param>
        /// <returns>成功･失敗</returns>
        public static bool SetLaserPointerState(ISensor sensor, bool mode)
        {
            // サポートチェック
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                // Reads the live target twice: once here for the type, and once more for the cast
                // below.
                if ((null != _ISsiTargets) && IsUseLaserPointer(_ISsiTargets.GetTarget().TargetType))
                {
                    IDirectReflexTarget targetData = (IDirectReflexTarget)_ISsiTargets.GetTarget();
                    // The flag is changed on the fetched object, and SetTarget then sends it back
                    // to the instrument.
                    targetData.UseLaserPointer = mode;
                    return SetTarget(sensor, targetData);
                }
            }
            return false;
        }

        /// <summary>
        /// Weakモード取得
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns>成功･失敗</returns>
        public static bool GetWeakSignalModeEnabled(ISensor sensor, ref bool enabled)
        {
            // サポートチェック
            if (CheckInstance(sensor))
            {
                // The caller's ref value is left unchanged when the method returns false.
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    var input = _ISsiTargets.GetTarget();
                    // Only PrismRoundDirectError is read as an advanced direct-reflex target with
                    // a weak-signal flag.
                    if ((null != input) && (input.TargetType == TargetType.PrismRoundDirectError))
                    {
                        IDirectReflexAdvancedTarget targetData = (IDirectReflexAdvancedTarget)input;
                        enabled = targetData.UseWeakSignal;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Weakモード設定
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns>成功･失敗</returns>
        public static bool SetWeakSignalModeEnabled(ISensor sensor, bool enabled)
        {
            // サポートチェック
            if (CheckInstance(sensor))
            {
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    var input = _ISsiTargets.GetTarget();
                    if ((null != input) && (input.TargetType == TargetType.PrismRoundDirectError))
                    {
                        IDirectReflexAdvancedTarget targetData = (IDirectReflexAdvancedTarget)input;
                        targetData.UseWeakSignal = enabled;
                        // The same object is sent back through SetTarget after the flag change.
                        // This may stop and restart tracking.
                        return SetTarget(sensor, input);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// IDが有りのターゲットのIDを取得
        /// </summary>
        /// <returns>ID、取得できない場合は-1</returns>
        public static int GetTargetID(ISensor sensor)
        {
            // Answers from the cache, so -1 also appears when no target has been stored yet.
            var _ITarget = GetTarget();
            if ((null != _ITarget) && IsUseTargetID(_ITarget.TargetType))
            {
                // IsUseTargetID passed, so the cached target is read as an id target.
                return ((IPrismIdTarget)_ITarget).TargetId;
            }
            return -1;
        }

        /// <summary>
        /// ターゲットIDとAutoLockをセットで設定
        /// </summary>
        /// <param name="targetID">ターゲットID</param>
        /// <param name="prismMode">プリズムモード</param>
        /// <returns>成功･失敗</returns>
        public static bool SetTaregeIDandAutoLock(ISensor sensor, int targetID, PRISM_MODE prismMode)
        {
            // PRISM_MODEからTargetTypesに変換
            TargetType targetType = ConvertPismModeToTargetType(sensor, prismMode);
            // The switch decides the working mode and id-check mode from the prism mode. The
            // target type comes from the conversion above.
            switch (prismMode)
            {
                // Lighthouse, Oscar and plain prism all use AutoLock without an id-check mode.
                case PRISM_MODE.IM_LIGHTHOUSE:
                    return SetTaregeIDandAutoLock(sensor, targetID, targetType, WorkingMode.AutoLock);
                case PRISM_MODE.IM_OSCAR:
                    return SetTaregeIDandAutoLock(sensor, targetID, targetType, WorkingMode.AutoLock);
                case PRISM_MODE.IM_PRISM:
                    return SetTaregeIDandAutoLock(sensor, targetID, targetType, WorkingMode.AutoLock);
                // Split uses AutoLock with the id checked, and it waits for migration.
                case PRISM_MODE.IM_SPLIT:
                    return SetTaregeIDandAutoLockOnly360Target(sensor, targetID, targetType, WorkingMode.AutoLock, Brimeto360CheckIdMode.PerformCheckAndWaitMigration);
                // Simple id uses FineLock with id checking disabled. Simple id measure uses
                // FineLock with the check performed.
                case PRISM_MODE.IM_SIMPLE_ID:
                    return SetTaregeIDandAutoLockOnly360Target(sensor, targetID, targetType, WorkingMode.FineLock, Brimeto360CheckIdMode.DisableCheck);
                case PRISM_MODE.IM_SIMPLE_ID_MEASURE:
                    return SetTaregeIDandAutoLockOnly360Target(sensor, targetID, targetType, WorkingMode.FineLock, Brimeto360CheckIdMode.PerformCheck);
                default:
                    // Includes IM_LIGHTHOUSE_SEMI_ACTIVE, which ends with false.
                    break;
            }
            return false;
        }
        /// <summary>
        /// Builds a fresh target of the type and writes it only if its id or working mode differs
        /// from the request. Returns true even when nothing was written, and ignores the write
        /// result.
        /// </summary>
        private static bool SetTaregeIDandAutoLock(ISensor sensor, int targetID, TargetType prismType, WorkingMode workingMode)
        {
            if (CheckInstance(sensor))
            {
                ISsiTargets xiTargets = GetISsiTargets(sensor);
                // Unknown or non-id types are refused here, so an unsupported prism mode gives
                // false.
                if ((null != xiTargets) && IsUseTargetID(prismType))
                {
                    // The comparison is against a newly created target, not against the
                    // instrument's current one.
                    IPrismIdTarget targetData = (IPrismIdTarget)xiTargets.CreateTarget(prismType);

                    bool write = false;

                    if (targetData.TargetId != targetID)
                    {
                        write = true;
                    }

                    if (targetData.WorkingMode != workingMode)
                    {
                        write = true;
                    }

                    if (write)
                    {
                        targetData.TargetId = targetID;
                        targetData.WorkingMode = workingMode;
                        // The result of SetTarget is ignored, so a failed write still returns
                        // true.
                        SetTarget(sensor, targetData);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Like the overload above, but the id-check mode is also compared and written. The casts
        /// require the created target to implement the 360 interfaces.
        /// </summary>
        private static bool SetTaregeIDandAutoLockOnly360Target(ISensor sensor, int targetID, TargetType prismType, WorkingMode workingMode, Brimeto360CheckIdMode checkIDMode)
        {
            if (CheckInstance(sensor))
            {
                ISsiTargets xiTargets = GetISsiTargets(sensor);
                if ((null != xiTargets) && IsUseTargetID(prismType))
                {
                    // The 360 interface is the base for the casts. The id and working mode are
                    // reached through the other two target interfaces.
                    IBrimeto360Target targetData = (IBrimeto360Target)xiTargets.CreateTarget(prismType);

                    bool write = false;
                    if (((IPrismIdTarget)targetData).TargetId != targetID)
                    {
                        write = true;
                    }

                    if (((IPrismAdvancedTarget)targetData).WorkingMode != workingMode)
                    {
                        write = true;
                    }

                    // A check-mode difference alone is enough to write the target.
                    if (targetData.CheckIdMode != checkIDMode)
                    {
                        write = true;
                    }

                    if (write)
                    {
                        ((IPrismIdTarget)targetData).TargetId = targetID;
                        ((IPrismAdvancedTarget)targetData).WorkingMode = workingMode;
                        targetData.CheckIdMode = checkIDMode;
                        // Like the other overload, the SetTarget result is not passed back.
                        SetTarget(sensor, targetData);
                    }
                    return true;
                }
            }
            return false;
        }

        // LostTargetFollowTime=============================
        /// <summary>
        /// 目標物率追跡時間のリミットを取得する
        /// </summary>
        /// <returns>取得値</returns>
        public static double GetLostTargetFollowTime(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetLostTargetFollowTimeInThread);
            // NaN is the default, so NaN means the read failed or the value is unavailable.
            return command.GetCommand(double.NaN);
        }
        private static object GetLostTargetFollowTimeInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetLostTargetFollowTimeMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// NaN means the value could not be read: no aiming interface, or the parameter is not
        /// supported.
        /// </summary>
        private static double GetLostTargetFollowTimeMain(ISensor sensor)
        {
            try
            {
                if (CheckInstance(sensor))
                {
                    ISsiTargetAimingBeta iTargetAimingBeta = null;

                    // The beta aiming interface is the only source for this parameter.
                    iTargetAimingBeta = sensor.GetInterface<ISsiTargetAimingBeta>();

                    if (null == iTargetAimingBeta)
                    {
                        return double.NaN;
                    }

                    // The supported list is read on every call before the parameter is requested.
                    if (false == iTargetAimingBeta.ListSupportedParameterTypes().ToList().Any(x => x == TargetAimingParameterType.LostTargetFollowTime))
                    {
                        return double.NaN;
                    }

                    // The as-cast result is used without a null check, and an exception here is
                    // shown to the user. NaN is then returned.
                    var lostTargetFollowTime = iTargetAimingBeta.GetTargetAimingParameter(TargetAimingParameterType.LostTargetFollowTime) as ITargetAimingParameterLostTargetFollowTime;
                    return lostTargetFollowTime.LostTargetFollowTime;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return Double.NaN;
        }

        /// <summary>
        /// 目標物率追跡時間のリミットを設定する
        /// </summary>
        /// <param name="input">設定入力値</param>
        /// <returns>成功･失敗</returns>
        public static bool SetLostTargetFollowTime(ISensor sensor, double input)
        {
            var command = new CommandItem();
            // The time travels as the command input, and the worker checks the range.
            command.SetFunction(sensor, input, SetLostTargetFollowTimeInThread);
            return command.SetCommand();
        }
        private static bool SetLostTargetFollowTimeInThread(CommandItem data)
        {
            if (null != data)
            {
                // A missing input gives NaN. NaN fails neither range comparison, so it is not
                // refused by that check.
                var input = data.GetInput(Double.NaN);

                return SetLostTargetFollowTimeMain(data.Sensor, input);
            }
            return false;
        }
        private static bool SetLostTargetFollowTimeMain(ISensor sensor, double input)
        {
            try
            {
                if (CheckInstance(sensor))
                {
                    ISsiTargetAimingBeta iTargetAimingBeta = null;
                    iTargetAimingBeta = sensor.GetInterface<ISsiTargetAimingBeta>();

                    if (null == iTargetAimingBeta)
                    {
                        return false;
                    }

                    if (false == iTargetAimingBeta.ListSupportedParameterTypes().ToList().Any(x => x == TargetAimingParameterType.LostTargetFollowTime))
                    {
                        return false;
                    }

                    // A new parameter object is created, filled in, and sent. The current value is
                    // not read first.
                    ITargetAimingParameter parameter = iTargetAimingBeta.CreateParameter(TargetAimingParameterType.LostTargetFollowTime);

                    ITargetAimingParameterLostTargetFollowTime lostTargetFollowTime = parameter as ITargetAimingParameterLostTargetFollowTime;
                    if (null != lostTargetFollowTime)
                    {
                        // Values outside the instrument's own minimum..maximum are refused, and
                        // nothing is sent.
                        if (input < lostTargetFollowTime.LostTargetFollowTimeMinimum || input > lostTargetFollowTime.LostTargetFollowTimeMaximum)
                        {
                            return false;
                        }
                        // Example: with limits 0..10, input 12 gives false, while 5 is written and
                        // sent.
                        lostTargetFollowTime.LostTargetFollowTime = input;
                        iTargetAimingBeta.SetTargetAimingParameter(parameter);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any driver exception is shown to the user, and the call reports false.
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }
        #endregion

        #region Tracking
        public static bool BeginStartTracking(ISensor sensor, EventHandler<TrackingObservationsEventArgs> MeasureCompleted_Tracking)
        {
            // The short overload does not wait, unlike the short stop overload.
            return BeginStartTracking(sensor, MeasureCompleted_Tracking, false);
        }

        /// <summary>
        /// トラック処理を開始
        /// </summary>
        /// <param name="MeasureCompleted_Tracking">・イベントハンドラー</param>
        /// <returns>成功・失敗</returns>
        public static bool BeginStartTracking(ISensor sensor, EventHandler<TrackingObservationsEventArgs> MeasureCompleted_Tracking, bool waitOne)
        {
            var command = new CommandItem();
            // コマンドリスト側と共通
            command.SetFunction(sensor, MeasureCompleted_Tracking, StartTrackingInThread);
            // The ID is None, so tracking commands are not tagged for matching with an End.
            return command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.None, waitOne);
        }
        private static bool StartTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // The handler is the command input. Null means start or keep tracking without
                // subscribing anything.
                var MeasureCompleted_Tracking = data.GetInput(default(EventHandler<TrackingObservationsEventArgs>));

                return StartTrackingMain(data.Sensor, MeasureCompleted_Tracking);
            }
            return false;
        }
        private static bool StartTrackingMain(ISensor sensor, EventHandler<TrackingObservationsEventArgs> handler)
        {
            try
            {
                if (CheckInstance(sensor))
                {
                    // Fetched through GetISsiTracking, which applies CheckInstance again.
                    ISsiTracking xTracking = GetISsiTracking(sensor);

                    if (null != xTracking)
                    {
                        // The handler is added every time this runs. Starting twice with the same
                        // handler subscribes it twice.
                        if (null != handler)
                        {
                            xTracking.NewTrackingObservations += handler;
                        }

                        // Tracking is started only when it is Off, so calling this while it runs
                        // just adds the handler.
                        if (TrackingState.Off == xTracking.TrackingState)
                        {
                            xTracking.StartTracking();
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
                return false;
            }
            return false;
        }

        private static bool BeginStartTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // コマンドリスト側と共通
                var _ISsiTracking = GetISsiTracking(data.Sensor);
                // Both the handler and the interface are read before the null check.
                var input = data.GetInput(default(EventHandler<TrackingObservationsEventArgs>));

                if (null != _ISsiTracking)
                {
                    if (null != input)
                    {
                        // Unlike StartTrackingMain, this path begins tracking whatever the current
                        // state, after adding the handler.
                        _ISsiTracking.NewTrackingObservations += input;
                    }

                    // Completion is queued under the TrackingStart id by
                    // OnBeginStartTrackingCompleted.
                    _ISsiTracking.BeginStartTracking(OnBeginStartTrackingCompleted);

                    return true;
                }
            }
            return false;
        }
        private static void OnBeginStartTrackingCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndStartTrackingInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.TrackingStart);
        }
        private static bool EndStartTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndStartTrackingMain(data.Sensor, ar);
            }
            return false;
        }
        private static bool EndStartTrackingMain(ISensor sensor, IAsyncResult ar)
        {
            var _ISsiTracking = GetISsiTracking(sensor);

            if (null != _ISsiTracking)
            {
                // ar is passed without a null check, and exceptions from EndStartTracking leave
                // this method.
                _ISsiTracking.EndStartTracking(ar);

                return true;
            }
            return false;
        }
        #endregion

        #region StopTracking
        /// <summary>
        /// トラック停止を開始する
        /// </summary>
        /// <param name="MeasureCompleted_Tracking">・イベントハンドラー</param>
        /// <returns>成功・失敗</returns>
        public static bool BeginStopTracking(ISensor sensor, EventHandler<TrackingObservationsEventArgs> MeasureCompleted_Tracking)
        {
            // The short overload waits by default, unlike the short start overload.
            return BeginStopTracking(sensor, MeasureCompleted_Tracking, true);
        }

        /// <summary>
        /// トラック停止を開始する
        /// </summary>
        /// <param name="MeasureCompleted_Tracking">・イベントハンドラー</param>
        /// <returns>成功・失敗</returns>
        public static bool BeginStopTracking(ISensor sensor, EventHandler<TrackingObservationsEventArgs> MeasureCompleted_Tracking, bool waitOne)
        {
            var command = new CommandItem();
            command.SetFunction(sensor, MeasureCompleted_Tracking, StopTrackingInThread);
            // The caller chooses whether to wait, and the result is SetCommand's bool.
            return command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.None, waitOne);
        }

        /// <summary>
        /// Waits on the same _isEnd/_result pair as JoystickTurn, polling every 50 ms on a pool
        /// thread.
        /// </summary>
        public static async Task<bool> StopTracking(ISensor sensor, EventHandler<TrackingObservationsEventArgs> MeasureCompleted_Tracking, bool waitOne)
        {
            var command = new CommandItem();
            // Uses the synchronous worker that sets the shared _isEnd/_result pair.
            command.SetFunction(sensor, MeasureCompleted_Tracking, StopTrackingInSyncThread);
            // Cleared before queuing, so a true left over from JoystickTurn or an earlier stop
            // does not end the wait early.
            lock (_syncObject)
            {
                _isEnd = false;
                _result = false;
            }
            if (command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.None, waitOne))
            {
                // Loops with no upper limit until the worker sets _isEnd.
                while (!_isEnd)
                {
                    await Task.Run(() => Thread.Sleep(50));
                }
                // Reads _result outside the lock, after the worker has set _isEnd.
                return _result;
            }
            return false;
        }
        private static bool StopTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // The handler to unsubscribe is the command input. Null leaves all subscriptions
                // in place.
                var MeasureCompleted_Tracking = data.GetInput(default(EventHandler<TrackingObservationsEventArgs>));

                return StopTrackingMain(data.Sensor, MeasureCompleted_Tracking);
            }
            return false;
        }
        /// <summary>
        /// Resets and then sets the shared flags inside one lock, so a waiter never sees _isEnd
        /// true with a stale result.
        /// </summary>
        private static bool StopTrackingInSyncThread(CommandItem data)
        {
            lock (_syncObject)
            {
                // Cleared again inside the worker's own lock, so the pair goes from false to the
                // final values in one locked step.
                _isEnd = false;
                _result = false;

                if (null != data)
                {
                    var MeasureCompleted_Tracking = data.GetInput(default(EventHandler<TrackingObservationsEventArgs>));

                    // Runs the stop while the lock is held, so JoystickTurn and StopTracking
                    // cannot reset the flags during the stop.
                    _result = StopTrackingMain(data.Sensor, MeasureCompleted_Tracking);
                }
                _isEnd = true;
            }

            return _result;
        }

        private static bool StopTrackingMain(ISensor sensor, EventHandler<TrackingObservationsEventArgs> handler)
        {
            try
            {
                if (CheckInstance(sensor))
                {
                    ISsiTracking xTracking = GetISsiTracking(sensor);

                    if (null != xTracking)
                    {
                        if (null != handler)
                        {
                            // The handler is removed before tracking is stopped, so no observation
                            // reaches it after this point.
                            xTracking.NewTrackingObservations -= handler;
                        }

                        // StopTracking is called only when tracking is Paused or Working.
                        // Otherwise the handler is just removed.
                        if ((TrackingState.Paused == xTracking.TrackingState) || (TrackingState.Working == xTracking.TrackingState))
                        {
                            // StopTracking is synchronous. An exception is shown to the user and
                            // gives false.
                            xTracking.StopTracking();
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
                return false;
            }
            return false;
        }

        private static bool BeginStopTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // コマンドリスト側と共通
                var _ISsiTracking = GetISsiTracking(data.Sensor);
                // The handler is read before the interface null check, as in the asynchronous
                // start.
                var input = data.GetInput(default(EventHandler<TrackingObservationsEventArgs>));

                if (null != _ISsiTracking)
                {
                    if (null != input)
                    {
                        _ISsiTracking.NewTrackingObservations -= input;
                    }

                    // Called whatever the current tracking state is, unlike StopTrackingMain.
                    _ISsiTracking.BeginStopTracking(OnBeginStopTrackingCompleted);

                    return true;
                }
            }
            return false;
        }

        private static void OnBeginStopTrackingCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndStopTrackingInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.TrackingStop);
        }

        private static bool EndStopTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndStopTrackingMain(data.Sensor, ar);
            }
            return false;
        }

        private static bool EndStopTrackingMain(ISensor sensor, IAsyncResult ar)
        {
            ISsiTracking _ISsiTracking = GetISsiTracking(sensor);

            if (null != _ISsiTracking)
            {
                // No check is made on ar, and exceptions from EndStopTracking leave this method.
                _ISsiTracking.EndStopTracking(ar);

                return true;
            }
            return false;
        }
        #endregion

        #region Tracking共通
        private static ISsiTracking GetISsiTracking(ISensor sensor)
        {
            // Returns null for an unusable sensor, so each tracking path checks the result for
            // null.
            return CheckInstance(sensor) ? sensor.GetInterface<ISsiTracking>() : null;
        }
        #endregion

        #region BeginMeasure
        /// <summary>
        /// 測定を開始する
        /// </summary>
        /// <param name="MeasureCompleted">測定完了時に発生するイベント</param>
        /// <returns>成功･失敗</returns>
        public static bool BeginMeasure(ISensor sensor, AsyncCallback MeasureCompleted)
        {
            // Waits on the calling thread up to 50 × 200 ms = 10 s for auto focus to finish, then
            // starts the measurement anyway.
            for (int i = 0; i < 50; i++)
            {
                if (SensorDataTS.m_AutoFocusFinished)
                {
                    break;
                }

                Thread.Sleep(200);
            }

            var command = new CommandItem();
            command.SetFunction(sensor, MeasureCompleted, BeginStartMeasureInThread);
            // Tagged Normal with the MeasureStart id. The caller's callback receives the
            // measurement completion.
            return command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.MeasureStart);
        }
        private static bool BeginStartMeasureInThread(CommandItem data)
        {
            if (null != data)
            {
                // The measurement interface is fetched first, but it is checked only after
                // tracking has been handled.
                ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(data.Sensor);
                ISsiTracking _ISsiTracking;
                _ISsiTracking = GetISsiTracking(data.Sensor);
                if (null != _ISsiTracking)
                {
                    // Tracking must be stopped first. The distance measurement is started only
                    // after that.
                    if(_ISsiTracking.TrackingState != TrackingState.Off)
                    {
                        // Stops tracking synchronously on this worker, without removing any
                        // handler.
                        StopTrackingMain(data.Sensor, null);
                    }
                }

                // The callback is the command input, and without one no measurement starts.
                var MeasureCompleted = data.GetInput(default(AsyncCallback));

                if ((null != _ISsiMeasurement) && (null != MeasureCompleted))
                {
                    List<IMeasurementParameter> _parameters = new List<IMeasurementParameter>();
                    // An empty parameter list means a plain distance measurement with the
                    // instrument's current settings.
                    var _settings = new MeasurementSettings(MeasurementType.Distance, _parameters);
                    _ISsiMeasurement.BeginMeasure(_settings, MeasureCompleted);

                    // 計測コマンドが終了するまでイベントを受け取る
                    _ISsiMeasurement.MeasurementStateChanged += Instance_MeasurementStateChanged;
                    // Forced to Working after subscribing, so IsMeasuring and GetMeasureStatus
                    // report a measurement until an event changes it.
                    _MeasurementState = MeasurementState.Working;
                    return true;
                }
            }
            return false;
        }
        private static void Instance_MeasurementStateChanged(object sender, MeasurementStateChangedEventArgs e)
        {
            // Runs on the driver's event thread and is the only place where the state goes back to
            // Idle.
            _MeasurementState = e.MeasurementState;
        }
        /// <summary>
        /// Call once per started measurement to undo the subscription added in
        /// BeginStartMeasureInThread.
        /// </summary>
        public static void RemoveMeasuremntStateChanged(ISensor sensor)
        {
            // Any number of started measurements can leave multiple subscriptions. Each call
            // removes one.
            ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(sensor);
            if (null != _ISsiMeasurement)
            {
                _ISsiMeasurement.MeasurementStateChanged -= Instance_MeasurementStateChanged;
            }
        }
        #endregion

        #region 測定停止
        /// <summary>
        /// 測定を問答無用で停止する。
        /// </summary>
        /// <returns>成功･失敗</returns>
        public static bool BeginCancelMeasure(ISensor sensor)
        {
            // The command is built by hand with its attribute and id set, then sent in a list.
            List<CommandItem> cmds = new List<CommandItem>();
            CommandItem command = new CommandItem();
            // False is a placeholder input; the cancel worker reads no input.
            command.SetFunction(sensor, false, CancelMeasureInThread);
            command.CommandAttribute = CommandItem.Attribute.Normal;
            command.CommandID = CommandItem.ID.MeasureCancel;
            cmds.Add(command);
            // Sent as a one-item list with a 5000 ms limit.
            return command.SetCommand(cmds, 5000, true);
        }
        private static bool CancelMeasureInThread(CommandItem data)
        {
            // A null command item gives false without touching the sensor.
            return ((null != data) && CancelMeasureMain(data.Sensor));
        }

        /// <summary>
        /// Cancels only a running measurement, then waits up to 10 × 200 ms = 2 s for Idle. Returns
        /// true even if Idle never arrives.
        /// </summary>
        private static bool CancelMeasureMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(sensor);
                if (null != _ISsiMeasurement)
                {
                    if (_MeasurementState == MeasurementState.Working)
                    {
                        // CancelMeasure is called only while the cached state is Working. An Idle
                        // state skips straight to true.
                        _ISsiMeasurement.CancelMeasure();
                        for (int i = 0; i < 10; i++)
                        {
                            if (_MeasurementState == MeasurementState.Idle)
                            {
                                return true;
                            }
                            // Example: if Idle arrives after 700 ms, the fourth check, at about
                            // 800 ms, returns true.
                            Thread.Sleep(200);
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Waits up to 50 × 200 ms = 10 s for the event-driven state to reach Idle. It sends no
        /// cancel of its own.
        /// </summary>
        private static bool CancelMeasureWaitInThread(CommandItem data)
        {
            if (null != data)
            {
                ISensor sensor = data.Sensor;
                // サポートチェック
                if (CheckInstance(sensor))
                {
                    ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(sensor);

                    if (null != _ISsiMeasurement)
                    {
                        for (int i = 0; i < 50; i++)
                        {
                            if (_MeasurementState == MeasurementState.Idle)
                            {
                                return true;
                            }
                            Thread.Sleep(200);
                        }
                    }
                    // True even when Idle never arrived, so callers cannot tell a timeout from
                    // success.
                    return true;
                }
            }
            return false;
        }

        private static bool BeginCancelMeasureInThread(CommandItem data)
        {
            if (null != data)
            {
                ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(data.Sensor);

                if (null != _ISsiMeasurement)
                {
                    // Starts an asynchronous cancel. The End is queued under the MeasureCancel id.
                    _ISsiMeasurement.BeginCancelMeasure(OnCancelMeasureCompleted);

                    return true;
                }
            }
            return false;
        }

        private static void OnCancelMeasureCompleted(IAsyncResult ar)
        {
            var command = new CommandItem();
            // Uses the static Sensor, like the other completion callbacks.
            command.SetFunction(Sensor, ar, EndCancelMeasureInThread);
            command.SetCommand(CommandItem.Attribute.End, CommandItem.ID.MeasureCancel);
        }

        private static bool EndCancelMeasureInThread(CommandItem data)
        {
            if (null != data)
            {
                // The async result is the only input carried by the End command.
                var ar = data.GetInput(default(IAsyncResult));
                return EndCancelMeasureMain(data.Sensor, ar);
            }
            return false;
        }

        private static bool EndCancelMeasureMain(ISensor sensor, IAsyncResult asyncResult)
        {
            ISsiMeasurement _ISsiMeasurement = GetISsiMeasurement(sensor);

            if (null != _ISsiMeasurement)
            {
                // No check is made on asyncResult, and exceptions from EndCancelMeasure leave this
                // method.
                _ISsiMeasurement.EndCancelMeasure(asyncResult);

                return true;
            }
            return false;
        }
        #endregion

        #region GetMsrObservation
        /// <summary>
        /// Null means no result or an exception. The exception is kept on the command item.
        /// </summary>
        public static IObservationContainer GetMsrObservation(ISensor sensor, IAsyncResult ar)
        {
            var command = new CommandItem();
            // The async result from the measurement callback is the command input.
            command.GetFunction(sensor, ar, GetMsrObservationInThread);
            var result = command.GetCommand(default(IObservationContainer));

            if (null == result)
            {
                // The stored exception is read into a local but not passed on, so callers only see
                // null.
                var exception = command.Exception;
                return result;
            }
            return result;
        }
        private static object GetMsrObservationInThread(CommandItem data)
        {
            if (null != data)
            {
                // Both the async result and the interface must be present to finish the
                // measurement.
                var ar = data.GetInput(default(IAsyncResult));
                var _ISsiMeasurement = GetISsiMeasurement(data.Sensor);

                if ((null != _ISsiMeasurement) && (null != ar))
                {
                    try
                    {
                        // EndMeasure throws for a failed measurement. The exception is stored on
                        // the command item instead of being raised.
                        return _ISsiMeasurement.EndMeasure(ar);
                    }
                    catch (Exception ex)
                    {
                        // Stored on the command item for GetMsrObservation, and the worker returns
                        // null.
                        data.Exception = ex;
                    }
                }
            }
            return null;
        }

        private static ISsiMeasurement GetISsiMeasurement(ISensor sensor)
        {
            // Returns null for an unusable sensor, so measurement paths check the result for null.
            return CheckInstance(sensor) ? sensor.GetInterface<ISsiMeasurement>() : null;
        }
        #endregion

        #region CancelMeasureStatus
        private static bool CancelMeasureStatus(ISensor sensor)
        {
            // Not measuring means there is nothing to cancel, which counts as success.
            if (false == GetMeasureStatus(sensor))
            {
                return true;
            }

            var command = new CommandItem();
            command.SetFunction(sensor, true, CancelMeasureStatusInThread);
            return command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.MeasureCancel);
        }

        private static bool CancelMeasureStatusInThread(CommandItem data)
        {
            // Performs no cancel; queuing it only reports true under the MeasureCancel id.
            return true;
        }
        #endregion

        #region GetMeasureStatus
        /// <summary>
        /// 測定のステータスを取得
        /// </summary>
        /// <returns>true:測定中</returns>
        public static bool GetMeasureStatus(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                var _ISsiMeasurement = GetISsiMeasurement(sensor);
                if (null != _ISsiMeasurement)
                {
                    // Reads the cached state from MeasurementStateChanged, not a live query.
                    return (MeasurementState.Working == _MeasurementState) ? true : false;
                }
            }
            return false;
        }
        #endregion

        #region Common
        /// <summary>
        /// Starts Idle. BeginStartMeasureInThread and the state-change handler are the only
        /// writers.
        /// </summary>
        private static MeasurementState _MeasurementState = MeasurementState.Idle;

        /// <summary>
        /// Lists the types without lock support. Brimeto360 and every unlisted type count as
        /// lockable.
        /// </summary>
        internal static bool IsUseTargetLock(TargetType target)
        {
            // Example: PrismRound gives false, while Brimeto360, PrismAdvanced and Other360 give
            // true.
            switch (target)
            {
                case TargetType.PrismRound:
                case TargetType.PrismMini:
                case TargetType.PrismRoundDirectError:
                case TargetType.Prism:
                case TargetType.Brimeto360Error:
                case TargetType.Rover360Error:
                case TargetType.InvalidDevice:
                case TargetType.Custom:
                    return false;
                case TargetType.Brimeto360:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only the three round and mini prism types support the laser pointer. All others,
        /// including the listed 360 types, give false.
        /// </summary>
        internal static bool IsUseLaserPointer(TargetType target)
        {
            switch (target)
            {
                case TargetType.PrismRound:
                case TargetType.PrismMini:
                case TargetType.PrismRoundDirectError:
                    return true;
                case TargetType.Bellerio360Error:
                case TargetType.Brimeto360Error:
                case TargetType.Rover360Error:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the 360 and active target types carry an id. The default is false.
        /// </summary>
        internal static bool IsUseTargetID(TargetType target)
        {
            switch (target)
            {
                case TargetType.PrismRound:
                case TargetType.PrismMini:
                case TargetType.PrismRoundDirectError:
                case TargetType.Brimeto360Error:
                case TargetType.Rover360Error:
                case TargetType.InvalidDevice:
                    return false;
                case TargetType.Bellerio360:
                case TargetType.Bellerio360Error:
                case TargetType.Brimeto360:
                case TargetType.Other360:
                case TargetType.ActiveTarget:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns Unknown when the mapped type is not in the cached supported list. SetTargetType
        /// then treats that as "nothing to do".
        /// </summary>
        private static TargetType ConvertPismModeToTargetType(ISensor sensor, PRISM_MODE prismMode)
        {
            // PRISM_MODEからTargetTypesに変換
            TargetType targetType = ConvertPismModeToTargetTypeMain(prismMode);

            // The conversion result is filtered against the cached supported list, so the
            // supported list must be loaded first.
            return IsSupoprtedTargetType(sensor, targetType);
        }

        /// <summary>
        /// IM_PRISM and unknown modes map to PrismAdvanced. The simple-id and split modes share
        /// Other360.
        /// </summary>
        private static TargetType ConvertPismModeToTargetTypeMain(PRISM_MODE prismMode)
        {
            switch (prismMode)
            {
                // Example: IM_LIGHTHOUSE becomes Bellerio360, and IM_OSCAR becomes Brimeto360.
                case PRISM_MODE.IM_LIGHTHOUSE:
                    return TargetType.Bellerio360;
                case PRISM_MODE.IM_OSCAR:
                    return TargetType.Brimeto360;
                case PRISM_MODE.IM_PRISM:
                default:
                    return TargetType.PrismAdvanced;
                case PRISM_MODE.IM_SIMPLE_ID:
                case PRISM_MODE.IM_SIMPLE_ID_MEASURE:
                case PRISM_MODE.IM_SPLIT:
                    return TargetType.Other360;
            }
        }

        // Timeout check=====
        static Thread m_Thread = null;
        /// <summary>
        /// Set by TimeoutThreadAbort and cleared by TimeoutThreadStart. The watcher thread checks
        /// it after each wake.
        /// </summary>
        static bool m_ThreadStop = false;
        /// <summary>
        /// Created once and reused. The watcher waits on it before each reconnect attempt.
        /// </summary>
        static AutoResetEvent m_AutoResetEvent = null;
        /// <summary>
        /// Creates the event and thread only once. Later calls only clear the stop flag and reset
        /// the event.
        /// </summary>
        private static void TimeoutThreadStart()
        {
            // Cleared first, so a thread that stays alive keeps running after a restart.
            m_ThreadStop = false;
            if (null == m_AutoResetEvent)
            {
                m_AutoResetEvent = new AutoResetEvent(false);
            }
            // Reset so a signal left over from before does not trigger an immediate reconnect.
            m_AutoResetEvent.Reset();
            if (null == m_Thread)
            {
                m_Thread = new Thread(TimeoutTreadMain);
                // A background thread does not keep the process alive when the app exits.
                m_Thread.IsBackground = true;
                m_Thread.Priority = ThreadPriority.Normal;
                m_Thread.Start();
            }
        }

        /// <summary>
        /// Sets the event before raising the stop flag and aborting, so a thread waiting on it
        /// wakes and can leave.
        /// </summary>
        private static void TimeoutThreadAbort()
        {
            // The runtime has no Thread.Abort: the stop flag is set before the thread is woken, so
            // it ends at its next check, and its event stays for the next start.
            m_ThreadStop = true;
            if (null != m_AutoResetEvent)
            {
                m_AutoResetEvent.Set();
            }
            if (null != m_Thread)
            {
                // Waits up to CommandItem.SetTimeOut for the thread to end, then drops the
                // reference whether or not it did.
                m_Thread.Join(CommandItem.SetTimeOut);
                m_Thread = null;
            }
        }
        /// <summary>
        /// Each signal gives one reconnect attempt with the saved settings, then waits up to 50 ×
        /// 200 ms = 10 s for Connected. It returns when a stop is requested during that wait.
        /// </summary>
        private static void TimeoutTreadMain()
        {
            while (true)
            {
                // Blocks until something signals the event. This wake-up is the only trigger for a
                // reconnect.
                m_AutoResetEvent.WaitOne();
                m_AutoResetEvent.Reset();

                // Reads the static Sensor again after every wake, so a replaced sensor is used.
                ISensor Sensor = ConstApiTS.Sensor;
                // Checked after the wait, so signalling the event during abort ends the loop.
                if (m_ThreadStop)
                {
                    break;
                }

                // 前回測定でスリープしている場合のため、切断後に1秒待つ
                Thread.Sleep(1000);

                // 再接続
                ConnectForTimeout(Sensor, _CommInfo);

                // Example: a reconnect that reaches Connected after 1.5 s is seen on the eighth
                // check, after seven 200 ms sleeps.
                for (int i = 0; i < 50; i++)
                {
                    if (Sensor.ConnectionState == ConnectionState.Connected)
                    {
                        break;
                    }

                    Thread.Sleep(200);
                    // Checked after each sleep, so an abort during the wait ends the thread within
                    // about 200 ms.
                    if (m_ThreadStop)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Synchronous connect. Every failure is swallowed and reported as false.
        /// </summary>
        private static bool ConnectForTimeout(ISensor sensor, TSControl.TInitializeOrionInfo orionInfo)
        {
            try
            {
                ConnectionSettings settings = GetConnectionSettings(sensor, orionInfo);
                // Connect blocks until it finishes. A null settings object also ends up in the
                // catch and gives false.
                sensor.Connect(settings);
                return true;
            }
            catch
            { }

            return false;
        }
        #endregion

        #region Support情報取得

        /// <summary>
        /// トラックライトサポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedTrackLight(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedTrackLightInThread);
            // False is the default, so false also covers a command that gave no result.
            return command.GetCommand(false);
        }
        private static object IsSupportedTrackLightInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedTrackLightMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedTrackLightMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                var _ILightingControl = sensor.GetInterface<ISsiTrackLight>();
                // Having the track light interface alone is not enough to count as supported.
                if (null != _ILightingControl)
                {
                    // Counts as supported only when the dark-mode state is available.
                    return _ILightingControl.IsSupported(TrackLightState.DarkMode);
                }
            }
            return false;
        }

        /// <summary>
        /// WiFiサポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedWiFi(ISensor sensor)
        {
            // Queued like the other support checks. The worker's answer is always false.
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedWiFiInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedWiFiInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedWiFiMain(data.Sensor);
            }
            return null;
        }
        /// <summary>
        /// Always returns false; the fetched interface is not used.
        /// </summary>
        private static bool IsSupportedWiFiMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                // The interface is requested but not kept, so the call has no effect on the
                // result.
                sensor.GetInterface<Brimeto.Ssi.Interfaces.WifiConfiguration.ISsiWifiConfiguration>();
            }
            return false;
        }

        public static bool IsSupportedServoFocus(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedServoFocusInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedServoFocusInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedServoFocusMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedServoFocusMain(ISensor sensor)
        {
            // Supported simply means the servo-focus interface is present.
            return CheckInstance(sensor) && null != sensor.GetInterface<ISsiServoFocus>();
        }
        /// <summary>
        /// ServoMotorサポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedServoMotor(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedServoMotorInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedServoMotorInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedServoMotorMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedServoMotorMain(ISensor sensor)
        {
            // Servo support means the servo interface is present. No speed or mode is checked.
            return CheckInstance(sensor) && null != sensor.GetInterface<ISsiServo>();
        }
        /// <summary>
        /// Trackingサポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedTracking(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedTrackingInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedTrackingInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedTrackingMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedTrackingMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                // The tracking interface is fetched and then asked about single-point mode.
                var _ISsiTracking = sensor.GetInterface<ISsiTracking>();
                if (null != _ISsiTracking)
                {
                    // Requires single-point tracking, not just a tracking interface.
                    return _ISsiTracking.IsSupported(TrackingMode.SinglePointMeasurement);
                }
            }
            return false;
        }
        /// <summary>
        /// Radioサポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedRadio(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedRadioInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedRadioInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedRadioMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedRadioMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                var _RadioConfiguration = sensor.GetInterface<ISsiRadioConfigurationTS>();
                if (null != _RadioConfiguration)
                {
                    // The list of modes is counted, so an empty list reads as unsupported.
                    var list = _RadioConfiguration.ListSupportedRadioModes();
                    // Counts as supported only when at least one radio mode is listed.
                    return (null != list) && (0 < list.Count());
                }
            }
            return false;
        }
        public static bool IsSupportedPpmCorrectionParameter(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedPpmCorrectionParameterInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedPpmCorrectionParameterInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedPpmCorrectionParameterMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedPpmCorrectionParameterMain(ISensor sensor)
        {
            // Support means only that the ppm interface is present. GetLastMeasure's ppm value is
            // passed in separately.
            return CheckInstance(sensor) && null != sensor.GetInterface<ISsiPpmCorrectionParameter>();
        }

        /// <summary>
        /// Face2サポート取得
        /// </summary>
        /// <returns>true:対応</returns>
        public static bool IsSupportedFace2(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedFace2InThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedFace2InThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedFace2Main(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedFace2Main(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                var _ISsiFace = sensor.GetInterface<ISsiFace>();
                if (null != _ISsiFace)
                {
                    // Face two must be supported, not just the face interface present.
                    return _ISsiFace.IsSupported(InstrumentFace.FaceTwo);
                }
            }
            return false;
        }

        /// <summary>
        /// DirectReflexサポート取得
        /// </summary>
        /// <returns></returns>
        public static bool IsSupportedDirectReflex(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, IsSupportedDirectReflexInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedDirectReflexInThread(CommandItem data)
        {
            if (null != data)
            {
                return IsSupportedDirectReflexMain(data.Sensor);
            }
            return null;
        }
        private static bool IsSupportedDirectReflexMain(ISensor sensor)
        {
            if (true == CheckInstance(sensor))
            {
                var _ISsiTargets = sensor.GetInterface<ISsiTargets>();
                if (null != _ISsiTargets)
                {
                    // Direct reflex is judged by support for the PrismRound target type.
                    return _ISsiTargets.IsSupported(TargetType.PrismRound);
                }
            }
            return false;
        }

        /// <summary>
        /// 機体との対応する通信かどうか
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsSupportedConnectionType(ISensor sensor, ConnectionType type)
        {
            var command = new CommandItem();
            // The connection type travels as the command input.
            command.GetFunction(sensor, type, IsSupportedConnectionTypeInThread);
            return command.GetCommand(false);
        }
        private static object IsSupportedConnectionTypeInThread(CommandItem data)
        {
            if (null != data)
            {
                var type = data.GetInput(default(ConnectionType));
                return IsSupportedConnectionTypeMain(data.Sensor, type);
            }
            return null;
        }

        /// <summary>
        /// Public, so it can also be called directly, without going through the command item.
        /// </summary>
        public static bool IsSupportedConnectionTypeMain(ISensor sensor, ConnectionType type)
        {
            return CheckInstance(sensor) && sensor.IsSupported(type);
        }

        // ======================
        // TargetTypeでサポート判定
        // ======================
        private static TargetType IsSupoprtedTargetType(ISensor sensor, TargetType targetType)
        {
            // Reads the cached list; a null cache gives Unknown for every type.
            IEnumerable<TargetType> targetTypes = GetSupportedTargetTypes();
            if (null != targetTypes)
            {
                try
                {
                    // Any exception while enumerating the driver's sequence also gives Unknown.
                    return targetTypes.Contains(targetType) ? targetType : TargetType.Unknown;
                }
                catch
                { }
            }
            return TargetType.Unknown;
        }
        #endregion

        #region 計器情報
        public static bool GetPressure(ISensor sensor, out Pressure pressure)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetPressureInThread);
            // DataEmpty is the default, so HasValue is false when the read fails.
            pressure = command.GetCommand(Pressure.DataEmpty);
            return pressure.HasValue;
        }
        private static object GetPressureInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetPressureMain(data.Sensor);
            }
            return null;
        }
        static private Pressure GetPressureMain(ISensor sensor)
        {
            // Starts as DataEmpty and stays so when the sensor or pressure interface is missing.
            Pressure pressure = Pressure.DataEmpty;
            if (CheckInstance(sensor))
            {
                ISsiPressure ssiPressure = sensor.GetInterface<ISsiPressure>();
                if (null != ssiPressure)
                {
                    pressure = ssiPressure.GetPressure();
                }
            }
            return pressure;
        }

        // Face情報
        /// <summary>
        /// Face情報を取得する
        /// </summary>
        /// <param name="sensor">センサ</param>
        /// <returns>Face情報 true:Face2、false:Face1</returns>
        public static bool GetFace(ISensor sensor)
        {
            var command = new CommandItem();
            command.GetFunction(sensor, GetFaceInThread);
            // False means face one, and also the failure default.
            return command.GetCommand(false);
        }
        private static object GetFaceInThread(CommandItem data)
        {
            if (null != data)
            {
                return GetFaceMain(data.Sensor);
            }
            return null;
        }
        static private bool GetFaceMain(ISensor sensor)
        {
            if (CheckInstance(sensor))
            {
                ISsiFace ssiface = sensor.GetInterface<ISsiFace>();
                if (null != ssiface)
                {
                    // Any face other than FaceOne counts as face two and gives true.
                    return (InstrumentFace.FaceOne == ssiface.GetFace()) ? false : true;
                }
            }
            return false;
        }
        #endregion

        // 他機からプリズムのID変更を行われた場合の対処の為、通信中にIDを切り替える処理を行う。
        public static bool ScanTrackerChannel(ISensor sensor, ref int prismID)
        {
            if (true == CheckInstance(sensor))
            {
                // Unlike most operations here, the scan talks to the targets interface directly,
                // without command items.
                var _ISsiTargets = GetISsiTargets(sensor);
                if (null != _ISsiTargets)
                {
                    // The scan needs an Other360 target. It returns false if that type is not in
                    // the supported list.
                    if (TargetType.Other360 != _ISsiTargets.GetTarget().TargetType)
                    {
                        if (TargetType.Unknown == IsSupoprtedTargetType(sensor, TargetType.Other360))
                        {
                            return false;
                        }
                        // Switches type through SetTargetType, which updates the cache and may
                        // stop and restart tracking.
                        SetTargetType(sensor, TargetType.Other360);
                    }

                    // Fetches again after any type switch, so the cast applies to the target now
                    // set.
                    IBrimeto360Target target = (IBrimeto360Target)_ISsiTargets.GetTarget();
                    int id = 0;
                    // Tries ids 1 through 8, each with AutoLock and id checking.
                    for (id = 0; id < 8; id++)
                    {
                        int idToTest = id + 1;
                        target.TargetId = idToTest;
                        target.WorkingMode = WorkingMode.AutoLock;
                        target.CheckIdMode = Brimeto360CheckIdMode.PerformCheckAndWaitMigration;
                        // Sent directly to the instrument, so the cache and TargetChanged are not
                        // updated during the scan.
                        _ISsiTargets.SetTarget(target);

                        for (int i = 0; i < 2; i++)
                        {
                            // Each id gets two 1 s checks, so a full scan without a lock takes up
                            // to 8 × 2 s = 16 s.
                            Thread.Sleep(1000);
                            if (GetTargetState(sensor) == TargetState.LockingStable)
                            {
                                // The first id that reaches LockingStable is written back, and the
                                // target stays set to it.
                                prismID = idToTest;
                                return true;
                            }
                        }
                    }
                }
            }
            // No id locked, or the target interface was missing; prismID is left as it was.
            return false;
        }

        // =============================================
        // AngleCallbackMode = OFFの場合ストリーミング開始
        // =============================================
        public static bool SetStreamingIdleAngles(ISensor sensor, bool mode)
        {
            // The sensor is checked before queuing and again in the Main method.
            if (BaseConstApi.CheckInstance(sensor))
            {
                var command = new CommandItem();
                command.SetFunction(sensor, mode, SetStreamingIdleAnglesInThread);
                return command.SetCommand();
            }
            return false;
        }
        private static bool SetStreamingIdleAnglesInThread(CommandItem data)
        {
            if (null != data)
            {
                bool mode = data.GetInput(false);

                return SetStreamingIdleAnglesMain(data.Sensor, mode);
            }
            return false;
        }

        private static bool SetStreamingIdleAnglesMain(ISensor sensor, bool mode)
        {
            if (BaseConstApi.CheckInstance(sensor))
            {
                ISsiIdleAngles _ISsiIdleAngles = sensor.GetInterface<ISsiIdleAngles>();
                if (null != _ISsiIdleAngles)
                {
                    // The flag picks start or stop. It is not compared with the current streaming
                    // state first.
                    if (true == mode)
                    {
                        _ISsiIdleAngles.StartStreamingIdleAngles();
                    }
                    else
                    {
                        _ISsiIdleAngles.StopStreamingIdleAngles();
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 光学視準の傾き値のコールバックのON/OFF
        /// </summary>
        public static bool SetStreamingTiltValues(ISensor sensor, bool mode)
        {
            if (BaseConstApi.CheckInstance(sensor))
            {
                var command = new CommandItem();
                // The flag travels as the command input, and the 3000 limit is passed to
                // SetCommand.
                command.SetFunction(sensor, mode, SetStreamingTiltValuesInThread);
                // 3000 is the limit given to the command.
                return command.SetCommand(CommandItem.Attribute.Normal, CommandItem.ID.None, 3000);
            }
            return false;
        }

        private static bool SetStreamingTiltValuesInThread(CommandItem data)
        {
            if (null != data)
            {
                bool mode = data.GetInput(false);

                return SetStreamingTiltValuesMain(data.Sensor, mode);
            }
            return false;
        }

        private static bool SetStreamingTiltValuesMain(ISensor sensor, bool mode)
        {
            if (BaseConstApi.CheckInstance(sensor))
            {
                ISsiTilt _ISsiTilt = sensor.GetInterface<ISsiTilt>();
                if (null != _ISsiTilt)
                {
                    // Starts or stops the tilt-value stream without checking its current state
                    // first.
                    if (true == mode)
                    {
                        _ISsiTilt.StartStreamingTiltValues();
                    }
                    else
                    {
                        _ISsiTilt.StopStreamingTiltValues();
                    }
                    return true;
                }
            }
            return false;
        }
        #region バックライト点灯設定
        /// <summary>
        /// Holds display items as ElementItem wrappers, each keeping one display element.
        /// </summary>
        private static List<ElementItem> m_Face2DrawItemListBackup = new List<ElementItem>();

        /// <summary>
        /// A listener whose four callbacks are all empty.
        /// </summary>
        class ButtonListener : IButtonListener
        {
            /// <summary>
            /// A constant the listener holds but never reads.
            /// </summary>
            private const int KEYEVENTF_KEYUP = 0x2;
            public ButtonListener()
            {
            }
            public void OnButtonDown(ButtonType type)
            {
            }

            public void OnButtonLongPressed(ButtonType type)
            {
            }

            /// <summary>
            /// Every button type is ignored at present; the key value is never used.
            /// </summary>
            public void OnButtonUp(ButtonType type)
            {
                // Declared but never read after the switch.
                byte key = 0;
                switch (type)
                {
                    case ButtonType.Backlight:
                        break;
                    case ButtonType.Power:
                        break;
                    case ButtonType.Wifi:
                        break;
                    case ButtonType.Laser:
                        break;
                }
            }
        }

        /// <summary>
        /// Holds one display element, fixed at construction.
        /// </summary>
        class ElementItem
        {
            private readonly IDisplayElement _element;

            public ElementItem(IDisplayElement element)
            {
                _element = element;
            }

            /// <summary>
            /// Read-only access, so the element cannot be replaced after construction.
            /// </summary>
            public IDisplayElement Element { get { return _element; } }
        }

        #endregion
    }
}
