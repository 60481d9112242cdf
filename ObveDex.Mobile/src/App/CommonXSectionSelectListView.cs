/*
 * Offers two ways to pick a cross section: a list view filled with every cross section from the
 * road plan data, and a map view where a tap on the CAD picks one. The list view has a popup menu
 * with a detail item and a map item. The map view draws all cross sections on the road CAD control
 * and passes entity selection through that control. It reports the chosen section to the first
 * handler it was given, using the section's index in DataCenter.RoadCadControl.XSectionDataAll as
 * the sender.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class CommonXSectionSelectListView : BaseRoadPlanListView
    {
        #region Public Constructors

        public CommonXSectionSelectListView(
            DataCenter dataCenter,
            BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.XSectionSelectTitle;
        }

        #endregion Public Constructors

        #region Public Enumerations

        public enum PopupMenuItem
        {
            Detail,
            Map,
            /// <summary>
            /// XSectionDetail and XSectionMainMap share the values of Detail and Map, so either
            /// name matches the same menu choice.
            /// </summary>
            XSectionDetail = Detail,
            XSectionMainMap = Map,
        }

        #endregion Public Enumerations

        #region Public Properties

        /// <summary>
        /// Built anew on every read, with the detail item first and the map item second.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var menu = new List<SelectItemData>();
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref menu);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.RoadManagerMap_XSection, PopupMenuItem.Map, ref menu);
                return menu;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Returns false only when no cross-section data is found. A null viewList still returns
        /// true with nothing filled; otherwise the list is cleared and then every cross section is
        /// added.
        /// </summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            var xSectionData = RoadPlanXSectionData.GetInstance(data);
            if (xSectionData != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                    xSectionData.SetViewXSectionListAll(ref viewList);
                }
                return true;
            }
            return false;
        }

        #endregion Protected Methods
    }

    public class CommonXSectionSelectMapView : BaseRoadCadControlSelectXSectionMapView
    {
        #region Private Fields

        private EventHandler m_EventHandler;

        #endregion Private Fields

        #region Public Constructors

        public CommonXSectionSelectMapView(
            DataCenter dataCenter,
            BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.XSectionSelectTitle;

            Initialize();

            // The road name row appears only when a horizontal alignment is loaded.
            if (DataCenter != null && DataCenter.Horizontal != null)
            {
                AddTopItem(Properties.Resources.RoadManagerRoad_Name, DataCenter.Horizontal.Name);
            }
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Keeps only the first non-null handler and ignores later ones once it is set. The road
        /// control then resolves the selection and calls back callBack_XSection.
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, Cad.MouseEventArgs me, EventHandler func)
        {
            if (func != null && m_EventHandler == null)
            {
                m_EventHandler = func;
            }

            var selectEntityEventArgs = new CadControl.SelectEntityEventArgs(entList, me);
            RoadCadControl.SelectedXSectionAll(selectEntityEventArgs, callBack_XSection);
        }

        /// <summary>
        /// Stores the control for later selection calls and draws every cross section on it; any
        /// exception is shown in a message box instead of being passed on.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                var roadControl = cadcontrol as RoadCadControl;
                if (roadControl != null)
                {
                    RoadCadControl = roadControl;
                    roadControl.DrawXSectionAll(DataCenter);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Hides the road layer instead of deleting entities.
        /// </summary>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                var roadCadcontrol = cadControl as RoadCadControl;
                if (roadCadcontrol != null)
                {
                    roadCadcontrol.VisibleRoadLayer = false;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewList.Clear();
        }

        /// <summary>
        /// Ignores senders that are not an XSection and indexes below zero, so the handler receives
        /// only sections found in the shared list.
        /// </summary>
        private void callBack_XSection(object sender, EventArgs e)
        {
            try
            {
                var xSection = sender as XSection;
                if (xSection != null)
                {
                    var index = GetSelectedXSectionIndex(xSection);
                    if (m_EventHandler != null && index >= 0)
                    {
                        m_EventHandler(index, EventArgs.Empty);
                    }
                }
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        private int GetSelectedXSectionIndex(XSection xSection)
        {
            return GetSelectedXSectionIndexMain(DataCenter, xSection);
        }

        /// <summary>
        /// Matches entries by XSectionID, not by reference; returns -1 when anything along the
        /// chain is null or no entry matches.
        /// </summary>
        private static int GetSelectedXSectionIndexMain(DataCenter dataCenter, XSection xSection)
        {
            var retval = -1;
            if (dataCenter != null &&
                dataCenter.RoadCadControl != null &&
                dataCenter.RoadCadControl.XSectionDataAll != null &&
                xSection != null)
            {
                retval = dataCenter.RoadCadControl.XSectionDataAll.FindIndex(
                    input => input.XSection.XSectionID == xSection.XSectionID);
            }
            return retval;
        }

        #endregion Private Methods

        /// <summary>
        /// Always returns false, so this view loads no data through the indexed overload.
        /// </summary>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            return false;
        }
    }
}
