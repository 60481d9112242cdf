/*
 * Form for the work details of a form-inspection run: a work name, a measure-section choice, a
 * worker name and a note, each a view object in ViewList. OnInitialzeView sets the work name and
 * fills the section choices, which depend on the FormCtrlXSectionType passed to the constructor.
 * Changing the selection loads the last stored worker and note for that choice through
 * FormCtrlControl.GetLastInfo. DoWork shows any warnings, stores the entered values in the
 * DataCenter through FormCtrlControl, and writes the three text fields to their stacks.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// フォーム検測
    /// </summary>
    public class SurveyFormCtrlWorkerTypeView : BaseView
    {
        #region コンストラクタ
        /// <summary>
        /// Both values are kept because OnInitialzeView and the selection handler read them later.
        /// </summary>
        public SurveyFormCtrlWorkerTypeView(DataCenter dataCenter,FormCtrlSetup.FormCtrlXSectionType workerType)
        {
            this.DataCenter = dataCenter;
            this.WorkerType = workerType;
            Initialze(workerType);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter
        {
            set;
            get;
        }
        private FormCtrlSetup.FormCtrlXSectionType WorkerType
        {
            set;
            get;
        }
        /// <summary>
        /// [変数.初期化]
        /// </summary>
        private void Initialze(FormCtrlSetup.FormCtrlXSectionType workerType)
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = FormCtrlSetup.GetViewTitle(workerType);
            LayoutType = LayoutType.Normal;

            ViewWorkName = new ViewString();
            ViewWorkName.TextMain = "工事名";
            // StackPath sets where WriteStack saves each entered text. The worker path is under
            // Common, while the work-name and note paths are under FormCtrl.
            ViewWorkName.StackPath = StackTool.GetStackPath(null, "FormCtrl\\WorkName");
            ViewList.Add(ViewWorkName);

            // ワーカータイプ
            ViewWorkerType = new View_WorkerType();
            ViewWorkerType.TextMain = "観測者タイプ";
            // Each selection change refills the worker name and note from the last info stored for
            // the chosen section type.
            ViewWorkerType.SelectedChanged += new EventHandler(viewWorkerType_SelectedChanged);
            ViewList.Add(ViewWorkerType);

            ViewWorker = new ViewString();
            ViewWorker.TextMain = "観測者名";
            ViewWorker.StackPath = StackTool.GetStackPath(null, "Common\\Worker");
            ViewList.Add(ViewWorker);

            ViewWorkNote = new ViewString();
            ViewWorkNote.TextMain = "備考";
            ViewWorkNote.StackPath = StackTool.GetStackPath(null, "FormCtrl\\Note");
            ViewList.Add(ViewWorkNote);
        }
        #endregion

        #region 情報変更
        /// <summary>
        /// 観測者変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewWorkerType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                string worker = string.Empty;
                string workNote = string.Empty;

                // The fields are overwritten only when GetLastInfo returns true. Otherwise
                // whatever the user typed stays.
                if (FormCtrlControl.GetLastInfo(DataCenter, ViewWorkerType.Item, ref worker, ref workNote))
                {
                    ViewWorker.Item = worker;
                    ViewWorkNote.Item = workNote;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 工事名
        /// </summary>
        public ViewString ViewWorkName
        {
            get;
            private set;
        }
        /// <summary>
        /// 観測者タイプ
        /// </summary>
        public View_WorkerType ViewWorkerType
        {
            get;
            private set;
        }
        public class View_WorkerType : ViewObject
        {
            public View_WorkerType()
            {
                ViewControlType = ViewControlType.Select;
            }
            /// <summary>
            /// The getter casts the selected item's data back to the enum. Entries added through
            /// OnStackListAdd hold that enum as their data.
            /// </summary>
            public FormControlMeasurePoint.MeasureSectionType Item
            {
                get
                {
                    return (FormControlMeasurePoint.MeasureSectionType)SelectItemData.Data;
                }
                set
                {
                    SetData(value, ToString(value));
                }
            }

            protected override void OnStackListAdd<T>(T item)
            {
                // Boxing to object allows the null check on a generic T. Null items are skipped
                // and never reach the list.
                object obj = item;
                if (obj != null)
                {
                    FormControlMeasurePoint.MeasureSectionType data = (FormControlMeasurePoint.MeasureSectionType)obj;
                    SelectItemData selectItemData = new SelectItemData(obj, ToString(data));
                    StackList.Add(selectItemData);
                }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// 出力用テキスト
            /// </summary>
            /// <param name="sectionType"></param>
            /// <returns></returns>
            private static string ToString(FormControlMeasurePoint.MeasureSectionType sectionType)
            {
                // ExtraFormControl, used by the User case where the selector is hidden, gets an
                // empty label. Any value not listed falls back to the Controled label.
                switch (sectionType)
                {
                    case FormControlMeasurePoint.MeasureSectionType.Controled:
                        return Properties.Resources.SurveyFormCtrlSectionType_Controled;
                    case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                        return Properties.Resources.SurveyFormCtrlSectionType_QualityInspection;
                    case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                        return Properties.Resources.SurveyFormCtrlSectionType_BySupervisor;
                    case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                        return Properties.Resources.SurveyFormCtrlSectionType_ByInspector;
                    case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                        return string.Empty;
                }
                return Properties.Resources.SurveyFormCtrlSectionType_Controled;
            }
        }
        /// <summary>
        /// 観測者名
        /// </summary>
        public ViewString ViewWorker
        {
            get;
            private set;
        }
        /// <summary>
        /// 備考
        /// </summary>
        public ViewString ViewWorkNote
        {
            get;
            private set;
        }

        public FormCtrlControl.WorkInfo WorkInfo
        {
            get
            {
                // A new WorkInfo is built on every read from the current field values, so it
                // includes edits made since the last read.
                FormCtrlControl.WorkInfo workinfo = new FormCtrlControl.WorkInfo();
                workinfo.SetData(ViewWorker.Item,ViewWorkerType.Item,ViewWorkName.Item,ViewWorkNote.Item);
                return workinfo;
            }
        }
        #endregion

        #region インタフェース
        /// <summary>
        /// 入力内容を確認し、観測情報を設定
        /// </summary>
        public async Task<bool> DoWork()
        {
            // CheckInputData is given Control here, so its QualityInspection warning is shown
            // whenever QualityInspection is selected.
            if (await CheckInputData(this.DataCenter, FormCtrlSetup.FormCtrlXSectionType.Control, ViewWorkerType.Item))
            {
                // 情報をデータセンターに設定
                SetFormControlMeasureInfomation(this.DataCenter, this.ViewWorker.Item, this.ViewWorkerType.Item, this.ViewWorkName.Item, this.ViewWorkNote.Item);
                // The stacks are written only after the information is stored. ViewWorkerType has
                // no stack path in this class and is not written.
                ViewWorkName.WriteStack();
                ViewWorker.WriteStack();
                ViewWorkNote.WriteStack();
                return true;
            }

            return false;
        }
        /// <summary>
        /// データセンターに横断情報計測の情報を設定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="worker"></param>
        /// <param name="workerType"></param>
        /// <param name="workName"></param>
        /// <param name="workNote"></param>
        /// <returns></returns>
        private static bool SetFormControlMeasureInfomation(DataCenter dataCenter, string worker, FormControlMeasurePoint.MeasureSectionType workerType, string workName, string workNote)
        {
            // With a null DataCenter nothing is stored and false is returned. DoWork ignores this
            // result and still returns true.
            if (dataCenter != null)
            {
                FormCtrlControl formCtrlControl = new FormCtrlControl(dataCenter);
                FormCtrlControl.WorkInfo workInfo = new FormCtrlControl.WorkInfo();
                workInfo.Worker = worker;
                workInfo.WorkerType = workerType;
                workInfo.WorkName = workName;
                workInfo.WorkNote = workNote;
                formCtrlControl.SetFormCtrlMeasureInfomation(workInfo);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 入力内容を確認し、必要に応じて警告を表示
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="formCtrlXSectionType"></param>
        /// <param name="measureSectionType"></param>
        /// <returns></returns>
        private static async Task<bool> CheckInputData(DataCenter dataCenter,FormCtrlSetup.FormCtrlXSectionType formCtrlXSectionType, FormControlMeasurePoint.MeasureSectionType measureSectionType)
        {
            // A Muramasa job type only brings up a warning. The checks go on after it.
            if (dataCenter.JobInfo.JobType == ObveDex.Mobile.DBManager.JobType.Muramasa)
            {
                await MesBox.ShowWarningAsync(Properties.Resources.SurveyFormCtrlMessage_StartNormalJob);
            }
            switch (formCtrlXSectionType)
            {
                case FormCtrlSetup.FormCtrlXSectionType.Control:
                    if (measureSectionType == FormControlMeasurePoint.MeasureSectionType.QualityInspection)
                    {
                        await MesBox.ShowWarningAsync(Properties.Resources.SurveyFormCtrlMessage_QualityInspection);
                    }
                    break;
                case FormCtrlSetup.FormCtrlXSectionType.Inspect:
                    break;
            }
            // Every path returns true, so these warnings inform the user but never stop DoWork.
            return true;
        }

        public override void OnInitialzeView()
        {
            ViewString viewWorkName = ViewWorkName;
            // Both setters depend on state from the constructor: the work name needs DataCenter
            // and the section list needs WorkerType.
            SetViewWorkName(DataCenter, ref viewWorkName);

            View_WorkerType viewWorkerType = ViewWorkerType;
            SetViewWorkerType(WorkerType, ref viewWorkerType);
        }
        /// <summary>
        /// 工事名を設定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="viewWorkName"></param>
        /// <returns></returns>
        private static bool SetViewWorkName(DataCenter dataCenter, ref ViewString viewWorkName)
        {
            if (dataCenter != null && dataCenter.JobInfo != null)
            {
                string text = string.Empty;
                bool readState = false;
                // From schema version 400 onward, the name comes from the structure type and the
                // field is made read-only. For older schemas, the field is set to empty and stays
                // editable.
                if (dataCenter.JobInfo.SchemaVersion >= 400)
                {
                    text = FormCtrlSetup.GetWorkNameFromStructureType(dataCenter);
                    readState = true;
                }

                viewWorkName.Item = text;
                viewWorkName.ReadOnly = readState;
                return true;
            }
            // Without a DataCenter or JobInfo, the field is left as it was and false is returned.
            return false;
        }
        /// <summary>
        /// 計測区分を設定
        /// </summary>
        /// <param name="workerType"></param>
        /// <param name="viewWorkerType"></param>
        /// <returns></returns>
        private static bool SetViewWorkerType(FormCtrlSetup.FormCtrlXSectionType workerType, ref View_WorkerType viewWorkerType)
        {
            if (viewWorkerType != null)
            {
                // Visible is set back to true first, so only the User case ends up hidden.
                viewWorkerType.Visible = true;
                List<FormControlMeasurePoint.MeasureSectionType> measureSectionTypeList = new List<FormControlMeasurePoint.MeasureSectionType>();

                // Control offers Controled and QualityInspection. Inspect offers BySupervisor and
                // ByInspector. User adds only ExtraFormControl and hides the selector, so Item
                // still gives WorkInfo a value. Any other type adds nothing.
                switch (workerType)
                {
                    case FormCtrlSetup.FormCtrlXSectionType.Control:
                        measureSectionTypeList.Add(FormControlMeasurePoint.MeasureSectionType.Controled);
                        measureSectionTypeList.Add(FormControlMeasurePoint.MeasureSectionType.QualityInspection);
                        viewWorkerType.AddRange<FormControlMeasurePoint.MeasureSectionType>(measureSectionTypeList);
                        viewWorkerType.SelectFirstStackList();
                        break;
                    case FormCtrlSetup.FormCtrlXSectionType.Inspect:
                        measureSectionTypeList.Add(FormControlMeasurePoint.MeasureSectionType.BySupervisor);
                        measureSectionTypeList.Add(FormControlMeasurePoint.MeasureSectionType.ByInspector);
                        viewWorkerType.AddRange<FormControlMeasurePoint.MeasureSectionType>(measureSectionTypeList);
                        viewWorkerType.SelectFirstStackList();
                        break;
                    case FormCtrlSetup.FormCtrlXSectionType.User:
                        viewWorkerType.Visible = false;
                        measureSectionTypeList.Add(FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
                        viewWorkerType.AddRange<FormControlMeasurePoint.MeasureSectionType>(measureSectionTypeList);
                        viewWorkerType.SelectFirstStackList();
                        break;
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
