/*
 * Provides the GNSS measurement screen for a reference point. It sets the measure title and a
 * message built from the input name, and it starts with the OK button disabled.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点観測用ビュークラス
    /// </summary>
    public class ReferencePositionMeasureGNSSView : BaseMeasureGNSSView
    {
        #region コンストラクタ
        public ReferencePositionMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, string input)
            :base(dataCenter, gnssControl)
        {
            // The message shown above the measurement comes from BaseMeasure, built from the input
            // text.
            this.ViewTitle = Resources.CommonTitle_Measure;
            //観測対象表示
            this.TitleMessage.TextMain = BaseMeasure.MeasureMessage(input);
        }
        #endregion コンストラクタ
        #region プロパティ
        /// <summary>
        /// 初期化時の決定ボタン活性状態取得
        /// </summary>
        public override Boolean InitialButtonOKEnabled
        {
            // OK stays disabled at the start, so nothing can be confirmed before a measurement.
            get { return false; }
        }
        #endregion プロパティ
    }
}
