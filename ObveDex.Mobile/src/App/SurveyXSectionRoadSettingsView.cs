/*
 * Settings screen for road cross-section surveying. A fixed top row shows the current section
 * name, and the list holds an editable point-name suffix, AddString. The suffix is read from
 * XSecCoordMeasurePrmIO into ViewAddString by OnInitialzeView, and OnGetViewData and DoWork both
 * save it back through GetViewData. Section selection goes through the XSecRoadData manager, and
 * GetData fills in the name for road-plan and user sections. The CAD hooks are empty, so this view
 * draws nothing.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class SurveyXSectionRoadSettingsView : BaseDetailMapView
    {
        public SurveyXSectionRoadSettingsView(DataCenter dataCenter, RoadPlanXSectionData data, XSecRoadData xsecRoadData) : base(dataCenter, data, CadControl.Type.XSection)
        {
            Data = xsecRoadData;
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.Menu_Survey_XSection_Road;
            LayoutType = LayoutType.Normal;

            //上部固定項目
            ViewListTop = new List<BaseViewObject>();

            // The section name goes into ViewListTop, so it stays fixed above the list. Its text
            // is set later by SetXSection, OnInitialzeView or GetData.
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);

            //測点名
            ViewAddString = new ViewString();
            ViewAddString.TextMain = Resources.CommonDetail_AddPointName;
            // This stack path is the key that WriteStack uses when GetViewData saves the field.
            ViewAddString.StackPath = StackTool.GetStackPath(null, @"XSecRoad\AddString");
            ViewList.Add(ViewAddString);
        }

        /// <summary>
        /// マネージャ
        /// </summary>
        private XSecRoadData Data { get; set; }

        /// <summary>
        /// 横断情報
        /// </summary>
        private XSection XSection { get; set; }

        /// <summary>
        /// 横断名
        /// </summary>
        public ViewDetail ViewXSectionName { get; private set; }

        /// <summary>
        /// 添字
        /// </summary>
        public ViewString ViewAddString { get;  private set; }


        /// <summary>
        /// Follows the same save path as OnGetViewData.
        /// </summary>
        public void DoWork()
        {
            var data = Data;
            GetViewData(ref data);
        }

        private void GetViewData(ref XSecRoadData data)
        {
            // The stored parameters are read first, so when Write runs only AddString differs from
            // what was read. With a null manager nothing is written, but the stack entry is still
            // saved.
            var prm = new XSecCoordMeasurePrmIO();
            prm.Read();
            if (data != null)
            {
                prm.AddString = ViewAddString.Item;
                prm.Write();
            }
            ViewAddString.WriteStack();
        }

        public void SetXSection(int index)
        {
            SetInitialIndex(index);
            SetXSection();
        }

        public void SetXSection()
        {
            Data.SetXSectionIndex(Index);
            var xSection = Data.GetXSection();
            if (xSection != null)
            {
                ViewXSectionName.TextData = xSection.Name;
                XSection = xSection;
            }
        }
        public override void OnInitialzeView()
        {
            // GetItemData runs only for a non-negative Index. The manager is given the index
            // either way, and the name row is set only when a section is found.
            if (Index >= 0)
            {
                GetItemData(Index);
            }

            Data.SetXSectionIndex(Index);
            XSection = Data.GetXSection();
            if (XSection != null)
            {
                ViewXSectionName.TextData = XSection.Name;
            }

            // Loads the saved suffix into the field on every initialization, replacing any unsaved
            // edit.
            var prm = new XSecCoordMeasurePrmIO();
            prm.Read();
            ViewAddString.Item = prm.AddString;

        }

        public override void OnGetViewData()
        {
            var data = Data;
            GetViewData(ref data);
        }
    
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // For road-plan sections, the name is updated only when a viewList is supplied, and
            // true is returned once the index is found. A user section shows its own name but
            // returns false.
            if (!Data.IsUserXSection)
            {
                var roadPlanXSectionData = RoadPlanXSectionData.GetInstance(data);
                if (roadPlanXSectionData != null)
                {
                    var informationData = Util.Find(roadPlanXSectionData.XSectionList, index);
                    if (informationData != null)
                    {
                        if (viewList != null)
                        {
                            var xSection = RoadPlanXSectionData.GetXSection(DataCenter, informationData);
                            ViewXSectionName.TextData = xSection.Name;
                        }
                        return true;
                    }
                }
            }
            else
            {
                ViewXSectionName.TextData = Data.UserXSection.Name;
            }
            return false;
        }

        /// <summary>
        /// Left empty, like the two overrides below: this view draws nothing, reacts to no entity
        /// selection and has no layer to remove.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {

        }

        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        public override void OnDeleteLayer(CadControl cadControl)
        {
        }
        public enum OptionMenuItem
        {
            Station,
            Prev,
            Next,
            Pole,
            // Names the Android screens use.
            StationSetup = Station,
            PrevXSection = Prev,
            NextXSection = Next,
            PoleRegist = Pole,
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Entries are appended to whatever the base view supplies, in the order Prev,
                // Next, Pole, Station. Prev and Next are added only for road-plan sections, and
                // Station only without GNSS.
                List<SelectItemData> items = base.OptionMenuDatas;
                if (!Data.IsUserXSection)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionPrev, OptionMenuItem.Prev, ref items);
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionNext, OptionMenuItem.Next, ref items);
                }
                SelectItemData.AddMenuItem(Properties.Resources.SurveyXSectionWidth_PoleManage, OptionMenuItem.Pole, ref items);
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref items);
                }
                return items;
            }
        }
    }
}
