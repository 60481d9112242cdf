/*
 * A free-text item. Item stores the string as both Data and display text, with null stored as
 * empty. Min and Max are integer bounds kept in the base object. WriteStack saves the current
 * text, and OnGetStackItem turns every saved string back into an entry unchanged.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 表示オブジェクト
    /// </summary>
    public class ViewString : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewString() { this.Initalize(); }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initalize()
        {
            // Min and Max are boxed as int; the getters read them back with Convert.ToInt32.
            this.Min = 1;
            this.Max = 32;
            // Starts empty so Item never returns null after construction.
            this.Item = string.Empty;
            this.ViewControlType = ViewControlType.Edit;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list">
        /// 入力リスト
        /// </param>
        public ViewString(List<string> list)
        {
            this.Initalize();
            // AddRange runs after Initalize, so the entries come from the list while Item stays
            // empty.
            this.AddRange(list);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataType">
        /// データタイプ
        /// </param>
        public ViewString(StackDataType dataType)
            : base(dataType) { this.Initalize(); }

        #endregion

        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public string Item
        {
            get { return (string)this.SelectItemData.Data; }
            set
            {
                // Null becomes empty before SetData, so the getter returns "" rather than null.
                string text = (value != null) ? value : string.Empty;
                this.SetData(text, text);
            }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public new int Min
        {
            // Convert.ToInt32 accepts any convertible number stored in base Min, not only a boxed
            // int.
            get { return System.Convert.ToInt32(base.Min); }
            set { base.Min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        public new int Max
        {
            get { return System.Convert.ToInt32(base.Max); }
            set { base.Max = value; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 設定をスタックに書き込みます。
        /// </summary>
        public override void WriteStack()
        {
            // The "as" cast gives null when Data is not a string.
            string text = this.SelectItemData.Data as string;
            this.StackTool.AddStack(text);
            this.StackTool.WriteStack();
        }

        /// <summary>
        /// スタックに書き込まれた結果を取得します。
        /// </summary>
        /// <param name="item">
        /// 入力文字列
        /// </param>
        /// <returns>
        /// 情報
        /// </returns>
        public override SelectItemData OnGetStackItem(string item)
        {
            // No entry is rejected, so ReadStack keeps every saved string.
            return new SelectItemData((object)item, item);
        }

        #endregion
    }
}
