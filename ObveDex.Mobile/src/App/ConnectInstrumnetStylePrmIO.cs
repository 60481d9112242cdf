/*
 * Stores the instrument style in the registry value InstrumentType under Settings\Communication,
 * using RegistryMgr. An instance keeps the style in memory. Read replaces it with the stored value
 * and Write saves it. The constructors set it without touching the registry. IsGNSS builds a fresh
 * instance and reads the registry each time it is accessed.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 機器設定
    /// </summary>
    public class ConnectInstrumnetStylePrmIO
    {
        /// <summary>レジストリキー名</summary>
        private const string keyName = "Settings\\Communication";
        /// <summary>値名</summary>
        private const string InstrumentTypeReg = "InstrumentType";
        /// <summary>
        /// デフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Never assigned, so it holds the zero value of ConnectInstrumnetStyle. This value is
            /// the parameterless constructor's starting style and the fallback passed to
            /// RegistryMgr.GetValue.
            /// </summary>
            public static readonly ConnectInstrumnetStyle ConnectInstrumnetStyle;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConnectInstrumnetStylePrmIO()
        {
            ConnectInstrumnetStyle = DefaultValue.ConnectInstrumnetStyle;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="style">機器種類</param>
        public ConnectInstrumnetStylePrmIO( ConnectInstrumnetStyle style )
        {
            ConnectInstrumnetStyle = style;
        }
        /// <summary>
        /// 機器種類
        /// </summary>
        public ConnectInstrumnetStyle ConnectInstrumnetStyle { get; set; }
        /// <summary>
        /// GNSSモードチェック
        /// </summary>
        public static bool IsGNSS
        {
            get
            {
                // True only when the GNSSBasic package is present and the stored style is GNSS.
                // Without the package the registry is not read at all.
                if (AppPackageTool.CheckPackage(AppPackage.GNSSBasic) == true)
                {
                    // パラメータクラス
                    ConnectInstrumnetStylePrmIO PrmIO = new ConnectInstrumnetStylePrmIO();
                    PrmIO.Read();
                    if (PrmIO.ConnectInstrumnetStyle == ConnectInstrumnetStyle.GNSS)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 読込み
        /// </summary>
        public void Read()
        {
            ConnectInstrumnetStyle = RegistryMgr.GetValue( keyName, InstrumentTypeReg, DefaultValue.ConnectInstrumnetStyle );
        }
        /// <summary>
        /// 書込み
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue( keyName, InstrumentTypeReg, ConnectInstrumnetStyle );
        }
    }
}
