/*
 * Settings screen with two values: how many days may pass between calibrations, which is kept on
 * the GNSS receiver in hours, and the bubble sensitivity, which is kept in the GNSS measure
 * settings file. OnInitialzeView loads both into the controls, and DoWork writes both back, saving
 * the bubble value before the interval is sent.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    public class HardwareControlCalibSettingView : BaseView
    {
        public HardwareControlCalibSettingView(GNSSControl gnssContorl)
        {
            this.GNSSControl = gnssContorl;
            Initialize();
        }

        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();
            this.ViewTitle = Properties.Resources.UtilityHardwareCalibSettingBubble_Title;
            this.LayoutType = LayoutType.Setting;
            // Offers 1 to 100, labelled in days.
            this.ViewTime = new ViewTime(1, 100, Properties.Resources.CommonDetail_Day)
            {
                TextMain = Properties.Resources.UtilityHardwareCalibSettingBubble_Interval
            };

            this.ViewList.Add(this.ViewTime);
            this.ViewBubbleSence = new View_BubbleSence();
            this.ViewList.Add(this.ViewBubbleSence);
            // An empty row placed between the bubble setting and the last calibration row.
            var dummyview = new ViewDetail(string.Empty, string.Empty);
            this.ViewList.Add(dummyview);
            this.ViewInfo = new ViewDetail()
            {
                TextMain = Properties.Resources.UtilityHardwareCalibSettingBubble_LastAdjustment
            };
            this.ViewList.Add(this.ViewInfo);
        }

        public GNSSControl GNSSControl { get; private set; }
        public ViewDetail ViewInfo { get; private set; }
        public ViewTime ViewTime { get; private set; }
        public View_BubbleSence ViewBubbleSence { get; private set; }


        public override void OnInitialzeView()
        {
            if (this.GNSSControl is not null)
            {
                var calibration = this.GNSSControl.GetCalibrationAgeLimit();
                int i = 0;
                // Tries up to three more times, 200 ms apart, which blocks the calling thread. If
                // the receiver still returns nothing, the method returns without loading the
                // bubble sensitivity either.
                while (calibration is null)
                {
                    if (i == 3)
                    {
                        return;
                    }
                    System.Threading.Thread.Sleep(200);
                    calibration = this.GNSSControl.GetCalibrationAgeLimit();
                    ++i;
                }
                // Hours become whole days with integer division, so 36 hours shows as 1 day.
                var dispVal = calibration.CalibrationAgeLimit / 24;
                this.ViewTime.Item = dispVal;
                this.ViewInfo.TextData = calibration.LastCalibration.ToLocalTimeX().ToString();
            }
            var bubbleSence = new MeasureSettingGNSSPrmIO();
            bubbleSence.Read();
            this.ViewBubbleSence.Item = bubbleSence.BubbleSence;
        }

        public bool DoWork()
        {
            var bubbleSence = new MeasureSettingGNSSPrmIO();
            bubbleSence.Read();
            bubbleSence.BubbleSence = this.ViewBubbleSence.Item;
            bubbleSence.Write();
            // Days become hours, so 7 days is sent as 168. Without a GNSSControl the result is
            // false, although the bubble value is already saved.
            var dispVal = this.ViewTime.Item * 24;
            return this.GNSSControl is not null && this.GNSSControl.SetCalibrationAgeLimit(dispVal);
        }
    }
}
