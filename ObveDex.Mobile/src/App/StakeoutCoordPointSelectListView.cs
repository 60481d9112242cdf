/*
 * Extends the all-points coordinate list so stakeout points get status icons, status text and
 * their own filtering and order. OnInitialzeView loads the stakeout records and the filter type
 * into two properties before base initialisation. The base then builds rows and sorts through the
 * overrides, which read those properties. The overrides pass the cached values to internal static
 * helpers that take everything as arguments. The options menu gains one stakeout-list entry after
 * the base entries.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// A coordinate list that marks stakeout points with status icons and text and orders them by
    /// stakeout state.
    /// </summary>
    public class StakeoutCoordPointSelectListView : CoordSelectListAllView
    {
        /// <summary>
        /// Menu identifiers handed to AddMenuItem; SODetailSelction has the same value as
        /// StakeoutList (10), so either name matches the same menu entry.
        /// </summary>
        public enum OptionMenuItem
        {
            StakeoutList = 10,
            // Names the Android screens use.
            SODetailSelction = StakeoutList,
        }


        /// <summary>
        /// Null until OnInitialzeView runs; every reader here checks for null before searching it.
        /// Point-name sorting reorders this list in place.
        /// </summary>
        private List<DbSoCoordItemInfo> SoCoordItemInfoList
        {
            get;
            set;
        }


        /// <summary>
        /// Filter type read at initialisation; it decides both which points the sort keeps and
        /// which rows get a new icon.
        /// </summary>
        private Use_StakeoutType UseStakeoutType
        {
            get;
            set;
        }
        public StakeoutCoordPointSelectListView(DataCenter dataCenter) : base(dataCenter)
        {

        }



        /// <summary>
        /// ペンやアバウトボタン等のシステムメニュー
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Base entries come first, and the stakeout list entry is appended after them
                // through the ref argument.
                var result = base.OptionMenuDatas;

                SelectItemData.AddMenuItem(Resources.StakeoutCoordListMenuItem_StakeoutList, OptionMenuItem.StakeoutList, ref result);

                return result;
            }
        }


        public override void OnInitialzeView()
        {
            // Stakeout info and the filter type are loaded before base initialisation, because the
            // base builds rows through the overrides below.
            SoCoordItemInfoList = DbSoCoordItemInfo.SearchDB(DataCenter.DBConnection, null);

            UseStakeoutType = GetUseStakeoutType();


            base.OnInitialzeView();

        }



        protected override ViewObject CoordinateListAllToViewObject(CoordinateAllList coordData, CoordinateResources prm)
        {
            ViewObject result = base.CoordinateListAllToViewObject(coordData, prm);
            if (result != null)
            {

                List<DbSoCoordItemInfo> list = SoCoordItemInfoList;
                if (list != null)
                {
                    // The result may be null. Only rows that have stakeout info get their icon
                    // changed.
                    DbSoCoordItemInfo item = list.Find(input => input.CoordID == coordData.CoordBase.CoordID);

                    // The wrapper is built before the null check, but it is used only when a
                    // record for this CoordID was found.
                    CoordSOInfo coordSOInfo = new CoordSOInfo(item);
                    // 画像変更と、選択 状態変更
                    // ここでのみ使用される為、保存しておかない。
                    if (item != null)
                    {

                        ChangeCheckedStateMain(UseStakeoutType, coordSOInfo, ref result);

                    }
                }
            }
            return result;

        }


        /// <summary>
        /// 画像を変更する
        /// </summary>
        /// <param name="type"></param>
        /// <param name="coordSOInfo"></param>
        /// <param name="data"></param>
        static void ChangeCheckedStateMain(Use_StakeoutType type, CoordSOInfo coordSOInfo, ref ViewObject data)
        {
            if (coordSOInfo != null)
            {
                // Red is the starting value, but an image is assigned only in branches where the
                // point is Checked, so unchecked points keep the image the base gave them.
                int ImageIndex = Resource.Drawable.PointRed;

                // Traced outcomes for a checked point: measured and recorded gives yellow,
                // measured but not recorded gives green, and not measured gives red, each only
                // under the filter types listed in that branch.
                if (coordSOInfo.Measured)
                {
                    // 観測済み
                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointMeasured:


                            if (coordSOInfo.Checked)
                            {
                                if (coordSOInfo.Recorded)
                                { ImageIndex = Resource.Drawable.PointYellow; }
                                else
                                { ImageIndex = Resource.Drawable.PointGreen; }
                                data.Image = AppResources.GetImage(ImageIndex);

                            }

                            break;

                        // Any other filter, for example StakeoutPointNotMeasured, leaves measured
                        // points with the base image.
                        default:
                            return;
                    }
                }
                else
                {
                    // Filter values not named in this switch fall out of it without changing the
                    // image.
                    switch (type)
                    {
                        // すべて or 観測済み or 観測済み、記録済み

                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                        case Use_StakeoutType.StakeoutPointNotMeasured:

                            // 未観測の場合、配置、レイアウト点、2XSectionでは、赤色表示する。 
                            if (coordSOInfo.Checked)
                            {
                                ImageIndex = Resource.Drawable.PointRed;
                                data.Image = AppResources.GetImage(ImageIndex);
                            }


                            break;

                        // With the measured-only filter, an unmeasured row keeps its base image.
                        case Use_StakeoutType.StakeoutPointMeasured:
                            return;


                    }

                }


            }
        }





        protected override string ToStringCoordinate(CoordinateAllList coordData, CoordinateResources prm)
        {
            // Passing false leaves the point-type line off the text shown in this list.
            return ToStringCoordinate(SoCoordItemInfoList, coordData, prm, false);

        }

        protected override List<CoordinateAllList> OnSortDBCoordinateAllList(SortItemData sortItem, CoordSelectModule.Type searchPointType, List<CoordinateAllList> list)
        {
            // Sorting uses the filter and records cached at initialisation, not values read again
            // from the database.
            return SortDBCoordinateAllList(sortItem, UseStakeoutType, SoCoordItemInfoList, list);
        }


        /// <summary>
        /// Appends a completed or not-completed line for checked stakeout points, and the point
        /// type as one more line when flag is set.
        /// </summary>
        internal static string ToStringCoordinate(List<DbSoCoordItemInfo> soCoordItemInfoList, CoordinateAllList coordData, CoordinateResources prm, bool flag)
        {
            // Status and point-type lines are appended to the base text, each after
            // Environment.NewLine; a checked, measured point gives the base text plus one
            // completed line.
            string soCoordText = BaseCoordSelectListView.GetStringCoordinate(coordData, prm);

            List<DbSoCoordItemInfo> list = soCoordItemInfoList;
            if (list != null)
            {
                DbSoCoordItemInfo item = list.Find(input => input.CoordID == coordData.CoordBase.CoordID);
                if (item != null && item.Checked)
                {
                    // Measured picks the completed text; a point whose record is not Checked gets
                    // no status line even when measured.
                    string addText = item.Measured ? Resources.CommonDetail_StakeoutCompleted : Resources.CommonDetail_StakeoutUnComplet;
                    soCoordText += string.Format("{0}{1}", Environment.NewLine, addText);
                }
            }

            if (flag)
            {
                soCoordText += string.Format("{0}{1}",
                    Environment.NewLine,
                    BaseCoordSelectListView.GetStringPointType(coordData.CoordBase));

            }


            return soCoordText;



        }
        /// <summary>
        /// Keeps only checked stakeout points that match the filter type, sorted with unmeasured
        /// points before measured ones. Under All, every other point follows in its original order.
        /// A null info list returns the input list unchanged.
        /// </summary>
        internal static List<CoordinateAllList> SortDBCoordinateAllList(SortItemData sortItem, Use_StakeoutType type, List<DbSoCoordItemInfo> soCoordItemInfoList, List<CoordinateAllList> list)
        {
            if (soCoordItemInfoList != null)
            {
                List<CoordinateAllList> stakeList = new List<CoordinateAllList>();
                List<CoordinateAllList> treatList = new List<CoordinateAllList>();
                List<CoordinateAllList> returnList = new List<CoordinateAllList>();

                // A point is kept only when some record with its CoordID is Checked and matches
                // the filter; a filter value not named in the switch keeps no points.
                foreach (var item in list)
                {

                    switch (type)
                    {
                        case Use_StakeoutType.All:
                        case Use_StakeoutType.StakeoutPointAll:
                            // All and StakeoutPointAll keep the same points here; they differ only
                            // in the remainder appended below.
                            if (soCoordItemInfoList.Find(input => input.CoordID == item.CoordBase.CoordID && input.Checked) != null)
                            {
                                stakeList.Add(item);
                            }


                            break;

                        case Use_StakeoutType.StakeoutPointMeasured:
                            if (soCoordItemInfoList.Find(input => input.CoordID == item.CoordBase.CoordID && input.Checked && input.Measured) != null)
                            {
                                stakeList.Add(item);
                            }

                            break;

                        case Use_StakeoutType.StakeoutPointNotMeasured:
                            if (soCoordItemInfoList.Find(input => input.CoordID == item.CoordBase.CoordID && input.Checked && !input.Measured) != null)
                            {
                                stakeList.Add(item);
                            }

                            break;
                    }
                }


                // Sorting works on this separate list, which SortCoodinateAllList fills again
                // through ref.
                treatList.AddRange(stakeList);
                SortCoodinateAllList(sortItem, soCoordItemInfoList, ref treatList);

                returnList.AddRange(treatList);
                // Under All, points not in the stakeout list follow after it.
                if (type == Use_StakeoutType.All)
                {
                    //追加点以外のすべて
                    foreach (var item in list)
                    {
                        // Matching is by CoordID. For points A, B, C with only B checked, All
                        // returns B, A, C, while StakeoutPointAll returns B alone.
                        if (treatList.Find(input => input.CoordBase.CoordID == item.CoordBase.CoordID) == null)
                        {
                            returnList.Add(item);
                        }
                    }
                }

                return returnList;
            }

            return list;
        }


        /// <summary>
        /// Either way, unmeasured points come before measured ones. For point-name sorting the
        /// order inside each group follows SO_ID; otherwise it keeps the order of stakeList.
        /// </summary>
        private static void SortCoodinateAllList(SortItemData sortItem, List<DbSoCoordItemInfo> soCoordItemInfoList, ref List<CoordinateAllList> stakeList)
        {
            List<CoordinateAllList> result = new List<CoordinateAllList>();
            // Point-name sorting orders by the stakeout records' SO_ID instead of by the
            // coordinates.
            if (sortItem.SortType == Sort_Type.PointName)
            {

                // This sorts the caller's list in place, so the order of SoCoordItemInfoList
                // changes as a side effect.
                soCoordItemInfoList.Sort((a, b) => SortDbSoCoordItemInfo(a, b, sortItem.SortOrder));

                // Two passes over the sorted records add unmeasured points first, then measured
                // ones. With ascending records SO_ID 1 measured, 2 unmeasured and 3 unmeasured,
                // the result is 2, 3, 1.
                foreach (var item in soCoordItemInfoList)
                {
                    var findData = stakeList.Find(input => input.CoordBase.CoordID == item.CoordID);
                    if (findData != null)
                    {
                        if (!item.Measured)
                        {
                            result.Add(findData);
                        }

                    }
                }

                foreach (var item in soCoordItemInfoList)
                {
                    var findData = stakeList.Find(input => input.CoordBase.CoordID == item.CoordID);

                    if (findData != null)
                    {

                        if (item.Measured)
                        {
                            result.Add(findData);
                        }

                    }
                }
            }
            else
            {

                // Here the order of stakeList is kept within each group; Find uses the first
                // record with a matching CoordID. For A measured and B unmeasured the result is B,
                // A.
                foreach (var item in stakeList)
                {
                    var coordInfo = soCoordItemInfoList.Find(input => input.CoordID == item.CoordBase.CoordID);

                    if (coordInfo != null)
                    {
                        if (!coordInfo.Measured)
                        {
                            result.Add(item);
                        }
                    }

                }


                foreach (var item in stakeList)
                {
                    var coordInfo = soCoordItemInfoList.Find(input => input.CoordID == item.CoordBase.CoordID);

                    if (coordInfo != null)
                    {
                        if (coordInfo.Measured)
                        {
                            result.Add(item);
                        }
                    }

                }
            }

            // The caller's list object is emptied and refilled, so the caller sees the new order
            // in that same object.
            stakeList.Clear();
            stakeList.AddRange(result);

        }
        static int SortDbSoCoordItemInfo(DbSoCoordItemInfo a, DbSoCoordItemInfo b, Sort_Order sort_Order)
        {
            // A null SO_ID counts as 1000000, so those points come last in ascending order and
            // first in descending order.
            int? aSoID = a.SO_ID != null ? a.SO_ID : 1000000;
            int? bSoID = b.SO_ID != null ? b.SO_ID : 1000000;
            if (sort_Order == Sort_Order.Ascending)
            {
                // The sign of the difference sets the order; for SO_ID 5 against a null SO_ID, 5 -
                // 1000000 is negative, so the point with 5 comes first.
                return (int)(aSoID - bSoID);
            }
            else
            {
                return (int)(bSoID - aSoID);
            }
        }



        /// <summary>
        /// Reads the filter type from the stored sort attributes of the all-points list.
        /// </summary>
        internal static Use_StakeoutType GetUseStakeoutType()
        {
            // A new SortItemData is filled from storage on each call, so a changed setting is
            // picked up the next time the view initialises.
            SortItemData sortItem = new SortItemData();
            sortItem.ReadSortAttribute(CoordSelectModule.Type.AllPoint);

            return sortItem.UseStakeoutType;

        }


    }
}
