/*
 * Point-type view for the first cross-section width point. It uses the base view with the
 * measuring-method control hidden, and DoWork collects the on-screen values into XSecData.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断幅杭ポイント種別 概要説明
    /// </summary>
    public class SurveyXSectionWidthPointTypeFirstView : BaseSurveyXSectionWidthPointTypeView
    {
        #region プロパティ
        #endregion

        #region publicメソッド

        // コンストラクタ
        public SurveyXSectionWidthPointTypeFirstView(XSecWidthData xSecData) : base(xSecData)
        {
            ViewMeasureWay.Visible = false;
        }

        /// <summary>
        /// 処理
        /// </summary>
        public void DoWork()
        {
            // GetViewData takes a ref to a local copy, so if it replaces the reference, the
            // replacement is not stored back in XSecData.
            var xSecData = XSecData;
            GetViewData(ref xSecData);
        }

        /// <summary>
        /// ViewList作成  ViewListを作成すると自動で画面が作成される。
        /// </summary>
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();
        }


        #endregion
    }
}
