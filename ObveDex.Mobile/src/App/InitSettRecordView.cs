/*
 * Builds the recording tab, with a point-number increment, a display-code toggle and a
 * record-guide toggle. The increment comes from the name parameters, and the two toggles come from
 * the import and export parameters. OnInitialzeView reads both stores into the rows, and DoWork
 * reads both again, applies the row values and writes each store.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettRecordView
    /// </summary>
    public class InitSettRecordView : BaseView
    {
        //===================++++++++++++++========================
        #region Property
        bool VisibleGuide { get; set; }
        #endregion
        #region ViewList
        public ViewObject ViewIncrease { get; private set; }
        public ViewBool ViewDisplayCode { get; private set; }
        public ViewBool ViewGuide { get; private set; }
        #endregion

        /// <summary>
        /// Title of every tab container.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Record; }
        }
        //===================++++++++++++++========================
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InitSettRecordView"/> class.
        /// </summary>
        public InitSettRecordView(bool visibleFlag)
        {
            Initialize();
            // VisibleGuide is set after Initialize because only OnInitialzeView reads it, to show
            // or hide the guide row.
            VisibleGuide = visibleFlag;
        }

        #region Initialize

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;

            ViewIncrease = new ViewObject();
            ViewIncrease.ViewControlType = ViewControlType.Select;
            ViewIncrease.StackList.AddRange(GetIncreaseEnumerable());
            ViewIncrease.TextMain = Resources.UtilityInitSettRecord_PointIncrease;
            ViewIncrease.IsGoneIcon = true;
            ViewList.Add(ViewIncrease);

            ViewDisplayCode = new ViewBool();
            ViewDisplayCode.TextMain = Resources.UtilityInitSettRecord_DisplayCode;
            ViewDisplayCode.IsGoneIcon = true;
            ViewList.Add(ViewDisplayCode);

            ViewGuide = new ViewBool();
            ViewGuide.TextMain = Resources.UtilityInitSettRecord_Guide;
            ViewGuide.IsGoneIcon = true;
            ViewList.Add(ViewGuide);
        }
        /// <summary>
        /// Sixteen fixed increments, from -1000 to 1000 with no zero. Each item's display text is
        /// its own number.
        /// </summary>
        private IEnumerable<SelectItemData> GetIncreaseEnumerable()
        {
            List<SelectItemData> list = new List<SelectItemData>();
            list.Add(new SelectItemData(-1000, "-1000"));
            list.Add(new SelectItemData(-500, "-500"));
            list.Add(new SelectItemData(-100, "-100"));
            list.Add(new SelectItemData(-50, "-50"));
            list.Add(new SelectItemData(-10, "-10"));
            list.Add(new SelectItemData(-5, "-5"));
            list.Add(new SelectItemData(-2, "-2"));
            list.Add(new SelectItemData(-1, "-1"));
            list.Add(new SelectItemData(1, "1"));
            list.Add(new SelectItemData(2, "2"));
            list.Add(new SelectItemData(5, "5"));
            list.Add(new SelectItemData(10, "10"));
            list.Add(new SelectItemData(50, "50"));
            list.Add(new SelectItemData(100, "100"));
            list.Add(new SelectItemData(500, "500"));
            list.Add(new SelectItemData(1000, "1000"));
            return list;
        }
        #endregion
        #endregion
        //===================++++++++++++++========================
        #region InitializeView
        /// <summary>
        /// Called when [initialize view].
        /// </summary>
        public override void OnInitialzeView()
        {
            var namePrm = new NamePrmIO();
            var inout = new InportExportPrmIO();
            namePrm.Read();
            inout.Read();
            // The stored Increment selects the matching item, so a value outside this list matches
            // no choice.
            ViewIncrease.SelectItemData.Data = namePrm.Increment;
            ViewDisplayCode.Item = inout.DspCode;
            ViewGuide.Item = inout.RecordGuide;
            // The guide value is still loaded and saved while its row is hidden.
            ViewGuide.Visible = VisibleGuide;
        }
        #endregion
        #region Execute

        /// <summary>
        /// The base on base view.
        /// </summary>
        public void DoWork()
        {
            var namePrm = new NamePrmIO();
            var inout = new InportExportPrmIO();
            namePrm.Read();
            inout.Read();
            // Convert.ToInt32 turns the selected item value back into the int the name parameters
            // store.
            int inc = Convert.ToInt32(ViewIncrease.SelectItemData.Data);
            namePrm.Increment = inc;
            inout.DspCode = ViewDisplayCode.Item;
            inout.RecordGuide = ViewGuide.Item;
            // The two stores are written one after the other, so a failure in the second write
            // leaves the first already saved.
            namePrm.Write();
            inout.Write();
        }

        #endregion
        //===================++++++++++++++========================
        #region Factory method
        #endregion
        #region override
        #endregion


    }
}
