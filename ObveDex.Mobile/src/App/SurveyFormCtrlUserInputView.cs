/*
 * Builds a settings-style screen with one select control where the user picks which height the
 * structure-management measurement targets: an arbitrary point height or a composed point height.
 * The constructor first builds the control list and subscribes the selection handler, then stores
 * the data center and the shared FormCtrlData. OnInitialzeView preselects the composed point
 * height. Each change to one of those two types is copied into FormCtrlData.ItemUserType, and
 * DoWork copies the current choice again when the user confirms. CheckStationSetup hands the
 * current station to SurveyFormCtrlInputView for the station setup check.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class SurveyFormCtrlUserInputView : BaseView
    {
        #region " プロパティ "
        /// <summary>データセンター</summary>
        DataCenter DataCenter { get; set; }
        /// <summary>構造物管理の計算該データ</summary>
        FormCtrlData FormCtrlData { get; set; }
        /// <summary>対象選択</summary>
        public View_CtlTarget ViewCtlTarget { get; set; }
        #endregion " プロパティ "

        #region " コンストラクタ "
        /// <summary>コンストラクタ</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="formCtrlData">計算用データ</param>
        public SurveyFormCtrlUserInputView(DataCenter dataCenter, FormCtrlData formCtrlData)
        {
            // Initialze builds the controls first, but the handler it wires reads FormCtrlData,
            // which is only set on the next lines.
            Initialze();
            DataCenter = dataCenter;
            FormCtrlData = formCtrlData;
        }

        /// <summary>初期化</summary>
        private void Initialze()
        {
            // リストを生成
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = Properties.Resources.SurveyFormCtrl_User;
            {
                // "計測対象"
                ViewCtlTarget = new View_CtlTarget{TextMain = "計測対象"};
                ViewCtlTarget.SelectedChanged += ViewCtlTarget_SelectedChanged;
                ViewList.Add(ViewCtlTarget);
            }
        }
        #endregion " コンストラクタ "

        #region " 制御 "

        /// <summary>対象選択</summary>
        public class View_CtlTarget : ViewObject
        {
            /// <summary>
            /// Only the two height types are offered here; the Width, Depth and SlopeLength labels
            /// in ToString are reached only through items added via OnStackListAdd or set through
            /// Item.
            /// </summary>
            public View_CtlTarget()
            {
                StackList.Add(GetSelectItemData(FormCtrlItemUserType.Height));
                StackList.Add(GetSelectItemData(FormCtrlItemUserType.HeightComposedPnt));
                ViewControlType = ViewControlType.Select;
            }
            private static SelectItemData GetSelectItemData(FormCtrlItemUserType type)
            {
                return new SelectItemData(type, ToString(type));
            }
            /// <summary>
            /// The getter casts SelectItemData.Data, so it yields a FormCtrlItemUserType only when
            /// the selected entry was built by this class; the setter stores the value together
            /// with its display label.
            /// </summary>
            public FormCtrlItemUserType Item
            {
                get { return (FormCtrlItemUserType)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            protected override void OnStackListAdd<T>(T item)
            {
                // Util.Convert turns the generic item into a FormCtrlItemUserType, so the added
                // entry gets the same label as the constructor's entries, but with no icon.
                FormCtrlItemUserType convertItem = Util.Convert<T, FormCtrlItemUserType>(item);
                SelectItemData data = new SelectItemData((Drawable)null, convertItem, ToString(convertItem));
                StackList.Add(data);
            }
            public override string ToString()
            {
                return SelectItemData.Text;
            }
            private static string ToString(FormCtrlItemUserType type)
            {
                switch (type)
                {
                    case FormCtrlItemUserType.Height: return "任意点高さ";
                    case FormCtrlItemUserType.HeightComposedPnt: return "構成点高さ";
                    case FormCtrlItemUserType.Width: return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Width;
                    case FormCtrlItemUserType.Depth: return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Depth;
                    case FormCtrlItemUserType.SlopeLength: return Properties.Resources.SurveyFormCtrlFormCtrlItemType_SlopeLength;
                }
                // Any value not handled above falls back to the composed point height label.
                return "構成点高さ";
            }
        }
        #endregion " 制御 "

        #region " Android.View.View.IOnClickListener の実装 "

        /// <summary>初回表示設定</summary>
        public override void OnInitialzeView()
        {
            {
                // 計算対象切り替え
                ViewCtlTarget.Item = FormCtrlItemUserType.HeightComposedPnt;
            }
        }

        /// <summary>ＯＫ結果の処理</summary>
        public void DoWork()
        {
            // Writes the confirmed choice into the shared FormCtrlData, where
            // SurveyFormCtrlUserRecordView reads it through ItemUserType.
            FormCtrlData.ItemUserType = ViewCtlTarget.Item;
            return;
        }

        #endregion " Android.View.View.IOnClickListener の実装 "

        #region " イベント "

        /// <summary>
        /// 器械点設置の確認
        /// </summary>
        public async Task<bool> CheckStationSetup()
        {
            // The check is SurveyFormCtrlInputView's shared routine, run against
            // DataCenter.CurrentStation; this view adds nothing to it.
            return await SurveyFormCtrlInputView.CheckStationSetupMain(DataCenter.CurrentStation); 
        }

        /// <summary>計測対象選択の反映処理</summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        /// <remarks>ViewCtlTarget.SelectedChanged</remarks>
        private void ViewCtlTarget_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                View_CtlTarget view = sender as View_CtlTarget;
                if (view == null) { return; }
                FormCtrlItemUserType item = view.Item;
                // Only the two height types update FormCtrlData; any other selection leaves the
                // previous ItemUserType in place until DoWork copies it.
                switch (item)
                {
                    case FormCtrlItemUserType.Height:
                    case FormCtrlItemUserType.HeightComposedPnt:
                        FormCtrlData.ItemUserType = view.Item;
                        break;
                }
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        #endregion " イベント "
    }
}
