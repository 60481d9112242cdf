/*
 * Implements TSControl's public events and most of its properties and commands as dispatchers on
 * the static IsDataRecorderMode flag. In data-recorder mode they call the shared data-recorder
 * object; otherwise they call the instance's SensorData or the SensorDataTS singleton, and on the
 * side that lacks a feature many members return a fixed neutral value. The sensorDataField_*
 * handlers forward SensorData events only while the flag is false, the mirror image of the
 * data-recorder forwarders. On the SensorData side, angle, battery and distance readings are
 * cached in instance fields, while tilt, correction and switch values are read on each access.
 * Motor commands, target search and the non-data-recorder connection lifecycle also live here.
 */
using System;
using System.ComponentModel;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// TSControlクラス
    /// </summary>
    /// <remarks>※モータードライブ(MotorDrive)に関する設定(各メソッド、各プロパティ)は取扱説明書を参照してください</remarks>
    public partial class TSControl : BaseControl, ITSControl
    {
        /// <summary>バッテリー残量低下/回復イベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("バッテリー残量が低下または復帰したときに発生するイベントです。")]
        public event ObveDex.Mobile.Communications.BatteryLevelWaningEventHandler BatteryLevelWaning;

        /// <summary>接続状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Connection"), System.ComponentModel.DescriptionAttribute("接続状況が変化ときに発生するイベントです。")]
        public event ObveDex.Mobile.Communications.ConnectionEventHandler ConnectionChanged;

        /// <summary>InvalidOperation例外が発生したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("InvalidOperation"), System.ComponentModel.DescriptionAttribute("InvalidOperation例外が発生した時のイベントを定義します")]
        public event System.EventHandler InvalidOperation;

        /// <summary>SensorDataの接続状態イベントバインド</summary>
        private void sensorDataField_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // The gate is the inverse of the data-recorder forwarders, so at any moment only one
            // of the two sources reaches subscribers. The sender is replaced by this.
            if (!IsDataRecorderMode && ConnectionChanged != null)
            {
                BeginInvoke(ConnectionChanged, this, e);
            }
        }

        /// <summary>Bluetooth接続状態が変化したときに発生するイベント</summary>
        public event ObveDex.Mobile.Communications.ConnectionEventHandler BluetoothConnectionChanged
        {
            // Add and remove only reach tsObjectField in data-recorder mode. A handler added in
            // Brimeto mode is dropped and never raised.
            add
            {
                // The mode is checked when a handler is added or removed, not when the event is
                // raised. A handler added in data-recorder mode stays on that object after the
                // mode changes, cannot then be removed through this event, and is not moved when
                // InitializeTSObjectEvent replaces the object.
                if (IsDataRecorderMode)
                {
                    if (tsObjectField == null)
                        return;
                    tsObjectField.BluetoothConnectionChanged += value;
                }
            }
            remove
            {
                if (IsDataRecorderMode)
                {
                    if (tsObjectField == null)
                        return;
                    tsObjectField.BluetoothConnectionChanged -= value;
                }
            }
        }

        //---------------------------
        // 測角
        //---------------------------
        /// <summary>測角の初期化</summary>
        private void InitAngle()
        {
            // InitAngle only seeds the cache. AngleUpdateEnabled keeps its default of false, so
            // later AngleChanged events are ignored until a caller enables updates.
            this.GetAngleData();
        }

        /// <summary>最新の角度データを取り込みます</summary>
        private void GetAngleData()
        {
            if (!IsDataRecorderMode)
            {
                // The whole struct, status fields included, is replaced from
                // SensorData.LastAngleData; nothing from the previous snapshot is kept.
                this.m_TMeasureAngleData = SensorData.LastAngleData;
            }
        }

        /// <summary>角度データの更新を許可するかどうかを設定します</summary>
        [System.ComponentModel.CategoryAttribute("Angle"), System.ComponentModel.DefaultValueAttribute(false), System.ComponentModel.DescriptionAttribute("角度データの更新を許可するかどうかを設定します。")]
        public bool AngleUpdateEnabled
        {
            get
            {
                // In data-recorder mode the flag lives on the shared object. Otherwise it lives in
                // this instance's field, which starts as false.
                return IsDataRecorderMode ? tsObjectField.AngleUpdateEnabled : this.angleUpdateEnabledField;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.AngleUpdateEnabled = value;
                    return;
                }
                this.angleUpdateEnabledField = value;
                // Setting the flag to true pulls a fresh snapshot immediately, which GetHAngle and
                // TurnTo rely on when they briefly enable updates. Setting it to false leaves the
                // last snapshot frozen.
                if (value)
                {
                    this.GetAngleData();
                }
            }
        }

        /// <summary>角度データを取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TMeasureAngleData MeasureAngleData
        {
            get
            {
                // Outside data-recorder mode this returns the cached snapshot, which changes only
                // on AngleChanged while updates are enabled or when AngleUpdateEnabled is set to
                // true.
                return IsDataRecorderMode ? tsObjectField.MeasureAngleData : this.m_TMeasureAngleData;
            }
        }

        /// <summary>角度値が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Angle"), System.ComponentModel.DescriptionAttribute("角度値が変化したときに発生するイベントです。")]
        public event System.EventHandler AngleChanged;

        /// <summary>SensorDataの角度変化イベントバインド</summary>
        private void sensorDataField_AngleChanged(object sender, System.EventArgs e)
        {
            // While updates are disabled, the event is dropped entirely: neither the cache nor the
            // subscribers see it. Because the mode check comes first, AngleUpdateEnabled here
            // reads this instance's own field.
            if (!IsDataRecorderMode && AngleUpdateEnabled)
            {
                this.GetAngleData();
                if (AngleChanged != null)
                {
                    BeginInvoke(AngleChanged, this, e);
                }
            }
        }

        //---------------------------
        // バッテリー
        //---------------------------
        /// <summary>バッテリーの初期化</summary>
        private void InitBattery()
        {
            // Seeds the battery cache once at construction. After that, only
            // sensorDataField_BatteryChanged refreshes it.
            this.GetBatteryData();
        }

        /// <summary>最新のバッテリー情報を取り込みます</summary>
        private void GetBatteryData()
        {
            if (!IsDataRecorderMode)
            {
                // Type becomes EXBATTERY (2) when SensorData reports an external battery, and
                // BATTERY_LEFT (0) otherwise. BatteryRight is never written on this side, so it
                // keeps its default of 0.
                this.m_TBatteryInfo.Type = SensorData.IsExtBattely ? TSControl.CurrentUsed.EXBATTERY : TSControl.CurrentUsed.BATTERY_LEFT;
                this.m_TBatteryInfo.BatteryLeft = SensorData.IntBattelyLevel;
                this.m_TBatteryInfo.BatteryEx = SensorData.ExtBattelyLevel;
            }
        }

        /// <summary>バッテリー情報を取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TBatteryInfo BatteryInfo
        {
            get
            {
                // Outside data-recorder mode this returns the cached struct rather than querying
                // SensorData.
                return IsDataRecorderMode ? tsObjectField.BatteryInfo : this.m_TBatteryInfo;
            }
        }

        /// <summary>バッテリー状態が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("バッテリー状態が変化したときに発生するイベントです。")]
        public event System.EventHandler BatteryChanged;

        /// <summary>SensorDataのバッテリーイベントバインド</summary>
        private void sensorDataField_BatteryChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode)
            {
                // The cache is refreshed before the event is raised, so handlers that read
                // BatteryInfo see the new levels.
                this.GetBatteryData();
                if (BatteryChanged != null)
                {
                    BeginInvoke(BatteryChanged, this, e);
                }
            }
        }

        /// <summary>SensorDataのバッテリー残量警告イベントバインド</summary>
        private void sensorDataField_BatteryLevelWaning(object sender, BatteryWaningEventArgs e)
        {
            // This is the only source of BatteryLevelWaning, so in data-recorder mode the event
            // never fires.
            if (!IsDataRecorderMode && BatteryLevelWaning != null)
            {
                BeginInvoke(BatteryLevelWaning, this, e);
            }
        }

        //---------------------------
        // 補正
        //---------------------------
        /// <summary>補正の初期化</summary>
        private void InitCorr()
        {
        }

        /// <summary>自動補正の傾斜有無を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.CorrectionTiltValue CorrectionTilt
        {
            get
            {
                // The tilt-correction setting is not cached: each get and set goes straight to the
                // active back end, so a value set in one mode is not visible after the mode
                // changes.
                return IsDataRecorderMode ? tsObjectField.CorrectionTilt : SensorData.CorrectionTilt;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.CorrectionTilt = value;
                    return;
                }
                SensorData.CorrectionTilt = value;
            }
        }

        /// <summary>自動補正の視準線誤差自動補正有無を設定します</summary>
        /// <remarks>データレコーダモード以外では常に自動補正有</remarks>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.CorrectionValue CorrectionAxis
        {
            get
            {
                return IsDataRecorderMode ? tsObjectField.CorrectionAxis : TSControl.CorrectionValue.ON;
            }
            // Outside data-recorder mode the value is dropped, which matches the fixed ON that the
            // getter reports there.
            set
            {
                if (IsDataRecorderMode)
                    tsObjectField.CorrectionAxis = value;
            }
        }

        /// <summary>自動補正の気象補正を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.CorrectionValue CorrectionMeteorological
        {
            get
            {
                // The meteorological-correction switch is read and written live on whichever back
                // end is active, with no local copy.
                return IsDataRecorderMode ? tsObjectField.CorrectionMeteorological : SensorData.CorrectionMeteorological;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.CorrectionMeteorological = value;
                    return;
                }
                SensorData.CorrectionMeteorological = value;
            }
        }

        /// <summary>気象条件の温度を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Common.Temperature Temperature
        {
            get
            {
                // Temperature is passed through on every access in both modes, so its value and
                // units are those of the active back end.
                return IsDataRecorderMode ? tsObjectField.Temperature : SensorData.Temperature;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.Temperature = value;
                    return;
                }
                SensorData.Temperature = value;
            }
        }

        /// <summary>気象条件の気圧を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Common.Pressure Pressure
        {
            get
            {
                // Pressure is passed through in the same way as Temperature.
                return IsDataRecorderMode ? tsObjectField.Pressure : SensorData.Pressure;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.Pressure = value;
                    return;
                }
                SensorData.Pressure = value;
            }
        }

        /// <summary>ユーザー補正値[ppm]を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int PPM
        {
            get
            {
                // PPM is a SensorData-only setting: in data-recorder mode the getter returns 0 and
                // the setter returns without storing the value. GetDistPPM, by contrast, does ask
                // the data-recorder object.
                return IsDataRecorderMode ? 0 : SensorData.PPM;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    return;
                }
                SensorData.PPM = value;
            }
        }

        /// <summary>カスタムPPM[ppm]を取得します</summary>
        /// <returns></returns>
        public static double GetDistPPM()
        {
            // This method is static, so it uses SensorDataTS.GetInstance() with no driver argument
            // rather than this.SensorData. pfVal starts at 0 and is filled by reference.
            if (IsDataRecorderMode)
            {
                return tsObjectField.GetDistPPM();
            }
            else
            {
                double pfVal = 0;
                SensorDataTS sensorDataTs = SensorDataTS.GetInstance();
                sensorDataTs.GetPPM(ref pfVal);
                return pfVal;
            }
        }

        /// <summary>指定した温度・気圧からカスタムPPM[ppm]を取得します</summary>
        /// <param name="temp"></param>
        /// <param name="press"></param>
        /// <returns></returns>
        public static double GetDistPPM(double temp, double press)
        {
            if (IsDataRecorderMode)
                return 0;// 常に0を戻す

            var sensorDataTs = SensorDataTS.GetInstance();
            double pfVal = 0;
            // temp and press become Temperature and Pressure through those types' explicit
            // conversions from double, and the PPM is then computed for those values instead of
            // the instrument's current ones.
            sensorDataTs.GetPPM((Mobile.Common.Temperature)temp, (Mobile.Common.Pressure)press, ref pfVal);
            return pfVal;
        }

        /// <summary>補正条件が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Settings"), System.ComponentModel.DescriptionAttribute("補正関連の条件が変更されたときに発生するイベントです。")]
        public event ObveDex.Mobile.Communications.CorrConditionEventHandler CorrConditionChanged;

        /// <summary>SensorDataの補正状態イベントバインド</summary>
        private void sensorDataField_CorrConditionChanged(object sender, CorrConditionEventArgs e)
        {
            // Correction-condition changes from SensorData reach subscribers only outside
            // data-recorder mode.
            if (!IsDataRecorderMode && CorrConditionChanged != null)
            {
                BeginInvoke(CorrConditionChanged, this, e);
            }
        }

        //---------------------------
        // 測距
        //---------------------------
        /// <summary>測距の初期化</summary>
        private void InitDist()
        {
            if (!IsDataRecorderMode)
            {
                // Seeds the distance cache that MeasureDistData returns;
                // sensorDataField_MsrDistChanged refreshes it afterwards.
                this.m_TMeasureDistData = SensorData.CurrentMsrData;
            }
        }

        /// <summary>測距データを取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TMeasureDistData MeasureDistData
        {
            get
            {
                // Outside data-recorder mode this returns the cached measurement, so it reflects
                // the last MsrDistChanged event rather than a live query.
                return IsDataRecorderMode ? tsObjectField.MeasureDistData : this.m_TMeasureDistData;
            }
        }

        /// <summary>測距状態を取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TMeasureDistStatus MeasureDistStatus
        {
            get
            {
                // The measuring status is not cached; SensorData.CurrentMsrStatus is read on every
                // access.
                return IsDataRecorderMode ? tsObjectField.MeasureDistStatus : SensorData.CurrentMsrStatus;
            }
        }

        /// <summary>測距開始時に指定したデータ取得モードを取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool MeasureDistStartStatus
        {
            get
            {
                // The flag is static, so a MeasureStart* call made through any instance changes
                // what every instance reports here.
                return m_MeasureDistStartStatus;
            }
        }

        /// <summary>LensにFocusポジションをセットする</summary>
        public double FocusPositionControl
        {
            set
            {
                // Write-only, and ignored in data-recorder mode.
                if (!IsDataRecorderMode)
                {
                    SensorData.SetFocusPosition(value);
                }
            }
        }

        //---------------------------
        // EDM
        //---------------------------
        /// <summary>ターゲットロック状態を取得します</summary>
        public bool IsTargetIdLocked
        {
            get
            {
                if (IsDataRecorderMode)
                {
                    return false;
                }

                //--- ターゲットロック可能状態か判断 ---//
                if (SensorData.IsLockedOnPrismTarget() == false)
                {
                    return false;
                }

                // The lock status code is examined only after IsLockedOnPrismTarget returns true.
                // Codes 0, 2 and 3 yield false, and any other code, for example 1, yields true.
                int msrResult = SensorData.GetTargetLockStatus();
                switch (msrResult)
                {
                    case 0:
                    case 2:
                    case 3:
                        return false;

                    default:
                        return true;
                }
            }
        }

        /// <summary>AF ON/AFOFF状態</summary>
        public bool AutoFocusEnable
        {
            get
            {
                // AutoFocusEnable goes through GetInstance() and does not check
                // IsDataRecorderMode, so it reaches the SensorDataTS singleton in both modes. A
                // null instance reads as false and ignores writes.
                var sensor = SensorDataTS.GetInstance();
                return sensor != null ? sensor.AutoFocusEnable : false;
            }
            set
            {
                var sensor = SensorDataTS.GetInstance();
                if (sensor != null)
                    sensor.AutoFocusEnable = value;
            }
        }

        /// <summary>ターゲットを見つけた状態である場合はtrue</summary>
        /// <returns>ロック済みならtrue</returns>
        public bool IsLockedOnPrismTarget()
        {
            // The target-lock and EDM tuning methods from here down answer false in data-recorder
            // mode without sending anything to the instrument.
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.IsLockedOnPrismTarget();
        }

        /// <summary>オートロックモードのON/OFF状態を設定します。</summary>
        /// <param name="autoLockEnabled"> False=通常モード/ True=オートロックモード</param>
        /// <returns>成功ならtrue</returns>
        public bool SetAutoLockMode(bool autoLockEnabled)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.SetAutoLockMode(autoLockEnabled);
        }

        /// <summary>オートロックモードのON/OFF状態を取得します。</summary>
        /// <returns></returns>
        public bool IsAutoLockMode()
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.IsAutoLockMode();
        }

        /// <summary>弱光モードのON/OFFを設定する</summary>
        /// <param name="enabled">trueなら弱光モードON</param>
        /// <returns></returns>
        public bool SetWeakSignalModeEnabled(bool enabled)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.SetWeakSignalModeEnabled(enabled);
        }

        /// <summary>弱光モードの設定状態を取得する</summary>
        /// <returns>取得に成功したらtrue</returns>
        public bool GetWeakSignalModeEnabled(out bool enabled)
        {
            if (IsDataRecorderMode)
            {
                // An out parameter must be assigned on every path, so enabled is set to false
                // before the early return.
                enabled = false;
                return false;
            }
            return SensorData.GetWeakSignalModeEnabled(out enabled);
        }

        /// <summary>標準偏差パラメータを変更する</summary>
        /// <param name="deviation"></param>
        /// <returns></returns>
        public bool SetStandardDeviation(double deviation)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.SetStandardDeviation(deviation);
        }

        /// <summary>ターゲットを追尾できる最大時間を取得する</summary>
        /// <returns></returns>
        public double GetLostTargetFollowTime()
        {
            if (IsDataRecorderMode)
            {
                // NaN marks that no follow time is available in data-recorder mode. Test it with
                // double.IsNaN, because NaN never equals itself.
                return double.NaN;
            }
            return SensorData.GetLostTargetFollowTime();
        }

        /// <summary>ターゲットを追尾できる最大時間を設定する</summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool SetLostTargetFollowTime(double input)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.SetLostTargetFollowTime(input);
        }

        /// <summary>距離を計測を続ける測距を開始します</summary>
        /// <param name="msrMode">測定モード</param>
        /// <param name="mode">true：MeasureDistStartStatus　プロパティを使用して測距データを取得する</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStartDist(TSControl.MsrMode msrMode, bool mode)
        {
            // All MeasureStart* overloads have the same shape. In data-recorder mode they clear
            // the shared flag whatever mode says; otherwise they store mode. They then start the
            // measurement through a static object, so no instance is needed.
            if (IsDataRecorderMode)
            {
                m_MeasureDistStartStatus = false;
                return tsObjectField.MeasureStartDist(msrMode);
            }
            else
            {
                m_MeasureDistStartStatus = mode;
                // GetInstance() is called without a driver argument here because this method is
                // static and cannot reach this.SensorData.
                return SensorDataTS.GetInstance().MeasureStartDist(msrMode);
            }
        }

        /// <summary>距離を計測を続ける測距を開始します</summary>
        /// <param name="mode">true：MeasureDistStartStatus　プロパティを使用して測距データを取得する</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStartDistTrack(bool mode)
        {
            if (IsDataRecorderMode)
            {
                m_MeasureDistStartStatus = false;
                // The tracking variant fixes the mode to MSR_TRACKING and passes 0 as the second
                // argument on both routes.
                return tsObjectField.MeasureStartDist(TSControl.MsrMode.MSR_TRACKING, 0);
            }
            else
            {
                m_MeasureDistStartStatus = mode;
                return SensorDataTS.GetInstance().MeasureStartDist(TSControl.MsrMode.MSR_TRACKING, 0);
            }
        }

        /// <summary>距離を計測を続ける測距を開始します</summary>
        /// <param name="msrMode">測定モード</param>
        /// <param name="target">測定ターゲット</param>
        /// <param name="mode">true：MeasureDistStartStatus　プロパティを使用して測距データを取得する</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStartDist(TSControl.MsrMode msrMode, TSControl.MsrTarget target, bool mode)
        {
            if (IsDataRecorderMode)
            {
                m_MeasureDistStartStatus = false;
                // The target argument is forwarded unchanged on both routes, and only the shared
                // start flag differs between them.
                return tsObjectField.MeasureStartDist(msrMode, target);
            }
            else
            {
                m_MeasureDistStartStatus = mode;
                return SensorDataTS.GetInstance().MeasureStartDist(msrMode, target);
            }
        }

        /// <summary>指定回数の測距計測を開始します</summary>
        /// <param name="msrMode">測定モード</param>
        /// <param name="ave">取得データ個数</param>
        /// <param name="mode">MeasureDistStartStatus　プロパティを使用して測距データを取得する場合はtrue/測距データを使用しない場合はfalse</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStartDist(TSControl.MsrMode msrMode, int ave, bool mode)
        {
            if (IsDataRecorderMode)
            {
                m_MeasureDistStartStatus = false;
                // ave is the number of readings to take, as the parameter description states, and
                // it is forwarded unchanged on both routes.
                return tsObjectField.MeasureStartDist(msrMode, ave);
            }
            else
            {
                m_MeasureDistStartStatus = mode;
                return SensorDataTS.GetInstance().MeasureStartDist(msrMode, ave);
            }
        }

        /// <summary>指定回数の測距計測を開始します</summary>
        /// <param name="msrMode">測定モード</param>
        /// <param name="target">測定ターゲット</param>
        /// <param name="ave">取得データ個数</param>
        /// <param name="mode">MeasureDistStartStatus　プロパティを使用して測距データを取得する場合はtrue/測距データを使用しない場合はfalse</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStartDist(TSControl.MsrMode msrMode, TSControl.MsrTarget target, int ave, bool mode)
        {
            if (IsDataRecorderMode)
            {
                m_MeasureDistStartStatus = false;
                // This overload combines target and ave and otherwise behaves like the other
                // MeasureStart* overloads.
                return tsObjectField.MeasureStartDist(msrMode, target, ave);
            }
            else
            {
                m_MeasureDistStartStatus = mode;
                return SensorDataTS.GetInstance().MeasureStartDist(msrMode, target, ave);
            }
        }

        /// <summary>Tracking、Accurate測距計測を止めます</summary>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStopDist()
        {
            // The synchronous form waits for the EDM reply by default, while MeasureStopSyncDist()
            // passes false, so the two parameterless stops behave differently.
            return MeasureStopDist(true);
        }

        /// <summary>Tracking、Accurate測距計測を止めます。非同期処理版</summary>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static async System.Threading.Tasks.Task<bool> MeasureStopSyncDist()
        {
            // Passes false, so by default the asynchronous stop does not wait for the EDM reply.
            return await MeasureStopSyncDist(false);
        }

        /// <summary>Tracking、Accurate測距計測を止めます</summary>
        /// <param name="waitOne">trueならEDM返り値をまつ</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureStopDist(bool waitOne)
        {
            if (IsDataRecorderMode)
            {
                // In data-recorder mode waitOne is ignored.
                return tsObjectField.MeasureStopDist();
            }
            else
            {
                SensorDataTS sensorDataTs = SensorDataTS.GetInstance();
                bool res = sensorDataTs.MeasureStopDist(waitOne);
                // DeleteMessage_DistanceShot runs after the stop call whatever its result, and it
                // does not change the returned value.
                sensorDataTs.DeleteMessage_DistanceShot();
                return res;
            }
        }

        /// <summary>Tracking、Accurate測距計測を止めます。非同期処理版</summary>
        /// <param name="waitOne">trueならEDM返り値をまつ</param>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static async System.Threading.Tasks.Task<bool> MeasureStopSyncDist(bool waitOne)
        {
            if (IsDataRecorderMode)
            {
                // The data-recorder route calls the synchronous MeasureStopDist and returns its
                // result without awaiting anything.
                return tsObjectField.MeasureStopDist();
            }
            else
            {
                SensorDataTS sensorDataTs = SensorDataTS.GetInstance();
                // The stop is awaited before DeleteMessage_DistanceShot runs, the same order as in
                // the synchronous version.
                bool res = await sensorDataTs.MeasureStopSyncDist(waitOne);
                sensorDataTs.DeleteMessage_DistanceShot();
                return res;
            }
        }

        /// <summary>測距計測を止めます。</summary>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool MeasureResetDist()
        {
            if (IsDataRecorderMode)
            {
                return tsObjectField.MeasureResetDist();
            }
            else
            {
                SensorDataTS sensorDataTs = SensorDataTS.GetInstance();
                // Reset goes through the singleton rather than this.SensorData, like the other
                // static measurement methods.
                return sensorDataTs.MeasureResetDist();
            }
        }

        /// <summary>現在の対物鏡位置状態を取得する</summary>
        /// <returns></returns>
        public static TSControl.AngleFace GetAngleFace()
        {
            if (IsDataRecorderMode)
            {
                return tsObjectField.GetAngleFace();
            }

            // Outside data-recorder mode the face is read from the singleton, so it needs no
            // instance.
            return SensorDataTS.GetInstance().GetAngleFace();
        }

        /// <summary>自動焦点合わせを起動します(スレッドを使用しない版)</summary>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool FocusAutoAdjustmentNoThread()
        {
            // Outside data-recorder mode the singleton runs autofocus; in data-recorder mode the
            // result is false and nothing is sent.
            return IsDataRecorderMode ? false : SensorDataTS.GetInstance().FocusAutoAdjustmentNoThread();
        }

        /// <summary>自動焦点合わせを起動します</summary>
        /// <returns>false:EDM返り値失敗 true:返り値成功</returns>
        public static bool FocusAutoAdjustment()
        {
            return IsDataRecorderMode ? false : SensorDataTS.GetInstance().FocusAutoAdjustment();
        }

        /// <summary>プリズムターゲットロック状態が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Distance"), System.ComponentModel.DescriptionAttribute("プリズムターゲットロック状態が変化したときに発生するイベントです。")]
        public event EventHandler PrismLockedStateChanged;

        /// <summary>プリズム光波有無状態が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Distance"), System.ComponentModel.DescriptionAttribute("プリズム光波有無状態が変化したときに発生するイベントです。")]
        public event EventHandler PrismSignalStateChanged;

        /// <summary>オートロック設定が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Distance"), System.ComponentModel.DescriptionAttribute("オートロック設定が変化したときに発生するイベントです。")]
        public event EventHandler AutolockStateChanged;

        /// <summary>測距状態/測距値が更新されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Distance"), System.ComponentModel.DescriptionAttribute("測距状態/測距値が更新されたときに発生するイベントです。")]
        public event ObveDex.Mobile.Communications.MsrDistEventHandler MsrDistChanged;

        /// <summary>SensorDataのターゲットロック状態イベントバインド</summary>
        private void sensorDataField_PrismLockedStateChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && PrismLockedStateChanged != null)
            {
                BeginInvoke(PrismLockedStateChanged, this, e);
            }
        }

        /// <summary>SensorDataのプリズム光波検知状態イベントバインド</summary>
        private void sensorDataField_PrismSignalStateChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && PrismSignalStateChanged != null)
            {
                BeginInvoke(PrismSignalStateChanged, this, e);
            }
        }

        /// <summary>SensorDataのオートロック設定イベントバインド</summary>
        private void sensorDataField_AutolockStateChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && AutolockStateChanged != null)
            {
                BeginInvoke(AutolockStateChanged, this, e);
            }
        }

        /// <summary>SensorDataの測距データ変化イベントバインド</summary>
        private void sensorDataField_MsrDistChanged(object sender, MsrDistEventArgs e)
        {
            // Unlike the other handlers, this one updates the cache before the mode check, so
            // m_TMeasureDistData follows SensorData even in data-recorder mode, where
            // MeasureDistData does not return it.
            this.m_TMeasureDistData = SensorData.CurrentMsrData;
            if (!IsDataRecorderMode && MsrDistChanged != null)
            {
                BeginInvoke(MsrDistChanged, this, e);
            }
        }

        //---------------------------
        // ハードスイッチ
        //---------------------------
        /// <summary>ハードスイッチの初期化</summary>
        private void InitHsw()
        {
        }

        /// <summary>F2液晶バックライト状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("F2液晶バックライト状態が変更されたときに発生するイベントです。")]
        public event System.EventHandler F2BacklightChanged;

        /// <summary>レチクル照明状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("レチクル照明状態が変更されたときに発生するイベントです。")]
        public event System.EventHandler ReticleChanged;

        /// <summary>ルミガイド輝度が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("このイベントは、MotorDriveでは発生しません。")]
        public event System.EventHandler LumiguideChanged;

        /// <summary>レーザポインタ状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("レーザポインタ状態が変更されたときに発生するイベントです。")]
        public event System.EventHandler LaserPointerChanged;

        /// <summary>レーザ求心状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("レーザ求心状態が変更されたときに発生するイベントです。")]
        public event System.EventHandler LaserPlummetChanged;

        /// <summary>トラックライト状態が変更されたときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("トラックライト状態が変更されたときに発生するイベントです。")]
        public event System.EventHandler TracklightChanged;

        /// <summary>データレコーダに外部からリモート通信コマンドを受信した時に発生するイベント</summary>
        [CategoryAttribute("Hardware switches"), System.ComponentModel.DescriptionAttribute("データレコーダに外部からリモート通信コマンドを受信した時に発生するイベントを定義します")]
        public event System.EventHandler RemoteCommandReceived;

        //-----#1-ObveDex-API-TSControl-F2Backlight-ON/OFF-----//
        /// <summary>F2読み取り部背面照明のON/OFF状態を取得/設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.HardwareSwitch F2Backlight
        {
            get
            {
                // The nested conditional gives OFF in data-recorder mode. Otherwise it gives OFF
                // when SensorData reports false and ON when it reports true.
                return IsDataRecorderMode ? HardwareSwitch.OFF
                    : SensorData.GetF2BacklightState() == false ? HardwareSwitch.OFF : HardwareSwitch.ON;
            }
            set
            {
                if (!IsDataRecorderMode)
                {
                    // OFF (0) sends false and ON (1) sends true. Any other integer cast to
                    // HardwareSwitch also sends true.
                    SensorData.SetF2BacklightState(value == 0 ? false : true);
                }
            }
        }

        //-----#1-ObveDex-API-TSControl-Reticle-1,2,3,OFF-----//
        /// <summary>レチクル照明を調節します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.ReticleSwitch Reticle
        {
            get
            {
                // The reticle level can be read in data-recorder mode, but the setter acts only
                // outside it, so setting a data-recorder reticle through this property has no
                // effect.
                return IsDataRecorderMode ? tsObjectField.Reticle : (TSControl.ReticleSwitch)SensorData.GetReticleLevel();
            }
            set
            {
                if (!IsDataRecorderMode)
                {
                    SensorData.SetReticleLevel((int)value);
                }
            }
        }

        //-----#1-ObveDex-API-TSControl-Lumiguide-NORMAL,FAST,VERYFAST,SLOW,OFF-----//
        /// <summary>ルミガイド設定を取得/設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.LumiguideSwitch Lumiguide
        {
            get
            {
                // Lumiguide is the reverse of Tracklight: it works only in data-recorder mode and
                // reads as OFF elsewhere.
                return IsDataRecorderMode ? tsObjectField.Lumiguide : LumiguideSwitch.OFF;
            }
            set
            {
                if (IsDataRecorderMode)
                    tsObjectField.Lumiguide = value;
            }
        }

        //-----#1-ObveDex-API-LaserPointer-ON/OFF-----//
        /// <summary>レーザーポインタのON/OFF状態を取得/設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.HardwareSwitch LaserPointer
        {
            get
            {
                // Unlike F2Backlight, the laser pointer can be set in both modes. On the
                // SensorData side, value != 0 turns it on.
                return IsDataRecorderMode ? tsObjectField.LaserPointer
                    : SensorData.GetLaserPointerState() == false ? HardwareSwitch.OFF : HardwareSwitch.ON;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.LaserPointer = value;
                    return;
                }
                SensorData.SetLaserPointerState(value != 0);
            }
        }

        //-----#1-ObveDex-API-TSControl-LaserPlummet-ON1,ON2,ON3,ON4,OFF/ON/OFF-----//
        /// <summary> 求心用のレーザ照射の状態を取得します</summary>
        /// <remarks>設定は反映されません</remarks>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.LaserPlummetSwitch LaserPlummet
        {
            get
            {
                // The laser-plummet state is read only from the data-recorder object; outside that
                // mode it always reads as OFF.
                return IsDataRecorderMode ? tsObjectField.LaserPlummet : LaserPlummetSwitch.OFF;
            }
            set
            {
            }
        }

        //-----#1-ObveDex-API-TSControl-Tracklight-LOW,HIGH,OFF-----//
        /// <summary> トラックライト（照明）のON/OFFを設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TracklightSwitch Tracklight
        {
            get
            {
                // The integer state is cast straight to the enum; for example, 2 reads as HIGH. In
                // data-recorder mode the getter reports OFF and the setter does nothing.
                return IsDataRecorderMode ? TracklightSwitch.OFF : (TSControl.TracklightSwitch)SensorData.GetTracklightState();
            }
            set
            {
                if (!IsDataRecorderMode)
                {
                    SensorData.SetTracklightState((int)value);
                }
            }
        }

        //-----#1-ObveDex-API-TSControl-EDMPowerSave-NONE,6SEC,30SEC,3MIN,10MIN,ATONCE-----//
        /// <summary>パワーセーブ設定を取得します</summary>
        /// <remarks>常にAPC_NONEを返し、設定は反映されません</remarks>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.EDMPowerSaveType EDMPowerSave
        {
            get
            {
                // The getter ignores the mode and any value previously set, returning the same
                // constant every time.
                return TSControl.EDMPowerSaveType.APC_NONE;
            }
            set
            {
            }
        }

        /// <summary>SensorDataのF2背面照明イベントバインド</summary>
        private void sensorDataField_F2BacklightChanged(object sender, System.EventArgs e)
        {
            // The F2 backlight, reticle, laser-pointer and tracklight forwarders all use the same
            // inverse gate and replace the sender with this.
            if (!IsDataRecorderMode && F2BacklightChanged != null)
            {
                BeginInvoke(F2BacklightChanged, this, e);
            }
        }

        /// <summary>SensorDataのレチクル照明イベントバインド</summary>
        private void sensorDataField_ReticleChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && ReticleChanged != null)
            {
                BeginInvoke(ReticleChanged, this, e);
            }
        }

        /// <summary>SensorDataのレーザポインタイベントバインド</summary>
        private void sensorDataField_LaserPointerChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && LaserPointerChanged != null)
            {
                BeginInvoke(LaserPointerChanged, this, e);
            }
        }

        /// <summary>SensorDataのトラックライトイベントバインド</summary>
        private void sensorDataField_TracklightChanged(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && TracklightChanged != null)
            {
                BeginInvoke(TracklightChanged, this, e);
            }
        }

        //---------------------------
        // モータードライブ
        //---------------------------
        /// <summary>指定した水平角・鉛直角へ旋回します</summary>
        /// <param name="targetHA"></param>
        /// <param name="targetVA"></param>
        /// <returns></returns>
        public bool TurnTo(Mobile.Common.Angle targetHA, Mobile.Common.Angle targetVA)
        {
            // Only this absolute TurnTo works in data-recorder mode; the relative and slow
            // variants below return false there.
            if (IsDataRecorderMode)
            {
                return tsObjectField.TurnTo(targetHA, targetVA);
            }
            // The third argument selects speed: false here and in Turn, true in TurnSlow,
            // TurnToSlow and both slow coordinate forms.
            return SensorData.TurnTo(targetHA, targetVA, false);
        }

        /// <summary>指定した角度分だけ旋回します</summary>
        /// <param name="deltaHA"></param>
        /// <param name="deltaVA"></param>
        /// <returns></returns>
        public bool Turn(Mobile.Common.Angle deltaHA, Mobile.Common.Angle deltaVA)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.Turn(deltaHA, deltaVA, false);
        }

        /// <summary>指定した角度分だけ低速で旋回します</summary>
        /// <param name="deltaHA"></param>
        /// <param name="deltaVA"></param>
        /// <returns></returns>
        public bool TurnSlow(Mobile.Common.Angle deltaHA, Mobile.Common.Angle deltaVA)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.Turn(deltaHA, deltaVA, true);
        }

        /// <summary>指定した水平角・鉛直角へ低速で旋回します</summary>
        /// <param name="targetHA"></param>
        /// <param name="targetVA"></param>
        /// <returns></returns>
        public bool TurnToSlow(Mobile.Common.Angle targetHA, Mobile.Common.Angle targetVA)
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return SensorData.TurnTo(targetHA, targetVA, true);
        }

        /// <summary>局情報から求めたターゲット座標の方向へ旋回します</summary>
        /// <param name="station">局情報</param>
        /// <param name="targetCoord">ターゲットの座標</param>
        /// <param name="targetHeight">ターゲット高</param>
        /// <returns></returns>
        public bool TurnTo(ObveDex.Mobile.App.Station station, ObveDex.Mobile.Common.Coordinate targetCoord, ObveDex.Mobile.Common.Distance targetHeight)
        {
            ObveDex.Mobile.Common.Calculation.AngleDist angdist;
            // The current vertical angle is passed in as a fallback for when a height is missing.
            // Outside data-recorder mode it is the cached snapshot, which may be old if angle
            // updates are disabled.
            if (TurnToCalc(station, targetCoord, targetHeight, MeasureAngleData.VA, out angdist))
            {
                bool result = false;
                if (IsDataRecorderMode)
                {
                    // The horizontal-angle zero direction is read from stored parameters on every
                    // call, and the turn goes through RemoteObject rather than
                    // tsObjectField.TurnTo.
                    var anglePrm = new ObveDex.Mobile.App.AnglePrmIO();
                    anglePrm.Read();
                    // AdjustHA changes the angle only when the zero direction is BackSight;
                    // otherwise angdist is passed on unchanged.
                    AdjustHA(station, anglePrm.H0Direction, ref angdist);
                    result = tsObjectField.RemoteObject.TurnTo(angdist.HaVal, angdist.VaVal);
                }
                else
                {
                    // Angle updates are enabled during the turn, and the setter refreshes the
                    // cache as it does so. The flag is reset only if it was false before; if it
                    // was already true, it stays true.
                    bool temp = AngleUpdateEnabled;
                    AngleUpdateEnabled = true;
                    result = SensorData.TurnTo(angdist.HaVal, angdist.VaVal, false);
                    if (!temp)
                    {
                        AngleUpdateEnabled = false;
                    }
                }
                return result;
            }
            return false;
        }

        /// <summary>局情報とターゲット座標から旋回先の角度を計算します</summary>
        /// <param name="station">局情報</param>
        /// <param name="targetCoord">ターゲットの座標</param>
        /// <param name="targetHeight">ターゲット高</param>
        /// <param name="va">高さが不明な場合に使用する鉛直角</param>
        /// <param name="angdist">計算結果</param>
        /// <returns>計算できたらtrue</returns>
        internal static bool TurnToCalc(ObveDex.Mobile.App.Station station, ObveDex.Mobile.Common.Coordinate targetCoord, ObveDex.Mobile.Common.Distance targetHeight, ObveDex.Mobile.Common.Angle va, out ObveDex.Mobile.Common.Calculation.AngleDist angdist)
        {
            // A null station gives false with a default angdist, so the out parameter is assigned
            // on every path.
            if (station != null)
            {
                ObveDex.Mobile.Common.Coordinate instCoord = station.InstrumentCoordinate;
                // The heights are added to the Z values before the computation. For example, an
                // instrument Z of 10.0 m with 1.5 m height becomes 11.5, and a target Z of 12.0 m
                // with 2.0 m height becomes 14.0.
                instCoord.Z += station.InstrumentHeight;
                targetCoord.Z += targetHeight;
                // The result is cast to int, and only 0 counts as success; any other value leaves
                // false.
                if ((int)ObveDex.Mobile.Common.Calculation.BasicCalc2D.GetAngleDistFromCoord(instCoord, targetCoord, out angdist) == 0)
                {
                    // When either the station's stored Z or the target Z after its height is added
                    // equals Distance.DataEmpty, the computed vertical angle is replaced by the
                    // supplied va.
                    if (station.InstrumentCoordinate.Z == ObveDex.Mobile.Common.Distance.DataEmpty || targetCoord.Z == ObveDex.Mobile.Common.Distance.DataEmpty)
                    {
                        angdist.VaVal = va;
                    }
                    return true;
                }
                angdist = default(ObveDex.Mobile.Common.Calculation.AngleDist);
                return false;
            }
            angdist = default(ObveDex.Mobile.Common.Calculation.AngleDist);
            return false;
        }

        /// <summary>水平角の基準が後視の場合は後視角を差し引きます</summary>
        /// <param name="station">局情報</param>
        /// <param name="ha0Direction">水平角のゼロ方向</param>
        /// <param name="angdist">補正対象</param>
        private static void AdjustHA(ObveDex.Mobile.App.Station station, ObveDex.Mobile.App.AngleH0Direction ha0Direction, ref ObveDex.Mobile.Common.Calculation.AngleDist angdist)
        {
            if (ha0Direction == ObveDex.Mobile.App.AngleH0Direction.BackSight)
            {
                // The backsight angle is subtracted and the result normalized. For example, an HA
                // of 30° with a backsight of 50° gives −20° before Angle.Normalization.
                angdist.HaVal -= station.BackSightAngle;
                angdist.HaVal = ObveDex.Mobile.Common.Angle.Normalization(angdist.HaVal);
            }
        }

        /// <summary>現在の局情報から求めたターゲット座標の方向へ低速で旋回します</summary>
        /// <param name="targetCoord">ターゲットの座標</param>
        /// <param name="targetHeight">ターゲット高</param>
        /// <returns></returns>
        public bool TurnToSlow(ObveDex.Mobile.Common.Coordinate targetCoord, ObveDex.Mobile.Common.Distance targetHeight)
        {
            // The static Station is used instead of a parameter. Outside data-recorder mode that
            // is stationField, which starts null and is assigned only by the Station setter, so
            // Station must be set before this call.
            if (IsDataRecorderMode)
            {
                return false;
            }
            ObveDex.Mobile.Common.Coordinate instCoord = Station.InstrumentCoordinate;
            instCoord.Z += Station.InstrumentHeight;
            targetCoord.Z += targetHeight;
            ObveDex.Mobile.Common.Calculation.AngleDist angdist;
            // Unlike TurnToCalc, this path has no DataEmpty fallback for the vertical angle.
            if ((int)ObveDex.Mobile.Common.Calculation.BasicCalc2D.GetAngleDistFromCoord(instCoord, targetCoord, out angdist) != 0)
            {
                return false;
            }
            return SensorData.TurnTo(angdist.HaVal, angdist.VaVal, true);
        }

        /// <summary>望遠鏡を反転させるコマンドを実行する</summary>
        /// <returns></returns>
        public bool Flip()
        {
            // Flip passes true to SensorData.Flip, and in data-recorder mode it returns false
            // without sending anything.
            return IsDataRecorderMode ? false
                : SensorData.Flip(true);
        }

        /// <summary>ジョイスティック操作で旋回します</summary>
        /// <param name="horzSpeed">水平方向の速度</param>
        /// <param name="vertSpeed">鉛直方向の速度</param>
        /// <param name="acceleration">加速度</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<TsOperation> JoystickTurn(int horzSpeed, int vertSpeed, int acceleration)
        {
            if (IsDataRecorderMode)
            {
                // A null TsOperation, not a failed one, is what callers receive in data-recorder
                // mode.
                return null;
            }
            return await SensorData.JoystickTurn(horzSpeed, vertSpeed, acceleration);
        }

        //#2-18-AutoSearch
        /// <summary>モータードライブで、ポイント位置を自動探索するコマンドを実行する</summary>
        /// <param name="horizontalRange"></param>
        /// <param name="verticalRange"></param>
        /// <returns></returns>
        public TsSearchOperation Search(Mobile.Common.Angle horizontalRange, Mobile.Common.Angle verticalRange)
        {
            // Search returns null in data-recorder mode, so callers must check the result before
            // using it.
            return IsDataRecorderMode ? null : SensorData.Search(horizontalRange, verticalRange);
        }

        /// <summary>ポイント位置を自動探索するコマンドが終了したかどうかを返す</summary>
        /// <returns></returns>
        public bool IsSearchFinshed
        {
            get
            {
                if (IsDataRecorderMode)
                {
                    return false;
                }

                // The finished flag is read from static ConstApiTS state rather than from this
                // instance's SensorData.
                return ConstApiTS.IsSearchFinshed;
            }
        }

        /// <summary>Autosearchを取り消します</summary>
        public void CancelSearch()
        {
            if (!IsDataRecorderMode)
            {
                SensorData.CancelSearch();
            }
        }

        /// <summary>トラッカーチャンネルを走査します</summary>
        /// <param name="prismID"></param>
        /// <returns>true:成功/false:失敗</returns>
        public bool ScanTrackerChannel(ref int prismID)
        {
            // In data-recorder mode prismID is left unchanged and false is returned.
            return IsDataRecorderMode ? false : SensorData.ScanTrackerChannel(ref prismID);
        }

        /// <summary>測距取得回数を設定します</summary>
        /// <remarks>Tittle:#5-ObveDex-API-TSControl-AverageCount-SetMsrCondition<br/>
        /// <include file='TSControl.doc.xml' path='doc/TSControl/SelectableEDMTarget/target[@name="DESC"]/remarks'/>
        /// </remarks>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int AverageCount
        {
            get
            {
                // The averaging count is read and written live on whichever back end is active.
                return IsDataRecorderMode ? tsObjectField.AverageCount : SensorData.AverageCount;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.AverageCount = value;
                    return;
                }
                SensorData.AverageCount = value;
            }
        }

        /// <summary>測距ターゲットを設定します</summary>
        /// <remarks>#6-ObveDex-API-TSControl-TargetType-SetMsrCondition</remarks>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.MsrTarget TargetType
        {
            get
            {
                return IsDataRecorderMode ? tsObjectField.TargetType : SensorData.TargetType;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.TargetType = value;
                    return;
                }
                SensorData.TargetType = value;
            }
        }

        /// <summary>プリズム定数[m]を設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Common.Distance PrismConst
        {
            get
            {
                return IsDataRecorderMode ? tsObjectField.PrismConst : SensorData.PrismConst;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.PrismConst = value;
                    return;
                }
                SensorData.PrismConst = value;
            }
        }

        /// <summary>プリズム種別を取得します</summary>
        public TSControl.TPrismType PrismType
        {
            get
            {
                // (TPrismType)(-1) lies outside the declared values IM_PRISM through IM_SPLIT (0
                // to 5).
                return IsDataRecorderMode ? ((TSControl.TPrismType)(-1)) : SensorData.PrismType;
            }
        }

        /// <summary>プリズムIDを取得します</summary>
        public int PrismTargetID
        {
            get
            {
                // -1 stands for no prism ID in data-recorder mode.
                return IsDataRecorderMode ? -1 : SensorData.PrismTargetID;
            }
        }

        /// <summary>鉛直角のゼロ方向の設定を取得/設定します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.App.AngleV0Direction VA0Direction
        {
            get
            {
                return IsDataRecorderMode ? tsObjectField.VA0Direction : SensorData.VA0Direction;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.VA0Direction = value;
                    return;
                }
                SensorData.VA0Direction = value;
            }
        }

        /// <summary>プリズム種別、プリズムIDを切り替えます</summary>
        /// <param name="prismType">プリズム種別ID</param>
        /// <param name="prismID">プリズムID</param>
        /// <param name="correctionT360LED">T360 LED補正を適用する場合はtrue</param>
        /// <returns>成功ならtrue</returns>
        public bool SetPrismTypeAndID(TSControl.TPrismType prismType, int prismID, bool correctionT360LED)
        {
            // Both prism type and ID are sent in a single call, and nothing is sent in
            // data-recorder mode.
            return IsDataRecorderMode ? false :
                SensorData.SetPrismTypeAndID(prismType, prismID, correctionT360LED);
        }

        /// <summary>水平角に引数angleの角度で上書きします</summary>
        /// <param name="ha"></param>
        /// <returns></returns>
        public bool SetHAngle(Mobile.Common.Angle ha)
        {
            if (IsDataRecorderMode)
            {
                // Overwriting the horizontal angle works in both modes, each through its own back
                // end.
                return tsObjectField.SetHAngle(ha);
            }
            return SensorData.SetHAngle(ha);
        }

        /// <summary>水平角を指定角度分だけ回転させる</summary>
        /// <param name="rotateAngle"></param>
        public void RotateHAngle(Mobile.Common.Angle rotateAngle)
        {
            if (IsDataRecorderMode)
            {
                tsObjectField.RotateHAngle(rotateAngle);
                return;
            }
            SensorData.RotateHAngle(rotateAngle);
        }

        /// <summary>水平角オフセットを設定する</summary>
        /// <param name="haOffset"></param>
        public void SetHAngleOffset(Mobile.Common.Angle haOffset)
        {
            if (IsDataRecorderMode)
            {
                // In data-recorder mode the offset is set through a property, but GetHAngleOffset
                // returns DataEmpty there, so an offset set on that side cannot be read back
                // through this class.
                tsObjectField.HAngleOffset = haOffset;
                return;
            }
            SensorData.SetHAngleOffset(haOffset);
        }

        /// <summary>水平角のオフセットを取得します</summary>
        /// <returns></returns>
        public ObveDex.Mobile.Common.Angle GetHAngleOffset()
        {
            return IsDataRecorderMode ? ObveDex.Mobile.Common.Angle.DataEmpty : SensorData.GetHAngleOffset();
        }

        /// <summary>気圧センサの現在値を取得する</summary>
        /// <returns></returns>
        public ObveDex.Mobile.Common.Pressure GetPressureSensorValue()
        {
            // DataEmpty rather than a number signals that there is no pressure-sensor reading in
            // data-recorder mode.
            return IsDataRecorderMode ? ObveDex.Mobile.Common.Pressure.DataEmpty : SensorData.GetPressureSensorValue();
        }

        /// <summary>計測の条件が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Settings"), System.ComponentModel.DescriptionAttribute("計測関連の条件が変更されたときに発生するイベントです。")]
        public event ObveDex.Mobile.Communications.MsrConditionEventHandler MsrConditionChanged;

        /// <summary>SensorDataの計測条件イベントバインド</summary>
        private void sensorDataField_MsrConditionChanged(object sender, MsrConditionEventArgs e)
        {
            if (!IsDataRecorderMode && MsrConditionChanged != null)
            {
                // Measurement-condition changes from SensorData reach subscribers only outside
                // data-recorder mode.
                BeginInvoke(MsrConditionChanged, this, e);
            }
        }

        //---------------------------
        // チルト
        //---------------------------
        /// <summary>チルトの初期化</summary>
        private void InitTilt()
        {
        }

        /// <summary>傾斜データを取得します</summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TMeasureTiltData MeasureTiltData
        {
            get
            {
                // In data-recorder mode a default struct is returned, holding Angle's default
                // values rather than measured tilt.
                if (IsDataRecorderMode)
                    return new TMeasureTiltData();
                return SensorData.LastTiltData;
            }
        }

        /// <summary>チルト値が作動範囲にあるかどうかを取得する</summary>
        /// <returns></returns>
        public TSControl.TiltCorrStatus GetTiltCorrStatus()
        {
            // Data-recorder mode reports TILT_ONRANGE, which is the same value as TILT_OK, rather
            // than a separate unknown state.
            return IsDataRecorderMode ? TiltCorrStatus.TILT_ONRANGE : SensorData.LastTiltStat;
        }

        /// <summary>Tilt値が大きく動き出したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Tilt"), System.ComponentModel.DescriptionAttribute("Tilt値が大きく動き出したときに発生するイベントです。")]
        public event System.EventHandler TiltMoving;

        /// <summary>Tilt値が安定したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Tilt"), System.ComponentModel.DescriptionAttribute("Tilt値が安定したときに発生するイベントです。")]
        public event System.EventHandler TiltStabled;

        /// <summary>Tilt値が範囲外になったときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Tilt"), System.ComponentModel.DescriptionAttribute("Tilt値が範囲外になったときに発生するイベントです。")]
        public event System.EventHandler TiltOverRange;

        /// <summary>Tilt値が範囲内になったときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Tilt"), System.ComponentModel.DescriptionAttribute("Tilt値が範囲内になったときに発生するイベントです。")]
        public event System.EventHandler TiltOnRange;

        /// <summary>Tilt値が変化したときに発生するイベント</summary>
        [System.ComponentModel.CategoryAttribute("Tilt"), System.ComponentModel.DescriptionAttribute("Tilt値が変化したときに発生するイベントです。")]
        public event System.EventHandler TiltChanged;

        /// <summary>SensorDataのTilt変化イベントバインド</summary>
        private void sensorDataField_TiltChanged(object sender, System.EventArgs e)
        {
            // The three tilt forwarders use the inverse gate. TiltMoving and TiltStabled have no
            // forwarder, so they are never raised from here.
            if (!IsDataRecorderMode && TiltChanged != null)
            {
                BeginInvoke(TiltChanged, this, e);
            }
        }

        /// <summary>SensorDataのTilt範囲外イベントバインド</summary>
        private void sensorDataField_TiltOverRange(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && TiltOverRange != null)
            {
                BeginInvoke(TiltOverRange, this, e);
            }
        }

        /// <summary>SensorDataのTilt範囲内イベントバインド</summary>
        private void sensorDataField_TiltOnRange(object sender, System.EventArgs e)
        {
            if (!IsDataRecorderMode && TiltOnRange != null)
            {
                BeginInvoke(TiltOnRange, this, e);
            }
        }

        /// <summary>オートフォーカスの完了を待つ</summary>
        public void WaitOneAutoFocusCompleted()
        {
            if (SensorDataTS.m_ResetEventAutoFocusCompleted != null)
            {
                // Waits at most 5000 milliseconds on the shared event and then resets it, so the
                // next wait blocks until a new completion. The WaitOne result is discarded, so a
                // timeout and a completion look the same to the caller, and the mode is not
                // checked.
                SensorDataTS.m_ResetEventAutoFocusCompleted.WaitOne(5000);
                SensorDataTS.m_ResetEventAutoFocusCompleted.Reset();
            }
        }

        #region ConnectionTS

        /// <summary>Brimeto用の共通接続メソッド</summary>
        /// <param name="orionInfo">Timble用の接続情報構造体</param>
        /// <returns>接続成功ならtrue</returns>
        /// <remarks>Tittle:#BrimetoAccess-Connection-Connect</remarks>
        public async System.Threading.Tasks.Task<bool> AutoConnect(TInitializeOrionInfo orionInfo)
        {
            if (IsDataRecorderMode)
            {
                // In data-recorder mode this returns false without attempting a connection;
                // ConnectBT is the route on that side.
                return false;
            }
            return await SensorData.AutoConnect(orionInfo);
        }

        /// <summary>接続を切断します</summary>
        /// <returns>成功ならtrue</returns>
        /// <remarks>Tittle:#BrimetoAccess-Connection-Disconnect</remarks>
        public bool Disconnect()
        {
            if (IsDataRecorderMode)
            {
                // In data-recorder mode this always reports true, whatever happens in Disconnect.
                tsObjectField.Disconnect();
                return true;
            }
            return SensorData.Disconnect();
        }

        /// <summary>Brimeto用の再接続メソッド</summary>
        /// <remarks>Tittle:#BrimetoAccess-ConnectionFailure-ReConnect</remarks>
        public async System.Threading.Tasks.Task<bool> Reconnect()
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return await SensorData.Reconnect();
        }

        /// <summary>
        /// Timble用の接続復旧処理を行う
        /// </summary>
        public bool ResumeConnection()
        {
            // Outside data-recorder mode the connection is resumed through SensorData; in
            // data-recorder mode the result is false.
            return IsDataRecorderMode ? false : SensorData.ResumeConnection();
        }

        /// <summary>
        /// Timble用の接続再試行メソッド
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ResumeConnect()
        {
            if (IsDataRecorderMode)
            {
                return false;
            }
            return await SensorData.ResumeConnect();
        }

        /// <summary>Status監視スレッド・Disconnect停止系処理</summary>
        public void SuspendDisconnect()
        {
            // SuspendDisconnect and the three ResumeConnectThread* methods do nothing in
            // data-recorder mode, so they are safe to call in either mode but only affect the
            // SensorData side.
            if (!IsDataRecorderMode)
            {
                SensorData.SuspendDisconnect();
            }
        }

        /// <summary>Timble用の内部起動する接続復旧待ちスレッド開始</summary>
        public void ResumeConnectThreadStart()
        {
            if (!IsDataRecorderMode)
            {
                SensorData.ResumeConnectThreadStart();
            }
        }

        /// <summary>Timble用の内部起動する接続復旧待ちスレッドを停止</summary>
        public void ResumeConnectThreadStop()
        {
            if (!IsDataRecorderMode)
            {
                SensorData.ResumeConnectThreadStop();
            }
        }

        /// <summary>Timble用の内部起動する接続復旧待ちスレッド終了まで待つ</summary>
        public void ResumeConnectThreadWait()
        {
            if (!IsDataRecorderMode)
            {
                SensorData.ResumeConnectThreadWait();
            }
        }
        #endregion ConnectionTS
    }
}
