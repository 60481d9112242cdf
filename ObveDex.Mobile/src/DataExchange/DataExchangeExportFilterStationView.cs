/*
 * Lets the user limit an export to chosen instrument stations. A station is listed only when
 * CountRawData reports raw data for it and at least one of its TS raw records points at a visible
 * measure point. Each listed StationItem starts Checked, carries a looked-up name, and the list is
 * ordered by setup date, newest first. OnInitialzeView loads the list and the saved on/off switch,
 * and the toggle and ChangeCheckedState rebuild the rows from those same StationItem objects.
 * DoWork writes the checked station IDs into the stored Export_Filter and saves the switch, while
 * InitializeFilter fills the filter the same way without showing the screen.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

using Res = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// エクスポートの器械点フィルタの View を提供するクラス
    /// </summary>
    public class DataExchangeExportFilterStationView : BaseView
    {
        /// <summary>
        /// DoWork later writes the chosen station IDs into the filter stored here.
        /// </summary>
        public DataExchangeExportFilterStationView(DataCenter dataCenter, DataExchangeParam.Export_Filter filter)
        {
            DataCenter = dataCenter;
            ExportFilter = filter;

            Initialize();
        }

        private void Initialize()
        {
            // ViewList is created before OnInitialzeView runs, so the local copies passed by ref
            // to AddRange point at this list, and AddRangeMain clears and refills it in place.
            ViewList = new List<BaseViewObject>();
            ViewListTopBackColor = System.Drawing.Color.Empty;

            ViewListTop = new List<BaseViewObject>();
            ViewTitle = Res.DataExchangeExportTitle;

            LayoutType = LayoutType.Normal;

            // The top toggle turns the station filter on or off; its handler rebuilds the station
            // rows enabled or disabled to match.
            ViewFilter = new ViewBool();
            ViewFilter.TextMain = Res.DataExchangeExport_Filter;
            ViewFilter.SelectedChanged += ViewFilter_SelectedChanged;
            ViewListTop.Add(ViewFilter);

            // A small gray header row that captions the station list below it.
            ViewDetail viewDetail = new ViewDetail();
            viewDetail.TextMain = Res.CommonCaption_Instrument;
            viewDetail.ViewControlSize = ViewControlSize.Small;
            viewDetail.BackColor = System.Drawing.Color.LightGray;
            viewDetail.BackColor = System.Drawing.Color.LightGray;
            ViewListTop.Add(viewDetail);
        }

        private void ViewFilter_SelectedChanged(Object sender, EventArgs e)
        {
            ViewBool viewBool = sender as ViewBool;

            // Rows are rebuilt with Enabled set to the toggle value. If no stations were loaded
            // (null), AddRangeMain leaves the rows unchanged.
            if (viewBool != null)
            {
                var viewList = ViewList;
                AddRange(StationItems, viewBool.Item, ref viewList);
            }
        }

        private DataCenter DataCenter { get; set; }

        private DataExchangeParam.Export_Filter ExportFilter { get; set; }

        /// <summary>
        /// Loaded by OnInitialzeView. The rows hold these same objects in SelectItemData, so the
        /// checks flipped by ChangeCheckedState are the ones DoWork reads.
        /// </summary>
        private List<StationItem> StationItems { get; set; }

        public ViewBool ViewFilter { get; private set; }


        public static string TabName { get { return Res.CommonCaption_Instrument; } }

        /// <summary>
        /// Collects every listed station ID while the saved switch is on and stations are listed,
        /// since items always start Checked. The view list built here is discarded.
        /// </summary>
        public static void InitializeFilter(DataCenter dataCenter, ref DataExchangeParam.Export_Filter filter)
        {
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();

            var stationList = GetStationItemList(dataCenter.DBConnection);

            var viewList = new List<BaseViewObject>();
            AddRange(stationList, prmIO.IsFilterStation, ref viewList);

            var exportStationList = new List<int>();
            if (stationList != null)
            {
                foreach (var addedStation in stationList)
                {
                    if (addedStation.Checked == true)
                    {
                        exportStationList.Add(addedStation.DbStation.StationID);
                    }
                }
            }

            filter.StationIDs = (prmIO.IsFilterStation && stationList != null) ? exportStationList : null;
        }

        /// <summary>
        /// There is no early return here. Each call reads the saved switch and reloads the stations
        /// from the database, so every item comes back Checked.
        /// </summary>
        public override void OnInitialzeView()
        {
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();

            ViewFilter.Item = prmIO.IsFilterStation;

            StationItems = GetStationItemList(DataCenter.DBConnection);
            var viewList = ViewList;
            AddRange(StationItems, ViewFilter.Item, ref viewList);
        }

        /// <summary>
        /// One selectable station, with its looked-up name and whether it goes into the export.
        /// </summary>
        private class StationItem
        {
            private StationItem()
            {
                DbStation = null;
                Checked = false;
            }

            public StationItem(DBConnection dBConnection, DbStation station, bool check)
            {
                string name = string.Empty;
                // GetStationName fills the name. When the name stays empty, AddRangeMain captions
                // the row as a resection instead of a known point.
                DataEditBasicMeasureStationData.GetStationName(dBConnection, station, ref name);

                StationName = name;
                DbStation = station;
                Checked = check;
            }
            public DbStation DbStation { get; private set; }

            public string StationName { get; private set; }
            public bool Checked { get; set; }
        }

        private static List<StationItem> GetStationItemList(DBConnection dbConnection)
        {
            List<StationItem> result = null;

            if (dbConnection != null)
            {
                // Only visible measure points remain after the removal below, and a station counts
                // only if its TS records point at one of them.
                var coordList = DbCoordinate.SearchDbByCodeAndType(dbConnection, String.Empty, SurveyCoordinate.PointType.MeasurePoint);
                if (coordList != null)
                {
                    // 仮想点を取り除く
                    coordList.RemoveAll(coordinate => {
                        return (coordinate.PointType & SurveyCoordinate.PointType.InvisiblePoint) != 0;
                    });
                }

                // All TS raw records and all stations are fetched once, then matched in memory for
                // each station.
                var tsRawList = DbTSRawData.SearchDB(dbConnection, null);
                var stationList = DbStation.SearchDB(dbConnection, null);

                if (stationList != null)
                {
                    foreach (var item in stationList)
                    {
                        FindAndAddItem(dbConnection, item, coordList, tsRawList, ref result);
                    }
                }

                if (result != null)
                {
                    // Every listed station's SetupDate must have a value, because Compare and
                    // AddRangeMain cast it to DateTime.
                    result.Sort(delegate(StationItem a, StationItem b) { return Compare(a.DbStation.SetupDate, b.DbStation.SetupDate); });
                }
            }
            return result;
        }

        /// <summary>
        /// Orders stations newest first. With a = 10:00 and b = 09:00, b - a is -1 h, so the method
        /// returns -1 and a comes first. Equal dates also give -1, so 0 is never returned. Both
        /// values must be non-null, or the casts throw.
        /// </summary>
        private static int Compare(DateTime? a, DateTime? b)
        {
            var dt = (DateTime)a;
            var diff = (DateTime)b - dt;

            if (diff.TotalSeconds <= 0)
            {
                return -1;
            }
            return 1;
        }

        private static void FindAndAddItem(DBConnection dbConnection, DbStation station, List<DbCoordinate> coordList, List<DbTSRawData> tsRawList, ref List<StationItem> listDateTime)
        {
            // A station is skipped when any input is null or when CountRawData reports no raw data
            // for it.
            if (station != null && coordList != null && tsRawList != null && station.CountRawData(dbConnection) > 0)
            {
                List<DbCoordinate> addedCoordinateList = null;

                // Collects the TS records taken at this station.
                var sameStationList = tsRawList.FindAll(input =>
                {
                    return input.StationID == station.StationID;
                });

                if (sameStationList != null)
                {
                    foreach (var tsRawItem in sameStationList)
                    {
                        var findResult = coordList.Find(input =>
                        {
                            return input.CoordID == tsRawItem.CoordID;
                        });

                        // Below, addedCoordinateList is only checked for being non-null, so a
                        // single TS record on a visible measure point is enough to list the
                        // station.
                        if (findResult != null)
                        {
                            if (addedCoordinateList == null)
                            {
                                addedCoordinateList = new List<DbCoordinate>();
                            }
                            addedCoordinateList.Add(findResult);
                        }
                    }
                }

                if (addedCoordinateList != null)
                {
                    // Stations are added Checked, in the order DbStation.SearchDB returned them,
                    // and sorted afterwards.
                    var stationItem = new StationItem(dbConnection, station, true);
                    if (listDateTime == null)
                    {
                        listDateTime = new List<StationItem>();
                    }
                    listDateTime.Add(stationItem);
                }
            }
        }

        private static void AddRange(List<StationItem> stationItems, bool isFilter, ref List<BaseViewObject> viewList)
        {
            AddRangeMain(stationItems, isFilter, ref viewList);
        }

        private static bool AddRangeMain(List<StationItem> listDateTime, bool isEnabled, ref List<BaseViewObject> viewList)
        {
            // A null station list returns false and leaves viewList holding its previous rows.
            if (listDateTime != null)
            {
                if (viewList != null)
                {
                    viewList.Clear();
                }
                else
                {
                    viewList = new List<BaseViewObject>();
                }

                if (listDateTime != null)
                {
                    foreach (var station in listDateTime)
                    {
                        var viewObject = new ViewObject();
                        viewObject.ViewControlType = ViewControlType.ListView;
                        // This cast throws if SetupDate is null.
                        var dateTime = (DateTime)station.DbStation.SetupDate;
                        // The row carries the StationItem, which ChangeCheckedState casts back to
                        // flip its check.
                        viewObject.SelectItemData = new SelectItemData(station, dateTime.ToLocalTime().ToShortDateString());

                        viewObject.TextMain = dateTime.ToLocalTime().ToShortDateString();

                        string subString = string.Empty;
                        {
                            // A named station is shown as a known point with its name; an unnamed
                            // one is shown with the resection caption.
                            if (!string.IsNullOrEmpty(station.StationName))
                            {
                                subString = string.Format("{0} {1}:{2}", Res.StationSubMenu_KnowPoint, Res.StationDetail_StationName, station.StationName);
                            }
                            else
                            {
                                subString = string.Format("{0}", Res.StationSubMenu_Resection);
                            }
                        }
                        viewObject.TextSub = subString;

                        viewObject.Image = (station.Checked) ?
                            AppResources.GetImage(Resource.Drawable.CheckOn) : AppResources.GetImage(Resource.Drawable.CheckOff);

                        // Enabled follows the filter switch, except when ChangeCheckedState calls
                        // this method, which passes true.
                        viewObject.Enabled = isEnabled;

                        viewList.Add(viewObject);
                    }
                    return true;
                }
            }
            return false;
        }

        public bool ChangeCheckedState(ViewObject item)
        {
            // Returns false when no row is given, the stations were never loaded, or the row holds
            // no StationItem.
            if (item != null && StationItems != null)
            {
                var stationItem = item.SelectItemData.Data as StationItem;
                if (stationItem != null)
                {
                    stationItem.Checked = !stationItem.Checked;
                    var viewList = ViewList;
                    // Rebuilding refreshes the CheckOn/CheckOff image; the rows come back enabled.
                    AddRangeMain(StationItems, true, ref viewList);

                    return true;
                }
            }
            return false;
        }

        public bool DoWork()
        {
            // With the switch on, the filter gets the checked station IDs, and the list is empty
            // when none are checked or none were loaded. With the switch off, the filter gets
            // null.
            if (ViewFilter.Item)
            {
                var exportList = new List<int>();
                if (StationItems != null)
                {
                    foreach (var station in StationItems)
                    {
                        if (station.Checked)
                        {
                            exportList.Add(station.DbStation.StationID);
                        }
                    }
                }

                ExportFilter.StationIDs = exportList;
            }
            else
            {
                ExportFilter.StationIDs = null;
            }

            // Reading first loads the other saved values into prmIO before IsFilterStation is
            // replaced and written under the station type.
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();
            prmIO.IsFilterStation = ViewFilter.Item;
            prmIO.Write(DataExchangeExportFilterPrmIO.Type.Station);

            // Always reports success.
            return true;
        }
    }
}
