/*
 * Builds the form-inspection submenu. The constructor sets an empty view list, the title and the
 * submenu layout. OnInitialzeView later fills that same list with three entries, each tagged with
 * a MenuItem value. The icons of the first two entries depend on whether the connected instrument
 * is GNSS; the third entry's icon does not.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// フォーム検測
    /// </summary>
    public class SurveyFormCtrlSubMenuView : BaseView
    {
        /// <summary>
        /// Tag values stored with each menu entry. The three aliases below share the values 0, 1
        /// and 2 with Control, Inspect and User, so a handler checks for the same entry under
        /// either name.
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// フォーム検測
            /// </summary>
            Control,
            /// <summary>
            /// 検測者チェック
            /// </summary>
            Inspect,
            /// <summary>
            /// ユーザデータ計測
            /// </summary>
            User,
            // Names the Android screens use, for the three items in their order.
            FormCtrlXSectionType_VariationCut = Control,
            FormCtrlXSectionType_FormBuriedPosition = Inspect,
            FormCtrlXSectionType_SubdeviationOfMovableBearings = User,
        }

        #region コンストラクタ
        /// <summary>
        /// [BaseView.コンストラクタ] - 固有処理
        /// [基底クラス.初期化]
        /// </summary>
        public SurveyFormCtrlSubMenuView()
        {
            Initialize();
        }
        #endregion

        #region 初期設定
        /// <summary>
        /// 初期設定
        /// [基底クラス.初期化]
        /// </summary>
        private void Initialize()
        {
            // The list must exist before OnInitialzeView runs, because AddMenuItem does nothing
            // when it gets null.
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Survey_FormCtrl;
            LayoutType = LayoutType.SubMenu;
        }
        #endregion
        #region 画面イベント関連

        #region OnInitialzeView
        /// <summary>
        /// [View_InitialzeEventHandler] - オーバーライド
        /// リストコントロールの初期化
        /// メニュー項目を作成
        /// </summary>
        public override void OnInitialzeView()
        {
            List<BaseViewObject> list = ViewList;
            // The list goes by ref, but AddMenuItem only clears it and appends to it, so ViewList
            // still points at the same list afterwards.
            AddMenuItem(ref list);
        }

        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // Clearing first stops a repeated initialisation from adding the entries twice.
                // After this the order is Control, Inspect, User.
                list.Clear();
                // A GNSS connection picks the GNSS icons for the first two entries. Titles and
                // tags are the same in both branches.
                if (ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    ListTool.AddMenuItem(Resource.Drawable.SurveyFormCtrlGNSS, Properties.Resources.MainMenu_Survey_FormCtrl, MenuItem.Control, ref list);
                    ListTool.AddMenuItem(Resource.Drawable.SurveyInspectorCheckGNSS, Properties.Resources.SurveyFormCtrl_InspectorCheck, MenuItem.Inspect, ref list);
                }
                else
                {
                    ListTool.AddMenuItem(Resource.Drawable.SurveyFormCtrl, Properties.Resources.MainMenu_Survey_FormCtrl, MenuItem.Control, ref list);
                    ListTool.AddMenuItem(Resource.Drawable.SurveyInspectorCheck, Properties.Resources.SurveyFormCtrl_InspectorCheck, MenuItem.Inspect, ref list);
                }
                ListTool.AddMenuItem(Resource.Drawable.ObservationFormCtrl_UserData, Properties.Resources.SurveyFormCtrl_User, MenuItem.User, ref list);
            }
        }
        #endregion

        #endregion
    }
}
