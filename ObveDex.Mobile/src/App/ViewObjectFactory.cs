/*
 * Two select-list view objects: a measurement mode picker and a bubble sensitivity picker. Each
 * keeps its chosen enum value in SelectItemData.Data and shows text from its own ToString mapping.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    public class View_MeasureMode : ViewObject
    {
        public View_MeasureMode(GNSSControl gnssControl)
        {
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.MeasureMode.Normal, ToString(MeasureSettingGNSSPrmIO.MeasureMode.Normal)));
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.MeasureMode.Bubble, ToString(MeasureSettingGNSSPrmIO.MeasureMode.Bubble)));
            // IMU mode is offered only when a GNSS control is present, its antenna ID is 610, and
            // its inertial navigation mode is SurveyPole. Otherwise only Normal and Bubble are
            // listed.
            if (gnssControl != null && gnssControl.InstInformation.AntennaID == 610 && gnssControl.GetInertialNavigationMode() == GNSSControl.InertialNavigationMode.SurveyPole)
            {
                StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.MeasureMode.IMU, ToString(MeasureSettingGNSSPrmIO.MeasureMode.IMU)));
            }
            TextMain = Properties.Resources.ViewTitle_MeasureStart;
            // Defaults to Normal, which is always in the list.
            Item = MeasureSettingGNSSPrmIO.MeasureMode.Normal;
            ViewControlType = ViewControlType.Select;
        }
        public MeasureSettingGNSSPrmIO.MeasureMode Item
        {
            get { return (MeasureSettingGNSSPrmIO.MeasureMode)SelectItemData.Data; }
            // The setter stores the value together with its display text.
            set { SetData(value, ToString(value)); }
        }
        
        public override string ToString()
        {
            return SelectItemData.Text;
        }

        /// <summary>
        /// Any value without a case maps to an empty string.
        /// </summary>
        static string ToString(MeasureSettingGNSSPrmIO.MeasureMode input)
        {
            switch (input)
            {
                case MeasureSettingGNSSPrmIO.MeasureMode.Normal:
                    return Properties.Resources.Common_Normal;
                case MeasureSettingGNSSPrmIO.MeasureMode.Bubble:
                    return Properties.Resources.Common_Bubble;
                case MeasureSettingGNSSPrmIO.MeasureMode.IMU:
                    return Properties.Resources.Common_IMU;
            }
            return string.Empty;
        }
    }

    public class View_BubbleSence : ViewObject
    {
        public View_BubbleSence()
        {
            // Offers 20, 40, 60 and 80 minutes. Sense8min has a label below but is not added to
            // the list.
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.Bubble.Sense20min, ToString(MeasureSettingGNSSPrmIO.Bubble.Sense20min)));
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.Bubble.Sense40min, ToString(MeasureSettingGNSSPrmIO.Bubble.Sense40min)));
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.Bubble.Sense60min, ToString(MeasureSettingGNSSPrmIO.Bubble.Sense60min)));
            StackList.Add(new SelectItemData(MeasureSettingGNSSPrmIO.Bubble.Sense80min, ToString(MeasureSettingGNSSPrmIO.Bubble.Sense80min)));
            TextMain = Properties.Resources.ViewTitle_BubbleSense;
            // Defaults to 40 minutes.
            Item = MeasureSettingGNSSPrmIO.Bubble.Sense40min;
            ViewControlType = ViewControlType.Select;
        }
        public MeasureSettingGNSSPrmIO.Bubble Item
        {
            get { return (MeasureSettingGNSSPrmIO.Bubble)SelectItemData.Data; }
            set { SetData(value, ToString(value)); }
        }
        
        public override string ToString()
        {
            return SelectItemData.Text;
        }

        /// <summary>
        /// Labels are minute counts. Values without a case give an empty string.
        /// </summary>
        static string ToString(MeasureSettingGNSSPrmIO.Bubble input)
        {
            switch (input)
            {
                case MeasureSettingGNSSPrmIO.Bubble.Sense8min:
                    return "8分";
                case MeasureSettingGNSSPrmIO.Bubble.Sense20min:
                    return "20分";
                case MeasureSettingGNSSPrmIO.Bubble.Sense40min:
                    return "40分";
                case MeasureSettingGNSSPrmIO.Bubble.Sense60min:
                    return "60分";
                case MeasureSettingGNSSPrmIO.Bubble.Sense80min:
                    return "80分";
            }
            return string.Empty;
        }
    }
}
