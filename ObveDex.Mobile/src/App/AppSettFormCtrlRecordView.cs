/*
 * Edits the strings used for each form-control section type, where those strings are attached, and
 * whether coordinates are saved. Initialize builds five text fields under one header, a three-way
 * position selector and a switch. OnInitialzeView loads them from FormCtrlPrmIO, and DoWork writes
 * them back after a fresh read so that the tolerance values in the same object are kept.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlRecordView : BaseView
    {
        public AppSettFormCtrlRecordView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            // The header covers the five text fields that follow; the selector and the switch come
            // after them with no header of their own.
            var viewTitle1 = new ViewTitle() { TextMain = "追加点名", IsGoneIcon = true };
            ViewList.Add(viewTitle1);

            // Each text field is labelled with the resource for its section type. The last one
            // reuses the generic "other" label from the communications resources.
            ViewControled = new ViewString();
            {
                var view = ViewControled;
                view.TextMain = Properties.Resources.SurveyFormCtrlSectionType_Controled;
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewControled);
            ViewQuality = new ViewString();
            {
                var view = ViewQuality;
                view.TextMain = Properties.Resources.SurveyFormCtrlSectionType_QualityInspection;
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewQuality);
            ViewBySupervisor = new ViewString();
            {
                var view = ViewBySupervisor;
                view.TextMain = Properties.Resources.SurveyFormCtrlSectionType_BySupervisor;
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewBySupervisor);
            ViewInspector = new ViewString();
            {
                var view = ViewInspector;
                view.TextMain = Properties.Resources.SurveyFormCtrlSectionType_ByInspector;
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewInspector);
            ViewExtra = new ViewString();
            {
                var view = ViewExtra;
                view.TextMain = Properties.Resources.CommunicationsEDMType_Other;
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewExtra);

            // Data holds a boxed FormCtrlPrmIO.Position. Head and Tail name the two ends where the
            // text can go, and None turns the addition off.
            ViewAdd = new ViewObject();
            {
                var view = ViewAdd;
                view.ViewControlType = ViewControlType.Select;
                view.TextMain = "追加方法";
                view.IsGoneIcon = true;
                view.StackList.Add(new SelectItemData(FormCtrlPrmIO.Position.Head, "接頭"));
                view.StackList.Add(new SelectItemData(FormCtrlPrmIO.Position.Tail, "接尾"));
                view.StackList.Add(new SelectItemData(FormCtrlPrmIO.Position.None, "なし"));
            }
            ViewList.Add(ViewAdd);

            // Unlike the fields above, this switch leaves IsGoneIcon unset.
            ViewRecord = new ViewBool();
            {
                var view = ViewRecord;
                view.TextMain = Properties.Resources.ViewTitle_SaveCoord;
            }
            ViewList.Add(ViewRecord);
        }

        public ViewString ViewControled { get; private set; }
        public ViewString ViewQuality { get; private set; }
        public ViewString ViewBySupervisor { get; private set; }
        public ViewString ViewInspector { get; private set; }
        public ViewString ViewExtra { get; private set; }
        public ViewObject ViewAdd { get; private set; }
        public ViewBool ViewRecord { get; private set; }

        /// <summary>
        /// The strings are assigned as stored, so a null or empty value shows as whatever
        /// ViewString shows for it.
        /// </summary>
        public override void OnInitialzeView()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                ViewControled.Item = io.StringControled;
                ViewQuality.Item = io.StringQualityInspection;
                ViewBySupervisor.Item = io.StringBySupervisor;
                ViewInspector.Item = io.StringByInspector;
                ViewExtra.Item = io.StringExtraFormControl;
                // The loaded AddPosition becomes the selected data and picks one of the three
                // entries added in Initialize.
                ViewAdd.SelectItemData.Data = io.AddPosition;
                ViewRecord.Item = io.SaveCoordinate;
            }

        }

        /// <summary>
        /// Same pattern as the other form-control views: read the shared FormCtrlPrmIO, overwrite
        /// the seven values this screen owns, then write the whole object.
        /// </summary>
        public void DoWork()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                io.StringControled = ViewControled.Item;
                io.StringQualityInspection = ViewQuality.Item;
                io.StringBySupervisor = ViewBySupervisor.Item;
                io.StringByInspector = ViewInspector.Item;
                io.StringExtraFormControl = ViewExtra.Item;
                // The unboxing cast expects a Position in Data, which holds as long as the stack
                // entries and the loaded value are both Position values.
                io.AddPosition = (FormCtrlPrmIO.Position)ViewAdd.SelectItemData.Data;
                io.SaveCoordinate = ViewRecord.Item;
            }
            io.Write();
        }


    }
}
