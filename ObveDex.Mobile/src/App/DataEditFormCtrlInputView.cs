/*
 * Provides the form control input screen used when editing measured data. The user picks a worker
 * type, a control target, control items, a reference point and a survey point, and the screen then
 * checks, looks up or deletes the matching measure point records. The constructor creates the
 * selectors, wires their change handlers and selects the first worker type. Changing the worker
 * type maps it to a cross-section type, reloads the base data and rebuilds the control targets for
 * the current cross-section. CheckInputData, DeleteMsrPoint and GetFormControlMeasurePoint all
 * start from the first composed point of the selected survey point together with the selected
 * worker type.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using res = ObveDex.Mobile.App.Properties.Resources;
using System.Threading.Tasks;
using System;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 出来形管理 - 入力画面
    /// </summary>
    public class DataEditFormCtrlInputView : BaseFormCtrlInputView
    {
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンターへの参照</param>
        /// <param name="data"></param>
        /// <param name="formCtrlData"></param>
        public DataEditFormCtrlInputView(DataCenter dataCenter,
            RoadPlanXSectionData data, FormCtrlData formCtrlData)
            : base(dataCenter, data, formCtrlData)
        {
            // Must run before anything below, because it creates the lists and every view object
            // that the constructor then labels and wires up.
            this.Initialze();

            // 路線名対策
            this.ViewXSectionName.TextMain = res.CommonRoad_XSectionName;
            this.ViewListTop.Add(this.ViewXSectionName);

            // 観測タイプ
            this.ViewWorkerType.TextMain = "観測タイプ";
            this.ViewWorkerType.SelectedChanged += ViewWorkerType_SelectedChanged;
            this.ViewList.Add(this.ViewWorkerType);

            // 管理対象
            this.ViewCtlTarget.TextMain = "管理対象";
            this.ViewCtlTarget.SelectedChanged += ViewCtlTarget_SelectedChanged;
            this.ViewList.Add(this.ViewCtlTarget);

            // 管理項目
            this.ViewCtlItems.TextMain = "管理項目";
            this.ViewCtlItems.SelectedChanged += ViewCtlItems_SelectedChanged;
            this.ViewList.Add(this.ViewCtlItems);

            // 基準点
            this.View2PtRefPoint.TextMain = "基準点";
            this.View2PtRefPoint.SelectedChanged += View2PtRefPoint_SelectedChanged;
            this.ViewList.Add(this.View2PtRefPoint);

            // 観測点
            this.ViewSvyPoint.TextMain = "観測点";
            this.ViewSvyPoint.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            this.ViewSvyPoint.SelectedChanged += ViewSvyPoint_SelectedChanged;
            // All handlers are attached and all rows are added before the first worker type is
            // selected below.
            this.ViewList.Add(this.ViewSvyPoint);

            // 観測タイプの初期化
            this.ViewWorkerType.SelectFirstStackList();

            this.LayoutType = LayoutType.Setting;
            this.ViewTitle = res.DataEditSubMenu_FormControl;
        }

        private void Initialze()
        {
            this.ViewListTop = new List<BaseViewObject>();
            this.ViewXSectionName = new ViewDetail();

            this.ViewList = new List<BaseViewObject>();

            this.ViewWorkerType = new View_WorkerType();
            this.ViewCtlTarget = new View_CtlTarget();
            this.ViewCtlItems = new View_CtlItems();
            // The survey point and reference point rows reuse the View_CtlItems selector type. The
            // survey point's selected item supplies the composed point list read by CheckInputData
            // and by the delete and lookup methods.
            this.ViewSvyPoint = new View_CtlItems();
            this.View2PtRefPoint = new View_CtlItems();
        }
        #endregion

        #region Property

        /// <summary>
        /// The setter is protected, so only this class and its subclasses can replace the selector;
        /// its Item is the current MeasureSectionType.
        /// </summary>
        public View_WorkerType ViewWorkerType { get; protected set; }
        #endregion

        #region Method
        /// <summary>管理対象・管理項目表示制御</summary>
        public void SetVisible()
        {
            // The three rows are hidden only when no control target is set and the survey point
            // selector has no entries; this method never makes them visible again.
            if (this.ViewCtlTarget.Item == FormCtrlItemType.NotSet
                && this.ViewSvyPoint.StackList.Count == 0)
            {
                ViewCtlItems.Visible = false;
                View2PtRefPoint.Visible = false;
                ViewSvyPoint.Visible = false;
            }
        }

        /// <summary>
        /// 入力データチェック
        /// </summary>
        /// <return>チェック結果</return>
        public async Task<FormCtrlSetup.AsyncData> CheckInputData(FormCtrlData data,
            List<ComposedPoint> pntList)
        {
            // Returned unchanged as the failure result when data is null or there is no first
            // composed point.
            FormCtrlSetup.AsyncData retErr = new FormCtrlSetup.AsyncData(data);

            if (data != null)
            {
                ComposedPoint item = Util.Find(ViewSvyPoint.Item.ComposedPointList, 0);

                if (item != null)
                {
                    // Writes the chosen point, control item and worker type into data before the
                    // thickness check reads it; data is passed by ref so the check sees the
                    // updated values.
                    FormCtrlSetup.SetupBothData(item, this.ViewCtlItems.Item, ref data, this.ViewWorkerType.Item);

                    FormCtrlSetup.AsyncData retVal = await FormCtrlSetup.CheckInputDataThickness(data, pntList, true);
                    // Only a passing check marks the data as set and copies the selected target
                    // and item into the view's state; a failing result is returned as it is.
                    if (retVal.Result)
                    {
                        this.DataSetFlag = true;
                        this.FormCtrlData.DataSetFlag = true;
                        this.ItemType = ViewCtlTarget.Item;
                        this.TargetData = ViewCtlItems.Item;
                    }

                    return retVal;
                }
            }

            return retErr;
        }

        /// <summary>
        /// 計測点削除
        /// </summary>
        /// <return>true 削除, false 削除ではない</return>
        public async Task<bool> DeleteMsrPoint()
        {
            // Only the first composed point is used; an empty list shows the warning.
            ComposedPoint cmp = Util.Find(this.ViewSvyPoint.Item.ComposedPointList, 0);
            // The record is looked up only when a first composed point exists; a null record,
            // whether from no point or from no match, leads to the warning.
            FormControlMeasurePoint item = cmp != null ? GetFormControlMeasurePointMain(this.FormCtrlControl, this.ViewWorkerType.Item, cmp) : null;

            if (item != null)
            {
                return await DeleteMsrPointMain(this.DataCenter, this.XSection, this.ViewWorkerType.Item, item);
            }
            else
            {
                MesBox.ShowWarning(res.DataEditFormCtrlMessage_ChoseMeasuredPoint);
            }

            return false;
        }

        /// <summary>
        /// 削除処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="xSection">横断</param>
        /// <param name="measureSectionType">計測タイプ</param>
        /// <param name="item">出来形管理測点</param>
        /// <return>true 削除, false 削除ではない</return>
        private static async Task<bool> DeleteMsrPointMain(DataCenter dataCenter, XSection xSection,
            FormControlMeasurePoint.MeasureSectionType measureSectionType, FormControlMeasurePoint item)
        {
            if (dataCenter != null && item != null)
            {
                // A new FormCtrlControl is built from dataCenter for the lookup and the deletion,
                // separate from the view's own instance.
                var formCtrlControl = new FormCtrlControl(dataCenter);
                var points = new List<FormControlMeasurePoint>();

                // The selected record always comes first in the list; GetDeletePointData may add
                // related records after it.
                points.Add(item);

                // 観測と点検の同一点指定の場合は定義点も削除する
                GetDeletePointData(formCtrlControl, xSection, measureSectionType, item, ref points);

                // One confirmation, which names the selected record's point code, covers every
                // record in the list.
                if (await MesBox.ShowQuestionAsync(string.Format(res.CommonMessage_DeleteData, item.TargetPointCode)))
                {
                    foreach (var deleteTarget in points)
                    {
                        if (deleteTarget != null)
                        {
                            formCtrlControl.DeleteFromDBRecordMeasurePoint(deleteTarget);
                        }
                    }

                    // True is returned after confirmation, however many records the list held.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 観測と点検の同一点指定の場合は定義点も取得する
        /// </summary>
        /// <param name="formCtrlControl"></param>
        /// <param name="xSection"></param>
        /// <param name="measureSectionType"></param>
        /// <param name="item"></param>
        /// <param name="points"></param>
        private static void GetDeletePointData(FormCtrlControl formCtrlControl, XSection xSection,
            FormControlMeasurePoint.MeasureSectionType measureSectionType, FormControlMeasurePoint item,
            ref List<FormControlMeasurePoint> points)
        {
            // Only a Controled record pulls in related records: the first ByInspector,
            // BySupervisor and Any records in the same cross-section that have the same target
            // point code. For example, deleting a Controled record with code P1 can remove up to
            // four records, while a record of any other type is deleted on its own.
            switch (item.Type)
            {
                case FormControlMeasurePoint.MeasureSectionType.Controled:

                    FindMsrPntsByType(formCtrlControl, xSection, FormControlMeasurePoint.MeasureSectionType.ByInspector, item.TargetPointCode, ref points);
                    FindMsrPntsByType(formCtrlControl, xSection, FormControlMeasurePoint.MeasureSectionType.BySupervisor, item.TargetPointCode, ref points);
                    FindMsrPntsByType(formCtrlControl, xSection, FormControlMeasurePoint.MeasureSectionType.Any, item.TargetPointCode, ref points);
                    break;
            }
        }

        /// <summary>
        /// 出来形管理計測点を検索
        /// </summary>
        /// <param name="formCtrlControl"></param>
        /// <param name="xSection"></param>
        /// <param name="type"></param>
        /// <param name="targetPointCode"></param>
        /// <param name="points"></param>
        private static void FindMsrPntsByType(FormCtrlControl formCtrlControl, XSection xSection,
            FormControlMeasurePoint.MeasureSectionType type, string targetPointCode, ref List<FormControlMeasurePoint> points)
        {
            // With no control object or no cross-section, nothing is added.
            if (formCtrlControl != null && xSection != null)
            {
                var list = formCtrlControl.GetRecordMeasurePointList(type, xSection);

                if (list != null)
                {
                    // List.Find returns only the first match, so at most one record per type is
                    // added.
                    FormControlMeasurePoint deletePoint = list.Find(input =>
                    {
                        return input.TargetPointCode == targetPointCode;
                    });
                    if (deletePoint != null)
                    {
                        points.Add(deletePoint);
                    }
                }
            }
        }

        /// <summary>
        /// 出来形管理 測点情報取得
        /// </summary>
        /// <return>出来形管理 測点</return>
        public FormControlMeasurePoint GetFormControlMeasurePoint()
        {
            // Same lookup as DeleteMsrPoint, but the record found is returned instead of deleted;
            // null is returned after the warning is shown.
            ComposedPoint cmp = Util.Find(this.ViewSvyPoint.Item.ComposedPointList, 0);
            FormControlMeasurePoint item = cmp != null ? GetFormControlMeasurePointMain(this.FormCtrlControl, this.ViewWorkerType.Item, cmp) : null;

            if (item != null)
            {
                return item;
            }
            else
            {
                MesBox.ShowWarning(res.DataEditFormCtrlMessage_ChoseMeasuredPoint);
            }

            return null;
        }

        private static FormControlMeasurePoint GetFormControlMeasurePointMain(FormCtrlControl formCtrlControl,
            FormControlMeasurePoint.MeasureSectionType measureSectionType, ComposedPoint cmp)
        {
            // Unlike FindMsrPntsByType, this list is requested by type alone, without a
            // cross-section. The match is the first record whose TargetPointID equals the composed
            // point ID.
            List<FormControlMeasurePoint> list = formCtrlControl.GetRecordMeasurePointList(measureSectionType);

            if (list != null)
            {
                return list.Find(input => input.DbFormControlMeasurePnt.TargetPointID == cmp.ComposedPntID);
            }

            return null;
        }
        #endregion

        #region Option Menu Property

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> ret = new List<SelectItemData>();

                // Items are added in OptionMenuItem order: Prev, then Next.
                SelectItemData.AddMenuItem(res.CommonMenuItem_XSectionPrev, OptionMenuItem.Prev, ref ret);
                SelectItemData.AddMenuItem(res.CommonMenuItem_XSectionNext, OptionMenuItem.Next, ref ret);

                return ret;
            }
        }
        #endregion Option Menu Property

        #region Popup Menu Property

        /// <summary>読込済みデータポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> retList = new List<SelectItemData>();

                // The order Detail, Edit, Delete matches the PopupMenuItem enum declared below.
                SelectItemData.AddMenuItem(res.CommonMenuItem_Detail, PopupMenuItem.Detail, ref retList);
                SelectItemData.AddMenuItem(res.CommonMenuItem_Edit, PopupMenuItem.Edit, ref retList);
                SelectItemData.AddMenuItem(res.CommonMenuItem_Delete, PopupMenuItem.Delete, ref retList);

                return retList;
            }
        }
        #endregion

        #region Event

        /// <summary>計測区分選択を行った時</summary>
        private void ViewWorkerType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is View_WorkerType v)
                {
                    // The chosen type is stored first, because the switch and SetData below both
                    // read WorkerType.
                    this.WorkerType = v.Item;

                    // Inspector and supervisor types map to the inspection cross-section type, and
                    // Controled and QualityInspection map to the control type. Any other value
                    // leaves XSectionType as it was.
                    switch (this.WorkerType)
                    {
                        case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                        case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                            XSectionType = FormCtrlSetup.FormCtrlXSectionType.Inspect;
                            break;

                        case FormControlMeasurePoint.MeasureSectionType.Controled:
                        case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                            XSectionType = FormCtrlSetup.FormCtrlXSectionType.Control;
                            break;
                    }

                    // Reloads the base data for the new type before the control targets are
                    // rebuilt.
                    this.SetData(this.FormCtrlControl, XSectionType, WorkerType);

                    if (this.XSection != null)
                    {
                        // The cross-section goes through a local copy because a property cannot be
                        // passed by ref; it is written back only when InitialieCtlTarget succeeds.
                        XSection temp = this.XSection;

                        if (this.InitialieCtlTarget(this.XSectionType, this.WorkerType, ref temp))
                        {
                            this.XSection = temp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the reload is shown to the user instead of escaping the event
                // handler.
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region ViewObject & クラス

        /// <summary>
        /// A selector for the worker type; each entry holds a MeasureSectionType value with a
        /// display label.
        /// </summary>
        public class View_WorkerType : ViewObject
        {
            public View_WorkerType()
            {
                // Entries are added in this order, so Controled is the first entry in the list.
                this.StackList.Add(GetSelectItemData(FormControlMeasurePoint.MeasureSectionType.Controled));
                this.StackList.Add(GetSelectItemData(FormControlMeasurePoint.MeasureSectionType.QualityInspection));
                this.StackList.Add(GetSelectItemData(FormControlMeasurePoint.MeasureSectionType.BySupervisor));
                this.StackList.Add(GetSelectItemData(FormControlMeasurePoint.MeasureSectionType.ByInspector));
                ViewControlType = ViewControlType.Select;
            }

            private static SelectItemData GetSelectItemData(FormControlMeasurePoint.MeasureSectionType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            public FormControlMeasurePoint.MeasureSectionType Item
            {
                // The getter casts the selected entry's data, so the selection must hold a
                // MeasureSectionType.
                get { return (FormControlMeasurePoint.MeasureSectionType)this.SelectItemData.Data; }
                set { this.SetData(value, ToString(value)); }
            }

            protected override void OnStackListAdd<T>(T item)
            {
                if (item != null)
                {
                    // The item is unboxed through object, so it has to be a MeasureSectionType
                    // value.
                    var value = (FormControlMeasurePoint.MeasureSectionType)(object)item;
                    SelectItemData data = new SelectItemData(item, ToString(value));
                    this.StackList.Add(data);
                }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(FormControlMeasurePoint.MeasureSectionType sectionType)
            {
                // QualityInspection and Controled get the observation prefix, and the supervisor
                // and inspector types get the inspection prefix. ExtraFormControl gets an empty
                // label, and any other value falls back to the Controled label.
                switch (sectionType)
                {
                    case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                        return "観測 - " + res.SurveyFormCtrlSectionType_QualityInspection;

                    case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                        return "点検 - " + res.SurveyFormCtrlSectionType_BySupervisor;

                    case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                        return "点検 - " + res.SurveyFormCtrlSectionType_ByInspector;

                    case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                        return string.Empty;

                    case FormControlMeasurePoint.MeasureSectionType.Controled:
                    default:
                        return "観測 - " + res.SurveyFormCtrlSectionType_Controled;
                }
            }
        }
        #endregion

        #region メニュー項目
        public enum OptionMenuItem
        {
            Prev, // 前の横断
            Next, // 次の横断
        }

        /// <summary>
        /// The values are declared in the same order in which the PopupMenu property adds its
        /// items.
        /// </summary>
        public enum PopupMenuItem
        {
            Detail, // 詳細
            Edit, // 編集
            Delete, // 削除
        }
        #endregion
    }
}
