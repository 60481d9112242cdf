/*
 * Holds a set of debug switches and two maximum-measuring-length overrides. Read loads them all
 * from the key Debug\DebugPrm and Write saves them, while ReadDebug and WriteDebug handle only the
 * UseDebugPrm master switch. UseDebugPrm is the shared state: IsDebug is true only when it equals
 * DebugWay.Debug, and six of the DebugWay getters report DebugWay.Release whenever IsDebug is
 * false, whatever their field holds. GetMaxMeasureLength and GetThicknessMaxMeasureLength pick a
 * length from the JPGradeType. They replace it with the stored length only when IsDebug holds and
 * the matching override switch is Debug. Because Write reads through the masking getters, what it
 * stores depends on UseDebugPrm at the time of the call.
 */
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Communications.TSControl;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// デバッグパラメータインポート・エクスポートクラス
    /// </summary>
    public class DebugPrmIO
    {
        /// <summary>
        /// デフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// 通信方式
            /// </summary>
            public static readonly DebugWay CommWay = DebugWay.Release;

            /// <summary>
            /// 器械点セットアップ方式
            /// </summary>
            public static readonly DebugWay StationSetupWay = DebugWay.Release;

            /// <summary>
            /// 器械点座標蘭の取得値
            /// </summary>
            public static readonly DebugWay StationCoordType = DebugWay.Release;

            /// <summary>
            /// 器械点座標直接入力
            /// </summary>
            public static readonly DebugWay StationCoordManualInput = DebugWay.Release;
            /// <summary>
            /// 器械点標高計算時最大測定長
            /// </summary>
            public static readonly Distance StationMsrMaxLength = (Distance)150d; //[m]
            /// <summary>
            /// 器械点計算対応種別デバック設定
            /// </summary>
            public static readonly DebugWay OverRangeStationMsrMaxLength = DebugWay.Release;

            /// <summary>
            /// 延長突合
            /// </summary>
            public static readonly DebugWay OverRangeXSection = DebugWay.Release;

            /// <summary>
            /// 切り土
            /// </summary>
            public static readonly DebugWay OverRangeThickness = DebugWay.Release;

            /// <summary>
            /// 地質境界点計測時最大測定長対応種別
            /// </summary>
            public static readonly DebugWay OverRangeThicknessMsrMaxLength = DebugWay.Release;

            /// <summary>
            /// 地質境界点計測時最大測定長
            /// </summary>
            public static readonly Distance ThicknessMsrMaxLength = (Distance)100d; //[m]
        }

        /// <summary>
        /// 通信方式
        /// </summary>
        private DebugWay m_CommWay;

        /// <summary>
        /// 器械点セットアップ方式
        /// </summary>
        private DebugWay m_StationSetupWay;

        /// <summary>
        /// 器械点座標蘭の取得値
        /// </summary>
        private DebugWay m_OverRangeStation;

        /// <summary>
        /// 器械点座標直接入力
        /// </summary>
        private DebugWay m_StationCoordManualInput;

        /// <summary>
        /// 器械点標高計算時最大測定長
        /// </summary>
        private Distance m_StationMsrMaxLength = (Distance)150d; //[m]

        /// <summary>
        /// 器械点最大測定計算対応
        /// </summary>
        private DebugWay m_OverRangeStationMsrMaxLength;

        /// <summary>
        /// 延長突合
        /// </summary>
        private DebugWay m_OverRangeXSection;

        /// <summary>
        /// 切り土
        /// </summary>
        private DebugWay m_OverRangeThickness;

        /// <summary>
        /// 最大測定長延長
        /// </summary>
        private DebugWay m_OverRangeThicknessMsrMaxLength;

        /// <summary>
        /// 地質境界点計測時最大測定長
        /// </summary>
        public Distance m_ThicknessMsrMaxLength = (Distance)100d; //[m]

        /// <summary>
        /// デバックパラメータ使用方式
        /// </summary>
        private DebugWay m_UseDebugPrm;

        #region 定数

        /// <summary>
        /// デバック値格納先
        /// </summary>
        private const string keyName = @"Debug\DebugPrm";

        /// <summary>
        /// 通信方式
        /// </summary>
        private const string CommWaySec = "CommWay";

        /// <summary>
        /// 最大測定距離
        /// </summary>
        private const string MaxMeasureLengtSec = "MaxMeasureLengt";

        /// <summary>
        /// 器械点セットアップ方式
        /// </summary>
        private const string StationSetupWaySec = "StationSetupWay";

        /// <summary>
        /// 器械点座標直接入力
        /// </summary>
        private const string StationCoordManualInputSec = "StationCoordManualInput";

        /// <summary>
        /// デバック値使用設定
        /// </summary>
        private const string UseDebugPrmSec = "UseDebugPrm";

        /// <summary>
        /// 対応種別デバック設定
        /// </summary>
        private const string OverRangeStationMsrLengthSec = "UseDebugMaxLength";

        /// <summary>
        /// 器械点座標取得値
        /// </summary>
        private const string StationCoordTypeSec = "OverRangeStation";

        /// <summary>
        /// 延長突合
        /// </summary>
        private const string OverRangeXSectionSec = "OverRangeXSection";

        /// <summary>
        /// 切り土
        /// </summary>
        private const string OverRangeThicknessSec = "OverRangeThickness";

        /// <summary>
        /// 地質境界点計測時最大測定長対応種別
        /// </summary>
        private const string OverRangeThicknessMsrMaxLengthSec = "OverRangeThicknessMsrMaxLength";

        /// <summary>
        /// 地質境界点計測時最大測定長
        /// </summary>
        private const string ThicknessMaxMeasureLengtSec = "ThicknessMaxMeasureLengt";

        #endregion

        /// <summary>
        /// 現在rem方式か判断
        /// </summary>
        public bool IsDebug
        {
            // True only for DebugWay.Debug; any other UseDebugPrm value, including the Release
            // default passed by Read and ReadDebug, gives false.
            get
            {
                if ( UseDebugPrm != DebugWay.Debug )
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 通信方式
        /// </summary>
        public DebugWay CommWay
        {
            // Unlike the masked switches, CommWay is returned as stored even when IsDebug is
            // false.
            get { return m_CommWay; }
            set { m_CommWay = value; }
        }

        /// <summary>
        /// 器械点セットアップ方式
        /// </summary>
        public DebugWay StationSetupWay
        {
            get
            {
                // While debug parameters are off, the stored choice is hidden and Release is
                // reported. The setter still stores new values, so the stored choice reappears as
                // soon as UseDebugPrm becomes Debug.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_StationSetupWay;
            }
            set { m_StationSetupWay = value; }
        }

        /// <summary>
        /// 器械点座標蘭の取得値
        /// </summary>
        public DebugWay StationCoordType
        {
            get
            {
                // Same masking as StationSetupWay; the backing field is m_OverRangeStation, stored
                // under the name in StationCoordTypeSec.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_OverRangeStation;
            }

            set { m_OverRangeStation = value; }
        }

        /// <summary>
        /// 器械点座標直接入力
        /// </summary>
        public DebugWay StationCoordManualInput
        {
            get
            {
                // Masked to Release while IsDebug is false.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_StationCoordManualInput;
            }
            set { m_StationCoordManualInput = value; }
        }

        /// <summary>
        /// 器械点標高計算時最大測定長
        /// </summary>
        public Distance StationMsrMaxLength
        {
            get
            {
                // Returned without any IsDebug check; the debug gate for this length is applied in
                // GetMaxMeasureLength.
                return m_StationMsrMaxLength;
            }
            set
            {
                m_StationMsrMaxLength = value;
            }
        }

        /// <summary>
        /// 器械点最大測定計算対応
        /// </summary>
        public DebugWay OverRangeStationMsrMaxLength
        {
            get
            {
                // Not masked, so this can read Debug while IsDebug is false; GetMaxMeasureLength
                // tests IsDebug itself before honouring it.
                return m_OverRangeStationMsrMaxLength;
            }

            set
            {
                m_OverRangeStationMsrMaxLength = value;
            }
        }

        /// <summary>
        /// 延長突合
        /// </summary>
        public DebugWay OverRangeXSection
        {
            get
            {
                // Masked to Release while IsDebug is false.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_OverRangeXSection;
            }

            set
            {
                m_OverRangeXSection = value;
            }

        }

        /// <summary>
        /// 切り土
        /// </summary>
        public DebugWay OverRangeThickness
        {
            get
            {
                // Masked to Release while IsDebug is false.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_OverRangeThickness;
            }

            set
            {
                m_OverRangeThickness = value;
            }
        }

        /// <summary>
        /// 地質境界点計測時最大測定長対応種別
        /// </summary>
        public DebugWay OverRangeThicknessMsrMaxLength
        {
            get
            {
                // Masked to Release while IsDebug is false; GetThicknessMaxMeasureLength reads it
                // to decide whether ThicknessMsrMaxLength overrides the grade length.
                if ( IsDebug == false )
                {
                    return DebugWay.Release;
                }

                return m_OverRangeThicknessMsrMaxLength;
            }

            set
            {
                m_OverRangeThicknessMsrMaxLength = value;
            }
        }

        /// <summary>
        /// 地質境界点計測時最大測定長
        /// </summary>
        public Distance ThicknessMsrMaxLength
        {
            get
            {
                // Returned as stored; the debug gate is applied in GetThicknessMaxMeasureLength.
                return m_ThicknessMsrMaxLength;
            }

            set
            {
                m_ThicknessMsrMaxLength = value;
            }
        }

        /// <summary>
        /// デバックパラメータ使用方式
        /// </summary>
        public DebugWay UseDebugPrm
        {
            // Master switch read by IsDebug; it is written only by WriteDebug, not by Write.
            get { return m_UseDebugPrm; }
            set { m_UseDebugPrm = value; }
        }

        /// <summary>
        /// 現在rem方式か判断
        /// </summary>
        private bool IsDebugEx
        {
            get
            {
                if ( UseDebugPrm != DebugWay.Debug )
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// デバッグパラメータ読込み
        /// </summary>
        public void Read()
        {
            // Every setter stores its field directly without checking IsDebug, so the order of
            // these reads does not change the loaded fields. The default passed for UseDebugPrm is
            // CommWay's, which is Release like every DebugWay default in DefaultValue.
            UseDebugPrm = RegistryMgr.GetValue<DebugWay>( keyName, UseDebugPrmSec, DefaultValue.CommWay );
            CommWay = RegistryMgr.GetValue<DebugWay>( keyName, CommWaySec, DefaultValue.CommWay );
            StationSetupWay = RegistryMgr.GetValue<DebugWay>( keyName, StationSetupWaySec, DefaultValue.StationSetupWay );
            StationCoordManualInput = RegistryMgr.GetValue<DebugWay>( keyName, StationCoordManualInputSec, DefaultValue.StationCoordManualInput );
            StationCoordType = RegistryMgr.GetValue<DebugWay>( keyName, StationCoordTypeSec, DefaultValue.StationCoordType );
            OverRangeStationMsrMaxLength = RegistryMgr.GetValue<DebugWay>( keyName, OverRangeStationMsrLengthSec, DefaultValue.OverRangeStationMsrMaxLength );
            // Both lengths are read through RegistryDistance.GetValue rather than
            // RegistryMgr.GetValue, with defaults of 150 m here and 100 m for
            // ThicknessMsrMaxLength below.
            StationMsrMaxLength = RegistryDistance.GetValue( keyName, MaxMeasureLengtSec, DefaultValue.StationMsrMaxLength );
            OverRangeXSection = RegistryMgr.GetValue<DebugWay>( keyName, OverRangeXSectionSec, DefaultValue.OverRangeXSection );
            OverRangeThickness = RegistryMgr.GetValue<DebugWay>( keyName, OverRangeThicknessSec, DefaultValue.OverRangeThickness );
            OverRangeThicknessMsrMaxLength = RegistryMgr.GetValue<DebugWay>( keyName, OverRangeThicknessMsrMaxLengthSec, DefaultValue.OverRangeThicknessMsrMaxLength );
            ThicknessMsrMaxLength = RegistryDistance.GetValue( keyName, ThicknessMaxMeasureLengtSec, DefaultValue.ThicknessMsrMaxLength );
        }

        /// <summary>
        /// デバッグパラメータ読込み
        /// </summary>
        public void ReadDebug()
        {
            // デバックモード判断だけ読込みを行う
            UseDebugPrm = RegistryMgr.GetValue<DebugWay>( keyName, UseDebugPrmSec, DefaultValue.CommWay );
        }

        /// <summary>
        /// デバッグパラメータ出力
        /// </summary>
        public void Write()
        {
            // Values are taken through the public getters. While UseDebugPrm is not Debug, the six
            // masked switches are stored as Release, replacing any Debug choices held in their
            // fields. CommWay, OverRangeStationMsrMaxLength and both lengths are stored as held,
            // and UseDebugPrm itself is not written here.
            RegistryMgr.SetValue<DebugWay>( keyName, CommWaySec, CommWay, DefaultValue.CommWay );
            RegistryMgr.SetValue<DebugWay>( keyName, StationSetupWaySec, StationSetupWay, DefaultValue.StationSetupWay );
            RegistryMgr.SetValue<DebugWay>( keyName, StationCoordManualInputSec, StationCoordManualInput, DefaultValue.StationCoordManualInput );
            RegistryMgr.SetValue<DebugWay>( keyName, StationCoordTypeSec, StationCoordType, DefaultValue.StationCoordType );
            RegistryMgr.SetValue<DebugWay>( keyName, OverRangeStationMsrLengthSec, OverRangeStationMsrMaxLength, DefaultValue.OverRangeStationMsrMaxLength );
            RegistryMgr.SetValue<Distance>( keyName, MaxMeasureLengtSec, StationMsrMaxLength, DefaultValue.StationMsrMaxLength );
            RegistryMgr.SetValue<DebugWay>( keyName, OverRangeXSectionSec, OverRangeXSection, DefaultValue.OverRangeXSection );
            RegistryMgr.SetValue<DebugWay>( keyName, OverRangeThicknessSec, OverRangeThickness, DefaultValue.OverRangeThickness );
            RegistryMgr.SetValue<DebugWay>( keyName, OverRangeThicknessMsrMaxLengthSec, OverRangeThicknessMsrMaxLength, DefaultValue.OverRangeThicknessMsrMaxLength );
            RegistryMgr.SetValue<Distance>( keyName, ThicknessMaxMeasureLengtSec, ThicknessMsrMaxLength, DefaultValue.ThicknessMsrMaxLength );
        }

        /// <summary>
        /// デバッグパラメータ出力
        /// </summary>
        public void WriteDebug()
        {
            // Saves only the master switch, passing the same CommWay default that ReadDebug uses,
            // so neither call touches the other parameters.
            RegistryMgr.SetValue<DebugWay>( keyName, UseDebugPrmSec, UseDebugPrm, DefaultValue.CommWay );
        }

        /// <summary>
        /// 最大測定距離取得
        /// </summary>
        /// <returns></returns>
        public Distance GetMaxMeasureLength( JPGradeType jpGradeType )
        {
            // Every branch of the switch below assigns length, so this starting 150 m is never the
            // value returned.
            Distance length = (Distance)150d;

            switch ( jpGradeType )
            {
            case JPGradeType.Class1:
                length = (Distance)150d;
                break;

            case JPGradeType.Class2:
                length = (Distance)150d;
                break;

            // Class3 and None are limited to 100 m; Class1, Class2 and any other grade value get
            // 150 m.
            case JPGradeType.Class3:
                length = (Distance)100d;
                break;

            case JPGradeType.None:
                length = (Distance)100d;
                break;

            default:
                length = (Distance)150d;
                break;
            }

            // The stored StationMsrMaxLength replaces the grade length only when UseDebugPrm is
            // Debug and OverRangeStationMsrMaxLength is Debug. For example, with grade Class3,
            // both switches Debug and a stored 200 m, the result is 200 m. With UseDebugPrm
            // Release the result is 100 m, even if OverRangeStationMsrMaxLength is Debug.
            if ( IsDebug == true )
            {
                if ( OverRangeStationMsrMaxLength == DebugWay.Debug )
                {
                    return StationMsrMaxLength;
                }
                else
                {
                    return length;
                }
            }
            else
            {
                return length;
            }
        }

        /// <summary>
        /// 地質境界点計測時最大測定長取得
        /// </summary>
        /// <param name="jpGradeType"></param>
        /// <returns></returns>
        public Distance GetThicknessMaxMeasureLength( JPGradeType jpGradeType )
        {
            // Every grade, including None and values not listed, resolves to 100 m, so the switch
            // does not change the result; only the debug override below can.
            Distance length = (Distance)100d;

            switch ( jpGradeType )
            {
            case JPGradeType.Class1:
                length = (Distance)100d;
                break;

            case JPGradeType.Class2:
                length = (Distance)100d;
                break;

            case JPGradeType.Class3:
                length = (Distance)100d;
                break;

            case JPGradeType.None:
                length = (Distance)100d;
                break;

            default:
                length = (Distance)100d;
                break;
            }

            // ThicknessMsrMaxLength replaces the 100 m only when IsDebug holds and
            // OverRangeThicknessMsrMaxLength is Debug. For example, with both set and a stored 120
            // m the result is 120 m; otherwise it is 100 m.
            if ( IsDebug == true )
            {
                if ( OverRangeThicknessMsrMaxLength == DebugWay.Debug )
                {
                    return ThicknessMsrMaxLength;
                }
                else
                {
                    return length;
                }
            }
            else
            {
                return length;
            }
        }
    }
}
