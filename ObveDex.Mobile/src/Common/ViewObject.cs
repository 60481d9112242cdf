/*
 * Base class for view items that offer a choice list (StackList) and a history kept by StackTool.
 * AddRange turns a typed list into SelectItemData entries through the overridable OnStackListAdd.
 * The Select...StackList methods copy one entry's Data and Text into the current selection through
 * SetData, which raises SelectedChanged. Setting StackPath reloads the history with ReadStack,
 * which clears StackList and rebuilds it from StackTool's strings through OnGetStackItem.
 * Subclasses override WriteStack to save their value. The base OnGetStackItem returns null, so a
 * subclass without an override ends up with an empty StackList after ReadStack.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    public class ViewObject : BaseViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewObject()
        {
            // The list is created before any subclass constructor body runs, so subclasses can add
            // fixed choices in their constructors.
            this.StackList = new List<SelectItemData>();
            this.AcceptEmpty = false;
            // The parameterless form uses StackDataType.Nomal; the other constructor takes the
            // type from the caller.
            this.StackTool = new StackTool(StackDataType.Nomal);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataType">
        /// データタイプ
        /// </param>
        public ViewObject(StackDataType dataType)
        {
            this.StackList = new List<SelectItemData>();
            this.AcceptEmpty = false;

            this.StackTool = new StackTool(dataType);
        }

        /// <summary>
        /// スタックリスト
        /// </summary>
        public List<SelectItemData> StackList { get; set; }

        /// <summary>
        /// <para>空を許容するか否か</para>
        /// </summary>
        public bool AcceptEmpty { get; set; }

        /// <summary>
        /// <para>スタックリストをクリアします。</para>
        /// </summary>
        public void Clear()
        {
            // StackList has a public setter, so it may be null here.
            if (null != this.StackList) { this.StackList.Clear(); }
        }

        /// <summary>
        /// リストを追加します。
        /// </summary>
        /// <typeparam name="T">
        /// 型
        /// </typeparam>
        /// <param name="list">
        /// リスト
        /// </param>
        /// <returns>
        /// 成功した場合は true。それ以外は false。
        /// </returns>
        public bool AddRange<T>(List<T> list)
        {
            // AddRange replaces the list rather than appending. It clears even when the argument
            // is null, so passing null empties StackList and returns false.
            if (null != this.StackList) { this.StackList.Clear(); }

            if (null != list)
            {
                foreach (T item in list)
                {
                    // Subclasses override this per-item hook to control how each element becomes
                    // an entry.
                    this.OnStackListAdd<T>(item);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// スタックリストに項目を追加時に発生します。
        /// </summary>
        /// <typeparam name="T">
        /// 型
        /// </typeparam>
        /// <param name="item">
        /// 項目
        /// </param>
        protected virtual void OnStackListAdd<T>(T item)
        {
            // The base version boxes the item and uses item.ToString() as text, so every element
            // must be non-null.
            SelectItemData selectItemData
                = new SelectItemData((object)item, item.ToString());
            this.StackList.Add(selectItemData);
        }

        /// <summary>
        /// スタックリストの一層目を選択状態にします。
        /// </summary>
        /// <returns>
        /// 成功した場合は true。それ以外は false。
        /// </returns>
        public bool SelectFirstStackList()
        {
            // When Find yields no entry, the current selection is left as it is and false is
            // returned.
            SelectItemData firstItem = Common.Util.Find(this.StackList, 0);
            if (null != firstItem)
            {
                // SetData builds a fresh SelectItemData, so later edits to the selection do not
                // change the list entry. The Data object itself is shared.
                this.SetData(firstItem.Data, firstItem.Text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// スタックリストの二層目を選択状態にします。
        /// </summary>
        /// <returns>
        /// 成功した場合は true。それ以外は false。
        /// </returns>
        public bool SelectSecondStackList()
        {
            // Index 1 is the second entry.
            SelectItemData firstItem = Common.Util.Find(this.StackList, 1);
            if (null != firstItem)
            {
                this.SetData(firstItem.Data, firstItem.Text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// スタックリストの最終層を選択状態にします。
        /// </summary>
        /// <returns>
        /// 成功した場合は true。それ以外は false。
        /// </returns>
        public bool SelectLastStackList()
        {
            // Index Count - 1 is the last entry; on an empty list this passes -1 to Find.
            SelectItemData firstItem = Common.Util.Find(this.StackList, this.StackList.Count - 1);
            if (null != firstItem)
            {
                this.SetData(firstItem.Data, firstItem.Text);
                return true;
            }
            return false;
        }

        /// <summary>
        /// スタックツール
        /// </summary>
        protected StackTool StackTool { get; set; }
        /// <summary>
        /// スタックを読み込むパス
        /// </summary>
        public virtual string StackPath { get { return this.StackTool.StackPath; }
            set
            {
                // The path must be stored before reading, so ReadStack loads from the new
                // location.
                this.StackTool.StackPath = value;
                // Reloading replaces every StackList entry, including any fixed choices a
                // constructor added.
                this.ReadStack();
            }
        }

        /// <summary>
        /// <para>データタイプ</para>
        /// </summary>
        public StackDataType DataType { get { return this.StackTool.DataType; } }

        /// <summary>
        /// <para>スタックリストを表示するか否か</para>
        /// </summary>
        public bool IsShowStackList { get; set; }

        /// <summary>
        /// スタックを再構築します。
        /// </summary>
        public void ReadStack()
        {
            // Cleared first, so StackList stays empty when StackTool has no list.
            this.StackList.Clear();

            this.StackTool.ReadStack();
            if (null != this.StackTool.StackList)
            {
                foreach (string item in this.StackTool.StackList)
                {
                    SelectItemData selectItemData
                        = OnGetStackItem(item);
                    if (null != selectItemData)
                    {
                        this.StackList.Add(selectItemData);
                    }
                }
            }
        }

        /// <summary>
        /// 設定をスタックに書き込みます。
        /// </summary>
        public virtual void WriteStack() { }

        /// <summary>
        /// スタックに書き込まれた結果を取得します。
        /// </summary>
        /// <param name="item">
        /// 入力文字列
        /// </param>
        /// <returns>
        /// 情報
        /// </returns>
        public virtual SelectItemData OnGetStackItem(string item) { return null; }
    }
}
