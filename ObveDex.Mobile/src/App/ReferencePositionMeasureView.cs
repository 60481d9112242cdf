/*
 * Provides the total-station measurement screen for a reference point. It sets the measure title
 * and a message built from the input name. It fixes the survey dimension at 3D and starts with the
 * OK button disabled.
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
    public class ReferencePositionMeasureView : BaseMeasureTSView
    {
        #region コンストラクタ
        public ReferencePositionMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, string input)
            : base(dataCenter, tsControl, targetSet)
        {
            //画面タイトル表示
            this.ViewTitle = Resources.CommonTitle_Measure;
            //観測対象表示
            this.TitleMessage.TextMain = BaseMeasure.MeasureMessage(input);
        }
        #endregion コンストラクタ
        #region プロパティ
        /// <summary>
        /// 測量次元を取得する
        /// </summary>
        public override Dimention Dimention
        {
            // The value is always 3D, whatever the base class would otherwise choose.
            get { return ObveDex.Mobile.App.Dimention.Dimention_3D; }
        }

        /// <summary>
        /// 初期化時の決定ボタン活性状態取得
        /// </summary>
        public override Boolean InitialButtonOKEnabled
        {
            // OK stays disabled until the base measurement logic enables it.
            get { return false; }
        }
        #endregion プロパティ
    }
}
