/*
 * Holds the three angle settings (horizontal and vertical reference direction and the elevation
 * angle display format) and persists them as registry values under Settings\Angle through
 * RegistryMgr. The constructor fills every property from the private DefaultValue table. Read
 * overwrites all three from stored values, passing the same defaults as fallback, and Write stores
 * the current values back. Callers change properties between Read and Write, and each Read
 * replaces all three values at once.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 角度設定パラメータI/O
    /// </summary>
    public class AnglePrmIO
    {
        #region ----- コンストラクタ -----

        #region --- AnglePrmIO
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AnglePrmIO()
        {
            // Starting from the DefaultValue entries means a new instance already holds the same
            // values that Read is given as fallbacks.
            H0Direction = DefaultValue.H0Direction;
            V0Direction = DefaultValue.V0Direction;
            DegFormat = DefaultValue.DegFormat;
        }
        #endregion

        #endregion

        #region ----- プロパティ -----

        #region --- H0Direction
        /// <summary>
        /// 水平基準方向の取得、設定
        /// </summary>
        public AngleH0Direction H0Direction
        {
            get;
            set;
        }
        #endregion

        #region --- V0Direction
        /// <summary>
        /// 鉛直基準方向の取得、設定
        /// </summary>
        public AngleV0Direction V0Direction
        {
            get;
            set;
        }
        #endregion

        #region --- DegFormat
        /// <summary>
        /// 高度角の表示形式を取得、設定
        /// </summary>
        public DegFormatType DegFormat
        {
            get;
            set;
        }
        #endregion

        #endregion
        #region ----- メソッド -----

        #region --- Read
        /// <summary>
        /// 保存した角度設定パラメータを読み込む
        /// </summary>
        public void Read()
        {
            // Each GetValue call takes the key, the value name from the matching Sec constant and
            // a fallback, and the fallback is the same DefaultValue entry the constructor uses.
            // The three reads are separate calls, so each property is set only from its own value
            // name.
            H0Direction = RegistryMgr.GetValue<AngleH0Direction>(keyName, H0DirectionSec, DefaultValue.H0Direction);
            V0Direction = RegistryMgr.GetValue<AngleV0Direction>(keyName, V0DirectionSec, DefaultValue.V0Direction);
            DegFormat = RegistryMgr.GetValue<DegFormatType>(keyName, DegFormatSec, DefaultValue.DegFormat);
        }
        #endregion

        #region --- Write
        /// <summary>
        /// 角度設定パラメータを保存する
        /// </summary>
        public void Write()
        {
            // Each SetValue also receives the DefaultValue counterpart of its value. It uses the
            // same key and value-name pairing as Read, so a name written here is the name read
            // back there.
            RegistryMgr.SetValue<AngleH0Direction>(keyName, H0DirectionSec, H0Direction, DefaultValue.H0Direction);
            RegistryMgr.SetValue<AngleV0Direction>(keyName, V0DirectionSec, V0Direction, DefaultValue.V0Direction);
            RegistryMgr.SetValue<DegFormatType>(keyName, DegFormatSec, DegFormat, DefaultValue.DegFormat);
        }
        #endregion

        #endregion

        #region ----- 内部クラス・列挙型 -----

        #region --- DegFormatType
        /// <summary>
        /// 高度角の表示形式
        /// </summary>
        public enum DegFormatType
        {
            /// <summary>
            /// DMS is the first member, so its underlying value is 0, and it is also
            /// DefaultValue.DegFormat.
            /// </summary>
            DMS,
            Hyphen,
        }
        #endregion

        #region --- DefaultValue
        /// <summary>
        /// パラメーター初期値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// These two fields have no initializer, so their defaults are the default value of the
            /// AngleH0Direction and AngleV0Direction types.
            /// </summary>
            public static readonly AngleH0Direction H0Direction;
            public static readonly AngleV0Direction V0Direction;
            public static readonly DegFormatType DegFormat = DegFormatType.DMS;
        }
	    #endregion

        #endregion

        #region ----- メンバ変数 -----

        /// <summary>
        /// 角度レジストリ キー名
        /// </summary>
        private const string keyName = "Settings\\Angle";
        /// <summary>
        /// レジストリ 水平基準方向
        /// </summary>
        private const string H0DirectionSec = "H0Direction";
        /// <summary>
        /// レジストリ 鉛直基準方向
        /// </summary>
        private const string V0DirectionSec = "V0Direction";

        /// <summary>
        /// レジストリ 縦角表示形式
        /// </summary>
        private const string AZ0DirectionSec = "AZ0Direction";

        /// <summary>
        /// レジストリ 高度角の表示形式
        /// </summary>
        private const string DegFormatSec = "DegFormat";

        #endregion
    }
}
