/*
 * Builds or refreshes one stored cross section from a section freshly calculated at a given
 * distance. MakeupXSection calculates the section, then in one transaction finds or creates the
 * section row and updates its attribute bits. When no stored build form matches a template of the
 * current section type, it writes new build forms with their points; otherwise UpdatePnts
 * reconciles the control targets and the controlled flag of each point. addAttributes decides both
 * the stored bits and whether the section is a control section.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public static class XSectionBuilderEx
    {
        /// <summary>
        /// Returns false when nothing can be calculated, the section carries bit 0x40000000 or the
        /// transaction was rolled back, and true otherwise.
        /// </summary>
        public static bool MakeupXSection(DataCenter instance, Distance cumulativeDist, int addAttributes, int deleteAttributes)
        {
            DBConnection dbConnection = instance.DBConnection;
            XSection xsec = new XSection();

            // A failed calculation and an empty result both stop before any transaction is opened.
            if (XSectionControlEx.CalcXSection(instance, cumulativeDist, xsec, instance.XSectType) == CalcResultStatus.Fail ||
                xsec.ComposedPoints.Count == 0)
            {
                return false;
            }

            try
            {
                dbConnection.BeginTransaction();

                List<DbBuildForm> bfList = null;
                DbXSection dbXSection = DbXSection.SearchDbByCumulativeDist(dbConnection,
                    instance.XSections.XSectionsID,
                    cumulativeDist);

                // A missing section is created with addAttributes as its whole attribute set.
                if (dbXSection == null)
                {
                    dbXSection = new DbXSection();
                    dbXSection.XSectionsID = instance.XSections.XSectionsID;
                    // If addAttributes has bit 2 or bit 4 (mask 6), the section is not a control
                    // section; for example, 4 & 6 = 4 gives false, while 1 & 6 = 0 gives true.
                    dbXSection.ControlSect = ((addAttributes & 6) != 0) ? false : true;
                    dbXSection.CumulativeDist = cumulativeDist;
                    dbXSection.Attributes = addAttributes;
                    dbXSection.AddToDB(dbConnection);
                }
                else
                {
                    // A section with the DesignChange attribute is left untouched; the commit only
                    // closes the transaction, which has written nothing yet.
                    if ((dbXSection.Attributes & (int)XSectionAttribute.DesignChange) != 0)
                    {
                        dbConnection.CommitTransaction();
                        return false;
                    }

                    // Bits in deleteAttributes are cleared before addAttributes are set, so a bit
                    // present in both ends up set; for example, attributes 10 with delete 2 and
                    // add 4 gives (10 & ~2) | 4 = 12.
                    dbXSection.Attributes = (dbXSection.Attributes & ~deleteAttributes) | addAttributes;
                    dbXSection.ControlSect = ((addAttributes & 6) != 0) ? false : true;
                    dbXSection.UpdateToDB(dbConnection);

                    bfList = new List<DbBuildForm>();
                    List<DbBuildForm> _bfList = DbBuildForm.GetBuildFormListFromDB(dbConnection,
                        dbXSection.XSectionID);

                    // Only stored build forms whose template belongs to the current section type
                    // are kept, in the order of the template list; forms of other templates are
                    // ignored.
                    foreach (DbBuildFormTemplate template in instance.XSectType.DbTemplateList)
                    {
                        DbBuildForm targetBF = _bfList.Find(bf => bf.TemplateID == template.TemplateID);

                        if (targetBF != null)
                        {
                            bfList.Add(targetBF);
                        }
                    }
                }

                // 新規追加
                if(bfList == null || bfList.Count == 0)
                {
                    // New build forms are written when the section is new or none of its forms
                    // match a current template.
                    for (int i = 0; i < xsec.BuildForm.Count; i++)
                    {
                        List<ComposedPoint> composedPnts = new List<ComposedPoint>();

                        // Points come from the per-form list at the same index when that list is
                        // long enough; otherwise they are filtered from all points by the
                        // calculated form's BuildFormID.
                        if (i < xsec.ComposedPntListByBuildForm.Count)
                        {
                            composedPnts = xsec.ComposedPntListByBuildForm[i];
                        }
                        else
                        {
                            composedPnts = xsec.ComposedPoints.FindAll(cp => cp.BuildFormID == xsec.BuildForm[i].BuildFormID);
                        }

                        // A form with no points is skipped, so no empty build form is stored.
                        if (composedPnts.Count > 0)
                        {
                            DbBuildForm bf = new DbBuildForm();
                            bf.Template = xsec.BuildForm[i].Template;
                            bf.XSectTypeID = xsec.BuildForm[i].XSectTypeID;
                            bf.XSectionID = dbXSection.XSectionID;
                            bf.Attributes = 0;
                            bf.AddToDB(dbConnection);

                            XSectionBuilder.AddNewPnts(instance.DBConnection,
                                                       cumulativeDist,
                                                       xsec.CenterCoordinate.Z,
                                                       composedPnts,
                                                       bf,
                                                       dbXSection.ControlSect);
                        }
                    }
                }
                else
                {
                    // Existing forms keep their rows; only the control targets and the point flags
                    // are refreshed.
                    UpdatePnts(instance, cumulativeDist, xsec, bfList, dbXSection.ControlSect);
                }

                dbConnection.CommitTransaction();
            }
            catch
            {
                // The exception is swallowed here; the rollback is reported by returning false.
                dbConnection.RollBackTransaction();
                return false;
            }

            return true;
        }

        private static void UpdatePnts(DataCenter instance, Distance cumulativeDist, XSection xsec, List<DbBuildForm> bfList, bool control)
        {
            // All control target points and control targets of the matched build forms are loaded
            // once up front; each calculated point is then compared with the wanted control state.
            List<DbFormCtrlTargetPnt> ctrlPntList = new List<DbFormCtrlTargetPnt>();
            List<DbFormCtrlTarget> ctrlList = new List<DbFormCtrlTarget>();

            // DBから取ってくる
            foreach (DbBuildForm bf in bfList)
            {
                List<DbFormCtrlTargetPnt> _ctrlPntList =
                    DbFormCtrlTargetPnt.GetFormCtrlTargetPntListBuildFormIDFromDB(instance.DBConnection, bf.BuildFormID);
                if (_ctrlPntList != null)
                {
                    ctrlPntList.AddRange(_ctrlPntList);
                }

                List<DbFormCtrlTarget> _ctrlList =
                    DbFormCtrlTarget.GetFormCtrlTargetListFromDB(instance.DBConnection, bf.BuildFormID);
                if (_ctrlList != null)
                {
                    ctrlList.AddRange(_ctrlList);
                }
            }

            for (int i = 0; i < xsec.ComposedPoints.Count; i++)
            {
                ComposedPoint cpt = xsec.ComposedPoints[i];
                DbComposedPnt cp = cpt.ComposedPnt;

                // A point switching from controlled to not controlled loses every target point
                // that names it and every target that uses it as either end.
                if (cp.Controled != null && cp.Controled == true && control == false)
                {
                    List<DbFormCtrlTargetPnt> ctrlPntSearchList = ctrlPntList.FindAll(tgtpt =>
                        tgtpt.ComposedPntID == cp.ComposedPntID);

                    // 追加するComposedPntIDに紐づくポイントが登録されていたらControl線のDB登録を削除する
                    foreach (DbFormCtrlTargetPnt ctrlPnt in ctrlPntSearchList)
                    {
                        ctrlPnt.DeleteFromDB(instance.DBConnection);
                    }

                    List<DbFormCtrlTarget> ctrlSearchList = ctrlList.FindAll(tgt =>
                        tgt.ComposedPntID1 == cp.ComposedPntID || tgt.ComposedPntID2 == cp.ComposedPntID);

                    // 追加するComposedPntIDに紐づくPipeが登録されていたらControl線のDB登録を削除する
                    foreach (DbFormCtrlTarget ctrl in ctrlSearchList)
                    {
                        ctrl.DeleteFromDB(instance.DBConnection);
                    }
                }

                if ((cp.Controled == null || cp.Controled == false) && control == true)
                {
                    // A point that becomes controlled gets a new target whose two ends are the
                    // point itself, then a target point tying its build form to that target; the
                    // target's ID is read after its AddToDB.
                    DbFormCtrlTarget newTgt = new DbFormCtrlTarget();
                    newTgt.ComposedPntID1 = cp.ComposedPntID;
                    newTgt.ComposedPntID2 = cp.ComposedPntID;
                    newTgt.XSectionsID = instance.XSections.XSectionsID;
                    newTgt.AddToDB(instance.DBConnection);

                    DbFormCtrlTargetPnt newCtrl = new DbFormCtrlTargetPnt();
                    newCtrl.BuildFormID = cp.BuildFormID;
                    newCtrl.ComposedPntID = newTgt.ComposedPntID1;
                    newCtrl.FormCtrlTargetID = newTgt.FormCtrlTargetID;
                    newCtrl.AddToDB(instance.DBConnection);
                }

                // The flag is set on every point, but only points with a nonzero ID are written
                // back.
                cp.Controled = control;

                if (cp.ComposedPntID != 0)
                {
                    cp.UpdateToDB(instance.DBConnection);
                }
            }
        }
    }
}
