/*
 * Builds the GNSS calibration submenu. The constructor sets up the view and stores the
 * GNSSControl. Each OnInitialzeView call then refills ViewList through AddMenuItem, which reads
 * that stored control's antenna ID to decide whether the IMU entry appears.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Calibration submenu; the IMU bubble item is added only for antenna ID 610.
    /// </summary>
    public class UtilityCalibrationSubMenuView : BaseView
    {
        public UtilityCalibrationSubMenuView(GNSSControl gnssControl)
        {
            this.Initialize();
            this.GNSSControl = gnssControl;
        }

        void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();
            this.ViewTitle = Properties.Resources.MainMenu_GNSSCalibration;
            this.LayoutType = LayoutType.SubMenu;
        }

        public GNSSControl GNSSControl { get; set; }


        /// <summary>
        /// Each alias shares its value with the short name, so either spelling compares equal;
        /// MechanicalMisalignmentReset has no alias.
        /// </summary>
        public enum MenuItem
        {
            Bubble,
            IMUBubble,
            MechanicalMisalignment,
            MechanicalMisalignmentReset,
            Bias,
            // Names the Android screens use.
            TiltSensorCalibration = Bubble,
            IMUTiltSensorCalibration = IMUBubble,
            MechanicalMisalignmentAngleCalibration = MechanicalMisalignment,
            BiasCalibration = Bias,
        }


        public override void OnInitialzeView()
        {
            // A property cannot be passed by ref, so the list is copied to a local; AddMenuItem
            // never reassigns it, so its items land in ViewList itself.
            var list = this.ViewList;
            AddMenuItem(ref list);
        }

        void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list is not null)
            {
                // Clearing first keeps repeated initialisation from duplicating entries.
                list.Clear();
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Bubble_Cailb, AppResources.UtilityTiltSensorCalibration_Title, MenuItem.Bubble, ref list);
                
                // Throws if GNSSControl or its InstInformation is null, since neither is checked
                // here.
                if(this.GNSSControl.InstInformation.AntennaID == 610)
                {
                    ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Bubble_CailbIMU, AppResources.UtilityIMUTiltSensorCalibration_Title, MenuItem.IMUBubble, ref list);
                }
            }
        }
    }
}
