/*
 * Builds the coordinate settings tab, with one choice for the coordinate system label and one for
 * the axis order, and keeps both in the stored coordinate parameters. OnInitialzeView loads the
 * stored values into the two selections. DoWork reads the store, overwrites the two chosen values,
 * derives the axis direction from the label and writes the store back.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettCoordView
    /// </summary>
    public class InitSettCoordView : BaseView
    {
        //===================++++++++++++++========================
        #region Property

        #endregion
        #region ViewList
        public ViewObject ViewCoordSys { get; private set; }
        public ViewObject ViewOrder { get; private set; }
        #endregion

        /// <summary>
        /// Title of every tab container.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Coord; }
        }
        //===================++++++++++++++========================
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InitSettCoordView"/> class.
        /// </summary>
        public InitSettCoordView()
        {
            Initialize();
        }

        //===================++++++++++++++========================
        #region Initialize
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // ViewList is rebuilt here, and the rows appear in the order they are added below:
            // coordinate system first, then order.
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = Resources.MainMenu_Utility_InitSett;

            // Each SelectItemData pairs a stored TypeLabel value with its display text, so the
            // selection's Data is the enum value that DoWork casts back.
            ViewCoordSys = new ViewObject();
            ViewCoordSys.ViewControlType = ViewControlType.Select;
            ViewCoordSys.StackList.Add(new SelectItemData(CoordinatePrmIO.TypeLabel.XYZ,
                Resources.UtilityInitSettCoord_CoordSysSurveyXYZ));
            ViewCoordSys.StackList.Add(new SelectItemData(CoordinatePrmIO.TypeLabel.NEH,
                Resources.UtilityInitSettCoord_CoordSysSurveyNEZ));
            ViewCoordSys.StackList.Add(new SelectItemData(CoordinatePrmIO.TypeLabel.YXZ,
                Resources.UtilityInitSettCoord_CoordSysMathXYZ));
            ViewCoordSys.TextMain = Resources.UtilityInitSettCoord_CoordSys;
            ViewCoordSys.IsGoneIcon = true;
            ViewList.Add(ViewCoordSys);

            // Offers two axis orders, XYZ and ZXY, stored as TypeCoordZOrder values.
            ViewOrder = new ViewObject();
            ViewOrder.ViewControlType = ViewControlType.Select;
            ViewOrder.StackList.Add(new SelectItemData(CoordinatePrmIO.TypeCoordZOrder.XYZ,
                Resources.UtilityInitSettCoord_OrderXYZ));
            ViewOrder.StackList.Add(new SelectItemData(CoordinatePrmIO.TypeCoordZOrder.ZXY,
                Resources.UtilityInitSettCoord_OrderZXY));
            ViewOrder.TextMain = Resources.UtilityInitSettCoord_Order;
            ViewOrder.IsGoneIcon = true;
            ViewList.Add(ViewOrder);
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
            // Reads the stored parameters fresh on each call, so the selections show what was last
            // written and not values kept in this view.
            var coordinatePrm = new CoordinatePrmIO();
            coordinatePrm.Read();
            ViewCoordSys.SelectItemData.Data = coordinatePrm.DspLabel;
            ViewOrder.SelectItemData.Data = coordinatePrm.CoordListOrder;
        }
        #endregion
        #region Execute

        /// <summary>
        /// The base on base view.
        /// </summary>
        public void DoWork()
        {
            // The store is read before it is changed, so that fields this tab does not edit are
            // written back unchanged.
            var coordinatePrm = new CoordinatePrmIO();
            coordinatePrm.Read();
            coordinatePrm.DspLabel = (CoordinatePrmIO.TypeLabel)ViewCoordSys.SelectItemData.Data;
            coordinatePrm.CoordListOrder = (CoordinatePrmIO.TypeCoordZOrder)ViewOrder.SelectItemData.Data;
            // Order follows the label: XYZ and NEH give Ascending and YXZ gives Descending. A
            // label outside these three leaves Order as it was read.
            switch (coordinatePrm.DspLabel)
            {
                case CoordinatePrmIO.TypeLabel.XYZ:
                    coordinatePrm.Order = CoordinatePrmIO.TypeCoordNEOrder.Ascending;
                    break;
                case CoordinatePrmIO.TypeLabel.YXZ:
                    coordinatePrm.Order = CoordinatePrmIO.TypeCoordNEOrder.Descending;
                    break;
                case CoordinatePrmIO.TypeLabel.NEH:
                    coordinatePrm.Order = CoordinatePrmIO.TypeCoordNEOrder.Ascending;
                    break;
            }
            // Nothing is persisted until this call, so leaving the tab without DoWork discards the
            // selections.
            coordinatePrm.Write();
        }

        #endregion
        //===================++++++++++++++========================
        #region Factory method

        #endregion
        #region override
        #endregion


    }
}
