/*
 * Settings screen for GNSS acceptance limits: elevation mask 0–30, minimum satellites 4–10, PDOP
 * 1–30, horizontal and vertical precision 0–50, and correction delay 0–9, where 0 shows as
 * disabled in the select lists. OnInitialzeView loads the stored limits and, for an RTK base,
 * hides every limit except the mask. DoWork saves the limits, copies them into
 * CommonData.MeasureSetting when it is set, and calls RecodeData. RecodeData acts only after
 * TabCountUp has raised the shared counter to two across this screen and the satellite screen.
 */
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class MeasureSettingGNSSLimitView : BaseView
    {
        public MeasureSettingGNSSLimitView()
        {
            Initalize();
        }

        private void Initalize()
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();

            ViewTitle = Properties.Resources.GNSS_MeasureSetting;
            LayoutType = LayoutType.Setting;
            
            ViewVerticalMask = new ViewInt();
            ViewVerticalMask.TextMain = Properties.Resources.CommonGNSS_VerticalMask;
            ViewVerticalMask.Min = 0;
            ViewVerticalMask.Max = 30;
            ViewVerticalMask.UnitString = Properties.Resources.CommonDetail_DegreetUnit;
            ViewList.Add(ViewVerticalMask);

            ViewMinSVS = new ViewInt();
            ViewMinSVS.TextMain = Properties.Resources.CommonGNSS_MinSVs;
            ViewMinSVS.Min = 4;
            ViewMinSVS.Max = 10;
            ViewMinSVS.UnitString = Properties.Resources.CommonGNSS_SVs;
            ViewList.Add(ViewMinSVS);

            ViewPDOP = new ViewInt();
            ViewPDOP.TextMain = Properties.Resources.CommonGNSS_PDOP;
            ViewPDOP.Min = 1;
            ViewPDOP.Max = 30;
            ViewPDOP.UnitString = Properties.Resources.CommonDetail_LessThanUnit;
            ViewList.Add(ViewPDOP);

            // Builds a select list of the values 0 to 50 in the given unit.
            ViewHorizontalPrecision = new ViewPrecision(50, Properties.Resources.CommonDetail_PrismConstUnit);
            ViewHorizontalPrecision.TextMain = Properties.Resources.CommonGNSS_HorizontalPrecision;
            ViewList.Add(ViewHorizontalPrecision);

            ViewVerticalPrecision = new ViewPrecision(50, Properties.Resources.CommonDetail_PrismConstUnit);
            ViewVerticalPrecision.TextMain = Properties.Resources.CommonGNSS_VerticalPrecision;
            ViewList.Add(ViewVerticalPrecision);

            ViewDelayCorr = new ViewPrecision(9, Properties.Resources.CommunicationsTimeout_UnitString);
            ViewDelayCorr.TextMain = Properties.Resources.CommonGNSS_DelayCorr;
            ViewList.Add(ViewDelayCorr);
        }

        public ViewInt ViewVerticalMask { get; private set; }

        public ViewInt ViewMinSVS { get; private set; }

        public ViewInt ViewPDOP { get; private set; }

        public ViewPrecision ViewHorizontalPrecision { get; private set; }

        public ViewPrecision ViewVerticalPrecision { get; private set; }

        public ViewPrecision ViewDelayCorr { get; private set; }

        /// <summary>
        /// Must be set before OnInitialzeView for the visibility below to take effect.
        /// </summary>
        public Boolean IsRTKBase { get; set; }

        #region コントローラから使用するメソッド

        public override void OnInitialzeView()
        {

            MeasureSettingGNSSPrmIO io = new MeasureSettingGNSSPrmIO();
            io.Read();
            ViewVerticalMask.Item = io.LimitVerticalMask;
            ViewMinSVS.Item = io.LimitMinSVS;
            ViewMinSVS.Visible = !IsRTKBase;
            ViewPDOP.Item = io.LimitPDOP;
            ViewPDOP.Visible = !IsRTKBase;
            ViewHorizontalPrecision.Item = io.LimitHorizontalPrecision;
            ViewHorizontalPrecision.Visible = !IsRTKBase;
            ViewVerticalPrecision.Item = io.LimitVerticalPrecision;
            ViewVerticalPrecision.Visible = !IsRTKBase;
            ViewDelayCorr.Item = io.LimitDelayCorr;
            ViewDelayCorr.Visible = !IsRTKBase;
        }

        #endregion

        /// <summary>
        /// Limits are saved before the shared setting is updated. RecodeData may then raise
        /// LimitMinSVS and write it again. For example, 4 with Galileo on becomes 6.
        /// </summary>
        public async System.Threading.Tasks.Task DoWork()
        {
            WriteLimit();

            if (CommonData.MeasureSetting != null)
            {
                CommonData.MeasureSetting.LimitVerticalMask = ViewVerticalMask.Item;
                CommonData.MeasureSetting.LimitMinSVS = ViewMinSVS.Item;
                CommonData.MeasureSetting.LimitPDOP = ViewPDOP.Item;
                CommonData.MeasureSetting.LimitHorizontalPrecision = ViewHorizontalPrecision.Item;
                CommonData.MeasureSetting.LimitVerticalPrecision = ViewVerticalPrecision.Item;
                CommonData.MeasureSetting.LimitDelayCorr = ViewDelayCorr.Item;
                await CommonData.RecodeData();
            }
        }

        /// <summary>
        /// Shares one counter with the satellite screen's TabCountUp.
        /// </summary>
        public void TabCountUp()
        {
            CommonData.TabCount ++;
        }

        /// <summary>
        /// A new object is filled with only the limit fields and is not read first; WriteLimit is
        /// the call that saves it.
        /// </summary>
        private void WriteLimit()
        {
            MeasureSettingGNSSPrmIO io = new MeasureSettingGNSSPrmIO();
            io.LimitVerticalMask = ViewVerticalMask.Item;
            io.LimitMinSVS = ViewMinSVS.Item;
            io.LimitPDOP = ViewPDOP.Item;
            io.LimitHorizontalPrecision = ViewHorizontalPrecision.Item;
            io.LimitVerticalPrecision = ViewVerticalPrecision.Item;
            io.LimitDelayCorr = ViewDelayCorr.Item;
            io.WriteLimit();
        }

        /// <summary>
        /// A select list of whole numbers from 0 to max. The chosen number is kept as an int in
        /// SelectItemData.Data.
        /// </summary>
        public class ViewPrecision : ViewObject
        {
            public ViewPrecision(int max, string unitStr)
            {
                UnitString = unitStr;
                ViewControlType = ViewControlType.Select;
                // The loop is inclusive, so it adds max + 1 entries. For example, max 9 gives 0 to
                // 9.
                for (int i = 0; i <= max; i++)
                {
                    StackList.Add(new SelectItemData(i, ToString(i, unitStr)));
                }
                // Defaults to 0, the disabled entry.
                Item = 0;
            }
            public int Item
            {
                get { return (int)SelectItemData.Data; }
                set { SetData(value, ToString(value, UnitString)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// 0 maps to a fixed disabled label. Other values give "number unit", or just the
            /// number when the unit is null or empty. For example, 5 with a unit becomes "5 " plus
            /// that unit.
            /// </summary>
            static string ToString(int type, string unitString)
            {
                if(type == 0)
                {
                    return "無効";
                }
                else
                {
                    string str = type.ToString();
                    if(!string.IsNullOrEmpty(unitString))
                    {
                        return string.Format("{0} {1}", str, unitString);
                    }
                    return str;
                }
            }
        }
    }
}
