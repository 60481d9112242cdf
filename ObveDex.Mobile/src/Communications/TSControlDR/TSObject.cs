/*
 * Wraps a replaceable total-station protocol driver (a TSRemoteBase subclass) behind one stable
 * object, so callers keep a single instance and a single set of event subscriptions while the
 * concrete driver changes underneath. It starts with a dummy driver. SetTotalStationID swaps in a
 * new driver whenever the chosen model uses a different protocol, and moves the forwarded handlers
 * and the HA offset across to it. A Bluetooth link must be assigned through CommObject before the
 * synchronous Connect can succeed; the async overloads open a link, store it in
 * TSControl.CommObject and then run that Connect on a worker task. Target type and average count
 * are cached here and pushed to the driver at connect, synchronise and measurement start. Most
 * other properties pass straight through to the driver and raise change events only when the value
 * actually changes.
 */
using System;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using TsAngleData = ObveDex.Mobile.Communications.TSControl.TMeasureAngleData;
using TsTiltCorrType = ObveDex.Mobile.Communications.TSControl.CorrectionTiltValue;
using TsLumiguideSwitch = ObveDex.Mobile.Communications.TSControl.LumiguideSwitch;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// Events raised by this class carry this instance as sender, except RemoteCommandReceived,
    /// whose sender is the received text.
    /// </summary>
    internal class TSObject
    {
        /// <summary>
        /// Signature of the question the driver asks through its DoYouSetValuesInTS hook;
        /// remoteObjectField_DoYouSetValuesInTS hands the bool answer back to the driver unchanged.
        /// </summary>
        public delegate bool DoYouSetValuesInTSDelegate(DoYouSetData data);

        #region memberVariable

        /// <summary>
        /// The active driver. SetTotalStationID replaces it, so any handler attached directly to
        /// RemoteObject, rather than through this class's events, stays on the old instance after a
        /// protocol change.
        /// </summary>
        private TSRemoteBase remoteObjectField;

        /// <summary>
        /// Optional answer provider for the driver's questions; while it is null, the driver
        /// receives true for every question.
        /// </summary>
        public TSObject.DoYouSetValuesInTSDelegate DoYouSetValuesInTS;

        /// <summary>
        /// Local copy of the last HAngleOffset value, so it can be reapplied to a newly created
        /// driver in SetTotalStationID.
        /// </summary>
        Angle HAOffsetStation;
        /// <summary>
        /// Mode of the last successful measurement start; MeasureDistStatus reports it.
        /// </summary>
        TSControl.MsrMode currentMsrModeField;
        /// <summary>
        /// Default target for the MeasureStartDist overloads that take no target. It is overwritten
        /// from the driver after a successful Connect or SynchronizeSettings.
        /// </summary>
        TSControl.MsrTarget targetTypeField;
        /// <summary>
        /// Default average count for the overloads that take none. It follows the same read-back
        /// rule as targetTypeField.
        /// </summary>
        int averageCountField;
        /// <summary>
        /// Held only in this object: the setter raises CorrConditionChanged but does not pass the
        /// value to the driver.
        /// </summary>
        TSControl.CorrectionValue correctionAxisField;
        TSControl.CorrectionValue correctionMeteorologicalField;

        /// <summary>
        /// The three switch states below are held locally; their setters raise events but do not
        /// send anything to the driver.
        /// </summary>
        TSControl.HardwareSwitch laserPointerSwitchField;
        TSControl.ReticleSwitch reticleSwitchField;
        TSControl.LaserPlummetSwitch laserPlummetSwitchField;

        /// <summary>
        /// Bluetooth link in use; while it is null, Connect returns false and Disconnect,
        /// CheckSerialPort and Release do nothing.
        /// </summary>
        BaseBluetooth commObjectField;

        /// <summary>
        /// Combined delegate of every handler added through BluetoothConnectionChanged, kept so
        /// SetTotalStationID can move the whole set from the old driver to the new one.
        /// </summary>
        ConnectionEventHandler bluetoothConnectionChangedField;

        /// <summary>
        /// Target used by the last successful measurement start. It can differ from targetTypeField
        /// when an overload was given an explicit target.
        /// </summary>
        TSControl.MsrTarget currentTargetField;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts in a disconnected state on a dummy driver with UNKNOWN model information.
        /// Defaults are CUBE_GLASS target, average count 1, normal measure mode and both
        /// corrections ON. No event handlers are attached to this dummy driver here.
        /// </summary>
        public TSObject()
        {
            this.commObjectField = null;

            //ダミー通信リモートでインスタンス化
            this.remoteObjectField = new TSRemoteDummy();

            // The ID is set before the ModelInfo lookup that uses it. SetTotalStationID compares
            // against it, so a later call with UNKNOWN changes nothing.
            totalStationIDField = TSControl.TotalStationID.UNKNOWN;
            this.remoteObjectField.InstInformation = ModelInfo.GetInfo(totalStationIDField);

            //測定ターゲットはガラスターゲット
            this.targetTypeField = this.currentTargetField = TSControl.MsrTarget.CUBE_GLASS;
            // A cast between two enum types converts by numeric value, so TSControl.MsrTarget and
            // TsMsrTargetType must keep matching values for every member.
            this.remoteObjectField.TargetType = (TsMsrTargetType)targetTypeField;

            //平均回数
            averageCountField = this.remoteObjectField.AverageCount = 1;
            //補正モードは実測(なし)
            currentMsrModeField = TSControl.MsrMode.MSR_NORMAL;

            //軸差、鉛直屈折の補正
            correctionAxisField = TSControl.CorrectionValue.ON;
            correctionMeteorologicalField = TSControl.CorrectionValue.ON;

            // Starting from DataEmpty means a driver created before HAngleOffset is ever set
            // receives an empty offset.
            HAOffsetStation = Angle.DataEmpty;      //ダミーの時のためのデータです。
        }

        #endregion

        #region Control Interface

        /// <summary>
        /// Bluetooth通信のトータルステーション接続
        /// </summary>
        /// <param name="synchronizeSettings">true:器械からの反映無効</param>
        /// <param name="mode">モード</param>
        /// <returns>接続成功:true</returns>
        public bool Connect(bool synchronizeSettings, bool initInstrument, bool mode)
        {
            // Nothing is opened here; the link must already be assigned through CommObject.
            if (commObjectField == null)
            {
                return false;
            }

            // Target settings come from the stored registry data, not from targetTypeField, so a
            // successful connect replaces the cached values. A stored DirectReflection maps to
            // TsMsrTargetType.DirectReflection, and every other stored type maps to CubePrism.
            var ts = TargetSetReg.ReadCurrent();
            var corr = new CorrectionPrmIO();

            remoteObjectField.TargetType = ts.TargetType == TargetSetData.TargetTypeDefinition.DirectReflection ?
                TsMsrTargetType.DirectReflection : TsMsrTargetType.CubePrism;
            remoteObjectField.AverageCount = ts.AverageCount;
            remoteObjectField.PrismConst = ts.PrismConst;

            // Read loads the stored correction values into corr before pressure and temperature
            // are copied to the driver.
            corr.Read();

            remoteObjectField.Pressure = corr.Pressure;
            remoteObjectField.Temperature = corr.Temperature;

            // The callback is attached before the driver's Connect runs, so questions asked during
            // connection reach DoYouSetValuesInTS.
            remoteObjectField.DoYouSetValuesInTS = remoteObjectField_DoYouSetValuesInTS;

            // Clears any value left from an earlier session, so SyncData afterwards relates only
            // to this connection attempt.
            if (remoteObjectField.SyncData != null)
            {
                remoteObjectField.SyncData = null;
            }

            // On failure the cached target type and average count stay as they were, and
            // AngleChanged is not raised.
            if (!remoteObjectField.Connect(commObjectField, synchronizeSettings, initInstrument, mode))
            {
                return false;
            }

            // Reads the driver's post-connect values back so later default measurements use what
            // the driver ended up with; the enum cast is by numeric value.
            this.targetTypeField = (TSControl.MsrTarget)remoteObjectField.TargetType;
            this.averageCountField = remoteObjectField.AverageCount;

            // Raised once after connecting so listeners can refresh the angle display.
            OnAngleChanged();

            return true;
        }

        /// <summary>
        /// Bridges the driver's question to the public delegate and returns true when nobody has
        /// assigned one.
        /// </summary>
        bool remoteObjectField_DoYouSetValuesInTS(DoYouSetData data)
        {
            if (DoYouSetValuesInTS == null)
            {
                return true;
            }

            return DoYouSetValuesInTS(data);
        }


        /// <summary>
        /// Only an empty string is rejected up front. Otherwise a fresh link is opened, and failure
        /// to open returns false without touching the driver.
        /// </summary>
        public async Task<bool> Connect(string macAddress, bool synchronizeSettings, bool initInstrument, bool mode)
        {
            bool res;

            if (macAddress == string.Empty)
            {
                return false;
            }

            var comm = new BaseBluetooth(macAddress);

            res = await comm.Open();

            if (res)
            {
                // The link is stored in TSControl.CommObject; the synchronous Connect below checks
                // this instance's commObjectField, which is set through CommObject.
                TSControl.CommObject = comm;                           // グローバル変数に格納
            }
            else
            {
                // Open failed: return false without touching the driver or the cached settings.
                return res;
            }

            //無限ループによってフリーズしないように
            return await Task.Run(() => res = Connect(synchronizeSettings, initInstrument, mode));
        }


        /// <summary>
        /// Same sequence as the MAC-address overload, but it uses the parameterless link
        /// constructor. It connects with synchronizeSettings true, initInstrument false and mode
        /// false.
        /// </summary>
        public async Task<bool> ReConnect()
        {
            bool res;

            var comm = new BaseBluetooth();

            res = await comm.Open();

            if (res)
            {
                TSControl.CommObject = comm;                           // グローバル変数に格納
            }
            else
            {
                return res;
            }

            //無限ループによってフリーズしないように
            return await Task.Run(() => res = Connect(true, false, false));
        }

        /// <summary>
        /// 通信の切断
        /// </summary>
        public void Disconnect()
        {
            // Only acts when a link exists. commObjectField is not cleared here, so a second call
            // disconnects and raises Disconected again.
            if (commObjectField != null)
            {
                remoteObjectField.Disconnect();
                // After this, driver questions have no route to DoYouSetValuesInTS until Connect
                // or SynchronizeSettings attaches the callback again.
                remoteObjectField.DoYouSetValuesInTS = null;
                OnConnectionChanged(ConnectionEventType.Disconected);
            }
        }

        /// <summary>
        /// トータルステーションにバックアップしているパラメータから値を読み出して、地計法接続時に設定してあるパラメータを返送し再設定する
        /// </summary>
        /// <param name="initInstrument">器械確認を行うか</param>
        /// <param name="mode"></param>
        /// <returns>true:正常終了、false:失敗</returns>
        public bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            // The cached values are pushed first, so a TargetType or AverageCount set since
            // connecting is what the driver synchronises with.
            remoteObjectField.TargetType = (TsMsrTargetType)targetTypeField;
            remoteObjectField.AverageCount = averageCountField;

            remoteObjectField.DoYouSetValuesInTS = remoteObjectField_DoYouSetValuesInTS;

            // On failure the cache is left as it was; on success the driver's resulting values are
            // copied back, as in Connect.
            if (!remoteObjectField.SynchronizeSettings(initInstrument, mode))
            {
                return false;
            }
            this.targetTypeField = (TSControl.MsrTarget)remoteObjectField.TargetType;
            this.averageCountField = remoteObjectField.AverageCount;
            return true;
        }

        public bool CheckSerialPort()
        {
            bool res = false;
            // Returns false without a link; otherwise the driver checks the port using the current
            // link.
            if (commObjectField != null)
            {
                res = remoteObjectField.CheckSerialPort(commObjectField);
            }
            return res;
        }

        public void Release()
        {
            // Release reaches the driver only when both a link and a driver are present.
            if (commObjectField != null && remoteObjectField != null)
            {
                remoteObjectField.Release();
            }
        }

        /// <summary>
        /// Same as the three-argument Connect, plus a Connected event when notify is true. A failed
        /// connect raises no event whichever notify is.
        /// </summary>
        public bool Connect(bool synchronizeSettings, bool initInstrument, bool mode, bool notify)
        {
            if (!Connect(synchronizeSettings, initInstrument, mode))
            {
                return false;
            }

            if (notify)
            {
                OnConnectionChanged(ConnectionEventType.Connected);
            }
            return true;
        }

        #endregion

        #region public interface & event

        public Android.App.Activity Activity { get; set; }


        public event EventHandler InvalidOperation;
        public event ConnectionEventHandler ConnectionChanged;
        //通信ドライバ側の通信イベントを全通知
        public event ConnectionEventHandler BluetoothConnectionChanged
        {
            // The handler is added both to the driver and to bluetoothConnectionChangedField;
            // SetTotalStationID uses that field to move it to a replacement driver.
            add
            {
                if (remoteObjectField == null)
                {
                    return;
                }
                bluetoothConnectionChangedField += value;
                remoteObjectField.ConnectionChanged += value;
            }
            // Mirrors add, so a removed handler is not carried to a future driver either.
            remove
            {
                if (remoteObjectField == null)
                {
                    return;
                }
                bluetoothConnectionChangedField -= value;
                remoteObjectField.ConnectionChanged -= value;
            }
        }
        public event EventHandler AngleChanged;
        public event MsrDistEventHandler MsrDistChanged;
        public event MsrConditionEventHandler MsrConditionChanged;
        public event CorrConditionEventHandler CorrConditionChanged;
        public event EventHandler BatteryChanged;
        public event EventHandler LumiguideChanged;
        public event EventHandler ReticleChanged;
        public event EventHandler LaserPointerChanged;
        public event EventHandler LaserPlummetChanged;
        public event EventHandler RemoteCommandReceived;



        /// <summary>
        /// Passed straight to the driver; SetTotalStationID saves and restores it across a driver
        /// swap or model change.
        /// </summary>
        public bool AngleUpdateEnabled
        {
            get { return remoteObjectField.AngleUpdateEnabled; }
            set { remoteObjectField.AngleUpdateEnabled = value; }
        }


        /// <summary>
        /// 局所座標系HA(ステーション座標系のHA方向のオフセット)
        /// </summary>
        public Angle HAngleOffset
        {
            // Reads the driver's value, not the local copy kept in HAOffsetStation.
            get
            {
                return remoteObjectField.HAOffsetStation;
            }
            // Written to both places so the offset survives replacement of the driver.
            set
            {
                remoteObjectField.HAOffsetStation = value;
                HAOffsetStation = value;
            }
        }


        /// <summary>
        /// Copies only HA and VA from the driver; both statuses are always reported as COORD0
        /// whatever the driver holds.
        /// </summary>
        public TSControl.TMeasureAngleData MeasureAngleData
        {
            get
            {
                TsAngleData data = remoteObjectField.MeasureAngleData;
                return new TSControl.TMeasureAngleData()
                {
                    HA = data.HA,
                    VA = data.VA,
                    HAStatus = TSControl.AngleStatus.COORD0,
                    VAStatus = TSControl.AngleStatus.COORD0
                };
            }
        }

        public AngleV0Direction VA0Direction
        {
            get
            {
                return remoteObjectField.VA0Direction;
            }
            set
            {
                // Compares first, so assigning the current value raises no MsrConditionChanged.
                if (remoteObjectField.VA0Direction != value)
                {
                    remoteObjectField.VA0Direction = value;
                    OnMsrConditionChanged(MsrConditionEventType.VAngle0DirectionChanged);
                }
            }
        }
        
        /// <summary>
        /// Without distance data, SD, HA and VA are all DataEmpty. Otherwise the averaged distance
        /// wins when present: SD 12.345 with aveSD 12.340 gives 12.340, and SD 12.345 with no aveSD
        /// gives 12.345.
        /// </summary>
        public TSControl.TMeasureDistData MeasureDistData
        {
            get
            {
                var data = remoteObjectField.MeasureDistData;
                var rslt = new TSControl.TMeasureDistData();
                if (remoteObjectField.MeasureDistStatus.HasDistData == false)
                {
                    rslt.SD = Distance.DataEmpty;
                    rslt.HA = rslt.VA = Angle.DataEmpty;
                }
                else
                {
                    rslt.SD = !data.aveSD.HasValue ? data.SD : data.aveSD;
                    rslt.HA = data.HA;
                    rslt.VA = data.VA;
                }
                return rslt;
            }
        }

        /// <summary>
        /// The mode and target come from this object's record of the last successful start, not
        /// from the driver. Only HasDistData and Measuring are taken from the driver status, mapped
        /// to HAVE/UNKNOWN and MEASURING/STOP.
        /// </summary>
        public TSControl.TMeasureDistStatus MeasureDistStatus
        {
            get
            {
                var sts = remoteObjectField.MeasureDistStatus;
                return new TSControl.TMeasureDistStatus()
                {
                    DistCurrentMsrMode = currentMsrModeField,
                    DistCurrentTarget = currentTargetField,
                    DistData = sts.HasDistData ? TSControl.DistDataType.HAVE : TSControl.DistDataType.UNKNOWN,
                    Measuring = sts.Measuring ? TSControl.MeasuringType.MEASURING : TSControl.MeasuringType.STOP,
                };
            }
        }

        public Distance PrismConst
        {
            get
            {
                return remoteObjectField.PrismConst;
            }
            set
            {
                // Written to the driver at once, and the event fires only on a real change;
                // Connect later overwrites it with the stored prism constant.
                if (remoteObjectField.PrismConst != value)
                {
                    remoteObjectField.PrismConst = value;
                    OnMsrConditionChanged(MsrConditionEventType.PrismConstChanged);
                }
            }
        }

        /// <summary>
        /// The setter changes only the cache; the driver receives the value at the next measurement
        /// start or SynchronizeSettings.
        /// </summary>
        public virtual TSControl.MsrTarget TargetType
        {
            get
            {
                return targetTypeField;
            }
            set
            {
                if (targetTypeField != value)
                {
                    targetTypeField = value;
                    OnMsrConditionChanged(MsrConditionEventType.TargetTypeChanged);
                }
            }
        }

        /// <summary>
        /// Same rule as TargetType. SetAverageCount, by contrast, sends the value to the driver at
        /// once and raises no event.
        /// </summary>
        public virtual int AverageCount
        {
            get
            {
                return averageCountField;
            }
            set
            {
                if (averageCountField != value)
                {
                    averageCountField = value;
                    OnMsrConditionChanged(MsrConditionEventType.AverageCountChanged);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the driver with no change event.
        /// </summary>
        public bool TargetPrism
        {
            get
            {
                return remoteObjectField.TargetPrism;
            }
            set
            {
                remoteObjectField.TargetPrism = value;
            }
        }

        /// <summary>
        /// Cached only; the change is announced through CorrConditionChanged and nothing is sent to
        /// the driver.
        /// </summary>
        public TSControl.CorrectionValue CorrectionAxis
        {
            get
            {
                return correctionAxisField;
            }
            set
            {
                if (correctionAxisField != value)
                {
                    correctionAxisField = value;
                    OnCorrConditionChanged(CorrConditionEventType.CorrectionAxisChanged);
                }
            }
        }

        public TSControl.CorrectionValue CorrectionMeteorological
        {
            get
            {
                return correctionMeteorologicalField;
            }
            set
            {
                if (correctionMeteorologicalField != value)
                {
                    correctionMeteorologicalField = value;
                    OnCorrConditionChanged(CorrConditionEventType.CorrectionMeteorologicalChanged);
                }
            }
        }

        /// <summary>
        /// Pass-through to the driver that raises CorrConditionChanged only when the value differs.
        /// </summary>
        public TSControl.CorrectionTiltValue CorrectionTilt
        {
            get
            {
                return remoteObjectField.CorrectionTilt;
            }
            set
            {
                if (remoteObjectField.CorrectionTilt != value)
                {
                    remoteObjectField.CorrectionTilt = value;
                    OnCorrConditionChanged(CorrConditionEventType.CorrectionTiltChanged);
                }
            }
        }

        /// <summary>
        /// Connect overwrites this with the stored correction parameters, so a value set before
        /// connecting does not survive it.
        /// </summary>
        public Temperature Temperature
        {
            get
            {
                return remoteObjectField.Temperature;
            }
            set
            {
                if (remoteObjectField.Temperature != value)
                {
                    remoteObjectField.Temperature = value;
                    OnCorrConditionChanged(CorrConditionEventType.TemperatureChanged);
                }
            }
        }

        public Pressure Pressure
        {
            get
            {
                return remoteObjectField.Pressure;
            }
            set
            {
                if (remoteObjectField.Pressure != value)
                {
                    remoteObjectField.Pressure = value;
                    OnCorrConditionChanged(CorrConditionEventType.PressureChanged);
                }
            }
        }

        /// <summary>
        /// Stored in the driver, and LumiguideChanged is raised inline on a real change.
        /// </summary>
        public TSControl.LumiguideSwitch Lumiguide
        {
            get
            {
                return remoteObjectField.Lumiguide;
            }
            set
            {
                if (remoteObjectField.Lumiguide != value)
                {
                    remoteObjectField.Lumiguide = value;
                    if (LumiguideChanged != null)
                    {
                        LumiguideChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Held in this object only; LaserPointerChanged fires when the value differs.
        /// </summary>
        public TSControl.HardwareSwitch LaserPointer
        {
            get
            {
                return laserPointerSwitchField;
            }
            set
            {
                if (laserPointerSwitchField != value)
                {
                    laserPointerSwitchField = value;
                    if (LaserPointerChanged != null)
                    {
                        LaserPointerChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Held in this object only, following the same change-only event rule.
        /// </summary>
        public TSControl.ReticleSwitch Reticle
        {
            get
            {
                return reticleSwitchField;
            }
            set
            {
                if (reticleSwitchField != value)
                {
                    reticleSwitchField = value;
                    if (ReticleChanged != null)
                    {
                        ReticleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Held in this object only, following the same change-only event rule.
        /// </summary>
        public TSControl.LaserPlummetSwitch LaserPlummet
        {
            get
            {
                return laserPlummetSwitchField;
            }
            set
            {
                if (laserPlummetSwitchField != value)
                {
                    laserPlummetSwitchField = value;
                    if (LaserPlummetChanged != null)
                    {
                        LaserPlummetChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The driver's single battery value becomes BatteryLeft, with Type BATTERY_LEFT and both
        /// other readings set to 0.
        /// </summary>
        public TSControl.TBatteryInfo BatteryInfo
        {
            get
            {
                var data = remoteObjectField.BatteryInfo;
                return new TSControl.TBatteryInfo()
                {
                    BatteryLeft = data,
                    Type = TSControl.CurrentUsed.BATTERY_LEFT,
                    BatteryRight = 0,
                    BatteryEx = 0,
                };
            }
        }

        public TSControl.TInstInformation InstInformation
        {
            get
            {
                return remoteObjectField.InstInformation;
            }
        }

        /// <summary>
        /// Assigning the link already held does nothing. Replacing a non-null link, including with
        /// null, first stops any distance measurement and disconnects the driver, without raising
        /// ConnectionChanged as Disconnect() does.
        /// </summary>
        public BaseBluetooth CommObject
        {
            get
            {
                return commObjectField;
            }
            set
            {
                if (commObjectField != value)
                {
                    if (commObjectField != null)
                    {
                        //もし測定中だったら、測定を終了します。
                        remoteObjectField.MeasureStopDist();
                        remoteObjectField.Disconnect();
                    }
                    commObjectField = value;
                }
            }
        }

        /// <summary>
        /// Callers holding this reference keep the old driver after SetTotalStationID swaps it.
        /// </summary>
        internal TSRemoteBase RemoteObject
        {
            get
            {
                return remoteObjectField;
            }
        }

        /// <summary>
        /// Null only when there is no driver; otherwise it is the driver's value, which Connect
        /// clears before connecting.
        /// </summary>
        public DoYouSetData SyncData
        {
            get
            {
                if (remoteObjectField != null)
                {
                    return remoteObjectField.SyncData;
                }
                else
                {
                    return null;
                }
            }

        }


        /// <summary>
        /// The pass-through properties from here on are not copied into a replacement driver by
        /// SetTotalStationID.
        /// </summary>
        public Station Station
        {
            get
            {
                return remoteObjectField.Station;
            }
            set
            {
                remoteObjectField.Station = value;
            }
        }

        public bool IsConnect
        {
            get
            {
                return remoteObjectField.IsConnect;
            }
        }

        public bool RetryConnect
        {
            get
            {
                return remoteObjectField.RetryConnect;
            }
            set
            {
                remoteObjectField.RetryConnect = value;
            }
        }

        public bool ChecksumEnabled
        {
            get
            {
                return remoteObjectField.ChecksumEnabled;
            }
            set
            {
                remoteObjectField.ChecksumEnabled = value;
            }
        }

        public TSControl.TerminalType TerminalEnabled
        {
            get
            {
                return remoteObjectField.TerminalEnabled;
            }
            set
            {
                remoteObjectField.TerminalEnabled = value;
            }
        }

        public int BaseTimeout
        {
            get
            {
                return remoteObjectField.BaseTimeout;
            }
            set
            {
                remoteObjectField.BaseTimeout = value;
            }
        }

        public bool IsUseHACommand
        {
            get
            {
                return remoteObjectField.IsUseHACommand;
            }
            set
            {
                remoteObjectField.IsUseHACommand = value;
            }
        }
		
        public bool TurnToStakeout
        {
            get
            {
                return remoteObjectField.TurnToStakeout;
            }
            set
            {
                remoteObjectField.TurnToStakeout = value;
            }
        }

        /// <summary>
        /// Reduces the driver's result to true or false and adds no state here.
        /// </summary>
        public bool SetHAngle(Angle ha)
        {
            if (!remoteObjectField.SetHAngle(ha))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 現在の位置から、指定する分回転する。回転予定角度を計算して回転する
        /// </summary>
        /// <param name="rotateAngle"></param>
        public void RotateHAngle(Angle rotateAngle)
        {
            remoteObjectField.RotateHAngle(rotateAngle);
        }

        public bool SetHAngleTest(Angle ha)
        {
            return remoteObjectField.SetHAngleTest(ha);
        }

        /// <summary>
        /// VA is compared with π, so it is in radians: 1.57 gives ANGLE_FACE1, while 4.71, or
        /// exactly π, gives ANGLE_FACE2.
        /// </summary>
        public TSControl.AngleFace GetAngleFace()
        {
            return remoteObjectField.MeasureAngleData.VA < Math.PI ? TSControl.AngleFace.ANGLE_FACE1 : TSControl.AngleFace.ANGLE_FACE2;
        }

        /// <summary>
        /// The driver's GetHAngle result is ignored; the angle is read from MeasureAngleData after
        /// that request.
        /// </summary>
        public Angle GetHAngle()
        {
            remoteObjectField.GetHAngle();
            return remoteObjectField.MeasureAngleData.HA;
        }

        /// <summary>
        /// Uses the cached default target and average count.
        /// </summary>
        public bool MeasureStartDist(TSControl.MsrMode msrMode)
        {
            return MeasureStart(msrMode, targetTypeField, averageCountField);
        }

        /// <summary>
        /// Target and average count are sent to the driver on every start. Mode and target are
        /// recorded only when the start succeeds. targetTypeField and averageCountField are never
        /// changed here, so explicit arguments apply to this start only.
        /// </summary>
        private bool MeasureStart(TSControl.MsrMode msrMode, TSControl.MsrTarget target, int ave)
        {
            remoteObjectField.TargetType = (TsMsrTargetType)target;
            remoteObjectField.AverageCount = ave;
            if (!remoteObjectField.MeasureStartDist((TsMsrMode)msrMode))
            {
                return false;
            }

            currentMsrModeField = msrMode;
            currentTargetField = target;
            return true;
        }

        /// <summary>
        /// An explicit target for this start only; the cached average count is still used.
        /// </summary>
        public bool MeasureStartDist(TSControl.MsrMode msrMode, TSControl.MsrTarget target)
        {
            return MeasureStart(msrMode, target, averageCountField);
        }

        /// <summary>
        /// An explicit average count for this start only; the cached target is still used.
        /// </summary>
        public bool MeasureStartDist(TSControl.MsrMode msrMode, int ave)
        {
            return MeasureStart(msrMode, targetTypeField, ave);
        }

        public bool MeasureStartDist(TSControl.MsrMode msrMode, TSControl.MsrTarget target, int ave)
        {
            return MeasureStart(msrMode, target, ave);
        }

        public bool MeasureStopDist()
        {
            return remoteObjectField.MeasureStopDist();
        }

        public bool MeasureResetDist()
        {
            return remoteObjectField.MeasureResetDist();
        }

        /// <summary>
        /// The cache is updated before the driver call and stays changed even if the driver returns
        /// false.
        /// </summary>
        public bool SetAverageCount(int Count)
        {
            averageCountField = Count;
            return remoteObjectField.SetAverageCount(Count);
        }

        public bool StakeoutStartDist(Coordinate instCoord, Distance instHeight, Coordinate targetCoord, Distance targetHeight)
        {
            return remoteObjectField.StakeoutStartDist(instCoord, instHeight, targetCoord, targetHeight);
        }

        public bool StakeoutStopDist()
        {
            return remoteObjectField.StakeoutStopDist();
        }

        /// <summary>
        /// When TurnToStakeout is off, this returns true without moving, so a skipped turn and a
        /// completed turn look the same to the caller.
        /// </summary>
        public bool TurnTo(Angle targetHA, Angle targetVA)
        {
            if (!TurnToStakeout)
            {
                return true;
            }
            return remoteObjectField.TurnTo(targetHA, targetVA);
        }

        /// <summary>
        /// The formula depends on the EDM type of the current model, and unknown types give 0. With
        /// pressure 1013.25 and temperature 15, NPL gives 275 − 106 × 760.0 / 288 ≈ −4.72, and
        /// Venus gives 278.23 − 299.18 / 1.0549 ≈ −5.38.
        /// </summary>
        public double GetDistPPM()
        {
            double rslt = 0.0;
            switch (remoteObjectField.InstInformation.EDM)
            {
                case TSControl.EDMType.NPL:   // NPL
                    rslt = 275 - 106 * PStoMHG((double)remoteObjectField.Pressure) / (273 + remoteObjectField.Temperature);
                    break;

                case TSControl.EDMType.Venus: // Venus
                    rslt = 278.23 - 0.29527 * remoteObjectField.Pressure / (1 + 0.0036608581051398447 * remoteObjectField.Temperature);
                    break;

                default:
                    rslt = 0;
                    break;
            }
            return rslt;
        }

        /// <summary>
        /// Divides by the fixed constant; for example, 1013.25 gives about 760.0.
        /// </summary>
        static private double PStoMHG(double ps)
        {
            return ps / 1.33322387415;
        }


        /// <summary>
        /// Last model ID applied; it starts as UNKNOWN and is compared to skip repeated calls.
        /// </summary>
        TSControl.TotalStationID totalStationIDField;
        /// <summary>
        /// Does nothing when the ID is unchanged. Otherwise it always stops measuring and
        /// disconnects, then rebuilds the driver only when the new model's protocol differs.
        /// </summary>
        public void SetTotalStationID(TSControl.TotalStationID id)
        {
            if (totalStationIDField != id)
            {
                //ID変更時、もし測定していたら、測定キャンセルして、器械との通信が今発生しないように切断するようにしました。
                totalStationIDField = id;
                // This runs even when the protocol stays the same; commObjectField is kept, so a
                // later Connect can reuse the link.
                remoteObjectField.MeasureStopDist();
                remoteObjectField.Disconnect();
                // Saved before any replacement so the new driver can be given the same setting.
                bool isUpdated = remoteObjectField.AngleUpdateEnabled;

                // The protocol of the new model decides whether the current driver can be kept.
                TSControl.TInstInformation info = ModelInfo.GetInfo(totalStationIDField);
                //プロトコルが違う機種に変更された場合は、インスタンスを再作成
                if (info.Protocol != remoteObjectField.InstInformation.Protocol)
                {
                    // The old driver is unhooked first so it no longer forwards events into this
                    // object.
                    remoteObjectField.InvalidOperation -= remoteObjectField_InvalidOperation;
                    remoteObjectField.AngleChanged -= remoteObjectField_AngleChanged;
                    remoteObjectField.BatteryChanged -= remoteObjectField_BatteryChanged;
                    remoteObjectField.MsrDistChanged -= remoteObjectField_MsrDistChanged;
                    remoteObjectField.RemoteCommandReceived -= remoteObjectField_RemoteCommandReceived;
                    // Moves every handler added through BluetoothConnectionChanged in one step.
                    remoteObjectField.ConnectionChanged -= bluetoothConnectionChangedField;

                    // A protocol without a case falls back to the dummy driver.
                    switch (info.Protocol)
                    {
                        case TSControl.TSProtocolType.BellerioDR:
                            remoteObjectField = new TSRemoteBellerio();
                            break;
                        case TSControl.TSProtocolType.Dortator:
                            remoteObjectField = new TSRemoteDortator();
                            break;
                        case TSControl.TSProtocolType.Selvatro:
                            remoteObjectField = new TSRemoteSelvatro();
                            break;
                        case TSControl.TSProtocolType.Selvatro2:
                            remoteObjectField = new TSRemoteSelvatro2();
                            break;
                        case TSControl.TSProtocolType.Leica:
                            remoteObjectField = new TSRemoteLeica();
                            break;
                        case TSControl.TSProtocolType.Leica2:
                            remoteObjectField = new TSRemoteLeica2();
                            break;
                        case TSControl.TSProtocolType.Pentax:
                            remoteObjectField = new TSRemotePentax();
                            break;
                        case TSControl.TSProtocolType.Pentax2:
                            remoteObjectField = new TSRemotePentax2();
                            break;
                        default:
                            remoteObjectField = new TSRemoteDummy();
                            break;
                    }

                    // Only the HA offset is copied into the new driver here. Target, average,
                    // prism constant, pressure, temperature and station are pushed later by
                    // Connect, SynchronizeSettings or a measurement start, or not at all.
                    remoteObjectField.HAOffsetStation = HAOffsetStation;
                    remoteObjectField.InvalidOperation += remoteObjectField_InvalidOperation;
                    remoteObjectField.AngleChanged += remoteObjectField_AngleChanged;
                    remoteObjectField.BatteryChanged += remoteObjectField_BatteryChanged;
                    remoteObjectField.MsrDistChanged += remoteObjectField_MsrDistChanged;
                    remoteObjectField.RemoteCommandReceived += remoteObjectField_RemoteCommandReceived;
                    remoteObjectField.ConnectionChanged += bluetoothConnectionChangedField;
                }
                // Runs in both branches, so a model change within the same protocol still updates
                // the instrument information and the EDM type used by GetDistPPM.
                remoteObjectField.InstInformation = info;
                remoteObjectField.AngleUpdateEnabled = isUpdated;
            }
        }

        private void remoteObjectField_InvalidOperation(object sender, EventArgs e)
        {
            OnInvalidOperation();
        }

        private void remoteObjectField_AngleChanged(object sender, EventArgs e)
        {
            OnAngleChanged();
        }

        private void remoteObjectField_MsrDistChanged(object sender, MsrDistEventArgs e)
        {
            OnMsrDistChanged(e.EventType);
        }

        private void remoteObjectField_BatteryChanged(object sender, EventArgs e)
        {
            OnBatteryChanged();
        }

        private void remoteObjectField_RemoteCommandReceived(object sender, EventArgs e)
        {
            // The driver passes the received text as sender; the cast throws InvalidCastException
            // if it is not a string.
            OnRemoteCommandReceived((string)sender);
        }

        /// <summary>
        /// These setters are forwarded to the driver as they are, so they apply only to the current
        /// driver and are not copied when it is replaced.
        /// </summary>
        public void SetSerialNumber(string serialNumber)
        {
            remoteObjectField.SetSerialNumber(serialNumber);
        }

        public void SetModelName(string modelName)
        {
            remoteObjectField.SetModelName(modelName);
        }

        public void SetMeasureMode(TSControl.SelectableMsrModeBit measureMode)
        {
            remoteObjectField.SetMeasureMode(measureMode);
        }

        public void SetEDMTarget(TSControl.SelectableEDMTargetBit edmTarget)
        {
            remoteObjectField.SetEDMTarget(edmTarget);
        }

        public void SetJPGrade(TSControl.JPGradeType jpGrade)
        {
            remoteObjectField.SetJPGrade(jpGrade);
        }

        /// <summary>
        /// Each raiser below checks for subscribers first, so raising with no listeners does
        /// nothing.
        /// </summary>
        private void OnInvalidOperation()
        {
            if (InvalidOperation != null)
            {
                InvalidOperation(this, EventArgs.Empty);
            }
        }

        private void OnAngleChanged()
        {
            if (AngleChanged != null)
            {
                AngleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the event type in new arguments; handlers receive this object as sender, not the
        /// driver.
        /// </summary>
        private void OnMsrDistChanged(MsrDistEventType eventBit)
        {
            if (MsrDistChanged != null)
            {
                MsrDistEventArgs args = new MsrDistEventArgs(eventBit);
                MsrDistChanged(this, args);
            }
        }

        private void OnMsrConditionChanged(MsrConditionEventType eventBit)
        {
            if (MsrConditionChanged != null)
            {
                MsrConditionEventArgs args = new MsrConditionEventArgs(eventBit);
                MsrConditionChanged(this, args);
            }
        }

        /// <summary>
        /// Same pattern for correction changes raised by the correction property setters.
        /// </summary>
        private void OnCorrConditionChanged(CorrConditionEventType eventBit)
        {
            if (CorrConditionChanged != null)
            {
                CorrConditionEventArgs args = new CorrConditionEventArgs(eventBit);
                CorrConditionChanged(this, args);
            }
        }

        private void OnBatteryChanged()
        {
            if (BatteryChanged != null)
            {
                BatteryChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Unlike the other events, the sender is the received text rather than this object.
        /// </summary>
        private void OnRemoteCommandReceived(string receivedData)
        {
            if (RemoteCommandReceived != null)
            {
                RemoteCommandReceived(receivedData, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by Disconnect and the notifying Connect; this event is separate from
        /// BluetoothConnectionChanged, which the driver raises itself.
        /// </summary>
        private void OnConnectionChanged(ConnectionEventType eventType)
        {
            if (ConnectionChanged != null)
            {
                ConnectionEventArgs args = new ConnectionEventArgs(eventType);
                ConnectionChanged(this, args);
            }
        }

        private void OnLumiguideChanged()
        {
            if (LumiguideChanged != null)
            {
                LumiguideChanged(this, EventArgs.Empty);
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

        private void OnLaserPlummetChanged()
        {
            if (LaserPlummetChanged != null)
            {
                LaserPlummetChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
