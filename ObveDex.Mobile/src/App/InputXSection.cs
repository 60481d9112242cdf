/*
 * Adds, replaces, edits and deletes cross sections of the current alignment in the database, doing
 * each change inside a transaction on the DataCenter's connection. AddXSection first makes sure a
 * section set and a section type exist through Initialize. It then refuses distances off the
 * centre line and sections that already carry protected attributes, deletes any replaceable
 * section at that distance, and writes a new section, build form and points. EditXSection
 * validates the pair of sections, then either moves a section to a new distance (clear the old
 * data, clear the target distance, add again) or rewrites the points of one build form in place.
 * Failures roll back and return false, and some paths also show a warning.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class InputXSection
    {
        /// <summary>
        /// 横断の追加
        /// </summary>
        /// <param name="instance">DataCenter</param>
        /// <param name="xsection">XSection</param>
        public static bool AddXSection(DataCenter instance, XSection xsection, bool connectFlag)
        {
            // The section set is created or loaded on demand; if Initialize cannot run because no
            // alignment is stored, the HorizontalID check below returns false.
            if (instance.XSections == null || instance.XSections.XSectionsID == 0)
            {
                Initialize(instance);
            }

            List<ComposedPoint> composedPnts = xsection.ComposedPoints;
            Distance cumulativeDist = xsection.CumulativDist;
            // Nothing is written when there are no points to store.
            if (composedPnts == null || composedPnts.Count == 0)
            {
                return false;
            }

            // The distance must lie on the centre line of a stored alignment; these checks come
            // before any transaction, so the early returns need no rollback.
            if (instance.Horizontal.HorizontalID == 0 || !instance.Horizontal.IsOnCenterLine(cumulativeDist))
            {
                return false;
            }

            List<XSectionData> xsectDataList = XSectionControlEx.GetGlobalXSectionDataList(instance);
            XSectionData xsectData = null;

            if (xsectDataList != null && xsectDataList.Count > 0)
            {
                // A section counts as already present when RoundCalc.Compare reports its distance
                // equal to the new one, not only on exact equality.
                xsectData = xsectDataList.Find(xsect =>
                    RoundCalc.Compare(xsect.XSection.CumulativDist, cumulativeDist) == 0);

                if (xsectData != null)
                {
                    foreach (DbBuildForm build in xsectData.BuildForm)
                    {
                        // Any build form with one of the low three attribute bits set (mask 7)
                        // blocks replacement; for example, a form written below with 0x02 gives
                        // 0x02 & 7 = 2, so false is returned. The calibrate attribute on the
                        // section blocks it too.
                        if ((build.Attributes & 7) != 0)
                        {
                            return false;
                        }
                    }

                    if ((xsectData.XSection.Attributes & XSection.ATR_CALIBRATE) != 0)
                    {
                        return false;
                    }

                    // Only replaceable sections reach this point. DeleteXSection commits its own
                    // transaction, so the old section is already removed before the new
                    // transaction begins, and it stays removed even if the add below fails.
                    DeleteXSection(instance, xsectData.XSection);
                }
            }

            bool ret = false;
            try
            {
                instance.DBConnection.BeginTransaction();

                // The new row is a control section at the requested distance with no names; its
                // XSectionID after AddToDB becomes the parent of the build form below.
                DbXSection dbXSection = new DbXSection();
                dbXSection.XSectionsID = instance.XSections.XSectionsID;
                dbXSection.ControlSect = true;
                dbXSection.CumulativeDist = cumulativeDist;
                dbXSection.XSectionName = null;
                dbXSection.XSectionName2 = null;
                dbXSection.AddToDB(instance.DBConnection);

                XSection xSroot = new XSection(dbXSection);

                // The Z of this centre coordinate is passed to AddNewPnts as the section's
                // elevation.
                xSroot.CenterCoordinate = xsection.CenterCoordinate;

                DbBuildForm buildForm = null;

                DbBuildFormTemplate template = null;
                // Templates are chosen in this order: the stored template of the input's first
                // build form; else a new "Template1" if the section type has none; else the
                // template numbered 1; else the first in the list.
                if (xsection.BuildForm.Count != 0)
                {
                    buildForm = DbBuildForm.SearchDB(instance.DBConnection,
                        xsection.BuildForm[0].BuildFormID);
                    if (buildForm != null)
                    {
                        template = DbBuildFormTemplate.SearchDB(instance.DBConnection,
                            buildForm.TemplateID);
                    }
                }

                if (template == null)
                {
                    if (instance.XSectType.DbTemplateList.Count == 0)
                    {
                        DbBuildFormTemplate newTemplate = new DbBuildFormTemplate();
                        newTemplate.XSectionsID = instance.XSections.XSectionsID;
                        newTemplate.Name = "Template1";
                        // The created template is also added to the in-memory list, so later calls
                        // find it without reloading.
                        newTemplate.AddToDB(instance.DBConnection);
                        instance.XSectType.DbTemplateList.Add(newTemplate);
                        template = newTemplate;
                    }
                    else
                    {
                        // 番号が1のテンプレートを検索する
                        foreach (DbBuildFormTemplate findTemp in instance.XSectType.DbTemplateList)
                        {
                            if (findTemp.Number == 1)
                            {
                                template = findTemp;
                                break;
                            }
                        }

                        // それでも見つからない場合はリストの先頭のテンプレートを使用
                        if (template == null)
                        {
                            template = instance.XSectType.DbTemplateList[0];
                        }
                    }
                }

                // Without a template, the section row written above is rolled back together with
                // everything else.
                if (template == null)
                {
                    instance.DBConnection.RollBackTransaction();
                    return false;
                }
                else
                {
                    buildForm = new DbBuildForm();
                    // The connect flag is stored in the build form as 0x02 when set and 0x01 when
                    // not; either value, under mask 7, later keeps AddXSection from replacing this
                    // section.
                    buildForm.Attributes = (connectFlag == true) ? 0x02 : 0x01;
                    buildForm.XSectionID = dbXSection.XSectionID;
                    // The first section type is linked when one exists; otherwise XSectTypeID
                    // keeps its default.
                    if (instance.XSectType.DbXSectTypeList.Count != 0)
                    {
                        buildForm.XSectTypeID = instance.XSectType.DbXSectTypeList[0].XSectTypeID;
                    }

                    buildForm.Template = template;
                    buildForm.AddToDB(instance.DBConnection);
                }

                // Each point's code is copied into its database record before AddNewPnts stores
                // the points.
                foreach (ComposedPoint cp in composedPnts)
                {
                    cp.ComposedPnt.CPCode = cp.Code;
                }

                XSectionBuilder.AddNewPnts(instance.DBConnection,
                                           cumulativeDist,
                                           xSroot.CenterCoordinate.Z,
                                           composedPnts,
                                           buildForm,
                                           dbXSection.ControlSect);

                instance.DBConnection.CommitTransaction();
                ret = true;
            }
            catch (Exception ex)
            {
                // Any failure inside the transaction undoes the section, build form and points
                // together and shows the message to the user.
                instance.DBConnection.RollBackTransaction();
                MesBox.ShowWarning(ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 指定の横断の削除
        /// </summary>
        /// <param name="dc">DataCenter</param>
        /// <param name="xsec">XSection</param>
        public static void DeleteXSection(DataCenter dc, XSection xsec)
        {
            // Deletes each build form with its related data and deletes the section row only when
            // the database holds no build forms for it anymore. Errors roll back and show a
            // warning, but the caller is not told.
            try
            {
                dc.DBConnection.BeginTransaction();

                DbXSection dbXSection = xsec.DbXSection;
                List<DbBuildForm> bfList = xsec.BuildForm;
                if (bfList != null && bfList.Count > 0)
                {
                    foreach (DbBuildForm build in bfList)
                    {
                        DbBuildForm.DeleteRelatedDataFromDB(dc.DBConnection, build.BuildFormID, true);

                        // The template is looked up again after the delete; only when the database
                        // no longer has it is it removed from the DataCenter's list, which keeps
                        // the list in step with the database.
                        if (DbBuildFormTemplate.SearchDB(dc.DBConnection, build.TemplateID) == null)
                        {
                            DbBuildFormTemplate template = dc.XSectType.DbTemplateList.Find(temp =>
                                temp.TemplateID == build.TemplateID);

                            if (template != null)
                            {
                                dc.XSectType.DbTemplateList.Remove(template);
                            }
                        }
                    }
                }

                // The build forms are read again from the database instead of taken from xsec, so
                // forms that are not held in memory still keep the section row.
                bfList = DbBuildForm.GetBuildFormListFromDB(dc.DBConnection, dbXSection.XSectionID);
                if (bfList == null || bfList.Count == 0)
                {
                    dbXSection.DeleteFromDB(dc.DBConnection);
                }

                dc.DBConnection.CommitTransaction();
            }
            catch (Exception ex)
            {
                dc.DBConnection.RollBackTransaction();
                MesBox.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// 指定の横断の削除
        /// </summary>
        /// <param name="dc">DataCenter</param>
        /// <param name="xSecData">XSectionData</param>
        public static void DeleteXSection(DataCenter dc, XSectionData xSecData)
        {
            // Deletes the section held by the data item through the XSection overload.
            DeleteXSection(dc, xSecData.XSection);
        }

        /// <summary>
        /// 横断構築データインスタンスのイニシャライズ処理
        /// </summary>
        /// <param name="dc">DataCenter</param>
        private static void Initialize(DataCenter dc)
        {
            // Without a stored alignment there is nothing to attach a section set to, so nothing
            // is created.
            if (dc.Horizontal == null || dc.Horizontal.HorizontalID == 0)
            {
                return;
            }

            try
            {
                dc.DBConnection.BeginTransaction();

                DbXSections dbXSections = null;

                // The first section set stored for the alignment is reused; a new one is created
                // only when none exists, and it is linked to the vertical alignment when one is
                // stored.
                if (dc.XSections == null || dc.XSections.XSectionsID == 0)
                {
                    List<DbXSections> xsectionsList =
                        DbXSections.GetXSectionsListFromDB(dc.DBConnection, dc.Horizontal.HorizontalID);
                    if (xsectionsList == null || xsectionsList.Count == 0)
                    {
                        dbXSections = new DbXSections();
                        dbXSections.AlignmentID = dc.Horizontal.HorizontalID;
                        if (dc.Vertical.VerticalID > 0)
                        {
                            dbXSections.VerticalID = dc.Vertical.VerticalID;
                        }
                        dbXSections.AddToDB(dc.DBConnection);
                    }
                    else
                    {
                        dbXSections = xsectionsList[0];
                    }

                    dc.XSections = dbXSections;
                }
                else
                {
                    dbXSections = dc.XSections;
                }

                DbXSectType dbXSectType = null;
                // A section type is loaded or created only when the DataCenter has none; the first
                // stored type of the section set is used.
                if (dc.XSectType == null || dc.XSectType.DbXSectTypeList.Count == 0)
                {
                    List<DbXSectType> list = DbXSectType.GetAllXSectTypeFromDB(dc.DBConnection,
                        dbXSections.XSectionsID);

                    if(list.Count > 0)
                    {
                        dbXSectType = list[0];
                    }
                    else
                    {
                        dbXSectType = new DbXSectType();
                        dbXSectType.XSectionsID = dbXSections.XSectionsID;
                        dbXSectType.AddToDB(dc.DBConnection);
                    }

                    XSectType xst = new XSectType();
                    xst.DbXSectTypeList.Add(dbXSectType);
                    dc.XSectType = xst;
                }

                dc.DBConnection.CommitTransaction();
            }
            catch
            {
                // Errors are rolled back with no message and no result; callers see only that the
                // DataCenter fields were not set.
                dc.DBConnection.RollBackTransaction();
            }
        }

        /// <summary>
        /// 指定の横断の編集
        /// </summary>
        /// <param name="instance">DataCenter</param>
        /// <param name="xsecOld">旧XSection</param>
        /// <param name="xsecNew">新XSection</param>
        public static bool EditXSection(DataCenter instance, XSection xsecOld, XSection xsecNew, bool connectFlagNew)
        {
            // Validation comes first. For example, moving a section from 100.000 to 120.000 takes
            // the change-distance path unless a protected section already sits at 120.000, while
            // 100.000 to 100.000 rewrites the points in place.
            if (CheckXSection(instance, xsecOld, xsecNew))
            {
                if (RoundCalc.Compare(xsecOld.CumulativDist, xsecNew.CumulativDist) != 0)
                {
                    if (!CheckExsitXSection(instance, xsecNew))
                    {
                        return EditXSectionChangeCumulativ(instance, xsecOld, xsecNew, connectFlagNew);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return EditXSectionSameCumulativ(instance, xsecOld, xsecNew, connectFlagNew);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True only when all three inputs are present, the job type is not Norma, both sections
        /// have a first build form, and the new distance lies on the centre line of a stored
        /// alignment.
        /// </summary>
        private static bool CheckXSection(DataCenter dataCenter, XSection xsecOld, XSection xsecNew)
        {
            bool ret = false;
            if (dataCenter != null && xsecOld != null && xsecNew != null &&
                dataCenter.JobInfo.JobType != JobType.Norma)
            {
                DbBuildForm bfNew = Util.Find(xsecNew.BuildForm, 0);
                DbBuildForm bfOld = Util.Find(xsecOld.BuildForm, 0);
                if (bfNew != null && bfOld != null)
                {
                    if (dataCenter.Horizontal.HorizontalID == 0 || !dataCenter.Horizontal.IsOnCenterLine(xsecNew.CumulativDist))
                    {
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reports true only when a stored section at the new distance has a build form with an
        /// attribute bit inside mask 0x17; for example, 0x01 &amp; 0x17 = 1 blocks the edit, while
        /// 0x08 &amp; 0x17 = 0 does not. A section found without such bits counts as absent and is
        /// cleared later.
        /// </summary>
        private static bool CheckExsitXSection(DataCenter dataCenter, XSection xsecNew)
        {
            if (dataCenter != null && xsecNew != null)
            {
                DbXSection dbXSection = DbXSection.SearchDbByCumulativeDist(dataCenter.DBConnection,
                    dataCenter.XSections.XSectionsID, xsecNew.CumulativDist);
                if (dbXSection != null)
                {
                    //見つかったならでデフォルトの修正、が入っているかどうかを見る
                    List<DbBuildForm> bfList =
                        DbBuildForm.GetBuildFormListFromDB(dataCenter.DBConnection, dbXSection.XSectionID);

                    if (bfList != null)
                    {
                        foreach (DbBuildForm build in bfList)
                        {
                            if ((build.Attributes & 0x17) != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 指定の横断の編集（横断距離有）
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsecOld">旧XSection</param>
        /// <param name="xsecNew">新XSection</param>
        private static bool EditXSectionChangeCumulativ(DataCenter dataCenter, XSection xsecOld, XSection xsecNew, bool connectFlagNew)
        {
            try
            {
                // A false result from the main step is turned into an exception so that both
                // outcomes share the rollback path; no message is shown here.
                dataCenter.DBConnection.BeginTransaction();

                if (EditXSectionChangeCumulativMain(dataCenter, xsecOld, xsecNew, connectFlagNew))
                {
                    dataCenter.DBConnection.CommitTransaction();
                    return true;
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                dataCenter.DBConnection.RollBackTransaction();
                return false;
            }
        }

        /// <summary>
        /// 指定の横断の編集実処理（横断距離有）
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsecOld">旧XSection</param>
        /// <param name="xsecNew">新XSection</param>
        private static bool EditXSectionChangeCumulativMain(DataCenter dataCenter, XSection xsecOld, XSection xsecNew, bool connectFlagNew)
        {
            //旧編集データの存在チェック
            List<DbBuildForm> bfList = DbBuildForm.GetBuildFormListFromDB(dataCenter.DBConnection, xsecOld.DbXSection.XSectionID);
            // When the old section has several build forms, only the form first in the in-memory
            // list is removed with its related data, and the section stays for the others; with a
            // single form, the whole section goes with its related data.
            if (Util.Find(bfList, 0) != null)
            {
                if (bfList.Count > 1)
                {
                    DbBuildForm.DeleteRelatedDataFromDB(dataCenter.DBConnection, xsecOld.BuildForm[0].BuildFormID, true);
                }
                else
                {
                    DbXSection.DeleteRelatedDataFromDB(dataCenter.DBConnection, xsecOld.DbXSection.XSectionID, true);
                }
            }

            //新データのデフォルト検索
            //見つかったなら削除
            if (DbXSection.SearchDbByCumulativeDist(dataCenter.DBConnection, dataCenter.XSections.XSectionsID, xsecNew.CumulativDist) != null)
            {
                // Any section still at the new distance has passed CheckExsitXSection, so it has
                // no protected build forms and is deleted with its related data before the add.
                DbXSection.DeleteRelatedDataFromDB(dataCenter.DBConnection, DbXSection.SearchDbByCumulativeDist(dataCenter.DBConnection, dataCenter.XSections.XSectionsID, xsecNew.CumulativDist).XSectionID, true);
            }

            // AddXSection, which opens its own transaction on the same connection, writes the new
            // section; its result decides whether the caller commits or rolls back.
            return AddXSection(dataCenter, xsecNew, connectFlagNew);
        }

        /// <summary>
        /// 指定の横断の編集（横断距離無）
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsecOld">旧XSection</param>
        /// <param name="xsecNew">新XSection</param>
        private static bool EditXSectionSameCumulativ(DataCenter dataCenter, XSection xsecOld, XSection xsecNew, bool connectFlagNew)
        {
            bool ret = false;
            try
            {
                dataCenter.DBConnection.BeginTransaction();

                if (EditXSectionSameCumulativMain(dataCenter, xsecOld, xsecNew, connectFlagNew))
                {
                    dataCenter.DBConnection.CommitTransaction();
                    ret = true;
                }
                else
                {
                    // A false result becomes a plain Exception so it rolls back like a real
                    // failure, and the warning then shows that exception's default message.
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                dataCenter.DBConnection.RollBackTransaction();
                MesBox.ShowWarning(ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 指定の横断の編集実処理（横断距離無）
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsecOld">旧XSection</param>
        /// <param name="xsecNew">新XSection</param>
        private static bool EditXSectionSameCumulativMain(DataCenter dataCenter, XSection xsecOld, XSection xsecNew, bool connectFlagNew)
        {
            bool ret = false;
            // Only the first build form of the new section is handled, and a form with the same
            // BuildFormID must exist in the old section; otherwise nothing is written and false is
            // returned.
            if (dataCenter != null && xsecOld != null && xsecNew != null)
            {
                ComposedPoint newCp = Util.Find(xsecNew.ComposedPoints, 0);
                if (newCp != null)
                {
                    DbBuildForm buildNew = Util.Find(xsecNew.BuildForm, 0);
                    if (buildNew != null)
                    {
                        // The connect flag is stored as in AddXSection: 0x02 when set and 0x01
                        // when not.
                        buildNew.Attributes = (connectFlagNew == true) ? 0x02 : 0x01;
                        DbBuildForm buildOld = xsecOld.BuildForm.Find(input => input.BuildFormID == buildNew.BuildFormID);
                        if (buildOld != null)
                        {
                            buildNew.UpdateToDB(dataCenter.DBConnection);
                            // The old points of the matched form are deleted with their related
                            // data before the new points are added, so the form ends up with only
                            // the new set; points of other forms are kept.
                            foreach (ComposedPoint cp in xsecOld.ComposedPoints)
                            {
                                if (cp.BuildFormID == buildOld.BuildFormID)
                                {
                                    DbComposedPnt.DeleteRelatedDataFromDB(dataCenter.DBConnection, cp.ComposedPntID, true);
                                }
                            }

                            // The points are stored as control points, using the new section's
                            // distance and centre elevation.
                            XSectionBuilder.AddNewPnts(dataCenter.DBConnection,
                                xsecNew.CumulativDist,
                                xsecNew.CenterCoordinate.Z,
                                xsecNew.ComposedPoints,
                                buildNew,
                                true);

                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }
    }
}
