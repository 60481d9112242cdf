/*
 * Builds the instrument tab, with model name and serial number text fields plus selections for the
 * registration grade and the EDM target type. All four values are stored in the instrument
 * parameters. The grade is disabled once the current station's setup is done, and both the grade
 * and the target are hidden when the constructor's flag is false. DoWork saves all four values and
 * then writes the text fields' history stacks.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettModelView
    /// </summary>
    public class InitSettModelView : BaseView
    {
        //===================++++++++++++++========================
        #region Property
        bool SetupDone { get; set; }
        /// <summary>
        /// This one flag controls whether both the grade row and the target row are visible.
        /// </summary>
        bool VisibleTarget { get; set; }
        #endregion
        #region ViewList
        public ViewString ViewModel { get; private set; }
        public ViewString ViewSerial { get; private set; }
        public ViewObject ViewRegist { get; private set; }
        public ViewObject ViewTarget { get; private set; }
        #endregion
        #region constructor
        /// <summary>
        /// SetupDone stays false when there is no data center or no current station, so the grade
        /// remains editable.
        /// </summary>
        public InitSettModelView(DataCenter dataCenter, bool visibleFlag)
        {
            if (dataCenter != null && dataCenter.CurrentStation != null)
            {
                SetupDone = dataCenter.CurrentStation.SetupDone;
            }

            VisibleTarget = visibleFlag;
            Initialize();
        }
        #endregion

        #region Initialize

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;

            ViewModel = new ViewString();
            ViewModel.TextMain = Resources.SettingsInstrument_ModelName;
            ViewModel.IsGoneIcon = true;
            // The stack path gives the model field a stored history, and DoWork writes that
            // history with WriteStack.
            ViewModel.StackPath = StackTool.GetStackPath(null, "Common\\Model");
            ViewList.Add(ViewModel);

            ViewSerial = new ViewString();
            ViewSerial.TextMain = Resources.SettingsInstrument_SerialNo;
            ViewSerial.IsGoneIcon = true;
            ViewSerial.StackPath = StackTool.GetStackPath(null, "Common\\SerialNo");
            ViewList.Add(ViewSerial);

            ViewRegist = new ViewObject();
            ViewRegist.ViewControlType = ViewControlType.Select;
            ViewRegist.StackList.Add(new SelectItemData(TSControl.JPGradeType.None, Resources.DataOperationCoordinate_ClassNone));
            ViewRegist.StackList.Add(new SelectItemData(TSControl.JPGradeType.Class1, Resources.UtilityInitSettModel_JPGradeClass1));
            ViewRegist.StackList.Add(new SelectItemData(TSControl.JPGradeType.Class2, Resources.UtilityInitSettModel_JPGradeClass2));
            ViewRegist.StackList.Add(new SelectItemData(TSControl.JPGradeType.Class3, Resources.UtilityInitSettModel_JPGradeClass3));
            ViewRegist.TextMain = Resources.UtilityInitSettModel_Regist;
            ViewRegist.IsGoneIcon = true;
            ViewList.Add(ViewRegist);

            ViewTarget = new ViewObject();
            ViewTarget.ViewControlType = ViewControlType.Select;
            // The target values 1, 2 and 4 are stored as the integer TypeEDMTarge.
            ViewTarget.StackList.Add(new SelectItemData(1, Resources.TargetSet_TargetTypePrism));
            ViewTarget.StackList.Add(new SelectItemData(2, Resources.TargetSet_TargetTypeDirectReflection));
            ViewTarget.StackList.Add(new SelectItemData(4, Resources.TargetSet_TargetTypeRefSheet));
            ViewTarget.TextMain = Resources.TargetSet_Target;
            ViewTarget.IsGoneIcon = true;
            ViewList.Add(ViewTarget);
        }
        #endregion
        //===================++++++++++++++========================
        #region InitializeView
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Model; }
        }
        public override void OnInitialzeView()
        {
            var prmIO = new InstrumentPrmIO();
            prmIO.Read();
            ViewModel.Item = prmIO.ModelName;
            ViewSerial.Item = prmIO.SerialNo;
            ViewRegist.SelectItemData.Data = prmIO.TypeJPGrade;
            // Once the station setup is done the grade can no longer be changed here.
            ViewRegist.Enabled = !SetupDone;
            ViewTarget.SelectItemData.Data = prmIO.TypeEDMTarge;
            ViewRegist.Visible = VisibleTarget;
            ViewTarget.Visible = VisibleTarget;
        }
        #endregion
        #region Execute

        public void DoWork()
        {
            // The store is read first, so instrument fields not shown here are kept.
            var prmIO = new InstrumentPrmIO();
            prmIO.Read();
            prmIO.ModelName = ViewModel.Item;
            prmIO.SerialNo = ViewSerial.Item;
                // The grade and the target are written even when their rows are hidden or
                // disabled. In that case they carry the values OnInitialzeView loaded, so the
                // stored values are written back unchanged.
                prmIO.TypeJPGrade = (TSControl.JPGradeType)ViewRegist.SelectItemData.Data;
                int val = Convert.ToInt32(ViewTarget.SelectItemData.Data);
                prmIO.TypeEDMTarge = val;
            prmIO.Write();
            // The history stacks are written after the parameter file, using the text that was
            // just saved.
            ViewModel.WriteStack();
            ViewSerial.WriteStack();
        }
        #endregion
        //===================++++++++++++++========================
        #region Factory method
        #endregion
        #region override
        #endregion


    }
}
