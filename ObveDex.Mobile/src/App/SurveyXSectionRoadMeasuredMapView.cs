/*
 * Cross-section map view for road surveying. It draws the current XSection through XSecCadDrawTool
 * and lets the user step between sections. The XSecRoadData manager owns the current section
 * index: SetXSection pushes the view's Index into it, fetches the section, updates the top item
 * name and redraws with the stored CadControl. The option menu is rebuilt on every read, from the
 * manager's user-section flag and the connected instrument style.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.App
{
    public class SurveyXSectionRoadMeasuredMapView : BaseXSecRoadMapView
    {
        /// <summary>
        /// The base receives the manager's current section and false as its last argument. Data is
        /// assigned only after the base constructor has finished, so it is unset while that
        /// constructor runs.
        /// </summary>
        public SurveyXSectionRoadMeasuredMapView(DataCenter dataCenter, RoadPlanXSectionData roadPlanXSectionData, XSecRoadData xsecRoadData) : base(dataCenter, roadPlanXSectionData, xsecRoadData.GetXSection(), false)
        {
            Data = xsecRoadData;
            ViewTitle = Properties.Resources.Menu_Survey_XSection_Road;
        }

        /// <summary>
        /// マネージャ
        /// </summary>
        private XSecRoadData Data { get; set; }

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
                var items = new List<SelectItemData>();
                // Prev and Next appear only for sections from the road plan, not for a user
                // cross-section. The order is Prev, Next, Pole, then Station, and Station is left
                // out when GNSS is connected.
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

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Returns true only for road-plan sections whose index is found in XSectionList.
            // viewList is not changed, and a user cross-section always gives false.
            if (!Data.IsUserXSection)
            {
                var roadPlanXSectionData = RoadPlanXSectionData.GetInstance(data);
                if (roadPlanXSectionData != null)
                {
                    var informationData = Util.Find(roadPlanXSectionData.XSectionList, index);
                    if (informationData != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            try
            {
                // Stores the control so SetXSection can redraw later without being passed one.
                CadControl = cadControl;
                XSecCadDrawTool.DrawElement(XSection, CadControl);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public void SetXSection(int index)
        {
            SetInitialIndex(index);
            SetXSection();
        }
        /// <summary>
        /// The index is handed to the manager before the fetch. If no section comes back, the
        /// manager keeps the new index while the name, XSection and drawing stay as they were.
        /// </summary>
        public void SetXSection()
        {
            Data.SetXSectionIndex(Index);
            var xSection = Data.GetXSection();
            if (xSection != null)
            {
                ViewTopitemName.TextData = xSection.Name;
                XSection = xSection;
                OnCadControlDrawBase(CadControl);
            }
        }
    }
}
