/*
 * Supplies TSControl's back-end selection properties. SensorData exposes the inherited base sensor
 * object as a SensorDataTS, and Activity, InstInformation, the connection state and type, Station
 * and the battery thresholds read either the shared data-recorder object or SensorData according
 * to IsDataRecorderMode. Station is static: in data-recorder mode it lives on the shared object,
 * otherwise in a shared field, where assigning null stores a new default Station.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// TSControlクラス
    /// </summary>
    /// <remarks>※モータードライブ(MotorDrive)に関する設定(各メソッド、各プロパティ)は取扱説明書を参照してください</remarks>
    public partial class TSControl : BaseControl, ITSControl
    {
        //===============================================================
        // プロパティ
        //===============================================================
        /// <summary>SensorDataTSを取得します</summary>
        public SensorDataTS SensorData
        {
            get
            {
                // Returns null if BaseSensorData is not a SensorDataTS, e.g. when the constructor
                // did not take the Brimeto branch. Non-data-recorder members then fail when they
                // dereference it.
                return this.BaseSensorData as SensorDataTS;
            }
            private set
            {
                // The setter is private, and in the code here only the constructor assigns it.
                this.BaseSensorData = value;
            }
        }

        /// <summary>Activityを取得/設定します</summary>
        public override Android.App.Activity Activity
        {
            get
            {
                // Activity is read from and written to whichever back end the current mode
                // selects, with no local copy.
                return IsDataRecorderMode ? tsObjectField.Activity : SensorData.Activity;
            }
            set
            {
                if (IsDataRecorderMode)
                {
                    tsObjectField.Activity = value;
                    return;
                }
                SensorData.Activity = value;
            }
        }

        /// <summary>監視器機種別補正仕様情報を取得する</summary>
        [System.ComponentModel.Browsable(false),
        System.ComponentModel.DesignerSerializationVisibilityAttribute(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ObveDex.Mobile.Communications.TSControl.TInstInformation InstInformation
        {
            get
            {
                // InstInformation comes from the data-recorder object in that mode, otherwise from
                // SensorData.
                return IsDataRecorderMode ? tsObjectField.InstInformation : SensorData.InstInformation;
            }
        }

        /// <summary>接続状態を返す</summary>
        public ObveDex.Mobile.Communications.TSControl.TConnectionState ConnectionState
        {
            get
            {
                if (IsDataRecorderMode)
                {
                    // IsConnect maps only to Connected or Disconnected, so Lost and Connecting can
                    // come only from SensorData.
                    return tsObjectField.IsConnect ? TConnectionState.Connected : TConnectionState.Disconnected;
                }
                else
                {
                    return this.SensorData.ConnectionState;
                }
            }
        }

        /// <summary>接続種別を返す</summary>
        public ObveDex.Mobile.Communications.TSControl.TConnectionType ConnectionType
        {
            get
            {
                return IsDataRecorderMode ? TConnectionType.UNCONNECTED : SensorData.ConnectionType;
            }
        }

        private static ObveDex.Mobile.App.Station stationField;

        /// <summary>局情報を設定/取得する</summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public static ObveDex.Mobile.App.Station Station
        {
            get
            {
                if (IsDataRecorderMode)
                {
                    return tsObjectField.Station;
                }
                // stationField starts null and stays null until the Station setter runs outside
                // data-recorder mode.
                return TSControl.stationField;
            }
            set
            {
                if (IsDataRecorderMode)
                    tsObjectField.Station = value;
                else
                {
                    // A null assignment stores a new default Station, so after any set the field
                    // is not null.
                    if (value != null)
                    {
                        TSControl.stationField = value;
                    }
                    else
                    {
                        TSControl.stationField = new ObveDex.Mobile.App.Station();
                    }
                }

            }
        }

        /// <summary>通信インスタンスを取得/設定します</summary>
        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public static ObveDex.Mobile.Communications.BaseBluetooth CommObject
        {
            get
            {
                // The getter ignores the mode and always returns the data-recorder object's
                // CommObject.
                return tsObjectField.CommObject;
            }
            set
            {
                if (IsDataRecorderMode)
                    tsObjectField.CommObject = value;
                else
                    tsObjectField.CommObject = value;
            }
        }

        /// <summary>Timble用の接続エラーコード</summary>
        /// <remarks>Tittle:BrimetoAccess-ConnectionFailure-com.brimeto.ssitk.access.AccessConst.ConstAssessResultValue.ASSESS_RESULT_STATUSDESTROYEDBYOTHERMODE</remarks>
        public int ConnectError
        {
            get
            {
                // Returns 0 in data-recorder mode, because error codes exist only for the Brimeto
                // connection.
                return IsDataRecorderMode ? 0 : SensorData.ConnectError;
            }
        }

        /// <summary>Timble用の接続再試行Threadの稼働状態</summary>
        public ObveDex.Mobile.Communications.TSControl.TThreadState ResumeConnectThreadState
        {
            get
            {
                return IsDataRecorderMode ? TThreadState.Stopped : SensorData.ResumeConnectThreadState;
            }
        }

        /// <summary>Timble用のバッテリー閾値1を取得/設定します</summary>
        /// <remarks>Tittle:BrimetoAccess-ConnectionFailure-ThreshHold1-BatteryLevelThreshold</remarks> 
        public int BatteryLowThreshold
        {
            get
            {
                // -1 signals that no threshold exists in data-recorder mode, and sets made there
                // are dropped.
                return IsDataRecorderMode ? -1 : SensorData.BatteryLowThreshold;
            }
            set
            {
                if (!IsDataRecorderMode)
                    SensorData.BatteryLowThreshold = value;
            }
        }

        /// <summary>Timble用のバッテリー閾値2を取得/設定します</summary>
        /// <remarks>Tittle:BrimetoAccess-ConnectionFailure-ThreshHold2-BatteryEmptyThreshold</remarks> 
        public int BatteryEmptyThreshold
        {
            get
            {
                return IsDataRecorderMode ? -1 : SensorData.BatteryEmptyThreshold;
            }
            set
            {
                if (!IsDataRecorderMode)
                    SensorData.BatteryEmptyThreshold = value;
            }
        }
    }
}
