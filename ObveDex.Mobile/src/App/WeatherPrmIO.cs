/*
 * Keeps a weather code and a wind scale, loading them from and saving them to Settings\Weather,
 * with the DefaultValue entries passed to each call.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 天気入出力
    /// </summary>
    public class WeatherPrmIO
    {
        /// <summary>
        /// 出力先レジストリキー生成
        /// </summary>
        private const string keyName = @"Settings\Weather";

        #region 変数
        /// <summary> 天気 </summary>
        private const string WeatherSec = "Weather";
        /// <summary> 風速 </summary>
        private const string WindSec = "Wind";

        #endregion

        #region プロパティ

        /// <summary> 天気 </summary>
        public WeatherCode Weather { get; set; }
        /// <summary> 風速 </summary>
        public WindScale Wind { get; set; }

        #endregion
        /// <summary>
        /// The constructor sets both properties to their defaults, so an instance carries the
        /// DefaultValue entries even before Read is called.
        /// </summary>
        public WeatherPrmIO()
        {
            Weather = DefaultValue.Weather;
            Wind = DefaultValue.Wind;
        }

        /// <summary>
        /// 取得
        /// </summary>
        public void Read()
        {
            this.Weather = RegistryMgr.GetValue<WeatherCode>( keyName, WeatherSec, DefaultValue.Weather );
            this.Wind = RegistryMgr.GetValue<WindScale>( keyName, WindSec, DefaultValue.Wind );
        }

        /// <summary>
        /// 値をレジストリに書き込みます。
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<WeatherCode>( keyName, WeatherSec, this.Weather, DefaultValue.Weather );
            RegistryMgr.SetValue<WindScale>( keyName, WindSec, this.Wind, DefaultValue.Wind );

        }

        #region デフォルト設定
        /// <summary>
        /// デフォルト設定
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Neither field has an initializer, so both hold the default value of their type.
            /// </summary>
            public static readonly WeatherCode Weather; // 天気 => 晴れ
            public static readonly WindScale Wind; // 風速 => 0:3m/s
        }
        #endregion
    }
}
