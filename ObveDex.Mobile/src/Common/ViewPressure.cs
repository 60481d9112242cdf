using System;
using System.Collections.Generic;

using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 気圧表示
    /// </summary>
    public class ViewPressure : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewPressure()
        {
            // The empty marker goes through the Item setter, so the shown text and the change
            // event match a real value.
            this.Item = Pressure.DataEmpty;

            this.Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">
        /// 気圧
        /// </param>
        public ViewPressure(Pressure item)
        {
            this.Item = item;

            this.Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">
        /// 気圧
        /// </param>
        /// <param name="list">
        /// 気圧表示リスト
        /// </param>
        public ViewPressure(Pressure item, List<Pressure> list)
        {
            this.Item = item;
            // AddRange clears the pick list and fills it through OnStackListAdd, which uses each
            // value's ToString as the text.
            this.AddRange(list);

            this.Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list">
        /// 気圧表示リスト
        /// </param>
        public ViewPressure(List<Pressure> list)
        {
            this.AddRange(list);

            this.Initialize();
        }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initialize()
        {
            this.Min = (Pressure)533d;
            // The allowed range is 533 to 1332. Min and Max are only stored here; the Item setter
            // does not check them.
            this.Max = (Pressure)1332d;

            this.ViewControlType = ViewControlType.Edit;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 気圧
        /// </summary>
        public Pressure Item
        {
            get { return (Pressure)Convert.ToDouble(this.SelectItemData.Data); }
            set
            {
                this.SetData(value, NMA.AppResources.ToString(value));
            }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public new Pressure Min
        {
            get { return (Pressure)base.Min; }
            set { base.Min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        public new Pressure Max
        {
            get { return (Pressure)base.Max; }
            set { base.Max = value; }
        }

        #endregion
    }
}
