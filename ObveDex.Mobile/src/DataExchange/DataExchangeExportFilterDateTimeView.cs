/*
 * Lets the user limit an export to chosen measurement days. For each visible measure point, the
 * date of its first TS raw record, or failing that its first GPS raw record, is grouped by local
 * calendar day into a newest-first list of DateTimeItem objects, each starting Checked.
 * OnInitialzeView loads that list and the saved on/off switch. The toggle and ChangeCheckedState
 * rebuild the rows from those same objects. DoWork copies the checked dates into the stored
 * Export_Filter and saves the switch, while InitializeFilter fills the filter the same way without
 * showing the screen.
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
    /// エクスポートの日時フィルタの View を提供するクラス
    /// </summary>
    public class DataExchangeExportFilterDateTimeView : BaseView
    {
        /// <summary>
        /// DoWork later writes the chosen days into the filter stored here.
        /// </summary>
        public DataExchangeExportFilterDateTimeView(DataCenter dataCenter, DataExchangeParam.Export_Filter filter)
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

            // The top toggle turns the day filter on or off; its handler rebuilds the day rows
            // enabled or disabled to match.
            ViewFilter = new ViewBool();
            ViewFilter.TextMain = Res.DataExchangeExport_Filter;
            ViewFilter.SelectedChanged += ViewFilter_SelectedChanged;
            ViewListTop.Add(ViewFilter);

            // A small gray header row that captions the list of days below it.
            ViewDetail viewDetail = new ViewDetail();
            viewDetail.TextMain = Res.DataEditFormCtrl_TimeStamp;
            viewDetail.ViewControlSize = ViewControlSize.Small;
            viewDetail.BackColor = System.Drawing.Color.LightGray;
            ViewListTop.Add(viewDetail);
        }

        private void ViewFilter_SelectedChanged(Object sender, EventArgs e)
        {
            ViewBool viewBool = sender as ViewBool;

            // Rows are rebuilt with Enabled set to the toggle value. If the days were never loaded
            // (null), AddRangeMain leaves the rows as they are.
            if (viewBool != null)
            {
                var viewList = ViewList;
                AddRange(DateTimeItems, viewBool.Item, ref viewList);
            }
        }

        private DataCenter DataCenter { get; set; }

        private DataExchangeParam.Export_Filter ExportFilter { get; set; }

        /// <summary>
        /// Loaded by OnInitialzeView. The rows' SelectItemData hold these same objects, so the
        /// checks flipped by ChangeCheckedState are the ones DoWork reads.
        /// </summary>
        private List<DateTimeItem> DateTimeItems { get; set; }

        public ViewBool ViewFilter { get; private set; }


        public static string TabName { get { return Res.DataEditFormCtrl_TimeStamp; } }

        /// <summary>
        /// Builds the export filter from the database and saved setting without showing this
        /// screen. Every dated day is collected, since new items always start Checked. As in DoWork,
        /// the list is null when the saved filter is off.
        /// </summary>
        public static void InitializeFilter(DataCenter dataCenter, ref DataExchangeParam.Export_Filter filter)
        {
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();
            
            var datetimeList = GetDateTimeItemList(dataCenter.DBConnection);

            var viewList = new List<BaseViewObject>();
            AddRange(datetimeList, prmIO.IsFilterDateTime, ref viewList);

            var exportDatetimeList = new List<DateTime>();
            if (datetimeList != null)
            {
                foreach (var addedDatetime in datetimeList)
                {
                    if (addedDatetime.Checked == true)
                    {
                        exportDatetimeList.Add(addedDatetime.DateTime);
                    }
                }
            }

            filter.DateTimes = prmIO.IsFilterDateTime ? exportDatetimeList : null;
        }

        public override void OnInitialzeView()
        {
            // When Util.Find returns an object from ViewList, an earlier call already built the
            // rows. Returning here keeps the user's check changes instead of reloading every day
            // as Checked.
            var baseViewObject = Util.Find(ViewList, 0);
            if (baseViewObject != null)
            {
                return;
            }
            
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();

            // The saved switch sets both the toggle and whether the day rows are enabled.
            ViewFilter.Item = prmIO.IsFilterDateTime;

            DateTimeItems = GetDateTimeItemList(DataCenter.DBConnection);
            var viewList = ViewList;
            AddRange(DateTimeItems, ViewFilter.Item, ref viewList);
        }

        /// <summary>
        /// One selectable day: the measurement time first seen for that day, and whether it goes
        /// into the export.
        /// </summary>
        private class DateTimeItem
        {
            private DateTimeItem()
            {
                DateTime = DateTime.MinValue;
                Checked = true;
            }

            public DateTimeItem(DateTime input, bool check)
            {
                DateTime = input;
                Checked = check;
            }
            public DateTime DateTime { get; set; }
            public bool Checked { get; set; }
        }

        private static List<DateTimeItem> GetDateTimeItemList(DBConnection dbConnection)
        {
            // Stays null when there is no connection, no measure point or no dated measurement.
            List<DateTimeItem> result = null;

            if (dbConnection != null)
            {
                var coordList = DbCoordinate.SearchDbByCodeAndType(dbConnection, String.Empty, SurveyCoordinate.PointType.MeasurePoint);
                if (coordList != null)
                {
                    // 仮想点を取り除く
                    coordList.RemoveAll(coordinate => {
                        return (coordinate.PointType & SurveyCoordinate.PointType.InvisiblePoint) != 0;
                    });

                    foreach (var coordinate in coordList)
                    {
                        // This is set once a TS record is found, even if its date is
                        // DateTime.MinValue, which FindAndAddItem skips. In that case the GPS
                        // records are not consulted for this point.
                        bool updatedFlag = false;

                        var tsRawList = DbTSRawData.SearchDbByCoordID(dbConnection, coordinate.CoordID);
                        // Only the first record returned for each point is used, so a point
                        // contributes at most one date.
                        var tsRawItem = Util.Find(tsRawList, 0);
                        if (tsRawItem != null)
                        {
                            FindAndAddItem(tsRawItem.MsrDate, ref result);
                            updatedFlag = true;
                        }

                        if (updatedFlag == false)
                        {
                            var gpsRawList = DbGPSRawData.SearchDbByCoordID(dbConnection, coordinate.CoordID);
                            var gpsRawItem = Util.Find(gpsRawList, 0);
                            if (gpsRawItem != null)
                            {
                                FindAndAddItem(gpsRawItem.MsrDate, ref result);
                            }
                        }
                    }
                }

                if (result != null)
                {
                    // Compare orders the list newest first.
                    result.Sort(delegate(DateTimeItem a, DateTimeItem b) { return Compare(a.DateTime, b.DateTime); });
                }
            }
            return result;
        }

        /// <summary>
        /// Sort comparison: it returns -1 when a is later than b and 0 when they are equal, so the
        /// list ends up newest first. Example: for 10:00 and 09:00, b - a is
        /// -1 h, so 10:00 sorts first.
        /// </summary>
        private static int Compare(DateTime a, DateTime b)
        {
            var diff = b - a;

            if (diff.TotalSeconds < 0)
            {
                return -1;
            }
            if (diff.TotalSeconds == 0)
            {
                return 0;
            }
            return 1;
        }

        private static void FindAndAddItem(DateTime msrDate, ref List<DateTimeItem> listDateTime)
        {
            // DateTime.MinValue marks an undated measurement and adds nothing.
            if (msrDate != DateTime.MinValue)
            {
                if(listDateTime == null)
                {
                    listDateTime = new List<DateTimeItem>();
                }

                // Days are matched by local calendar date, year included, so measurements from
                // the same day share a single entry, the first one added.
                var findResult = listDateTime.Find(input =>
                {
                    DateTime a = input.DateTime.ToLocalTime().Date;
                    DateTime b = msrDate.ToLocalTime().Date;
                    return a == b;
                });

                // The entry keeps the full measurement time, not midnight. For example, 09:00 and
                // then 15:00 on the same local day give one entry holding 09:00.
                if (findResult == null)
                {
                    var dateTimeItem = new DateTimeItem(msrDate, true);
                    listDateTime.Add(dateTimeItem);
                }
                else if (findResult.DateTime == DateTime.MinValue)
                {
                    var dateTimeItem = new DateTimeItem(msrDate, true);
                    listDateTime.Add(dateTimeItem);
                }
            }
        }

        /// <summary>
        /// The boolean result of AddRangeMain is dropped here.
        /// </summary>
        private static void AddRange(List<DateTimeItem> dateTimeItems, bool isFilter, ref List<BaseViewObject> viewList)
        {
            AddRangeMain(dateTimeItems, isFilter, ref viewList);
        }

        private static bool AddRangeMain(List<DateTimeItem> listDateTime, bool isEnabled, ref List<BaseViewObject> viewList)
        {
            // A null item list returns false without touching viewList, so the rows it already
            // held stay shown.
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
                    foreach (var dateTime in listDateTime)
                    {
                        var viewObject = new ViewObject();
                        viewObject.ViewControlType = ViewControlType.ListView;
                        // The row carries the DateTimeItem itself, which ChangeCheckedState casts
                        // back to flip its check.
                        viewObject.SelectItemData = new SelectItemData(dateTime, dateTime.DateTime.ToString());

                        // The row shows the local short date, matching the local-day grouping in
                        // FindAndAddItem.
                        viewObject.TextMain = dateTime.DateTime.ToLocalTime().ToShortDateString();

                        viewObject.Image = (dateTime.Checked) ?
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
            // Returns false when no row is given, the days were never loaded, or the row does not
            // carry a DateTimeItem.
            if (item != null && DateTimeItems != null)
            {
                var dateTimeItem = item.SelectItemData.Data as DateTimeItem;
                if (dateTimeItem != null)
                {
                    dateTimeItem.Checked = !dateTimeItem.Checked;
                    var viewList = ViewList;
                    // Rebuilding makes the CheckOn/CheckOff image follow the new state; the rows
                    // come back enabled.
                    AddRangeMain(DateTimeItems, true, ref viewList);

                    return true;
                }
            }
            return false;
        }

        public bool DoWork()
        {
            // With the switch on, the filter gets the checked days, and the list is empty when
            // none are checked or none were loaded. With the switch off, the filter gets null.
            if (ViewFilter.Item)
            {
                var exportList = new List<DateTime>();
                if (DateTimeItems != null)
                {
                    foreach (var dateTime in DateTimeItems)
                    {
                        if (dateTime.Checked)
                        {
                            exportList.Add(dateTime.DateTime);
                        }
                    }
                }

                ExportFilter.DateTimes = exportList;
            }
            else
            {
                ExportFilter.DateTimes = null;
            }

            // Reading first loads the other saved values into prmIO before IsFilterDateTime is
            // replaced and written under the date-time type.
            var prmIO = new DataExchangeExportFilterPrmIO();
            prmIO.Read();
            prmIO.IsFilterDateTime = ViewFilter.Item;
            prmIO.Write(DataExchangeExportFilterPrmIO.Type.DateTime);

            // Always reports success.
            return true;
        }
    }
}
