using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 合成点を表現するクラスです。
    /// </summary>
    public class ViewComposedPoint : ViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewComposedPoint() { this.ViewControlType = ViewControlType.Select; }

        /// <summary>
        /// データ
        /// </summary>
        public NMA.ComposedPoint Item
        {
            // Gives null when no point has been assigned, because the default Data is a plain
            // object.
            get { return this.SelectItemData.Data as NMA.ComposedPoint; }
            set { this.SetData(value, ToString(value)); }
        }

        /// <summary>
        /// <para>スタックリストに項目を追加時に発生します。</para>
        /// </summary>
        /// <typeparam name="T">
        /// <para>型</para>
        /// </typeparam>
        /// <param name="item">
        /// <para>項目</para>
        /// </param>
        protected override void OnStackListAdd<T>(T item)
        {
            // Items that are not a ComposedPoint are dropped silently instead of being listed with
            // their ToString text.
            NMA.ComposedPoint composedPoint = item as NMA.ComposedPoint;
            if (null != composedPoint)
            {
                SelectItemData selectItemData
                    = new SelectItemData((object)composedPoint, ToString(composedPoint));
                this.StackList.Add(selectItemData);
            }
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
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// オブジェクトを文字列に変換します。
        /// </summary>
        /// <param name="composedPoint">
        /// 合成点
        /// </param>
        /// <returns>
        /// 文字列
        /// </returns>
        private static string ToString(NMA.ComposedPoint composedPoint)
        {
            // A null point is shown as empty text.
            if (null != composedPoint) { return composedPoint.Code; }
            return string.Empty;
        }

        #endregion
    }
}
