/*
 * Shows and stores the restriction settings kept by DebugPrmIO. Initialize builds four
 * Release/Debug selectors and one distance field. OnInitialzeView copies the stored values into
 * them, and DoWork copies the screen values back and writes them. The maximum distance field is
 * enabled only while its selector is set to Debug, and that rule is enforced both on load and
 * whenever the selection changes.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlDebugView : BaseView
    {
        public AppSettFormCtrlDebugView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            // Every selector offers the same two choices: DebugWay.Release is labelled as
            // restricting and DebugWay.Debug as not restricting. Each Data therefore holds a boxed
            // DebugWay, and the casts below depend on that.
            ViewStationCoordType = new ViewObject();
            {
                var view = ViewStationCoordType;
                view.ViewControlType = ViewControlType.Select;
                view.TextMain = "器械設置条件";
                view.IsGoneIcon = true;
                view.StackList.Add(new SelectItemData(DebugWay.Release, "制限する"));
                view.StackList.Add(new SelectItemData(DebugWay.Debug, "制限しない"));
            }
            ViewList.Add(ViewStationCoordType);
            ViewOverRangeXSection = new ViewObject();
            {
                var view = ViewOverRangeXSection;
                view.ViewControlType = ViewControlType.Select;
                view.TextMain = "断面離れ";
                view.IsGoneIcon = true;
                view.StackList.Add(new SelectItemData(DebugWay.Release, "制限する"));
                view.StackList.Add(new SelectItemData(DebugWay.Debug, "制限しない"));
            }
            ViewList.Add(ViewOverRangeXSection);
            ViewOverRangeThickness = new ViewObject();
            {
                var view = ViewOverRangeThickness;
                view.ViewControlType = ViewControlType.Select;
                view.TextMain = "厚さ水平離れ";
                view.IsGoneIcon = true;
                view.StackList.Add(new SelectItemData(DebugWay.Release, "制限する"));
                view.StackList.Add(new SelectItemData(DebugWay.Debug, "制限しない"));
            }
            ViewList.Add(ViewOverRangeThickness);
            ViewOverRangeStationMsrLength = new ViewObject();
            {
                var view = ViewOverRangeStationMsrLength;
                view.ViewControlType = ViewControlType.Select;
                view.TextMain = "最大距離方法";
                view.IsGoneIcon = true;
                view.StackList.Add(new SelectItemData(DebugWay.Release, "制限する"));
                view.StackList.Add(new SelectItemData(DebugWay.Debug, "制限しない"));
                // This is the only selector with a handler, because only its value controls
                // another field.
                view.SelectedChanged += OnOverRangeStationMsrLengthChanged;
            }
            ViewList.Add(ViewOverRangeStationMsrLength);
            ViewMaxMeasureLength = new ViewDistance();
            {
                var view = ViewMaxMeasureLength;
                view.TextMain = "最大距離";
                view.IsGoneIcon = true;
                // The entry is bounded to 0 through 10000, so a stored length outside that range
                // cannot be entered back through this field.
                view.Min = 0d;
                view.Max = 10000d;
            }
            ViewList.Add(ViewMaxMeasureLength);
        }

        /// <summary>
        /// Enables the maximum distance field only for DebugWay.Debug; picking Release greys it out
        /// but keeps its value, and DoWork still saves that value. If Data held anything but a
        /// boxed DebugWay, the unboxing cast would throw.
        /// </summary>
        private void OnOverRangeStationMsrLengthChanged(object sender, EventArgs e)
        {
            var item = (DebugWay)ViewOverRangeStationMsrLength.SelectItemData.Data;
            ViewMaxMeasureLength.Enabled = (item == DebugWay.Debug);
        }

        public ViewObject ViewStationCoordType { get; private set; }
        public ViewObject ViewOverRangeXSection { get; private set; }
        public ViewObject ViewOverRangeThickness { get; private set; }
        public ViewObject ViewOverRangeStationMsrLength { get; private set; }
        public ViewDistance ViewMaxMeasureLength { get; private set; }

        /// <summary>
        /// Each selector and the distance field take the values just read from DebugPrmIO, in the
        /// same pairs that DoWork writes back.
        /// </summary>
        public override void OnInitialzeView()
        {
            var io = new DebugPrmIO();
            io.Read();
            {
                ViewStationCoordType.SelectItemData.Data = io.StationCoordType;
                ViewOverRangeXSection.SelectItemData.Data = io.OverRangeXSection;
                ViewOverRangeThickness.SelectItemData.Data = io.OverRangeThickness;
                ViewOverRangeStationMsrLength.SelectItemData.Data = io.OverRangeStationMsrMaxLength;
                ViewMaxMeasureLength.Item = io.StationMsrMaxLength;
            }
            // Called by hand after loading so that the enabled state matches the stored selection
            // without waiting for a user change.
            OnOverRangeStationMsrLengthChanged(ViewOverRangeStationMsrLength, EventArgs.Empty);

        }

        /// <summary>
        /// Read runs before the assignments, so any DebugPrmIO values this view does not set carry
        /// whatever Read loaded into Write. All five values are saved, including the maximum
        /// distance while its field is disabled.
        /// </summary>
        public void DoWork()
        {
            var io = new DebugPrmIO();
            io.Read();
            {
                io.StationCoordType = (DebugWay)ViewStationCoordType.SelectItemData.Data;
                io.OverRangeXSection = (DebugWay)ViewOverRangeXSection.SelectItemData.Data;
                io.OverRangeThickness = (DebugWay)ViewOverRangeThickness.SelectItemData.Data;
                io.OverRangeStationMsrMaxLength = (DebugWay)ViewOverRangeStationMsrLength.SelectItemData.Data;
                io.StationMsrMaxLength = ViewMaxMeasureLength.Item;
            }
            io.Write();
        }


    }
}
