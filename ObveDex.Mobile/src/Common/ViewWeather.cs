/*
 * A weather selection. StackList holds five fixed entries: Undefined, Fine, Cloudy, Rain and Snow,
 * each with resource text. Item stores a WeatherCode with matching text through SetData, and any
 * code not in the switch shows as Undefined.
 */
using NDB = ObveDex.Mobile.DBManager;
using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 項目：天気
    /// </summary>
    public class ViewWeather : ViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewWeather() { this.Initialize(); }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initialize()
        {
            // Select control, so the value is chosen from StackList rather than typed.
            this.ViewControlType = ViewControlType.Select;
            // Undefined is index 0, so SelectFirstStackList picks it and SelectLastStackList picks
            // Snow.
            this.StackList.Add(GetSelectItemData(NDB.WeatherCode.Undefined));
            this.StackList.Add(GetSelectItemData(NDB.WeatherCode.Fine));
            this.StackList.Add(GetSelectItemData(NDB.WeatherCode.Cloudy));
            this.StackList.Add(GetSelectItemData(NDB.WeatherCode.Rain));
            this.StackList.Add(GetSelectItemData(NDB.WeatherCode.Snow));
        }

        /// <summary>
        /// 設定データを取得します。
        /// </summary>
        /// <param name="type">
        /// 天気区分
        /// </param>
        /// <returns>
        /// 設定データ
        /// </returns>
        private static SelectItemData GetSelectItemData(NDB.WeatherCode type)
        {
            // The enum is boxed into the (object, string) constructor, so Data is the WeatherCode
            // itself.
            return new SelectItemData(type, ToString(type));
        }

        /// <summary>
        /// 天気区分
        /// </summary>
        public NDB.WeatherCode Item
        {
            // An unboxing cast. Item must be set or an entry selected first, because the
            // constructor leaves Data as the base placeholder object.
            get { return (NDB.WeatherCode)this.SelectItemData.Data; }
            set
            {
                this.SetData(value, ToString(value));
            }
        }

        /// <summary>
        /// 文字列に変換します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the text of the current selection.
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// 文字列に変換します。
        /// </summary>
        /// <returns></returns>
        private static string ToString(NDB.WeatherCode weatherCode)
        {
            // Each listed code maps to its own resource string.
            switch (weatherCode)
            {
                case NDB.WeatherCode.Undefined: return NMA.Properties.Resources.SettingsWeatherCode_Undefined;
                case NDB.WeatherCode.Fine: return NMA.Properties.Resources.SettingsWeatherCode_Fine;
                case NDB.WeatherCode.Cloudy: return NMA.Properties.Resources.SettingsWeatherCode_Cloudy;
                case NDB.WeatherCode.Rain: return NMA.Properties.Resources.SettingsWeatherCode_Rain;
                case NDB.WeatherCode.Snow: return NMA.Properties.Resources.SettingsWeatherCode_Snow;
            }

            // Any other WeatherCode value falls back to the Undefined text.
            return NMA.Properties.Resources.SettingsWeatherCode_Undefined;
        }

    }
}
