/*
 * Builds the division submenu with three entries for line, circle and curve. The constructor
 * creates an empty ViewList and OnInitialzeView fills it through AddMenuItem. Each entry pairs a
 * drawable, a resource string and a MenuItem value, handed to ListTool.AddMenuItem as the value of
 * that entry.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CogoDivisionSubMenuViewクラス
    /// </summary>
    public class CogoDivisionSubMenuView : BaseView
    {
        /// <summary>
        /// MenuItem列挙型
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 直線上
            /// </summary>
            Line,
            /// <summary>
            /// 円周上
            /// </summary>
            Circle,
            /// <summary>
            /// 曲線上
            /// </summary>
            Curve,
            /// <summary>
            /// The Division_ names are aliases with the same underlying values as Line, Circle and
            /// Curve (0, 1 and 2), so either name compares equal to the value added for that entry.
            /// </summary>
            Division_Line = Line,
            Division_Circle = Circle,
            Division_Curve = Curve,
        }

        #region public instance constructor

        /// <summary>
        /// CogoDivisionSubMenuViewのインスタンスを生成します
        /// </summary>
        public CogoDivisionSubMenuView()
        {
            // ViewList must exist before OnInitialzeView runs, because AddMenuItem does nothing
            // with a null list.
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = App.Properties.Resources.MainMenu_Cogo_Division;
        }
        #endregion

        /// <summary>
        /// 画面の初期化を行います。
        /// </summary>
        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// メニュー項目を追加します。
        /// </summary>
        /// <param name="list">リストオブジェクト</param>
        static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                int imageIndex;
                string resMessage;

                // Clearing first means calling OnInitialzeView twice still leaves exactly three
                // entries.
                list.Clear();

                //　直線上
                imageIndex = Resource.Drawable.StakeoutDivision;
                resMessage = App.Properties.Resources.CogoSubMenu_DivisionLine;
                ListTool.AddMenuItem<MenuItem>(imageIndex, resMessage, MenuItem.Line, ref list);

                // 円周上
                imageIndex = Resource.Drawable.StakeoutDivisionArc;
                resMessage = App.Properties.Resources.CogoSubMenu_DivisionCircle;
                ListTool.AddMenuItem<MenuItem>(imageIndex, resMessage, MenuItem.Circle, ref list);

                // 曲線上
                imageIndex = Resource.Drawable.StakeoutDivisionRadius;
                resMessage = App.Properties.Resources.CogoSubMenu_DivisionCurve;
                ListTool.AddMenuItem<MenuItem>(imageIndex, resMessage, MenuItem.Curve, ref list);
            }
        }
    }
}
