/*
 * Builds the survey tab's menu for GNSS use. OnInitialzeView clears the view list and adds five
 * entries in order: basic measurement, cross section, remote, offset line and as-built. Each entry
 * uses a GNSS-specific icon and carries its MenuItem value so the choice is identified by value.
 * Clearing first keeps repeated initialization from adding the same entries again.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class MainMenuMeasureGNSSView : BaseMainMenuView
    {
        #region Construction
        public MainMenuMeasureGNSSView()
        {
        }
        #endregion

        #region MenuItem
        public enum MenuItem
        {
            /// <summary>測量メニュー 基本測量</summary>
            Survey_BasicMeasure,
            /// <summary>測量メニュー フォームコントロール</summary>
            Survey_FormCtrl,
            /// <summary>測量メニュー 横断</summary>
            Survey_XSection,
            /// <summary>測量メニュー 追加計測</summary>
            Survey_Tsuikai,
            /// <summary>測量メニュー リモコン</summary>
            Survey_Remote,
            /// <summary>測量メニュー オフセット値測量</summary>
            Survey_OffsetLine,
            /// <summary>測量メニュー 出来形測量</summary>
            Survey_AsBuilt
        }
        #endregion

        #region Public Method
        /// <summary>
        /// メインメニュー（測量）初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // ListTool receives the list by ref, so a local stands in for the property and is
            // written back at the end.
            var list = this.ViewList;
            list.Clear();
            // The call order sets the display order, which is not the declaration order of
            // MenuItem.
            ListTool.AddMenuItem(Resource.Drawable.SurveyBasicMeasureGNSS, Resources.MainMenu_Survey_Basic, MenuItem.Survey_BasicMeasure, ref list);
            ListTool.AddMenuItem(Resource.Drawable.SurveyXSectionGNSS, Resources.MainMenu_Survey_XSection, MenuItem.Survey_XSection, ref list);
            ListTool.AddMenuItem(Resource.Drawable.SurveyRemoteGNSS, Resources.MainMenu_Survey_Remote, MenuItem.Survey_Remote, ref list);
            ListTool.AddMenuItem(Resource.Drawable.SurveyOffsetLineGNSS, Resources.MainMenu_Survey_Offset, MenuItem.Survey_OffsetLine, ref list);
            ListTool.AddMenuItem(Resource.Drawable.SurveyAsBuiltGNSS, Resources.MainMenu_Survey_AsBuilt, MenuItem.Survey_AsBuilt, ref list);
            // The list is assigned back in case a ref call replaced it.
            this.ViewList = list;
        }
        #endregion
    }
}
