/*
 * Supplies the shared base for detail screens that pair a map control with a record browsed by
 * position. A subclass implements GetData to turn a logic object and an index into display rows,
 * and the navigation methods call it to move the current Index and refresh ViewList. IsNext and
 * IsPrev probe neighbouring positions through the same GetData call without keeping its rows. The
 * map popup menu is built from PopupMenuMapItem values, each turned into a labelled SelectItemData
 * that carries the enum value, and OnCadControlVisibleLayer reads those values back to push the
 * CadControlPrmIO settings onto the control. Toast helpers show or refresh a message about the
 * selected item.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

using CoordinateControl = ObveDex.Mobile.App.CoordinateControl;

namespace ObveDex.Mobile.App
{
    public abstract class BaseDetailMapView : BaseReferencePositionView
    {
        /// <summary>
        /// Leaves Initialize uncalled, so Index stays at 0 and ViewList and LayoutType are not set
        /// here.
        /// </summary>
        internal BaseDetailMapView()
        {
        }

        /// <summary>
        /// Initialize runs before the fields are assigned and sets Index to -1, which
        /// OnInitialzeView reads as no record chosen until SetInitialIndex supplies one.
        /// </summary>
        public BaseDetailMapView(DataCenter dataCenter, BaseLogicData data, CadControl.Type type)
        {
            Initialize();

            DataCenter = dataCenter;
            LogicData = data;
            CadControlType = type;
        }

        /// <summary>
        /// Holds the single header row built by AddTopItem.
        /// </summary>
        protected ViewDetail ViewTopitemName { get; set; }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Normal;

            Index = -1;
        }

        protected DataCenter DataCenter { get; set; }
        protected BaseLogicData LogicData { get; set; }

        public int Index { get; private set; }

        protected RoadCadControl RoadCadControl { get; set; }

        public CoordSelectModule.Type SearchPointType { get; set; }

        /// <summary>
        /// Replaces ViewListTop with a new one-row list on each call. Only null is rejected, so
        /// empty strings still produce a row; on rejection the previous header list is kept.
        /// </summary>
        public bool AddTopItem(string textMain, string textData)
        {
            if (textMain == null || textData == null) return false;

            ViewListTop = new List<BaseViewObject>();

            ViewTopitemName = new ViewDetail
            {
                TextMain = textMain,
                TextData = textData,
            };
            ViewListTop.Add(ViewTopitemName);

            return true;
        }

        /// <summary>
        /// Contract for subclasses: return whether index names a record in data, and when viewList
        /// is not null also fill it with that record's rows. IsNext and IsPrev pass null, so
        /// implementations must accept a null list and only report whether the record exists.
        /// </summary>
        protected abstract bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList);

        /// <summary>
        /// Negative indexes are refused before Index changes; otherwise Index is set first and kept
        /// even when loading fails.
        /// </summary>
        public bool GetItemData(int index)
        {
            if (index >= 0)
            {
                Index = index;

                return GetNextPrevData(false, false);
            }

            return false;
        }

        /// <summary>
        /// Index is reset to 0 before loading and stays 0 even if GetData rejects it.
        /// </summary>
        public bool GetHeadData()
        {
            Index = 0;

            return GetNextPrevData(false, false);
        }

        /// <summary>
        /// Tries Index + 1 and moves there only if GetData accepts it; GetPrevData does the same
        /// with Index - 1.
        /// </summary>
        public bool GetNextData()
        {
            return GetNextPrevData(true, true);
        }

        public bool GetPrevData()
        {
            return GetNextPrevData(false, true);
        }

        /// <summary>
        /// mode picks the direction (true forward, false back) and only matters when isIndex is
        /// true; with isIndex false the record at the current Index is reloaded. The candidate
        /// index is committed only after GetData succeeds, so at either end of the data Index and
        /// ViewList stay as they were. Example: with Index 3, GetNextData tries 4, and if GetData
        /// returns false Index remains 3.
        /// </summary>
        private bool GetNextPrevData(bool mode, bool isIndex)
        {
            // The current list is passed by ref, so GetData may refill it in place or hand back a
            // different list, and the result is stored back either way.
            List<BaseViewObject> viewList = ViewList;
            int DetailIndex = Index;
            if (isIndex)
            {
                if (mode == false)
                {
                    DetailIndex--;
                }
                else
                {
                    DetailIndex++;
                }
            }
            if (GetData(LogicData, DetailIndex, ref viewList))
            {
                if (isIndex)
                {
                    Index = DetailIndex;
                }
                ViewList = viewList;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the position that OnInitialzeView will load; calling it after initialization
        /// changes Index without loading any rows.
        /// </summary>
        public void SetInitialIndex(int index)
        {
            Index = index;
        }

        public bool IsNext => IsNextPrev(true);

        public bool IsPrev => IsNextPrev(false);

        /// <summary>
        /// Each read of IsNext or IsPrev runs GetData again on the neighbour index with a null
        /// list, so the check costs a lookup but never touches ViewList or Index.
        /// </summary>
        private bool IsNextPrev(bool mode)
        {
            int DetailIndex;
            DetailIndex = mode ? Index + 1 : Index - 1;
            List<BaseViewObject> viewList = null;
            return GetData(LogicData, DetailIndex, ref viewList);
        }

        public CadControl.Type CadControlType { get; set; }

        /// <summary>
        /// Members after None are aliases that share the value of an earlier member
        /// (ScaleViewVisible equals Scale, MenuDetail equals Detail), so they compare equal to the
        /// item they alias and cannot appear as separate switch cases.
        /// </summary>
        public enum PopupMenuMapItem
        {
            Rotate,
            Scale,
            PointName,
            XSection,
            Coord,
            MaxCircle,
            Detail,
            None,
            ScaleViewVisible = Scale,
            PointNameVisible = PointName,
            CoordinateVisible = Coord,
            XSectionVisible = XSection,
            DetailVisible = Detail,
            MenuDetail = Detail,
        }

        /// <summary>
        /// The default menu offers Scale and PointName; subclasses can override it, for example
        /// with one of the protected helpers below.
        /// </summary>
        public virtual List<SelectItemData> PopupMenuMap
        {
            get
            {
                List<PopupMenuMapItem> popupMenuMapItems = new List<PopupMenuMapItem>
                {
                    PopupMenuMapItem.Scale,
                    PopupMenuMapItem.PointName
                };

                return GetPopupMenuMap(DataCenter.CadControlPrmIO, popupMenuMapItems);
            }
        }

        /// <summary>
        /// Applies the map visibility for CadControlType before loading; a record is loaded only if
        /// Index was set to 0 or more, for example through SetInitialIndex.
        /// </summary>
        public override void OnInitialzeView()
        {
            MapInfo.SetVisibleCadControl(DataCenter.CadControlPrmIO, CadControlType);

            if (Index >= 0)
            {
                GetItemData(Index);
            }
        }

        /// <summary>
        /// The menu items decide which settings are pushed: each item's Data is cast back to
        /// PopupMenuMapItem and the matching value from CadControlPrmIO is applied. The as casts
        /// yield null when the control is not of that type, and the null checks then skip that
        /// setting. Scale has no case, so with the default menu only the point-name setting is
        /// applied here.
        /// </summary>
        public virtual void OnCadControlVisibleLayer(CadControl cadControl)
        {
            CadControlPrmIO cadControlPrmIO = DataCenter.CadControlPrmIO;
            BaseCadControl baseCadControl = cadControl as BaseCadControl;
            RoadCadControl roadCadControl = cadControl as RoadCadControl;
            foreach (var popup in PopupMenuMap)
            {
                switch ((PopupMenuMapItem)popup.Data)
                {
                    case PopupMenuMapItem.Rotate:
                        if (baseCadControl != null)
                        {
                            baseCadControl.SetRotation(cadControlPrmIO.Rotation);
                        }
                        break;
                    case PopupMenuMapItem.PointName:
                        baseCadControl?.SetShowPointName(cadControlPrmIO.PointName);
                        break;
                    case PopupMenuMapItem.Coord:
                        roadCadControl?.SetVisibleCoordinateLayer(cadControlPrmIO.Coordinate, SearchPointType);
                        break;
                    case PopupMenuMapItem.XSection:
                        if (roadCadControl != null)
                        {
                            roadCadControl.VisibleXSectionAll = cadControlPrmIO.XSection;
                        }
                        break;
                    // MaxCircle and Detail are accepted but change nothing on the control.
                    case PopupMenuMapItem.MaxCircle:
                        break;
                    case PopupMenuMapItem.Detail:
                        break;
                }
            }
        }

        public abstract void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func);

        public override void OnGetViewData()
        {
        }

        public abstract void OnCadControlDrawBase(CadControl cadcontrol);

        public abstract void OnDeleteLayer(CadControl cadControl);

        protected List<SelectItemData> GetPopupMenuMap_RotateScalePointName()
        {
            List<PopupMenuMapItem> popupMenuMapItems = new List<PopupMenuMapItem>
            {
                PopupMenuMapItem.Rotate,
                PopupMenuMapItem.Scale,
                PopupMenuMapItem.PointName
            };

            return GetPopupMenuMap(DataCenter.CadControlPrmIO, popupMenuMapItems);
        }

        /// <summary>
        /// Returns null when either argument is null, otherwise a list in the order of
        /// popupMenuMapItems; items with no case in GetPopupMenuMapMain, such as MaxCircle and
        /// None, are left out.
        /// </summary>
        protected static List<SelectItemData> GetPopupMenuMap(CadControlPrmIO cadControlPrmIO, List<PopupMenuMapItem> popupMenuMapItems)
        {
            if (cadControlPrmIO != null && popupMenuMapItems != null)
            {
                List<SelectItemData> list = new List<SelectItemData>();
                foreach (PopupMenuMapItem popupMenuMapItem in popupMenuMapItems)
                {
                    GetPopupMenuMapMain(popupMenuMapItem, cadControlPrmIO, ref list);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Toggle items get a label built by AppResources.ToStringBool from the text and the
        /// current setting, so the menu reflects the present state; Rotate uses its plain label.
        /// Returns true only when an entry was added.
        /// </summary>
        private static bool GetPopupMenuMapMain(PopupMenuMapItem menuItem, CadControlPrmIO cadControlPrmIO, ref List<SelectItemData> list)
        {
            if (cadControlPrmIO != null)
            {
                switch (menuItem)
                {
                    case PopupMenuMapItem.Rotate:
                        SelectItemData.AddMenuItem(Properties.Resources.CadControl_Rotation, PopupMenuMapItem.Rotate, ref list);
                        return true;
                    case PopupMenuMapItem.Scale:
                        SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.CadControl_VisibleScale, cadControlPrmIO.Scale), PopupMenuMapItem.Scale, ref list);
                        return true;
                    case PopupMenuMapItem.Coord:
                        SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.CadControl_VisibleCoordinate, cadControlPrmIO.Coordinate), PopupMenuMapItem.Coord, ref list);
                        return true;
                    case PopupMenuMapItem.PointName:
                        SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.CadControl_VisiblePointName, cadControlPrmIO.PointName), PopupMenuMapItem.PointName, ref list);
                        return true;
                    case PopupMenuMapItem.XSection:
                        SelectItemData.AddMenuItem(AppResources.ToStringBool(Properties.Resources.CadControl_VisibleXSection, cadControlPrmIO.XSection), PopupMenuMapItem.XSection, ref list);
                        return true;
                    case PopupMenuMapItem.Detail:
                        // Uses a literal label rather than a resource string.
                        SelectItemData.AddMenuItem(AppResources.ToStringBool("詳細表示", cadControlPrmIO.Detail), PopupMenuMapItem.Detail, ref list);
                        return true;
                }
            }
            return false;
        }

        protected List<SelectItemData> GetPopupMenuMap_CoordXSection()
        {
            List<PopupMenuMapItem> popupMenuMapItems = new List<PopupMenuMapItem>
            {
                PopupMenuMapItem.Coord,
                PopupMenuMapItem.XSection
            };

            return GetPopupMenuMap(DataCenter.CadControlPrmIO, popupMenuMapItems);
        }

        /// <summary>
        /// Default text for ShowToast; subclasses can supply different text by overriding
        /// OnCreateShowToastMessage.
        /// </summary>
        public string SelectedItemMessage { get; set; }

        protected virtual string OnCreateShowToastMessage()
        {
            return SelectedItemMessage;
        }

        /// <summary>
        /// Null or empty messages show nothing.
        /// </summary>
        public void ShowToast()
        {
            string message = OnCreateShowToastMessage();
            if (string.IsNullOrEmpty(message) == false)
            {
                MesBox.ShowToast(message, 6000);
            }
        }

        /// <summary>
        /// Acts only while a toast is visible: it is cancelled and shown again with the current
        /// message, so a changed SelectedItemMessage replaces the one on screen. If the new message
        /// is empty, the old toast is cancelled and nothing replaces it.
        /// </summary>
        public void ShowToastUpdate()
        {
            if (MesBox.IsToasting)
            {
                MesBox.ShowToastCancel();

                ShowToast();
            }
        }
    }
}
