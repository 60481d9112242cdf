/*
 * Holds one row's values for the cross-section road display: the offsets from the section and from
 * the centre line, the height difference from the plan, the planned height and the sub-texts
 * derived from them. Every property has a private setter, so Calc is the only way to fill them,
 * and it sets all of them in one pass from a FromXSectionResult. That result is either supplied by
 * the caller or computed from the section and the coordinate. ToString formats the absolute value
 * of a distance followed by a suffix.
 */
using System;
using ObveDex.Mobile.Common;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 画面用X断面道路データ
    /// </summary>
    class XSecRoadViewData
    {
        #region プロパティ
        /// <summary>
        /// 中心距離
        /// </summary>
        public Distance FromXSection { get; private set; }
        /// <summary>
        /// X断面からの距離
        /// </summary>
        public Distance FromCenterLine { get; private set; }
        /// <summary>
        /// 高さ差
        /// </summary>
        public Distance HeightDiff { get; private set; }
        /// <summary>
        /// 中心距離サブ文字列（始終点超えた場合の文字列）
        /// </summary>
        public string FromXSectionSubStr { get; private set; }
        /// <summary>
        /// 高さ差サブ文字列（法面角度が0以外の場合の文字列）
        /// </summary>
        public string HeightDiffSubStr { get; private set; }
        /// <summary>
        /// 計画設計の道路高
        /// </summary>
        public Distance HeightPlan { get; private set; }
        /// <summary>
        /// X断面計算結果
        /// </summary>
        public FromXSectionResult CalcResult { get; private set; }
        #endregion プロパティ

        #region public
        /// <summary>
        /// 計算する
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">X断面</param>
        /// <param name="coordinate">座標</param>
        /// <param name="calcResult">X断面計算結果</param>
        /// <returns>計算できたか</returns>
        public bool Calc(DataCenter dataCenter, XSection xSection, Common.Coordinate coordinate, FromXSectionResult calcResult)
        {
            CalcResult = calcResult;
            Distance heightPlan = Distance.DataEmpty;
            // The height difference is the return value and the planned height comes back through
            // the out parameter. Both are derived from the centre-line offset.
            Distance heightDiff = FormCtrlView.CalcFormUserHeight(dataCenter, coordinate, calcResult.FromCenterLine, out heightPlan);
            HeightPlan = heightPlan;
            this.FromXSection = calcResult.FromXSection;
            FromCenterLine = calcResult.FromCenterLine;
            HeightDiff = heightDiff;
            FromXSectionSubStr = FormCtrlView.GetCumulativeDistDiffStr(calcResult.FromXSection);
            HeightDiffSubStr = FormCtrlView.GetHeightDiffStr(heightDiff);
            // The method returns true on every path.
            return true;
        }

        /// <summary>
        /// 計算する
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">X断面</param>
        /// <param name="coordinate">座標</param>
        /// <returns>計算できたか</returns>
        public bool Calc(DataCenter dataCenter, XSection xSection, Common.Coordinate coordinate)
        {
            // This overload projects first and then delegates, so both overloads fill the
            // properties the same way.
            FromXSectionResult calcResult = App.FromXSection.Calculate(xSection, coordinate);
            return Calc(dataCenter, xSection, coordinate, calcResult);
        }

        /// <summary>
        /// 指定した単位にするための文字列
        /// </summary>
        /// <param name="input">距離</param>
        /// <param name="subPrefix">追加する文字列</param>
        public static string ToString(Distance input, string subPrefix)
        {
            // The sign is dropped, so -2.5 and 2.5 produce the same text before subPrefix is
            // appended.
            double val = Math.Abs(input);
            return string.Format("{0} {1}", AppResources.ToString((Distance)val), subPrefix);
        }
        #endregion public
    }
}
