/*
 * Adds and removes plus-stake intermediate points along the road, and keeps the cross sections at
 * their distances in step, writing both to the database and to the DataCenter's in-memory lists. A
 * single addition runs in its own transaction and passes errors on. AddPlusXSection and Delete
 * each wrap all their work in one transaction, and on error they roll it back without passing the
 * exception on. Dividing a stretch into equal intervals reuses the single add, so each new point
 * commits separately. DeleteXSectionPlusStake strips a cross section's plus-stake data and removes
 * the section once no build forms remain.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    public class PlusRecordControl
    {
        #region 追加削除

        /// <summary>
        /// インターミディエイト点追加
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="pos"></param>
        /// <param name="pointName"></param>
        /// <returns></returns>
        public static DbIntermediatePnt AddToDBIntermidiatePnt(DataCenter dc, RoadPositionInfo pos, string pointName, DataSource way, int attribute)
        {
            // Filled from the road position's centre coordinate, cumulative distance and tangent
            // angle and tagged with the current Horizontal's ID; the point is returned without
            // being added to any in-memory list here.
            DbIntermediatePnt ret = new DbIntermediatePnt();

            // Any failure rolls back the insert and passes the error on to the caller.
            try
            {
                //// in transaction
                dc.DBConnection.BeginTransaction();

                ret.PointCtrl.PointName = pointName;
                ret.CoordValue = new Coordinate((double)pos.CenterCoord.N, (double)pos.CenterCoord.E, (double)pos.CenterCoord.Z);
                ret.CumulativeDist = pos.CumulativeDist;
                ret.TangentAngle = pos.TangentLineAngle;
                ret.HorizontalID = dc.Horizontal.HorizontalID;
                ret.DataSource = way;
                ret.Attributes = attribute;
                ret.AddToDB(dc.DBConnection);

                dc.DBConnection.CommitTransaction();
            }
            catch
            {
                dc.DBConnection.RollBackTransaction();
                throw;
            }

            return ret;
        }

        /// <summary>
        /// インターミディエイト点追加
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static DbIntermediatePnt AddToDBIntermidiatePnt(DataCenter dc, RoadPosition pos)
        {
            // Records the point as manually input with the plus-stake attribute, then appends it
            // to ListMid without sorting, so callers that need distance order must sort
            // afterwards.
            DbIntermediatePnt ret = AddToDBIntermidiatePnt(dc, pos.GetRoadPositionInfo(), pos.Name, DataSource.ManuallyInput, (int)AttributeData.PlusStake);
            dc.CoordinateControlList.ListMid.Add(ret);
            return ret;
        }

        /// <summary>
        /// 区間の割り付けで追加する
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <param name="div"></param>
        public static bool AddToDBIntermidiatePnt_Divide(DataCenter dc, RoadPosition pos1, RoadPosition pos2, int div)
        {
            // Returns false without adding anything when either end is missing or pos2 is not
            // strictly beyond pos1 in cumulative distance.
            if (pos1 == null || pos2 == null) { return false; }
            Distance length = pos2.CumulativeDist - pos1.CumulativeDist;
            if ((double)length <= 0) { return false; }

            // The loop runs from pos1 up to and including pos2 in steps of the length divided by
            // div; for example, from 100 to 140 with div 4 the step is 10 and the candidates are
            // 100, 110, 120, 130 and 140.
            length = length / (Distance)(double)div;
            for (Distance pos = pos1.CumulativeDist; (double)RoundCalc.Subtract(pos2.CumulativeDist, pos) >= 0; pos += length)
            {
                DbCoordBase find;
                // A distance already held by an intermediate point, or failing that by a ListEM
                // entry, is skipped, with equality judged by RoundCalc.Compare rather than by
                // exact comparison.
                find = dc.CoordinateControlList.ListMid.Find((pnt) => { return RoundCalc.Compare(pnt.CumulativeDist, pos) == 0; });
                if (find == null) { find = dc.CoordinateControlList.ListEM.Find((pnt) => { return RoundCalc.Compare(pnt._CumulativeDist, pos) == 0; }); }
                if (find == null)
                {
                    RoadPosition pl = RoadCalc.CalcCoordinate(dc, pos, (Distance)0d);
                    AddToDBIntermidiatePnt(dc, pl);

                    // Sorting after each insert keeps ListMid in cumulative-distance order while
                    // later distances are still being checked.
                    dc.CoordinateControlList.ListMid.Sort(DbIntermediatePnt.CompareByCumulativeDist);
                }
            }
            dc.CoordinateControlList.ListMid.Sort(DbIntermediatePnt.CompareByCumulativeDist);
            return true;
        }

        public static void AddPlusXSection(DataCenter dc)
        {
            try
            {
                dc.DBConnection.BeginTransaction();
                List<XSectionData> xSecDataList = XSectionControlEx.GetGlobalXSectionDataList(dc);
                if (xSecDataList != null && xSecDataList.Count > 0)
                {
                    foreach (DbIntermediatePnt ipnt in dc.CoordinateControlList.ListMid)
                    {
                        // Only points that are not from design data and that carry the plus-stake
                        // bit are considered.
                        if (ipnt.DataSource != DataSource.Design && (ipnt.Attributes & (int)AttributeData.PlusStake) != 0)
                        {
                            XSectionData secData = xSecDataList.Find(xsec => RoundCalc.Compare(xsec.XSection.CumulativDist, ipnt.CumulativeDist) == 0);
                            if (secData == null)
                            {
                                // With no cross section at the point's distance, one is built only
                                // when the distance lies strictly between the first and last
                                // entries' distances, so a point at or beyond those ends gets
                                // none.
                                if ((double)xSecDataList[0].CumulativeDist < (double)ipnt.CumulativeDist && (double)xSecDataList[xSecDataList.Count - 1].CumulativeDist > (double)ipnt.CumulativeDist)
                                {
                                    XSectionBuilderEx.MakeupXSection(dc, ipnt.CumulativeDist, 2, 0);
                                }
                            }
                            else
                            {
                                // An existing section whose attributes are exactly 0 is stripped,
                                // dropped from the local list and rebuilt at the same distance; a
                                // section with any attribute bit set is left alone.
                                if (secData.XSection.Attributes == 0)
                                {
                                    DeleteXSectionPlusStake(dc, secData, true);
                                    xSecDataList.Remove(secData);
                                    XSectionBuilderEx.MakeupXSection(dc, ipnt.CumulativeDist, 2, 0);
                                }
                            }
                        }
                    }
                }
                dc.DBConnection.CommitTransaction();
            }
            catch
            {
                // The error is not passed on, so the caller cannot tell a rolled-back run from a
                // successful one.
                dc.DBConnection.RollBackTransaction();
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="i"></param>
        /// <param name="plusList"></param>
        /// <param name="elemMidList"></param>
        public static void Delete(DataCenter dc, int i, List<DbIntermediatePnt> plusList, List<DbIntermediatePnt> elemMidList)
        {
            try
            {
                dc.DBConnection.BeginTransaction();
                List<XSectionData> xSecDataList = XSectionControlEx.GetGlobalXSectionDataList(dc);
                if (xSecDataList.Count > 0)
                {
                    // Picks the cross sections at plusList[i]'s distance that carry the plus-stake
                    // bit and not the design-change bit; sections from a design change are kept.
                    List<XSectionData> ret = xSecDataList.FindAll(xsec =>
                            RoundCalc.Compare(xsec.CumulativeDist, plusList[i].CumulativeDist) == 0
                            && (xsec.XSection.Attributes & (int)XSectionAttribute.DesignChange) == 0
                            && (xsec.XSection.Attributes & (int)AttributeData.PlusStake) != 0);
                    foreach (XSectionData xSecData in ret)
                    {
                        DeleteXSectionPlusStake(dc, xSecData, false);
                        xSecDataList.Remove(xSecData);
                    }
                }

                if (i >= 0 && i < plusList.Count)
                {
                    plusList[i].DeleteFromDB(dc.DBConnection);

                    // The element entry is looked up before RemoveAt because the lookup reads
                    // plusList[i], which afterwards would be a different point or out of range.
                    DbIntermediatePnt pnt = elemMidList.Find(mid => RoundCalc.Compare(mid.CumulativeDist, plusList[i].CumulativeDist) == 0);
                    if (pnt != null) { elemMidList.Remove(pnt); }

                    plusList.RemoveAt(i);
                    RoadSelect.AddIntermediatePoint(dc);
                }

                dc.DBConnection.CommitTransaction();
            }
            catch (Exception e)
            {
                // The rollback undoes only the database work; entries already removed from
                // plusList and elemMidList stay removed.
                dc.DBConnection.RollBackTransaction();
                MesBox.ShowWarning(e.Message);
            }
        }

        /// <summary>
        /// mode chooses the rule for build forms that carry a bank or CL flag: AddPlusXSection
        /// passes true, so their data is deleted only when the section's attributes are exactly 0,
        /// and Delete passes false, so it is deleted when the section has the plus-stake bit and
        /// not the design-change bit.
        /// </summary>
        private static void DeleteXSectionPlusStake(DataCenter dc, XSectionData xSecData, bool mode)
        {
            DbXSection dbxsec = xSecData.XSection.DbXSection;
            List<DbBuildForm> buildFormList = xSecData.BuildForm;
            if (buildFormList != null && buildFormList.Count > 0)
            {
                List<DbXSectionFormData> xSecFormDataList;
                // The form data is fetched with the first cross-section type's ID, or 0 when there
                // are no types, and only when there are build forms to process.
                int defaultXSecType = 0;
                if (dc.XSectType.DbXSectTypeList.Count > 0)
                {
                    defaultXSecType = dc.XSectType.DbXSectTypeList[0].XSectTypeID;
                }
                xSecFormDataList = DbXSectionFormData.GetList(dc.DBConnection, XSectionControl.GetXSectionsID(dc), defaultXSecType, true);

                foreach (DbBuildForm buildForm in buildFormList)
                {
                    // A build form with none of the left-bank, right-bank or CL flags is rebuilt
                    // when the section itself has a bank flag; otherwise its related data is
                    // deleted.
                    if ((buildForm.Attributes & (int)(AttributeData.LeftBank | AttributeData.RightBank | AttributeData.CL)) == 0)
                    {
                        if ((dbxsec.Attributes & (int)(AttributeData.LeftBank | AttributeData.RightBank)) != 0)
                        {
                            XSectionBuilder.MakeupXSection(dc, xSecFormDataList, dbxsec.CumulativeDist, 0, 2);
                        }
                        else
                        {
                            DbBuildForm.DeleteRelatedDataFromDB(dc.DBConnection, buildForm.BuildFormID, true);
                        }
                    }
                    else
                    {
                        bool del = false;
                        if (!mode)
                            del = ((dbxsec.Attributes & (int)XSectionAttribute.DesignChange) == 0
                                    && (dbxsec.Attributes & (int)AttributeData.PlusStake) != 0);
                        else
                            del = (dbxsec.Attributes == 0);
                        if (del)
                        {
                            DbBuildForm.DeleteRelatedDataFromDB(dc.DBConnection, buildForm.BuildFormID, true);
                        }
                    }
                }
            }

            // The build forms are reloaded after the deletions, so the section is deleted only
            // when none remain in the database; otherwise it is kept with only its plus-stake bit
            // cleared.
            buildFormList = DbBuildForm.GetBuildFormListFromDB(dc.DBConnection, dbxsec.XSectionID);
            if (buildFormList == null || buildFormList.Count == 0)
            {
                dbxsec.DeleteFromDB(dc.DBConnection);
            }
            else
            {
                dbxsec.Attributes &= ~(int)AttributeData.PlusStake;
                dbxsec.UpdateToDB(dc.DBConnection);
            }
        }
        #endregion
    }

}
