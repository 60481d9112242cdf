/*
 * Builds the cross-section survey submenu. The constructor only sets an empty view list, the title
 * and the submenu layout. Each time the view initializes, the list is filled with two or three
 * menu entries, each followed by its help rows. The coordinate and road entries are always added,
 * with a GNSS icon when a GNSS receiver is connected. The width-offset entry and its help row are
 * added only when no GNSS receiver is connected.
 */
using System.Collections.Generic;
using System.Drawing;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断図測量サブメニューView
    /// </summary>
    public class SurveyXSectionSubMenuView : BaseView
    {
        /// <summary>
        /// サブメニュー項目識別子
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 横断図測量（座標）
            /// </summary>
            XSEC_CoordData,
            /// <summary>
            /// 横断図測量（道路）
            /// </summary>
            XSEC_RoadData,
            /// <summary>
            /// 測線オフセット（幅）
            /// </summary>
            XSEC_WL,
            // Names the Android screens use.
            COORD_SETTING = XSEC_CoordData,
            /// <summary>
            /// LINE_ADD and COORD_SHOW share the values of XSEC_RoadData and XSEC_WL, so a
            /// comparison against either name matches the same selection.
            /// </summary>
            LINE_ADD = XSEC_RoadData,
            COORD_SHOW = XSEC_WL,
        }

        #region ビュー定義

        /// <summary>
        /// 横断図測量サブメニュ―Viewクラスのインスタンスを初期化する
        /// </summary>
        public SurveyXSectionSubMenuView()
        {
            // Initialize leaves ViewList empty; the entries are added only when OnInitialzeView
            // runs.
            Initialize();
        }

        /// <summary>
        /// 横断図測量サブメニュ―Viewクラスのインスタンスを初期化する
        /// </summary>
        private void Initialize()
        {
            //ビューリストの作成
            ViewList = new List<BaseViewObject>();

            //タイトル
            ViewTitle = Properties.Resources.MainMenu_Survey_XSection;

            //レイアウトタイプ
            LayoutType = LayoutType.SubMenu;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 初期化処理
        /// </summary>	
        public override void OnInitialzeView()
        {
            // The list is cleared and rebuilt each time the view initializes, so the items follow
            // the instrument type connected at that moment.
            List<BaseViewObject> viewList = ViewList;
            // AddMenuItem never reassigns the list it is given. It only clears and adds to the
            // same object, so ViewList sees the changes even though a local variable is passed by
            // ref.
            AddMenuItem(ref viewList);
        }

        /// <summary>
        /// メニューの作成。
        /// </summary>
        /// <param name="viewList">ビューリスト</param>
        private static void AddMenuItem(ref List<BaseViewObject> viewList)
        {
            // A null list is left alone, so the menu stays empty instead of throwing.
            if (viewList != null)
            {
                viewList.Clear();

                //1.横断図測量（座標）
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    // Both branches add the same title and the same MenuItem value. Only the icon
                    // depends on whether a GNSS receiver is connected.
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.MainMenu_XSectionRadialCoord,
                        Properties.Resources.Menu_Survey_XSection_Coord,
                        MenuItem.XSEC_CoordData, ref viewList);
                }
                else
                {
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.MainMenu_XSectionRadialCoordGNSS,
                        Properties.Resources.Menu_Survey_XSection_Coord,
                        MenuItem.XSEC_CoordData, ref viewList);
                }
                // Help rows are added straight after their entry, so each help text appears under
                // the item it describes.
                AddHelpMessage(Properties.Resources.SurveyXSectionSubMenuCoord_Help, ref viewList);

                //2.横断図測量（道路）
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.MainMenu_XSectionRadialRoad,
                        Properties.Resources.Menu_Survey_XSection_Road,
                        MenuItem.XSEC_RoadData, ref viewList);
                }
                else
                {
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.MainMenu_XSectionRadialRoadGNSS,
                        Properties.Resources.Menu_Survey_XSection_Road,
                        MenuItem.XSEC_RoadData, ref viewList);
                }
                // The road entry takes two help rows. Each row is checked on its own, so one empty
                // resource drops only that row.
                AddHelpMessage(Properties.Resources.SurveyXSectionSubMenuRoad_Help1, ref viewList);
                AddHelpMessage(Properties.Resources.SurveyXSectionSubMenuRoad_Help2, ref viewList);

                //3.測線オフセット（幅）
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    // With a GNSS receiver connected, this entry is left out. The menu then holds
                    // two entries and at most three help rows.
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.MainMenu_XSectionRadialHight,
                        Properties.Resources.Menu_Survey_XSection_WL,
                        MenuItem.XSEC_WL, ref viewList);
                    AddHelpMessage(Properties.Resources.SurveyXSectionSubMenuWidth_Help, ref viewList);
                }
            }
        }

        /// <summary>
        /// 指定したヘルプメッセージがあれば追加する
        /// </summary>
        /// <param name="helpMessage">文字列</param>
        /// <param name="viewList">画面リスト</param>
        private static void AddHelpMessage(string helpMessage, ref List<BaseViewObject> viewList)
        {
            // Empty or missing help resources are skipped, so a help row is never blank.
            if (string.IsNullOrEmpty(helpMessage) == false && viewList != null)
            {
                ViewTitle viewTitle = new ViewTitle();
                viewTitle.TextMain = helpMessage;
                // Help rows are small title rows with a WhiteSmoke background.
                viewTitle.ViewControlSize = ViewControlSize.Small;
                viewTitle.BackColor = Color.WhiteSmoke;
                viewList.Add(viewTitle);
            }
        }

        #endregion
    }
}
