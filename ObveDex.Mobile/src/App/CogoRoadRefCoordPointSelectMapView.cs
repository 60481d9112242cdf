/*
 * A map view for reference-line point selection that adds a cross-section span setting entry to
 * the option menu inherited from CoordSelectMapView.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using ObveDex.Mobile.App.Properties;
    using ObveDex.Mobile.Common;

    /// <summary>計算断面 (三次元基準線入力方式)_基準線座標点入力画面MAPViewクラス</summary>
    public class CogoRoadRefCoordPointSelectMapView : CoordSelectMapView
    {
        /// <summary>Initializes a new instance of the <see cref="CogoRoadRefCoordPointSelectMapView"/> class.</summary>
        /// <param name="dataCenter">一貫測定クラス</param>
        public CogoRoadRefCoordPointSelectMapView(DataCenter dataCenter)
            : base(dataCenter)
        {
        }

        /// <summary>
        /// オプションメニューデータリストの取得
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            // The base menu items come first, and the span setting entry is appended at the end.
            get
            {
                // --- メニュー項目の生成
                var ret = base.OptionMenuDatas;

                // --- 追加（スパン設定）
                SelectItemData.AddMenuItem<OptionMenuItem>(Resources.CommonDetail_XSectionSpanSettings, OptionMenuItem.Span, ref ret);

                return ret;
            }
        }

        /// <summary>
        /// Span is 10 and NULL follows as 11. XSectionSpan is an alias with the same value as Span,
        /// so both names select the same item.
        /// </summary>
        public enum OptionMenuItem
        {
            Span = 10,
            NULL,
            XSectionSpan = Span,
        }
    }
}
