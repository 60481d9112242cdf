/*
 * Groups every view of the road plan screens (centre line, vertical and cross-section) and builds
 * them all up front from one DataCenter. Views that belong together get one shared logic-data
 * object, so a list view, its detail view and its map view read the same loaded data. The
 * cross-section views may instead share a caller-supplied data object. After construction, callers
 * reach the views through the properties, and they switch the cross-section views between normal
 * and user cross-section mode with SetupXSection or SetupUserXSection.
 */
using System;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.App
{
    public class RoadPlanData
    {
        /// <summary>
        /// Hidden, so the class can only be built with a DataCenter.
        /// </summary>
        private RoadPlanData() { }

        /// <summary>
        /// Builds the centre line and vertical views and then the cross-section views, with a fresh
        /// RoadPlanXSectionData made from dataCenter.
        /// </summary>
        public RoadPlanData(DataCenter dataCenter)
        {
            CreateRoadPlanCenterLineVertical(dataCenter);
            CreateRoadPlanXSection(dataCenter, null);
        }

        /// <summary>
        /// Same as the other constructor, but when roadPlanXSectionData is not null the four
        /// cross-section views use that instance rather than a new one. Passing null gives the same
        /// result as the one-argument constructor.
        /// </summary>
        public RoadPlanData(DataCenter dataCenter, RoadPlanXSectionData roadPlanXSectionData)
        {
            CreateRoadPlanCenterLineVertical(dataCenter);
            CreateRoadPlanXSection(dataCenter, roadPlanXSectionData);
        }

        /// <summary>
        /// Null or empty names are ignored. Only the map-all view receives the name, and only if it
        /// has been built.
        /// </summary>
        public void SetRoadName(String name)
        {
            if (String.IsNullOrEmpty(name))
                return;

            if (RoadPlanCenterLineMapAllView != null)
                RoadPlanCenterLineMapAllView.SetTopRoadName(name);
        }

        /// <summary>
        /// Each data object is created once and passed to every view of its group. Edits or loads
        /// made through one view's data are therefore seen by its sibling views, for example the
        /// list view and the detail view of the prime group.
        /// </summary>
        private void CreateRoadPlanCenterLineVertical(DataCenter dataCenter)
        {
            // Built with null data, unlike the grouped views below.
            RoadPlanCenterLineMapAllView = new RoadPlanCenterLineMapAllView(dataCenter, null);

            var gmElementData = new RoadPlanCenterLineGmElementData(dataCenter);
            RoadPlanCenterLineGmElementDetailView = new RoadPlanCenterLineGmElementDetailView(dataCenter, gmElementData);
            RoadPlanCenterLineGmElementListView = new RoadPlanCenterLineGmElementListView(dataCenter, gmElementData);
            RoadPlanCenterLineGmElementMapView = new RoadPlanCenterLineGmElementMapView(dataCenter, gmElementData);

            var primeData = new RoadPlanCenterLinePrimeData(dataCenter);
            RoadPlanCenterLinePrimeDetailView = new RoadPlanCenterLinePrimeDetailView(dataCenter, primeData);
            RoadPlanCenterLinePrimeListView = new RoadPlanCenterLinePrimeListView(dataCenter, primeData);

            var brakeData = new RoadPlanCenterLineBrakeData(dataCenter);
            RoadPlanCenterLineBrakeListView = new RoadPlanCenterLineBrakeListView(dataCenter, brakeData);
            RoadPlanCenterLineBrakeDetailView = new RoadPlanCenterLineBrakeDetailView(dataCenter, brakeData);

            var plusData = new RoadPlanCenterLinePlusData(dataCenter);
            RoadPlanCenterLinePlusListView = new RoadPlanCenterLinePlusListView(dataCenter, plusData);
            RoadPlanCenterLinePlusDetailView = new RoadPlanCenterLinePlusDetailView(dataCenter, plusData);

            var inputData = new RoadPlanCenterLineElementData(dataCenter);
            RoadPlanCenterLineInputElementDetailView = new RoadPlanCenterLineInputElementDetailView(dataCenter, inputData);
            RoadPlanCenterLineInputElementListView = new RoadPlanCenterLineInputElementListView(dataCenter, inputData);

            // The list, detail and map views share this one instance. The detail view looks up
            // rows in its PVIList, which the list view fills when it loads.
            RoadPlanVerticalData roadPlanVerticalData = new RoadPlanVerticalData(dataCenter);
            RoadPlanVerticalListView = new RoadPlanVerticalListView(dataCenter, roadPlanVerticalData);
            RoadPlanVerticalDetailView = new RoadPlanVerticalDetailView(dataCenter, roadPlanVerticalData);
            RoadPlanVerticalMapView = new RoadPlanVerticalMapView(dataCenter, roadPlanVerticalData);
            // The tab view takes only the DataCenter.
            RoadCenterLineTabView = new RoadCenterLineTabView(dataCenter);
        }


        /// <summary>
        /// A null input creates a new data object. Otherwise the given instance is reused as it is,
        /// so whoever supplied it shares state with these views.
        /// </summary>
        private void CreateRoadPlanXSection(DataCenter dataCenter, RoadPlanXSectionData input)
        {
            RoadPlanXSectionData data = null;
            if (input == null)
            {
                data = new RoadPlanXSectionData(dataCenter);
            }
            else
            {
                data = input;
            }

            RoadPlanXSectionListView = new RoadPlanXSectionListView(dataCenter, data);
            RoadPlanXSectionDetailItemView = new RoadPlanXSectionDetailItemView(dataCenter, data);
            RoadPlanXSectionDetailInfoView = new RoadPlanXSectionDetailInfoView(dataCenter, data);
            RoadPlanXSectionMapView = new RoadPlanXSectionMapView(dataCenter, data);
        }

        public RoadPlanCenterLineMapAllView RoadPlanCenterLineMapAllView { get; set; }

        public RoadPlanCenterLineGmElementDetailView RoadPlanCenterLineGmElementDetailView { get; set; }
        public RoadPlanCenterLineGmElementListView RoadPlanCenterLineGmElementListView { get; set; }
        public RoadPlanCenterLineGmElementMapView RoadPlanCenterLineGmElementMapView { get; set; }

        public RoadPlanCenterLinePrimeDetailView RoadPlanCenterLinePrimeDetailView { get; set; }
        public RoadPlanCenterLinePrimeListView RoadPlanCenterLinePrimeListView { get; set; }

        public RoadPlanCenterLineBrakeListView RoadPlanCenterLineBrakeListView { get; set; }
        public RoadPlanCenterLineBrakeDetailView RoadPlanCenterLineBrakeDetailView { get; set; }

        public RoadPlanCenterLinePlusListView RoadPlanCenterLinePlusListView { get; set; }
        public RoadPlanCenterLinePlusDetailView RoadPlanCenterLinePlusDetailView { get; set; }


        public RoadPlanCenterLineInputElementListView RoadPlanCenterLineInputElementListView { get; set; }
        public RoadPlanCenterLineInputElementDetailView RoadPlanCenterLineInputElementDetailView { get; set; }


        public RoadPlanVerticalListView RoadPlanVerticalListView { get; set; }
        public RoadPlanVerticalDetailView RoadPlanVerticalDetailView { get; set; }
        public RoadPlanVerticalMapView RoadPlanVerticalMapView { get; set; }

        public RoadPlanXSectionListView RoadPlanXSectionListView { get; set; }
        public RoadPlanXSectionDetailItemView RoadPlanXSectionDetailItemView { get; set; }
        public RoadPlanXSectionDetailInfoView RoadPlanXSectionDetailInfoView { get; set; }
        public RoadPlanXSectionMapView RoadPlanXSectionMapView { get; set; }

        public RoadCenterLineTabView RoadCenterLineTabView { get; set; }

        /// <summary>
        /// Turns user cross-section mode off on the detail item, detail info and map views. It
        /// leaves their UserXSection values as they are. The list view is not touched.
        /// </summary>
        public void SetupXSection()
        {
            RoadPlanXSectionDetailItemView.IsUserXSection = false;
            RoadPlanXSectionDetailInfoView.IsUserXSection = false;
            RoadPlanXSectionMapView.IsUserXSection = false;
        }

        /// <summary>
        /// A null userXSection does nothing, so the views keep their previous mode. A non-null one
        /// is set together with the flag on each of the three views, so they all show the same
        /// section.
        /// </summary>
        public void SetupUserXSection(XSection userXSection)
        {
            if (userXSection != null)
            {
                RoadPlanXSectionDetailItemView.IsUserXSection = true;
                RoadPlanXSectionDetailItemView.UserXSection = userXSection;
                RoadPlanXSectionDetailInfoView.IsUserXSection = true;
                RoadPlanXSectionDetailInfoView.UserXSection = userXSection;
                RoadPlanXSectionMapView.IsUserXSection = true;
                RoadPlanXSectionMapView.UserXSection = userXSection;
            }
        }
    }
}
