/*
 * Holds the default correction settings and persists them under the Settings\Correction registry
 * key. These cover curvature and refraction, projection, scale factor, tilt, meteorological and
 * axis corrections, temperature, pressure, ppm and whether to calculate the scale correction. The
 * constructor fills every property from the private DefaultValue table. Read replaces them from
 * stored values, using RegistryMgr for flags, the enum, temperature and pressure, and
 * RegistryDistance for the numeric Distance and double values; Write stores them back the same
 * way. CorrectionScale has no stored value of its own: Read derives it from ScaleFactor after
 * range-checking the factor, so ScaleFactor has to be read first.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 補正設定パラメータI/O
    /// </summary>
    public class CorrectionPrmIO
    {
        #region ----- コンストラクタ -----

        #region --- CorrectionPrmIO
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CorrectionPrmIO()
        {
            CorrectionCurvatureRefraction = DefaultValue.CorrectionCurvatureRefraction;
            CurvatureRefractionParameter = DefaultValue.CurvatureRefractionParameter;
            CorrectionProjection = DefaultValue.CorrectionProjection;
            // CorrectionScale starts true from DefaultValue, but after Read it only reflects
            // whether the stored ScaleFactor differs from 1.
            CorrectionScale = DefaultValue.CorrectionScale;
            // DefaultValue.ScaleFactor is a Distance while this property is a double, so this
            // assignment goes through Distance's conversion to double.
            ScaleFactor = DefaultValue.ScaleFactor;
            CorrectionTilt = DefaultValue.CorrectionTilt;
            CorrectionMeteorological = DefaultValue.CorrectionMeteorological;
            CorrectionAxis = DefaultValue.CorrectionAxis;

            Temperature = DefaultValue.Temperature;
            Pressure = DefaultValue.Pressure;

            PPM = DefaultValue.PPM;
            IsCalcCorrectionScale = DefaultValue.IsCalcCorrectionScale;
        }
        #endregion

        #endregion

        #region ----- プロパティ -----

        #region --- CorrectionCurvatureRefraction
        /// <summary>
        /// 球差屈折補正の標準補正値
        /// </summary>
        public bool CorrectionCurvatureRefraction
        {
            get;
            set;
        }
        #endregion

        #region --- CurvatureRefractionParameter
        /// <summary>
        /// 球差屈折の標準補正パラメータ
        /// </summary>
        public Distance CurvatureRefractionParameter
        {
            get;
            set;
        }
        #endregion

        #region --- CorrectionProjection
        /// <summary>
        /// 距離の投影標準補正設定値
        /// </summary>
        public bool CorrectionProjection
        {
            get;
            set;
        }
        #endregion

        #region --- CorrectionScale
        /// <summary>
        /// 縮尺補正の標準補正設定値
        /// </summary>
        public bool CorrectionScale
        {
            get;
            set;
        }
        #endregion

        #region --- ScaleFactor
        /// <summary>
        /// 縮尺補正の標準補正パラメータ
        /// </summary>
        public double ScaleFactor
        {
            // Read only keeps a stored factor between 0.99960 and 1.00040 inclusive; anything else
            // becomes exactly 1. A value set here directly is not checked until it has been
            // written and read again.
            get;
            set;
        }
        #endregion

        #region --- CorrectionTilt
        /// <summary>
        /// 平板補正の標準補正設定値
        /// </summary>
        public TypeTiltCorrection CorrectionTilt
        {
            get;
            set;
        }

        /// <summary>
        /// 傾斜補正型式
        /// </summary>
        public enum TypeTiltCorrection
        {
            /// <summary>
            /// 没
            /// </summary>
            None,
            /// <summary>
            /// 1軸
            /// </summary>
            One,
            /// <summary>
            /// 2軸
            /// </summary>
            Two,
            /// <summary>
            /// Auto shares the underlying value 2 with Two, so Auto and Two compare equal, and a
            /// stored Auto reads back indistinguishable from Two.
            /// </summary>
            Auto = Two,
        }
        #endregion

        #region --- CorrectionMeteorological
        /// <summary>
        /// 気（象庫）補正の標準補正値
        /// </summary>
        public bool CorrectionMeteorological
        {
            get;
            set;
        }
        #endregion

        #region --- CorrectionAxis
        /// <summary>
        /// 気軸補正の標準補正値
        /// </summary>
        public bool CorrectionAxis
        {
            get;
            set;
        }

        #endregion

        #region --- Temperature
        /// <summary>
        /// 温度
        /// </summary>
        public Temperature Temperature
        {
            get;
            set;
        }
        #endregion

        #region --- Pressure
        /// <summary>
        /// 気圧
        /// </summary>
        public Pressure Pressure
        {
            get;
            set;
        }
        #endregion

        #region --- PartsPerMillion
        /// <summary>
        ///大気補正/ppm
        /// </summary>
        public double PPM
        {
            get;
            set;
        }
        #endregion
        
        #region --- IsCalcCorrectionScale
        /// <summary>
        /// 縮尺補正量の算出するか
        /// </summary>
        public bool IsCalcCorrectionScale
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region ----- メソッド -----

        #region --- Read
        /// <summary>
        /// 読み込み
        /// </summary>
        public void Read()
        {
            // Each value falls back to its DefaultValue entry, except ScaleFactor and PPM, whose
            // fallbacks are the literals 1 and 0 passed directly.
            CorrectionCurvatureRefraction = RegistryMgr.GetValue<bool>(keyName, CorrectionCurvatureRefractionSec, DefaultValue.CorrectionCurvatureRefraction);
            // RegistryDistance reads this Distance value with DistanceUnit.Meter, the same unit
            // Write passes, and falls back to 0.133 from DefaultValue.
            CurvatureRefractionParameter = RegistryDistance.GetValue(keyName, CurvatureRefractionParameterSec, DefaultValue.CurvatureRefractionParameter, Mobile.Common.DistanceUnit.Meter);
            CorrectionProjection = RegistryMgr.GetValue<bool>(keyName, CorrectionProjectionSec, DefaultValue.CorrectionProjection);
            CorrectionMeteorological = RegistryMgr.GetValue<bool>(keyName, CorrectionMeteorologicalSec, DefaultValue.CorrectionMeteorological);
            CorrectionTilt = RegistryMgr.GetValue<TypeTiltCorrection>(keyName, CorrectionTiltSec, DefaultValue.CorrectionTilt);
            CorrectionAxis = RegistryMgr.GetValue<bool>(keyName, CorrectionAxisSec, DefaultValue.CorrectionAxis);

            // The 0.000001 argument is also passed to RegistryDistance.SetValue in Write, so both
            // sides need the same value for this name. The result is cast to double for the
            // property.
            ScaleFactor = (double)RegistryDistance.GetValue(keyName, ScaleFactorSec, 1, 0.000001, Mobile.Common.DistanceUnit.Meter);
            // 0.99960～1.00040のみ有効
            if (0.99960 <= ScaleFactor && ScaleFactor <= 1.00040)
            {
                // ok
            }
            else
            {
                // Out-of-range factors reset to exactly 1, which the following line treats as no
                // scale correction. A stored 1.0005 becomes 1 and CorrectionScale becomes false,
                // while 0.9998 is kept and CorrectionScale becomes true. The comparison with 1 is
                // exact, so an in-range factor of 1.000001 also turns CorrectionScale on.
                ScaleFactor = 1;
            }
            // 縮尺結果から画面表示の値を(on/off)を判断する
            CorrectionScale = (ScaleFactor != 1) ? true : false;

            // Temperature and Pressure are read through RegistryMgr's generic GetValue with their
            // own types, not through RegistryDistance.
            Temperature = RegistryMgr.GetValue<Temperature>(keyName, TemperatureSec, DefaultValue.Temperature);
            Pressure = RegistryMgr.GetValue<Pressure>(keyName, PressureSec, DefaultValue.Pressure);

            // PPM is read through RegistryDistance with DistanceUnit.Meter like the distance
            // values, and its literal fallback 0 equals DefaultValue.PPM.
            PPM = RegistryDistance.GetValue(keyName, PPMSec, 0, Mobile.Common.DistanceUnit.Meter);

            // IsCalcCorrectionScale is not tied to ScaleFactor here; it is read on its own with a
            // fallback of false.
            IsCalcCorrectionScale = RegistryMgr.GetValue<bool>(keyName, IsCalcCorrectionScaleReg, DefaultValue.IsCalcCorrectionScale);
        }
        #endregion

        #region --- Write
        /// <summary>
        /// 書き込み
        /// </summary>
        public void Write()
        {
            // Write has no entry for CorrectionScale, so toggling that property alone does not
            // survive a Write and Read; only ScaleFactor does. Distance-like values go through
            // RegistryDistance without a default argument, and the rest go through RegistryMgr
            // with one.
            RegistryMgr.SetValue<bool>(keyName, CorrectionCurvatureRefractionSec, CorrectionCurvatureRefraction, DefaultValue.CorrectionCurvatureRefraction);
            RegistryDistance.SetValue(keyName, CurvatureRefractionParameterSec, CurvatureRefractionParameter, Mobile.Common.DistanceUnit.Meter);
            RegistryMgr.SetValue<bool>(keyName, CorrectionProjectionSec, CorrectionProjection, DefaultValue.CorrectionProjection);
            RegistryMgr.SetValue<bool>(keyName, CorrectionMeteorologicalSec, CorrectionMeteorological, DefaultValue.CorrectionMeteorological);
            RegistryMgr.SetValue<TypeTiltCorrection>(keyName, CorrectionTiltSec, CorrectionTilt, DefaultValue.CorrectionTilt);
            // Written with the same 0.000001 argument and unit that Read uses for this value name.
            RegistryDistance.SetValue(keyName, ScaleFactorSec, ScaleFactor, 0.000001, Mobile.Common.DistanceUnit.Meter);
            RegistryMgr.SetValue<bool>(keyName, CorrectionAxisSec, CorrectionAxis, DefaultValue.CorrectionAxis);

            RegistryMgr.SetValue<Temperature>(keyName, TemperatureSec, Temperature, DefaultValue.Temperature);
            RegistryMgr.SetValue<Pressure>(keyName, PressureSec, Pressure, DefaultValue.Pressure);

            RegistryDistance.SetValue(keyName, PPMSec, PPM, Mobile.Common.DistanceUnit.Meter);

            RegistryMgr.SetValue<bool>(keyName, IsCalcCorrectionScaleReg, IsCalcCorrectionScale, DefaultValue.IsCalcCorrectionScale);
        }
        #endregion

        #endregion

        #region ----- 内部クラス -----

        #region --- DefaultValue
        /// <summary>
        /// パラメーター初期値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Used by the constructor, Read and Write. The CorrectionScale, ScaleFactor and PPM
            /// entries are used only by the constructor.
            /// </summary>
            public static readonly bool CorrectionCurvatureRefraction = true;
            /// <summary>
            /// The literal 0.133 becomes a Distance through Distance's conversion from double, as
            /// do the Temperature and Pressure literals below with their own types.
            /// </summary>
            public static readonly Distance CurvatureRefractionParameter = 0.133;
            public static readonly bool CorrectionProjection = false;
            public static readonly bool CorrectionScale = true;
            public static readonly Distance ScaleFactor = 1.0;

            public static readonly bool CorrectionMeteorological = true;

            public static readonly bool CorrectionAxis = true;

            public static readonly Temperature Temperature = 20.0;
            public static readonly Pressure Pressure = 1013.0;

            /// <summary>
            /// Two is also the value of TypeTiltCorrection.Auto.
            /// </summary>
            public static readonly TypeTiltCorrection CorrectionTilt = TypeTiltCorrection.Two;
            public static readonly double PPM = 0d;
            public static readonly bool IsCalcCorrectionScale = false;
        }
        #endregion

        #endregion

        #region ----- メンバ変数 -----

        /// <summary>
        /// 補正レジストリ キー名
        /// </summary>
        private const string keyName = "Settings\\Correction";
        /// <summary>
        /// レジストリ 球差屈折補正の標準補正値
        /// </summary>
        private const string CorrectionCurvatureRefractionSec = "CorrectionCurvatureRefraction";
        /// <summary>
        /// レジストリ 距離の投影標準補正設定値
        /// </summary>
        private const string CorrectionProjectionSec = "CorrectionProjection";
        /// <summary>
        /// レジストリ 球差屈折の標準補正パラメータ
        /// </summary>
        private const string CurvatureRefractionParameterSec = "CurvatureRefractionParameter";
        /// <summary>
        /// レジストリ 気（象庫）補正の標準補正値
        /// </summary>
        private const string CorrectionMeteorologicalSec = "CorrectionMeteorological";
        /// <summary>
        /// レジストリ 気軸補正の標準補正値
        /// </summary>
        private const string CorrectionAxisSec = "CorrectionAxis";
        /// <summary>
        /// レジストリ 平板補正の標準補正値
        /// </summary>
        private const string CorrectionTiltSec = "CorrectionTilt";
        /// <summary>
        /// レジストリ 縮尺補正の標準補正パラメータ
        /// </summary>
        private const string ScaleFactorSec = "ScaleFactor";
        /// <summary>
        /// レジストリ 温度
        /// </summary>
        private const string TemperatureSec = "Temperature";
        /// <summary>
        /// レジストリ 気圧
        /// </summary>
        private const string PressureSec = "Pressure";
        /// <summary>
        /// レジストリ 縮尺補正量の算出するか
        /// </summary>
        private const string IsCalcCorrectionScaleReg = "IsCalcCorrectionScale";

        /// <summary>
        /// PPMSec is the value name that both Read and Write use for PPM.
        /// </summary>
        private const string PPMSec = "PPM";

        #endregion
    }
}
