/*
 * Static helpers that turn the stored cross-section data of the current road centre line into
 * in-memory objects and compute geometry from them. Templates are grouped into XSectType objects.
 * The build forms of each DbXSection are filtered by an XSectType and split into one or two
 * XSection objects. The composed points of those objects are then placed in N/E/height
 * coordinates, or walked outward from a Center point into numbered line elements. CalcMain
 * interpolates the composed-point data of two neighbouring sections linearly by cumulative
 * distance, using the per-segment width, height and slope that SetComposedPntData builds through
 * CalcLineInfo. State shared between calls lives on the DataCenter argument: its DBConnection,
 * Horizontal, JobInfo and the XSections entry that GetXSectionsID replaces whenever it belongs to
 * another centre line.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;
using NTUtil = ObveDex.Mobile.Common.Util;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// The class has no fields, so every call works only on its arguments; the one ordering effect
    /// is that GetXSectionsID, and every method that calls it, may replace instance.XSections,
    /// which later calls then reuse.
    /// </summary>
    public class XSectionControl
    {
        /// <summary>
        /// 道路中心線からXSectionType情報一覧を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="horizontalID">道路中心線ID</param>
        /// <returns>XSectionType情報一覧</returns>
        public static System.Collections.Generic.List<XSectType> GetXSectTypeListByRoad(DataCenter instance, int horizontalID)
        {
            // Null, not an empty list, is returned when the connection is missing, when no
            // XSections row is found or its ID is 0, or when the template query yields null, so
            // callers of this method must test for null.
            System.Collections.Generic.List<XSectType> xSectTypeList = null;
            if (instance == null || instance.DBConnection == null)
                return xSectTypeList;

            // Despite its name, count receives the XSectionsID of the selected XSections row; 0
            // stands for no row found and stops the template query.
            int count = 0;
            // Only the entry that NTUtil.Find gives for position 0 of the centre line's XSections
            // rows is used; further rows for the same horizontalID do not contribute templates.
            DbXSections trr
                = NTUtil.Find(
                    DbXSections.GetXSectionsListFromDB(instance.DBConnection, horizontalID),
                    0);
            if (trr != null)
            {
                count = trr.XSectionsID;
            }
            if (count != 0)
            {
                // Templates are read by XSectionsID, so every template stored for that XSections
                // set becomes part of an XSectType, whether or not any build form uses it.
                System.Collections.Generic.List<DbBuildFormTemplate>
                    dbTemplateList = DbBuildFormTemplate.GetBuildFormTemplateListFromDB(instance.DBConnection, count);
                if (dbTemplateList != null)
                {
                    xSectTypeList = MakeXSectType(instance, dbTemplateList);
                }
            }

            return xSectTypeList;
        }

        /// <summary>
        /// XSection情報からXSectionType情報を作成
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xsectionID">XSection情報ID</param>
        /// <returns>XSectionType情報一覧</returns>
        public static System.Collections.Generic.List<XSectType> GetXSectTypeListByXSection(DataCenter instance, int xsectionID)
        {
            // テンプレート情報
            System.Collections.Generic.List<DbBuildFormTemplate> templateAllList
                = new System.Collections.Generic.List<DbBuildFormTemplate>();                   
            // Unlike GetXSectTypeListByRoad this returns an empty list, never null, when the build
            // form query yields null; instance is read without a null check, so it must be
            // non-null.
            System.Collections.Generic.List<XSectType> xSectTypeList
                = new System.Collections.Generic.List<XSectType>();                   

            // 施工帳入力データ取得
            System.Collections.Generic.List<DbBuildForm> buildFormList
                = DbBuildForm.GetBuildFormListFromDB(instance.DBConnection, xsectionID);
            if (buildFormList != null)
            {
                foreach (DbBuildForm bf in buildFormList)
                {
                    // templateAllList works as a cache keyed by TemplateID: each template is read
                    // from the DB once however many build forms use it, and the list keeps
                    // first-use order, which becomes the order of the XSectType groups.
                    DbBuildFormTemplate template = templateAllList.Find(
                        delegate(DbBuildFormTemplate temp)
                        {
                            return temp.TemplateID == bf.TemplateID;
                        }
                        );
                    if (template == null)
                    {
                        template = DbBuildFormTemplate.SearchDB(instance.DBConnection, bf.TemplateID);
                        // A TemplateID with no DB row is dropped, so build forms using it add
                        // nothing to any XSectType.
                        if (template != null)
                        {
                            templateAllList.Add(template);
                        }
                    }                    
                }

                xSectTypeList = MakeXSectType(instance, templateAllList);
            }

            return xSectTypeList;
        }
        
        /// <summary>
        /// DBから取得したテンプレート->XSectionType情報を作成
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="templateAllList">テンプレート情報一覧</param>
        /// <returns>XSectionType情報一覧</returns>
        private static System.Collections.Generic.List<XSectType> MakeXSectType(DataCenter instance, System.Collections.Generic.List<DbBuildFormTemplate> templateAllList)
        {
            // Templates are first grouped into XSectType objects by schema rule, then each group
            // is tagged with the distinct DbXSectType rows its templates map to; the output order
            // follows the order of templateAllList.
            System.Collections.Generic.List<XSectType> xSectTypeList 
                = new System.Collections.Generic.List<XSectType>();

            // SchemaVersionが4.0以上は同名のテンプレート毎にXSectionType作成
            if (instance.JobInfo.SchemaVersion >= 400)           
            {
                // templateList keeps the first template seen for each Name, so the Find below only
                // asks whether that name already has a group.
                System.Collections.Generic.List<DbBuildFormTemplate> templateList
                    = new System.Collections.Generic.List<DbBuildFormTemplate>(); // 作成済みのテンプレート

                foreach (DbBuildFormTemplate template in templateAllList)
                {
                    // 該当名のテンプレートが無い
                    if (templateList.Find(
                        delegate(DbBuildFormTemplate temp)
                        {
                            return temp.Name == template.Name;
                        }
                        ) == null)
                    {
                        // 新規のXSectTypeを作成
                        xSectTypeList.Add(new XSectType(template));
                        templateList.Add(template);
                    }
                    else
                    {
                        // 既存のXSectTypeにテンプレート追加
                        foreach (XSectType xsectType in xSectTypeList)
                        {
                            // Each group holds templates of a single Name, so only the group made
                            // for this name matches. Example: templates A(ID 1), B(ID 2), A(ID 3)
                            // give two groups, [1, 3] and [2].
                            if (xsectType.DbTemplateList.Find(
                                    delegate(DbBuildFormTemplate temp)
                                    {
                                        return temp.Name == template.Name;
                                    }
                                ) != null)
                            {
                                xsectType.DbTemplateList.Add(template);
                            }
                        }
                    }
                }
            }
            else
            {            
                // Older schemas put all templates into one XSectType; even an empty
                // templateAllList yields a list with one XSectType that has no templates.
                XSectType xsectTypeSchemaVer310 = new XSectType();
                foreach (DbBuildFormTemplate template in templateAllList)
                {
                    xsectTypeSchemaVer310.DbTemplateList.Add(template);
                }
                xSectTypeList.Add(xsectTypeSchemaVer310);                
            }


            // XSectType情報に該当するDbXSectType情報を追加
            foreach (XSectType xsectType in xSectTypeList)
            {
                DbXSectType dbXsectType = null;

                // xsectType配下の全テンプレートについて
                foreach (DbBuildFormTemplate template in xsectType.DbTemplateList)
                {
                    // Templates whose ID has no DbXSectType row are skipped; when several
                    // templates map to the same XSectTypeID it is added once, compared by ID
                    // rather than by reference.
                    dbXsectType = DbXSectType.SearchDbByTemplateID(instance.DBConnection, template.TemplateID);
                    if (dbXsectType != null)
                    {
                        // xsectType配下のDbXSectTypeList未登録なら追加
                        if (xsectType.DbXSectTypeList.Find(
                            delegate(DbXSectType xsecT)
                            {
                                return xsecT.XSectTypeID == dbXsectType.XSectTypeID;
                            }) == null)
                        {
                            xsectType.DbXSectTypeList.Add(dbXsectType);
                        }
                    }
                }
            }

            return xSectTypeList;
        }

        // 測点情報DB一覧
        /// <summary>
        /// 測点情報DB一覧を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <returns>測点情報DB情報一覧</returns>
        public static System.Collections.Generic.List<DbXSection> GetDbXSectionList(DataCenter instance)
        {
            // Resolving the ID may replace instance.XSections; when no ID can be found the method
            // returns null without a query.
            int sectionsID = GetXSectionsID(instance);
            if (sectionsID == 0)
                return null;

            // dbXSectionの取得
            System.Collections.Generic.List<DbXSection> dbxSectionList
                = DbXSection.GetXSectionListFromDB(instance.DBConnection, sectionsID);

            // 累加距離でソート        
            if (dbxSectionList != null)
            {
                // Sorted in place by ascending CumulativeDist, null rows first; List.Sort is not
                // stable, so rows at the same distance may come out in any order.
                dbxSectionList.Sort(CompareByCumulativeDist);
            }

            return dbxSectionList;
        }

        /// <summary>
        /// 測点情報DB一覧からXSectionType情報に対応するXSection情報一覧を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="dbXsecList">測点情報一覧</param>
        /// <param name="xsectType">XSectionType情報</param>
        /// <returns>XSection情報一覧</returns>
        public static System.Collections.Generic.List<XSection> GetXSectionListByXSectType(
            DataCenter instance,
            System.Collections.Generic.List<DbXSection> dbXsecList,
            XSectType xsectType)
        {   
            // dbXSectionList nullなら再取得
            if (dbXsecList == null || dbXsecList.Count == 0)
                dbXsecList = GetDbXSectionList(instance);

            // 情報が取得できなかった場合は、空で帰る
            System.Collections.Generic.List<XSection> xsecList
                = new System.Collections.Generic.List<XSection>();
            // A null or empty argument triggers a fresh, sorted read through GetDbXSectionList; if
            // that also yields nothing, the result is an empty list, never null.
            if (dbXsecList == null)       
                return xsecList;

            // dbxSectionからxsecDataへ
            foreach (DbXSection dbXsec in dbXsecList)
            {
                // Rows with XSectionID 0 are skipped; each remaining row yields zero, one or two
                // XSection objects (two when its forms are split by XSectChg), appended in row
                // order.
                if (dbXsec.XSectionID != 0)
                {
                    System.Collections.Generic.List<XSection> xsec = DbXSectionToXSectionByXSectType(instance, dbXsec, xsectType);
                    if (xsec != null)
                    {
                        xsecList.AddRange(xsec);
                    }
                }
            }
            return xsecList;
        }

        /// <summary>
        /// 測点情報から打設帳情報を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="dbXsec">測点情報</param>
        /// <param name="xsectType">XSectionType情報</param>
        /// <returns>打設帳情報</returns>
        public static System.Collections.Generic.List<XSection> XSectionByXSectType(
            DataCenter instance,
            DbXSection dbXsec,
            XSectType xsectType)
        {
            // 情報が取得できなかった場合は、空で帰る
            System.Collections.Generic.List<XSection> xsecList
                = new System.Collections.Generic.List<XSection>();

            // A row with XSectionID 0 gives an empty list without a DB query; dbXsec itself must
            // be non-null.
            if (dbXsec.XSectionID != 0)
            {
                xsecList = DbXSectionToXSectionByXSectType(instance, dbXsec, xsectType);
            }
            return xsecList;
        }


        /// <summary>
        /// 構造物種別が盛土系の場合、構成点種別を変更します。
        /// </summary>
        /// <param name="schemaVersion">スキーマバージョン</param>
        /// <param name="temp">施工帳テンプレート</param>
        /// <param name="composedPoint">構成点</param>
        public static void ChangeComponentType(int schemaVersion, DbBuildFormTemplate temp, ComposedPoint composedPoint)
        {
            // SchemaVersionに2.0以下を指定した場合は何もしない
            if (schemaVersion <= 200)
            {
                return;
            }

            // 盛土系の場合は、構成点種別を変更する
            if (temp.IsFill())
            {
                // Fill templates turn the generic Berm, Roadbed and Slope types into their Fill
                // variants; every other type, Cut variants included, is left as it is.
                if (composedPoint.ComponentType == ComponentType.Berm)
                { composedPoint.ComponentType = ComponentType.BermFill; }
                if (composedPoint.ComponentType == ComponentType.Roadbed)
                { composedPoint.ComponentType = ComponentType.RoadbedFill; }
                if (composedPoint.ComponentType == ComponentType.Slope)
                { composedPoint.ComponentType = ComponentType.SlopeFill; }
            }
            else
            {
                // For any other template both the generic and the Fill variant become the Cut
                // variant, so a point can move from Fill to Cut here but never from Cut back to
                // Fill.
                if (composedPoint.ComponentType == ComponentType.Berm
                    || composedPoint.ComponentType == ComponentType.BermFill)
                { composedPoint.ComponentType = ComponentType.BermCut; }
                if (composedPoint.ComponentType == ComponentType.Roadbed
                    || composedPoint.ComponentType == ComponentType.RoadbedFill)
                { composedPoint.ComponentType = ComponentType.RoadbedCut; }
                if (composedPoint.ComponentType == ComponentType.Slope
                    || composedPoint.ComponentType == ComponentType.SlopeFill)
                { composedPoint.ComponentType = ComponentType.SlopeCut; }
            }
        }

        /// <summary>
        /// 構成点の座標を計算して構成点情報を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xSection">測点情報</param>
        /// <param name="composedPntID">構成点ID</param>
        /// <returns>構成点情報</returns>
        public static ComposedPoint GetComposedPointWithCoordinate(DataCenter instance, XSection xSection, int composedPntID)
        {
            // Null comes back when the ID has no DB row or xSection is null; otherwise the point's
            // Height and Coordinate are filled by the three-argument CalcComposedPointCoordinate,
            // with instance.AlignmentValid choosing the offset direction.
            DbComposedPnt dbComposed = DbComposedPnt.SearchDB(instance.DBConnection, composedPntID);
            ComposedPoint composedPoint = null;
            if (dbComposed == null)
            {
                return null;
            }

            composedPoint = new ComposedPoint(dbComposed);

            if (xSection == null)
            {
                return null;
            }

            CalcComposedPointCoordinate(xSection, composedPoint, instance.AlignmentValid);

            return composedPoint;
        }

        /// <summary>
        /// 施工現況図入力データ情報一覧を取得
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xsection">XSection情報</param>
        /// <returns>施工現況図入力データ情報一覧</returns>
        public static System.Collections.Generic.List<ExistingBuildForm> GetExistingBuildFormList(DataCenter instance,  XSection xsection)
        {
            // xsection must be non-null; only its XSectionID is passed to the query.
            return ExistingBuildForm.GetExistingBuildFormListFromDB(instance.DBConnection, xsection.XSectionID);
        }

        /// <summary>
        /// 施工現況図構成点データ一覧を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="existingBuildForm">施工現況図入力データ情報</param>
        /// <returns>施工現況図構成点データ一覧 </returns>
        public static System.Collections.Generic.List<ExistingComposedPnt> GetExistingComposedPntList(DataCenter instance, ExistingBuildForm existingBuildForm)
        {
            // existingBuildForm must be non-null; only its ExistingBuildFormID is passed to the
            // query.
            return ExistingComposedPnt.GetExistingComposedPntListFromDB(instance.DBConnection, existingBuildForm.ExistingBuildFormID);
        }

        /// <summary>
        /// 施工現況図入力データ情報一覧を取得
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xSectionID">XSection情報ID</param>
        /// <returns>施工現況図入力データ情報一覧 </returns>
        public static System.Collections.Generic.List<ExistingBuildForm> GetExistingBuildFormListByXSectionID(DataCenter instance, int xSectionID)
        {
            // Same query as GetExistingBuildFormList, taking the XSectionID directly when no
            // XSection object is at hand.
            return ExistingBuildForm.GetExistingBuildFormListFromDB(instance.DBConnection, xSectionID);
        }

        /// <summary>
        /// 施工現況図構成点データ一覧を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="existingBuildFormID">施工現況図入力データ情報ID</param>
        /// <returns>施工現況図構成点データ一覧 </returns>
        public static System.Collections.Generic.List<ExistingComposedPnt> GetExistingComposedPntList(DataCenter instance, int existingBuildFormID)
        {
            // Same query as the overload above, taking the ID directly.
            return ExistingComposedPnt.GetExistingComposedPntListFromDB(instance.DBConnection, existingBuildFormID);
        }

        /// <summary>
        /// 構成点座標を計算
        /// </summary>
        /// <param name="xsecData">XSectionType情報</param>
        /// <param name="dbComposed">DB構成点情報</param>
        /// <param name="composedPoint">構成点情報</param>
        /// <param name="alignment">平面線形補正値</param>
        protected static void CalcComposedPointCoordinate(XSection xsecData, DbComposedPnt dbComposed, ComposedPoint composedPoint, bool? alignment)
        {
            // Any null argument leaves composedPoint unchanged, without an error.
            if (xsecData == null || dbComposed == null || composedPoint == null)
            {
                return;
            }

            double calcN, calcE;
            Angle further;

            // 平面線形補正
            if (alignment == false && xsecData.DirectionAngle != null)
            {
                // Only an explicit false (not null) together with a stored DirectionAngle turns
                // the offset by that angle from the tangent; otherwise the offset runs at right
                // angles to the tangent.
                further = xsecData.TangentLineAngle + xsecData.DirectionAngle.Value;
            }
            else
            {
                further = xsecData.TangentLineAngle + (Angle)(Math.PI / 2);
            }

            // The angle is measured from the N axis toward E, so N uses cos and E uses sin.
            // Example: tangent 0 gives direction π/2, cos 0 and sin 1, so a point with CLLength 5
            // keeps the centre's N and lies 5 further along E.
            calcN = xsecData.CenterCoordinate.N + composedPoint.CLLength * (Distance)Math.Cos(further);
            calcE = xsecData.CenterCoordinate.E + composedPoint.CLLength * (Distance)Math.Sin(further);

            // dbComposed.H is added to the centre's Z; when the centre has no Z, H alone becomes
            // the point's height, and in both cases the stored Height feeds the coordinate's third
            // value.
            if (xsecData.CenterCoordinate.Z != null)
            {
                composedPoint.Height = xsecData.CenterCoordinate.Z + dbComposed.H;
            }
            else
            {
                composedPoint.Height = dbComposed.H;
            }

            composedPoint.Coordinate
                = new Coordinate(calcN, calcE, (double)composedPoint.Height);
        }

        /// <summary>
        /// 構成点座標を計算
        /// </summary>
        /// <param name="xsecData">XSectionType情報</param>
        /// <param name="composedPoint">構成点情報</param>
        /// <param name="alignment">平面線形補正値</param>
        protected static void CalcComposedPointCoordinate(XSection xsecData, ComposedPoint composedPoint, bool? alignment)
        {
            double calcN, calcE;
            // Starts from the direction at right angles to the tangent; the block below changes it
            // only under an explicit false alignment.
            Angle further = xsecData.TangentLineAngle + (Angle)(Math.PI / 2);

            // 平面線形補正
            if (alignment == false
                && (xsecData.DirectionAngle != null || xsecData.TargetPntID != null))
            {
                // A TargetPntID lets the block run, but the direction changes only when
                // DirectionAngle has a value; with a TargetPntID alone the right-angle direction
                // stays.
                if (xsecData.DirectionAngle != null)
                {
                    further = xsecData.TangentLineAngle + xsecData.DirectionAngle.Value;
                }
            }

            calcN = xsecData.CenterCoordinate.N + composedPoint.CLLength * (Distance)Math.Cos(further);
            calcE = xsecData.CenterCoordinate.E + composedPoint.CLLength * (Distance)Math.Sin(further);

            // Unlike the four-argument form this adds the centre Z to the point's own Height, so
            // it must run once per ComposedPoint; when Z is null the Height is kept as it is.
            if (xsecData.CenterCoordinate.Z != null)
            {
                composedPoint.Height = xsecData.CenterCoordinate.Z + composedPoint.Height;
            }

            composedPoint.Coordinate
                = new Coordinate(calcN, calcE, (double)composedPoint.Height);
        }


        /// <summary>
        /// XSectionsIDを取得（なければ作成）
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <returns>XSections情報.XSectionsID</returns>
        public static int GetXSectionsID(DataCenter instance)
        {
            // Returns 0 unless the instance, its connection, its Horizontal and a current
            // XSections entry are all present.
            if ((instance != null)
                && (instance.DBConnection != null)
                && (instance.Horizontal != null) 
                && (instance.XSections != null ))
            {
                // instance.XSections acts as a cache: when it belongs to another centre line, the
                // first XSections row of the current Horizontal is stored on the instance, so
                // later calls skip the query. With no row, 0 is returned and the old entry stays.
                if ( instance.XSections.AlignmentID != instance.Horizontal.HorizontalID ) {
                    System.Collections.Generic.List<DbXSections> lXSectionsList 
                        = DbXSections.GetXSectionsListFromDB(instance.DBConnection,
                                                                        instance.Horizontal.HorizontalID ) ;
                    if (( lXSectionsList == null ) || ( lXSectionsList.Count == 0 )) {
                        return 0 ;
                    }
                    instance.XSections = lXSectionsList[0] ;
                    return lXSectionsList[0].XSectionsID ;
                }
                return instance.XSections.XSectionsID ;
            }

            return 0;
        }

        /// <summary>
        /// 測点情報を累加距離から検索
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="controlSectCumulative">累加距離</param>
        /// <returns>測点情報</returns>
        public static DbXSection SearchDbByCumulativeDist(DataCenter instance, Distance controlSectCumulative)
        {
            // Resolving the ID may replace instance.XSections; an ID of 0 returns null without
            // querying.
            int sectionsID = GetXSectionsID(instance);

            if (sectionsID == 0)
                return null;

            return DbXSection.SearchDbByCumulativeDist(instance.DBConnection, sectionsID, controlSectCumulative);
        }

        /// <summary>
        /// 中心線が屈曲しているか
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="cumulativeDist">累加距離</param>
        /// <returns>true : 屈曲している, false : 屈曲していない</returns>
        protected static bool CheckBend(DataCenter instance, Distance cumulativeDist)
        {
            bool bRet = false;
            // instance.CoordinateControlList must be set; a list with fewer than two elements
            // returns false.
            System.Collections.Generic.List<DbGmElement> list = instance.CoordinateControlList.ListGM;
            // Starts at 1 so each element can be compared with its predecessor. A bend means two
            // consecutive straight elements meet at this distance with different tangent angles.
            for (int i = 1; i < list.Count; i++)
            {
                // Distances and angles are compared through RoundCalc.Subtract, a zero result
                // meaning equal. Example: straight elements with tangent angles a and b, where b
                // differs from a, meeting at cumulative distance 50 give true for cumulativeDist
                // 50 and false for any other value.
                if (RoundCalc.Subtract(list[i].CumulativeDist, cumulativeDist) == 0.0d &&
                    list[i].LineType == LineElementType.StraightLine &&
                    list[i - 1].LineType == LineElementType.StraightLine &&
                    RoundCalc.Subtract(list[i].TangentAngle, list[i - 1].TangentAngle) != 0.0d)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// XSectionIDから構成点情報を取得
        /// </summary>
        /// <param name="XSectionID">XSectionID</param>
        /// <returns>構成点情報</returns>
        protected static System.Collections.Generic.List<DbComposedPnt> GetComposedPointListFromXSectionID(DataCenter instance, int XSectionID, XSectType xsectType)
        {
            // XSectionIDから入力帳(施工・現況)情報を取得
            System.Collections.Generic.List<DbBuildForm> buildFormList = GetBuildFormList(instance, XSectionID, xsectType);
            // The three-argument GetBuildFormList always returns a list, so cpList ends up as a
            // list, empty when no form matches; that call may also add a blank DbXSectType to
            // xsectType.
            System.Collections.Generic.List<DbComposedPnt> cpList = null;

            if (buildFormList != null)
            {
                cpList = new System.Collections.Generic.List<DbComposedPnt>();

                // 入力帳(施工・現況)IDから構成点情報を取得
                foreach (DbBuildForm buildForm in buildFormList)
                {
                    System.Collections.Generic.List<DbComposedPnt> composedPntList
                        = DbComposedPnt.GetComposedPntListFromDB(instance.DBConnection, buildForm.BuildFormID);
                    // CPCodeが同じ場合は左の構成点情報に入れない(帳票の変化点で使用)
                    if (composedPntList != null)
                    {
                        foreach (DbComposedPnt cp in composedPntList)
                        {
                            // First occurrence wins: forms arrive in CompareTemplateID order, so a
                            // CPCode found in several forms keeps the point of the earliest form,
                            // and later points with that code are dropped.
                            if (cpList.Find(delegate(DbComposedPnt cp1) { return cp1.CPCode == cp.CPCode; }) == null)
                            {
                                cpList.Add(cp);
                            }
                        }
                    }
                }
            }

            return cpList;
        }

        /// <summary>
        /// XSection情報配列におけるInputIDの順が何番目にあるかを返す
        /// </summary>
        /// <param name="listXSection">XSection情報配列</param>
        /// <param name="xSection">XSection情報</param>
        /// <returns>指定XSection情報の順番</returns>
        public static int GetXSectionIndex(System.Collections.Generic.List<XSection> listXSection, XSection xSection)
        {
            // Matches by the BuildFormID of the first build form, not by reference; returns -1 for
            // null input, an xSection with no forms, or no match. Each entry of listXSection needs
            // at least one form.
            if (listXSection == null || xSection == null || xSection.BuildForm.Count == 0)
            {
                return -1;
            }

            for (int i = 0; i < listXSection.Count; i++)
            {
                if (listXSection[i].BuildForm[0].BuildFormID == xSection.BuildForm[0].BuildFormID)
                {
                    return i;
                }
            }

            return -1;
        }
                
        /// <summary>
        /// 累加距離で比較します（ソート用）。
        /// </summary>
        /// <param name="lhs">測点情報</param>
        /// <param name="rhs">測点情報</param>
        /// <returns>比較結果</returns>
        protected static int CompareByCumulativeDist(DbXSection lhs, DbXSection rhs)
        {
            // Null sorts before any non-null row and two nulls compare equal, which keeps the
            // comparison consistent for List.Sort.
            if (lhs == null)
            {
                if (rhs != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            if (rhs == null)
            {
                return 1;
            }

            // Distances are compared as double; equal values return 0, so the order of such rows
            // after Sort is not fixed.
            if ((double)lhs.CumulativeDist < (double)rhs.CumulativeDist)
            {
                return -1;
            }
            else if ((double)lhs.CumulativeDist > (double)rhs.CumulativeDist)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 測点名から距離標情報を取得
        /// </summary>
        /// <param name="stationName">測点</param>
        /// <param name="prefix">符号</param>
        /// <param name="pitch">距離標間隔</param>
        /// <param name="pointDspStyle">区切文字</param>
        /// <param name="horizontal">道路中心線情報</param>
        /// <param name="brakeList">曲折点情報リスト</param>
        /// <returns>距離標情報</returns>
        public static NumberPoint ToNumberPoint(string stationName, string prefix, Distance pitch, PointDspStyle pointDspStyle, 
            DbHorizontal horizontal, System.Collections.Generic.List<DbBrake> brakeList)
        {
            NumberPoint number = null;
            DbHorizontal tempHorizontal = null;
            // Without a centre line a placeholder is used that starts at station 0 with additional
            // distance 0 and cumulative distance 0, and whose main interval is pitch.
            if (horizontal == null)
            {
                tempHorizontal = new DbHorizontal();
                tempHorizontal.StartAddDist = 0.0;
                tempHorizontal.StartStationNO = 0;                
                tempHorizontal.CumulativeDist = 0.0;
                tempHorizontal.IntervalMain = pitch;
            }
            else
            {
                tempHorizontal = horizontal;
            }
            // Any exception from parsing or calculating is caught and gives null, because number
            // is still unassigned when CalcNumberPoint throws.
            try
            {
                number = CalcNumberPoint(stationName, prefix, pitch, pointDspStyle, tempHorizontal, brakeList);
            }
            catch
            {                
                return number;
            }
            return number;
        }

        /// <summary>
        /// 測点名から累加距離を求める
        /// </summary>
        /// <param name="stationName">測点名</param>
        /// <param name="prefix">符号</param>
        /// <param name="pitch">距離標間隔</param>
        /// <param name="pointDspStyle">区切文字</param>
        /// <param name="horizontal">中心線情報</param>
        /// <param name="brakeList">曲折点情報</param>
        /// <returns>距離標</returns>
        private static NumberPoint CalcNumberPoint(string stationName, string prefix, Distance pitch, PointDspStyle pointDspStyle,
            DbHorizontal horizontal, System.Collections.Generic.List<DbBrake> brakeList)
        {
            Distance addDist = 0.0;
            // RoadPointName parses stationName using the prefix, pitch and separator style; a name
            // it renders as empty, or one without an additional distance, returns null.
            RoadPointName roadPointName = new RoadPointName(prefix, pitch, pointDspStyle);
            //測点が取得できた場合
            if (!String.IsNullOrEmpty(roadPointName.ToString(stationName)))
            {
                if (roadPointName.AddDist != null)
                {
                    addDist = roadPointName.AddDist;
                    // NumberPoint turns the parsed station number and additional distance into a
                    // cumulative distance along horizontal, with brakeList passed to it.
                    NumberPoint number = new NumberPoint(horizontal, brakeList);
                    number.CalcCumulativeDist(roadPointName.StationNO, addDist);
                    return number;
                }
                
            }
            return null;
        }

        /// <summary>
        /// 選択した中心線に測点情報があるかどうか
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <returns>true : ある, false : ない</returns>
        public static bool CheckXsectionList(DataCenter instance)
        {
            int sectionsID = 0;
            sectionsID = GetXSectionsID(instance);
            // The && stops before the count query when the ID is 0; both the ID lookup and the
            // count use instance.DBConnection.
            if (sectionsID != 0 && DbXSection.CountXSection(instance.DBConnection, sectionsID) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 未測量の座標値があるかどうか
        /// </summary>
        /// <param name="xsection">境界点座標情報</param>
        /// <returns>true : ある, false : ない</returns>
        public static bool CheckExistUnMeasuredPoint(XSection xsection)
        {
            // True as soon as one point has Control set and MeasuredFormCtrl false; an empty list
            // gives false. xsection and its ComposedPoints must be non-null.
            for (int tmp = 0; tmp < xsection.ComposedPoints.Count; tmp++)
            {
                if ((xsection.ComposedPoints[tmp].Control)
                    && (xsection.ComposedPoints[tmp].MeasuredFormCtrl == false))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 測点,追加距離から累加距離を算出
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <returns>累加距離</returns>
        public static Distance GetCumulativeDist(DataCenter instance, int stationNo, Distance addDistance)
        {
            // Uses the cached instance.BrakeList; a failed conversion returns Distance.DataEmpty,
            // which callers must test before using the value as a distance.
            NumberPoint number = new NumberPoint(instance.Horizontal, instance.BrakeList);
            if (!number.CalcCumulativeDist(stationNo, addDistance))
            {
                return Distance.DataEmpty;
            }

            return number.CumulativeDist;
        }


        /// <summary>
        /// XSectionIDから施工帳情報を取得
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xSectionID">XSectionID</param>
        /// <returns>施工帳情報</returns>
        private static System.Collections.Generic.List<DbBuildForm> GetBuildFormList(DataCenter instance, int xSectionID)
        {
            // Returns every build form of the section with no template filtering.
            return DbBuildForm.GetBuildFormListFromDB(instance.DBConnection, xSectionID);
        }

        /// <summary>
        /// XSectionIDとXSectTypeから施工帳情報を取得
        /// <param name="instance">DBConnection instance</param>
        /// <param name="xSectionID">XSectionID</param>
        /// <param name="xsectType">XSectionType情報</param>
        /// <returns>施工帳情報</returns>
        public static System.Collections.Generic.List<DbBuildForm> GetBuildFormList(DataCenter instance, int xSectionID, XSectType xsectType)
        {
            // The result is never null: it is empty when the query yields null or when no form
            // matches a template of xsectType.
            System.Collections.Generic.List<DbBuildForm> 
                allBuildFormList = DbBuildForm.GetBuildFormListFromDB(instance.DBConnection, xSectionID);
            System.Collections.Generic.List<DbBuildForm> buildFormList = new System.Collections.Generic.List<DbBuildForm>();

            // テンプレートがXSectionList(帳票)に入っていない
            if (xsectType.DbXSectTypeList.Count == 0)
            {
                // Side effect on the caller's object: an XSectType without DbXSectType entries
                // gets one blank DbXSectType, so after the first call its list is never empty.
                xsectType.DbXSectTypeList.Add(new DbXSectType());
            }

            if (allBuildFormList != null)
            {
                foreach (DbBuildForm bForm in allBuildFormList)
                {
                    // 同じテンプレートの施工帳番号を抽出
                    foreach (DbBuildFormTemplate template in xsectType.DbTemplateList)
                    {
                        // A form is kept when its TemplateID equals that of any template in the
                        // group; the group's templates, not its DbXSectType rows, decide the
                        // filtering.
                        if (bForm.TemplateID == template.TemplateID)
                        {
                            buildFormList.Add(bForm);
                        }
                    }
                }

                // テンプレートID順にソートして返す
                buildFormList.Sort(DbBuildForm.CompareTemplateID);
            }
            return buildFormList;
        }

        /// <summary>
        /// 横断ファイル情報から打設帳情報作成
        /// </summary>
        /// <param name="instance">DBConnection instance</param>
        /// <param name="dbXSection">横断ファイル情報</param>
        /// <param name="xsectType">XSectionType情報</param>
        /// <returns></returns>
        private static System.Collections.Generic.List<XSection> DbXSectionToXSectionByXSectType(
            DataCenter instance, 
            DbXSection dbXSection,
            XSectType xsectType)
        {
            System.Collections.Generic.List<XSection> xsecList
                = new System.Collections.Generic.List<XSection>();

            System.Collections.Generic.List<DbBuildForm> buildFormList = null;
            // Produces zero, one or two XSection objects that share the same DbXSection and
            // AlignmentValid; no matching forms gives an empty list.
            XSection xsec = new XSection();

            buildFormList = GetBuildFormList(instance, dbXSection.XSectionID, xsectType);
            xsec.DbXSection = dbXSection;
            xsec.AlignmentValid = instance.AlignmentValid;

            if (buildFormList != null && buildFormList.Count > 0)
            {
                if (dbXSection.XSectChg )
                {
                    int i;
                    // 陸側
                    for (i = 0; i < buildFormList.Count; i++)
                    {
                        // The bit with value 16 in Attributes splits the forms: those without it
                        // go to the first XSection, those with it to a second. Example: Attributes
                        // 17 gives 17 & 16 = 16 and goes to the second; Attributes 3 gives 0 and
                        // goes to the first.
                        if ( ( buildFormList[i].Attributes & 16 ) == 0 ) {
                            xsec.BuildForm.Add(buildFormList[i]);
                        }
                    }
                    // The first XSection is added only if it received forms, and it is marked
                    // XSectChg false.
                    if (xsec.BuildForm.Count > 0)
                    {
                        xsec.XSectChg = false;
                        xsec.StructureType = instance.JobInfo.StructureType;
                        xsecList.Add(xsec);
                    }
                    // 海側
                    XSection xsec1 = null;
                    for (i = 0; i < buildFormList.Count; i++)
                    {
                        if ( ( buildFormList[i].Attributes & 16 ) > 0 ) {
                            // The second XSection is created on the first flagged form, so it
                            // exists only when at least one form carries the bit.
                            if ( xsec1 == null ) {
                                xsec1 = new XSection() ;
                                xsec1.DbXSection = dbXSection;
                                xsec1.AlignmentValid = instance.AlignmentValid;
                            }
                            xsec1.BuildForm.Add(buildFormList[i]);
                        }
                    }
                    if (xsec1 != null )
                    {
                        // The second XSection takes the second set of DbXSection fields. The bit
                        // with value 2 in ControlSect2 (null read as 0) sets ControlSect, and
                        // DirectionAngle2 and TargetPntID2 supply the direction data that
                        // CalcComposedPointCoordinate later reads. It is marked XSectChg true and
                        // is always added after the first XSection.
                        if (((( xsec1.DbXSection.ControlSect2 == null ) ? 0 : xsec1.DbXSection.ControlSect2.Value ) & 2) > 0)
                        {
                            xsec1.ControlSect = true;
                        }
                        xsec1.XSectChg = true;
                        xsec1.DirectionAngle = xsec1.DbXSection.DirectionAngle2;
                        xsec1.TargetPntID = xsec1.DbXSection.TargetPntID2;
                        xsec1.StructureType = instance.JobInfo.StructureType;
                        xsecList.Add(xsec1);
                    }
                }
                else
                {
                    // Without XSectChg all matching forms go into one XSection, in template-ID
                    // order.
                    xsec.StructureType=instance.JobInfo.StructureType;
                    for (int i = 0; i < buildFormList.Count; i++)
                    {
                        xsec.BuildForm.Add(buildFormList[i]);
                    }
                    xsecList.Add(xsec);
                }
            }

            return xsecList;
        }
        
        /// <summary>
        /// 測点名から累加距離を算出
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="name">測点名</param>
        /// <returns>累加距離</returns>
        private static Distance GetCumulativeDist(DataCenter instance, string name)
        {
            // Reads the brake list from the DB for the current Horizontal on each call rather than
            // using instance.BrakeList; Horizontal and PointPrefixInfo must be set. Returns
            // Distance.DataEmpty when the name cannot be converted.
            System.Collections.Generic.List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(instance.DBConnection, instance.Horizontal.HorizontalID);
            Distance pitch = instance.Horizontal.IntervalMain;
            NumberPoint number = ToNumberPoint(name, instance.PointPrefixInfo.PrefixNO, pitch, instance.PointDspStyle, instance.Horizontal, brakeList);
            if (number == null) { return Distance.DataEmpty; }

            return number.CumulativeDist;
        }

        /// <summary>
        /// 累加距離から測点名検索
        /// </summary>
        /// <param name="inputCumulativeDist">累加距離</param>
        /// <param name="list">要素点情報リスト</param>
        /// <returns>要素点情報</returns>
        public static CoordinateControlList.ElementPnt FindXSectionName(Distance inputCumulativeDist, System.Collections.Generic.List<CoordinateControlList.ElementPnt> list)
        {
            foreach (CoordinateControlList.ElementPnt elements in list)
            {
                // The difference is rounded by RoundCalc.RoundRoad and its absolute value compared
                // with 0.001; the first element in list order that passes wins, so list order
                // decides between close neighbours. list must be non-null.
                Distance distSub = RoundCalc.RoundRoad(inputCumulativeDist - elements.CumulativDist);
                //累加距離の許容範囲を1mmに設定
                distSub = Math.Abs(distSub);
                if (0.001 >= (double)distSub)
                {
                    return elements;
                }
            }

            return null;
        }

        /// <summary>
        /// 中心から名称を取得
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="CumulativeDist">累加距離</param>
        /// <returns>中心の名称(測点名)</returns>
        public static string GetCenterName(DataCenter instance, Distance CumulativeDist)
        {
            string name = string.Empty;

            // 累加距離が、追加側にあるかどうか判定
            CoordinateControlList.ElementPnt element = FindXSectionName(CumulativeDist, instance.CoordinateControlList.ListEMDist);
            // 追加側にある場合
            if (element != null)
            {
                // A named element point at this distance takes precedence over the computed
                // station name.
                name = element.Name;
            }
            else
            {
                // Otherwise the distance is split into a station number and an additional distance
                // and formatted with the job's prefix and separator; if CalcStationNo fails the
                // name stays empty.
                NumberPoint number = new NumberPoint(instance.Horizontal, instance.BrakeList);
                //追加名称を取得する為に、累加距離から測点-追加距離を求める。
                if (number.CalcStationNo(CumulativeDist))
                {
                    name = RoadPointName.ToString(number.StationNO, number.AddDist, number.Pitch, instance.PointPrefixInfo.PrefixNO, instance.PointDspStyle);
                }
            }
            return name;
        }

        /// <summary>
        /// 打設帳名取得
        /// </summary>
        /// <param name="xsection">測点情報</param>
        /// <returns>打設帳名</returns>
        public static string GetBuildFormName(XSection xsection)
        {
            string BuildName = string.Empty;

            if (xsection.BuildForm != null)
            {
                System.Collections.Generic.List<DbBuildForm> buildFormList = xsection.BuildForm;
                System.Collections.Generic.Dictionary<string, int> name = new System.Collections.Generic.Dictionary<string, int>();

                // Sorting reorders xsection.BuildForm itself by BuildFormID, so the caller sees
                // the new order afterwards.
                buildFormList.Sort(DbBuildForm.CompareBuildFormID);
                
                for (int i = 0; i < buildFormList.Count; i++)
                {
                    // 名称をディクショナリに持っていて取得できない場合のみ
                    int value = 0;
                    // Each name appears once, and a hyphen precedes every name after the first.
                    // Example: forms named A, B, A in ID order give "A-B".
                    if (!name.TryGetValue(buildFormList[i].Name, out value))
                    {
                        name.Add(buildFormList[i].Name, buildFormList[i].BuildFormID);
                        if (i != 0)
                        {
                            BuildName += "-";
                        }
                        BuildName += buildFormList[i].Name;
                    }
                }
                name.Clear();
            }
            return BuildName;
        }

        /// <summary>
        /// 打設帳線要素情報リストを取得
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="xsection">測点情報</param>
        /// <returns>打設帳線要素情報リスト</returns>
        public static System.Collections.Generic.List<XSectionLineElement> GetXSectionLineElementList(DataCenter instance, XSection xsection)
        {
            // Both sides are combined and ordered by XSectionLineElement.CompareByLineNo, which
            // also receives instance; xsection must have ComposedPoints and BuildForm set.
            System.Collections.Generic.List<XSectionLineElement> listLeft = GetXSectionLineElementLeftList(instance, xsection);
            System.Collections.Generic.List<XSectionLineElement> listRight = GetXSectionLineElementRightList(instance, xsection);
            listLeft.AddRange(listRight);
            listLeft.Sort((XSectionLineElement lhs, XSectionLineElement rhs) =>
            {
                    return XSectionLineElement.CompareByLineNo(lhs, rhs, instance);
            });
            return listLeft;
        }

        /// <summary>
        /// 打設帳線要素情報リストを取得
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="xsection">測点情報</param>
        /// <returns>打設帳線要素情報リスト</returns>
        private static System.Collections.Generic.List<XSectionLineElement> GetXSectionLineElementLeftList(DataCenter instance, XSection xsection)
        {
            System.Collections.Generic.List<XSectionLineElement> list
                = new System.Collections.Generic.List<XSectionLineElement>();

            System.Collections.Generic.List<ComposedPoint> composedPoints = xsection.ComposedPoints;

            // Returns an empty list when ComposedPoints has no Center point.
            int idxXSectBase = FindCenterIndex(composedPoints);
            if (idxXSectBase < 0)
            {
                return list;
            }
            // ComposedPoints holds one run per build form, each starting at a Center point;
            // idxXSectOther is the Center of the next run, or -1 when there is none.
            int idxXSectOther = FindCenterIndexNext(idxXSectBase, composedPoints);

            // One pass per build form: each pass starts at its run's Center point and walks one
            // way, making a line element for each pair of consecutive points.
            for (int buildFormNo = 0, buildFormCount = xsection.BuildForm.Count; buildFormNo < buildFormCount; buildFormNo++)
            {
                ComposedPoint compPntBase = new ComposedPoint(composedPoints[idxXSectBase]);

                int lineNo = 0;

                // 共用が左側にある場合
                LocationType locationType = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType== StructureType.PaviorRiver
                    ? LocationType.Left : LocationType.Right;

                // Walks toward higher indices for River and PaviorRiver jobs and toward lower ones
                // otherwise. The walk stops at a point whose LocationType equals locationType, at
                // either end of the list, or at another Center point, and the stopping point gets
                // no element.
                while (idxXSectBase < composedPoints.Count && idxXSectBase >= 0
                    && composedPoints[idxXSectBase].LocationType != locationType)
                {

                    // Only the starting Center point is stepped over without an element; two
                    // Center points in a row end the pass at once.
                    if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                    {
                        idxXSectBase = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType == StructureType.PaviorRiver
                            ? idxXSectBase + 1 : idxXSectBase - 1;
                        if (idxXSectBase < 0 || idxXSectBase >= composedPoints.Count)
                        {
                            break;
                        }
                        else if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                        {
                            break;
                        }
                        continue;
                    }

                    lineNo++;

                    // Line numbers restart at 1 for each build form. With two forms the labels
                    // read 1-1, 1-2, 2-1; with one form they read 1, 2, and BuildFormNo is then 0.
                    string lineNoString = buildFormCount > 1 ? string.Format("{0}-{1}", buildFormNo + 1, lineNo) : 
                                                               lineNo.ToString();

                    ComposedPoint compPntOther = new ComposedPoint(composedPoints[idxXSectBase]);

                    XSectionLineElement element = XSectionLineElement.CalcXSectionLineElement(
                        compPntBase,
                        compPntOther);

                    element.LineNoString = lineNoString;
                    element.BuildFormNo = buildFormCount > 1 ? buildFormNo + 1 : 0;
                    element.LineNo = lineNo;

                    list.Add(element);

                    // Each element joins the previous point (the Center first) to the current one,
                    // so consecutive elements share an end point.
                    compPntBase = compPntOther;

                    idxXSectBase = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType == StructureType.PaviorRiver
                        ? idxXSectBase + 1 : idxXSectBase - 1;
                    if (idxXSectBase < 0 || idxXSectBase >= composedPoints.Count)
                    {
                        break;
                    }
                    else if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                    {
                        break;
                    }
                }

                // With no further Center point, the remaining build forms get no elements.
                if (idxXSectOther < 0)
                {
                    break;
                }

                idxXSectBase = idxXSectOther;
                idxXSectOther = FindCenterIndexNext(idxXSectOther, composedPoints);
            }

            return list;
        }

        /// <summary>
        ///打設帳線要素情報リストを取得
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="xsection">測点情報</param>
        /// <returns>打設帳線要素情報リスト</returns>
        private static System.Collections.Generic.List<XSectionLineElement> GetXSectionLineElementRightList(DataCenter instance, XSection xsection)
        {
            System.Collections.Generic.List<XSectionLineElement> list
                = new System.Collections.Generic.List<XSectionLineElement>();

            System.Collections.Generic.List<ComposedPoint> composedPoints = xsection.ComposedPoints;

            // Mirrors the left walk with the stepping direction and the target LocationType
            // swapped, so the other side of each run's Center point is covered.
            int idxXSectBase = FindCenterIndex(composedPoints);
            if (idxXSectBase < 0)
            {
                return list;
            }
            int idxXSectOther = FindCenterIndexNext(idxXSectBase, composedPoints);

            for (int buildFormNo = 0, buildFormCount = xsection.BuildForm.Count;
                 buildFormNo < buildFormCount;
                 buildFormNo++)
            {
                ComposedPoint compPntBase = new ComposedPoint(composedPoints[idxXSectBase]);

                int lineNo = 0;

                // 共用が左側にある場合
                LocationType locationType = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType == StructureType.PaviorRiver
                    ? LocationType.Right : LocationType.Left;

                // Walks toward lower indices for River and PaviorRiver jobs and toward higher ones
                // otherwise; the stop rules match the left walk.
                while (idxXSectBase < composedPoints.Count && idxXSectBase >= 0
                    && composedPoints[idxXSectBase].LocationType != locationType)
                {

                    if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                    {
                        idxXSectBase = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType == StructureType.PaviorRiver
                            ? idxXSectBase - 1 : idxXSectBase + 1;
                        if (idxXSectBase < 0 || idxXSectBase >= composedPoints.Count)
                        {
                            break;
                        }
                        else if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                        {
                            break;
                        }
                        continue;
                    }

                    lineNo++;

                    // Labels follow the same scheme as the left side, so CompareByLineNo can merge
                    // both lists by label.
                    string lineNoString = buildFormCount > 1 ? string.Format("{0}-{1}", buildFormNo + 1, lineNo) :
                                                               lineNo.ToString();

                    ComposedPoint compPntOther = new ComposedPoint(composedPoints[idxXSectBase]);

                    XSectionLineElement element = XSectionLineElement.CalcXSectionLineElement(
                        compPntBase,
                        compPntOther);

                    element.LineNoString = lineNoString;
                    element.BuildFormNo = buildFormCount > 1 ? buildFormNo + 1 : 0;
                    element.LineNo = lineNo;

                    list.Add(element);

                    compPntBase = compPntOther;

                    idxXSectBase = instance.JobInfo.StructureType == StructureType.River || instance.JobInfo.StructureType == StructureType.PaviorRiver
                        ? idxXSectBase - 1 : idxXSectBase + 1;
                    if (idxXSectBase < 0 || idxXSectBase >= composedPoints.Count)
                    {
                        break;
                    }
                    else if (composedPoints[idxXSectBase].LocationType == LocationType.Center)
                    {
                        break;
                    }
                }

                // With no further Center point, the remaining build forms get no elements on this
                // side either.
                if (idxXSectOther < 0)
                {
                    break;
                }

                idxXSectBase = idxXSectOther;
                idxXSectOther = FindCenterIndexNext(idxXSectOther, composedPoints);
            }

            return list;
        }
        /// <summary>
        /// 共用の位置を探す
        /// </summary>
        /// <param name="composedPoints">ComposedPoint情報一覧</param>
        /// <returns>共用の位置</returns>
        public static int FindCenterIndex(System.Collections.Generic.List<ComposedPoint> composedPoints)
        {
            // Returns the index of the first Center point, or -1 when there is none.
            for (int i = 0; i < composedPoints.Count; i++)
            {
                if (composedPoints[i].LocationType == LocationType.Center)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 共用の位置を探す
        /// </summary>
        /// <param name="sIndex">共用の位置</param>
        /// <param name="composedPoints">ComposedPoint情報一覧</param>
        /// <returns>共用の位置</returns>
        public static int FindCenterIndexNext(int sIndex, System.Collections.Generic.List<ComposedPoint> composedPoints)
        {
            int CenterCount = 0;
            // The search includes sIndex, so a Center point at sIndex counts as the first and the
            // next Center is returned. Example: Center points at 2 and 7 with sIndex 2 give 7;
            // with sIndex 3 the point at 7 counts as the first, and the result is -1 unless
            // another Center follows.
            for (int i = sIndex; i < composedPoints.Count; i++)
            {
                if (composedPoints[i].LocationType == LocationType.Center)
                {
                    CenterCount++;
                    if (CenterCount == 2)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }


        /// <summary>
        /// XSection毎にComposedPointを作る
        /// </summary>
        /// <param name="instance">DataCenter instance</param>
        /// <param name="ComposedPointsData0">DbComposedPnt[] info</param>
        /// <param name="ComposedPointsData1">DbComposedPnt[] info</param>
        /// <param name="xsectionPrev">DbXSection info</param>
        /// <param name="xsectionNext">DbXSection info</param>
        /// <param name="CumulativeDist">Distance</param>
        /// <param name="compDataList">ComposedPointData[] info list </param>
        public static void CalcMain( DataCenter instance,
                                     System.Collections.Generic.List<ComposedPointData> ComposedPointsData0,
                                     System.Collections.Generic.List<ComposedPointData> ComposedPointsData1,
                                     XSection xsectionPrev,
                                     XSection xsectionNext,
                                     Distance CumulativeDist,                                                                 
                                     System.Collections.Generic.List<ComposedPointData> compDataList)
        {
           // Forwards the CumulativDist of both sections to the distance-based overload; both
           // sections must be non-null.
           CalcMain( ComposedPointsData0, ComposedPointsData1,
                     xsectionPrev.CumulativDist, xsectionNext.CumulativDist,
                     CumulativeDist, compDataList) ;
           return ;
        }

        /// <summary>
        /// XSection毎にComposedPointを作る
        /// </summary>
        /// <param name="ComposedPointsData0">DbComposedPnt[] info</param>
        /// <param name="ComposedPointsData1">DbComposedPnt[] info</param>
        /// <param name="prevCumulativeDist">Distance</param>
        /// <param name="nextCumulativeDist">Distance</param>
        /// <param name="CumulativeDist">Distance</param>
        /// <param name="compDataList">ComposedPointData[] info list </param>
        public static void CalcMain(System.Collections.Generic.List<ComposedPointData> ComposedPointsData0,
                                    System.Collections.Generic.List<ComposedPointData> ComposedPointsData1,
                                    Distance prevCumulativeDist,
                                    Distance nextCumulativeDist,
                                    Distance CumulativeDist,
                                    System.Collections.Generic.List<ComposedPointData> compDataList)
        {
            // One entry is made for each point of the next section whose Code also occurs in the
            // previous section; unmatched points are left out, so the output may be shorter than
            // ComposedPointsData1. compDataList is appended to, not cleared.
            for (int i = 0; i < ComposedPointsData1.Count; i++)
            {
                ComposedPointData comp1 = ComposedPointsData1[i];
                double dist0x = 0;
                double dist01 = double.MaxValue;
                double CLOffset0x, CLOffset01, CLOffset1x, CLOffset00;
                CLOffset0x = CLOffset1x = CLOffset00 = comp1.CLLength;
                double Height0x, Height01, Height1x, Height00;
                Height0x = Height1x = Height00 = comp1.Height;
                ComposedPointData comp0 = null;

                int index = ComposedPointsData0.FindIndex(delegate(ComposedPointData cp) { return cp.Code == comp1.Code; });

                if (index >= 0)
                {
                    comp0 = ComposedPointsData0[index];
                    // ComposedPnt2 holds the inner point a segment starts from. When the two
                    // sections start the segment at different points, it is rebuilt so both run
                    // from the same start: first from the previous section's copy of the next
                    // section's start point, otherwise from the next section's copy of the
                    // previous start. If neither exists the point is skipped.
                    if ( comp0.ComposedPnt2 != null && comp1.ComposedPnt2 != null && comp0.ComposedPnt2.CPCode != comp1.ComposedPnt2.CPCode){
                        ComposedPointData zz = ComposedPointsData0.Find( delegate(ComposedPointData cp) { 
                            return cp.Code == comp1.ComposedPnt2.CPCode ; } 
                        ) ;
                        if ( zz != null ) {
                            comp0 = CalcLineInfo( zz.ComposedPnt, comp0.ComposedPnt, comp0.CenterComposedPnt );
                        } else
                        {
                            zz = ComposedPointsData1.Find( delegate(ComposedPointData cp) { return cp.Code == comp0.ComposedPnt2.CPCode ; }) ;    
                            if ( zz == null ){
                                continue ;
                            } else {
                                comp1 = CalcLineInfo( zz.ComposedPnt, comp1.ComposedPnt, comp1.CenterComposedPnt );
                            }
                        }

                    }

                    // The interpolation factor is dist0x / dist01. Example: sections at cumulative
                    // distances 100 and 120 with CumulativeDist 105 give 5 / 20 = 0.25.
                    DbComposedPnt center0 = comp0.CenterComposedPnt;
                    DbComposedPnt center1 = comp1.CenterComposedPnt;
                    // centerから求める
                    dist01 = nextCumulativeDist - prevCumulativeDist;
                    dist0x = CumulativeDist - prevCumulativeDist;

                    // The centre is interpolated first; the point's offset and height are then
                    // interpolated relative to its own section's centre and added back. Example:
                    // centres at offset 0 and 2 give 0.5 at factor 0.25, and point offsets 3.5 and
                    // 5.5 both lie 3.5 from their centres, so the result is 3.5 + 0.5 = 4.0.
                    CLOffset01 = CalcCenterOffsetWidth(center0, center1, dist0x, dist01);
                    Height01 = (double)CalcCenterOffsetHeight(center0, center1, dist0x, dist01);

                    // midpnt
                    DbComposedPnt midpnt = ComposedPoint.CopyDbComposedPoint(center0);
                    // midpnt becomes the CenterComposedPnt of the new entry; its fields other than
                    // CLOffset and H come from the previous section's centre.
                    midpnt.CLOffset = CLOffset01;
                    midpnt.H = Height01;

                    // linewidth
                    CLOffset0x = comp0.CLLength - center0.CLOffset;
                    CLOffset1x = comp1.CLLength - center1.CLOffset;
                    CLOffset00 = CLOffset0x + (CLOffset1x - CLOffset0x) * dist0x / dist01;

                    // height
                    Height0x = comp0.Height - center0.H;
                    Height1x = comp1.Height - center1.H;
                    Height00 = Height0x + (Height1x - Height0x) * dist0x / dist01;

                    // slope
                    double slopeN = comp0.Slope + (comp1.Slope - comp0.Slope) * dist0x / dist01;

                    Height00 += Height01;
                    CLOffset00 += CLOffset01;

                    // The new point copies the previous section's point and overrides only
                    // CLOffset and H, so code and type follow the previous section.
                    DbComposedPnt composedPnt = ComposedPoint.CopyDbComposedPoint(comp0.ComposedPnt);
                    composedPnt.CLOffset = CLOffset00;
                    composedPnt.H = Height00;

                    ComposedPointData compData = new ComposedPointData(composedPnt, midpnt);

                    // LineWidth is interpolated with the same factor as the offsets.
                    double LineWidth0 = comp0.LineWidth + (comp1.LineWidth - comp0.LineWidth) * dist0x / dist01;
                    double LineHeight0;

                    // When both slopes lie within ±15, the segment height is taken from the
                    // interpolated width and slope as width × slope / 100. For example, width 3.0
                    // and slope -2 give -0.06. Steeper segments interpolate LineHeight directly
                    // instead.
                    if ( System.Math.Abs(comp0.Slope) <= 15d && System.Math.Abs(comp1.Slope) <= 15d )
                    {
                        LineHeight0 = LineWidth0 * slopeN / 100;
                    }
                    else
                    {
                        LineHeight0 = comp0.LineHeight + (comp1.LineHeight - comp0.LineHeight) * dist0x / dist01;
                    }

                    // A non-finite result from the slope formula is replaced by the directly
                    // interpolated LineHeight.
                    if ( double.IsInfinity(LineHeight0) || double.IsNaN(LineHeight0) )
                    {
                        LineHeight0 = comp0.LineHeight + (comp1.LineHeight - comp0.LineHeight) * dist0x / dist01;
                    }

                    compData.Slope = slopeN;
                    compData.LineWidth = LineWidth0;
                    compData.LineHeight = LineHeight0;

                    compDataList.Add(compData);
                }
            }
        }

        protected static double CalcCenterOffsetWidth(DbComposedPnt center0, DbComposedPnt center1, Distance dist0x, Distance dist01)
        {
            double CLOffset10 = center1.CLOffset - center0.CLOffset;

            // Linear interpolation of the centre offset: dist0x 0 gives center0's offset and
            // dist0x equal to dist01 gives center1's. Example: offsets 0 and 2 at 5 of 20 give
            // 0.5.
            return center0.CLOffset + CLOffset10 * dist0x / dist01;
        }

        protected static Distance CalcCenterOffsetHeight(DbComposedPnt center0, DbComposedPnt center1, Distance dist0x, Distance dist01)
        {
            double Height10 = center1.H - center0.H;

            // Same interpolation applied to the centre height H, e.g. heights 10 and 12 at 5 of 20
            // give 10.5.
            return center0.H + Height10 * dist0x / dist01;
        }

        /// <summary>
        /// ComposedPointData[] info Set
        /// </summary>
        /// <param name="cpList">DbComposedPnt[] info</param>
        /// <returns>ComposedPointData[] info list</returns>
        public static System.Collections.Generic.List<ComposedPointData> SetComposedPntData(System.Collections.Generic.List<DbComposedPnt> cpList)
        {
            // Produces one ComposedPointData per point. Each entry records the segment from the
            // point nearer the centre out to that point, with ComposedPnt2 as the inner point, and
            // every entry shares the same Center reference.
            System.Collections.Generic.List<ComposedPointData> resultTable = new System.Collections.Generic.List<ComposedPointData>();
            DbComposedPnt Center = null;

            int center = cpList.FindIndex(delegate (DbComposedPnt cp) { return cp.LocationType == LocationType.Center; });
            // With no Center point, a made-up centre at offset 0 and height 0 serves only as the
            // shared reference; the first point then gets no entry and the result has Count - 1
            // entries.
            if (center < 0)
            {
                Center = new DbComposedPnt();
                Center.LocationType = LocationType.Center;
                Center.CLOffset = Center.H = 0;
            }
            else
            {
                Center = cpList[center];
            }

            // Left side: segments run outward from the centre down to index 0 and are reversed to
            // match list order. Example: five points with the Center at 2 give entries for 0, 1,
            // Center, 3, 4.
            for (int i = center; i > 0; i--)
            {
                ComposedPointData cd = CalcLineInfo(cpList[i], cpList[i - 1], Center);
                resultTable.Add(cd);
            }
            resultTable.Reverse();

            if (center >= 0)
            {
                // The Center entry has zero width, height and slope and names the centre itself as
                // its start point.
                ComposedPointData cdCenter = new ComposedPointData(Center, Center);
                cdCenter.LineHeight = 0.0;
                cdCenter.LineWidth = 0.0;
                cdCenter.Slope = 0.0;
                cdCenter.ComposedPnt2 = Center ;
                resultTable.Add(cdCenter);
            }

            // Right side: starts at the Center (or at index 0 without one) and pairs each point
            // with the next one outward.
            for (int i = Math.Max(center, 0); i < cpList.Count - 1; i++)
            {
                ComposedPointData cd = CalcLineInfo(cpList[i], cpList[i + 1], Center);
                resultTable.Add(cd);
            }

            return resultTable;
        }

        /// <summary>
        /// ComposedPoint[] info SetHeight(calc)
        /// </summary>
        /// <param name="cpList">ComposedPointData[] info</param>
        /// <returns>ComposedPoint[] info list</returns>
        protected static System.Collections.Generic.List<ComposedPoint> SetComposedPntHeight(System.Collections.Generic.List<ComposedPointData> cpList)
        {
            System.Collections.Generic.List<ComposedPoint> cpResult = new System.Collections.Generic.List<ComposedPoint>();
            int center = cpList.FindIndex(delegate (ComposedPointData cp) { return cp.LocationType == LocationType.Center; });

            // Returns an empty list when no entry is a Center.
            if (center < 0)
            {
                return cpResult;
            }

            // The Center entry is reset to its own centre point, so it carries the centre's H,
            // offset and point.
            cpList[center].Height = cpList[center].CenterComposedPnt.H;
            cpList[center].CLLength = cpList[center].CenterComposedPnt.CLOffset;
            cpList[center].ComposedPnt = cpList[center].CenterComposedPnt;

            Distance height = 0d;

            if (cpList.Count > 0)
            {
                // Running heights start from CenterComposedPnt.H of the first entry.
                height = cpList[0].CenterComposedPnt.H;
            }

            // CP数で-1回ループ
            for (int i = center; i >= 0; i--)
            {
                // Walks outward from the centre, adding each segment's LineHeight to a running
                // total. Example: centre H 10 with left LineHeights -0.1 at index 1 and -0.5 at
                // index 0 gives 9.9 and 9.4; the centre itself gets 10 plus its own LineHeight.
                ComposedPoint cp = new ComposedPoint(cpList[i].ComposedPnt);
                cp.Height = height + cpList[i].LineHeight;
                height += cpList[i].LineHeight;

                cpResult.Add(cp);
            }
            // Reversing restores list order, with the centre last among the left-side points.
            cpResult.Reverse();

            if (cpList.Count > 0)
            {
                // The running height restarts from the centre for the right side.
                height = cpList[0].CenterComposedPnt.H;
            }
            else
            {
                height = 0;
            }

            for (int i = center; i < cpList.Count; i++)
            {
                ComposedPoint cp = new ComposedPoint(cpList[i].ComposedPnt);
                cp.Height = height + cpList[i].LineHeight;
                height += cpList[i].LineHeight;
                // The centre was already added by the left walk, so it is skipped here and the
                // result has one ComposedPoint per entry.
                if (i != center)
                {
                    cpResult.Add(cp);
                }
            }
            return cpResult;
        }

        /// <summary>
        /// ComposedPointData[] infoを計算する
        /// </summary>
        /// <param name="cpBase">DbComposedPnt[] info</param>
        /// <param name="cpOther">DbComposedPnt[] info</param>
        /// <returns>ComposedPointData[] info</returns>
        protected static ComposedPointData CalcLineInfo(DbComposedPnt cpBase, DbComposedPnt cpOther, DbComposedPnt center)
        {
            // The entry describes cpOther, with center as its reference; when cpOther is null it
            // describes cpBase and carries no line data.
            ComposedPointData cp = new ComposedPointData(cpOther, center);

            if (cpOther == null)
            {
                cp = new ComposedPointData(cpBase, center);
                return cp;
            }
            // Height, LineWidth and Slope come from the line from cpBase to cpOther, and cpBase is
            // recorded as ComposedPnt2; if XSectionLineInfo returns null the entry keeps its
            // initial values and has no start point.
            XSectionLineInfo xLine = XSectionLineInfo.CalcXSectionLineInfo(new ComposedPoint(cpBase), new ComposedPoint(cpOther));

            if (xLine != null)
            {

                cp.LineHeight = xLine.Height;
                cp.LineWidth = xLine.LineWidth;
                cp.Slope = xLine.Slope;
                cp.ComposedPnt2 = cpBase;
            }
            return cp;
        }
    }
}
