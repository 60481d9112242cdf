/*
 * Lists user-defined cross-section form-control records and lets one be shown, edited or deleted.
 * The constructor sets a top row with the alignment name and a measurement target selector that
 * starts at HeightComposedPnt. OnInitialzeView rebuilds the list each time. It fetches the
 * recorded ExtraFormControl points, sorts them by cumulative distance, computes a cross-section at
 * each one, and adds one row per point after the selector. SetDetail copies a chosen item and the
 * current selector value into a FormCtrlData. DeleteMsrPoint asks for confirmation before
 * deleting.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ObveDex.Mobile;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;

    /// <summary>
    /// 断面ユーザ管理　データビュー選択ポップアップメニュー
    /// </summary>
    /// <diagram>
    ///  クラス編集</diagram>
    public class DataEditFormCtrlXSectionUserSelectView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="formCtrlData">出来形管理データ</param>
        public DataEditFormCtrlXSectionUserSelectView(DataCenter dataCenter, FormCtrlData formCtrlData)
        {
            this.DataCenter = dataCenter;
            this.FormCtrlData = formCtrlData;
            // This controller supplies the recorded points in OnInitialzeView. DeleteMsrPointMain
            // builds its own controller instead.
            this.FormCtrlControl = new FormCtrlControl(dataCenter);

            this.Initialize();

            // 断面情報の作成
            this.ViewRoadName.TextMain = "路線名";
            // dataCenter is used here without a null check.
            this.ViewRoadName.TextData = dataCenter.Horizontal.Name;

            this.ViewListTop.Add(this.ViewRoadName);

            // 計測対象の作成
            this.ViewCtlTarget.TextMain = "計測対象";
            // The selector starts at HeightComposedPnt, one of the two types it offers.
            this.ViewCtlTarget.Item = FormCtrlItemUserType.HeightComposedPnt;

            // ユーザリストに追加
            this.ViewList.Add(this.ViewCtlTarget);

            this.ViewTitle = Properties.Resources.DataEditSubMenu_FormControl;
        }

        /// <summary>
        /// プロパティの初期化
        /// </summary>
        private void Initialize()
        {
            this.ViewListTop = new List<BaseViewObject>();
            this.ViewRoadName = new ViewDetail();

            this.ViewList = new List<BaseViewObject>();
            this.ViewCtlTarget = new View_CtlTarget();

            // The Setting layout is used here, while the edit views use LayoutType.Normal.
            this.LayoutType = LayoutType.Setting;
        }

        #region プロパティ

        /// <summary>
        /// データセンタを取得または設定します。
        /// </summary>
        /// <value>データセンタ</value>
        private DataCenter DataCenter
        {
            get;
            set;
        }

        /// <summary>
        /// 出来形管理データを取得または設定します。
        /// </summary>
        /// <value>出来形管理データ</value>
        private FormCtrlData FormCtrlData
        {
            get;
            set;
        }

        /// <summary>
        /// 出来形管理のコントローラー。
        /// </summary>
        /// <value>出来形管理のコントローラー。</value>
        private FormCtrlControl FormCtrlControl
        {
            get;
            set;
        }

        /// <summary>
        /// 各測点
        /// </summary>
        private List<FormControlMeasurePoint> MeasurePointList
        {
            get;
            set;
        }

        /// <summary>
        /// 路線名のビュー
        /// </summary>
        private ViewDetail ViewRoadName
        {
            get;
            set;
        }

        /// <summary>
        /// 計測対象のビュー
        /// </summary>
        private View_CtlTarget ViewCtlTarget
        {
            get;
            set;
        }

        #endregion // プロパティ

        /// <summary>
        /// ビューが初期化された時に呼ばれるメソッド
        /// アクティビティ、ファンクションの初期化を行う。
        /// </summary>
        public override void OnInitialzeView()
        {
            // 記録された各測点を取得
            var measurePointList = this.MeasurePointList;
            // The property is copied into a local because a property cannot be passed by ref. The
            // result is then stored back.
            GetRecordMeasurePointList(this.FormCtrlControl, ref measurePointList);
            this.MeasurePointList = measurePointList;

            // ユーザ管理のデータビューの作成
            var xSectionList = new List<DataEditFormCtrlUserXSectionItemData>(); 
            // A null point list leaves xSectionList empty, and the screen then shows only the
            // selector.
            GetXSectionUser(this.DataCenter, measurePointList, ref xSectionList);

            // 指定アイテムのビューを作成
            var viewList = new List<BaseViewObject>();
            SetupListView(xSectionList, ref viewList);

            // 表示アイテムの更新
            this.ViewList.Clear();
            // The list is rebuilt from scratch on every initialization, with the selector always
            // first and then one row per cross-section.
            this.ViewList.Add(this.ViewCtlTarget);
            this.ViewList.AddRange(viewList);
        }

        #region リスト作成

        /// <summary>
        /// 出来形管理記録測点を取得
        /// </summary>
        /// <param name="formCtrlControl">出来形管理のコントロール</param>
        /// <param name="measurePointList">計測点リスト</param>
        /// <returns>処理できたかどうか</returns> 
        private static bool GetRecordMeasurePointList(FormCtrlControl formCtrlControl, ref List<FormControlMeasurePoint> measurePointList)
        {
            if (formCtrlControl != null)
            {
                // XY座標でのデータ
                if (measurePointList == null)
                {
                    measurePointList = new List<FormControlMeasurePoint>();
                }

                // The list is cleared and then replaced by the controller's new list. Only points
                // of section type ExtraFormControl are requested.
                measurePointList.Clear();
                measurePointList = formCtrlControl.GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
                return true;
            }

            return false;
        }

        /// <summary>
        /// ユーザ管理のデータビューの作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="measurePointList">計測点リスト</param>
        /// <param name="xSectionList">作成したビューの一覧</param>
        /// <returns>処理できたかどうか</returns> 
        private static bool GetXSectionUser(DataCenter dataCenter, List<FormControlMeasurePoint> measurePointList, ref List<DataEditFormCtrlUserXSectionItemData> xSectionList)
        {
            if (dataCenter != null && measurePointList != null)
            {
                if (xSectionList == null)
                {
                    xSectionList = new List<DataEditFormCtrlUserXSectionItemData>();
                }
                xSectionList.Clear();

                // 測点で並び替えて作成
                measurePointList.Sort((x, y) => RoundCalc.Compare(x.MeasureCumulative, y.MeasureCumulative));

                // The sort just above works in place, so the caller's list is reordered too. Rows
                // follow the order given by RoundCalc.Compare on MeasureCumulative.
                foreach (var formControlMeasurePoint in measurePointList)
                {
                    XSection calcXSection = new XSection();
                    // A new XSection is filled for each point at its cumulative distance, using
                    // the data center's current cross-section type.
                    XSectionControlEx.CalcXSection(dataCenter, formControlMeasurePoint.MeasureCumulative, calcXSection, dataCenter.XSectType);

                    var item = new DataEditFormCtrlUserXSectionItemData(formControlMeasurePoint, calcXSection);
                    xSectionList.Add(item);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// ユーザ管理のデータリストのビューの作成
        /// </summary>
        /// <param name="xSectionList">断面リスト</param>
        /// <param name="viewList">作成したビューの一覧</param>
        /// <returns>処理できたかどうか</returns> 
        private static bool SetupListView(List<DataEditFormCtrlUserXSectionItemData> xSectionList, ref List<BaseViewObject> viewList)
        {
            // viewList must already exist; it is cleared, not created. The method returns false if
            // either list is null.
            if (xSectionList != null && viewList != null)
            {
                viewList.Clear();

                foreach (var xSectionItem in xSectionList)
                {
                    var viewItem = new ViewDetail();
                    viewItem.ViewControlType = ViewControlType.ListView;
                    viewItem.TextMain = xSectionItem.XSection.Name;
                    // Produces text of the form "label = value", where the label is the cumulative
                    // distance resource string and the value is the section's cumulative distance
                    // formatted by AppResources.
                    viewItem.TextSub = string.Format("{0} = {1}", Properties.Resources.CommonRoad_Cumulative ,AppResources.ToString(xSectionItem.XSection.CumulativDist));
                    // The row holds the whole item, point and section together, as its data, with
                    // empty text.
                    viewItem.SetData(xSectionItem, string.Empty);
                    viewItem.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

                    viewList.Add(viewItem);
                }

                return true;
            }

            return false;
        }
        #endregion // リスト作成

        /// <summary>
        /// データ表示
        /// </summary>
        /// <param name="formCtrolData">出来形管理データ</param>
        /// <param name="item">ビューアイテム</param>
        /// <returns>出来形管理データ</returns>
        public FormCtrlData SetDetail(FormCtrlData formCtrolData, DataEditFormCtrlUserXSectionItemData item)
        {
            // The passed FormCtrlData is modified in place and also returned.
            formCtrolData.XSection = item.XSection;
            formCtrolData.FormControlMeasurePoint = item.FormControlMeasurePoint;
            formCtrolData.WorkerType = FormControlMeasurePoint.MeasureSectionType.ExtraFormControl;
            // Reads the selector's current value, so a change on the selector applies to the next
            // SetDetail call.
            formCtrolData.ItemUserType = this.ViewCtlTarget.Item;
            formCtrolData.XSectionType = FormCtrlSetup.FormCtrlXSectionType.User;

            ComposedPoint composedPoint = new ComposedPoint();
            composedPoint.Code = item.FormControlMeasurePoint.TargetPointCode;
            composedPoint.CLLength = item.FormControlMeasurePoint.CLLength;
            // The composed point takes its code, CL length and coordinate from the recorded
            // measure point.
            composedPoint.Coordinate = item.FormControlMeasurePoint.SurveyCoordinate.Coordinate;
            
            formCtrolData.ComposedPoint.SetComposedPoint(composedPoint);
            return formCtrolData;
        }

        /// <summary>
        /// 計測点を削除する
        /// </summary>
        /// <param name="item">削除する内容</param>
        /// <returns>成功したらtrue、失敗ならfalseを返す</returns>
        /// <diagram>
        ///  アクティビティ、DataEdit、2.26 断面ユーザ管理、1.2 削除実行</diagram>
        public async Task<bool> DeleteMsrPoint(FormControlMeasurePoint item)
        {
            // Returns false when the data center or the item is null, or when the user declines
            // the confirmation.
            return await DeleteMsrPointMain(this.DataCenter, item);
        }

        #region ビューに対しての操作

        /// <summary>
        /// 計測点を削除する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="item">削除する内容</param>
        /// <returns>成功したらtrue、失敗ならfalseを返す</returns>
        private static async Task<bool> DeleteMsrPointMain(DataCenter dataCenter, FormControlMeasurePoint item)
        {
            if (dataCenter != null && item != null)
            {
                FormCtrlControl formCtrlControl = new FormCtrlControl(dataCenter);

                // The confirmation text names the point by its TargetPointCode.
                if (await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, item.TargetPointCode)))
                {
                    formCtrlControl.DeleteFromDBRecordMeasurePoint(item);
                    // Returns true once the delete call has been made.
                    return true;
                }
            }

            return false;
        }
        #endregion // ビューに対しての操作

        /// <summary>
        /// ポップアップメニューの項目を取得
        /// </summary>
        /// <diagram>
        ///  データ編集ビュー</diagram>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A new list is built on every read, with items in the same order as the
                // PopupMenuItem values: Detail, Edit, Delete.
                List<SelectItemData> retList = new List<SelectItemData>();

                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref retList);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref retList);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref retList);

                return retList;
            }
        }

        /// <summary>
        /// 計測対象用ビュー
        /// </summary>
        public class View_CtlTarget : ViewObject
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public View_CtlTarget()
            {
                // Only Height and HeightComposedPnt are offered, even though ToString also has
                // labels for Depth, SlopeLength and Width.
                this.StackList.Add(GetSelectItemData(FormCtrlItemUserType.Height));
                this.StackList.Add(GetSelectItemData(FormCtrlItemUserType.HeightComposedPnt));
                this.ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// 項目初期化用
            /// </summary>
            /// <param name="type">出来形管理の項目タイプ</param>
            /// <returns>リストアイテム</returns>
            private static SelectItemData GetSelectItemData(FormCtrlItemUserType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// 格納されている値にアクセスする
            /// </summary>
            public FormCtrlItemUserType Item
            {
                get
                {
                    // Casts the stored data of the current selection back to the enum.
                    return (FormCtrlItemUserType)this.SelectItemData.Data;
                }

                set
                {
                    // The value and its display label are stored together, so the selector's text
                    // always matches the static ToString result.
                    this.SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// スタックリストに項目が追加された
            /// </summary>
            /// <typeparam name="T">どの型の値か</typeparam>
            /// <param name="item">出来形管理の項目</param>
            protected override void OnStackListAdd<T>(T item)
            {
                // The added item is converted to FormCtrlItemUserType and stored with the label
                // from the static ToString.
                FormCtrlItemUserType tmpItem = item.Convert<T, FormCtrlItemUserType>();
                SelectItemData tmpItemData = new SelectItemData(null, tmpItem, DataEditFormCtrlXSectionUserSelectView.View_CtlTarget.ToString(tmpItem));
                this.StackList.Add(tmpItemData);
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns>文字列</returns>
            public override string ToString()
            {
                // Returns the display text of the current selection.
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// 各タイプごとにToStringをオーバーライドします
            /// </summary>
            /// <param name="type">出来形管理の項目タイプ</param>
            /// <returns>計測対象</returns>
            private static string ToString(FormCtrlItemUserType type)
            {
                // Depth, SlopeLength and Width use resource strings. HeightComposedPnt and any
                // value not listed share the default label "構成点高さ".
                switch (type)
                {
                    case FormCtrlItemUserType.Depth:
                        return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Depth;

                    case FormCtrlItemUserType.Height:
                        return "任意点高さ";

                    case FormCtrlItemUserType.HeightComposedPnt:
                    default:
                        return "構成点高さ";

                    case FormCtrlItemUserType.SlopeLength:
                        return Properties.Resources.SurveyFormCtrlFormCtrlItemType_SlopeLength;

                    case FormCtrlItemUserType.Width:
                        return Properties.Resources.SurveyFormCtrlFormCtrlItemType_Width;
                }
            }
        }
        /// <summary>
        /// ポップアップメニューの内容を表すリスト
        /// </summary>
        public enum PopupMenuItem : int
        {
            /// <summary>
            /// 詳細
            /// </summary>
            Detail,

            /// <summary>
            /// 編集
            /// </summary>
            Edit,

            /// <summary>
            /// 削除
            /// </summary>
            Delete,
        }
    }

    /// <summary>
    /// 出来形計測管理　ユーザ断面指定：出来形管理計測点と断面データ
    /// </summary>
    /// <diagram>
    ///  クラス編集</diagram>
    public class DataEditFormCtrlUserXSectionItemData  
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="formControlMeasurePoint">出来形管理計測点</param>
        /// <param name="xSection">断面データ</param>
        public DataEditFormCtrlUserXSectionItemData(FormControlMeasurePoint formControlMeasurePoint, XSection xSection)
        {
            // Pairs a recorded measure point with the cross-section computed at its cumulative
            // distance. Both setters are private, so the pair does not change after construction.
            this.FormControlMeasurePoint = formControlMeasurePoint;
            this.XSection = xSection;
        }

        /// <summary>
        /// プロパティ。出来形管理計測点を取得設定
        /// </summary>
        /// <diagram>
        ///  クラス編集</diagram>
        public FormControlMeasurePoint FormControlMeasurePoint
        {
            get; 
            private set;
        }

        /// <summary>
        /// プロパティ。 断面データを取得設定
        /// </summary>
        /// <diagram>
        ///  クラス編集</diagram>
        public XSection XSection
        {
            get; 
            private set;
        }
    }
}
