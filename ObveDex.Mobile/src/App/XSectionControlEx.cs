/*
 * Builds and fills XSection objects, the cross-section data behind the drawing screen, from the
 * database and from the cross sections open in documents. Stored sections go through
 * SetXSectionFromDbXSectionID, which reads the record, decides XSectChg from the build forms,
 * places the center on the alignment and picks a title; the composed points of each build form are
 * then appended. Positions given as a cumulative distance or a clicked coordinate go through
 * SetXSection and CalcComposedPoint. These copy an open section on an exact match or beyond either
 * end, and otherwise interpolate between the two neighbouring open sections.
 */
using System;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using System.Linq;
using System.Collections.Generic;

using ObveDex.Mobile.DBManager;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Adds static builders on top of XSectionControl; most of them fill the XSection they are
    /// given, so the order in which its lists are reset and appended to matters.
    /// </summary>
    public class XSectionControlEx : XSectionControl
    {
        /// <summary>
        /// Set only by the constructor; no static method in the class can read it, and each takes
        /// its own DataCenter argument instead.
        /// </summary>
        protected DataCenter m_Instance = null;

        public XSectionControlEx(DataCenter instance) : base()
        {
            m_Instance = instance;
        }

        /// <summary>
        /// Loads the section record into xSec, creating it when null, then appends the composed
        /// points of every given build form in list order. xSection is dereferenced for its ID and
        /// buildForm is iterated, so neither may be null here. The list overload of
        /// SetSelectedXSectionData instead falls back to a database lookup for a null list.
        /// </summary>
        public static void SetSelectedXSectionData_WithoutMeasuredCheck(DataCenter instance, ref XSection xSec,
            DbXSection xSection, List<DbBuildForm> buildForm)
        {
            SetXSectionFromDbXSectionID(instance, ref xSec, xSection.XSectionID, buildForm);

            for (int i = 0; i < buildForm.Count; i++)
            {
                SetComposedPoint_WithoutMeasuredCheck(instance, xSec, buildForm[i]);
            }
        }



        /// <summary>
        /// 横断図面に選択された横断位置のデータを入れる
        /// 画面生成のために用いる
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSection"></param>
        /// <param name="xSectionID"></param>
        /// <param name="buildForm"></param>
        private static void SetXSectionFromDbXSectionID(DataCenter instance, ref XSection xSection, int xSectionID, List<DbBuildForm> buildForm)
        {
            // Only a null reference is replaced; an existing XSection is filled in place, which
            // lets callers such as DbXSectionToXSections update list entries through the ref
            // argument.
            if (xSection == null) xSection = new XSection();

            // 選択横断情報を設定
            xSection.DbXSection.ReadFromDB(instance.DBConnection, xSectionID);
            // The build form list is stored as given, including null; callers that need a non-null
            // list replace it afterwards.
            xSection.BuildForm = buildForm;

            // ## 3 横断位置がレイヤ抽出に含まれるか検索 → T
            bool xSectC = false;
            // XSectChg ends true only when the stored section has its own XSectChg flag set and at
            // least one build form passes CheckAttributesXSectChg; with a null or empty list it
            // stays false.
            if (buildForm != null)
            {
                foreach (DbBuildForm bold in buildForm)
                {
                    // 3-(1) レイヤ抽出が含まれている場合は、T、未含まれている場合は、F
                    if (xSection.DbXSection.XSectChg == true)
                    {
                        if (bold.CheckAttributesXSectChg(instance.DBConnection)) xSectC = true;
                    }
                }
            }
            // Must be assigned before the coordinate call below, which receives it to choose
            // between alignment coordinates and the changed-section coordinates.
            xSection.XSectChg = xSectC;


            // ## 6 縦断選択時か
            List<DbPVIPnt> pviPnt = null;
            // PVI points are passed only when a vertical alignment is selected (non-zero
            // VerticalID); otherwise CalcCoordinate gets null.
            if (instance.Vertical.VerticalID != 0)
            {
                // 6-(1) はい → 縦断PVI情報
                pviPnt = instance.PVIPntList;
            }

            // 6-(2) いいえ
            // ## 5 掘削換動区間での横断か
            RoadPositionInfo searchPoint = RoadCalculator.CalcCoordinate(
                xSection.CumulativDist,
                0,
                instance.CoordinateControlList.ListEM,
                instance.CoordinateControlList.ListGM,
                pviPnt,
                instance.AlignmentValid,
                xSection.XSectChg); //false:平面線形座標, true=掘削換動の座標

            // 座標
            xSection.CenterCoordinate = searchPoint.CenterCoord;


            // IsTangentPureAngle decides which of the two tangent angles from the search result is
            // kept; SetDirectionAngle subtracts this value, so it must be assigned first.
            xSection.TangentLineAngle = xSection.IsTangentPureAngle(
                instance.AlignmentValid) ? searchPoint.TangentPureAngle : searchPoint.TangentLineAngle;
            xSection.AlignmentValid = instance.AlignmentValid;


            // Changes the section only when the alignment is invalid and the section has a target
            // point.
            SetDirectionAngle(instance, xSection);

            // Station number and added distance are derived from the stored cumulative distance;
            // they feed the fallback title and the StationNo and AddDistance fields below.
            NumberPoint useNo = new NumberPoint(instance.Horizontal, instance.BrakeList);
            useNo.CalcStationNo(xSection.DbXSection.CumulativeDist);

            // 10 横断位置情報より横断名検索
            CoordinateControlList.ElementPnt xSecName = null;
            // Looks up a named element at this cumulative distance; null means no named point lies
            // there.
            xSecName = FindXSectionName(xSection.CumulativDist, instance.CoordinateControlList.ListEMDist);

            // Title priority: the second name when in the changed section and that name is set,
            // else the stored name, else the formatted station name when no element matches, else
            // the element's name. Example: a section with both names empty at a distance with no
            // named element gets the RoadPointName text built from its station number, added
            // distance and pitch.
            if (xSection.XSectChg
             && !string.IsNullOrEmpty(xSection.DbXSection.XSectionName2))
            {
                // 掘削換動区間での表題
                xSection.Name = xSection.DbXSection.XSectionName2;
            }
            else if (!string.IsNullOrEmpty(xSection.DbXSection.XSectionName))
            {
                // 横断位置換動区間に設定している値を採用する
                xSection.Name = xSection.DbXSection.XSectionName;

            }
            else  if (xSecName == null)
            {
                // 11 No.10 = なし
                string name = RoadPointName.ToString(
                    useNo.StationNO,
                    useNo.AddDist,
                    useNo.Pitch,
                    instance.PointPrefixInfo.PrefixNO,
                    instance.PointDspStyle);
                xSection.Name = name;
            }
            else
            {
                // 12 No.10 ≠ なし
                xSection.Name = xSecName.Name;
            }

            // Set from the computed station values even when the title came from a stored name.
            xSection.StationNo = useNo.StationNO;
            xSection.AddDistance = useNo.AddDist;

            // The point list is emptied last, so the callers' per-form loops start from an empty
            // list; otherwise points from an earlier fill of the same object would be added twice.
            if (xSection.ComposedPoints == null) xSection.ComposedPoints = new List<ComposedPoint>();
            if (xSection.ComposedPoints.Count > 0) xSection.ComposedPoints.Clear();

        }

        /// <summary>
        ///  方向角を計算する
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSec"></param>
        private static void SetDirectionAngle(DataCenter instance, XSection xSec)
        {
            // With a valid alignment the direction angle is left unchanged. Only the no-alignment
            // case derives it from a reference point looked up by TargetPntID. A missing ID, or a
            // point not found in the database, also leaves it untouched.
            if (instance.AlignmentValid == false)
            {
                if (xSec.TargetPntID != null)
                {
                    DbXSectionRefPnt targetpnt = DbXSectionRefPnt.SearchDB(instance.DBConnection, xSec.TargetPntID.Value);
                    if (targetpnt != null)
                    {
                        // ターゲット座標から方向角を計算する
                        StraightLine straightLine = new StraightLine();
                        // The line from the center to the target gives an absolute angle, which is
                        // then made relative to the section's tangent angle.
                        straightLine.CalcLineParameters(xSec.CenterCoordinate, targetpnt.CoordValue);
                        Angle angle = straightLine.CalcTangentLineAngle(xSec.CenterCoordinate, targetpnt.CoordValue, straightLine.Length);

                        angle -= xSec.TangentLineAngle;
                        angle = Angle.Normalization(angle);
                        // Relative angles above π up to 2π get a half turn added before
                        // normalizing, so a target behind the section line is handled like one in
                        // front; angles from 0 to π are only normalized.
                        if (Math.PI < (double)angle && (double)angle <= (Math.PI * 2.0))
                        {
                            xSec.DirectionAngle = Angle.Normalization(angle + (Angle)Math.PI);
                        }
                        else
                        {
                            xSec.DirectionAngle = Angle.Normalization(angle);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 横断図面に選択された横断位置の出来形計測点チェック
        /// </summary>
        /// <param name="listMsrPnt"></param>
        /// <param name="xSection"></param>
        /// <returns></returns>
        public static bool SetSelectedXSectionMeasuredEx(List<FormControlMeasurePoint> listMsrPnt, ref XSection xSection)
        {
            // 出来形計測点チェック
            if (xSection != null && xSection.ComposedPoints != null && listMsrPnt != null)
            {
                // Every point's MeasuredFormCtrl is overwritten and is true only if some
                // measure-point control targets its ComposedPntID; a true return only means the
                // inputs were present, not that any point matched.
                foreach (ComposedPoint composed in xSection.ComposedPoints)
                {
                    // 横断と柱状図の計測点が入り組む不具合対応
                    composed.MeasuredFormCtrl = FindMeasurePointControlByComposedPoint(composed.ComposedPntID, listMsrPnt);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 横断図面に選択された横断位置の出来形計測点チェック
        /// </summary>
        /// <param name="composedPntID"></param>
        /// <param name="listMsrPnt"></param>
        /// <returns></returns>
        private static bool FindMeasurePointControlByComposedPoint(int composedPntID, List<FormControlMeasurePoint> listMsrPnt)
        {
            // Linear scan that returns on the first match; controls with a null TargetPointID
            // never match, and a null list yields false.
            if (listMsrPnt != null)
            {
                foreach (FormControlMeasurePoint fcmp in listMsrPnt)
                {
                    if (fcmp.DbFormControlMeasurePnt.TargetPointID != null)
                    {
                        if (fcmp.DbFormControlMeasurePnt.TargetPointID.Value == composedPntID)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 横断図面に選択された横断位置のデータを入れる.
        /// 画面生成のために用いる
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSec"></param>
        /// <param name="xSectionID"></param>
        /// <param name="buildForm"></param>
        public static void SetSelectedXSectionData(DataCenter instance, ref XSection xSec,
            int xSectionID, List<DbBuildForm> buildForm)
        {
            // 横断情報
            SetXSectionFromDbXSectionID(instance, ref xSec, xSectionID, buildForm);


            // 適用テンプレートを検索して得られなかったか
            if (buildForm == null)
            {
                // When no build forms were supplied, a warning is shown and the forms are fetched
                // for this section and the current XSectType. The record was already loaded with a
                // null list, so XSectChg is false on this path.
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CannotFindBuildForm);
                buildForm = GetBuildFormList(instance, xSectionID, instance.XSectType);
            }

            // Replaces whatever the loader stored, so the section ends with the list its points
            // are built from.
            xSec.BuildForm = buildForm;

            // Points are appended per build form, in list order, to the list the loader just
            // emptied.
            for (int i = 0; i < buildForm.Count; i++)
            {
                SetComposedPoint(instance, xSec, buildForm[i]);
            }
        }



        /// <summary>
        /// Loads a section around one build form. The section's forms are fetched, and only the
        /// form with buildFormID is used to load the record and decide XSectChg. The kept forms and
        /// their points are then rebuilt from the full list. xSection must already exist, because
        /// BuildForm is assigned before the load. With a null dataCenter or no forms, nothing
        /// changes.
        /// </summary>
        public static void SetSelectedXSectionData(DataCenter dataCenter, ref XSection xSection, int xSectionID, int buildFormID)
        {
            if (dataCenter != null)
            {
                List<DbBuildForm> buildFormList = XSectionControl.GetBuildFormList(dataCenter, xSectionID, dataCenter.XSectType);
                if (buildFormList != null)
                {
                    xSection.BuildForm = new List<DbBuildForm>();
                    foreach (DbBuildForm buildForm in buildFormList)
                    {
                        if (buildForm.BuildFormID == buildFormID) xSection.BuildForm.Add(buildForm);
                    }
                    // Because only the selected form is passed, XSectChg here depends on that form
                    // alone.
                    SetXSectionFromDbXSectionID(dataCenter, ref xSection, xSectionID, xSection.BuildForm);


                    // 掘削換動区間内にある？
                    if (xSection.XSectChg)
                    {
                        // 掘削換動情報に変更されたもので再作成
                        xSection.BuildForm.Clear();
                        // In the changed section every form of the section that passes
                        // CheckAttributesXSectChg is kept, not only buildFormID, and its points
                        // are appended as it is accepted.
                        foreach (DbBuildForm buildForm in buildFormList)
                        {
                            if (buildForm.CheckAttributesXSectChg(dataCenter.DBConnection))
                            {
                                SetComposedPoint(dataCenter, xSection, buildForm);
                                xSection.BuildForm.Add(buildForm);
                            }
                        }
                    }
                    else
                    {
                        // 発注図情報に変更されたもので再作成
                        xSection.BuildForm.Clear();
                        // Outside the changed section the opposite set is used: forms that fail
                        // CheckAttributesXSectChg. Their points go into the list the load emptied.
                        foreach (DbBuildForm buildForm in buildFormList)
                        {
                            if (buildForm.CheckAttributesXSectChg(dataCenter.DBConnection) == false)
                            {
                                SetComposedPoint(dataCenter, xSection, buildForm);
                                xSection.BuildForm.Add(buildForm);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Thin wrapper; points are built without the measured state, which
        /// SetSelectedXSectionMeasuredEx sets separately.
        /// </summary>
        private static void SetComposedPoint(DataCenter instance, XSection xSec, DbBuildForm buildForm)
        {
            SetComposedPoint_WithoutMeasuredCheck(instance, xSec, buildForm);
        }

        /// <summary>
        /// 横断図面作成対象とした横断の各構造物の情報をComposedPointクラスを使用し作成する
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSec"></param>
        /// <param name="buildform"></param>
        private static void SetComposedPoint_WithoutMeasuredCheck(DataCenter instance, XSection xSec, DbBuildForm buildform)
        {
            // StructureType and AlignmentValid are refreshed on every call, so once per build
            // form.
            xSec.StructureType = instance.JobInfo.StructureType;
            xSec.AlignmentValid = instance.AlignmentValid;

            // Points come from the database by BuildFormID, are placed using this section's center
            // and angle, and are appended after those of earlier forms.
            List<DbComposedPnt> comList = DbComposedPnt.GetComposedPntListFromDB(instance.DBConnection, buildform.BuildFormID);
            for (int i = 0; i < comList.Count; i++)
            {
                ComposedPoint comp = new ComposedPoint(comList[i]);
                CalcComposedPointCoordinate(xSec, comList[i], comp, instance.AlignmentValid);
                // ChangeComponentType runs only when the XSectType has templates, and then always
                // with the first template and the current database version.
                if (instance.XSectType.DbTemplateList.Count > 0)
                {
                    ChangeComponentType(instance.DBConnection.GetDatabaseVersion(), instance.XSectType.DbTemplateList[0], comp);
                }
                xSec.ComposedPoints.Add(comp);
            }
            // Recomputed after each form, so the center is the first Center point among all forms
            // added so far. Without one an empty ComposedPoint is stored, whereas
            // SetCenterComposedPoint would fill in the section center.
            xSec.CenterComposedPoint = xSec.ComposedPoints.Find(cp => cp.LocationType == LocationType.Center);
            if (xSec.CenterComposedPoint == null)
                xSec.CenterComposedPoint = new ComposedPoint();
        }

        /// <summary>
        /// 横断図面タイトルを単独で取得
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="cumlativeDist"></param>
        /// <param name="stationNo"></param>
        /// <param name="addDistance"></param>
        /// <returns></returns>
        public static string GetXsectionName(DataCenter instance,
           Distance cumlativeDist, out int stationNo, out Distance addDistance)
        {
            // Outputs start at 0, so a failed station calculation returns an empty string with
            // stationNo 0 and addDistance 0.
            stationNo = 0;
            addDistance = 0;
            NumberPoint no = new NumberPoint(instance.Horizontal, instance.BrakeList);

            if (no.CalcStationNo(cumlativeDist) == false) return string.Empty;

            stationNo = no.StationNO;
            addDistance = no.AddDist;

            return RoadPointName.ToString(
                no.StationNO,
                no.AddDist,
                no.Pitch,
                instance.PointPrefixInfo.PrefixNO,
                instance.PointDspStyle);
        }

        /// <summary>
        /// Converts a station number and added distance (a missing distance counts as 0) to a
        /// cumulative distance, then uses the lookup below, so a title on an open document wins
        /// over the formatted station name. A failed conversion gives an empty string.
        /// </summary>
        public static string GetXsectionName(DataCenter instance,
            int stationNo, Distance addDist)
        {
            if (!addDist.HasValue) addDist = 0;
            NumberPoint no = new NumberPoint(instance.Horizontal, instance.BrakeList);

            if (no.CalcCumulativeDist(stationNo, addDist))
            {
                return GetXsectionName(instance, no.CumulativeDist);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 指定横断位置で、ドキュメント上にある横断図面の表題を得る
        /// （現在表示されている横断の表題を得るのが目的ではない）
        /// キャッシュ情報から検索し、見つからなければ、displayname（スタイルに準じた測点名）
        /// 
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="cumlativeDist"></param>
        /// <returns></returns>
		public static string GetXsectionName(DataCenter dataCenter, Distance cumlativeDist)
		{
			string result = string.Empty;

			// 開いている全ドキュメントが回答に含まれているか？
			List<XSectionData> xSecds = GetGlobalXSectionDataList(dataCenter);

			// The first open section whose distance compares equal through RoundCalc.Compare
			// supplies the title; a null document list skips this search.
			if (xSecds != null)
			{
				// 指定横断位置と一致する有効なドキュメント
				XSectionData xSecdsx = xSecds.Find(input => RoundCalc.Compare(input.XSection.CumulativDist, cumlativeDist) == 0);

				if (xSecdsx != null)
				{
					result = xSecdsx.XSection.Name;
				}
			}

			// An empty title from a matching document is treated like no match, and GetCenterName
			// supplies the title.
			if (result == string.Empty)
			{
				result = GetCenterName(dataCenter, cumlativeDist);
			}

			return result;
		}

        /// <summary>
        /// 横断図面を複写した領域を作成する
        /// 追加/削除/属性変更/属性復活の場合に呼び出し
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="input"></param>
        /// <returns></returns>

        public static XSection CopyXSection(DataCenter instance, XSection input)
        {
            // Built fresh from the database using the input's section ID and build form list. The
            // result's BuildForm refers to that same list object, and the input's computed points
            // are not carried over.
            XSection result = new XSection();
            SetSelectedXSectionData(instance, ref result,
                                    input.DbXSection.XSectionID,
                                    input.BuildForm);
            return result;
        }


        /// <summary>
        /// DbXSection → Xsection
        /// 
        /// 指定横断に該当する検出点をXsectionListを取得する
        /// 
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="dbXSection"></param>
        /// <param name="mode"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        internal static List<XSection> DbXSectionToXSections(
            DataCenter dataCenter,
             DbXSection dbXSection,
            bool mode,
            XSectType xsectType)
        {
            // Returns null when either argument is null. With mode false the sections come back as
            // XSectionByXSectType produced them. With mode true each one is refilled in place
            // through SetSelectedXSectionData, which also loads its composed points.
            if (dataCenter != null && dbXSection != null)
            {
                List<XSection> results = XSectionControl.XSectionByXSectType(dataCenter, dbXSection, xsectType);
                if (mode && results != null)
                {
                    for (int j = 0; j < results.Count; j++)
                    {
                        XSection work = Util.Find<XSection>(results, j);
                        if (work != null)
                        {
                            SetSelectedXSectionData(dataCenter, ref work, work.DbXSection.XSectionID,
                                                                          work.BuildForm);
                        }
                    }
                }

                return results;
            }
            else
            {
                return null;
            }
        }






        public static XSection GetXSection(DataCenter instance, int buildFormID)
        {
            // Returns null for an unknown build form ID; otherwise a new section loaded around
            // that form, with the section ID taken from the build form record.
            DbBuildForm dbBuildForm = DbBuildForm.SearchDB(instance.DBConnection, buildFormID);
            if (dbBuildForm != null)
            {
                XSection xSection = new XSection();
                SetSelectedXSectionData(instance, ref xSection, dbBuildForm.XSectionID, buildFormID);
                return xSection;
            }
            return null;
        }


        /// <summary>
        ///  横断データリストを取得する
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="mode"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        private static List<XSection> GetXsectionList(DataCenter instance, bool mode, XSectType xsectType)
        {
            // Collects the sections of every stored cross-section record in record order; mode is
            // passed on to decide whether points are loaded.
            List<XSection> xSections = new List<XSection>();
            List<DbXSection> dbXsectionList = GetDbXSectionList(instance);

            if (dbXsectionList != null)
            {
                for (int i = 0; i < dbXsectionList.Count; i++)
                {
                    List<XSection> result = DbXSectionToXSections(instance, dbXsectionList[i], mode, xsectType);

                    xSections.AddRange(result);
                }
            }

            return xSections;
        }


        /// <summary>
        /// 横断図面リストから指定区間内の横断図面を取り出す 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="cumulativDistStart"></param>
        /// <param name="cumulativDistEnd"></param>
        /// <param name="attribute"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        public static List<XSection> GetXsectionList(DataCenter instance, Distance cumulativDistStart,
            Distance cumulativDistEnd, int attribute, XSectType xsectType)
        {
            // Both bounds and each section distance are rounded with RoundCalc before comparing,
            // and both ends are inclusive: start 100 and end 200 keep sections at exactly 100 and
            // 200.
            Distance distStart = RoundCalc.Round(cumulativDistStart);
            Distance distEnd = RoundCalc.Round(cumulativDistEnd);
            List<XSection> ret = new List<XSection>();
            List<XSection> xSections = GetXsectionList(instance, true, xsectType);
            for (int i = 0; i < xSections.Count; i++)
            {


                Distance xsecDist = RoundCalc.Round(xSections[i].DbXSection.CumulativeDist);
                if (distStart <= xsecDist && xsecDist <= distEnd)
                {
                    // attribute 0 disables the filter; otherwise a section is kept when it shares
                    // any bit. Example: attribute 6 keeps a section with Attributes 4 (4 & 6 = 4)
                    // and drops one with Attributes 1.
                    if (attribute == 0 || (xSections[i].Attributes & attribute) != 0)
                    {
                        ret.Add(xSections[i]);
                    }
                }
            }
            return ret;
        }





        /// <summary>
        /// 横断図面リストを取得するが座標を持たない。角度（方向角は取得）
        /// ファイル密度比較などに用いる
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        public static List<XSection> GetXSectionListWithoutCoordinate(
            DataCenter instance, XSectType xsectType)
        {
            // Same collection as the private GetXsectionList with mode false: no
            // SetSelectedXSectionData call, so this method loads no composed points.
            List<XSection> xSections = new List<XSection>();
            List<DbXSection> dbXsections = GetDbXSectionList(instance);

            if (dbXsections != null)
            {
                for (int i = 0; i < dbXsections.Count; i++)
                {
                    List<XSection> results = DbXSectionToXSections(instance, dbXsections[i], false, xsectType);
                    xSections.AddRange(results);
                }
            }
            return xSections;
        }


        /// <summary>
        /// 測点番号と追加距離から累加距離を求める
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="stationNo"></param>
        /// <param name="addDistance"></param>
        /// <param name="xSec"></param>
        /// <returns></returns>
        private static bool CalcCumulativDist(DataCenter instance, int stationNo, Distance addDistance, XSection xSec)
        {
            // A missing added distance counts as 0. Title and cumulative distance both come from
            // the station pair. False is returned only when GetCumulativeDist gives no value, and
            // the title and AlignmentValid are written even then.
            if (!addDistance.HasValue) addDistance = 0;

            xSec.Name
                = GetXsectionName(instance, stationNo, addDistance);

            xSec.CumulativDist = GetCumulativeDist(instance, stationNo, addDistance);
            xSec.AlignmentValid = instance.AlignmentValid;
            if (!xSec.CumulativDist.HasValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 横断図面リストから累積距離が一致する横断図面情報を取得し
        /// その横断情報より作図対象の構造物情報を横断へと書き出す
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="xSec"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        public static CalcResultStatus CalcXSection(DataCenter instance, Distance cumulativeDist, XSection xSec, XSectType xsectType)
        {
            // Uses xSec.XSectChg as it stands on entry to choose the coordinate set, so callers
            // set that flag first; PVI points are used only with a selected vertical alignment.
            List<DbPVIPnt> pviPnt = null;
            if (instance.Vertical.VerticalID != 0)
            {
                pviPnt = instance.PVIPntList;
            }


            // 掘削換動区間か
            RoadPositionInfo searchPoint = RoadCalculator.CalcCoordinate(
                cumulativeDist,
                0,
                instance.CoordinateControlList.ListEM,
                instance.CoordinateControlList.ListGM,
                pviPnt,
                instance.AlignmentValid,
                xSec.XSectChg);


            return SetXSection(instance, ref xSec, searchPoint, xsectType);
        }

        /// <summary>
        /// 横断図面リストから座標情報が一致する横断図面情報を取得し
        /// その横断情報より作図対象の構造物情報を横断へと書き出す
        /// こちらは、画面上でマウスのクリックした座標に対する横断情報なので、表示情報との整合性はない。掘削換動の影響は受けるものとする。
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="coord"></param>
        /// <param name="xSec"></param>
        /// <returns></returns>
        public static CalcResultStatus CalcXSection(DataCenter instance, Coordinate coord, XSection xSec)
        {
            // A position that cannot be located on the road gives Fail, and so does any exception
            // thrown during the search or the point calculation.
            try
            {
                RoadPositionInfo searchPoint = new RoadPositionInfo();
                if (RoadCalcu_SearchPoint(instance, coord, out searchPoint) == false)
                {
                    return CalcResultStatus.Fail;
                }

                return SetXSection(instance, ref xSec, searchPoint, instance.XSectType);
            }
            catch
            {
                return CalcResultStatus.Fail;
            }
        }

        /// <summary>
        /// Sorts the section's BuildForm list in place by template ID before joining, so calling it
        /// reorders the section's forms. Names are joined with hyphens: forms named A and B give
        /// A-B, and a null list gives an empty string.
        /// </summary>
        internal static string GetBuildFormName(XSection xsection)
        {
            string result = string.Empty;

            if (xsection.BuildForm != null)
            {
                xsection.BuildForm.Sort(DbBuildForm.CompareTemplateID);

                for (int i = 0; i < xsection.BuildForm.Count; i++)
                {
                    if (i != 0) result += "-";

                    result += xsection.BuildForm[i].Name;
                }
            }

            return result;
        }


        /// <summary>
        /// 前後の横断の勾配（％）を距離比で按分する
        /// </summary>
        /// <param name="comp0"></param>
        /// <param name="comp1"></param>
        /// <param name="center0"></param>
        /// <param name="center1"></param>
        /// <param name="dist0x"></param>
        /// <param name="dist01"></param>
        /// <returns></returns>
        private static Distance CalcProportionalVPercent(DbComposedPnt comp0, DbComposedPnt comp1,
            DbComposedPnt center0, DbComposedPnt center1, Distance dist0x, Distance dist01)
        {
            // Each grade is the height difference to its own center point divided by the offset
            // from it, in percent; a zero offset gives 0. The start grade is then moved toward the
            // end grade by dist0x/dist01. Example: 4 right of center and 0.12 lower gives -3%, and
            // 5 right and 0.1 lower gives -2%. At dist0x 5 of dist01 20 the result is -3 + 1 ×
            // 0.25 = -2.75%.
            double pr0, pr1;

            Distance distCLLength = comp1.CLOffset - center1.CLOffset;
            Distance distHeight = comp1.H - center1.H;
            pr1 = distCLLength == 0 ? 0 : distHeight / distCLLength * 100;

            distCLLength = comp0.CLOffset - center0.CLOffset;
            distHeight = comp0.H - center0.H;
            pr0 = distCLLength == 0 ? 0 : distHeight / distCLLength * 100;

            return pr0 + (pr1 - pr0) * dist0x / dist01;
        }

        /// <summary>
        /// OpenしているXSectionDataListを返す
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        public static List<XSectionData> GetGlobalXSectionDataList(DataCenter dataCenter)
        {
            // Returns the cross-section data of the open documents held by RoadCadControl, or null
            // when there is no DataCenter or no RoadCadControl.
            if (dataCenter != null && dataCenter.RoadCadControl != null)
            {
                return dataCenter.RoadCadControl.XSectionDataAll;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 線形外横断の計算
        /// 独自方式
        /// 調整センターコンポに対する問題の回答
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xsection"></param>
        /// <param name="i"></param>
        /// <param name="xsecList"></param>
        /// <param name="xsectType"></param>
        private static void SafetyCalc(DataCenter instance, XSection xsection,
                                        int i, List<XSectionData> xsecList,
                                        XSectType xsectType)
        {
            // Fallback used when CalcUserXSection throws. xsecList[i] is the section after the
            // target and xsecList[i - 1] the one before, so i must be at least 1. comData0 holds
            // the later section's points and comData1 the earlier one's, while comp1 and comp0
            // follow the opposite numbering.
            List<DbComposedPnt> comData0 = XSectionControl.GetComposedPointListFromXSectionID(
                instance, xsecList[i].XSection.DbXSection.XSectionID, xsectType);

            List<DbComposedPnt> comData1 = XSectionControl.GetComposedPointListFromXSectionID(
                instance, xsecList[i - 1].XSection.DbXSection.XSectionID, xsectType);


            // Every point of the later section is matched by CPCode in the earlier one; points
            // without a counterpart are skipped, and each match adds one interpolated point.
            for (int j = 0; j < comData0.Count; j++)
            {
                DbComposedPnt comp1 = comData0[j];
                // The center of the same build form is preferred. When none exists, the first
                // Center point of the whole section is used, and failing that a center at offset 0
                // and height 0 is made.
                DbComposedPnt comCntr1 = comData0.Find(cp => cp.LocationType == LocationType.Center &&
                                                             cp.BuildFormID == comp1.BuildFormID);

                DbComposedPnt comp0 = null;
                int index = comData1.FindIndex(cp => cp.CPCode == comp1.CPCode);


                DbComposedPnt comCntr0 = null;

                if (index >= 0)
                {

                    comp0 = comData1[index];
                    comCntr0 = comData1.Find(cp => cp.LocationType == LocationType.Center &&
                                                        cp.BuildFormID == comp0.BuildFormID);



                    // 中心構成点をともに求める  発注図や入力横断の属性で選択された定規などで、中心補正値がnullと
                    // なることがある
                    // null参照のチェック
                    if (comCntr0 == null)
                    {
                        // 別名称で見つかるか
                        comCntr0 = comData1.Find(cp => cp.LocationType == LocationType.Center);

                        if (comCntr0 == null)
                        {
                            // 見つからない時は作る
                            comCntr0 = new DbComposedPnt();
                            comCntr0.LocationType = LocationType.Center;
                            comCntr0.CLOffset = comCntr0.H = 0;
                        }
                    }

                    if (comCntr1 == null)
                    {
                        // 別名称で見つかるか
                        comCntr1 = comData0.Find(cp => cp.LocationType == LocationType.Center);

                        if (comCntr1 == null)
                        {
                            // 見つからない時は作る
                            comCntr1 = new DbComposedPnt();
                            comCntr1.LocationType = LocationType.Center;
                            comCntr1.CLOffset = comCntr1.H = 0;
                        }
                    }

                    double distCntrX0 = comCntr0.CLOffset;
                    double distCntrX1 = comCntr1.CLOffset;
                    double distCntrZ0 = comCntr0.H;
                    double distCntrZ1 = comCntr1.H;

                    double conn0Dx = comp0.CLOffset - comCntr0.CLOffset;
                    double conn1Dx = comp1.CLOffset - comCntr1.CLOffset;

                    // crsSectDist is the spacing of the two sections and calcDist how far the
                    // target lies past the earlier one; their ratio is the interpolation factor.
                    // Example: sections at 100 and 120 with the target at 105 give 5/20 = 0.25.
                    double crsSectDist = xsecList[i].XSection.CumulativDist -
                                                xsecList[i - 1].XSection.CumulativDist;
                    double calcDist = xsection.CumulativDist -
                                                xsecList[i - 1].XSection.CumulativDist;

                    double distCLX01 = distCntrX1 - distCntrX0;
                    double distHt01 = distCntrZ1 - distCntrZ0;
                    // diffX0 and diffZ0 are the centers' offset and height interpolated by that
                    // factor; they shift the result so that it follows the moving center.
                    double diffX0 = distCntrX0 + distCLX01 * calcDist / crsSectDist;
                    double diffZ0 = distCntrZ0 + distHt01 * calcDist / crsSectDist;

                    // 相対距離比較
                    double relX = conn1Dx - conn0Dx;

                    double porpostion = CalcProportionalVPercent(comp0, comp1,
                                                                 comCntr0, comCntr1,
                                                                 calcDist, crsSectDist);


                    ComposedPoint comp = ComposedPoint.CopyComposedPoint(comp0);
                    // The offset from the center is interpolated linearly; the height is then
                    // derived from it with the interpolated grade rather than interpolated
                    // directly. Continuing the example, offsets 4 and 5 give 4.25, and -2.75%
                    // gives 4.25 × -0.0275 ≈ -0.117 before the center shift.
                    comp.CLLength = conn0Dx + relX * calcDist / crsSectDist;
                    comp.Height = comp.CLLength * porpostion / 100.0;       //勾配比
                    comp.CLLength += diffX0; // 中心位置の調整を加えます
                    comp.Height += diffZ0; // 中心位置の調整を加えます
                    comp.Code = comp1.CPCode;
                    comp.Control = false;               // 自分で計算したのでFalseとする
                    comp.MeasuredFormCtrl = false;      // 追加 土工に影響させないため

                    XSectionControl.CalcComposedPointCoordinate(xsection, comp, instance.AlignmentValid);
                    xsection.ComposedPoints.Add(comp);
                }
            }

            // Runs after all points are added, so the center either comes from them or is
            // synthesized from the section center.
            SetCenterComposedPoint(ref xsection);
        }











        /// <summary>
        /// 横断図面リストから座標情報が一致する横断図面情報を取得し
        /// その横断情報より作図対象の構造物情報を横断へと書き出す
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="coord"></param>
        /// <param name="xSec"></param>
        /// <returns></returns>
        public static CalcResultStatus CalcXSection(DataCenter instance, Coordinate coord, ref XSection xSec)
        {
            // Same steps as the overload without ref.
            try
            {
                RoadPositionInfo searchPoint = new RoadPositionInfo();
                if (RoadCalcu_SearchPoint(instance, coord, out searchPoint) == false)
                {
                    return CalcResultStatus.Fail;
                }

                return SetXSection(instance, ref xSec, searchPoint, instance.XSectType);
            }
            catch
            {
                return CalcResultStatus.Fail;
            }
        }





        /// <summary>
        /// 指定位置で方線形情報を得る
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="coord"></param>
        /// <param name="searchPoint"></param>
        /// <returns></returns>
        private static bool RoadCalcu_SearchPoint(DataCenter instance, Coordinate coord, out RoadPositionInfo searchPoint)
        {
            // Fails when CalcAsBuilt finds no road position or the resulting cumulative distance
            // is DataEmpty; the out value is then a default RoadPositionInfo or that empty result.
            RoadPosition roaddpos = RoadCalc.CalcAsBuilt(instance, coord);

            if (roaddpos == null)
            {
                searchPoint = new RoadPositionInfo();
                return false;
            }
            searchPoint = roaddpos.GetRoadPositionInfo();

            // 現場作成モードでは、探索の結果値は空となることがある
            if (searchPoint.CumulativeDist != Distance.DataEmpty)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 横断位置情報を元に横断図面情報を作成する
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSec"></param>
        /// <param name="searchPoint"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        private static CalcResultStatus SetXSection(DataCenter instance, ref XSection xSec,
           RoadPositionInfo searchPoint, XSectType xsectType)
        {
            // Resets the section for the searched position: title and station pair from the
            // cumulative distance, ControlSect cleared (an exact match may set it again), and the
            // tangent angle chosen as in SetXSectionFromDbXSectionID.
            int stationNo = -1;
            Distance addDistance = Distance.DataEmpty;
            xSec.Name = GetXsectionName(instance, searchPoint.CumulativeDist, out stationNo, out addDistance);
            xSec.CumulativDist = searchPoint.CumulativeDist;
            xSec.StationNo = stationNo;
            xSec.AddDistance = addDistance;
            xSec.ControlSect = false;
            xSec.TangentLineAngle = xSec.IsTangentPureAngle(instance.AlignmentValid) ? searchPoint.TangentPureAngle : searchPoint.TangentLineAngle;
            xSec.AlignmentValid = instance.AlignmentValid;
            // With a vertical alignment the center elevation is recomputed from the PVI points,
            // honouring XSectChg; otherwise the search result's Z is kept.
            if (instance.Vertical.VerticalID != 0)
            {
                // 縦断がある場合は中心座標の高さ（Z)を縦断から求める
                xSec.CenterCoordinate = new Coordinate(searchPoint.CenterCoord.N, searchPoint.CenterCoord.E,
                    RoadCalculator.CalcElevation(searchPoint.CumulativeDist, instance.PVIPntList, xSec.XSectChg));
            }
            else
            {
                xSec.CenterCoordinate = new Coordinate(searchPoint.CenterCoord.N, searchPoint.CenterCoord.E, searchPoint.CenterCoord.Z);
            }

            // The direction angle needs the center and tangent just set; composed points come last
            // because they are placed from both.
            SetDirectionAngle(instance, xSec);

            return CalcComposedPoint(instance, ref xSec, xsectType);
        }


        /// <summary>
        /// 構成点を計算する（縦断表示対応）
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSection"></param>
        /// <param name="xsectType"></param>
        /// <returns></returns>
        private static CalcResultStatus CalcComposedPoint(DataCenter instance, ref XSection xSection, XSectType xsectType)
        {
            // Picks how points are obtained from the open sections. An exact distance match copies
            // that section, and a single open section is copied. Beyond the last or before the
            // first, the nearest end is copied; otherwise points are interpolated between the two
            // bracketing sections. With open sections at 100, 120 and 140: 120 copies the middle
            // one, 150 copies 140, 90 copies 100, and 125 interpolates between 120 and 140.
            if (instance == null || xSection == null || xsectType == null) return CalcResultStatus.Fail;

            Distance cumulativDist = RoundCalc.Round(xSection.CumulativDist);
            // Points and per-form lists are reset first, since every branch below appends to them.
            xSection.ComposedPoints = new List<ComposedPoint>();
            xSection.ComposedPntListByBuildForm.Clear();
            xSection.StructureType = instance.JobInfo.StructureType;

            int index = -1;
            List<XSectionData> xSecList =
                GetGlobalXSectionDataList(instance);
            // A missing document list is a failure, whereas an empty one succeeds with no points.
            if (xSecList == null) return CalcResultStatus.Fail;
            if (xSecList.Count == 0) return CalcResultStatus.Success;

            // The distance is rounded before matching; mode true also copies ControlSect from the
            // matched section.
            if (SearchIndexControlXSection(cumulativDist, xSecList, out index) == true)
            {
                if (GetControlXSection(instance, xSecList, index, true, ref xSection) == false)
                {
                    return CalcResultStatus.Fail;
                }
                else
                {
                    return CalcResultStatus.Success;
                }
            }
            else if (xSecList.Count == 1)
            {
                if (GetControlXSectionOne(instance, xSecList, ref xSection) == false)
                {
                    return CalcResultStatus.Fail;
                }
                else
                {
                    return CalcResultStatus.Success;
                }
            }
            else
            {
                XSectionData max = GetXSectionData(xSecList, xSecList.Count - 1);
                if (max == null) return CalcResultStatus.Fail;

                // The end checks compare the rounded distance with the unrounded first and last
                // entries, treating index 0 as the lowest distance and the last index as the
                // highest.
                if (cumulativDist > max.XSection.CumulativDist)
                {
                    // 最大値
                    if (GetControlXSection(instance, xSecList, xSecList.Count - 1, false, ref xSection) == false)
                    {
                        return CalcResultStatus.Fail;
                    }
                    else
                    {
                        return CalcResultStatus.Success;
                    }
                }

                if (cumulativDist < xSecList[0].XSection.CumulativDist)
                {
                    // 最小値
                    if (GetControlXSection(instance, xSecList, 0, false, ref xSection) == false)
                    {
                        return CalcResultStatus.Fail;
                    }
                    else
                    {
                        return CalcResultStatus.Success;
                    }
                }


                // index is the later of the two bracketing sections; CalcUserXSection and
                // SafetyCalc both take index - 1 as the earlier one.
                if (SearchIndexUserXSection(cumulativDist, xSecList, out index) == false)
                {
                    return CalcResultStatus.Fail;
                }

                CalcResultStatus status;
                try
                {
                    // 担当者差異が出ないよう計算する
                    status = CalcUserXSection(instance, xSecList, index, ref xSection);
                }
                catch
                {
                    // On an exception the section is still filled by proportional interpolation,
                    // so something can be drawn, but the status stays Fail.
                    SafetyCalc(instance, xSection, index, xSecList, xsectType);

                    // ここで全部成功扱いにしてしまうと、選択変更後、登録が許可されてしまう恐れあり
                    status = CalcResultStatus.Fail;
                }
                return status;
            }
        }

        /// <summary>
        /// 一致する横断位置での回答
        /// </summary>
        /// <param name="cumulativeDist"></param>
        /// <param name="xSecList"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static bool SearchIndexControlXSection(Distance cumulativeDist, List<XSectionData> xSecList, out int index)
        {
            // Returns the first entry whose distance compares equal through RoundCalc.Compare. An
            // empty distance or a null list never matches, and entries with a null XSection are
            // skipped.
            index = -1;
            if (cumulativeDist == Distance.DataEmpty || xSecList == null) return false;

            for (int i = 0; i < xSecList.Count; i++)
            {
                XSection xSection = xSecList[i].XSection;
                if (xSection != null && RoundCalc.Compare(cumulativeDist, xSection.CumulativDist) == 0)
                {
                    index = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 両隣りと計算される場合の回答
        /// </summary>
        /// <param name="cumulativeDist"></param>
        /// <param name="xSecList"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static bool SearchIndexUserXSection(Distance cumulativeDist, List<XSectionData> xSecList, out int index)
        {
            // Finds the first index of at least 1 whose section lies beyond the distance; index 0
            // is recorded but not returned, so the scan goes on. Example with 100, 120, 140 and
            // distance 125: i = 2 is returned, pairing 120 with 140.
            index = -1;
            if (cumulativeDist == Distance.DataEmpty || xSecList == null) return false;

            for (int i = 0; i < xSecList.Count; i++)
            {
                if (cumulativeDist < xSecList[i].XSection.CumulativDist)
                {
                    index = i;
                    if (i != 0) return true;
                }
            }

            // When no such index exists and there are at least two entries, a distance below the
            // first entry gives 1 and anything else gives the last index. A single entry or an
            // empty list returns false with index 0 or -1.
            if (xSecList.Count > 1)
            {
                if (cumulativeDist < xSecList[0].XSection.CumulativDist)
                {
                    index = 1;
                }
                else
                {
                    index = xSecList.Count - 1;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 回答が一致する場合の検出点の計算
        /// 検出データがないと回答を得られない
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSecList"></param>
        /// <param name="xSection"></param>
        /// <returns></returns>
        private static bool GetControlXSectionOne(DataCenter instance, List<XSectionData> xSecList, ref XSection xSection)
        {
            // Copies the only open section's points, and an empty cumulative distance fails. On a
            // one-entry list FindIndex returns 0 or -1, so the check below clears ControlSect
            // whether or not the distance matches.
            if (xSecList == null || xSection == null) return false;

            Distance cumulativeDist = xSection.CumulativDist;
            if (cumulativeDist == Distance.DataEmpty) return false;

            if (GetControlXSection(instance, xSecList, 0, false, ref xSection) == false)
            {
                return false;
            }
            if (xSection == null) return false;

            if (xSecList.FindIndex(xsec => xsec.XSection.CumulativDist == cumulativeDist) <= 0)
            {
                xSection.ControlSect = false;
            }

            return true;
        }

        /// <summary>
        /// 担当者差異が出ないように、横断位置情報より作図対象の構造物情報を横断へと書き出す
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSecList"></param>
        /// <param name="i"></param>
        /// <param name="xSection"></param>
        /// <returns></returns>
        private static CalcResultStatus CalcUserXSection(DataCenter instance, List<XSectionData> xSecList, int i, ref XSection xSection)
        {
            // EP is the open section after the target (index i) and BP the one before (i - 1). A
            // missing entry or missing BuildForm list on either side fails. With i = 0 the BP
            // lookup is out of range and returns null, so the result is Fail.
            XSectionData xSecDataEP = GetXSectionData(xSecList, i);
            if (xSecDataEP == null || xSecDataEP.XSection == null || xSecDataEP.XSection.BuildForm == null) return CalcResultStatus.Fail;

            XSectionData xSecDataBP = GetXSectionData(xSecList, i - 1);
            if (xSecDataBP == null || xSecDataBP.XSection == null || xSecDataBP.XSection.BuildForm == null) return CalcResultStatus.Fail;

            // 有効かチェック
            if (XSectionControl.CheckBend(instance, xSecDataEP.XSection.CumulativDist) == false &&
                XSectionControl.CheckBend(instance, xSecDataBP.XSection.CumulativDist) == false)
            {
                // 範囲外の距離は有効なので、ここでは何もしない
            }

            // Collects only the earlier section's forms that produced at least one point; at the
            // end it replaces xSection.BuildForm, which decides which forms are drawn.
            List<DbBuildForm> bfrms = new List<DbBuildForm>();  // 構造形状を出力するか否かは、こちらを制御する
            List<ComposedPoint> compList = new List<ComposedPoint>();

            // The later section's forms drive the loop; for the one job type checked here, a form
            // with bit 1 set in Attributes is skipped entirely.
            foreach (DbBuildForm buildFormEP in xSecDataEP.XSection.BuildForm)
            {
                if (instance.JobInfo.JobType == JobType.Muramasa && (buildFormEP.Attributes & 1) != 0) continue;

                // 複数工種の場合もすべてチェックする
                List<DbComposedPnt> gCmpPnt = GetDbComposedPntList(xSecDataEP, buildFormEP);
                // gCmpPnt holds the later section's points of this form, with heights relative to
                // its center, and is null when the form has none, which makes the code filter
                // below fail. gCmpDatas gets the earlier section's data for the matching form.
                List<ComposedPointData> eCmpDatas = new List<ComposedPointData>();
                List<ComposedPointData> gCmpDatas = new List<ComposedPointData>();

                // 対象工種の実データを取得する
                if (GetComposedPoints(xSecDataBP, buildFormEP, ref gCmpDatas) == false)
                {
                    return CalcResultStatus.Fail;
                }

                // 補正用データが見つからない場合
                if (SearchComposedPointDataList(gCmpPnt,ref gCmpDatas) == false)
                {
                    return CalcResultStatus.Fail;
                }

                // 横断図面情報によるDbComposedPnt
                if (SearchDbComposedPntList(gCmpDatas, ref gCmpPnt, ref eCmpDatas) == false)
                {
                    return CalcResultStatus.Fail;
                }
                // The filters above keep only codes present in both sections. Earlier-section data
                // stays when its code exists in gCmpPnt, later-section points stay when their code
                // exists in that data, and eCmpDatas is rebuilt from them. When nothing survives,
                // the form contributes nothing.
                if (gCmpDatas.Count > 0)
                {
                    // 実検出点データが作図対象横断図面に存在すれば
                    List<ComposedPointData> dataList = new List<ComposedPointData>();
                    // インデックス（i）指定対象＝終了点としているので、(i - 1) = 始点を求める処理
                    XSectionControl.CalcMain(instance, gCmpDatas, eCmpDatas, xSecDataBP.XSection, xSecDataEP.XSection, xSection.CumulativDist, dataList);

                    // The interpolated data is merged into compList by code, with the first form
                    // to supply a code winning, and is also kept per form in
                    // ComposedPntListByBuildForm.
                    SetXSectionComposedPntListByBuildForm(dataList, ref compList, ref xSection);
                    SetBuildForm(xSecDataBP, compList, ref bfrms);

                }
            }
            // Cleared in place, so xSection.BuildForm must be non-null here.
            xSection.BuildForm.Clear();
            xSection.BuildForm.AddRange(bfrms);

            // Points are added only after every form is processed, so a Fail from a later form
            // leaves ComposedPoints empty while per-form lists may already be filled.
            SetComposedPoints(instance, compList, ref xSection);
            SetCenterComposedPoint(ref xSection);

            return CalcResultStatus.Success;
        }

        /// <summary>
        /// 前の横断から対象工種の実データを取得する
        /// </summary>
        /// <param name="xSecDataBP"></param>
        /// <param name="buildFormEP"></param>
        /// <param name="cmpDatasBP"></param>
        /// <returns></returns>
        private static bool GetComposedPoints(XSectionData xSecDataBP, DbBuildForm buildFormEP,ref List<ComposedPointData> cmpDatasBP)
        {
            // 対象工種が見つからないか
            DbBuildForm buildFormBP = FindBuildFormID(xSecDataBP, buildFormEP);
            // The earlier section's form is matched by template ID first; failing that, every form
            // with the same Name is used. When neither finds a form the method succeeds without
            // adding data, and the form is skipped later. A matched form with no points fails.
            if (buildFormBP == null)
            {
                // 対象工種が見つからない場合
                // 見つからなければ同じ名称を探す
                // 同じ工種を見つけるには、工種IDは使用できない
                List<DbBuildForm>  buildFormBPs = FindBuildFormName(xSecDataBP, buildFormEP);
                if (buildFormBPs == null || buildFormBPs.Count == 0) return true;
                if (GetComposedPointDataList(xSecDataBP, buildFormBPs,ref cmpDatasBP) == false)
                    return false;
            }
            else
            {
                // 見つかった工種を基にデータを見つける
                if (GetComposedPointDataList(xSecDataBP, buildFormBP,ref cmpDatasBP) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 構造物形状で実検出点ごとの実データに名称のないものや名称が一致しないものがあれば省く
        /// 言い換えると対象横断図面に存在していない実検出点の名称に対する実データを削除する
        /// </summary>
        /// <param name="cmpPointsEP"></param>
        /// <param name="cmpDatasBP"></param>
        /// <returns></returns>
        private static bool SearchComposedPointDataList(
            List<DbComposedPnt> cmpPointsEP, ref List<ComposedPointData> cmpDatasBP)
        {
            // Fails when either list is null, for instance when the later section has no points
            // for the form. Otherwise the data list is replaced in place by the entries whose Code
            // matches some point's CPCode, in their original order.
            List<ComposedPointData> dataOut = null;
            if ((FindNameComposedPointData(cmpDatasBP, cmpPointsEP, out dataOut) == false))
            {
                return false;
            }
            if (dataOut != null)
            {
                cmpDatasBP.Clear();
                cmpDatasBP.AddRange(dataOut);
            }

            return true;
        }

        /// <summary>
        /// 実検出点データリストから見つからない実検出点に対する構造物形状を削除する
        /// </summary>
        /// <param name="cmpDatasBP"></param>
        /// <param name="cmpPointsEP"></param>
        /// <param name="cmpDatasEP"></param>
        private static bool SearchDbComposedPntList(
            List<ComposedPointData> cmpDatasBP, ref List<DbComposedPnt> cmpPointsEP, ref List<ComposedPointData> cmpDatasEP)
        {
            // Keeps the later section's points whose CPCode appears in the filtered data, in their
            // original order. cmpDatasEP is then replaced through the ref parameter with a list
            // built from them.
            if (cmpPointsEP == null || cmpDatasEP == null)
            {
                return false;
            }
            List<DbComposedPnt> cmpOut = null;
            if (FindNameDbComposedPnt(cmpDatasBP, cmpPointsEP, out cmpOut) == false)
            {
                return false;
            }
            if (cmpOut != null)
            {
                cmpPointsEP.Clear();
                cmpPointsEP.AddRange(cmpOut);
                cmpDatasEP = SetComposedPntData(cmpPointsEP);
            }

            return true;
        }







        /// <summary>
        /// 横断図面の作図対象の工種情報に対して構造計算したものを
        /// 横断の作図対象の構造物リストに追加する
        /// </summary>
        /// <param name="compDataList"></param>
        /// <param name="compList"></param>
        /// <param name="xSection"></param>
        private static bool SetXSectionComposedPntListByBuildForm(List<ComposedPointData> compDataList, ref List<ComposedPoint> compList, ref XSection xSection)
        {
            if (compDataList == null || compList == null || xSection == null)
            {
                return false;
            }
            // SetComposedPntHeight turns the interpolated data into points, and a null result
            // fails. A point whose Code is already in compList is not added again, but the full
            // per-form list is still appended, so ComposedPntListByBuildForm can hold codes that
            // compList took from an earlier form.
            List<ComposedPoint> composedPntList = SetComposedPntHeight(compDataList);
            if (composedPntList == null) return false;
            foreach (ComposedPoint cp in composedPntList)
            {
                if (compList.Find(cp1 => cp1.Code == cp.Code) == null)
                {
                    compList.Add(cp);
                }
            }

            // 高さ補正済みのリストを渡している。
            if (xSection.ComposedPntListByBuildForm == null)
            {
                xSection.ComposedPntListByBuildForm = new List<List<ComposedPoint>>();
            }
            xSection.ComposedPntListByBuildForm.Add(composedPntList);

            return true;
        }

        private static bool SetBuildForm(XSectionData xSecDataBP, List<ComposedPoint> compList, ref List<DbBuildForm> buildForms)
        {
            // CalcUserXSection has already failed when the earlier section's BuildForm list is
            // null, so it is iterated here without a check.
            if (xSecDataBP == null || xSecDataBP.XSection == null
                || compList == null)
            {
                return false;
            }

            // Walks the earlier section's forms in their order and adds each one that owns at
            // least one point of compList, matched by BuildFormID, unless a form with that ID is
            // already collected.
            foreach (DbBuildForm buildForm in xSecDataBP.XSection.BuildForm)
            {
                List<ComposedPoint> building = compList.FindAll(pt => pt.BuildFormID == buildForm.BuildFormID);// 対象工種

                if (building != null && building.Count >= 1)
                {
                    if (buildForms == null) buildForms = new List<DbBuildForm>();
                    List<DbBuildForm> bfr1 = buildForms.FindAll(bf => bf.BuildFormID == buildForm.BuildFormID);// 対象工種
                    if (bfr1 == null || bfr1.Count == 0)
                    {
                        buildForms.Add(buildForm);
                    }
                }
            }

            return true;
        }





        /// <summary>
        /// 横断図面の作図対象横断に対応する横断位置情報 実検出点・実データから
        /// 構造物形状を作成する
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="xSecList"></param>
        /// <param name="index"></param>
        /// <param name="mode"></param>
        /// <param name="xSection"></param>
        /// <returns></returns>
        private static bool GetControlXSection(DataCenter instance, List<XSectionData> xSecList, int index,
            bool mode, ref XSection xSection)
        {
            // Copies the points of the open section at index into xSection, placing each at
            // xSection's own center and angle; heights arrive relative to the source section's
            // center Z. An out-of-range index fails.
            if (xSecList == null || xSection == null) return false;

            // 横断位置の横断データを取得
            XSectionData xSecData = GetXSectionData(xSecList, index);
            if (xSecData == null) return false;


            List<DbComposedPnt> cmpPoints = GetDbComposedPntList(xSecData);
            foreach (DbComposedPnt dballDef in cmpPoints ?? new List<DbComposedPnt>())
            {
                ComposedPoint cp = new ComposedPoint(dballDef);
                CalcComposedPointCoordinate(xSection, cp, instance.AlignmentValid);
                xSection.ComposedPoints.Add(cp);
            }
            // The center is chosen once all copied points are in.
            SetCenterComposedPoint(ref xSection);

            // 構造物からX型、T型を見るために使用している
            if (mode)
            {
                // Only the exact-match call passes mode true; the end-of-range copies keep
                // ControlSect as SetXSection left it, false.
                xSection.ControlSect = xSecData.XSection.ControlSect;
            }

            // The source's forms are merged into xSection.BuildForm by BuildFormID, keeping forms
            // already there; a null list is created first.
            if (xSecData.BuildForm != null)
            {
                if (xSection.BuildForm == null) xSection.BuildForm = new List<DbBuildForm>();

                // 検出点データのある工種区分を工種区分
                foreach (DbBuildForm buildForm in xSecData.BuildForm)
                {
                    List<DbBuildForm> sameIdForms = xSection.BuildForm.FindAll(bf => bf.BuildFormID == buildForm.BuildFormID);
                    if (sameIdForms == null || sameIdForms.Count == 0)
                    {
                        // 既存工種区分にないものを新規工種区分とする
                        xSection.BuildForm.Add(buildForm);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 横断図面解析のみで行われる
        /// </summary>
        /// <param name="xSecDataX"></param>
        /// <param name="buildForm"></param>
        /// <returns></returns>
        private static DbBuildForm FindBuildFormID(
            XSectionData xSecDataX,
            DbBuildForm buildForm)
        {
            // The match is on TemplateID: the first of the section's forms with the same template
            // is returned, or null when any input is missing.
            if (xSecDataX != null &&
                xSecDataX.XSection != null
                && xSecDataX.XSection.BuildForm != null && buildForm != null)
            {
                return xSecDataX.XSection.BuildForm.Find(bf => bf.TemplateID == buildForm.TemplateID);// 対象工種
            }
            return null;
        }


        /// <summary>
        /// 横断図面解析・線形外のみで行われる
        /// </summary>
        /// <param name="xSecDataX"></param>
        /// <param name="buildForm"></param>
        /// <returns></returns>
        private static List<DbBuildForm> FindBuildFormName(
            XSectionData xSecDataX,
            DbBuildForm buildForm)
        {
            if (xSecDataX != null &&
                 xSecDataX.XSection != null
                 && xSecDataX.XSection.BuildForm != null
                 && buildForm != null)
            {
                // Every form with an equal Name is returned, possibly as an empty list; null only
                // when an input is missing.
                return xSecDataX.XSection.BuildForm.FindAll(bf => bf.Name == buildForm.Name);// 工種区分を使用して見つければいい
            }
            return null;
        }

        /// <summary>
        /// 指定位置の横断図面情報から得る
        /// </summary>
        /// <param name="xSectionList"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static XSectionData GetXSectionData(List<XSectionData> xSectionList, int index)
        {
            // Bounds-checked access: a negative or too-large index gives null instead of throwing,
            // and callers treat that as failure.
            if (xSectionList != null && 0 <= index && index < xSectionList.Count)
            {
                return xSectionList[index];
            }
            return null;
        }

        /// <summary>
        /// 任意位置の横断図面に対する工種区分から、その横断を構造化している
        /// すべての実検出点に絞り込む
        /// </summary>
        /// <param name="xSecData"></param>
        /// <param name="buildForm"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> GetDbComposedPntList(XSectionData xSecData, DbBuildForm buildForm)
        {
            // Filters the section's relative-height points by BuildFormID; returns null, not an
            // empty list, when nothing matches or either input is null.
            if (xSecData == null || buildForm == null) return null;

            List<DbComposedPnt> cmpPoints = GetDbComposedPntList(xSecData);
            List<DbComposedPnt> find = null;
            if (cmpPoints != null)
            {
                for (int p = 0; p < cmpPoints.Count; p++)
                {
                    DbComposedPnt cmpPoint = cmpPoints[p];
                    if (cmpPoint.BuildFormID == buildForm.BuildFormID)
                    {
                        if (find == null)
                        {
                            find = new List<DbComposedPnt>();
                        }
                        find.Add(cmpPoint);
                    }
                }
            }
            return find;
        }

        /// <summary>
        /// 横断図面（処理対象のみ）から検出点リストを取得する（名称補正後）
        /// </summary>
        /// <param name="xSecData"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> GetDbComposedPntList(XSectionData xSecData)
        {
            // Each point goes through the ComposedPoint constructor, and its H is reduced by the
            // section center's Z unless that Z is DataEmpty: H 12.3 with center Z 12.5 becomes
            // -0.2. A section with no points gives null.
            List<DbComposedPnt> cmpPoints = null;
            if (xSecData != null && xSecData.XSection != null && xSecData.XSection.ComposedPoints != null)
            {
                foreach (ComposedPoint dps in xSecData.XSection.ComposedPoints)
                {
                    ComposedPoint cp = new ComposedPoint(dps);
                    if (cmpPoints == null)
                    {
                        cmpPoints = new List<DbComposedPnt>();
                    }
                    if (xSecData.XSection.CenterCoordinate.Z != Distance.DataEmpty)
                    {
                        cp.ComposedPnt.H -= xSecData.XSection.CenterCoordinate.Z;
                    }
                    cmpPoints.Add(cp.ComposedPnt);
                }
            }

            return cmpPoints;
        }

        /// <summary>
        /// 横断図面（処理対象のみ）から実データを取得する（名称補正後）
        /// </summary>
        /// <param name="xSecData"></param>
        /// <param name="buildForm1"></param>
        /// <param name="cmpDatas0"></param>
        /// <returns></returns>
        private static bool GetComposedPointDataList(XSectionData xSecData, DbBuildForm buildForm1, ref List<ComposedPointData> cmpDatas0)
        {
            // Appends the data for one form's points to cmpDatas0; fails when the form has no
            // points in the section or SetComposedPntData returns null.
            if (xSecData == null || buildForm1 == null || cmpDatas0 == null) return false;
            List<DbComposedPnt> cmpPoints = GetDbComposedPntList(xSecData, buildForm1);
            if (cmpPoints == null)
                return false;

            List<ComposedPointData> cmpd = SetComposedPntData(cmpPoints);
            if (cmpd == null)
                return false;
            cmpDatas0.AddRange(cmpd);


            return true;
        }

        /// <summary>
        /// Applies the single-form version to each form in turn and stops at the first failure;
        /// data gathered before that stays in the list.
        /// </summary>
        private static bool GetComposedPointDataList(XSectionData xSecDataBP, List<DbBuildForm> buildFormsBP, ref List<ComposedPointData> cmpDatasBP)
        {
            if (xSecDataBP == null || buildFormsBP == null) return false;
            foreach (DbBuildForm buildFormBP in buildFormsBP)
            {
                if (GetComposedPointDataList(xSecDataBP, buildFormBP, ref cmpDatasBP) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 構造物データから対象横断図面に存在している検出点と同じ名称の実データだけを取得する
        /// </summary>
        /// <param name="cmpDatasBP"></param>
        /// <param name="cmpPointsEP"></param>
        /// <param name="cmpOut"></param>
        /// <returns></returns>
        private static bool FindNameComposedPointData(
            List<ComposedPointData> cmpDatasBP, List<DbComposedPnt> cmpPointsEP, out List<ComposedPointData> cmpOut)
        {
            // cmpOut is always a new list, even on failure. Entries keep the order of cmpDatasBP,
            // and duplicates in it are all kept.
            cmpOut = new List<ComposedPointData>();
            if (cmpPointsEP == null || cmpDatasBP == null)
            {
                return false;
            }
            foreach (ComposedPointData cp0 in cmpDatasBP)
            {
                DbComposedPnt o1 = cmpPointsEP.Find(cp => cp.CPCode == cp0.Code);
                if (o1 != null)
                {
                    cmpOut.Add(cp0);
                }
            }

            return true;
        }


        /// <summary>
        /// 作図対象横断図面に実データに対応する検出点の構造化している構造物構造を取得する
        /// 
        /// 対象横断図面に存在していない実検出点の名称に対する実データを削除したデータリストに対して
        /// 実データの名称と一致する構造物形を出来形属性まで含めて取得する
        /// </summary>
        /// <param name="cmpDatasBP"></param>
        /// <param name="cmpPointsEP"></param>
        /// <param name="cmpOut"></param>
        /// <returns></returns>
        private static bool FindNameDbComposedPnt(
            List<ComposedPointData> cmpDatasBP,
            List<DbComposedPnt> cmpPointsEP, out List<DbComposedPnt> cmpOut)
        {
            // Same rules as FindNameComposedPointData, seen from the point side: a new output list
            // in every case, later-section points kept in order when some data entry has their
            // code.
            cmpOut = new List<DbComposedPnt>();
            if (cmpPointsEP == null || cmpDatasBP == null)
            {
                return false;
            }

            foreach (DbComposedPnt comp1 in cmpPointsEP)
            {

                if (cmpDatasBP.Find(cp => cp.Code == comp1.CPCode) != null)
                {
                    cmpOut.Add(comp1);
                }
            }

            return true;
        }









        /// <summary>
        /// 横断図面の作図対象とした横断の各構造物の情報を実データより算出し
        /// xSection へと書き出ししている
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="compList"></param>
        /// <param name="xSection"></param>
        /// <returns></returns>
        private static bool SetComposedPoints(DataCenter instance, List<ComposedPoint> compList, ref XSection xSection)
        {
            // Each point is placed at this section's center and angle and appended. Control and
            // MeasuredFormCtrl are cleared on the point objects themselves, so compList sees the
            // change too.
            if (instance == null || compList == null || xSection == null)
            {
                return false;
            }

            foreach (ComposedPoint comp in compList)
            {
                comp.Control = false;
                comp.MeasuredFormCtrl = false;			//追加 土工に影響させないため
                CalcComposedPointCoordinate(xSection, comp, instance.AlignmentValid);
                xSection.ComposedPoints.Add(comp);
            }

            return true;
        }


        /// <summary>
        /// 作図対象とした横断の各構造物のコレクションより中心構成点を算出する
        /// 中心構成点を取得できない場合、データを作成する
        /// </summary>
        /// <param name="xSection"></param>
        private static void SetCenterComposedPoint(ref XSection xSection)
        {
            // The first Center point wins. Otherwise a center is synthesized at offset 0, using
            // the section center's Z as height and its N, E and Z as coordinate, so later code
            // always finds CenterComposedPoint set.
            xSection.CenterComposedPoint =
                xSection.ComposedPoints.Find(cp => cp.LocationType == LocationType.Center);
            if (xSection.CenterComposedPoint == null)
            {
                xSection.CenterComposedPoint = new ComposedPoint();
                xSection.CenterComposedPoint.CLLength = 0;
                xSection.CenterComposedPoint.Height = xSection.CenterCoordinate.Z;
                xSection.CenterComposedPoint.LocationType = LocationType.Center;
                xSection.CenterComposedPoint.SlopeType = SlopeType.Center;
                xSection.CenterComposedPoint.Coordinate = new Coordinate(xSection.CenterCoordinate.N, xSection.CenterCoordinate.E, xSection.CenterCoordinate.Z);
            }
        }
    }
}
