/*
 * Builds the popup menu offered for a reference point input field. The base class picks the menu
 * items from the runtime type of the input view object, and it also sets a ref flag that tells the
 * caller whether the point carries 3D data. Any other input type falls back to the PopupMenu
 * property. Derived views supply OnGetViewData.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App.Properties;
using Resources = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点設置用ビュー基底
    /// </summary>
    public abstract class BaseReferencePositionView : BaseView
    {
        #region Enum
        /// <summary>
        /// ポップアップメニュー項目
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// The first five members get the values 0 to 4 in declaration order. The alias members
            /// below reuse those values, so a switch cannot have a case for both an alias and its
            /// target.
            /// </summary>
            Measure,                    //測定
            CoordNew,                   //新規入力
            CoordSelect,                //選択
            AlonePositioning,           //単独測位
            MeasureWidthStationSetup,    //M杭接続
            CoordInput = CoordNew,
            Select = CoordSelect,
            GNSSAlonePositioning = AlonePositioning,
            MeasurePPM = MeasureWidthStationSetup,
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// ポップアップメニューを取得する
        /// </summary>
        public virtual List<SelectItemData> GetPopupMenu(BaseViewObject input, ref bool is3DChecked)
        {
            // 3D対応チェック
            is3DChecked = false;
            // A new list is built on every call, so a caller may change the returned menu without
            // affecting later calls.
            List<SelectItemData> menu = new List<SelectItemData>();

            // The type tests run in order and the first match returns. A type that derives from
            // more than one of the tested classes gets the menu of the earliest test.
            if (input is ViewRawData)
            {   // 生データ
                SelectItemData.AddMenuItem(Resources.CommonTitle_Measure, PopupMenuItem.Measure, ref menu);
                return menu;
            }
            else if (input is ViewGNSSCoordinate)
            {   // GNSS受光点座標
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_CoordSelect, PopupMenuItem.CoordSelect, ref menu);
                // Only GNSS receiver coordinates report is3DChecked as true. Every other path
                // leaves it false.
                is3DChecked = true;
                return menu;
            }
            else if (input is ViewSurveyCoordinate)
            {   // 平面直角座標系
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_InputNew, PopupMenuItem.CoordNew, ref menu);
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_CoordSelect, PopupMenuItem.CoordSelect, ref menu);
                return menu;
            }
            // This is reached only when the input matches none of the three types, and that
            // includes a null input.
            return this.PopupMenu;
        }
        /// <summary>
        /// Viewのデータを取得する
        /// </summary>
        public abstract void OnGetViewData();
        #endregion
    }
}
