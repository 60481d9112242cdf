/*
 * Abstract base for the GNSS measurement settings screen: it builds its rows once, in the
 * constructor, and keeps the derived height rows in step. Rows are added to ViewList in this
 * order: antenna type, average count, antenna height, read-only offset, read-only total height,
 * record type, measure mode, bubble limit and bubble sensitivity. The initial antenna comes from
 * the connected instrument when a GNSSControl is given, otherwise from stored settings. Changing
 * the antenna or the height recomputes total height as offset plus height. VisibleRecordType and
 * IsRTKBase are only stored here for derived views to read.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public abstract class BaseMeasureSettingGNSSView : BaseView
    {
        /// <summary>
        /// GNSSControl must be set before Initalize, which reads it for the antenna id and hands it
        /// to the measure mode row. Assigning the property later rebuilds nothing.
        /// </summary>
        public BaseMeasureSettingGNSSView(GNSSControl gnssControl)
        {
            GNSSControl = gnssControl;
            Initalize();
        }

        public GNSSControl GNSSControl { get; set; }

        private void Initalize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.GNSS_MeasureSetting;
            LayoutType = LayoutType.Setting;

            // Stored settings are read here only for their AntennaID, the fallback when no
            // instrument is connected. MeasureSettingGNSSAntennaView loads the other values in
            // OnInitialzeView.
            MeasureSettingGNSSPrmIO _setting = new MeasureSettingGNSSPrmIO();
            _setting.Read();

            AntennaVM.Antenna_ID tmpantennaid;
            if (GNSSControl != null)
            {
                tmpantennaid = (AntennaVM.Antenna_ID)GNSSControl.InstInformation.AntennaID;
            }
            else
            {
                tmpantennaid = _setting.AntennaID;
            }

            {
                ViewAntennaType = new View_AntenaType(tmpantennaid);
                // The handler is attached after construction, so anything raised while the row
                // sets its initial Item does not reach it.
                ViewAntennaType.SelectedChanged += antennaType_SelectedChanged;
                ViewList.Add(ViewAntennaType);
            }

            {
                ViewAverageCount = new ViewInt();
                ViewAverageCount.TextMain = ObveDex.Mobile.App.Properties.Resources.TargetSet_AverageCount;
                ViewAverageCount.Min = 0;
                ViewAverageCount.Max = 99;
                ViewList.Add(ViewAverageCount);
            }

            {
                // Height edits feed the total through antennaHeight_SelectedChanged. The allowed
                // range is 0 up to just under 100.
                ViewAntennaHeight = new ViewDistance();
                ViewAntennaHeight.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonGNSS_AntennaHeight;
                ViewAntennaHeight.Min = 0.0;
                ViewAntennaHeight.Max = 99.9990;
                ViewAntennaHeight.SelectedChanged += antennaHeight_SelectedChanged;
                ViewList.Add(ViewAntennaHeight);
            }

            {
                // This row is display only; antennaType_SelectedChanged writes its text from the
                // selected antenna's offset.
                ViewAntennaOffset = new ViewDistance();
                ViewAntennaOffset.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonGNSS_AntennaOffset;
                ViewAntennaOffset.Editable = false;
                ViewList.Add(ViewAntennaOffset);
            }

            {
                // Also display only; both handlers assign it the sum of offset and height.
                ViewAntennaTotalHeight = new ViewDistance();
                ViewAntennaTotalHeight.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonGNSS_AntennaTotalHeight;
                ViewAntennaTotalHeight.Editable = false;
                ViewList.Add(ViewAntennaTotalHeight);
            }

            {
                ViewRecordType = new View_RecordType();
                ViewList.Add(ViewRecordType);
            }

            {
                ViewMeasureMode = new View_MeasureMode(GNSSControl);
                ViewList.Add(ViewMeasureMode);
            }

            {
                // The limit is a whole number from 0 to 999, shown with an mm unit.
                ViewBubbleLimit = new ViewInt();
                ViewBubbleLimit.TextMain = ObveDex.Mobile.App.Properties.Resources.ViewTitle_BubbleLimit;
                ViewBubbleLimit.Min = 0;
                ViewBubbleLimit.Max = 999;
                ViewBubbleLimit.UnitString = "mm";
                ViewList.Add(ViewBubbleLimit);
            }

            {
                ViewBubbleSence = new View_BubbleSence();
                ViewList.Add(ViewBubbleSence);
            }
        }

        #region View_AntenaType

        /// <summary>
        /// Shows the new antenna's offset and recomputes total height. Example: SP80 (offset
        /// 0.0846) with a height of 1.5 gives a total of 1.5846. Any exception, such as a null
        /// Item, is shown through MesBox.ShowUnexpected rather than thrown.
        /// </summary>
        private void antennaType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                ViewAntennaOffset.TextData = AppResources.ToString(ViewAntennaType.Item.AntennaOffset);
                ViewAntennaTotalHeight.Item = ViewAntennaType.Item.AntennaOffset + ViewAntennaHeight.Item;
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        /// <summary>
        /// Only the total changes here; the offset row still reflects the unchanged antenna.
        /// </summary>
        private void antennaHeight_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                ViewAntennaTotalHeight.Item = ViewAntennaType.Item.AntennaOffset + ViewAntennaHeight.Item;
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }
        }

        public View_AntenaType ViewAntennaType { get; private set; }

        #endregion

        public ViewInt ViewAverageCount { get; private set; }

        public ViewDistance ViewAntennaHeight { get; private set; }

        public ViewDistance ViewAntennaOffset { get; private set; }

        public ViewDistance ViewAntennaTotalHeight { get; private set; }

        #region View_AntenaType

        /// <summary>
        /// The option list is filtered to the antenna with the given id, so it holds that one entry
        /// for a known id and none otherwise.
        /// </summary>
        public class View_AntenaType : ViewObject
        {
            public View_AntenaType(AntennaVM.Antenna_ID AntennaID)
            {
                // This is a throwaway instance, needed only because InternalAntennas is an
                // instance property.
                AntennaVM antenna = new AntennaVM();
                foreach (var possibleAntenna in antenna.InternalAntennas)
                {
                    if (possibleAntenna.AntennaId == AntennaID)
                    {
                        StackList.Add(new SelectItemData(possibleAntenna, ToString(possibleAntenna)));
                    }
                }

                TextMain = ObveDex.Mobile.App.Properties.Resources.CommonGNSS_AntennaType;
                // Item is a fresh lookup of the id, a separate object from the list entry added
                // above.
                Item = new AntennaVM(AntennaID);
                ViewControlType = ViewControlType.Select;
            }

            public AntennaVM Item
            {
                // The as cast yields null when the selected data is not an AntennaVM.
                get { return SelectItemData.Data as AntennaVM; }
                set { SetData(value, ToString(value)); }
            }

            public override string ToString()
            {
                return SelectItemData.Text;
            }

            private static string ToString(AntennaVM antenna)
            {
                return antenna.AntennaName;
            }
        }

        #endregion

        #region View_RecordType

        public View_RecordType ViewRecordType { get; private set; }

        /// <summary>
        /// Starts with Manual, Check and Record and selects Manual. AddStack can later rebuild the
        /// list without Check.
        /// </summary>
        public class View_RecordType : ViewObject
        {
            public View_RecordType()
            {
                StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Manual, ToString(TargetSetData.TargetRecordType.Manual)));
                {
                    StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Check, ToString(TargetSetData.TargetRecordType.Check)));
                }
                StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Record, ToString(TargetSetData.TargetRecordType.Record)));
                TextMain = ObveDex.Mobile.App.Properties.Resources.TargetSet_RecordType;
                Item = TargetSetData.TargetRecordType.Manual;
                ViewControlType = ViewControlType.Select;
            }

            public TargetSetData.TargetRecordType Item
            {
                // This is a direct unboxing cast, so data that is not a TargetRecordType throws
                // instead of returning a value.
                get { return (TargetSetData.TargetRecordType)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            /// <summary>
            /// Clears and refills the options in the fixed order Manual, Check, Record, including
            /// Check only when mode is true. The current Item is left as it is.
            /// </summary>
            public void AddStack(bool mode)
            {
                StackList.Clear();
                StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Manual, ToString(TargetSetData.TargetRecordType.Manual)));
                if(mode)
                {
                    StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Check, ToString(TargetSetData.TargetRecordType.Check)));
                }
                StackList.Add(new SelectItemData(TargetSetData.TargetRecordType.Record, ToString(TargetSetData.TargetRecordType.Record)));
            }


            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Maps each record type to its GNSS label; any other value gives an empty string.
            /// </summary>
            private static string ToString(TargetSetData.TargetRecordType input)
            {
                switch (input)
                {
                    case TargetSetData.TargetRecordType.Manual: return ObveDex.Mobile.App.Properties.Resources.TargetSet_RecordTypeManualGNSS;
                    case TargetSetData.TargetRecordType.Check: return ObveDex.Mobile.App.Properties.Resources.TargetSet_RecordTypeCheckGNSS;
                    case TargetSetData.TargetRecordType.Record: return ObveDex.Mobile.App.Properties.Resources.TargetSet_RecordTypeRecordGNSS;
                    default: return string.Empty;
                }
            }
        }

        #endregion

        public View_MeasureMode ViewMeasureMode { get; private set; }
        public ViewInt ViewBubbleLimit { get; private set; }
        public View_BubbleSence ViewBubbleSence { get; private set; }

        #region  独自フラグ
        public bool VisibleRecordType { get; set; }

        public bool IsRTKBase { get; set; }
        #endregion

    }
}
