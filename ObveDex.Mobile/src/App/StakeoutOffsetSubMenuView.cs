/*
 * Shows the offset-stakeout submenu with two entries, line offset and curve offset. Their icons
 * depend on whether a GNSS instrument is connected.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// オフセット宙杭打ち サブメニュー
    /// </summary>
    public class StakeoutOffsetSubMenuView : BaseView
    {
        public StakeoutOffsetSubMenuView()
        {
            Initialize();
        }
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Resources.MainMenu_Stakeout_Offset;
        }


        /// <summary>
        /// 現在のデータに変更
        /// </summary>
        public override void OnInitialzeView()
        {
            var items = ViewList;
            // ViewList is passed by ref, but AddMenuItem only clears and refills it, so the view
            // keeps the same list instance.
            AddMenuItem(ref items);
        }


        /// <summary>
        /// メニュー項目アイテム
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// ライン
            /// </summary>
            LineOffset,

            /// <summary>
            /// カーブ
            /// </summary>
            CurveOffset,
        }

        /// <summary>
        /// 項目追加
        /// </summary>
        /// <param name="list"></param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // The list is cleared on every initialization, so reopening the screen rebuilds
                // the entries instead of appending duplicates.
                list.Clear();

                // Both branches add the same two MenuItem values with the same labels; only the
                // icon resources differ.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetLine, Resources.StakeoutSubMenu_OffsetLine, MenuItem.LineOffset, ref list);
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetArc, Resources.StakeoutSubMenu_OffsetCurve, MenuItem.CurveOffset, ref list);
                }
                else
                {
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetLineGNSS, Resources.StakeoutSubMenu_OffsetLine, MenuItem.LineOffset, ref list);
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetArcGNSS, Resources.StakeoutSubMenu_OffsetCurve, MenuItem.CurveOffset, ref list);
                }
            }
        }
    }
}
