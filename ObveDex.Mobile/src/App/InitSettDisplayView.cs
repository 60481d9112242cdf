/*
 * Builds the display-rounding tab for angles and distances, with choices that depend on the
 * current angle and distance units. OnInitialzeView selects the current ConstantData rounding
 * values, and DoWork writes the selections straight back to ConstantData without any parameter
 * file. For metres the distance items are in millimetres, and both methods convert between the
 * item scale and the stored scale.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Class that InitSettDisplayView
    /// </summary>
    public class InitSettDisplayView : BaseView
    {
        //===================++++++++++++++========================
        #region Property
       
        #endregion
        #region ViewList
        public ViewObject ViewAngle { get; private set; }
        /// <summary>
        /// For metres the item values are in the distance unit divided by 1000. For example, the
        /// item 1 is stored as 0.001. For feet the item values are stored as they are.
        /// </summary>
        public ViewObject ViewDistance { get; private set; }
        #endregion

        /// <summary>
        /// Title of every tab container.
        /// </summary>
        public static string TabName
        {
            get { return Resources.UtilityInitSettTab_Disp; }
        }
        //===================++++++++++++++========================
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InitSettDisplayView"/> class.
        /// </summary>
        public InitSettDisplayView()
        {
            Initialize();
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

            ViewAngle = new ViewObject();
            ViewAngle.ViewControlType = ViewControlType.Select;
            // The angle choices follow the current angle unit. An AngleUnit outside DMS, Gon and
            // Mil leaves the list empty.
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.DMS:
                    ViewAngle.StackList.Add(new SelectItemData(1, "1\""));
                    ViewAngle.StackList.Add(new SelectItemData(5, "5\""));
                    ViewAngle.StackList.Add(new SelectItemData(10, "10\""));
                    break;
                case AngleUnit.Gon:
                    ViewAngle.StackList.Add(new SelectItemData(0.0002, "0.2mg"));
                    ViewAngle.StackList.Add(new SelectItemData(0.001, "1mg"));
                    ViewAngle.StackList.Add(new SelectItemData(0.002, "2mg"));
                    break;
                case AngleUnit.Mil:
                    ViewAngle.StackList.Add(new SelectItemData(0.005, "0.005M"));
                    ViewAngle.StackList.Add(new SelectItemData(0.02, "0.02M"));
                    ViewAngle.StackList.Add(new SelectItemData(0.05, "0.05M"));
                    break;
            }
            ViewAngle.TextMain = Resources.UtilityInitSettDisplay_Angle;
            ViewAngle.IsGoneIcon = true;
            ViewList.Add(ViewAngle);

            ViewDistance = new ViewObject();
            ViewDistance.ViewControlType = ViewControlType.Select;
            // Metre choices are given in millimetres, and both feet variants are given in feet. A
            // unit outside these three leaves the list empty.
            switch (ConstantData.DistanceUnit)
            {
                case DistanceUnit.Meter:
                    ViewDistance.StackList.Add(new SelectItemData(0.1, "0.1mm"));
                    ViewDistance.StackList.Add(new SelectItemData(1, "1mm"));
                    break;
                case DistanceUnit.IFeet:
                    ViewDistance.StackList.Add(new SelectItemData(0.0001, "0.0001 f"));
                    ViewDistance.StackList.Add(new SelectItemData(0.001, "0.001 f"));
                    break;
                case DistanceUnit.UFeet:
                    ViewDistance.StackList.Add(new SelectItemData(0.0001, "0.0001 F"));
                    ViewDistance.StackList.Add(new SelectItemData(0.001, "0.001 F"));
                    break;
            }
            ViewDistance.TextMain = Resources.UtilityInitSettDisplay_Distance;
            ViewDistance.IsGoneIcon = true;
            ViewList.Add(ViewDistance);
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
            // AngleRound is used as the selection value directly, so it has to equal one of the
            // item values added for the current unit.
            ViewAngle.SelectItemData.Data = ConstantData.AngleRound;
            // For metres, scaled by 1000 to the item scale. For example, a stored 0.0001 becomes 0.1, which
            // selects "0.1mm".
            ViewDistance.SelectItemData.Data = ConstantData.DistanceUnit == DistanceUnit.Meter
                ? (double)(ConstantData.DistanceCoordinateRound * 1000)
                : (double)ConstantData.DistanceCoordinateRound;
        }
        #endregion
        #region Execute

        /// <summary>
        /// The base on base view.
        /// </summary>
        public void DoWork()
        {
            ConstantData.AngleRound = Convert.ToDouble(ViewAngle.SelectItemData.Data);
            // For metres this reverses the scaling in OnInitialzeView: the item 0.1 is stored as
            // 0.0001. Feet values are stored as they are, so 0.001 stays 0.001.
            ConstantData.DistanceCoordinateRound = ConstantData.DistanceUnit == DistanceUnit.Meter
                ? Convert.ToDouble(ViewDistance.SelectItemData.Data) / 1000
                : Convert.ToDouble(ViewDistance.SelectItemData.Data);
        }

        #endregion
        //===================++++++++++++++========================
        #region Factory method

        #endregion
        #region override
        #endregion


    }
}
