/*
 * Inserts or updates a cross-section at a given cumulative distance by interpolating between two
 * neighbouring sections of the same template that lie on either side of it. MakeupXSection runs
 * the whole job in one database transaction. MakeupXSectionMain walks consecutive pairs of the
 * input list and finds or creates the DbXSection within 0.001 of the distance. It then either
 * creates a build form with freshly interpolated composed points, or brings the stored points in
 * line with the interpolated ones. Points form a centre point plus left and right chains ordered
 * outward, and each outward link is recorded as a width form-control target from the inner point
 * to the outer one.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveDex.Mobile.App
{
    public static class XSectionBuilder
    {
        /// <summary>Attributes added to a section made at a centre-line element point or a cross-section change (AttributeData.CL).</summary>
        public const int MODE_CENTERL = (int)AttributeData.CL;
        /// <summary>Attributes added to a section made at a numbered station: none.</summary>
        public const int MODE_INTERMED = 0;
        /// <summary>Attributes added to a section made at a point without a station number; like a plus stake (bit 2) it is no control section.</summary>
        public const int MODE_IP = 4;

        /// <summary>
        /// 断面図表構築データ作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="chgList">処理対象データ</param>
        /// <param name="cumulativeDist">計算済みの現在距離</param>
        /// <param name="addAttributes">追加属性</param>
        /// <param name="deleteAttributes">削除属性</param>
        /// <returns>更新あり：True</returns>
        public static bool MakeupXSection(DataCenter dataCenter, List<DbXSectionFormData> chgList, Distance cumulativeDist, int addAttributes, int deleteAttributes)
        {
            // Becomes true once any pair has been written; MakeupXSectionMain sets it through ref.
            bool update = false;
            try
            {
                // All inserts and updates for every pair share this one transaction, so on an
                // exception none of them are kept.
                dataCenter.DBConnection.BeginTransaction();
                MakeupXSectionMain(dataCenter, chgList, cumulativeDist, addAttributes, deleteAttributes, ref update);
                dataCenter.DBConnection.CommitTransaction();
            }
            catch
            {
                // Any exception ends here after the rollback and is not rethrown; the caller only
                // receives the boolean.
                dataCenter.DBConnection.RollBackTransaction();
            }
            return update;
        }
        /// <summary>
        /// Pairs each element with the one before it, so the list is read as consecutive edges.
        /// Each qualifying pair yields at most one section and one build form at cumulativeDist.
        /// </summary>
        private static void MakeupXSectionMain(DataCenter dataCenter, List<DbXSectionFormData> chgList, Distance cumulativeDist, int addAttributes, int deleteAttributes, ref bool update)
        {
          // Null on the first iteration, so IsOK rejects element 0 and pairing starts with
          // elements 0 and 1.
          DbXSectionFormData prevEdge = null;
          foreach (DbXSectionFormData nextEdge in chgList)
          {
            // Only a pair that strictly brackets cumulativeDist and shares a template name is
            // used.
            if (IsOK(prevEdge, nextEdge, cumulativeDist))
            {

              // The template is taken from the previous edge; IsOK has already checked that both
              // edges have the same template name.
              DbBuildFormTemplate buildFormTemplate = DbBuildFormTemplate.SearchDB(dataCenter.DBConnection, prevEdge.TemplateID);
              DbBuildForm buildForm = null;

              // Reuses an existing section within ±0.001 of the target; for example, a stored
              // 110.000 is matched for a cumulativeDist of 110.0005.
              DbXSection xSection = SearchDbByCumulativeDistOffset(dataCenter.DBConnection, buildFormTemplate.XSectionsID, cumulativeDist, (Distance)0.001);
              if (addAttributes == 0 && xSection == null)
              {
                xSection = SearchDbByCumulativeDistOffset(dataCenter.DBConnection, buildFormTemplate.XSectionsID, cumulativeDist,
                                                                                        (Distance)0.001);
              }
              // No section near this distance yet, so one is created with only addAttributes set.
              if (xSection == null)
              {
                xSection = AddToDB_DbXSection(dataCenter.DBConnection, buildFormTemplate.XSectionsID, cumulativeDist, addAttributes);
              }
              else
              {
                // A section flagged DesignChange is left untouched. The continue also skips the
                // prevEdge assignment at the end of the loop, so the next pair still starts from
                // this prevEdge.
                if ((xSection.Attributes & (int)XSectionAttribute.DesignChange) != 0)
                {
                  continue;
                }
                // For an existing section, attributes are merged first, and then a build form of
                // this template already attached to it is looked up.
                xSection = UpdateToDB_DbXSection(dataCenter.DBConnection, xSection, addAttributes, deleteAttributes);
                buildForm = DbBuildForm.SearchDbByTemplate(dataCenter.DBConnection, xSection.XSectionID, buildFormTemplate.TemplateID);
              }
              if (buildForm == null) //buildFormがない場合は追加する
              {
                // Reached for a new section, and also for an existing section that has no build
                // form of this template.
                buildForm = AddToDB_DbBuldForm(dataCenter.DBConnection, buildFormTemplate, xSection.XSectionID, prevEdge.XSectTypeID);
                // A new build form gets interpolated points, inserted with a centre height of 0.
                AddComposedPoints(dataCenter.DBConnection, cumulativeDist, prevEdge, nextEdge, buildForm, xSection.ControlSect);
              }
              else
              {
                // An existing build form has its stored points updated, extended or trimmed to
                // match the interpolation.
                UpdatePnts(dataCenter.DBConnection, cumulativeDist, prevEdge, nextEdge, buildForm, xSection.ControlSect);
              }
              update = true;
            }

            // Advances the pair window: the current edge becomes the previous edge for the next
            // element.
            prevEdge = nextEdge;
          }
        }

        /// <summary>
        /// True when both edges exist, share a template name, lie strictly on either side of
        /// cumulativeDist (compared through RoundCalc), and bit 1 of nextEdge's build form
        /// attributes is clear. For example, edges at 100 and 120 with cumulativeDist 110 qualify,
        /// but a cumulativeDist equal to 100 does not.
        /// </summary>
        private static bool IsOK(DbXSectionFormData prevEdge, DbXSectionFormData nextEdge, Distance cumulativeDist)
        {
            return prevEdge != null && nextEdge != null
                && prevEdge.TemplateName == nextEdge.TemplateName
                && RoundCalc.Compare(prevEdge.CumulativeDist, cumulativeDist) < 0
                && RoundCalc.Compare(nextEdge.CumulativeDist, cumulativeDist) > 0
                && (nextEdge.BuildFormAttributes & 1) == 0 
                ;
        }
        /// <summary>
        /// Searches the sections of the set in [cumulativeDist − offset, cumulativeDist + offset]
        /// and keeps the element at index 0. The hit's CumulativeDist is replaced in memory by the
        /// exact requested value, which UpdateToDB_DbXSection writes back.
        /// </summary>
        private static DbXSection SearchDbByCumulativeDistOffset(DBConnection dbConnection,
                                                                    int xSectionsID, 
                                                                    Distance cumulativeDist, 
                                                                    Distance offset)
        {
            DbXSection xSection = Util.Find(DbXSection.SearchDbByCumulativeDist(dbConnection, xSectionsID, cumulativeDist - offset, cumulativeDist + offset), 0);
            if (xSection != null)
            {
                xSection.CumulativeDist = cumulativeDist;    
                return xSection;
            }
            return null;
        }


        /// <summary>
        /// The new section's distance is rounded through RoundCalc, XSectChg is false, and its
        /// control flag is derived from addAttributes.
        /// </summary>
        private static DbXSection AddToDB_DbXSection(DBConnection dbConnection, int xSectionsID, Distance cumulativeDist, int addAttributes)
        {
            DbXSection xSection = new DbXSection()
            {
                XSectionsID = xSectionsID,
                XSectChg = false,
                Attributes = addAttributes,
                CumulativeDist = RoundCalc.Round(cumulativeDist), //距離
                ControlSect = IsControlSect(addAttributes) //コントロール断面判定
            };
            xSection.AddToDB(dbConnection);
            return xSection;
        }
        private static DbXSection UpdateToDB_DbXSection(DBConnection dbConnection, DbXSection xSection, int addAttributes, int deleteAttributes)
        {
            if (dbConnection != null && xSection != null)
            {
                // Bits are cleared before new ones are set, so a bit in both masks ends up set.
                // For example, 1011 with delete 0011 and add 0100 becomes 1000 | 0100 = 1100.
                xSection.Attributes = (xSection.Attributes & (~deleteAttributes)) | addAttributes;
                // ControlSect follows addAttributes alone, not the merged value, so previously
                // stored bits do not affect it.
                xSection.ControlSect = IsControlSect(addAttributes);    //コントロール断面判定
                xSection.UpdateToDB(dbConnection);
            }
            return xSection;
        }
        /// <summary>
        /// A section counts as a control section unless addAttributes has bit 2 or bit 4 (mask 6).
        /// MODE_INTERMED (0) gives true and MODE_IP (4) gives false.
        /// </summary>
        private static bool IsControlSect(int addAttributes)
        {
            if ((addAttributes & 6) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates and stores a build form that ties the section to the template and to the
        /// previous edge's cross-section type.
        /// </summary>
        private static DbBuildForm AddToDB_DbBuldForm(DBConnection dbConnection, DbBuildFormTemplate buildFormTemplate, int xSectionID, int xSectTypeID)
        {
            DbBuildForm buildForm = new DbBuildForm()
            {
                XSectionID = xSectionID,
                Template = buildFormTemplate,
                XSectTypeID = xSectTypeID
            };
            buildForm.AddToDB(dbConnection);
            return buildForm;
        }
        /// <summary>
        /// Wraps each interpolated point in a ComposedPoint and stores them through AddNewPnts with
        /// a centre height of 0. Nothing is written when interpolation returns null or an empty
        /// list.
        /// </summary>
        private static void AddComposedPoints(DBConnection dbConnection, 
                                              Distance cumulativeDist, 
                                              DbXSectionFormData prevEdge, 
                                              DbXSectionFormData nextEdge, 
                                              DbBuildForm buildForm,
                                              bool control)
        {
            List<ComposedPointData> calcPntList = GetCalcComposedPointList(dbConnection, cumulativeDist, prevEdge, nextEdge);
            if (calcPntList != null)
            {
                List<ComposedPoint> newPntList = new List<ComposedPoint>();
                foreach (ComposedPointData cpPnt in calcPntList)
                { 
                    newPntList.Add(new ComposedPoint(cpPnt.ComposedPnt));
                }
                if (newPntList.Count != 0)
                {
                    AddNewPnts(dbConnection, cumulativeDist, (Distance)0d, newPntList, buildForm, control);
                }
            }
        }
        /// <summary>
        /// Loads the non-cross points of both bracketing build forms and converts them with
        /// XSectionControl.SetComposedPntData. XSectionControl.CalcMain then fills pntDatasRes for
        /// cumulativeDist from the two edge distances. Returns null if a required argument or
        /// either point list is null.
        /// </summary>
        private static List<ComposedPointData> GetCalcComposedPointList(DBConnection dbConnection, 
                                                                        Distance cumulativeDist, 
                                                                        DbXSectionFormData prevEdge, 
                                                                        DbXSectionFormData nextEdge)
        {
            if (dbConnection != null && prevEdge != null && nextEdge != null)
            {
                List<DbComposedPnt> prevPnts = DbComposedPnt.GetComposedPntListFromDbWithoutCrossPnt(dbConnection, prevEdge.BuildFormID);    
                List<DbComposedPnt> nextPnts = DbComposedPnt.GetComposedPntListFromDbWithoutCrossPnt(dbConnection, nextEdge.BuildFormID);
                if (prevPnts != null && nextPnts != null)
                {
                    List<ComposedPointData> pntDatas0 = XSectionControl.SetComposedPntData(prevPnts);
                    List<ComposedPointData> pntDatas1 = XSectionControl.SetComposedPntData(nextPnts);
                    List<ComposedPointData> pntDatasRes = new List<ComposedPointData>();
                    XSectionControl.CalcMain(pntDatas0, 
                                                pntDatas1, 
                                                prevEdge.CumulativeDist, 
                                                nextEdge.CumulativeDist, 
                                                cumulativeDist,  
                                                pntDatasRes);
                    return pntDatasRes;
                }
            }
            return null;
        }
        /// <summary>
        /// Reconciles the stored points of an existing build form with a fresh interpolation, side
        /// by side and index by index, counting outward from the centre.
        /// </summary>
        private static void UpdatePnts(DBConnection dbConnection, 
                                       Distance cumulativeDist, 
                                       DbXSectionFormData prevEdge, 
                                       DbXSectionFormData nextEdge, 
                                       DbBuildForm buildForm,
                                       bool control)
        {
            List<DbComposedPnt> oLefts = new List<DbComposedPnt>();
            List<DbComposedPnt> oRights = new List<DbComposedPnt>();
            DbComposedPnt oCenter = null;
            // Stored points of the existing build form, split into centre, left and right.
            DivideComposedPnt(DbComposedPnt.GetComposedPntListFromDbWithoutCrossPnt(dbConnection, buildForm.BuildFormID), 
                                out oCenter, 
                                out oLefts, 
                                out oRights);
            List<DbComposedPnt> lLefts = new List<DbComposedPnt>();
            List<DbComposedPnt> lRights = new List<DbComposedPnt>();
            DbComposedPnt lCenter = null;
            // Freshly interpolated points, with Controled set to the section's control flag, split
            // the same way.
            DivideComposedPnt(GetCalcComposedPointList(dbConnection, cumulativeDist, prevEdge, nextEdge, control), 
                                out lCenter, 
                                out lLefts, 
                                out lRights);
            // The centres are matched one to one, and only changed fields are written.
            UpdateComposedPnt(dbConnection, ref oCenter, lCenter);
            List<DbComposedPnt> oSidePnts = oLefts;
            List<DbComposedPnt> lSidePnts = lLefts;
            // A single control-target object is reused for every point inserted below.
            DbFormCtrlTarget ctrl = GetDbFormCtrlTarget(buildForm);
            // Pass 0 handles the left chain and pass 1 the right chain.
            for (int pos = 0; pos < 2; pos++)
            {
                // innerID holds the previous point's ID, starting from the stored centre, so an
                // inserted point can be linked to its inner neighbour.
                int innerID = oCenter.ComposedPntID;
                // Runs to the length of the longer list. With 3 stored and 5 computed points,
                // indexes 0–2 are updated and 3–4 inserted; with 5 stored and 3 computed, indexes
                // 3–4 are deleted.
                for (int n = 0; n < oSidePnts.Count || n < lSidePnts.Count; n++)
                {
                    DbComposedPnt updPnt = Util.Find(lSidePnts, n);
                    DbComposedPnt oPnt;
                    if (n < oSidePnts.Count)
                    {
                        oPnt = oSidePnts[n];
                        if (n >= lSidePnts.Count)
                        {
                            // A stored point with no computed counterpart is removed together with
                            // its related data.
                            DbComposedPnt.DeleteRelatedDataFromDB(dbConnection, oPnt.ComposedPntID, true);
                        }
                        else
                        {
                            UpdateComposedPnt(dbConnection, ref oPnt, updPnt);
                        }
                    }
                    else
                    {
                        // A computed point beyond the stored ones is inserted as a new row of this
                        // build form.
                        oPnt = AddToDB_DBComposedPnt(dbConnection, buildForm, updPnt);
                        // Only controlled points get a width control target from innerID to the
                        // new point.
                        if (updPnt.Controled == true)
                        {
                            CreateFormCtrlTarget(dbConnection, ref ctrl, oPnt, innerID, buildForm);
                        }
                    }
                    // The next index treats this point as its inner neighbour, whether it was
                    // updated, inserted or deleted.
                    innerID = oPnt.ComposedPntID;
                }
                oSidePnts = oRights;
                lSidePnts = lRights;
            }
        }
        /// <summary>
        /// Same interpolation as the other overload, but returns the DbComposedPnt objects
        /// themselves, each marked with the control flag.
        /// </summary>
        private static List<DbComposedPnt> GetCalcComposedPointList(DBConnection dbConnection, 
            Distance cumulativeDist, 
            DbXSectionFormData prevEdge, 
            DbXSectionFormData nextEdge,
            bool control)
        {
            List<ComposedPointData> pntDatasRes = GetCalcComposedPointList(dbConnection, cumulativeDist, prevEdge, nextEdge);
            if (pntDatasRes != null)
            {
                List<DbComposedPnt> newPnts = new List<DbComposedPnt>();
                foreach (ComposedPointData cpPnt in pntDatasRes)
                {
                    // Every computed point takes the section's control flag, which lets
                    // UpdateComposedPnt switch Controled on stored points as well.
                    cpPnt.ComposedPnt.Controled = control;
                    newPnts.Add(cpPnt.ComposedPnt);
                }
                return newPnts;
            }
            return null;
        }
        /// <summary>
        /// Copies only CLOffset, H and Controled, comparing the distances through RoundCalc, and
        /// writes once if any of them differ. Nothing happens when either point is null or Equals
        /// reports the two points equal.
        /// </summary>
        private static void UpdateComposedPnt(DBConnection dbConnection, ref DbComposedPnt oldcp, DbComposedPnt newcp)
        {
            if (dbConnection != null && oldcp != null && newcp != null && !oldcp.Equals(newcp))
            {
                bool update = false;
                if (RoundCalc.Compare(oldcp.CLOffset, newcp.CLOffset) != 0)
                {
                    oldcp.CLOffset = newcp.CLOffset;
                    update = true;
                }
                if (RoundCalc.Compare(oldcp.H, newcp.H) != 0)
                {
                    oldcp.H = newcp.H;
                    update = true;
                }
                if (oldcp.Controled != newcp.Controled)
                {
                    oldcp.Controled = newcp.Controled; 
                    update = true;
                }
                if (update)
                {
                    oldcp.UpdateToDB(dbConnection);
                }
            }
        }
        /// <summary>
        /// Points whose LocationType is not Left, Right or Center are dropped, and if several
        /// points are Center the last one wins.
        /// </summary>
        private static void DivideComposedPnt(List<DbComposedPnt> outerPnts, out DbComposedPnt centerPnt, out List<DbComposedPnt> leftPnts, out List<DbComposedPnt> rightPnts)
        {
            leftPnts = new List<DbComposedPnt>();
            rightPnts = new List<DbComposedPnt>();
            if (outerPnts != null)
            {
                centerPnt = null;
                foreach (DbComposedPnt pnt in outerPnts)
                {
                    if (pnt.LocationType == LocationType.Left)
                    {
                        leftPnts.Add(pnt);
                    }
                    if (pnt.LocationType == LocationType.Right)
                    {
                        rightPnts.Add(pnt);
                    }
                    if (pnt.LocationType == LocationType.Center)
                    {
                        centerPnt = pnt;
                    }
                }
                // Only the left list is reordered, to the reverse of CompareByPosition order; the
                // right list keeps the order in which it was read.
                leftPnts.Sort(DbComposedPnt.CompareByPosition);
                leftPnts.Reverse();
            }
            else
            {
                // Null input yields empty side lists and no centre.
                centerPnt = null;
            }
        }
        /// <summary>
        /// Fills the shared target with the inner and outer point IDs and stores it. It then runs
        /// XmlImportHelper.ConvertFormCtrlTargetPnt for the inner ID and, when different, for the
        /// outer ID.
        /// </summary>
        private static void CreateFormCtrlTarget(DBConnection dbConnection, ref DbFormCtrlTarget formCtrlTarget, DbComposedPnt outerPnt, int innerPntID, DbBuildForm buildForm)
        {
            if (dbConnection != null)
            {
                formCtrlTarget.ComposedPntID1 = innerPntID;
                formCtrlTarget.ComposedPntID2 = outerPnt.ComposedPntID;
                formCtrlTarget.AddToDB(dbConnection);
                XmlImportHelper.ConvertFormCtrlTargetPnt(dbConnection, formCtrlTarget.FormCtrlTargetID, buildForm.BuildFormID, formCtrlTarget.ComposedPntID1);
                if (formCtrlTarget.ComposedPntID1 != formCtrlTarget.ComposedPntID2)
                {
                    XmlImportHelper.ConvertFormCtrlTargetPnt(dbConnection, formCtrlTarget.FormCtrlTargetID, buildForm.BuildFormID, formCtrlTarget.ComposedPntID2);
                }
            }
        }
        private static DbFormCtrlTarget AddDbFormCtrlTarget(DBConnection dbConnection, int xSectionsID, int ComposedPntID1, int ComposedPntID2)
        {
            if (dbConnection != null && xSectionsID > 0)
            {
                DbFormCtrlTarget formCtrlTarget = new DbFormCtrlTarget()
                {
                    XSectionsID = xSectionsID,
                    BuildFormID = -1,
                    ComposedPntID1 = ComposedPntID1,
                    ComposedPntID2 = ComposedPntID2
                };
                formCtrlTarget.AddToDB(dbConnection);
                return formCtrlTarget;
            }
            return null;
        }
        /// <summary>
        /// Copies a computed point into a new row of buildForm. CPCode is copied only when a
        /// template point or cross point is present, and the new ID comes from AddToDB.
        /// </summary>
        private static DbComposedPnt AddToDB_DBComposedPnt(DBConnection dbConnection, DbBuildForm buildForm, DbComposedPnt newPnts)
        {
          if (dbConnection != null && buildForm != null && newPnts != null)
          {
            DbComposedPnt newPnt = new DbComposedPnt();
            newPnt.BuildFormID = buildForm.BuildFormID;
            if (newPnts.TemplatePnt != null)
            {
              newPnt.TemplatePnt = newPnts.TemplatePnt;
              newPnt.CPCode = newPnts.CPCode;
            }
            if (newPnts.CrossPnt != null)
            {
              newPnt.CrossPnt = newPnts.CrossPnt;
              newPnt.CPCode = newPnts.CPCode;
            }
            newPnt.CLOffset = newPnts.CLOffset;
            newPnt.H = newPnts.H;
            newPnt.SlopeType = newPnts.SlopeType;
            newPnt.Controled = newPnts.Controled;
            newPnt.AddToDB(dbConnection);
            return newPnt;

          }
          return null;
        }

        /// <summary>
        /// Writes a full point set for a new build form. Heights are made relative to centerHeight,
        /// each point is sorted into left, right or centre, and the centre is inserted first so
        /// both side chains can link to its ID.
        /// </summary>
        public static void AddNewPnts(DBConnection dbConnection,
                                      Distance cumulativeDist,
                                      Distance centerHeight,
                                      List<ComposedPoint> composedPointList,
                                      DbBuildForm buildForm,
                                      bool control)
        {
            List<DbComposedPnt> rLeftDBCPs = new List<DbComposedPnt>();
            List<DbComposedPnt> rRightDBCPs = new List<DbComposedPnt>();
            DbComposedPnt rCenterDBCP = null;
            // A missing centre height counts as 0.
            if (!centerHeight.HasValue)
            {
                centerHeight = (Distance)0d;
            }
            foreach (ComposedPoint composedPoint in composedPointList)
            {
                // For example, a Height of 12.5 with a centerHeight of 10.0 stores H = 2.5, and a
                // point without a height stores 0.
                composedPoint.ComposedPnt.H = (composedPoint.Height.HasValue) ? composedPoint.Height - centerHeight : (Distance)0d;
                // A point with neither a template point nor a code gets an empty DbTemplatePnt and
                // takes the ComposedPoint's Code.
                if (composedPoint.ComposedPnt.TemplatePnt == null && composedPoint.ComposedPnt.CPCode == null)
                {
                    composedPoint.ComposedPnt.TemplatePnt = new DbTemplatePnt();
                    composedPoint.ComposedPnt.CPCode = composedPoint.Code;
                }
                // A point is placed by its LocationType or by a letter in its Code: L for left, R
                // for right and F for centre. In each case CPCode is overwritten by Code.
                if (composedPoint.ComposedPnt.LocationType == LocationType.Left 
                    || composedPoint.Code.Contains("L"))
                {
                    composedPoint.ComposedPnt.LocationType = LocationType.Left;
                    composedPoint.ComposedPnt.CPCode = composedPoint.Code;
                    rLeftDBCPs.Add(composedPoint.ComposedPnt);
                }
                if (composedPoint.ComposedPnt.LocationType == LocationType.Right
                    || composedPoint.Code.Contains("R"))
                {
                    composedPoint.ComposedPnt.LocationType = LocationType.Right;
                    composedPoint.ComposedPnt.CPCode = composedPoint.Code;
                    rRightDBCPs.Add(composedPoint.ComposedPnt);
                }
                if (composedPoint.ComposedPnt.LocationType == LocationType.Center
                    || composedPoint.Code.Contains("F"))
                {
                    composedPoint.ComposedPnt.LocationType = LocationType.Center;
                    composedPoint.ComposedPnt.CPCode = composedPoint.Code;
                    rCenterDBCP = composedPoint.ComposedPnt;
                }
            }
            // Left points get the same ordering as in DivideComposedPnt.
            rLeftDBCPs.Sort(DbComposedPnt.CompareByPosition);
            rLeftDBCPs.Reverse();
            // Without a centre point nothing is written, because every side chain starts from the
            // centre's ID. The centre is inserted first so rCenterDBCP carries its new
            // ComposedPntID into the two side calls.
            if (rCenterDBCP != null)
            {
                AddNewPntsMain(dbConnection, buildForm.Template, buildForm, 
                                    LocationType.Center, null,
                                    control, ref rCenterDBCP);
                AddNewPntsMain(dbConnection, buildForm.Template, buildForm,
                                    LocationType.Left, rLeftDBCPs,
                                    control, ref rCenterDBCP);
                AddNewPntsMain(dbConnection, buildForm.Template, buildForm,
                                    LocationType.Right, rRightDBCPs,
                                    control, ref rCenterDBCP);
            }
        }
        /// <summary>
        /// Prepares one template point for the given side of the template and passes it either to
        /// the centre insert or to the side-chain insert.
        /// </summary>
        private static void AddNewPntsMain(DBConnection dbConnection,
                                                DbBuildFormTemplate template,
                                                DbBuildForm buildForm,
                                                LocationType locationType,
                                                List<DbComposedPnt> pnts,
                                                bool control,
                                                ref DbComposedPnt centerPnt)
        {
            DbTemplatePnt templatePnt = null;
            templatePnt = new DbTemplatePnt();
            templatePnt.TemplateID = template.TemplateID;
            templatePnt.LocationType = locationType;
            //Add center pnt
            if (locationType == LocationType.Center)
            {
                AddCenterComposedPoint(dbConnection, templatePnt, buildForm, control, template, ref centerPnt);
            }
            else
            {
                AddComposedPoints(dbConnection,
                                    buildForm,
                                    templatePnt,
                                    pnts,
                                    control,
                                    template,
                                    centerPnt);
            }
        }
        /// <summary>
        /// Builds a width control target between an inner and an outer point, tied to the build
        /// form and its section set; callers fill in the point IDs.
        /// </summary>
        private static DbFormCtrlTarget GetDbFormCtrlTarget(DbBuildForm buildForm)
        {
            return new DbFormCtrlTarget()
            {
                BuildFormID = buildForm.BuildFormID,
                ControlItem = FormCtrlItemType.Width,
                TargetPntType = FormCtrlPntType.InnerOuter,
                XSectionsID = buildForm.XSectionsID
            };
        }
        /// <summary>
        /// Stores the centre as template point number 0 and as a composed point of buildForm, then
        /// records a control target whose two IDs are both the centre's. Through ref, the stored
        /// centre with its new ID goes back to AddNewPnts.
        /// </summary>
        private static void AddCenterComposedPoint(DBConnection dbConnection,
                                                   DbTemplatePnt templatePnt,
                                                   DbBuildForm buildForm,
                                                   bool control,
                                                   DbBuildFormTemplate template,
                                                   ref DbComposedPnt centerPnt)
        {
            //formctrltarget 追加
            DbFormCtrlTarget formCtrlTarget = GetDbFormCtrlTarget(buildForm);

            templatePnt.LocationNumber = 0;
            templatePnt.CPCode = centerPnt.CPCode;
            templatePnt.AddToDB(dbConnection);
            centerPnt.TemplatePnt = templatePnt;
            centerPnt.BuildFormID = buildForm.BuildFormID;
            centerPnt.Controled = control;
            centerPnt.AddToDB(dbConnection);
            formCtrlTarget.ComposedPntID1 = centerPnt.ComposedPntID;
            formCtrlTarget.ComposedPntID2 = centerPnt.ComposedPntID;
            formCtrlTarget.AddToDB(dbConnection);
        }

        /// <summary>
        /// Stores a side chain outward, numbering template points from 1 and linking each point to
        /// its inner neighbour. For example, centre 10 followed by points 11 and 12 yields targets
        /// (10, 11) and (11, 12). The same templatePnt and formCtrlTarget objects are reused for
        /// every point.
        /// </summary>
        private static void AddComposedPoints(DBConnection dbConnection,
                                              DbBuildForm buildForm,
                                              DbTemplatePnt templatePnt,
                                              List<DbComposedPnt> pnts,
                                              bool control,
                                              DbBuildFormTemplate template,
                                              DbComposedPnt centerPnt)
        {
          DbFormCtrlTarget formCtrlTarget = GetDbFormCtrlTarget(buildForm);
          int innerID = centerPnt.ComposedPntID;
                
                for (int n = 0; n < pnts.Count; n++)
                {
                    DbComposedPnt composedpnt = pnts[n];
                    templatePnt.LocationNumber = n + 1;
                    templatePnt.CPCode = composedpnt.CPCode;
                    templatePnt.AddToDB(dbConnection);
                    composedpnt.TemplatePnt = templatePnt;
                    composedpnt.BuildFormID = buildForm.BuildFormID;
                    composedpnt.Controled = control;
                    composedpnt.AddToDB(dbConnection);
                    formCtrlTarget.ComposedPntID1 = innerID;
                    formCtrlTarget.ComposedPntID2 = composedpnt.ComposedPntID;
                    formCtrlTarget.AddToDB(dbConnection);
                    innerID = composedpnt.ComposedPntID;
                    // Conversion runs after the target is stored, for the inner ID and, when
                    // different, the outer ID, in the same way as in CreateFormCtrlTarget.
                    XmlImportHelper.ConvertFormCtrlTargetPnt(dbConnection, formCtrlTarget.FormCtrlTargetID, buildForm.BuildFormID, formCtrlTarget.ComposedPntID1);
                    if (formCtrlTarget.ComposedPntID1 != formCtrlTarget.ComposedPntID2)
                    {
                        XmlImportHelper.ConvertFormCtrlTargetPnt(dbConnection, formCtrlTarget.FormCtrlTargetID, buildForm.BuildFormID, formCtrlTarget.ComposedPntID2);
                    }
                }
        }
    }
}
