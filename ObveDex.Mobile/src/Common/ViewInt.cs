/*
 * An integer item edited in place. Item stores the int, with display text of the number plus
 * UnitString when one is set. Min and Max are boxed ints in the base object. WriteStack saves the
 * value as a decimal string. OnGetStackItem parses it back with int.Parse, and ReadStack drops
 * strings that fail to parse.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 表示オブジェクト
    /// </summary>
    public class ViewInt : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewInt() { this.Initalize(); }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="min">
        /// 最小値
        /// </param>
        /// <param name="max">
        /// 最大値
        /// </param>
        /// <param name="initValue">
        /// 初期値
        /// </param>
        public ViewInt(int min, int max, int initValue)
        {
            // The range is set before Item so the initial value can be checked against it.
            this.Min = min;
            this.Max = max;
            // An out-of-range initial value falls back to min. For example (0, 10, 15) starts at
            // 0. min greater than max is not checked.
            if (initValue >= min && initValue <= max)
            {
                this.Item = initValue;
            }
            else
            {
                this.Item = min;
            }
            this.ViewControlType = ViewControlType.Edit;
        }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initalize()
        {
            // Defaults to the full int range, so any value is inside Min and Max.
            this.Min = int.MinValue;
            this.Max = int.MaxValue;
            // UnitString is still empty during construction, so the text here is just "0".
            this.Item = 0;
            this.ViewControlType = ViewControlType.Edit;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list">
        /// リスト
        /// </param>
        public ViewInt(List<int> list)
        {
            // Initalize runs first, so Item is 0 and the range is full. AddRange then replaces
            // StackList with one entry per int, each with ToString() text and no unit.
            this.Initalize();
            this.AddRange(list);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public int Item
        {
            get { return (int)this.SelectItemData.Data; }
            set
            {
                // UnitString is read only at assignment. Changing it later leaves the old text
                // until Item is set again. For example 5 with "m" shows "5 m".
                if (false == string.IsNullOrEmpty(this.UnitString))
                {
                    string text
                        = string.Format("{0} {1}", value.ToString(), this.UnitString);
                    this.SetData(value, text);
                }
                else
                {
                    this.SetData(value, value.ToString());
                }
            }
        }
        /// <summary>
        /// 最小値
        /// </summary>
        public new int Min
        {
            get { return (int)base.Min; }
            set { base.Min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        public new int Max
        {
            get { return (int)base.Max; }
            set { base.Max = value; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 設定をスタックに書き込みます。
        /// </summary>
        public override void WriteStack()
        {
            // Only the bare number is saved, never the unit text.
            this.StackTool.AddStack(this.Item.ToString());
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
            try
            {
                // The stored string doubles as the entry text, so history entries show without a
                // unit.
                return new SelectItemData((object)int.Parse(item), item);
            }
            catch { }

            // int.Parse failures such as bad format or overflow land here, and ReadStack skips the
            // entry.
            return null;
        }

        #endregion
    }
}
