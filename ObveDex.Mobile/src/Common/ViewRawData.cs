/*
 * A measurement item that shows only whether raw data has been measured. Item holds a BaseRawData.
 * Its text is one of two resource strings, chosen by RawDataTool.IsEmpty, and null counts as
 * unmeasured. The item is not editable, uses the Measure control type and shows a menu icon.
 */
using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 測定情報の生データを表します。
    /// </summary>
    public class ViewRawData : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewRawData() { this.Initalize(); }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initalize()
        {
            // The right-side menu image for this row.
            this.ImageItemMenu = NMA.AppResources.GetImage(NMA.Resource.Drawable.Icon_More);
            // Editable is false, so the value is changed through the menu rather than by typing.
            this.Editable = false;
            this.ViewControlType = ViewControlType.Measure;

            // Starts with a new BaseRawData so Item is never null after construction. Its text
            // depends on what IsEmpty reports for that object.
            this.Item = new NMA.BaseRawData();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public NMA.BaseRawData Item
        {
            get
            {
                // SelectItemData has a public setter, so it can be null. The "as" cast also gives
                // null when Data holds another type.
                if (null == this.SelectItemData) { return null; }
                return this.SelectItemData.Data as NMA.BaseRawData;
            }
            // The text is recomputed on each assignment.
            set { this.SetData(value, ToString(value)); }
        }

        #endregion

        #region メソッド

        /// <summary>
        ///  オブジェクトを文字列に変換します。
        /// </summary>
        /// <param name="rawData">
        /// 測定情報の生データ
        /// </param>
        /// <returns>
        /// オブジェクトを表現した文字列
        /// </returns>
        private static string ToString(NMA.BaseRawData rawData)
        {
            if (false == IsMeasuredMain(rawData))
            {
                return NMA.Properties.Resources.CommonDetail_ByMeasureUnMsr;
            }
            else
            {
                return NMA.Properties.Resources.CommonDetail_ByMeasureMsred;
            }
        }

        /// <summary>
        /// 測定済みか否か
        /// </summary>
        /// <param name="value">
        /// 入力値
        /// </param>
        /// <returns>
        /// 測定済みの場合は true
        /// それ以外は false
        /// </returns>
        private static bool IsMeasuredMain(NMA.BaseRawData value)
        {
            // A null value is treated as unmeasured before RawDataTool is consulted.
            if (null == value) { return false; }
            return !RawDataTool.IsEmpty(value);
        }

        #endregion
    }
}
