/*
 * A right/left choice. StackList holds Right then Left with resource text, and Item stores a
 * RightLeft value with matching text through SetData.
 */
using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 右左を表現するクラスです。
    /// </summary>
    public class ViewRightLeft : ViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewRightLeft()
        {
            this.ViewControlType = ViewControlType.Select;

            // Right is index 0 and Left is index 1, which SelectFirstStackList and
            // SelectSecondStackList rely on.
            this.StackList.Add(new SelectItemData(RightLeft.Right, ToString(RightLeft.Right)));
            this.StackList.Add(new SelectItemData(RightLeft.Left, ToString(RightLeft.Left)));
        }

        /// <summary>
        /// データ
        /// </summary>
        public RightLeft Item
        {
            // An unboxing cast. Item must be set or an entry selected first, since Data starts as
            // the base constructor's plain object.
            get { return (RightLeft)this.SelectItemData.Data; }
            set { this.SetData(value, ToString(value)); }
        }

        #region メソッド

        /// <summary>
        /// オブジェクトを文字列に変換します。
        /// </summary>
        /// <returns>
        /// 文字列
        /// </returns>
        public override string ToString()
        {
            // Returns the text of the current selection.
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// オブジェクトを文字列に変換します。
        /// </summary>
        /// <param name="type">
        /// 右左
        /// </param>
        /// <returns>
        /// 文字列
        /// </returns>
        private static string ToString(RightLeft type)
        {
            switch (type)
            {
                case RightLeft.Right:
                    return NMA.Properties.Resources.ListView_Right;

                // The default branch covers Left and any other RightLeft value.
                default:
                    return NMA.Properties.Resources.ListView_Left;
            }
        }

        #endregion
    }
}
