using System;
using System.Collections.Generic;

using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 温度表示
    /// </summary>
    public class ViewTemperature : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewTemperature()
        {
            // The empty temperature is set first; Initialize then applies the range and control
            // type.
            this.Item = Temperature.DataEmpty;

            this.Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">
        /// 温度
        /// </param>
        public ViewTemperature(Temperature item)
        {
            this.Item = item;

            this.Initialize();
        }

        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        /// <param name="item">
        /// <para>温度</para>
        /// </param>
        /// <param name="list">
        /// <para>温度リスト</para>
        /// </param>
        public ViewTemperature(Temperature item, List<Temperature> list)
        {
            this.Item = item;
            // AddRange changes only StackList, so the Item set just above stays selected.
            this.AddRange(list);

            this.Initialize();
        }

        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        /// <param name="list">
        /// <para>温度リスト</para>
        /// </param>
        public ViewTemperature(List<Temperature> list)
        {
            // Item is not assigned here, so Data is still the base constructor's plain object
            // until Item is set or an entry is selected.
            this.AddRange(list);

            this.Initialize();
        }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initialize()
        {
            // The range is -40 to 60, converted from double by Temperature's explicit cast.
            this.Min = (Temperature)(-40d);
            this.Max = (Temperature)60d;

            this.ViewControlType = ViewControlType.Edit;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 温度
        /// </summary>
        public Temperature Item
        {
            // Relies on the stored Temperature converting to double, then goes back through the
            // cast from double.
            get { return (Temperature)Convert.ToDouble(this.SelectItemData.Data); }
            set
            {
                // The display text is recomputed on every assignment.
                this.SetData(value, NMA.AppResources.ToString(value));
            }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public new Temperature Min
        {
            get { return (Temperature)base.Min; }
            set { base.Min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        public new Temperature Max
        {
            get { return (Temperature)base.Max; }
            set { base.Max = value; }
        }

        #endregion
    }
}
