/*
 * Shows the submenu for the distance offset calculation, with one entry for line offset and one
 * for curve offset. The icons change when a GNSS instrument is connected, while the labels and
 * menu values stay the same.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using ObveDex.Mobile.App.Properties;
    using ObveDex.Mobile.Common;

    /// <summary>距離オフセット(計算)順列選択画面Viewクラス</summary>
    public class CogoOffsetSubMenuView : BaseView
    {
        /// <summary>Initializes a new instance of the <see cref="CogoOffsetSubMenuView"/> class.</summary>
        public CogoOffsetSubMenuView()
        {
            this.Initialize();
        }

        /// <summary>
        /// The value attached to each menu entry, so a selection maps to LineOffset or CurveOffset
        /// whichever icon set was shown.
        /// </summary>
        public enum MenuItem
        {
            LineOffset, 
            CurveOffset
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = LayoutType.SubMenu;
            this.ViewTitle = Resources.MainMenu_Cogo_Offset;
        }

        /// <summary>
        /// 各画面初期化直前処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // ViewList is a property and cannot be passed by ref, so a local copy is passed. The
            // list object is the same, so the items land in ViewList.
            List<BaseViewObject> list = this.ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// メニュー項目追加
        /// </summary>
        /// <param name="list">一覧</param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            // The list is cleared and refilled each time the view initializes, so entries are not
            // duplicated and the icons follow the current connection state.
            if (list != null)
            {
                // 表示しているリストをクリア
                list.Clear();

                // --- GNSS測量機と接続していない場合は通常のアイコンを追加
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    // 直線オフセット
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetLine, Resources.CogoSubMenu_Offset_Line, MenuItem.LineOffset, ref list);

                    // 曲線オフセット
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetArc, Resources.CogoSubMenu_Offset_Curve, MenuItem.CurveOffset, ref list);
                }
                else
                {
                    // 直線オフセット GNSS
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetLineGNSS, Resources.CogoSubMenu_Offset_Line, MenuItem.LineOffset, ref list);

                    // 曲線オフセット GNSS
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.SurveyOffsetArcGNSS, Resources.CogoSubMenu_Offset_Curve, MenuItem.CurveOffset, ref list);
                }
            }
        }
    }
}
