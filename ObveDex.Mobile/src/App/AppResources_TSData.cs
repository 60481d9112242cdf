using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース（TSデータ変換）。
    /// </summary>
    public partial class AppResources
    {
        #region メソッド
        #region 文字列変換
        /// <summary>
        /// Angle型を指定単位で丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="angleV0">変換する値で与えられた角度計測単位。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Angle input, AngleV0Direction angleV0)
        {
            // Converts by the vertical reference passed in, not the saved setting, before
            // formatting.
            input = AppResources.ConvertVA(input, angleV0);
            return RoundEx.ToString(input, ConstantData.AngleUnit, ConstantData.AngleRound, true);
        }

        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位有無</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Angle input, bool addUnit)
        {
            // Uses the configured angle unit and rounding; only whether the unit text is added can
            // vary.
            return RoundEx.ToString(input, ConstantData.AngleUnit, ConstantData.AngleRound, addUnit);
        }
        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="keta">キリ値</param>
        /// <param name="addUnit">単位有無</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Angle input,double keta, bool addUnit)
        {
            // The caller sets the rounding step; the unit still comes from the settings.
            return RoundEx.ToString(input, ConstantData.AngleUnit, keta, addUnit);
        }
        #endregion
        #endregion
    }
}
