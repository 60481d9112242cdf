/*
 * Imports a TS or GT form-control XML file into the database. A first read without validation
 * picks the schema type, the version and the XSD files, and a second read loads the document with
 * validation; type and version are packed into one uint. Each public instance Convert method picks
 * the TS or GT root path and hands off to a static converter that walks the XML and writes Db*
 * rows. The calls must run in order: ConvertCRS before ConvertRoadGm, ConvertRoadGm before
 * ConvertXSections and ConvertMsrPnts, which look up alignments by name, and ConvertSurveySets
 * before ConvertMsrPnts. Cross sections are analysed in memory for build-form attributes before
 * any of their rows are written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml;
using System.IO;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// XML Import Helper
    /// </summary>
    public partial class XmlImportHelper
    {
        #region 内部定義

        /// <summary>
        /// Schema type values are shifted left by 16 and OR-ed into the packed schema info, so the
        /// type sits in the upper half and the version in the lower half. The load path and the
        /// constructors each set one of these values. GetSchemaType shifts it back out and compares
        /// it with these members, so the numeric values here must stay below 0x10000.
        /// </summary>
        [Flags]
        public enum SchemaType
        {
            /// <summary>
            /// Shifted into the packed value this becomes 0x00010000, which is the bit
            /// GetSchemaType reads back to choose the TS branch of every XPath ternary in the
            /// instance Convert methods.
            /// </summary>
            TSFormControlData = 0x1,
            /// <summary>
            /// Shifted into the packed value this becomes 0x00020000. Every XPath ternary treats
            /// anything that is not TSFormControlData as GT, and the GT value is also what makes
            /// CheckRefCRS return early.
            /// </summary>
            GTFormControlData = 0x2,
        }

        #endregion

        #region 内部定義　(XSectionListData)
        /// <summary>
        /// 内部定義　(XSectionListData)
        /// </summary>
        private class XSectionListData
        {
            /// <summary>
            /// BuildFormテンプレート
            /// </summary>
            public List<DbBuildFormTemplate> ListDbBuildFormTemplate
            {
                // Templates created during the conversion of one XSections, or every stored
                // template when the object is filled by SearchDBAll for measured-point matching.
                // DbBuildFormTemplate_Search looks up entries here by TemplateID after resolving a
                // key.
                get { return m_ListDbBuildFormTemplate; }
            }

            /// <summary>
            /// BuildFormテンプレートのkey - Id 一覽
            /// </summary>
            public Dictionary<string, int> ListBuildFormTemplateID
            {
                // Maps the composite key built by GetDbBuildFormTemplateKeyName to the TemplateID
                // assigned when the template was stored. Build forms with the same key therefore
                // share one template row instead of each inserting its own.
                get { return m_ListBuildFormTemplateID; }
            }

            /// <summary>
            /// BuildForm一覧
            /// </summary>
            public List<DbBuildForm> ListBuildForm
            {
                // Build forms added while converting one XSections. When filled by SearchDBAll, it
                // holds the rows returned by DbBuildForm.SearchDB, which
                // SearchComposedPnt_BuildForm filters by section ID.
                get { return listBuildForm; }
            }

            /// <summary>
            /// テンプレート点リスト
            /// </summary>
            public List<DbTemplatePnt> ListTemplatePnt
            {
                // Template points of every template added so far, kept in one flat list. Callers
                // such as DbTemplatePnt_SearchDbByLocation and
                // DbTemplatePnt_GetCenterTemplatePntFromDB filter them by TemplateID and location.
                get { return listTemplatePnt; }
            }

            /// <summary>
            /// 図面種別
            /// </summary>
            public List<DbXSectType> ListXSectType
            {
                // Section types already inserted for the current XSections. ConvertXSectType
                // searches this list by name first, so a type name that has already been seen
                // reuses its row.
                get { return m_ListXSectType; }
            }

            /// <summary>
            /// 通過断面
            /// </summary>
            public List<DbXSection> ListXSection
            {
                // Sections stored so far for the current XSections. ConvertXSection searches this
                // list by distance to decide whether a node merges into an existing section or
                // creates a new one, and the 3.0+ controlled-point pass searches it again
                // afterwards.
                get { return listXSection; }
            }

            /// <summary>
            /// 出来形管理点
            /// </summary>
            public List<DbComposedPnt> ListComposedPnt
            {
                // Composed points stored so far. The 3.0+ controlled-point conversion and the
                // measured-point matching both search this list by code and BuildFormID to find
                // the point a target or measurement refers to.
                get { return listComposedPnt; }
            }

            /// <summary>
            /// 路体形状データ管理点
            /// </summary>
            public List<ComposedPntControl> ListComposedPntControl
            {
                // Controlled-point records taken from the FormCtrlTarget data before any build
                // form is written. ComposedPntControl_SearchByData matches them by build form
                // name, distance and code to set Controled on each new composed point.
                get { return m_ListComposedPntControl; }
            }

            /// <summary>
            /// BuildFormの属性解析用データ
            /// </summary>
            public List<BuildFormAnalyzeData> ListBuildFormAnalyzeData
            {
                // Per-distance attribute results from AnalyzeBuildFormAttributes. SearchAttributes
                // reads them when each build form is inserted, matching by distance, template key,
                // name and change flag.
                get { return m_ListBuildFormAnalyzeData; }
            }

            /// <summary>
            /// テンプレートの検索
            /// </summary>
            /// <param name="key">キー</param>
            /// <returns>テンプレートを返却する．</returns>
            public DbBuildFormTemplate DbBuildFormTemplate_Search(string key)
            {
                // A two-step lookup: the key gives a TemplateID through the dictionary, and the ID
                // then gives the template object from the list. A null or empty key, an unknown
                // key, or an ID missing from the list all give null, and the caller then creates a
                // new template.
                if (ListBuildFormTemplateID != null && !string.IsNullOrEmpty(key))
                {
                    int id;
                    if (ListBuildFormTemplateID.TryGetValue(key, out id))
                    {
                        if (ListDbBuildFormTemplate != null)
                        {
                            // Find returns the first template carrying that ID. Because keys are
                            // registered together with their template in Add, a key found in the
                            // dictionary normally has its template in the list.
                            return ListDbBuildFormTemplate.Find( input =>
                                {
                                    return input.TemplateID == id;
                                }
                            );
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// BuildFormテンプレートの追加
            /// </summary>
            /// <param name="key">BuildFormテンプレートキー</param>
            /// <param name="input">BuildFormテンプレート</param>
            /// <param name="list">テンプレート点リスト</param>
            public void Add(string key, DbBuildFormTemplate input, List<DbTemplatePnt> list)
            {
                // Registration needs a non-empty key and a template. The template's ID is read
                // here, so the template must already have been stored and given its TemplateID
                // before Add is called, as ConvertBuildFormTemplate does.
                if (ListBuildFormTemplateID != null && !string.IsNullOrEmpty(key) && input != null)
                {
                    // Dictionary.Add throws on a repeated key. ConvertBuildFormTemplate calls Add
                    // only after DbBuildFormTemplate_Search has missed, so each key is registered
                    // once per XSectionListData.
                    ListBuildFormTemplateID.Add(key, input.TemplateID);
                }
                if (ListDbBuildFormTemplate != null && input != null)
                {
                    ListDbBuildFormTemplate.Add(input);
                }
                if (list != null && ListTemplatePnt != null)
                {
                    // Points of every template are appended to the same flat list. A template with
                    // no series points passes null here and adds nothing.
                    ListTemplatePnt.AddRange(list);
                }
            }

            /// <summary>
            /// 通過断面の追加
            /// </summary>
            /// <param name="xSection">通過断面</param>
            public void Add(DbXSection xSection)
            {
                if (ListXSection != null && xSection != null)
                {
                    listXSection.Add(xSection);
                }
            }

            /// <summary>
            /// 図面種別の追加
            /// </summary>
            /// <param name="xSectionType">図面種別</param>
            public void Add(DbXSectType xSectionType)
            {
                if (ListXSectType != null && xSectionType != null)
                {
                    ListXSectType.Add(xSectionType);
                }
            }

            /// <summary>
            /// buildFormの追加
            /// </summary>
            /// <param name="buildForm">BuildForm</param>
            public void Add(DbBuildForm buildForm)
            {
                if (ListBuildForm != null && buildForm != null)
                {
                    ListBuildForm.Add(buildForm);
                }
            }

            /// <summary>
            /// 出来形管理点の追加
            /// </summary>
            /// <param name="listComposedPnt">出来形管理点リスト</param>
            public void AddRange(List<DbComposedPnt> listComposedPnt)
            {
                // A null list is ignored, so a build form for which ConvertComposedPnt returned
                // null adds nothing and causes no error.
                if (ListComposedPnt != null && listComposedPnt != null)
                {
                    ListComposedPnt.AddRange(listComposedPnt);
                }
            }

            /// <summary>
            /// 入力値をリストに追加する．（buildFormのリストの追加）
            /// </summary>
            /// <param name="listbuildForm">BuildFormのリスト</param>
            public void AddRange(List<DbBuildForm> listbuildForm)
            {
                if (ListBuildForm != null && listbuildForm != null)
                {
                    ListBuildForm.AddRange(listbuildForm);
                }
            }

            /// <summary>
            /// 入力値をリストに追加する．（BuildFormテンプレートのリストの追加）
            /// </summary>
            /// <param name="listBuildFormTemplate">BuildFormテンプレートのリスト</param>
            public void AddRange(List<DbBuildFormTemplate> listBuildFormTemplate)
            {
                if (ListComposedPnt != null && listBuildFormTemplate != null)
                {
                    ListDbBuildFormTemplate.AddRange(listBuildFormTemplate);
                }
            }

            /// <summary>
            /// 入力値をリストに追加する．（通過断面のリストの追加）
            /// </summary>
            /// <param name="listXSection">通過断面のリスト</param>
            public void AddRange(List<DbXSection> listXSection)
            {
                if (ListComposedPnt != null && listXSection != null)
                {
                    ListXSection.AddRange(listXSection);
                }
            }

            /// <summary>
            /// 入力値をリストに追加する．（路体形状データ管理点のリストの追加）
            /// </summary>
            /// <param name="listComposedPntControl">路体形状データ管理点のリスト</param>
            public void AddRange(List<ComposedPntControl> listComposedPntControl)
            {
                // Records from AnalyzeFormCtrlTargetPnt are appended once per XSections before the
                // sections are converted, so they are all present when composed points are
                // created.
                if (ListComposedPntControl != null && listComposedPntControl != null)
                {
                    ListComposedPntControl.AddRange(listComposedPntControl);
                }
            }

            /// <summary>
            /// 入力値をリストに追加する．（BuildFormの属性解析データのリストの追加）
            /// </summary>
            /// <param name="listBuildFormAnalyzeData">BuildFormの属性解析データのリスト</param>
            public void AddRange(List<BuildFormAnalyzeData> listBuildFormAnalyzeData)
            {
                // The analysis list arrives complete from AnalyzeBuildFormAttributes; appending it
                // here makes it available to every ConvertBuildForm call for this XSections.
                if (ListBuildFormAnalyzeData != null && listBuildFormAnalyzeData != null)
                {
                    ListBuildFormAnalyzeData.AddRange(listBuildFormAnalyzeData);
                }
            }

            /// <summary>
            /// データの初期化
            /// </summary>
            public void Clear()
            {
                // Empties the collections once ConvertXSectionModule has finished with one
                // XSections. The rows already written to the database are not affected.
                ListBuildFormTemplateID.Clear();
                ListDbBuildFormTemplate.Clear();
                ListTemplatePnt.Clear();
                ListXSectType.Clear();
                ListXSection.Clear();
                ListBuildForm.Clear();
                ListComposedPnt.Clear();
                ListComposedPntControl.Clear();
            }

            /// <summary>
            /// BuildFormテンプレートのリスト
            /// </summary>
            private List<DbBuildFormTemplate> m_ListDbBuildFormTemplate = new List<DbBuildFormTemplate>();

            /// <summary>
            /// BuildFormテンプレートIDのリスト
            /// </summary>
            private Dictionary<string, int> m_ListBuildFormTemplateID = new Dictionary<string, int>();

            /// <summary>
            /// BuildFormのリスト
            /// </summary>
            private List<DbBuildForm> listBuildForm = new List<DbBuildForm>();

            /// <summary>
            /// テンプレート点
            /// </summary>
            private List<DbTemplatePnt> listTemplatePnt = new List<DbTemplatePnt>();

            /// <summary>
            /// 図面種別
            /// </summary>
            private List<DbXSectType> m_ListXSectType = new List<DbXSectType>();

            /// <summary>
            /// 通過断面
            /// </summary>
            private List<DbXSection> listXSection = new List<DbXSection>();

            /// <summary>
            /// 出来形管理点
            /// </summary>
            private List<DbComposedPnt> listComposedPnt = new List<DbComposedPnt>();

            /// <summary>
            /// 出来形管理点
            /// </summary>
            private List<ComposedPntControl> m_ListComposedPntControl = new List<ComposedPntControl>();

            /// <summary>
            /// buildFormの属性解析用データ
            /// </summary>
            private List<BuildFormAnalyzeData> m_ListBuildFormAnalyzeData = new List<BuildFormAnalyzeData>();
        }
        #endregion

        #region 内部定義 (ComposedPntControl)
        /// <summary>
        /// 出来形管理点
        /// </summary>
        private class ComposedPntControl
        {
            /// <summary>
            /// 追加距離
            /// </summary>
            public Distance CumulativeDist
            {
                get { return m_CumulativeDist; }
                set { m_CumulativeDist = value; }
            }

            /// <summary>
            /// 出来形名称
            /// </summary>
            public string BuildFormName
            {
                get { return m_BuildFormName; }
                set { m_BuildFormName = value; }
            }

            /// <summary>
            /// 出来形管理点名称
            /// </summary>
            public string ComposedPntName
            {
                get { return m_ComposedPntName; }
                set { m_ComposedPntName = value; }
            }

            /// <summary>
            /// 追加距離
            /// </summary>
            private Distance m_CumulativeDist = Distance.DataEmpty;

            /// <summary>
            /// 出来形名称
            /// </summary>
            private string m_BuildFormName = string.Empty;

            /// <summary>
            /// 出来形管理点名称
            /// </summary>
            private string m_ComposedPntName = string.Empty;
        }
        #endregion

        #region 内部定義 (BuildFormAnalyzeData)
        /// <summary>
        /// BuildFormの属性解析用データ
        /// </summary>
        private class BuildFormAnalyzeData
        {
            //＜プロパティ＞
            /// <summary>
            /// 追加距離
            /// </summary>
            public Distance CumulativeDist
            {
                get { return m_CumulativeDist; }
                set { m_CumulativeDist = value; }
            }

            /// <summary>
            /// 出来形テンプレートのリスト
            /// </summary>
            public List<BuildFormAnalyzeItem> ListBuildForm
            {
                // All analysis items found at this distance. Several XSection nodes at the same
                // distance feed the same entry, so one entry can hold items from a change section
                // and a plain section.
                get { return m_ListBuildForm; }
                set { m_ListBuildForm = value; }
            }

            /// <summary>
            /// 追加距離
            /// </summary>
            private Distance m_CumulativeDist = Distance.DataEmpty;

            /// <summary>
            /// 出来形テンプレートのリスト
            /// </summary>
            private List<BuildFormAnalyzeItem> m_ListBuildForm = new List<BuildFormAnalyzeItem>();
        }
        #endregion

        #region 内部定義　B BuildFormAnalyzeItem
        /// <summary>
        /// 出来形テンプレート
        /// </summary>
        private class BuildFormAnalyzeItem
        {
            /// <summary>
            /// 出来形テンプレートのデフォルトコンストラクタ
            /// </summary>
            public BuildFormAnalyzeItem()
            {
            }

            /// <summary>
            /// 出来形テンプレートのコンストラクタ
            /// </summary>
            /// <param name="input">入力データ（出来形テンプレート）</param>
            public BuildFormAnalyzeItem(BuildFormAnalyzeItem input)
            {
                // Name, key, points and change flag are copied, but Attributes is not. The copy
                // therefore starts at 0, and the attribute pass for one key cannot disturb the
                // item held in the full analysis list.
                BuildFormName = input.BuildFormName;
                BuildFormKey = input.BuildFormKey;
                ListComposedPnt.AddRange(input.ListComposedPnt);
                XSectChg = input.XSectChg;
            }

            /// <summary>
            /// 属性
            /// </summary>
            public int Attributes
            {
                // A bit set of BuildFormAttributes values. SetAttributes only ever ORs bits in,
                // starting from 0, so an item that is marked by several passes keeps every bit it
                // received.
                get { return m_Attributes; }
                set { m_Attributes = value; }
            }

            /// <summary>
            /// 出来形テンプレート
            /// </summary>
            public string BuildFormName
            {
                get { return m_BuildFormName; }
                set { m_BuildFormName = value; }
            }

            /// <summary>
            /// 出来形テンプレートキー
            /// </summary>
            public string BuildFormKey
            {
                get { return m_BuildFormKey; }
                set { m_BuildFormKey = value; }
            }

            /// <summary>
            /// 出来形管理点
            /// </summary>
            public List<DbComposedPnt> ListComposedPnt
            {
                // Points parsed from the build form without the database and sorted by position.
                // AnalyzeAttributesChangeMain pairs them by index across neighbouring sections.
                get { return m_ListComposedPnt; }
                set { m_ListComposedPnt = value; }
            }

            /// <summary>
            /// 断面変化フラグ
            /// </summary>
            public bool XSectChg
            {
                // Copied from the xSectChg attribute of the XSection that holds this build form.
                // It decides whether SetAttributes adds Start and Change, and SearchAttributes
                // matches on it.
                get { return m_xSectChg; }
                set { m_xSectChg = value; }
            }

            /// <summary>
            /// 属性
            /// </summary>
            private int m_Attributes;

            /// <summary>
            /// 断面変化フラグ
            /// </summary>
            private bool m_xSectChg;

            /// <summary>
            /// 出来形テンプレート
            /// </summary>
            private string m_BuildFormName = string.Empty;

            /// <summary>
            /// 出来形テンプレートキー
            /// </summary>
            private string m_BuildFormKey = string.Empty;

            /// <summary>
            /// 出来形管理点
            /// </summary>
            private List<DbComposedPnt> m_ListComposedPnt = new List<DbComposedPnt>();
        }
        #endregion
    }
    #region XmlImportHelper コンストラクタ関連
    public partial class XmlImportHelper
    {
        /// <summary>
        /// コンストラクタ（インポートエラー情報専用）
        /// </summary>
        public XmlImportHelper(DBConnection dbConnection)
        {
            // Only the connection is stored. The document, the namespace manager and the schema
            // info stay unset until LoadXML runs, so this instance cannot run the Convert methods
            // before then.
            m_dbConnection = dbConnection;
        }

        /// <summary>
        /// Used when the caller already holds a loaded document and a namespace manager. The type
        /// and version passed in are packed into m_schemaInfo in the same layout that RoadXML
        /// produces.
        /// </summary>
        public XmlImportHelper(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, SchemaType schemaType, SchemaVersion schemaVer)
        {
            m_dbConnection = dbConnection;
            m_namespaceMgr = namespaceMgr;
            m_xmlDoc = xmlDoc;
            // Starts from zero so that the two OR operations below leave only the given type and
            // version bits in the field.
            m_schemaInfo = 0x0;
            // Schema type occupies the upper 16 bits of m_schemaInfo and the version the lower 16
            // bits; GetSchemaType and GetSchemaVersion unpack the same layout, so both values must
            // fit in 16 bits.
            m_schemaInfo |= (uint)schemaType << 16;
            m_schemaInfo |= (uint)schemaVer;
        }
    }
    #endregion

    #region XmlImportHelper XmlファイルをLoadする
    public partial class XmlImportHelper
    {
        /// <summary>
        /// XMLファイルをLoadし、スキーマ情報を返却する。
        /// </summary>
        /// <param name="xmlFullPath"></param>
        /// <param name="schemaPath"></param>
        /// <returns></returns>
        public XmlDocument LoadXML(string xmlFullPath, string schemaPath)
        {
            // RoadXML writes m_namespaceMgr and m_schemaInfo through its out parameters. The
            // instance fields are therefore replaced on every call, and m_xmlDoc is replaced as
            // well.
            try
            {
                // RoadXML returns null on any schema or validation failure, so m_xmlDoc can be
                // null after a failed load; callers must check the return value before calling the
                // Convert methods.
                m_xmlDoc = RoadXML(xmlFullPath, schemaPath, out m_namespaceMgr, out m_schemaInfo);
            }
            catch (Exception e)
            {
                // An exception from reading the file, such as a missing path, is shown to the user
                // instead of being thrown. The method then returns whatever m_xmlDoc held before
                // the call, which is null on a fresh instance.
                MesBox.ShowUnexpected(e);
            }
            return m_xmlDoc;
        }
    }
    #endregion

    #region XmlImportHelper トランザクション内DBへの書き込みメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// ファイル情報の変換
        /// </summary>
        public void ConvertFileInfo()
        {
            // Every instance Convert method follows this pattern: the packed type chooses between
            // the TS and GT root element for the XPath, and a static overload then does the work
            // on the stored connection, namespace manager and document.
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);
            // Every XPath here uses the tsf prefix; the namespace manager built for the detected
            // schema decides which URI that prefix resolves to.
            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:FileInfo" : "/tsf:GTFormControlData/tsf:FileInfo";
            // One DbDesignFileInfo row is written for each FileInfo element matched by this path.
            ConvertFileInfo(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath);
        }

        /// <summary>
        /// 工事情報の変換
        /// </summary>
        public void ConvertStructureType()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:StructureType"
                                                                      : "/tsf:GTFormControlData/tsf:StructureType";
            // The static overload reads only the first StructureType element. The stored row
            // supplies the work name that ConvertMsrPnts may later update.
            ConvertStructureType(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath);
        }

        /// <summary>
        /// 座標系の変換
        /// </summary>
        public void ConvertCRS()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/rgm:CRSs/rgm:CRS"
                                                                      : "/tsf:GTFormControlData/rgm:CRSs/rgm:CRS";

            // Returns null when the document has no CRS elements, which makes m_ListDbCRS null and
            // leaves the road without a CRS link.
            List<DbCRS> listDbCRS = ConvertCRS(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath);
            // Only the first CRS is used later by ConvertRoadGm to link the road to a coordinate
            // system, so ConvertCRS has to run before ConvertRoadGm.
            m_ListDbCRS = listDbCRS;
        }

        /// <summary>
        /// 控除点の変換
        /// </summary>
        public List<DbControlPoint> ConvertControlPoints(bool mode)
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:ControlPoints"
                                                                      : "/tsf:GTFormControlData/tsf:ControlPoints";
            // mode only decides whether the rows are written. The parsed control points are
            // returned either way, or null when there is no ControlPoints element or it has no
            // ControlPoint children.
            return ConvertControlPoints(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath, mode);
        }

        /// <summary>
        /// roadGmの変換
        /// </summary>
        /// <returns>変換成功の場合trueを返却する</returns>
        public bool ConvertRoadGm(Distance intervalSub)
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            // GT files keep the road geometry under GtrGm instead of RoadGm. The alignment,
            // horizontal and vertical child paths below that node are the same for both schemas.
            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/rgm:RoadGm"
                                                                      : "/tsf:GTFormControlData/rgm:GtrGm";
            // With several CRS elements, only the name of the first one converted is used, so the
            // road is linked to that first CRS alone.
            string crsName = m_ListDbCRS != null && m_ListDbCRS.Count > 0 ? m_ListDbCRS[0].CrsName : null;
            // With no CRS converted, crsName is null and the road is stored without a CRS link.
            return ConvertRoadGm(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath, m_schemaInfo, crsName, intervalSub);
        }

        /// <summary>
        /// 通過断面の変換
        /// </summary>
        public void ConvertXSections()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:XSections"
                                                                      : "/tsf:GTFormControlData/tsf:XSections";
            // Each XSections element looks up its alignment and vertical by name in the database,
            // so this must run after ConvertRoadGm has stored them; an unknown name throws.
            ConvertXSections(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath, m_schemaInfo);
        }

        /// <summary>
        /// 測定セットの変換
        /// </summary>
        public bool ConvertSurveySets()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:SurveySets"
                                                                      : "/tsf:GTFormControlData/tsf:SurveySets";
            // The dictionary is recreated here on every call, so ConvertSurveySets has to run
            // before ConvertMsrPnts, which looks up station IDs in it.
            m_surveySetsDictionary = new Dictionary<string, int>();
            return ConvertSurveySets(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath, ref m_surveySetsDictionary);
        }

        /// <summary>
        /// 測定点の変換
        /// </summary>
        /// <returns>変換成功の場合trueを返却する</returns>
        public bool ConvertMsrPnts(bool importMsrCoordiante)
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);

            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:MeasurePnts"
                                                                      : "/tsf:GTFormControlData/tsf:MeasurePnts";
            // When ConvertSurveySets was never called, the dictionary is null. ConvertMsrPnt then
            // returns false for the first measurement group with a known alignment, and this
            // method returns false.
            return ConvertMsrPnts(m_dbConnection, m_namespaceMgr, m_xmlDoc, xPath, m_schemaInfo, m_surveySetsDictionary, importMsrCoordiante);
        }
    }
    #endregion

    #region XmlImportHelper トランザクション内でのXmlファイルのデータ整合性チェック
    public partial class XmlImportHelper
    {
        /// <summary>
        /// RefCRSの整合性チェック
        /// </summary>
        public void CheckRefCRS()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);
            // GT files skip the RefCRS consistency check entirely.
            if (schemaType == SchemaType.GTFormControlData)
            {
                return;
            }

            string xPath_Alignment = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/rgm:RoadGm/rgm:Alignments/rgm:Alignment"
                                                                                : "/tsf:GTFormControlData/rgm:GtrGm/rgm:Alignment";
            // Throws XmlException when there is no Alignment or the alignments name different
            // RefCRS values, which also skips the two checks below.
            string alignRefCrs = GetRefCRSfromAlignment(m_namespaceMgr, m_xmlDoc, xPath_Alignment);

            string xPath_CRSs = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/rgm:CRSs/rgm:CRS"
                                                                           : "/tsf:GTFormControlData/rgm:CRSs/rgm:CRS";
        	// The CRS list must contain an entry whose CRSName equals the common RefCRS of the
        	// alignments. For example, alignments with RefCRS "A" need a CRS named "A".
        	CheckRefCRSfromCRS(m_namespaceMgr, m_xmlDoc, xPath_CRSs, alignRefCrs);

            string xPath_ControlPoints = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:ControlPoints"
                                                                                    : "/tsf:GTFormControlData/tsf:ControlPoints";
        	CheckRefCRSfromControlPoints(m_namespaceMgr, m_xmlDoc, xPath_ControlPoints, alignRefCrs);
        }

        /// <summary>
        /// RefCRSの整合性チェック (Alignment)
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <returns>参照CRS名を返却する</returns>
        private static string GetRefCRSfromAlignment(XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath)
        {
            string refCrs = string.Empty;
            // SelectNodes retries with the tsf prefix removed. This path also uses rgm, so the
            // retry still resolves its rgm parts through the namespace manager.
            XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);
            if (nodeList == null || nodeList.Count == 0)
            {
                // The TS file has to contain at least one Alignment; without one, the import
                // stops.
                throw new XmlException("Alignment:Illegal schema address.");
            }
            for (int i = 0; i < nodeList.Count; i++)
            {
                // A missing RefCRS raises only a warning, and the empty value is still compared
                // against the other alignments, so all alignments must agree even when it is
                // empty.
                string tempRefCrs = XmlReadHelper.GetAttrString(nodeList[i], "RefCRS");
                if (string.IsNullOrEmpty(tempRefCrs))
                {
                    // 参照CRS名が存在しない場合は警告する
                    MesBox.ShowWarningThread(Resources.JobManagerMessage_MissingXmlItem);
                }
                if (i == 0)
                {
                    // The first alignment sets the value that every later alignment has to equal.
                    refCrs = tempRefCrs;
                }
                else
                {
                    // All alignments must reference the same CRS name; for example "A", "A", "B"
                    // fails on the third alignment.
                    if (tempRefCrs != refCrs)
                    {
                        throw new XmlException("Alignment:Illegal RefCRS.");
                    }
                }
            }
            // The common RefCRS of all alignments. It is empty when none of them has the
            // attribute, and CheckRefCRSfromCRS then needs a CRS whose CRSName is also empty.
            return refCrs;
        }

        /// <summary>
        /// RefCRSの整合性チェック (CRSs)
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <param name="refCrs">参照座標系名</param>
        private static void CheckRefCRSfromCRS(XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, string refCrs)
        {
        	// With no document the check is skipped without throwing, unlike the missing-alignment
        	// case above.
        	if (xmlDoc != null)
        	{
	        	XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);
	            // Having no CRS element at all is an error in its own right, even before any name
	            // is compared.
	            if (nodeList == null || nodeList.Count == 0)
	            {
	                throw new XmlException("CRSs:Illegal schema address.");
	            }
                foreach (XmlNode node in nodeList)
                {
                    // CRSName is compared with exact, case-sensitive string equality against the
                    // alignments' RefCRS.
                    string crsname = XmlReadHelper.GetAttrString(node, "CRSName");
                    // Passes as soon as any CRS element's CRSName equals the alignment RefCRS; if
                    // none matches, the import stops.
                    if (crsname == refCrs)
                    {
                        return;
                    }
                }
                // 一致するものが存在しない場合
                throw new XmlException("CRSs:Illegal RefCRS.");
        	}
        }

        /// <summary>
        /// RefCRSの整合性チェック (ControlPoints)
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <param name="refCrs">参照座標系名</param>
        private static void CheckRefCRSfromControlPoints(XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, string refCrs)
        {
            if (xmlDoc != null)
            {
                XmlNode node = SelectSingleNode(xPath, namespaceMgr, xmlDoc);
                if (node != null)
                {
                    // The value read here only overwrites the local parameter and is not compared
                    // with anything, so control points never cause this check to fail.
                    refCrs = XmlReadHelper.GetAttrString(node, "refCRS");
                }
            }
        }
    }
    #endregion

    #region XmlImportHelper ファイル内容チェック
    public partial class XmlImportHelper
    {
        /// <summary>
        /// 測定点の有無を返却する
        /// </summary>
        /// <returns>測定点の有無を返却する</returns>
        public bool IsIncludeMeasurePnts()
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(m_schemaInfo);
            string xPath = schemaType == SchemaType.TSFormControlData ? "/tsf:TSFormControlData/tsf:MeasurePnts" : "/tsf:GTFormControlData/tsf:MeasurePnts"; 
            // True when at least one MeasurePnts element exists under the root. Callers can use
            // this to decide whether ConvertSurveySets and ConvertMsrPnts are needed.
            return IsIncludeMeasurePnts(m_namespaceMgr, m_xmlDoc, xPath);
        }
    }
    #endregion

    #region XmlImportHelper スキーマ情報取得系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// スキーマタイプ(TSFormControlData, GTFormControlData) を取得する。
        /// スキーマバージョン情報を取得する。
        /// </summary>
        /// <param name="schemaInfo"></param>
        /// <param name="schemaType"></param>
        /// <param name="schemaVersion"></param>
        public static void GetSchemaInfo(uint schemaInfo, out SchemaType schemaType, out uint schemaVersion)
        {
            schemaType = GetSchemaType(schemaInfo);
            // The version is the lower 16 bits; for example a schemaInfo of 0x0001xxxx yields the
            // type TSFormControlData and the version xxxx.
            schemaVersion = (schemaInfo & 0x0000ffff);
        }

        /// <summary>
        /// スキーマタイプ(TSFormControlData, GTFormControlData) を取得する。
        /// </summary>
        /// <param name="schemaInfo"></param>
        /// <returns>スキーマタイプを返却する。</returns>
        public static SchemaType GetSchemaType(uint schemaInfo)
        {
            // The cast gives a SchemaType of 0 when no type bits were set, which matches neither
            // TS nor GT; every caller then takes its non-TS branch.
            return (SchemaType)((schemaInfo & 0xffff0000) >> 16);
        }

        /// <summary>
        /// スキーマタイプ(TSFormControlData, GTFormControlData) を取得
        /// </summary>
        /// <returns>スキーマタイプを返却する。</returns>
        public SchemaType GetSchemaType()
        {
            // Reads the type from the instance's packed value. It is 0 before any load and matches
            // neither enum member.
            return GetSchemaType(m_schemaInfo);
        }

        /// <summary>
        /// スキーマバージョン情報を取得する。
        /// </summary>
        /// <returns></returns>
        public uint GetSchemaVersion()
        {
            SchemaType schemaType;
            uint schemaVersion = 0;
            // Uses the static unpacker so that the bit layout is decoded in one place.
            GetSchemaInfo(m_schemaInfo, out schemaType, out schemaVersion);
            return schemaVersion;
        }
    }
    #endregion

    #region XmlImportHelper XmlファイルをLoadし、XmlDocumentを返却
    public partial class XmlImportHelper
    {
        /// <summary>
        /// XMLファイルをLoadし、XmlDocumentを返却
        /// </summary>
        /// <param name="xmlFullPath"></param>
        /// <param name="schemaPath"></param>
        /// <param name="schemaInfo"></param>
        /// <returns>成功の場合はXmlDocumentを返却、失敗の場合はnullを返却</returns>
        public static XmlDocument RoadXML(string xmlFullPath, string schemaPath, out XmlNamespaceManager namespaceMgr, out uint schemaInfo)
        {
            // Filled by ConvertSchmaInfo with full paths of XSD files under schemaPath. Only files
            // that exist are added, so the list can hold fewer files than the version calls for.
            List<string> schemaFiles = new List<string>();
            // This first pass reads without validation only to detect the schema type and version
            // and choose the XSD files; the second pass validates against them.
            if (ConvertSchmaInfo(xmlFullPath, schemaPath, ref schemaFiles, out schemaInfo))
            {
                // Second pass: the whole document is loaded with schema validation against the
                // files collected above, and null means the load or the validation failed.
                XmlDocument xmlDoc = ConvertXmlDocument(xmlFullPath, schemaFiles, schemaInfo);
                if (xmlDoc != null)
                {
                    // Built only for a document that loaded. It binds the tsf and rgm prefixes to
                    // the URIs that match the detected type and version.
                    namespaceMgr = ConvertXmlNamespaceManager(xmlDoc, schemaInfo);
                    return xmlDoc;
                }
            }

            // On failure both the document and the namespace manager are null. schemaInfo keeps
            // whatever type and version bits the first pass set.
            namespaceMgr = null;
            return null;
        }

        /// <summary>
        /// スキーマ情報の取得
        /// </summary>
        /// <param name="xmlFullPath"></param>
        /// <param name="schemaPath"></param>
        /// <param name="schemaFiles">スキーマファイル名称</param>
        /// <returns></returns>
        private static bool ConvertSchmaInfo(string xmlFullPath, string schemaPath, ref List<string> schemaFiles, out uint schemaInfo)
        {
            // The first pass only needs the root element's name, namespace URI and attributes, so
            // it reads with no validation.
            XmlReaderSettings readerSetting = new XmlReaderSettings();
            readerSetting.ValidationType = ValidationType.None;
            // An out parameter must be assigned before use. The type and version bits are OR-ed
            // into this zero in the branches below.
            schemaInfo = 0x0;

            // The using block closes the reader on every path, including the returns inside the
            // loop.
            using (XmlReader xr = XmlReader.Create(xmlFullPath, readerSetting))
            {
            	// Scans forward until the first element whose name contains a known root name; a
            	// file with neither root name returns false and loads nothing.
            	while (!xr.EOF)
	            {
	                xr.Read();
	                // Read can reach the end of the file on this same call, so EOF is checked
	                // again before the node's name is looked at.
	                if (!xr.EOF)
	                {
	                	// Contains also matches a prefixed name such as tsf:TSFormControlData,
	                	// since XmlReader.Name includes the prefix.
	                	if (xr.Name.Contains("TSFormControlData"))
	                	{
                            #region TSFormControlData

                            // The type bits are OR-ed in before the version is known; each branch
                            // below returns, so the bits are never set twice.
                            schemaInfo |= (uint)SchemaType.TSFormControlData << 16;

                            #region TSFormControlData-4.1
                            // Namespace checks run from newest to oldest; a TS root whose
                            // namespace matches none of them falls through to the 2.0 default.
                            if (xr.NamespaceURI.Contains("TSFormControl-4.1"))
	                        {
                                SetSchemaVersion((uint)SchemaVersion.v4_1_0, ref schemaInfo);
                                // If the XSD file is missing, SetSchemaInfo skips it silently and
                                // the document is validated against fewer schemas while true is
                                // still returned.
                                SetSchemaInfo(schemaPath, "TSFormControlData-4.1.xsd", ref schemaFiles);
		                		return true;
	                        }
                            #endregion

                            #region TSFormControlData-4.0
                            if (xr.NamespaceURI.Contains("TSFormControl-4.0"))
	                        {
                                SetSchemaVersion((uint)SchemaVersion.v4_0_0, ref schemaInfo);
                                SetSchemaInfo(schemaPath, "TSFormControlData-4.0.xsd", ref schemaFiles);
		                		return true;
	                        }
                            #endregion

                            #region TSFormControlData-MAFF 1.0
                            if (xr.NamespaceURI.Contains("TSForm_Control_MAFF-1.0"))
	                        {
                                SetSchemaVersion((uint)SchemaVersion.Maff1_0, ref schemaInfo);
                                SetSchemaInfo(schemaPath, "TSForm_Control_MAFF-1.0.xsd", ref schemaFiles);
		                		return true;
	                        }
                            #endregion

                            #region TSFormControlData-2.0
                            // Any TS namespace not recognized above is treated as version 2.0.
                            SetSchemaVersion((uint)SchemaVersion.v2_0_0, ref schemaInfo);
                            // The 2.0 schema file is always requested. When RoadGMxml_20.xsd is
                            // present it is not added here; only when it is missing is
                            // RoadGMxml.xsd added as a second schema.
                            SetSchemaInfo(schemaPath, "TSFormControlData_20.xsd", ref schemaFiles);
                            // RoadGmxml_20.xsdなし
                            if (!File.Exists(Path.Combine(schemaPath, "RoadGMxml_20.xsd")))
                            {
                                // RoadGmxml.xsdあり
                                SetSchemaInfo(schemaPath, "RoadGMxml.xsd", ref schemaFiles);
                            }
                            // Returns true for any TS root, even when neither 2.0 file was found
                            // in schemaPath. The type and the 2.0 version then stay in schemaInfo.
                            return true;
                            #endregion
                            #endregion
	                	}

                        // Tested only when the TS name did not match on this node. A name
                        // containing both root names is therefore handled as TS.
                        if (xr.Name.Contains("GTFormControlData"))
                        {
                            #region GTFormControlData

                            schemaInfo |= (uint)SchemaType.GTFormControlData << 16;

                            // The GT branch reads xsi:schemaLocation without a null check, so a GT
                            // root without that attribute throws here.
                            string val = xr.GetAttribute("xsi:schemaLocation");
                            string ver = xr.GetAttribute("version"); // ver1.0.4以下にはversion属性がないから空文字が返る

                            #region GTFormControlData-1.1[GTFormControlData-1.0][GTFormControlData-1.0.0.3以下]
                            // GT versions are told apart by the XSD file name in
                            // xsi:schemaLocation, not by the namespace. ConvertXmlNamespaceManager
                            // binds one URI for every GT version.
                            if (val.Contains("GTFormControlData-1.1.xsd"))
                            {
                                SetSchemaVersion((uint)SchemaVersion.v1_1_0, ref schemaInfo);
                                SetSchemaInfo(schemaPath, "GTFormControlData-1.1.xsd", ref schemaFiles);
                                return true;
                            }
                            #endregion

                            #region GTFormControlData-1.0<-1.1.xsd[DT-SQL ver1.0.4以上]
                            if (val.Contains("GTFormControlData-1.0.xsd"))
                            {
                                // 1.0 files are mapped to version 1.1 and validated with the 1.1
                                // XSD.
                                SetSchemaVersion((uint)SchemaVersion.v1_1_0, ref schemaInfo);
                                SetSchemaInfo(schemaPath, "GTFormControlData-1.1.xsd", ref schemaFiles);
                                return true;
                            }
                            #endregion

                            #endregion
                        }
	                }
                }
            }
            // Also reached when a GT root references neither known XSD, which leaves only the type
            // bits set in schemaInfo.
            return false;
        }

        /// <summary>
        /// スキーマファイルをリストに追加する
        /// </summary>
        /// <param name="schemaPath"></param>
        /// <param name="fileName"></param>
        /// <param name="schemaFiles"></param>
        /// <returns></returns>
        private static bool SetSchemaInfo(string schemaPath, string fileName, ref List<string> schemaFiles)
        {
            // Path.Combine joins the folder and the file name, so schemaPath works with or without
            // a trailing separator.
            string schemaFile = Path.Combine(schemaPath, fileName);
            if (!File.Exists(schemaFile))
            {
                return false;
            }
            // Files are appended in the order the branches call this method. ConvertXmlDocument
            // adds them to the schema set in that same order.
            schemaFiles.Add(schemaFile);
            return true;
        }

        /// <summary>
        /// スキーマバージョン情報を設定する
        /// </summary>
        /// <param name="version"></param>
        /// <param name="schemaInfo"></param>
        private static void SetSchemaVersion(uint version, ref uint schemaInfo)
        {
            // OR rather than assignment keeps the type bits already set in the upper half.
            // Example: 0x00010000 with a version v becomes 0x00010000 | v.
            schemaInfo |= version;
        }

        /// <summary>
        /// スキーマ情報に基づき、XmlDocumentを返却する
        /// </summary>
        /// <param name="xmlFullPath"></param>
        /// <param name="schemaInfo"></param>
        /// <returns>成功の場合XmlDocumentを返却、失敗の場合nullを返却する</returns>
        private static XmlDocument ConvertXmlDocument(string xmlFullPath, List<string> schemaFiles, uint schemaInfo)
        {
            try
            {
                XmlReaderSettings readerSetting = new XmlReaderSettings();
                // A 4.x schema reaches its RoadGM part through xs:import, which .NET's schema set
                // follows only with a resolver.
                readerSetting.Schemas.XmlResolver = new XmlUrlResolver();
                foreach (string schemaFile in schemaFiles)
                {
                    // A null target namespace lets each schema take the namespace declared in its
                    // own file.
                    readerSetting.Schemas.Add(null, schemaFile);
                }
                // Setting ReportValidationWarnings without a ValidationEventHandler makes warnings
                // throw as well, and the catch below turns any such throw into a null document.
                readerSetting.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                // Schema validation is switched on here, so any schema error raised while Load
                // reads the file ends up in the catch below.
                readerSetting.ValidationType = ValidationType.Schema;

                XmlDocument xmlDoc = new XmlDocument();
                // The validating reader is passed to Load, so validation happens while the DOM is
                // built. The reader is disposed once Load returns or throws.
                using (XmlReader xr = XmlReader.Create(xmlFullPath, readerSetting))
                {
                    xmlDoc.Load(xr);
                }
                return xmlDoc;
            }
            catch
            {
                // Every load or validation failure, including a missing file, ends up as null here
                // with no reason reported.
                return null;
            }
        }

        /// <summary>
        /// スキーマ情報に基づき、XmlNamespaceManagerを返却する
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static XmlNamespaceManager ConvertXmlNamespaceManager(XmlDocument xmlDoc, uint schemaInfo)
        {
            // Built on the document's name table so that the prefixes used later by SelectNodes
            // resolve against the document's own atomized names.
            XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(xmlDoc.NameTable);
            SchemaType schemaType;
            uint schemaVersion = 0;
            GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

            // Each supported TS version binds tsf and rgm to a different pair of namespace URIs;
            // any unmatched TS version gets the 2.0 URIs.
            if (schemaType == SchemaType.TSFormControlData)
            {
                #region TSFormControl
                if (schemaVersion == (uint)SchemaVersion.v4_1_0)
                {
                    namespaceMgr.AddNamespace("tsf", "http://www.nilim.go.jp/ts/main/TSFormControl-4.1");
                    namespaceMgr.AddNamespace("rgm", "http://www.nilim.go.jp/ts/main/RoadGM-1.1");
                }
                else if (schemaVersion == (uint)SchemaVersion.v4_0_0)
                {
                    namespaceMgr.AddNamespace("tsf", "http://www.nilim.go.jp/ts/main/TSFormControl-4.0");
                    namespaceMgr.AddNamespace("rgm", "http://www.nilim.go.jp/ts/main/RoadGM");
                }
                else if (schemaVersion == (uint)SchemaVersion.Maff1_0)
                {
                    namespaceMgr.AddNamespace("tsf", "http://www.maff.go.jp/j/nousin/sekkei/index.html/TSForm_Control_MAFF-1.0");
                    // TSForm_Control_MAFFではRoadGmをこの名前空間で受ける
                    namespaceMgr.AddNamespace("rgm", "http://www.maff.go.jp/j/nousin/sekkei/index.html/MAFF_RoadGM-1.1");
                }
                else
                {
                    namespaceMgr.AddNamespace("tsf", "http://www.gis.nilim.go.jp/jouho/TSFormControl");
                    namespaceMgr.AddNamespace("rgm", "http://www.gis.nilim.go.jp/RoadGM");
                }
                #endregion
            }
            else
            {
                #region GTFormControlData
                // GT uses one namespace for both prefixes, so tsf: and rgm: paths resolve to the
                // same elements.
                namespaceMgr.AddNamespace("tsf", "http://www.kentem.jp/GTFormControl");
                namespaceMgr.AddNamespace("rgm", "http://www.kentem.jp/GTFormControl");
                #endregion
            }
            return namespaceMgr;
        }
    }
    #endregion

    #region XmlImportHelper File情報DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// ファイル情報の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        public static void ConvertFileInfo(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath)
        {
            // A null connection or document makes this a no-op, so nothing is written and nothing
            // is thrown.
            if (dbConnection != null && xmlDoc != null)
            {
                XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);

                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        DbDesignFileInfo designFileInfo = new DbDesignFileInfo();
                        // createDate and changeDate are parsed as dates by XmlReadHelper. The note
                        // defaults to an empty string when the attribute is absent.
                        designFileInfo.CreateDate = XmlReadHelper.GetAttrDateTime(node, "createDate");
                        designFileInfo.ChangeDate = XmlReadHelper.GetAttrDateTime(node, "changeDate");
                        designFileInfo.Note = XmlReadHelper.GetAttrString(node, "note", "");

                        // Written per FileInfo node, so a file with several matching elements
                        // stores several rows.
                        designFileInfo.AddToDB(dbConnection);
                    }
                }
            }
        }
    }
    #endregion

    #region XmlImportHelper StructureType DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// 工事情報の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        public static void ConvertStructureType(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath)
        {
            if (dbConnection != null && xmlDoc != null)
            {
                // SelectSingleNode takes the first match, so any further StructureType elements
                // are ignored.
                XmlNode node = SelectSingleNode(xPath, namespaceMgr, xmlDoc);

                if (node != null)
                {
                    DbStructureInfo structureInfo = new DbStructureInfo();
                    structureInfo.StructureType = XmlReadHelper.GetAttrString(node, "type", "");
                    structureInfo.WorkName = XmlReadHelper.GetAttrString(node, "jobName", "");
                    structureInfo.CompanyName = XmlReadHelper.GetAttrString(node, "company", "");
                    // The station type is parsed by a dedicated XmlReadHelper reader rather than
                    // kept as plain text.
                    structureInfo.StationType = XmlReadHelper.GetAttrStationType(node, "stationType");

                    structureInfo.AddToDB(dbConnection);
                }
            }
        }
    }
    #endregion

    #region XmlImportHelper CRS DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// 座標系の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        public static List<DbCRS> ConvertCRS(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath)
        {
            // An empty XPath also returns null. This is checked before any query runs.
            if (dbConnection != null && xmlDoc != null && !string.IsNullOrEmpty(xPath))
            {
                XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);

                if (nodeList != null)
                {
                    List<DbCRS> listDbCRS = new List<DbCRS>();
                	foreach (XmlNode node in nodeList)
                    {
                		//座標系の保存
                        DbCRS dbCRS = new DbCRS();

                        // CRSName is the value that ConvertRoadGm later searches for in the
                        // database to link the road, and that CheckRefCRSfromCRS compares with the
                        // alignments' RefCRS.
                        dbCRS.CrsName = XmlReadHelper.GetAttrString(node, "CRSName");
                        // Each optional child is read with the rgm prefix, and a missing child
                        // leaves the matching DbCRS field at its default.
                        XmlNode xmlNode = node.SelectSingleNode("rgm:GeodeticDatum", namespaceMgr);
                        if (xmlNode != null)
                        {
                            dbCRS.GeodeticDatum = xmlNode.InnerText;
                        }
                        xmlNode = node.SelectSingleNode("rgm:VerticalDatum", namespaceMgr);
                        if (xmlNode != null)
                        {
                            dbCRS.VerticalDatumStdName = XmlReadHelper.GetAttrString(xmlNode, "StdName");
                            // DifferToTP is read as a distance from the VerticalDatum element
                            // itself, next to its StdName attribute.
                            dbCRS.VerticalDatumDiffer = XmlReadHelper.GetAttrDistance(xmlNode, "DifferToTP");
                        }
                        xmlNode = node.SelectSingleNode("rgm:HorizontalCoordinateSystem", namespaceMgr);
                        if (xmlNode != null)
                        {
                            dbCRS.HorizontalCoordSys = xmlNode.InnerText;
                        }
                        xmlNode = node.SelectSingleNode("rgm:VerticalCoordinateSystem", namespaceMgr);
                        if (xmlNode != null)
                        {
                            dbCRS.VerticalCoordSys = xmlNode.InnerText;
                        }
                        xmlNode = node.SelectSingleNode("rgm:Remark", namespaceMgr);
                        if (xmlNode != null)
                        {
                            dbCRS.Remark = xmlNode.InnerText;
                        }

                        listDbCRS.Add(dbCRS);
                    }

                    // All CRS rows are written in one AddToDB call. When there are no CRS elements
                    // nothing is written and null is returned.
                    if (listDbCRS != null && listDbCRS.Count > 0)
                    {
                        DbCRS.AddToDB(dbConnection, listDbCRS);
                        return listDbCRS;
                    }
                }
            }
            return null;
        }
    }
    #endregion

    #region XmlImportHelper 座標 DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// 控除点の変換
        /// </summary>
        public static List<DbControlPoint> ConvertControlPoints(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, bool mode)
        {
            if (dbConnection != null && xmlDoc != null)
            {
                // Benchmarks and control points are both children of this single ControlPoints
                // element, which is located once and passed to both converters.
                XmlNode controlPointsNode = SelectSingleNode(xPath, namespaceMgr, xmlDoc);
        		if (controlPointsNode != null)
                {
                    List<DbBenchMark> listDbBenchMark = new List<DbBenchMark>();
                    // The benchmarks are written to the database when mode is true, but their list
                    // is discarded; only control points are returned to the caller.
                    ConvertBenchMark(dbConnection, namespaceMgr, controlPointsNode, mode);

                    List<DbControlPoint> listDbControlPoint = new List<DbControlPoint>();
                    return ConvertControlPoint(dbConnection, namespaceMgr, controlPointsNode, mode);
                }
            }
            return null;
        }

        /// <summary>
        /// 基本点の変換
        /// </summary>
        private static List<DbControlPoint> ConvertControlPoint(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode controlPointsNode, bool mode)
        {
            if (dbConnection != null && controlPointsNode != null)
            {
                // The XPath is relative to the ControlPoints node. The retry without the tsf
                // prefix covers files whose children carry no namespace.
                XmlNodeList nodeList = SelectNodes("tsf:ControlPoint", namespaceMgr, controlPointsNode);

                if (nodeList != null)
                {
                    List<DbControlPoint> listDbControlPoint = new List<DbControlPoint>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbControlPoint dbControlPoint = new DbControlPoint();

                        // The name is stored on the point-name control object, and the coordinate
                        // comes from XmlReadHelper.GetAttrCoordinate on the same node.
                        dbControlPoint.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "name");
                        dbControlPoint.CoordValue = XmlReadHelper.GetAttrCoordinate(node);
                        // Control points are recorded as design data, unlike measured points,
                        // which DbCoordinate_AddToDB stores with DataSource.Measure.
                        dbControlPoint.DataSource = DataSource.Design;
                        dbControlPoint.ClassName = XmlReadHelper.GetAttrString(node, "class", "");
                        dbControlPoint.Note = XmlReadHelper.GetAttrString(node, "note", "");

                        listDbControlPoint.Add(dbControlPoint);
                    }

                    if (listDbControlPoint != null && listDbControlPoint.Count > 0)
                    {
                        // With mode false, points are parsed and returned but nothing is written
                        // to the database.
                        if (mode)
                        {
                            DbControlPoint.AddToDB(dbConnection, listDbControlPoint);
                        }
                        return listDbControlPoint;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 基準点の変換
        /// </summary>
        private static List<DbBenchMark> ConvertBenchMark(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode controlPointsNode, bool mode)
        {
            if (dbConnection != null && controlPointsNode != null)
            {
                // BenchMark elements are read field for field the same way as ControlPoint
                // elements, but into DbBenchMark objects.
                XmlNodeList nodeList = SelectNodes("tsf:BenchMark", namespaceMgr, controlPointsNode);

                if (nodeList != null)
                {
                    List<DbBenchMark> listDbBenchMark = new List<DbBenchMark>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbBenchMark dbBenchMark = new DbBenchMark();

                        dbBenchMark.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "name");
                        dbBenchMark.CoordValue = XmlReadHelper.GetAttrCoordinate(node);
                        dbBenchMark.DataSource = DataSource.Design;
                        dbBenchMark.ClassName = XmlReadHelper.GetAttrString(node, "class", "");
                        dbBenchMark.Note = XmlReadHelper.GetAttrString(node, "note", "");

                        listDbBenchMark.Add(dbBenchMark);
                    }

                    if (listDbBenchMark != null && listDbBenchMark.Count > 0)
                    {
                        if (mode)
                        {
                            // Written only when mode is true. Otherwise the benchmarks are parsed,
                            // returned and discarded by the caller.
                            DbBenchMark.AddToDB(dbConnection, listDbBenchMark);
                        }
                        return listDbBenchMark;
                    }
                }
            }
            return null;
        }
    }
    #endregion

    #region XmlImportHelper 各種DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// Reads the road attributes, stores one DbRoad row and then converts every alignment under
        /// the road node. Returns false when the connection, document or path is missing, when no
        /// road node exists, or when an alignment insert fails.
        /// </summary>
        public static bool ConvertRoadGm(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, uint schemaInfo, string crsName, Distance intervalSub)
        {
            if (dbConnection != null && xmlDoc != null && !string.IsNullOrEmpty(xPath))
            {
                XmlNode roadGmNode = SelectSingleNode(xPath, namespaceMgr, xmlDoc);

                if (roadGmNode != null)
                {
                    DbRoad dbRoad = new DbRoad();

                    // RouteName and Classification are plain strings. DesignSpeed and
                    // TrafficVolume are read as integers by XmlReadHelper.GetAttrInt.
                    dbRoad.RouteName = XmlReadHelper.GetAttrString(roadGmNode, "RouteName");
                    dbRoad.Classification = XmlReadHelper.GetAttrString(roadGmNode, "Classification");
                    dbRoad.DesignSpeed = XmlReadHelper.GetAttrInt(roadGmNode, "DesignSpeed");
                    dbRoad.TrafficVolume = XmlReadHelper.GetAttrInt(roadGmNode, "TrafficVolume");
                    if (!string.IsNullOrEmpty(crsName))
                    {
                        // The CRS has to be in the database already; if the search finds nothing,
                        // indexing [0] throws.
                        dbRoad.CrsID = DbCRS.SearchDbByName(dbConnection, crsName)[0].CrsID;
                    }

                    dbRoad.AddToDB(dbConnection);
                    // The road row is committed before the alignments are converted, so a later
                    // false leaves it in the database.
                    return ConvertAlignment(dbConnection, namespaceMgr, roadGmNode, schemaInfo, intervalSub);
                }
            }
            return false;
        }

        /// <summary>
        /// Alignmentの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="roadGmNode"></param>
        /// <returns></returns>
        private static bool ConvertAlignment(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode roadGmNode, uint schemaInfo, Distance intervalSub)
        {
            if (dbConnection != null && roadGmNode != null)
            {
                // The path is relative to the road node, so only the alignments under this RoadGm
                // or GtrGm element are converted.
                XmlNodeList alignmentNodeList=SelectNodes("rgm:Alignments/rgm:Alignment", namespaceMgr, roadGmNode);
                if (alignmentNodeList != null)
                {
                    foreach (XmlNode alignmentNode in alignmentNodeList)
                    {
                        DbAlignment dbAlignment = new DbAlignment();
                        // The alignment name is the key that ConvertXSections and ConvertMsrPnts
                        // later search for in the database to attach sections and measurements to
                        // this alignment.
                        dbAlignment.Name = XmlReadHelper.GetAttrString(alignmentNode, "Name");
                        dbAlignment.Note = XmlReadHelper.GetAttrString(alignmentNode, "Note", "");

                        try
                        {
                            // AddToDB has to assign AlignmentID, which the horizontal and vertical
                            // conversions below use as their parent ID.
                            dbAlignment.AddToDB(dbConnection);
                        }
                        catch
                        {
                            // A failed alignment insert stops the loop; alignments already stored
                            // stay in the database.
                            return false;
                        }

                        // The alignment ID is reused below as the horizontal ID, so it has to be
                        // assigned during AddToDB.
                        ConvertHorizontalModule(dbConnection, namespaceMgr, alignmentNode, dbAlignment.AlignmentID, schemaInfo, intervalSub);
                        // Verticals are converted after the horizontal and hang off the alignment
                        // ID, not off the horizontal. XmlExceptions from either conversion are not
                        // caught here and reach the caller.
                        ConvertVertical(dbConnection, namespaceMgr, alignmentNode, dbAlignment.AlignmentID);
                    }
                }
                // True once the loop completes, including when the road has no alignments at all.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 平面線形モジュールの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="alignmentNode"></param>
        /// <param name="alignmentID"></param>
        private static void ConvertHorizontalModule(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode alignmentNode, int alignmentID, uint schemaInfo, Distance intervalSub)
        {
            XmlImportHelper.SchemaType schemaType = GetSchemaType(schemaInfo);

            // The alignment ID also serves as the horizontal ID and as the parent ID of brakes,
            // PIs and element points, so all of them share one value per alignment.
            int navigateAlignmentID = alignmentID;
            XmlNode horizontalNode = null;
            // horizontalNode is filled through ref. It is null when the alignment has no
            // Horizontal element, and ConvertHorizontal then returns null.
            DbHorizontal horizontal = ConvertHorizontal(dbConnection, namespaceMgr, alignmentNode, alignmentID, schemaInfo, intervalSub, ref horizontalNode);
            if (horizontal != null)
            {
                List<DbPI> listPI = null;
                List<DbElementPnt> listElementPnt = null;

                // Brakes are written before element points, and ConvertIntermediatePnt and
                // ConvertXSectionModule later read them back from the database by this ID.
                ConvertBrake(dbConnection, namespaceMgr, horizontalNode, navigateAlignmentID);
                // The order of PI and element-point conversion differs only by schema, and each
                // writes its own table; GmElement conversion needs both lists.
                if (schemaType == SchemaType.GTFormControlData)
                {
                    listElementPnt = ConvertElementPnt(dbConnection, namespaceMgr, horizontalNode, navigateAlignmentID);
                    listPI = ConvertPI(dbConnection, namespaceMgr, horizontalNode, navigateAlignmentID);
                }
                else
                {
                    listPI = ConvertPI(dbConnection, namespaceMgr, horizontalNode, navigateAlignmentID);
                    listElementPnt = ConvertElementPnt(dbConnection, namespaceMgr, horizontalNode, navigateAlignmentID);
                }
                    
                // GmElements need the element points to resolve their start and end names. Without
                // any element points no GmElement is converted and the tangent angle stays as
                // first written.
                if (listElementPnt != null)
                {
                    List<DbGmElement> listGmElement = ConvertGmElement(dbConnection, namespaceMgr, horizontalNode, horizontal, listElementPnt, listPI);
                    if (listGmElement != null && listGmElement.Count > 0)
                    {
                        // The horizontal's tangent angle is taken from the first element, so the
                        // row is written once in ConvertHorizontal and updated here.
                        horizontal.TangentAngle = listGmElement[0].TangentAngle;
                        horizontal.UpdateToDB(dbConnection);
                    }
                }
            }

            if (schemaType == SchemaType.GTFormControlData)
            {
                // Runs even when no Horizontal element exists; then horizontal is null and the
                // method returns without doing anything.
                ConvertIntermediatePnt(dbConnection, namespaceMgr, horizontalNode, horizontal);
            }
        }

        /// <summary>
        /// 平面線形の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="alignmentNode"></param>
        /// <param name="alignmentID"></param>
        /// <returns></returns>
        private static DbHorizontal ConvertHorizontal(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode alignmentNode, int alignmentID, uint schemaInfo, Distance intervalSub, ref XmlNode horizontalNode)
        {
            if (dbConnection != null && alignmentNode != null)
            {
                horizontalNode = SelectSingleNode("rgm:Horizontal", namespaceMgr, alignmentNode);
                if (horizontalNode != null)
                {
                    XmlImportHelper.SchemaType schemaType = GetSchemaType(schemaInfo);

                    int navigateAlignmentID = alignmentID;
                    DbHorizontal horizontal = new DbHorizontal();
                    // The horizontal shares its ID with its alignment, so lookups by alignment ID,
                    // as in ConvertXSectionModule, find it.
                    horizontal.HorizontalID = navigateAlignmentID;
                    horizontal.Name = XmlReadHelper.GetAttrString(horizontalNode, "Name");
                    // Start and end are each given as a station number plus an added distance. The
                    // cumulative distance and the length are read as distances.
                    horizontal.StartStationNO = XmlReadHelper.GetAttrInt(horizontalNode, "StartStationNO");
                    horizontal.StartAddDist = XmlReadHelper.GetAttrDistance(horizontalNode, "StartAddDist");
                    horizontal.CumulativeDist = XmlReadHelper.GetAttrDistance(horizontalNode, "CumulativeDist");
                    horizontal.EndStationNO = XmlReadHelper.GetAttrInt(horizontalNode, "EndStationNO");
                    horizontal.EndAddDist = XmlReadHelper.GetAttrDistance(horizontalNode, "EndAddDist");
                    horizontal.Length = XmlReadHelper.GetAttrDistance(horizontalNode, "Length");

                    // GT files have no Method attribute and are always treated as element-based,
                    // so the IP-method check in ConvertGmElement never applies to them.
                    horizontal.Method = (schemaType == SchemaType.GTFormControlData) ? HorizontalMethod.Element : XmlReadHelper.GetAttrHorizontalMethod(horizontalNode, "Method");

                    horizontal.Note = XmlReadHelper.GetAttrString(horizontalNode, "Note", "");

                    // Interval is optional. Without it neither interval field is set, and the
                    // caller's intervalSub is not applied either.
                    XmlNode node = SelectSingleNode("rgm:StationEquation/rgm:Interval", namespaceMgr, horizontalNode);
                    if (node != null)
                    {
                        horizontal.IntervalMain = XmlReadHelper.GetAttrDistance(node, "Main");
                        horizontal.IntervalSub = XmlReadHelper.GetAttrDistance(node, "Sub");

                        // A caller-supplied sub interval fills in only when the file gives none;
                        // it never overrides the file's value.
                        if (intervalSub.HasValue)
                        {
                            if (!horizontal.IntervalSub.HasValue)
                            {
                                horizontal.IntervalSub = intervalSub;
                            }
                        }
                    }

                    // Marks the horizontal as fixed design data rather than user input.
                    horizontal.InputStat = InputStat.Fixed;

                    horizontal.AddToDB(dbConnection);

                    // The returned object keeps its HorizontalID and CumulativeDist, which
                    // ConvertGmElement uses to number and position the elements.
                    return horizontal;
                }
            }
            return null;
        }

        /// <summary>
        /// 重複ブレークの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="horizontalNode"></param>
        /// <param name="horizontalID"></param>
        private static List<DbBrake> ConvertBrake(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode horizontalNode, int horizontalID)
        {
            if (dbConnection != null && horizontalNode != null)
            {
                // Each Brake under StationEquation stores the station number and added distance
                // before and after it, together with its cumulative distance.
                XmlNodeList nodeList = SelectNodes("rgm:StationEquation/rgm:Brake", namespaceMgr, horizontalNode);

                if (nodeList != null)
                {
                    List<DbBrake> listDbBrake = new List<DbBrake>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbBrake dbBrake = new DbBrake();
                        // Linked by the alignment ID that was passed in, which is also the
                        // horizontal ID.
                        dbBrake.HorizontalID = horizontalID;

						dbBrake.BeforStationNO = XmlReadHelper.GetAttrInt(node, "BeforeStationNO");
						dbBrake.BeforAddDist = XmlReadHelper.GetAttrDistance(node, "BeforeAddDist");
                        dbBrake.CumulativeDist = XmlReadHelper.GetAttrDistance(node, "CumulativeDist");
						dbBrake.AfterStationNO = XmlReadHelper.GetAttrInt(node, "AfterStationNO");
						dbBrake.AfterAddDist = XmlReadHelper.GetAttrDistance(node, "AfterAddDist");

                        listDbBrake.Add(dbBrake);
                    }

                    if (listDbBrake != null && listDbBrake.Count > 0)
                    {
                        // 重複ブレークのDBへの書き込み
                        DbBrake.AddToDB(dbConnection, listDbBrake);
                        return listDbBrake;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// PIの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="horizontalNode"></param>
        /// <param name="horizontalID"></param>
        private static List<DbPI> ConvertPI(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode horizontalNode, int horizontalID)
        {
            if (dbConnection != null && horizontalNode != null)
            {
                // PIs are read from the PIs container under Horizontal, in file order.
                XmlNodeList nodeList = SelectNodes("rgm:PIs/rgm:PI", namespaceMgr, horizontalNode);

                if (nodeList != null)
                {
                    List<DbPI> listDbPi = new List<DbPI>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbPI dbPi = new DbPI();
                        dbPi.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "Name");
                        dbPi.CoordValue = XmlReadHelper.GetAttrCoordinate(node);
                        dbPi.DataSource = DataSource.Design;

                        dbPi.HorizontalID = horizontalID;
                        // Every PI read from the file is typed Normal. No type attribute is read
                        // from the XML.
                        dbPi.IPType = IPType.Normal;
                        dbPi.Note = XmlReadHelper.GetAttrString(node, "Note", "");

                        listDbPi.Add(dbPi);
                    }

                    if (listDbPi != null && listDbPi.Count > 0)
                    {
                        // Written before ConvertGmElement runs so that each PI's PI_ID is
                        // available for an element's RefPI link.
                        DbPI.AddToDB(dbConnection, listDbPi);
                        return listDbPi;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ElementPointの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="horizontalNode"></param>
        /// <param name="horizontalID"></param>
        private static List<DbElementPnt> ConvertElementPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode horizontalNode, int horizontalID)
        {
            if (dbConnection != null && horizontalNode != null)
            {
                // Element points are read from the ElementPnts container, and ConvertGmElement
                // resolves element endpoints by these names.
                XmlNodeList nodeList = SelectNodes("rgm:ElementPnts/rgm:ElementPnt", namespaceMgr, horizontalNode);

                if (nodeList != null)
                {
                    List<DbElementPnt> listDbElemPnt = new List<DbElementPnt>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbElementPnt dbElemPnt = new DbElementPnt();
                        dbElemPnt.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "Name");
                        dbElemPnt.CoordValue = XmlReadHelper.GetAttrCoordinate(node);
                        dbElemPnt.DataSource = DataSource.Design;

                        dbElemPnt.HorizontalID = horizontalID;
                        dbElemPnt.Note = XmlReadHelper.GetAttrString(node, "Note", "");

                        listDbElemPnt.Add(dbElemPnt);
                    }

                    if (listDbElemPnt != null && listDbElemPnt.Count > 0)
                    {
                        // Written before the elements so that ElementPntID exists for StartPntID
                        // and EndPntID.
                        DbElementPnt.AddToDB(dbConnection, listDbElemPnt);
                        return listDbElemPnt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// GmElementの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="horizontalNode"></param>
        /// <param name="horizontal"></param>
        /// <param name="elemPntList"></param>
        /// <param name="listIP"></param>
        private static List<DbGmElement> ConvertGmElement(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode horizontalNode, DbHorizontal horizontal, List<DbElementPnt> elemPntList, List<DbPI> listIP)
        {
            // GmElement nodes are direct children of Horizontal. Their file order fixes their
            // cumulative distances, since each element starts where the previous one ended.
            XmlNodeList nodeList = SelectNodes("rgm:GmElement", namespaceMgr, horizontalNode);

            if (nodeList != null)
            {
                List<DbGmElement> listDbgmElement = new List<DbGmElement>();
                // Each element starts where the previous one ended; for example a horizontal at
                // 100.0 with elements of 50.0 and 30.0 gives starts of 100.0, 150.0 and 180.0.
                Distance cumulativeDist = horizontal.CumulativeDist;

                foreach (XmlNode node in nodeList)
                {
                    DbGmElement dbGmElement = new DbGmElement();
                    dbGmElement.HorizontalID = horizontal.HorizontalID;
                    dbGmElement.CumulativeDist = cumulativeDist;
                    dbGmElement.ElementName = XmlReadHelper.GetAttrString(node, "Name");
                    string startElementPnt = XmlReadHelper.GetAttrString(node, "StartElementPnt");
                    // Names are matched only among points of this same horizontal, so the same
                    // name on another alignment does not resolve here.
                    DbElementPnt dbElemPnt = DbElementPnt_SeachByName(elemPntList, horizontal, startElementPnt);
                    if (dbElemPnt == null)
                    {
                        // The format string has an unmatched closing brace, so string.Format
                        // throws FormatException here instead of the intended XmlException.
                        throw new XmlException(string.Format("No StartElementPnt '{0}' GmElement '{1}'}'", startElementPnt, dbGmElement.ElementName));
                    }
                    // The element stores the IDs of its end points, so the points must already
                    // have been stored by ConvertElementPnt.
                    dbGmElement.StartPntID = dbElemPnt.ElementPntID;

                    string endElementPnt = XmlReadHelper.GetAttrString(node, "EndElementPnt");
                    DbElementPnt dbElemPntEnd = DbElementPnt_SeachByName(elemPntList, horizontal, endElementPnt);
                    if (dbElemPntEnd == null)
                    {
                        throw new XmlException(string.Format("No EndElementPnt '{0}' GmElement '{1}'}'", endElementPnt, dbGmElement.ElementName));
                    }
                    dbGmElement.EndPntID = dbElemPntEnd.ElementPntID;

                    // An element whose start and end point are the same point is rejected as
                    // having zero extent.
                    if (startElementPnt == endElementPnt)
                    {
                        throw new XmlException(string.Format("No element between '{0}' - '{1}'", dbElemPnt.PointCtrl.PointName, dbElemPntEnd.PointCtrl.PointName));
                    }

                    string refPI = XmlReadHelper.GetAttrString(node, "RefPI");          // 要素の参照点名
                    if (!string.IsNullOrEmpty(refPI))
                    {
                        // Only the first PI with that name on this horizontal is used. A RefPI
                        // that names no PI throws.
                        List<DbPI> list = DbPI_SearchDbByName(listIP, horizontal.HorizontalID, refPI);
                        if (list != null && list.Count > 0)
                        {
                            dbGmElement.PI_ID = list[0].PI_ID;
                        }
                        else
                        {
                            throw new XmlException(string.Format("No reference PI '{0}'", refPI));
                        }
                    }
                    else if (horizontal.Method == HorizontalMethod.IP)
                    {
                        // IP法なのに参照点無しの場合
                        throw new XmlException("No reference PI.");
                    }

                    // The geometry type is taken from the element's first child, so a leading
                    // comment or whitespace node leads to "Illegal element.".
                    SetGmElement(node.FirstChild, dbElemPnt, dbElemPntEnd, ref dbGmElement);

                    listDbgmElement.Add(dbGmElement);
                    // 次の要素の追加距離
                    cumulativeDist += dbGmElement.Length;
                }

                if (listDbgmElement != null && listDbgmElement.Count > 0)
                {
                    // Elements are written in one call only after every element has parsed. A
                    // throw on any element writes none of them.
                    DbGmElement.AddToDB(dbConnection, listDbgmElement);
                    return listDbgmElement;
                }
            }
            return null;
        }

        /// <summary>
        /// ElementPntの検索
        /// </summary>
        /// <param name="elemPntList"></param>
        /// <param name="horizontal"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static DbElementPnt DbElementPnt_SeachByName(List<DbElementPnt> elemPntList, DbHorizontal horizontal, string data)
        {
            // Returns null when the name is empty, so an element without StartElementPnt or
            // EndElementPnt fails the caller's null check.
            if (horizontal != null && elemPntList != null && !string.IsNullOrEmpty(data))
            {
                return elemPntList.Find(delegate (DbElementPnt pnt) 
                    { 
                        return ((data == pnt.PointCtrl.PointName) && (pnt.HorizontalID == horizontal.HorizontalID)); 
                    });
            }
            return null;
        }


        /// <summary>
        /// PIの検索（List）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="horizontalID"></param>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static List<DbPI> DbPI_SearchDbByName(List<DbPI> list, int horizontalID, string pointName)
        {
            if (list != null && !string.IsNullOrEmpty(pointName))
            {
                // All matches are returned, and ConvertGmElement takes the first.
                return list.FindAll(delegate(DbPI input) 
                                    { 
                                        return (input.PointCtrl.PointName == pointName && (input.HorizontalID == horizontalID)); 
                                    });
            }
            return null;
        }

        /// <summary>
        /// 要素属性の取得
        /// </summary>
        /// <param name="child"></param>
        /// <param name="startPnt"></param>
        /// <param name="endPnt"></param>
        /// <param name="gmElem"></param>
        /// <returns></returns>
        private static bool SetGmElement(XmlNode child, DbElementPnt startPnt, DbElementPnt endPnt, ref DbGmElement gmElem)
        {
            if (child != null && startPnt != null && endPnt != null && gmElem != null)
            {
                // LineName comes from the geometry child. LengthExport records whether the file
                // gave an explicit Length, separately from the length computed below.
                gmElem.LineName = XmlReadHelper.GetAttrString(child, "Name");
                Distance length = XmlReadHelper.GetAttrDistance(child, "Length");
                gmElem.LengthExport = length.HasValue;

                // LocalName ignores the prefix, so prefixed and unprefixed geometry children reach
                // the same case.
                switch (child.LocalName)
                {
                    case "Line":
                        // 直線
                        StraightLine line = new StraightLine(child);
                        // The line parameters are computed from the two end coordinates together
                        // with the attributes read by the constructor. LineType and Length are
                        // then taken from the line object.
                        line.CalcLineParameters(startPnt.CoordValue, endPnt.CoordValue);
                        gmElem.LineType = line.LineType;
                        gmElem.Length = line.Length;
                        // The tangent is computed at parameter 0, the element's start, and stored
                        // both on the geometry object and in the record.
                        gmElem.TangentAngle = line.TangentLineAngle = line.CalcTangentLineAngle(startPnt.CoordValue, endPnt.CoordValue, 0);
                        break;

                    case "Curve":
                        // 曲線
                        CurveLine curve = new CurveLine(child);
                        curve.CalcLineParameters(startPnt.CoordValue, endPnt.CoordValue);
                        gmElem.LineType = curve.LineType;
                        gmElem.Direction = curve.Direction;
                        // A curve stores its radius in R1 and leaves R2 and A untouched.
                        gmElem.R1 = curve.Radius;
                        gmElem.Length = curve.Length;
                        gmElem.TangentAngle = curve.TangentLineAngle = curve.CalcTangentLineAngle(startPnt.CoordValue, endPnt.CoordValue, 0);
                        break;

                    case "Clothoid":
                        // クロソイド
                        ClothoidCurveLine clothoid = new ClothoidCurveLine(child);
                        clothoid.CalcLineParameters(startPnt.CoordValue, endPnt.CoordValue);
                        gmElem.LineType = clothoid.LineType;
                        gmElem.Direction = clothoid.Direction;
                        // A clothoid stores its start radius in R1, its end radius in R2 and its
                        // parameter in A.
                        gmElem.R1 = clothoid.StartRadius;
                        gmElem.R2 = clothoid.EndRadius;
                        gmElem.A = clothoid.A;
                        gmElem.Length = clothoid.Length;
                        gmElem.TangentAngle = clothoid.TangentLineAngle = clothoid.CalcTangentLineAngle(startPnt.CoordValue, endPnt.CoordValue, 0);
                        break;

                    default:
                        throw new XmlException("Illegal element.");
                }
                // True only when all inputs were present and the element type was recognised. The
                // caller does not check the result.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 任意点の変換
        /// </summary>
        private static List<DbIntermediatePnt> ConvertIntermediatePnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode horizontalNode, DbHorizontal horizontal)
        {
            // Reached only for GT files, and only when a horizontal was stored for this alignment.
            if (dbConnection != null && horizontalNode != null && horizontal != null)
            {
            	// ブレーク取得
            	List<DbBrake> listBrake = DbBrake.GetBrakeListFromDB(dbConnection, horizontal.HorizontalID);

                XmlNodeList nodeList = SelectNodes("rgm:IntermediatePnts/rgm:IntermediatePnt", namespaceMgr, horizontalNode);

                if (nodeList != null)
                {
                    List<DbIntermediatePnt> listDbIntermediate = new List<DbIntermediatePnt>();
                    foreach (XmlNode node in nodeList)
                    {
                    	// Only Name and CumulativeDist are read from each IntermediatePnt node.
                    	Distance cmlDist = XmlReadHelper.GetAttrDistance(node, "CumulativeDist");
                    	
                        DbIntermediatePnt dbIntermediate = new DbIntermediatePnt();
                        dbIntermediate.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "Name");
                        // Intermediate points lie on the centreline; they get an empty coordinate
                        // and an empty tangent, and only their distance is taken from the file.
                        dbIntermediate.CoordValue = new Coordinate();			// 中心線上
                        dbIntermediate.DataSource = DataSource.Design;

                        dbIntermediate.HorizontalID = horizontal.HorizontalID;

                        dbIntermediate.CumulativeDist = cmlDist;
                        dbIntermediate.TangentAngle = Angle.DataEmpty;	// 接線方向角

                        listDbIntermediate.Add(dbIntermediate);
                    }

                    if (listDbIntermediate != null && listDbIntermediate.Count > 0)
                    {
                        // All intermediate points of the horizontal are written in one call.
                        DbIntermediatePnt.AddToDB(dbConnection, listDbIntermediate);
                        return listDbIntermediate;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 縦断線形の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="alignmentNode"></param>
        /// <param name="alignmentID"></param>
        /// <returns></returns>
        private static List<DbPVIPnt> ConvertVertical(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode alignmentNode, int alignmentID)
        {
            if (dbConnection != null && alignmentNode != null)
            {
                // An alignment may hold several Vertical elements. Each becomes its own row with
                // its own PVIs.
                XmlNodeList nodeList = SelectNodes("rgm:Vertical", namespaceMgr, alignmentNode);

                if (nodeList != null)
                {
                    List<DbPVIPnt> listDbPVIPnt = new List<DbPVIPnt>();

                    foreach (XmlNode node in nodeList)
                    {
                        DbVertical dbVertical = new DbVertical();
                        dbVertical.AlignmentID = alignmentID;

                        dbVertical.Name = XmlReadHelper.GetAttrString(node, "Name");
                        dbVertical.CumulativeDist = XmlReadHelper.GetAttrDistance(node, "CumulativeDist");
                        dbVertical.Length = XmlReadHelper.GetAttrDistance(node, "Length");
                        dbVertical.Note = XmlReadHelper.GetAttrString(node, "Note", "");

                        // 縦断線形のDBへの書き込み
                        dbVertical.AddToDB(dbConnection);
                        // The PVIs need the VerticalID assigned by the insert above, so the
                        // vertical is written before its points.
                        List<DbPVIPnt> listPVI = ConvertPVIPnt(dbConnection, namespaceMgr, node, dbVertical.VerticalID);
                        if (listPVI != null)
                        {
                            listDbPVIPnt.AddRange(listPVI);
                        }
                    }
                    // The returned list joins the PVIs of all verticals. It is empty rather than
                    // null when none of them has PVIs.
                    return listDbPVIPnt;
                }
            }
            return null;
        }

        /// <summary>
        /// PVI点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="verticalNode"></param>
        /// <param name="verticalID"></param>
        /// <returns></returns>
        private static List<DbPVIPnt> ConvertPVIPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode verticalNode, int verticalID)
        {
            if (dbConnection != null && verticalNode != null)
            {
                XmlNodeList nodeList = SelectNodes("rgm:PVI", namespaceMgr, verticalNode);

                if (nodeList != null)
            	{
                    // Points are read from each PVI's first child; a PVI without a child is
                    // skipped.
                    List<DbPVIPnt> listDbPviPnt = new List<DbPVIPnt>(nodeList.Count);

                    foreach (XmlNode node in nodeList)
                    {
                        DbPVIPnt dbPviPnt = new DbPVIPnt();
                        dbPviPnt.VerticalID = verticalID;
                        // PVIType decides below whether VCL or VCR must be present.
                        dbPviPnt.PVItype = XmlReadHelper.GetAttrVerticalPviType(node, "PVIType");

                        XmlNode child = node.FirstChild;
                        if (child != null)
                        {
                            // The position attributes are on the PVI's first child, not on the PVI
                            // itself. The child's E attribute becomes PH, the height at the PVI.
                            dbPviPnt.CumulativeDist = XmlReadHelper.GetAttrDistance(child, "CumulativeDist");
                            dbPviPnt.PH = XmlReadHelper.GetAttrDistance(child, "E");
                            dbPviPnt.VCR = XmlReadHelper.GetAttrDistance(child, "VCR");
                            dbPviPnt.VCL = XmlReadHelper.GetAttrDistance(child, "VCL");

                            // VCLExport records whether the file supplied VCL before any computed
                            // value fills it in below.
                            dbPviPnt.VCLExport = dbPviPnt.VCL.HasValue;

                            if (dbPviPnt.PVItype == VerticalPviType.IntermediatePoint)
                            {
                                // Intermediate PVIs must define at least one of VCL or VCR; start
                                // and end PVIs need neither.
                                if (!dbPviPnt.VCL.HasValue && !dbPviPnt.VCR.HasValue)	// VCL, VCRは１つ以上は定義されていることが前提
                                {
                                    throw new XmlException("PVIPnt : VCL and VCR are undefined.");
                                }
                            }
                            
                            // Only PVIs with a child element reach this list, so the neighbour
                            // indices used below count only those.
                            listDbPviPnt.Add(dbPviPnt);
                        }
                    }
                    if (listDbPviPnt != null && listDbPviPnt.Count > 0)
                    {
                        // VCLの算出
                        listDbPviPnt.Sort(DbPVIPnt.CompareByCumulativeDist);
                        listDbPviPnt.Sort(DbPVIPnt.CompareByCumulativeDist);

                        // The first and last PVI are skipped because each lacks one of the
                        // neighbours needed for a grade.
                        for (int i = 1; i < (listDbPviPnt.Count - 1); i++)
                        {
                            // A VCL supplied in the file is kept. Only missing ones are derived
                            // from VCR and the two grades.
                            if (!(listDbPviPnt[i].VCL.HasValue))
                            {
                                // Grade in is rise over run from the previous PVI; two PVIs at the
                                // same distance give an infinite or NaN grade.
                                double prevDerivative =
                                    
                                    (double)((listDbPviPnt[i].PH - listDbPviPnt[i-1].PH) / (listDbPviPnt[i].CumulativeDist - listDbPviPnt[i-1].CumulativeDist));

                                double nextDerivative =

                                    (double)((listDbPviPnt[i+1].PH - listDbPviPnt[i].PH) / (listDbPviPnt[i+1].CumulativeDist - listDbPviPnt[i].CumulativeDist));

                                // NaN from 0/0 is not infinite and passes into the formula below.
                                if (double.IsInfinity(prevDerivative) || double.IsInfinity(nextDerivative))
                                {
                                    listDbPviPnt[i].VCL = Distance.DataEmpty;
                                }
                                else
                                {
                                    // Missing VCL is derived as |VCR x (g2 - g1)|, since the 2 and
                                    // the /2 cancel; for example VCR 1000, g1 = 0.02 and g2 =
                                    // -0.01 give VCL 30.
                                    listDbPviPnt[i].VCL = (Distance)Math.Abs((double)(2 * listDbPviPnt[i].VCR * (nextDerivative - prevDerivative) / 2));
                                }
                            }
                        }

                        // All PVIs, including computed VCLs, are written in one call after the
                        // loop.
                        DbPVIPnt.AddToDB(dbConnection, listDbPviPnt);
                        return listDbPviPnt;
                    }
                }
            }
            return null;
        }
    }
    #endregion

    #region XmlImportHelper 通過断面 DB入力系のメソッド
    public partial class XmlImportHelper
    {
        /// <summary>
        /// 通過断面の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        public static void ConvertXSections(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, uint schemaInfo)
        {
            if (dbConnection != null && xmlDoc != null)
            {
                // Each XSections element is handled on its own, with its own section list,
                // templates, section types and attribute analysis.
                XmlNodeList xSectionsNodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);
                // Reference points come only from the TSFormControlData/Pnt path, or Pnt without
                // prefix, so GT files normally get none.
                List<DbXSectionRefPnt> listPnt = ConvertPnt(dbConnection, namespaceMgr, xmlDoc);

                // SelectNodes on an XmlDocument returns an empty list rather than null when
                // nothing matches, so the loop runs zero times.
                foreach (XmlNode xSectionsNode in xSectionsNodeList)
                {
                    // Throws when refAlign or refVertical names nothing in the database, which
                    // stops the whole cross-section conversion.
                    DbXSections xSections = ConvertXSections(dbConnection, xSectionsNode);
                    if (xSections != null)
                    {
                        ConvertXSectionModule(dbConnection, namespaceMgr, xSectionsNode, xSections, listPnt, schemaInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 通過断面モジュールの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectionsNode"></param>
        /// <param name="xSections"></param>
        /// <param name="listRefPnt"></param>
        /// <param name="schemaInfo"></param>
        private static void ConvertXSectionModule(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode xSectionsNode, DbXSections xSections, List<DbXSectionRefPnt> listRefPnt, uint schemaInfo)
        {
            if (dbConnection != null && xSectionsNode != null && xSections != null)
            {
                // The horizontal shares its ID with the alignment, so the alignment ID is passed
                // here as the horizontal ID.
                DbHorizontal horizontal = DbHorizontal.SearchDB(dbConnection, xSections.AlignmentID);

            	List<DbBrake> listBrake = DbBrake.GetBrakeListFromDB(dbConnection, xSections.AlignmentID);	// ブレークリスト
                
                // Holds the in-memory state shared by the build-form converters for this XSections
                // only. It is emptied at the end of this method.
                XSectionListData xSectionListData = new XSectionListData();

                SchemaType schemaType;
                uint schemaVersion = 0;
                // The version is needed below to choose between the pre-3.0 per-build-form path
                // and the 3.0+ shared-list path for controlled points.
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

                #region 属性解析
                if (schemaType == SchemaType.TSFormControlData)
                {
                    // Controlled-point records are collected up front so each composed point can
                    // be flagged Controled when it is created.
                    xSectionListData.AddRange(AnalyzeFormCtrlTargetPnt(namespaceMgr, xSectionsNode, schemaVersion));
                }

                // Attributes are worked out across all sections before any build form is stored,
                // because Start, End and Intermediate depend on the neighbouring sections.
                xSectionListData.AddRange(AnalyzeBuildFormAttributes(namespaceMgr, xSectionsNode, schemaInfo));
                #endregion

                XmlNode changedXSection = null;
                Distance befCmlDist = Distance.DataEmpty;
                // Every child node is visited, not only XSection. A child whose cumulativeDist has
                // no value is skipped inside ConvertXSectionBuildForm.
                foreach (XmlNode xmlNode in xSectionsNode.ChildNodes)
                {
                    #region 断面変化点の素掘線を設ける場合の仕様対応

                    Distance cumulativeDist = XmlReadHelper.GetAttrDistance(xmlNode, "cumulativeDist");
                    NumberPoint numberPoint = new NumberPoint(horizontal, listBrake);
                    // Converts the distance into a station number and an offset; a zero offset
                    // means the section sits exactly on a station.
                    numberPoint.CalcStationNo(cumulativeDist);
                    // DesignChange is combined with either FixedPointNo or CalculatePointNo
                    // depending on whether the section falls on a whole station.
                    int xSectionAttribute = (int)XSectionAttribute.DesignChange + ((numberPoint.AddDist == 0) ? (int)XSectionAttribute.FixedPointNo : (int)XSectionAttribute.CalculatePointNo);

                    // 断面変化フラグを持っているものは記憶しておく（最初の断面と、前の断面と同じ測点にあるものは除く）
                    if (XmlReadHelper.GetAttrBool(xmlNode, "xSectChg") && befCmlDist.HasValue && cumulativeDist != befCmlDist)
                    {
                        // Example: sections at 20.0, 40.0 with xSectChg, then 40.0 plain. The
                        // change section is held, the plain 40.0 is stored first, and the held one
                        // follows at 40.0. If the plain 40.0 came first, the change section would
                        // be stored at once and merged.
                        changedXSection = xmlNode;
                    }
                    else
                    {
                        // The current section is stored first, so a held change section released
                        // below merges into the row this call created.
                        ConvertXSectionBuildForm(dbConnection, namespaceMgr, xmlNode, xSections.XSectionsID, cumulativeDist, xSectionAttribute, listRefPnt, schemaInfo, ref xSectionListData);
                        if (changedXSection != null)
                        {
                            // The held-back change section is stored at the following section's
                            // distance, so both merge into one DbXSection through the distance
                            // match.
                            ConvertXSectionBuildForm(dbConnection, namespaceMgr, changedXSection, xSections.XSectionsID, cumulativeDist, xSectionAttribute, listRefPnt, schemaInfo, ref xSectionListData);
                            changedXSection = null;     // 記憶しておいたデータはクリアする。
                        }
                    }
                    #endregion

                    // Updated for every child, held or not, so the next comparison is always
                    // against the node just before it.
                    befCmlDist = cumulativeDist;
                }

                // From version 3.0 on, controlled points are listed once per XSections and
                // converted after all build forms exist; earlier versions are handled per build
                // form.
                if (schemaType == SchemaType.TSFormControlData && schemaVersion > (uint)300)
                {
                    ConvertFormCtrlTarget_V40(dbConnection, namespaceMgr, xSectionsNode, xSections.XSectionsID, xSectionListData.ListXSection, xSectionListData.ListComposedPnt);
                }

                // Only this call's collections are released; the database rows stay.
                xSectionListData.Clear();
            }
        }

        /// <summary>
        /// 通過断面情報の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectNode"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="attributes"></param>
        /// <param name="listRefPnt"></param>
        /// <param name="xSectionListData"></param>
        /// <returns></returns>
        private static DbXSection ConvertXSectionBuildForm(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode xSectNode, int xSectionsID, Distance cumulativeDist, int attributes, List<DbXSectionRefPnt> listRefPnt, uint schemaInfo, ref XSectionListData xSectionListData)
        {
            // nullチェック
            if (dbConnection != null && xSectNode != null && cumulativeDist.HasValue)
            {
                // The list built up so far lets a second node at the same distance update the
                // existing section instead of inserting a duplicate.
                DbXSection xSection = ConvertXSection(dbConnection, xSectNode, xSectionsID, cumulativeDist, attributes, listRefPnt, xSectionListData.ListXSection);

                if (xSection != null)
                {
                    xSectionListData.Add(xSection);     // データリストに追加 
                    // Build forms of this node are attached to the returned section, whether it
                    // was just created or merged into an existing one.
                    ConvertBuildFormModule(dbConnection, namespaceMgr, xSectNode, xSection, schemaInfo, ref xSectionListData);

                    return xSection;
                }
            }
            return null;
        }

        /// <summary>
        /// 出来形帳票モジュールの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectNode"></param>
        /// <param name="xSection"></param>
        /// <param name="schemaInfo"></param>
        /// <param name="xSectionListData"></param>
        /// <returns></returns>
        private static bool ConvertBuildFormModule(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode xSectNode, DbXSection xSection, uint schemaInfo, ref XSectionListData xSectionListData)
        {
            if (dbConnection != null && xSectNode != null && xSection != null)
            {
                SchemaType schemaType;
                uint schemaVersion = 0;
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

                // Every child other than an ExistingBuildForm is converted as a build form, each
                // with its own template, section type and composed points.
                foreach (XmlNode childNode in xSectNode.ChildNodes)
                {
                    // A name-based check, so any child whose name contains ExistingBuildForm goes
                    // this way regardless of namespace.
                    if (childNode.Name.Contains("ExistingBuildForm"))
                    {
                        // 既設入力点
                        ConvertExistingBuildForm(dbConnection, namespaceMgr, childNode, xSection);
                    }
                    else
                    {
                        // Identical templates are reused through the key in xSectionListData, so
                        // sections with the same layout share one template row.
                        DbBuildFormTemplate template = ConvertBuildFormTemplate(dbConnection, namespaceMgr, childNode, xSection.XSectionsID, schemaInfo, ref xSectionListData);

                        // Section types are deduplicated by name within this XSections.
                        DbXSectType xSectionType = ConvertXSectType(dbConnection, childNode, xSection, xSectionListData.ListXSectType);
                        // A null type is ignored by Add. ConvertXSectType returns null only when
                        // one of its inputs is missing.
                        xSectionListData.Add(xSectionType);

                        // The analysis results are passed so that the build form gets its Start,
                        // End, Intermediate and Change bits when it is inserted.
                        DbBuildForm buildForm = ConvertBuildForm(dbConnection, namespaceMgr, childNode, xSection, template, xSectionType, xSectionListData.ListBuildFormAnalyzeData, schemaInfo);
                        xSectionListData.Add(buildForm);

                        if (buildForm != null)
                        {
                            // The section's distance is passed because the controlled-point
                            // records are matched on distance, build form name and code.
                            List<DbComposedPnt> listCmpPnt = ConvertComposedPnt(dbConnection, namespaceMgr, buildForm, childNode, xSectionListData.ListTemplatePnt, xSection.CumulativeDist, xSectionListData.ListComposedPntControl, schemaInfo);
                            xSectionListData.AddRange(listCmpPnt);
                                                       
                            // Versions below 3.0 hold controlled points on each build form; newer
                            // ones are handled later in ConvertFormCtrlTarget_V40.
                            if (schemaVersion < (uint)300)
                            {
                                // 路体形状データ管理点の設定
                                if (schemaType == SchemaType.TSFormControlData)
                                {
                                    ConvertFormCtrlTarget_V20(dbConnection, namespaceMgr, childNode, buildForm, listCmpPnt);
                                    
                                }
                                else
                                {
                                    // Files without explicit controlled points, which are the
                                    // non-TS ones here, get generated pairs of adjacent points.
                                    ConvertFormCtrlTarget(dbConnection, buildForm, listCmpPnt);

                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通過断面の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectionsNode"></param>
        /// <returns></returns>
        private static DbXSections ConvertXSections(DBConnection dbConnection, XmlNode xSectionsNode)
        {
            if (dbConnection != null && xSectionsNode != null)
            {
                DbAlignment alignment = null;
                DbVertical vertical = null;

				// 型計画線形名
                string alignment_Value = XmlReadHelper.GetAttrString(xSectionsNode, "refAlign");
                // An empty refAlign skips the search, and alignment stays null.
                if (!string.IsNullOrEmpty(alignment_Value))
                {
                    // Only the first alignment with that name is used when several share it.
                    List<DbAlignment> list1 = DbAlignment.SearchDbByName(dbConnection, alignment_Value);
                    if (list1 != null && list1.Count > 0)
                    {
                        alignment = list1[0];
                    }
                    else
                    {
                        throw new XmlException("XSections No refAlign.");
                    }
                }

				// 型計画縦断名
                string vertical_Value = XmlReadHelper.GetAttrString(xSectionsNode, "refVertical");
                if (!string.IsNullOrEmpty(vertical_Value) && alignment != null)
                {
                    // The vertical is searched within the found alignment only, so the same
                    // vertical name under another alignment does not match.
                    List<DbVertical> list2 = DbVertical.SearchDbByName(dbConnection, alignment.AlignmentID, vertical_Value);
                    if (list2 != null && list2.Count > 0)
                    {
                        vertical = list2[0];
                    }
                    else
                    {
                        throw new XmlException("XSections No refVertical.");
                    }
                }

                // The vertical is searched under the alignment's ID, so this mismatch cannot occur
                // when both are found.
                if (alignment != null && vertical != null && alignment.AlignmentID != vertical.AlignmentID)
                {
                    throw new XmlException("XSections Illegal refAlign.");
                }

                DbXSections xsections = new DbXSections();
                // refAlign is effectively required; when it is missing or empty, alignment stays
                // null and this line throws NullReferenceException.
                xsections.AlignmentID = alignment.AlignmentID;
                // The alignment attribute is stored as a boolean flag on the XSections row.
                xsections.AlignmentValid = XmlReadHelper.GetAttrBool(xSectionsNode, "alignment");
                xsections.ProjectPhase = XmlReadHelper.GetAttrString(xSectionsNode, "projectPhase", "");
                if (vertical != null)
                {
                    xsections.VerticalID = vertical.VerticalID;
                }
                // The XSectionsID assigned here is the parent ID for this element's sections,
                // templates and section types.
                xsections.AddToDB(dbConnection);

                return xsections;
            }
            return null;
        }

        /// <summary>
        /// 通過断面の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xSectNode"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="attributes"></param>
        /// <param name="listRefPnt"></param>
        /// <param name="listXSection"></param>
        /// <returns></returns>
        private static DbXSection ConvertXSection(DBConnection dbConnection, XmlNode xSectNode, int xSectionsID, Distance cumulativeDist, int attributes, List<DbXSectionRefPnt> listRefPnt, List<DbXSection> listXSection)
        {
            if (dbConnection != null && xSectNode != null && cumulativeDist.HasValue)
            {
                // A second node at the same distance, within 0.00001 m, adds to the existing
                // section instead of creating a new one.
                DbXSection xSection  =   DbXSection_SearchDbByCumulativeDist(listXSection, xSectionsID, cumulativeDist);

                // Merge path: the second node's flags, name, direction and target point go into
                // the *2 fields of the existing section.
                if (xSection != null)
                {
                    bool xSectChg = XmlReadHelper.GetAttrBool(xSectNode, "xSectChg");
                    bool controlSect = XmlReadHelper.GetAttrBool(xSectNode, "controlSect");

                    if (xSectChg)
                    {
                        // 1 means only the first node had the flag, 2 only the second, and 3 both.
                        xSection.XSectChg2   =     ( xSection.XSectChg ? 3 : 2 );
                        xSection.XSectChg    =     true;
                    }
                    if (controlSect)
                    {
                        xSection.ControlSect2   =     (xSection.ControlSect ? 3 : 2);
                        xSection.ControlSect    =     true;
                    }

                    // The first node's XSectionName and DirectionAngle are kept. The second node's
                    // values go to separate fields.
                    xSection.XSectionName2 = XmlReadHelper.GetAttrString(xSectNode, "name", "");
                    xSection.DirectionAngle2 = XmlReadHelper.GetAttrAngle(xSectNode, "directionAngle");

                    string val = XmlReadHelper.GetAttrString(xSectNode, "targetPntID");
                    if (!string.IsNullOrEmpty(val))
                    {
                        List<DbXSectionRefPnt> list = DbXSectionRefPnt_SearchDbByName(listRefPnt, val);
                        if (list != null && list.Count > 0)
                        {
                            DbXSectionRefPnt refPnt = list[0];
                            xSection.TargetPntID2 = refPnt.XSectionRefPntID;
                            // The reference point is linked back to this section; the first name
                            // match wins.
                            refPnt.XSectionID = xSection.XSectionID;
                            refPnt.UpdateToDB(dbConnection);
                        }
                    }
                    // Updated even when neither flag was set, since the *2 name and angle fields
                    // are always written.
                    xSection.UpdateToDB(dbConnection);
                }
                else
                {
                    xSection = new DbXSection();

                    xSection.XSectionsID     = xSectionsID;
                    xSection.CumulativeDist  = cumulativeDist;
                    xSection.XSectChg        = XmlReadHelper.GetAttrBool(xSectNode, "xSectChg");
                    xSection.ControlSect     = XmlReadHelper.GetAttrBool(xSectNode, "controlSect");
                    xSection.XSectionName    = XmlReadHelper.GetAttrString(xSectNode, "name", "");
                    xSection.DirectionAngle  = XmlReadHelper.GetAttrAngle(xSectNode, "directionAngle");

                    // Attributes holds the DesignChange plus station-type value computed by
                    // ConvertXSectionModule for this node.
                    xSection.Attributes      = attributes;

                    // Stays null when targetPntID is absent or names no reference point in the
                    // list.
                    xSection.TargetPntID     = null;
                    List<DbXSectionRefPnt> refPntList = null;
                    string val = XmlReadHelper.GetAttrString(xSectNode, "targetPntID");
                    if (!string.IsNullOrEmpty(val))
                    {
                        refPntList = DbXSectionRefPnt_SearchDbByName(listRefPnt, val);
                        if (refPntList != null && refPntList.Count > 0)
                        {
                            DbXSectionRefPnt refPnt = refPntList[0];
                            xSection.TargetPntID = refPnt.XSectionRefPntID;
                        }
                    }

                    if (xSection.XSectChg)
                    {
                        xSection.XSectChg2 = 1;
                    }
                    if (xSection.ControlSect)
                    {
                        xSection.ControlSect2 = 1;
                    }
                    // The section has to be inserted first so that XSectionID exists to store on
                    // the reference point.
                    xSection.AddToDB(dbConnection);
                    if (refPntList != null && refPntList.Count > 0)
                    {
                        DbXSectionRefPnt refPnt = refPntList[0];
                        refPnt.XSectionID = xSection.XSectionID;
                        refPnt.UpdateToDB(dbConnection);
                    }
                }
                // Returns the new or merged section. The caller adds it to its list, which is what
                // the next distance search reads.
                return xSection;
            }
            return null;
        }

        /// <summary>
        /// 累積距離で通過断面の検索
        /// </summary>
        /// <param name="listXSection"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static DbXSection DbXSection_SearchDbByCumulativeDist(List<DbXSection> listXSection, int xSectionsID, Distance cumulativeDist)
        {
            if (listXSection != null)
            {
                return listXSection.Find(delegate(DbXSection input)
                    {
                        // Both the distance, within the tolerance, and the XSectionsID must match.
                        return ((CompareCumulativeDist(input.CumulativeDist, cumulativeDist) == 0) && (input.XSectionsID == xSectionsID));
                    });
            }
            return null;
        }

        /// <summary>
        /// 追加距離の比較
        /// </summary>
        /// <param name="input"></param>
        /// <param name="inputBase"></param>
        /// <returns></returns>
        private static int CompareCumulativeDist(Distance input, Distance inputBase)
        {
            // Two distances match when inputBase lies in [input - 0.00001, input + 0.00001); for
            // example 10.000005 matches 10.0 but 10.00001 does not.
            if ((double)(input - (Distance)EquivalenceRangeOfCumulativeDist) <= (double)inputBase && (double)inputBase < (double)(input + (Distance)EquivalenceRangeOfCumulativeDist))
            {
                return 0;
            }

            // Outside the tolerance, the sign decides: 1 when inputBase is larger, -1 when
            // smaller. Example: input 10.0 and inputBase 10.5 give 1, and 9.5 gives -1.
            if ((double)(inputBase - input) > 0d)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// 基準点の検索（List）
        /// </summary>
        /// <param name="listRefPnt"></param>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static List<DbXSectionRefPnt> DbXSectionRefPnt_SearchDbByName(List<DbXSectionRefPnt> listRefPnt, string pointName)
        {
            if (listRefPnt != null && !string.IsNullOrEmpty(pointName))
            {
                // An exact, case-sensitive name match. Callers take the first element of the
                // result.
                return listRefPnt.FindAll(delegate(DbXSectionRefPnt input) 
                                            { 
                                                return (input.PointCtrl.PointName == pointName); 
                                            });
            }
            return null;
        }

        /// <summary>
        /// 出来形テンプレートの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSectionsID"></param>
        /// <param name="schemaInfo"></param>
        /// <param name="xSectionListData"></param>
        /// <returns></returns>
        private static DbBuildFormTemplate ConvertBuildFormTemplate(DBConnection dbConnection,XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, int xSectionsID, uint schemaInfo, ref XSectionListData xSectionListData)
        {
            // A build form without a name gets no template, and ConvertBuildForm then stores it
            // with a null template.
            string name = XmlReadHelper.GetAttrString(buildFormNode, "name");
            if (!string.IsNullOrEmpty(name))
            {
                XmlNodeList composedPntList = SelectNodes("tsf:ComposedPnt", namespaceMgr, buildFormNode);
                if (composedPntList != null)
                {
                	// The lookup key is the name plus point codes and attributes, so two templates
                	// with the same name but different points stay separate.
                	name = GetDbBuildFormTemplateKeyName(namespaceMgr, buildFormNode, schemaInfo);
                    DbBuildFormTemplate value = xSectionListData.DbBuildFormTemplate_Search(name);
                    if (value != null)
                    {
                        return value;
                    }
                    
                    DbBuildFormTemplate template = new DbBuildFormTemplate();
                    template.XSectionsID = xSectionsID;
                    // The stored name is the plain name attribute, not the composite key.
                    template.Name = XmlReadHelper.GetAttrString(buildFormNode, "name");

                    // The template row is inserted before its points so that TemplateID exists for
                    // them.
                    template.AddToDB(dbConnection);

                    List<DbTemplatePnt> tmpPntList = ComvertTemplatePnt(dbConnection, template, composedPntList);
                    // Registers key, template and points so that the next build form with the same
                    // key reuses this template.
                    xSectionListData.Add(name, template, tmpPntList);
                    return template;
                }
            }
            return null;
        }

        /// <summary>
        /// BuildFormテンプレートのキー名の取得
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static string GetDbBuildFormTemplateKeyName(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, uint schemaInfo)
        {
            // nullチェック
            if (buildFormNode != null)
            {
                SchemaType schemaType;
                uint schemaVersion = 0;
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

                // BuildFormテンプレートのキーを取得
                string keyName = XmlReadHelper.GetAttrString(buildFormNode, "name");   // テンプレート名
                // Example: name "A" and series points with codes "P1" and "P2" and no other
                // attributes give the key "AP1P2". For TS files, componentType, slopeType,
                // dataType and xSectType values are appended when present.
                XmlNodeList nodeList2 = SelectNodes("tsf:ComposedPnt", namespaceMgr, buildFormNode);
                if (nodeList2 != null)
                {
                    foreach (XmlNode node2 in nodeList2)
                    {
                        // Points whose seriesPnt is false are left out of the key, matching the
                        // points left out of the template in ComvertTemplatePnt.
                        if (XmlReadHelper.GetAttrBool(node2, "seriesPnt", true))   // 管理点記録フラグ
                        {
                            keyName = keyName + XmlReadHelper.GetAttrString(node2, "code");   // 出来形管理点名

                            // GT5は以下の３属性は取らない
                            if (schemaType == SchemaType.TSFormControlData)
                            {
                                // Each GetAttrStringAddString call appends the attribute's value
                                // to keyName only when the value is non-empty.
                                string val = string.Empty;
                                // 構成要素の種類
                                if (GetAttrStringAddString(node2, "componentType", ref keyName))
                                {
                                }
                                // 基本座標の測定方法
                                if (GetAttrStringAddString(node2, "slopeType", ref keyName))
                                {
                                }
                                // 計測データの種類 
                                if (GetAttrStringAddString(node2, "dataType", ref keyName))
                                {
                                }
                            }
                        }
                    }

                    // GT5は以下の属性は取らない
                    if (schemaType == SchemaType.TSFormControlData)
                    {
                        // 図面種別
                        GetAttrStringAddString(buildFormNode, "xSectType", ref keyName);
                    }

                    // Returned for any named node, even one with no ComposedPnt children, since
                    // SelectNodes gives an empty list rather than null.
                    return keyName;
                }
            }
            // error 
            return string.Empty;
        }

        /// <summary>
        /// XmlNodeの属性名を取得し、キーに付加する
        /// </summary>
        /// <param name="node"></param>
        /// <param name="input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static bool GetAttrStringAddString(XmlNode node, string input, ref string key)
        {
            if (node != null && !string.IsNullOrEmpty(input))
            {
                string value = XmlReadHelper.GetAttrString(node, input);
                if (!string.IsNullOrEmpty(value))
                {
                    // Values are appended with no separator.
                    key = key + value;
                }
                // Returns true whenever the attribute name is usable, even when nothing was
                // appended.
                return true;
            }
            return false;
        }

        /// <summary>
        /// BuildFormの変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSection"></param>
        /// <param name="template"></param>
        /// <param name="xSectType"></param>
        private static DbBuildForm ConvertBuildForm(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, DbXSection xSection, DbBuildFormTemplate template, DbXSectType xSectType, List<BuildFormAnalyzeData> listBuildFormAnalyzeData, uint schemaInfo)
        {
            if (dbConnection != null && xSection != null)
            {
                DbBuildForm buildForm = new DbBuildForm();

                // Links the build form to the section row, which is the merged one when two nodes
                // share a distance.
                buildForm.XSectionID  = xSection.XSectionID;
                // The template object may be shared by every build form with the same key in this
                // XSections.
                buildForm.Template    = template;
                
                // クロスセクションの種別IDの設定
                buildForm.XSectTypeID = (xSectType != null) ? xSectType.XSectTypeID : 0;

                // 属性の設定
                // 何もない場合は0
                buildForm.Attributes  = SearchAttributes(namespaceMgr , buildFormNode, xSection, listBuildFormAnalyzeData, schemaInfo);

                buildForm.AddToDB(dbConnection);     // 出来形入力ビューのDBへの書き込み
                return buildForm;
            }
            return null;
        }

        /// <summary>
        /// BuildFormの属性を探す
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSection"></param>
        /// <param name="listBuildFormAnalyzeData"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static int SearchAttributes(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, DbXSection xSection, List<BuildFormAnalyzeData> listBuildFormAnalyzeData, uint schemaInfo)
        {
            if (buildFormNode != null && xSection != null && listBuildFormAnalyzeData != null)
            {
                XmlImportHelper.SchemaType schemaType;
                uint schemaVersion = 0;
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

                string buildFormName = XmlReadHelper.GetAttrString(buildFormNode, "name");
                // The same key function as for templates, so analysis items and templates are
                // grouped alike.
                string key = GetDbBuildFormTemplateKeyName(namespaceMgr, buildFormNode, schemaInfo);
                // Attribute data is matched by distance with the same 0.00001 m tolerance used for
                // sections.
                BuildFormAnalyzeData anaData = SearchByCumulativeDist(listBuildFormAnalyzeData, xSection.CumulativeDist);
                if (anaData != null)
                {
                    List<BuildFormAnalyzeItem> ListItem = anaData.ListBuildForm.FindAll(delegate(BuildFormAnalyzeItem input)
                    {
                        // The item must match the key, the name and the change flag, so the same
                        // form at a change point and at a plain section is told apart.
                        return (input.BuildFormKey == key && input.BuildFormName == buildFormName && input.XSectChg == xSection.XSectChg);
                    });
                    if (ListItem != null && (ListItem.Count > 0))
                    {
                        // For GT files the first section's forms get 0. Later sections may turn
                        // Start into Intermediate.
                        if (schemaType == SchemaType.GTFormControlData)
                        {
							// 最初の断面は属性を設定しない
                            if (RoundCalc.Compare(xSection.CumulativeDist, listBuildFormAnalyzeData[0].CumulativeDist) != 0)
                            {
                                // For GT files, a Start form on a later section that is not a
                                // change section is reported as Intermediate instead.
                                if ((ListItem[0].Attributes & (int)BuildFormAttributes.Start) > 0 && !xSection.XSectChg)
                                {
                                    return (int)BuildFormAttributes.Intermediate;
                                }
                                else
                                {
                                    return ListItem[0].Attributes;
                                }
                            }
                        }
                        else
                        {
                            // TS files use the analysed attributes unchanged, including on the
                            // first section.
                            return ListItem[0].Attributes;
                        }
                    }
                }
            }
            // 0 means no attributes: no analysis entry at this distance, no matching item, or the
            // first GT section.
            return 0;
        }

        /// <summary>
        /// 図面種別の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSection"></param>
        /// <param name="listXSectType"></param>
        private static DbXSectType ConvertXSectType(DBConnection dbConnection, XmlNode buildFormNode, DbXSection xSection, List<DbXSectType> listXSectType)
        {
            if (dbConnection != null && buildFormNode != null && xSection != null && listXSectType != null)
            {
                DbXSectType xSectionType = null;

                // A build form without xSectType uses the empty name, so all such forms share one
                // type row.
                string xSectTypeName = XmlReadHelper.GetAttrString(buildFormNode, "xSectType", string.Empty);
                xSectionType = DbXSectType_SearchByName(listXSectType, xSectTypeName);

                if (xSectionType == null)
                {
                    xSectionType = new DbXSectType();
                    xSectionType.Name = xSectTypeName;
                    xSectionType.XSectionsID = xSection.XSectionsID;
                    xSectionType.AddToDB(dbConnection);  // クロスセクション種別のDBへの書き込み
                }
                // Returns the type found in the list or the new one. The caller adds it to the
                // list so that later forms find it.
                return xSectionType;
            }
            return null;
        }

        /// <summary>
        /// 図面種別の検索（List）
        /// </summary>
        /// <param name="xSectTypelist"></param>
        /// <param name="xSectTypeName"></param>
        /// <returns></returns>
        private static DbXSectType DbXSectType_SearchByName(List<DbXSectType> xSectTypelist, string xSectTypeName)
        {
            if (xSectTypelist != null && xSectTypeName != null)
            {
                return xSectTypelist.Find(delegate (DbXSectType xsectT)
                    {
                        return xsectT.Name == xSectTypeName;
                    }
                );
            }
            return null;
        }

        /// <summary>
        /// Builds template points from the series points of one build form, in file order.
        /// Non-series points are left out.
        /// </summary>
        private static List<DbTemplatePnt> ComvertTemplatePnt(DBConnection dbConnection, DbBuildFormTemplate template, XmlNodeList nodeList)
        {
            if (dbConnection != null && template != null && nodeList != null)
            {
                List<DbTemplatePnt> listTemplatePnt = new List<DbTemplatePnt>();
                // Left and right points are numbered separately from 1 in file order; the centre
                // is always 0. ConvertComposedPntMain relies on the same numbering to find each
                // point's template.
                int left = 0;
                int right = 0;

                foreach (XmlNode node in nodeList)
                {
                    // Non-series points get no template point. ConvertComposedPntMain stores them
                    // as cross points instead.
                    if (XmlReadHelper.GetAttrBool(node, "seriesPnt", true))		// 管理点記録フラグ
                    {
                        DbTemplatePnt templatePnt = new DbTemplatePnt();
                        templatePnt.CPCode = XmlReadHelper.GetAttrString(node, "code");
                        templatePnt.TemplateID = template.TemplateID;
                        LocationType locationType = XmlReadHelper.GetAttrLocationType(node, "location");
                        switch (locationType)
                        {
                            case LocationType.Center:       // "Center"
                                templatePnt.LocationType = locationType;
                                templatePnt.LocationNumber = 0;
                                break;
                            case LocationType.Left:         // "Left"
                                templatePnt.LocationType = locationType;
                                left++;
                                // Example: the locations Left, Right, Left give Left 1, Right 1,
                                // Left 2.
                                templatePnt.LocationNumber = left;
                                break;
                            case LocationType.Right:        // "Right"
                                templatePnt.LocationType = locationType;
                                right++;
                                templatePnt.LocationNumber = right;
                                break;
                            default:
                                // Every series point must have a location of Center, Left or
                                // Right.
                                throw new XmlException("Illegal location.");
                        }
                        ComponentType componentType = XmlReadHelper.GetAttrComponentType(node, "componentType");
                        // An undefined component type leaves the template point's default value in
                        // place.
                        if (componentType != ComponentType.Undefined)
                        {
                            templatePnt.ComponentType = componentType;
                        }
                        listTemplatePnt.Add(templatePnt);
                    }
                }
                
                if (listTemplatePnt != null && listTemplatePnt.Count > 0)
                {
                    // All template points are written in one call and then registered with the
                    // template by the caller.
                    DbTemplatePnt.AddToDB(dbConnection, listTemplatePnt);
                    return listTemplatePnt;
                }
            }
            return null;
        }

        /// <summary>
        /// テンプレート点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildForm"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="listTemplatePnt"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="listCmpPntCtrl"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> ConvertComposedPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, DbBuildForm buildForm, XmlNode buildFormNode, List<DbTemplatePnt> listTemplatePnt, Distance cumulativeDist, List<ComposedPntControl> listCmpPntCtrl, uint schemaInfo)
        {
            if (dbConnection != null && buildForm != null && buildFormNode != null && listTemplatePnt != null)
            {
                List<DbComposedPnt> list = new List<DbComposedPnt>();

                // A build form without a centre point cannot be built: the left and right offsets
                // are accumulated from the centre.
                DbComposedPnt DbCmpPntCenter = ConvertComposedPntCenter(dbConnection, namespaceMgr, buildForm, buildFormNode, listTemplatePnt, cumulativeDist, listCmpPntCtrl, schemaInfo);
                if (DbCmpPntCenter != null)
                {
                    list.Add(DbCmpPntCenter);
                    // Left points are converted before right ones, so they come after the centre
                    // and before the right points in the returned list.
                    List<DbComposedPnt> listL = ConvertComposedPntMain(dbConnection, namespaceMgr, buildForm, buildFormNode, DbCmpPntCenter, listTemplatePnt, LocationType.Left, cumulativeDist, listCmpPntCtrl, schemaInfo);
                    List<DbComposedPnt> listR = ConvertComposedPntMain(dbConnection, namespaceMgr, buildForm, buildFormNode, DbCmpPntCenter, listTemplatePnt, LocationType.Right, cumulativeDist, listCmpPntCtrl, schemaInfo);
                    if (listL != null)
                    {
                        list.AddRange(listL);
                    }
                    if (listR != null)
                    {
                        list.AddRange(listR);
                    }
                    if (list != null && list.Count > 0)
                    {
                        // All points of the form are written together, after the offsets on both
                        // sides have been accumulated.
                        DbComposedPnt.AddToDB(dbConnection, list);
                        return list;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 管理点中心の出来形形状点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildForm"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="listTemplatePnt"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="listCmpPntCtrl"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static DbComposedPnt ConvertComposedPntCenter(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, DbBuildForm buildForm, XmlNode buildFormNode, List<DbTemplatePnt> listTemplatePnt, Distance cumulativeDist, List<ComposedPntControl> listCmpPntCtrl, uint schemaInfo)
        {
            if (dbConnection != null && buildForm != null && buildFormNode != null)
            {
                XmlNode composedPntNode = SelectSingleNode("tsf:ComposedPnt[@location = 'Center']", namespaceMgr, buildFormNode);
                // A missing centre ComposedPnt gives null here, and composedPntNode.InnerText
                // below then throws.
                bool seriesPnt = XmlReadHelper.GetAttrBool(composedPntNode, "seriesPnt", true);
                DbComposedPnt composedPnt = new DbComposedPnt();

                composedPnt.BuildFormID = buildForm.BuildFormID;
                // A series centre point links to the template's centre point. Otherwise a cross
                // point with number 0 is created and written at once.
                if (seriesPnt)
                {
                    composedPnt.TemplatePnt = DbTemplatePnt_GetCenterTemplatePntFromDB(listTemplatePnt, buildForm.TemplateID);
                }
                else
                {
                	DbCrossPnt crossPnt = new DbCrossPnt();
                    crossPnt.LocationType = LocationType.Center;
                    crossPnt.InnerPntNumber = 0;
                    crossPnt.CPCode = XmlReadHelper.GetAttrString(composedPntNode, "code");
                    crossPnt.AddToDB(dbConnection);
                    composedPnt.CrossPnt = crossPnt;
                }
                composedPnt.Existence = XmlReadHelper.GetAttrBool(composedPntNode, "existence");
                // This default slope type applies to the centre point, and a defined dataType
                // attribute overrides it.
                composedPnt.SlopeType = SlopeType.Center;

                SlopeType slopeType = XmlReadHelper.GetAttrSlopeType(composedPntNode, "dataType");
                if (slopeType != SlopeType.Undefined)
                {
                    composedPnt.SlopeType = slopeType;
                }
                
                // The centre text must be exactly two space-separated numbers, CL offset and
                // height; double.Parse uses the current culture.
                string[] array = composedPntNode.InnerText.Split(' ');
                if (array == null || array.Length != 2)
                {
                    throw new XmlException("ComposedPnt Illegal ComposedPnt Center");
                }
                // These absolute values are the starting point from which the left and right
                // points accumulate their offsets and heights.
                composedPnt.CLOffset = double.Parse(array[0]);
                composedPnt.H = double.Parse(array[1]);

                string temp = XmlReadHelper.GetAttrString(composedPntNode, "code");                 // 出来形名
                SchemaType schemaType;
                uint schemaVersion = 0;
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);
                if (schemaType == SchemaType.TSFormControlData)
                {
                    // A TS centre point is controlled only if a controlled-point record names this
                    // build form, code and distance.
                    if (ComposedPntControl_SearchByData(listCmpPntCtrl, cumulativeDist, buildForm.Name, temp))
                    {
                        composedPnt.Controled = true;
                    }
                }
                else
                {
                    // For GT, every composed point counts as controlled.
                    composedPnt.Controled = true;
                }
                return composedPnt;
            }
            return null;
        }

        /// <summary>
        /// テンプレート点の検索（List）
        /// </summary>
        /// <param name="listTemplatePnt"></param>
        /// <param name="templateID"></param>
        /// <returns></returns>
        private static DbTemplatePnt DbTemplatePnt_GetCenterTemplatePntFromDB(List<DbTemplatePnt> listTemplatePnt, int templateID)
        {
            if (listTemplatePnt != null)
            {
                return listTemplatePnt.Find(delegate (DbTemplatePnt input){ return input.TemplateID == templateID && input.LocationType == LocationType.Center; });
            }
            return null;
        }

        /// <summary>
        /// Converts the Left or Right points of a build form in file order. Each point is offset
        /// from the previous point on the same side.
        /// </summary>
        private static List<DbComposedPnt> ConvertComposedPntMain(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, DbBuildForm buildForm, XmlNode buildFormNode, DbComposedPnt centerPnt, List<DbTemplatePnt> listTemplatePnt, LocationType locationType, Distance cumulativeDist, List<ComposedPntControl> listCmpPntCtrl, uint schemaInfo)
        {
            if (dbConnection != null && buildForm != null && buildFormNode != null && centerPnt != null)
            {
                XmlNodeList composedPntList = SelectNodes((locationType == LocationType.Left) ? "tsf:ComposedPnt[@location = 'Left']" : "tsf:ComposedPnt[@location = 'Right']", namespaceMgr, buildFormNode);
                
                if (composedPntList != null)
                {
                    SchemaType schemaType;
                    uint schemaVersion = 0;
                    GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);
                    
                    // Offsets and heights accumulate outward from the centre, one point after
                    // another; see SetCLOffsetAndHeight.
                    Distance lastClOffset = centerPnt.CLOffset;
                    Distance lastH = centerPnt.H;
                    // Counts series points on this side, so that the template point with the same
                    // LocationNumber, as numbered by ComvertTemplatePnt, is found.
                    int innerPntNumber = 0;
                    List<DbComposedPnt> list = new List<DbComposedPnt>();
                    foreach (XmlNode composedNode in composedPntList)
                    {
                        DbComposedPnt pnt = new DbComposedPnt();
                        pnt.BuildFormID = buildForm.BuildFormID;

                        string temp = XmlReadHelper.GetAttrString(composedNode, "code");    // 出来形名
                        if (schemaType == SchemaType.TSFormControlData)
                        {
                            if (ComposedPntControl_SearchByData(listCmpPntCtrl, cumulativeDist, buildForm.Name, temp))
                            {
                                pnt.Controled = true;
                            }
                        }
                        else
                        {
                            pnt.Controled = true;
                        }
                        // existence is read as a boolean on every point.
                        pnt.Existence = XmlReadHelper.GetAttrBool(composedNode, "existence");
                        ComponentType componentType = XmlReadHelper.GetAttrComponentType(composedNode, "componentType");
                        pnt.ComponentType = componentType;
                        // The slope type has to be set before SetCLOffsetAndHeight, which reads it
                        // to decide how the two numbers are interpreted.
                        SetComposedPnt_SlopeType(composedNode, ref pnt);

                        if (XmlReadHelper.GetAttrBool(composedNode, "seriesPnt", true))
                        {
                            // The counter only increases for series points; non-series points
                            // reuse the last series number as their InnerPntNumber.
                            innerPntNumber++;
                            pnt.TemplatePnt = DbTemplatePnt_SearchDbByLocation(listTemplatePnt, buildForm.TemplateID, locationType, innerPntNumber);
                        }
                        else
                        {
                            DbCrossPnt crossPnt = new DbCrossPnt();
                            crossPnt.LocationType = locationType;
                            crossPnt.InnerPntNumber = innerPntNumber;
                            if (componentType != ComponentType.Undefined)
                            {
                                crossPnt.ComponentType = XmlReadHelper.GetAttrComponentType(composedNode, "componentType");
                            }
                            crossPnt.CPCode = XmlReadHelper.GetAttrString(composedNode, "code");
                            // A cross point is written at once, so its ID exists when the composed
                            // point list is stored.
                            crossPnt.AddToDB(dbConnection);
                            pnt.CrossPnt = crossPnt;
                        }
                        // Series and non-series points both move the running offset and height, so
                        // each point builds on every earlier point on the same side.
                        SetCLOffsetAndHeight(composedNode, pnt, ref lastClOffset, ref lastH);
                        list.Add(pnt);
                    }
                    // Empty, not null, when the side has no points. ConvertComposedPnt then adds
                    // nothing for that side.
                    return list;
                }
            }   
            return null;
        }

        /// <summary>
        /// 路体形状データ管理点の検索（List）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="cumulativeDist"></param>
        /// <param name="buildFormName"></param>
        /// <param name="cpName"></param>
        /// <returns></returns>
        private static bool ComposedPntControl_SearchByData(List<ComposedPntControl> list, Distance cumulativeDist, string buildFormName, string cpName)
        {
            if (list != null)
            {
                ComposedPntControl input = list.Find(delegate(ComposedPntControl value) 
                                                    { 
                                                        // All three must match: build form name, distance
                                                        // within the tolerance, and code.
                                                        return (value.BuildFormName == buildFormName) && (CompareCumulativeDist(value.CumulativeDist, cumulativeDist) == 0) && (value.ComposedPntName == cpName); 
                                                    });
                if (input != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// テンプレート点の検索（List）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="templateID"></param>
        /// <param name="locationType"></param>
        /// <param name="locationNumber"></param>
        /// <returns></returns>
        private static DbTemplatePnt DbTemplatePnt_SearchDbByLocation(List<DbTemplatePnt> list, int templateID, LocationType locationType, int locationNumber)
        {
            if (list != null)
            {
                return list.Find(delegate(DbTemplatePnt data) 
                                {
                                    return (data.TemplateID == templateID) && (data.LocationType == locationType) && (data.LocationNumber == locationNumber); 
                                } );
            }
            return null;
        }

        /// <summary>
        /// 出来形管理点の変換(管理点中心)
        /// </summary>
        /// <param name="composedPntNode"></param>
        /// <param name="pnt"></param>
        /// <returns></returns>
        private static bool SetComposedPnt_SlopeType(XmlNode composedPntNode, ref DbComposedPnt pnt)
        {
            // Shared by the database and in-memory converters. The result only decides how
            // SetCLOffsetAndHeight reads the point's text.
            if (composedPntNode != null && pnt != null)
            {
                // An explicit slopeType wins; otherwise the component type decides, and a dataType
                // attribute, read last, overrides both.
                SlopeType slopeType = XmlReadHelper.GetAttrSlopeType(composedPntNode, "slopeType");
                ComponentType componentType = XmlReadHelper.GetAttrComponentType(composedPntNode, "componentType");
                if (slopeType != SlopeType.Undefined)
                {
                    pnt.SlopeType = slopeType;
                }
                else if (componentType != ComponentType.Undefined)
                {
                    switch (componentType)
                    {
                        case ComponentType.RoadbedFill:
                        case ComponentType.RoadbedCut:
                        case ComponentType.BermFill:
                        case ComponentType.BermCut:
                        case ComponentType.Other:
                        case ComponentType.Roadbed:
                        case ComponentType.Berm:
                            pnt.SlopeType = SlopeType.PercentWidth;
                            break;
                        case ComponentType.SlopeFill:
                        case ComponentType.SlopeCut:
                        case ComponentType.Slope:
                            pnt.SlopeType = SlopeType.RateHeight;
                            break;
                        default:
                            // With no slopeType attribute, a component type outside these groups
                            // stops the import.
                            throw new XmlException("Illegal componentType.");
                    }
                }

                SlopeType slopeType2 = XmlReadHelper.GetAttrSlopeType(composedPntNode, "dataType");
                if (slopeType2 != SlopeType.Undefined)
                {
                    pnt.SlopeType = slopeType2;
                }
                // True whenever both inputs are present, whatever slope type was chosen.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 既設入力点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSection"></param>
        private static bool ConvertExistingBuildForm(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, DbXSection xSection)
        {
            if (dbConnection != null && buildFormNode != null && xSection != null)
            {
                // Existing build forms are stored against the section alone. No template or
                // section type is created for them.
                DbExistingBuildForm existingBuildForm = new DbExistingBuildForm();
                existingBuildForm.XSectionID   = xSection.XSectionID;
                existingBuildForm.Name         = XmlReadHelper.GetAttrString(buildFormNode, "name", string.Empty);
                existingBuildForm.AddToDB(dbConnection);     // 出来形入力BFのDBへの書き込み
                // The existing points need the ID assigned by the insert above.
                ConvertExistingComposedPnt(dbConnection, namespaceMgr, buildFormNode, existingBuildForm.ExistingBuildFormID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 既設形状点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="existingBuildFormID"></param>
        /// <returns></returns>
        private static List<DbExistingComposedPnt> ConvertExistingComposedPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, int existingBuildFormID)
        {
            if (dbConnection != null && buildFormNode != null)
            {
                XmlNodeList composedPntList = SelectNodes("tsf:ExistingComposedPnt", namespaceMgr, buildFormNode);
                
                if (composedPntList != null)
                {
                    List<DbExistingComposedPnt> list = new List<DbExistingComposedPnt>();
                    foreach (XmlNode composedPntNode in composedPntList)
                    {
                        DbExistingComposedPnt pnt = new DbExistingComposedPnt();
                        pnt.ExistingBuildFormID = existingBuildFormID;
                        pnt.Name = XmlReadHelper.GetAttrString(composedPntNode, "name", string.Empty);
                        // The text must hold exactly the CL offset and the height, separated by
                        // one space.
                        string[] array = composedPntNode.InnerText.Split(' ');
                        if (array == null || array.Length != 2)
                        {
                            throw new XmlException("ExistingComposedPnt Insufficient data.");
                        }
                        // These values are absolute, not accumulated from a centre point as design
                        // points are.
                        pnt.CLOffset = double.Parse(array[0]);
                        pnt.H = double.Parse(array[1]);
                        list.Add(pnt);
                    }
                    if (list != null && list.Count > 0)
                    {
                        DbExistingComposedPnt.AddToDB(dbConnection, list);
                        return list;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 基準点の変換
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private static List<DbXSectionRefPnt> ConvertPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc)
        {
            if (dbConnection != null && xmlDoc != null)
            {
                XmlNodeList nodeList = SelectNodes("/tsf:TSFormControlData/tsf:Pnt", namespaceMgr, xmlDoc);

                if (nodeList != null)
                {
                    List<DbXSectionRefPnt> list = new List<DbXSectionRefPnt>();
                    foreach (XmlNode node in nodeList)
                    {
                        DbXSectionRefPnt pnt = new DbXSectionRefPnt();
                        pnt.PointCtrl.PointName  = XmlReadHelper.GetAttrString(node, "pntName");
                        pnt.GroupName            = XmlReadHelper.GetAttrString(node, "group", "");
                        pnt.Note                 = XmlReadHelper.GetAttrString(node, "desc", "");
                        pnt.MsrDate              = XmlReadHelper.GetAttrDateTime(node, "timeStamp");

                        // At least two numbers are required, and any further values are ignored.
                        string[] array = node.InnerText.Split(' ');
                        if (array == null || array.Length < 2)
                        {
                            throw new XmlException("XSectionRefPnt Insufficient coordinates.");
                        }
                        // Reference points have no height in the file; Z is set to empty.
                        pnt.CoordValue           = new Coordinate((double)Distance.Parse(array[0]), (double)Distance.Parse(array[1]), (double)Distance.DataEmpty);
                        pnt.DataSource           = DataSource.Design;
                        // The point type is fixed at 0x800 for section reference points.
                        pnt.PointType            = 0x800;    // CrossSectionRefPoint = 2048 // (0x800)
                        // Reference points are written in one call and then linked to their
                        // sections by ConvertXSection through their names.
                        pnt.RecordedFunction     = RecordedFunction.Other;
                        
                        list.Add(pnt);
                    }
                    if (list != null && list.Count > 0)
                    {
                        DbXSectionRefPnt.AddToDB(dbConnection, list);
                        return list;
                    }
                }
            }
            return null;
        }

        #region ★【Builder対応 for Ver.4.0以降のXMLの路体モデルデータ管理点の変換】
        /// <summary>
        /// Creates one target per FormCtrlTarget under the XSections and binds it to the composed
        /// points that its FormCtrlTargetPnt children name.
        /// </summary>
        private static void ConvertFormCtrlTarget_V40(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode xSectionsNode, int xSectionsID, List<DbXSection> xsecList, List<DbComposedPnt> listComposedPnt)
        {
            if (dbConnection != null && xSectionsNode != null && xsecList != null)
            {
                // Build forms are read back from the database because ConvertBuildFormModule has
                // already stored them.
                List<DbBuildForm> bfList = DbBuildForm.GetBuildFormAllListFromDB(dbConnection, xSectionsID);
                XmlNodeList xmlNodeList = SelectNodes("tsf:FormCtrlTarget", namespaceMgr, xSectionsNode);
                if (xmlNodeList != null)
                {
                    foreach (XmlNode node in xmlNodeList)
                    {
                        DbFormCtrlTarget formCtrlTarget = new DbFormCtrlTarget();
                        formCtrlTarget.XSectionsID = xSectionsID;

                        // -1 marks a target not yet stored; the first matching composed point
                        // saves it once in SetComposedPoint.
                        formCtrlTarget.BuildFormID = -1;
						// Every 3.0+ target gets this fixed work type. The 2.0 path reads workType
						// from the file instead.
						formCtrlTarget.WorkType = FormCtrlWorkType.RE_CutWork;
                        formCtrlTarget.ControlItem       = XmlReadHelper.GetAttrFormCtrlItemType(node, "controlItem");
                        formCtrlTarget.TargetPntType     = XmlReadHelper.GetAttrFormCtrlPntType(node, "targetPntType");     // 管理点の種類
                        formCtrlTarget.TargetScope       = XmlReadHelper.GetAttrString(node, "targetScope");    // 施工管理目標値
                        formCtrlTarget.TargetRegio       = XmlReadHelper.GetAttrString(node, "targetRegio");    // 施工管理目標値
                        // Writes the target and its point rows. A code with no matching point
                        // throws and stops the import.
                        ConvertFormCtrlTargetPnt_V40(dbConnection, namespaceMgr, node, formCtrlTarget, xsecList, bfList, listComposedPnt);
                    }
                }
            }
        }
        #endregion

        #region ★【Builder対応 for Ver.4.0以降のXMLの該当位置が含まれるテンプレートの取得】
        private static bool ConvertFormCtrlTargetPnt_V40(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode formCtrlTargetNode, DbFormCtrlTarget formCtrlTarget, List<DbXSection> xsecList, List<DbBuildForm> bfList, List<DbComposedPnt> listComposedPnt)
        {
            if (dbConnection != null && formCtrlTargetNode != null && formCtrlTarget != null && xsecList != null && bfList != null && listComposedPnt != null)
            {
                XmlNodeList nodeList = SelectNodes("tsf:FormCtrlTargetPnt", namespaceMgr, formCtrlTargetNode);
                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // Each target point carries its own distance, build form name and change
                        // flag, which together locate the section and build form.
                        Distance cumulativeDist = XmlReadHelper.GetAttrDistance(node, "cumulativeDist");
                        string buildFormName = XmlReadHelper.GetAttrString(node, "buildFormName");
                        bool xSectChg = XmlReadHelper.GetAttrBool(node, "xSectChg");
                        DbXSection xSection = DbXSection_SearchByCumulativeDist(xsecList, xSectChg, cumulativeDist);
                        
                        if (xSection != null)
                        {
                            // All build forms of that name on the section. SetComposedPoint picks
                            // the first one that holds the code.
                            List<DbBuildForm> list = DbBuildForm_SearchByName(bfList, buildFormName, xSection.XSectionID);
                            if (list != null)
                            {
                                // An empty list still reaches SetComposedPoint, which then throws
                                // for the unmatched code.
                                SetComposedPoint(dbConnection, node, formCtrlTarget, list, listComposedPnt);
                            }
                        }
                    }
                    // True when the node list exists, even if no point matched a section.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 該当位置の出来形管理点(DbComposedPnt)を探す
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="node"></param>
        /// <param name="formCtrlTarget"></param>
        /// <param name="list"></param>
        /// <param name="listComposedPnt"></param>
        /// <returns></returns>
        private static bool SetComposedPoint(DBConnection dbConnection, XmlNode node, DbFormCtrlTarget formCtrlTarget, List<DbBuildForm> list, List<DbComposedPnt> listComposedPnt)
        {
            string name = XmlReadHelper.GetAttrString(node, "code");
            bool xSectChg = XmlReadHelper.GetAttrBool(node, "xSectChg");
            DbComposedPnt composedPnt = null;
            foreach (DbBuildForm bf in list)
            {
                // A target point flagged as a change point may only bind to a build form carrying
                // the Change attribute.
                if (!xSectChg || ((bf.Attributes & (int)BuildFormAttributes.Change) > 0))
                {
                    composedPnt = DbComposedPnt_SearchDbByCPCode(listComposedPnt, bf.BuildFormID, name);
                    if (composedPnt != null)
                    {
                        if (formCtrlTarget.BuildFormID == -1)
                        {
                            // The target row is written only on its first matched point, and later
                            // points reuse its FormCtrlTargetID.
                            DbFormCtrlTarget_AddToDB(dbConnection, bf.BuildFormID, ref formCtrlTarget);
                        }
                        // One DbFormCtrlTargetPnt row is written per matched point.
                        ConvertFormCtrlTargetPnt(dbConnection, formCtrlTarget.FormCtrlTargetID, bf.BuildFormID, composedPnt.ComposedPntID);
                        if (composedPnt.Controled != true)
                        {
                            composedPnt.Controled = true;
                            // Points named by a target are marked controlled and updated only if
                            // they were not already.
                            composedPnt.UpdateToDB(dbConnection);
                        }
                        // Stops at the first build form that holds the code.
                        return true;
                    }
                }
            }
            if (composedPnt == null)
            {
                // This also throws when the XML node has no code attribute, since the cast then
                // dereferences null.
                throw new XmlException(string.Format("Illegal code {0}.", node.Attributes["code"].Value));
            }
            return false;
        }
        #endregion

        #region 【Builder対応 for Ver.4.0以降のXMLの路体モデルデータ管理点の変換】該当位置が含まれるテンプレートの取得
        /// <summary>
        /// 該当位置の出来形管理点(DbComposedPnt)を設定する
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="formCtrlTargetID"></param>
        /// <param name="buildFormID"></param>
        /// <param name="composedPntID"></param>
        /// <returns></returns>
        internal static DbFormCtrlTargetPnt ConvertFormCtrlTargetPnt(DBConnection dbConnection, int formCtrlTargetID, int buildFormID, int composedPntID)
        {
            if (dbConnection != null)
            {
				DbFormCtrlTargetPnt pnt = new DbFormCtrlTargetPnt();
                pnt.FormCtrlTargetID = formCtrlTargetID;
                pnt.BuildFormID = buildFormID;
                pnt.ComposedPntID = composedPntID;
                // Written at once, which needs FormCtrlTargetID to be set already.
                pnt.AddToDB(dbConnection);
                return pnt;
            }
            return null;
        }

        /// <summary>
        /// 出来形管理点の検索（List）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="buildFormID"></param>
        /// <param name="cpCode"></param>
        /// <returns></returns>
        private static DbComposedPnt DbComposedPnt_SearchDbByCPCode(List<DbComposedPnt> list, int buildFormID, string cpCode)
        {
            if (list != null)
            {
                return list.Find(delegate(DbComposedPnt data) 
                                    {
                                        // Codes are compared only within one build form, so the
                                        // same code on another form does not match.
                                        return (data.CPCode == cpCode) && (data.BuildFormID == buildFormID); 
                                    });
            }
            return null;
        }

        /// <summary>
        /// 通過断面の検索（List）
        /// </summary>
        /// <param name="listXSection"></param>
        /// <param name="xSectChg"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static DbXSection DbXSection_SearchByCumulativeDist(List<DbXSection> listXSection, bool xSectChg, Distance cumulativeDist)
        {
            if (listXSection != null)
            {
                DbXSection xSection = listXSection.Find(delegate(DbXSection x)
                                        {
                                            // Prefers a section whose change flag matches, then
                                            // falls back to any section at that distance.
                                            return ((x.XSectChg == xSectChg) && (CompareCumulativeDist(x.CumulativeDist, cumulativeDist) == 0)); 
                                        } );
                if (xSection == null)
                {
                    xSection = listXSection.Find(delegate(DbXSection x)
                                        {
                                            return (CompareCumulativeDist(x.CumulativeDist, cumulativeDist) == 0);
                                        } );
                }
                return xSection;
            }
            return null;
        }

        /// <summary>
        /// Exact name match on one section. Several forms with the same name all come back.
        /// </summary>
        private static List<DbBuildForm> DbBuildForm_SearchByName(List<DbBuildForm> list, string name, int xSectionID)
        {
            if (list != null)
            {
                return list.FindAll(delegate(DbBuildForm data) 
                                    {
                                        return (data.Name == name) && (data.XSectionID == xSectionID); 
                                    });
            }
            return null;
        }

        private static bool DbFormCtrlTarget_AddToDB(DBConnection dbConnection, int buildFormID, ref DbFormCtrlTarget formCtrlTarget)
        {
            if (dbConnection != null && formCtrlTarget != null)
            {
                // Height, width and slope-length targets stay tied to one build form; every other
                // item gets build form 0.
                if (formCtrlTarget.ControlItem == FormCtrlItemType.BuildFormHeigth ||
                    formCtrlTarget.ControlItem == FormCtrlItemType.Width ||
                    formCtrlTarget.ControlItem == FormCtrlItemType.SlopeLength)
                {
                    formCtrlTarget.BuildFormID = buildFormID;
                }
                else
                {
                    formCtrlTarget.BuildFormID = 0;
                }
                // AddToDB assigns FormCtrlTargetID, which the caller then stores on each
                // target-point row.
                formCtrlTarget.AddToDB(dbConnection);
                return true;
            }
            return false;
        }
        #endregion

        #region 【Builder対応 for Ver.2.0のXMLの路体モデルデータ管理点の変換】
        /// <summary>
        /// Pre-3.0 TS path: FormCtrlTarget elements sit inside each BuildForm, and each is stored
        /// with that build form's ID.
        /// </summary>
        private static void ConvertFormCtrlTarget_V20(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, DbBuildForm buildForm, List<DbComposedPnt> list)
        {
            // Missing FormCtrlTarget children give an empty list, and nothing is written.
            XmlNodeList xmlNodeList = SelectNodes("tsf:FormCtrlTarget", namespaceMgr, buildFormNode);
            if (xmlNodeList != null)
            {
                List<DbFormCtrlTargetPnt> fctpList = new List<DbFormCtrlTargetPnt>();
                foreach (XmlNode node in xmlNodeList)
                {
                    DbFormCtrlTarget formCtrlTarget = new DbFormCtrlTarget();
                    formCtrlTarget.XSectionsID = buildForm.XSectionsID;
                    formCtrlTarget.BuildFormID = buildForm.BuildFormID;
                    // Unlike the 3.0+ path, workType is read from the file here.
                    formCtrlTarget.WorkType = XmlReadHelper.GetAttrFormCtrlWorkType(node, "workType");
                    formCtrlTarget.ControlItem = XmlReadHelper.GetAttrFormCtrlItemType(node, "controlItem");
                    formCtrlTarget.TargetPntType = XmlReadHelper.GetAttrFormCtrlPntType(node, "targetPntType");     // 管理点の種類
                    formCtrlTarget.TargetScope = XmlReadHelper.GetAttrString(node, "targetScope");    // 施工管理目標値
                    formCtrlTarget.TargetRegio = XmlReadHelper.GetAttrString(node, "targetRegio");    // 施工管理目標値
                    // FormCtrlTargetPnt
                    SetComposedPoint_V20(dbConnection, node, buildForm.BuildFormID, list, ref formCtrlTarget);
                    // SetComposedPoint_V20 has to run before AddToDB so the point IDs are stored,
                    // and AddToDB before DbFormCtrlTargetPnt_AddList so FormCtrlTargetID is set.
                    formCtrlTarget.AddToDB(dbConnection);

                    // Returns one row for a single point, or two when the two IDs differ.
                    List<DbFormCtrlTargetPnt> tmpList = DbFormCtrlTargetPnt_AddList(formCtrlTarget, buildForm.BuildFormID);
                    if (tmpList != null)
                    {
                        fctpList.AddRange(tmpList);
                    }
                }
                if (fctpList != null && fctpList.Count > 0)
                {
                    // All target points of this build form are written in one call after the loop.
                    DbFormCtrlTargetPnt.AddToDB(dbConnection, fctpList);
                }
            }
        }

        /// <summary>
        /// 該当位置の出来形管理点(DbComposedPnt)を探す
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="node"></param>
        /// <param name="buildFormID"></param>
        /// <param name="list"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private static bool SetComposedPoint_V20(DBConnection dbConnection, XmlNode node, int buildFormID, List<DbComposedPnt> list, ref DbFormCtrlTarget target)
        {
            if (dbConnection != null && node != null && list != null && target != null)
            {
                // A single target point needs one code and any other type needs two, for example
                // "P1" or "P1 P2".
                int cmpPntCount = (target.TargetPntType == FormCtrlPntType.TargetPnt) ? 1 : 2;
                // The codes are space-separated in the element text.
                string[] stringArray = node.InnerText.Split(' ');                                        // 空白で区切る
                // Empty text or a leading space gives an empty first token and fails this check.
                if (stringArray.Length < cmpPntCount || string.IsNullOrEmpty(stringArray[0]))
                {
                    throw new XmlException("Insufficient data.");
                }

                // Codes are looked up only among the points of this build form.
                DbComposedPnt composedPnt = DbComposedPnt_SearchDbByCPCode(list, buildFormID, stringArray[0]);
                if (composedPnt == null)
                {
                    throw new XmlException(string.Format("Illegal data. Not found ComposedPnt {0}", stringArray[0]));
                }
                target.ComposedPntID1 = composedPnt.ComposedPntID;
                if (composedPnt.Controled != true)
                {
                    composedPnt.Controled = true;
                    composedPnt.UpdateToDB(dbConnection);
                }

                if (target.TargetPntType == FormCtrlPntType.TargetPnt)
                {
                    // With one point, both IDs are the same, which makes
                    // DbFormCtrlTargetPnt_AddList create just one row.
                    target.ComposedPntID2 = target.ComposedPntID1;
                }
                else
                {
                    DbComposedPnt composedPnt2 = DbComposedPnt_SearchDbByCPCode(list, buildFormID, stringArray[1]);
                    if (composedPnt2 == null)
                    {
                        throw new XmlException(string.Format("Illegal data. Not found ComposedPnt {0}", stringArray[1]));
                    }
                    target.ComposedPntID2 = composedPnt2.ComposedPntID;

                    if (composedPnt2.Controled != true)
                    {
                        composedPnt2.Controled = true;
                        composedPnt2.UpdateToDB(dbConnection);
                    }
                }

                return true;
            }
            return false;
        }
        #endregion

        #region 【Builder対応 for Ver.2.0のXMLの路体モデルデータ管理点の変換】該当位置の路体モデルデータ管理点を探す
        /// <summary>
        /// 該当位置の路体モデルデータ管理点を探す
        /// </summary>
        /// <param name="formCtrlTarget"></param>
        /// <returns></returns>    
        private static List<DbFormCtrlTargetPnt> DbFormCtrlTargetPnt_AddList(DbFormCtrlTarget formCtrlTarget, int buildFormID)
        {
            List<DbFormCtrlTargetPnt> list = new List<DbFormCtrlTargetPnt>();
            // nullチェック
            if (formCtrlTarget != null && list != null)
            {
                DbFormCtrlTargetPnt first = new DbFormCtrlTargetPnt();    // 管理点が１つの場合
                first.BuildFormID = buildFormID;
                first.ComposedPntID = formCtrlTarget.ComposedPntID1;
                // FormCtrlTargetID must already be assigned, so the target has to be stored before
                // this runs.
                first.FormCtrlTargetID = formCtrlTarget.FormCtrlTargetID;
                list.Add(first);

                // ２つの場合
                if (formCtrlTarget.ComposedPntID1 != formCtrlTarget.ComposedPntID2)
                {
                    DbFormCtrlTargetPnt second = new DbFormCtrlTargetPnt();
                    second.BuildFormID = buildFormID;
                    second.ComposedPntID = formCtrlTarget.ComposedPntID2;
                    second.FormCtrlTargetID = formCtrlTarget.FormCtrlTargetID;
                    list.Add(second);
                }
                // Holds one or two rows. The caller writes them all together.
                return list;
            }
            return null;
        }
        #endregion

        #region 【Builder対応 for Ver.1.xのXMLの路体モデルデータ管理点の変換】
        /// <summary>
        /// Used for non-TS files. It builds targets between neighbouring points of one build form.
        /// </summary>
        private static bool ConvertFormCtrlTarget(DBConnection dbConnection, DbBuildForm buildForm, List<DbComposedPnt> list)
        {
            if (dbConnection != null && buildForm != null)
            {
                // The build form's points sorted by position. DbComposedPnt.CompareByPosition
                // defines that order.
                List<DbComposedPnt> cmpPntList = DbComposedPnt_GetComposedPntListFromDB(list, buildForm.BuildFormID);
                if (cmpPntList != null)
                {
                    // 路体形状データ管理点
                    List<DbFormCtrlTarget> fctList = new List<DbFormCtrlTarget>();
                    // One target per adjacent pair of points in position order; n points give n -
                    // 1 targets.
                    for (int i = 0; i < (cmpPntList.Count - 1); i++)
                    {
                        // Returns a list of one target for each valid index.
                        List<DbFormCtrlTarget> temp= DbFormCtrlTarget_AddList(cmpPntList, buildForm, i);
                        if (temp != null)
                        {
                            fctList.AddRange(temp);
                        }
                    }
                    if (fctList != null && fctList.Count > 0)
                    {
                        // Targets are written before their points so that each gets its
                        // FormCtrlTargetID.
                        DbFormCtrlTarget.AddToDB(dbConnection, fctList);
                    }

                    // 路体生成モデルデータの管理点
                    List<DbFormCtrlTargetPnt> fctpList = new List<DbFormCtrlTargetPnt>();
                    foreach (DbFormCtrlTarget fct in fctList)
                    {
                        List<DbFormCtrlTargetPnt> temp = DbFormCtrlTargetPnt_AddList(fct, buildForm.BuildFormID);
                        if (temp != null)
                        {
                            fctpList.AddRange(temp);
                        }
                    }
                    if (fctpList != null && fctpList.Count > 0)
                    {
                        // The target points are written in one call after every target has an ID.
                        DbFormCtrlTargetPnt.AddToDB(dbConnection, fctpList);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 出来形管理点の取得
        /// </summary>
        /// <param name="list"></param>
        /// <param name="buildFormID"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> DbComposedPnt_GetComposedPntListFromDB(List<DbComposedPnt> list, int buildFormID)
        {
            if (list != null)
            {
                // Filtering on BuildFormID keeps only this form's points, even when the list holds
                // points of others.
                List<DbComposedPnt> targetList = list.FindAll(delegate(DbComposedPnt input){ return (input.BuildFormID == buildFormID); });
                targetList.Sort(DbComposedPnt.CompareByPosition);
                return targetList;
            }
            return null;
        }
       
        /// <summary>
        /// 路体形状データ管理点と路体生成ﾓﾃﾞﾙﾃﾞｰﾀの管理点（相対管理）
        /// </summary>
        /// <param name="composedPntList"></param>
        /// <param name="buildForm"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static List<DbFormCtrlTarget> DbFormCtrlTarget_AddList(List<DbComposedPnt> composedPntList, DbBuildForm buildForm, int index)
        {
            List<DbFormCtrlTarget> list = new List<DbFormCtrlTarget>();
            // nullチェック
            if (composedPntList != null && buildForm != null && ( 0 <= index && index < (composedPntList.Count - 1) )&& list != null)
            {
                int cmpPnt1 = 0; int cmpPnt2 = 0;
                // For left-side pairs the IDs are swapped, so point 1 is the one nearer the
                // centreline on both sides.
                if (composedPntList[index].LocationType == LocationType.Left)
                {
                    cmpPnt1 = composedPntList[index + 1].ComposedPntID;
                    cmpPnt2 = composedPntList[index].ComposedPntID;
                }
                else
                {
                    cmpPnt1 = composedPntList[index].ComposedPntID;
                    cmpPnt2 = composedPntList[index + 1].ComposedPntID;
                }
                DbFormCtrlTarget formCtrlTarget = new DbFormCtrlTarget();
                formCtrlTarget.BuildFormID = buildForm.BuildFormID;
                formCtrlTarget.ComposedPntID1 = cmpPnt1;
                formCtrlTarget.ComposedPntID2 = cmpPnt2;
                // Generated targets are always InnerOuter pairs.
                formCtrlTarget.TargetPntType = FormCtrlPntType.InnerOuter;
                // The XSectionsID comes from the build form, so the generated target belongs to
                // the same XSections.
                formCtrlTarget.XSectionsID = buildForm.XSectionsID;
                list.Add(formCtrlTarget);
                return list;
            }
            return null;
        }
        #endregion

        #endregion

        #region 【XmlImportHelper 属性解析系のメソッド】

        /// <summary>
        /// ファイルから該当位置情報の記録の抽出
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectionsNode"></param>
        /// <param name="schemaVersion"></param>
        /// <returns></returns>
        private static List<ComposedPntControl> AnalyzeFormCtrlTargetPnt(XmlNamespaceManager namespaceMgr, XmlNode xSectionsNode, uint schemaVersion)
        {
            if (xSectionsNode != null)
            {
                List<ComposedPntControl> listCmpPntCtrl = new List<ComposedPntControl>();
                // Versions before 3.0 keep targets inside each BuildForm, newer ones in a shared
                // FormCtrlTarget list.
                if (schemaVersion < 300)
                {
                    #region 3.0以前のバージョンのxmlの場合
                    // Pre-3.0: targets are read per XSection and BuildForm, and each record takes
                    // its distance and name from those parents.
                    XmlNodeList xSectionNodeList = SelectNodes("tsf:XSection", namespaceMgr, xSectionsNode);
                    foreach (XmlNode xSectionNode in xSectionNodeList)
                    {
                        Distance cumulativeDist = XmlReadHelper.GetAttrDistance(xSectionNode, "cumulativeDist");

                        XmlNodeList buildFormNodeList = SelectNodes("tsf:BuildForm", namespaceMgr, xSectionNode);
                        foreach (XmlNode buildFormNode in buildFormNodeList)
                        {
                            string buildFormName = XmlReadHelper.GetAttrString(buildFormNode, "name");

                            XmlNodeList formCtrlTargetNode = SelectNodes("tsf:FormCtrlTarget", namespaceMgr, buildFormNode);
                            foreach (XmlNode node in formCtrlTargetNode)
                            {
                                // TargetPnt needs one code, and any other type needs two.
                                int pntType = (XmlReadHelper.GetAttrFormCtrlPntType(node, "targetPntType") == FormCtrlPntType.TargetPnt) ? 1 : 2;
                                string[] nameArray = node.InnerText.Split(' ');     // 空白で区切る
                                if (nameArray.Length < pntType || string.IsNullOrEmpty(nameArray[0]))
                                {
                                    throw new XmlException("Insufficient data.");
                                }
                                // Every token is recorded, even extra ones beyond the one or two a
                                // target type needs.
                                for (int i = 0; i < nameArray.Length; i++)     // 管理点が２つあった場合
                                {
                                    ComposedPntControl cpc = new ComposedPntControl();
                                    cpc.CumulativeDist = cumulativeDist;
                                    cpc.BuildFormName = buildFormName;
                                    cpc.ComposedPntName = nameArray[i];
                                    listCmpPntCtrl.Add(cpc);
                                }
                            }
                        }
                    }
                    #endregion
                }
                else
				{
                    #region 3.0以降のバージョンのxmlの場合
                    // The path is relative to the XSections node. Each record carries its own
                    // distance, build form name and code.
                    XmlNodeList xSectionNodeList = SelectNodes("tsf:FormCtrlTarget/tsf:FormCtrlTargetPnt", namespaceMgr, xSectionsNode);
                    if (xSectionNodeList != null)
                    {
                        foreach (XmlNode node in xSectionNodeList)
                        {
                            ComposedPntControl cpc = new ComposedPntControl();
                            cpc.CumulativeDist   = XmlReadHelper.GetAttrDistance(node, "cumulativeDist");
                            cpc.BuildFormName    = XmlReadHelper.GetAttrString(node, "buildFormName");
                            cpc.ComposedPntName  = XmlReadHelper.GetAttrString(node, "code");
                            listCmpPntCtrl.Add(cpc);
                        }
                    }
                    #endregion
                }
                // Returned even when empty, and appended to the list data by the caller.
                return listCmpPntCtrl;
            }
            return null;
        }

        /// <summary>
        /// ファイルから出来形テンプレートの属性値の抽出
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectionsNode"></param>
        /// <param name="schemaInfo"></param>
        /// <returns></returns>
        private static List<BuildFormAnalyzeData> AnalyzeBuildFormAttributes(XmlNamespaceManager namespaceMgr, XmlNode xSectionsNode, uint schemaInfo)
        {
            if (xSectionsNode != null)
            {
                List<BuildFormAnalyzeData> list = new List<BuildFormAnalyzeData>();

                List<string> buildFormKeyList = new List<string>();
                // Returns one entry per distinct distance holding every build form found there,
                // and fills the key list with each distinct key in first-seen order.
                list = GetBuildFormAnalyzeData(namespaceMgr, xSectionsNode, schemaInfo, ref buildFormKeyList);

                if (list != null)
                {
                    List<BuildFormAnalyzeData> attrDataList = new List<BuildFormAnalyzeData>();
                    #region clear 
                    // attrDataList starts with one empty entry per distance. CopyToResultList then
                    // fills in the analysed items.
                    for (int i = 0; i < list.Count; i++)
                    {
                        BuildFormAnalyzeData item = new BuildFormAnalyzeData();
                        item.CumulativeDist = list[i].CumulativeDist;
                        attrDataList.Add(item);
                    }
                    #endregion

                    // Keys are analysed one at a time, so a form's attributes depend only on the
                    // sections that hold the same key.
                    foreach (string key in buildFormKeyList)
                    {
                        int startIndex = 0;
                        // Each pass picks up the next run of consecutive sections containing this
                        // key; a run ends where the key is missing.
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Example: key K at sections 0, 1 and 2, missing at 3, present at 4.
                            // The first call returns 0 to 2 and sets startIndex to 4, and the next
                            // returns 4 and leaves startIndex at 0.
                            List<BuildFormAnalyzeData> resultData = SearchByBuildFormKey(list, key, ref startIndex);
                            if (resultData == null)
                            {
                                break;
                            }
                            // Runs on copies of the items, so the full analysis list stays
                            // unmarked.
                            AnalyzeAttributes(ref resultData);
                            // Merges the marked copies into attrDataList by distance.
                            CopyToResultList(resultData, ref attrDataList);

                            // startIndex 0 means the scan reached the end, so there is nothing
                            // more for this key.
                            if (startIndex == 0)
                            {
                                break;
                            }
                        }
                    }
                    return attrDataList;
                }
            }
            return null;
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データの取得
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xSectionsNode"></param>
        /// <param name="schemaInfo"></param>
        /// <param name="listKeys"></param>
        /// <returns></returns>
        private static List<BuildFormAnalyzeData> GetBuildFormAnalyzeData(XmlNamespaceManager namespaceMgr, XmlNode xSectionsNode, uint schemaInfo, ref List<string> listKeys)
        {
            if (xSectionsNode != null && listKeys != null)
            {
                List<BuildFormAnalyzeData> listResult = new List<BuildFormAnalyzeData>();
                // Only XSection children are read, in file order, which fixes the order of the
                // entries.
                XmlNodeList xSectionNodeList = SelectNodes("tsf:XSection", namespaceMgr, xSectionsNode);

                foreach (XmlNode xSectionNode in xSectionNodeList)
                {
                    Distance cumulativeDist = XmlReadHelper.GetAttrDistance(xSectionNode, "cumulativeDist");
                    // The change flag comes from the section and is copied onto every build form
                    // item in it.
                    bool xSectChg = XmlReadHelper.GetAttrBool(xSectionNode, "xSectChg");
                    // Sections at the same distance share one entry, and all their build forms are
                    // appended to the last entry added.
                    if (SearchByCumulativeDist(listResult, cumulativeDist) == null)
                    {
                        BuildFormAnalyzeData analyzeData = new BuildFormAnalyzeData();
                        analyzeData.CumulativeDist = cumulativeDist;
                        listResult.Add(analyzeData);
                    }
                    // Each BuildForm in the section becomes one analysis item.
                    XmlNodeList buildFormNodeList = SelectNodes("tsf:BuildForm", namespaceMgr, xSectionNode);
                    foreach (XmlNode buildFormNode in buildFormNodeList)
                    {
                        BuildFormAnalyzeItem cmpPnt = GetBuildFormAnalyzeItem(namespaceMgr, buildFormNode, xSectChg, schemaInfo, ref listKeys);
                        
                        if (cmpPnt != null)
                        {
                            int lastIndex = listResult.Count - 1;
                            if (0 <= lastIndex && lastIndex < listResult.Count)
                            {
                                listResult[lastIndex].ListBuildForm.Add(cmpPnt);
                            }
                        }
                    }
                }
                // Empty when the XSections has no XSection children.
                return listResult;
            }
            return null;
        }

        /// <summary>
        /// 累積距離からの出来形テンプレートの属性値解析用データ
        /// </summary>
        /// <param name="list"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static BuildFormAnalyzeData SearchByCumulativeDist(List<BuildFormAnalyzeData> list, Distance cumulativeDist)
        {
            if (list != null)
            {
                // Uses the same 0.00001 m tolerance as the section search.
                return list.Find(delegate(BuildFormAnalyzeData input){ return CompareCumulativeDist(input.CumulativeDist, cumulativeDist) == 0;});
            }
            return null;
        }

        /// <summary>
        /// XmlNodeから出来形テンプレートの属性値解析用テータの要素を取得
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="xSectChg"></param>
        /// <param name="schemaInfo"></param>
        /// <param name="listKeys"></param>
        /// <returns></returns>
        private static BuildFormAnalyzeItem GetBuildFormAnalyzeItem(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, bool xSectChg, uint schemaInfo, ref List<string> listKeys)
        {
            if (buildFormNode != null && listKeys != null)
            {
                BuildFormAnalyzeItem item = new BuildFormAnalyzeItem();

                item.BuildFormName = XmlReadHelper.GetAttrString(buildFormNode, "name");
                // The same key function as for templates, so the analysis groups forms exactly as
                // templates are shared.
                item.BuildFormKey = GetDbBuildFormTemplateKeyName(namespaceMgr, buildFormNode, schemaInfo);
                item.XSectChg = xSectChg;
                
                // keyの追加、同じもののチェックも含めて
                if (string.IsNullOrEmpty(listKeys.Find(delegate(string input){ return input == item.BuildFormKey; })))
                {
                    // Keys are kept in first-seen order, without duplicates.
                    listKeys.Add(item.BuildFormKey);
                }

                // The points are parsed without the database, only to compare shapes between
                // sections.
                List<DbComposedPnt> listCmpPnt = GetComposedPointList(namespaceMgr, buildFormNode);
                if (listCmpPnt != null)
                {
                    item.ListComposedPnt.AddRange(listCmpPnt);
                }

                return item;
            }
            return null;
        }

        /// <summary>
        /// 出来形管理点の取得
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> GetComposedPointList(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode)
        {
            if (buildFormNode != null)
            {
                List<DbComposedPnt> list = new List<DbComposedPnt>();
                // The database-free overloads are used here, so analysis writes nothing.
                DbComposedPnt DbCmpPntCenter = ConvertComposedPntCenter(namespaceMgr, buildFormNode);
                if (DbCmpPntCenter != null)
                {
                    list.Add(DbCmpPntCenter);
                    List<DbComposedPnt> listL = ConvertComposedPntMain(namespaceMgr, buildFormNode, DbCmpPntCenter, LocationType.Left);
                    List<DbComposedPnt> listR = ConvertComposedPntMain(namespaceMgr, buildFormNode, DbCmpPntCenter, LocationType.Right);
                    if (listL != null)
                    {
                        list.AddRange(listL);
                    }
                    if (listR != null)
                    {
                        list.AddRange(listR);
                    }
                    // Sorting by position lines up point j across neighbouring sections for the
                    // interpolation check.
                    list.Sort(DbComposedPnt.CompareByPosition);
                    // Sorted, so that point j of one section lines up with point j of its
                    // neighbours.
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// 出来形管理点の取得 中央
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <returns></returns>
        private static DbComposedPnt ConvertComposedPntCenter(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode)
        {
            if (buildFormNode != null)
            {
                // The same parsing as the database version, but nothing is written and no template
                // or cross point is looked up.
                XmlNode composedPntNode = SelectSingleNode("tsf:ComposedPnt[@location = 'Center']", namespaceMgr, buildFormNode);
                bool seriesPnt = XmlReadHelper.GetAttrBool(composedPntNode, "seriesPnt", true);

                DbComposedPnt composedPnt = new DbComposedPnt();
                // テンプレート点の属性を取得するため必要
                composedPnt.Existence = XmlReadHelper.GetAttrBool(composedPntNode, "existence");
                composedPnt.SlopeType = SlopeType.Center;
                // A new template point carries only the location, for the point's location type.
                DbTemplatePnt templatePnt = new DbTemplatePnt();
                templatePnt.LocationType = LocationType.Center;
                composedPnt.TemplatePnt = templatePnt;

                SlopeType slopeType = XmlReadHelper.GetAttrSlopeType(composedPntNode, "dataType");
                if (slopeType != SlopeType.Undefined)
                {
                    composedPnt.SlopeType = slopeType;
                }
                string[] array = composedPntNode.InnerText.Split(' ');
                if (array == null || array.Length != 2)
                {
                    throw new XmlException("ComposedPnt Illegal ComposedPnt Center");
                }

                // These values are the starting point for the side accumulation.
                composedPnt.CLOffset = double.Parse(array[0]);
                composedPnt.H = double.Parse(array[1]);
                return composedPnt;
            }   
            return null;
        }

        /// <summary>
        /// 出来形管理点の取得（右・左）
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="buildFormNode"></param>
        /// <param name="centerPnt"></param>
        /// <param name="locationType"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> ConvertComposedPntMain(XmlNamespaceManager namespaceMgr, XmlNode buildFormNode, DbComposedPnt centerPnt, LocationType locationType)
        {
            if (buildFormNode != null && centerPnt != null)
            {
                XmlNodeList composedPntList = SelectNodes((locationType == LocationType.Left) ? "tsf:ComposedPnt[@location = 'Left']" : "tsf:ComposedPnt[@location = 'Right']", namespaceMgr, buildFormNode);

                if (composedPntList != null)
                {
                    // Each side starts again from the centre point's offset and height.
                    Distance lastClOffset = centerPnt.CLOffset;
                    Distance lastH = centerPnt.H;
                    List<DbComposedPnt> list = new List<DbComposedPnt>();
                    foreach (XmlNode composedNode in composedPntList)
                    {
                        DbComposedPnt pnt = new DbComposedPnt();

                        string name = XmlReadHelper.GetAttrString(composedNode, "code");    // 出来形名

                        // テンプレート点の属性を取得するため必要
                        pnt.Existence = XmlReadHelper.GetAttrBool(composedNode, "existence");
                        pnt.ComponentType = XmlReadHelper.GetAttrComponentType(composedNode, "componentType");
                        DbTemplatePnt templatePnt = new DbTemplatePnt();
                        // Only the side is set on the template point.
                        templatePnt.LocationType = locationType;
                        pnt.TemplatePnt = templatePnt;
                        // The slope type is decided before the offsets are accumulated.
                        SetComposedPnt_SlopeType(composedNode, ref pnt);
                        SetCLOffsetAndHeight(composedNode, pnt, ref lastClOffset, ref lastH);

                        // Non-series points still move the running offset and height, but they are
                        // left out of the list used for comparison.
                        if (XmlReadHelper.GetAttrBool(composedNode, "seriesPnt", true))
                        {
                            list.Add(pnt);
                        }
                    }
                    // Holds only series points, matching the points of the stored templates.
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// 中央からの出来形管理点の取得
        /// </summary>
        /// <param name="node"></param>
        /// <param name="pnt"></param>
        /// <param name="W"></param>
        /// <param name="H"></param>
        /// <returns></returns>
        private static bool SetCLOffsetAndHeight(XmlNode node, DbComposedPnt pnt, ref Distance W, ref Distance H)
        {
            if (node != null && pnt != null)
            {
                string[] array = node.InnerText.Split(' ');
                // Fewer than two numbers leave the point and the running totals unchanged.
                if (array.Length < 2)
                {
                    return false;
                }

                double rslt0, rslt1;

                if (pnt.SlopeType == SlopeType.PercentWidth)
                {
                    rslt0 = double.Parse(array[0]);
                    // PercentWidth gives the width and a cross slope in percent; width 3.5 and -2
                    // give a height change of -0.07.
                    rslt1 = Math.Abs(rslt0) * double.Parse(array[1]) / 100;
                }
                else if (pnt.SlopeType == SlopeType.RateHeight)
                {
                    rslt1 = double.Parse(array[0]);
                    // RateHeight gives the height and a slope ratio; height 2 and ratio 1.5 give a
                    // width of 3.
                    rslt0 = Math.Abs(rslt1) * double.Parse(array[1]);
                }
                else
                {
                    // Other slope types give the width and the height change directly, for example
                    // 2.0 and 0.1.
                    rslt0 = double.Parse(array[0]);
                    rslt1 = double.Parse(array[1]);
                }

                // Left points move to more negative offsets, right points to more positive; this
                // relies on pnt.LocationType being set by the caller.
                pnt.CLOffset = W = (pnt.LocationType == LocationType.Left) ? (W - rslt0) : (W + rslt0);
                // Example: centre offset 0 and height 10. A right PercentWidth point "3.5 -2"
                // gives offset 3.5 and height 9.93.
                pnt.H        = H = H + rslt1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データの要素の検索
        /// </summary>
        /// <param name="listData"></param>
        /// <param name="buildFormKey"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static List<BuildFormAnalyzeData> SearchByBuildFormKey(List<BuildFormAnalyzeData> listData, string buildFormKey, ref int startIndex)
        {
            // An index past the end means the previous pass consumed every section for this key.
            if ((0 > startIndex) || (startIndex >= listData.Count))
            {
                // Returns null, which ends the caller's loop for this key.
                return null;
            }
            
            List<BuildFormAnalyzeData> result = new List<BuildFormAnalyzeData>();
            int i = 0;
            for (i = startIndex; i < listData.Count; i++)
            {
                BuildFormAnalyzeData data = listData[i];
                BuildFormAnalyzeData resultData = new BuildFormAnalyzeData();
                // A new entry per section, holding only items of this key.
                resultData.CumulativeDist = data.CumulativeDist;

                for (int j = 0; j < data.ListBuildForm.Count; j++)
                {
                    BuildFormAnalyzeItem item = data.ListBuildForm[j];
                    if (item.BuildFormKey == buildFormKey)
                    {
                        // A copy is made, so that SetAttributes on this run does not change the
                        // item held in the full analysis list.
                        BuildFormAnalyzeItem tempItem = new BuildFormAnalyzeItem(item);
                        resultData.ListBuildForm.Add(tempItem);
                    }
                }
                
                if (resultData.ListBuildForm.Count > 0)
                {
                    result.Add(resultData);
                    // Reset to 0 while matches continue; if the loop ends without a gap, 0 tells
                    // the caller the list is exhausted.
                    startIndex = 0;     // 引数そのものを書き換える。
                }
                else
                {
                    startIndex = i;     // 引数そのものを書き換える。
                    // Resumes after the gap on the next call; the gap section itself has no item
                    // for this key.
                    startIndex = startIndex + 1;
                    break;
                }
            }
            // May be empty when the section at startIndex lacks the key.
            return result;
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データのからの属性の取得
        /// </summary>
        /// <param name="listData"></param>
        private static void AnalyzeAttributes(ref List<BuildFormAnalyzeData> listData)
        {
            if (listData != null)
            {
                for (int i = 0; i < (listData.Count); i++)
                {
                	// A run of one section is both the start and the end.
                	if (listData.Count == 1)		// 路体形状データが１つの場合
                    {
                        List<BuildFormAnalyzeItem> itemList = listData[i].ListBuildForm;
                        SetAttributes((int)(BuildFormAttributes.Start | BuildFormAttributes.End), ref itemList);
                        listData[i].ListBuildForm = itemList;
                	}
                	else if (i == 0)
                    {
                        // The first section of a run starts the form.
                        List<BuildFormAnalyzeItem> itemList = listData[i].ListBuildForm;
                        SetAttributes((int)BuildFormAttributes.Start, ref itemList);
                        listData[i].ListBuildForm = itemList;
                    }
                    else if (i == listData.Count - 1)
                    {
                        // The last section of a run ends the form.
                        List<BuildFormAnalyzeItem> itemList = listData[i].ListBuildForm;
                        SetAttributes((int)BuildFormAttributes.End, ref itemList);
                        listData[i].ListBuildForm = itemList;
                    }
                    else if (1 <= i && i < (listData.Count - 1))
                    {
                        // Interior sections are compared with their immediate neighbours in the
                        // run.
                        BuildFormAnalyzeData dataStart = listData[i - 1];
                        BuildFormAnalyzeData dataCurrent = listData[i];
                        BuildFormAnalyzeData dataEnd = listData[i + 1] ;
                        AnalyzeAttributesMain(dataStart, ref dataCurrent, dataEnd);
                        // The entry is written back, although it is the same object.
                        listData[i] = dataCurrent;
                    }
                }
            }
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データのからの属性の取得（サブルーチン）
        /// </summary>
        /// <param name="dataStart"></param>
        /// <param name="dataCurrent"></param>
        /// <param name="dataEnd"></param>
        private static void AnalyzeAttributesMain(BuildFormAnalyzeData dataStart, ref BuildFormAnalyzeData dataCurrent, BuildFormAnalyzeData dataEnd)
        {
            if (dataStart != null && dataCurrent != null && dataEnd != null)
            {
                // The same index i picks the neighbouring sections' forms, so forms are paired by
                // their position within each entry.
                for (int i = 0; i < (dataCurrent.ListBuildForm.Count); i++)
                {
                    // xSectChgじゃない場合は、公差チェック
                    if (!dataCurrent.ListBuildForm[i].XSectChg)
                    {
                        AnalyzeAttributesChange(dataStart, ref dataCurrent, dataEnd, i);
                    }
                    else
                    {
                        // A change section in the middle of a run is marked Start, and
                        // SetAttributes adds Change as well.
                        AnalyzeAttributesBegin((int)BuildFormAttributes.Start, i, ref dataCurrent);
                    }
                }
            }
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データのからの属性の変化点の取得
        /// </summary>
        /// <param name="dataStart"></param>
        /// <param name="dataCurrent"></param>
        /// <param name="dataEnd"></param>
        /// <param name="i"></param>
        private static void AnalyzeAttributesChange(BuildFormAnalyzeData dataStart, ref BuildFormAnalyzeData dataCurrent, BuildFormAnalyzeData dataEnd, int i)
        {
            List<DbComposedPnt> listCmpPntStart = GetDbComposePntList(dataStart, i);
            List<DbComposedPnt> listCmpPntCurrent = GetDbComposePntList(dataCurrent, i);
            List<DbComposedPnt> listCmpPntEnd = GetDbComposePntList(dataEnd, i);
            
            // If a neighbour has no form at this index, the item keeps its attributes.
            if (listCmpPntStart != null && listCmpPntCurrent != null && listCmpPntEnd != null)
            {
                // 断面変化点でもない、かつ次断面が断面変化点
                if (!dataCurrent.ListBuildForm[i].XSectChg && dataEnd.ListBuildForm[i].XSectChg)
                {
                    // A form just before a change section ends its run there.
                    List<BuildFormAnalyzeItem> itemList = dataCurrent.ListBuildForm;
                    SetAttributes((int)BuildFormAttributes.End, ref itemList, i);
                    dataCurrent.ListBuildForm = itemList;  
                }
                else
                {
                    // Otherwise the interpolation test decides whether the form is Intermediate.
                    AnalyzeAttributesChangeMain(dataStart, ref dataCurrent, dataEnd, i);
                }
            }
            else
            {
                if (dataCurrent != null)
                {
                    // OR-ing 0 leaves the item unchanged. This path is taken only for forms that
                    // are not change sections.
                    AnalyzeAttributesBegin(0, i, ref dataCurrent);
                }
            }
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データのからの属性の変化点の取得（サブルーチン）
        /// </summary>
        /// <param name="dataStart"></param>
        /// <param name="dataCurrent"></param>
        /// <param name="dataEnd"></param>
        /// <param name="i"></param>
        private static void AnalyzeAttributesChangeMain(BuildFormAnalyzeData dataStart, ref BuildFormAnalyzeData dataCurrent, BuildFormAnalyzeData dataEnd, int i)
        {
            List<DbComposedPnt> listCmpPntStart = GetDbComposePntList(dataStart, i);
            List<DbComposedPnt> listCmpPntCurrent = GetDbComposePntList(dataCurrent, i);
            List<DbComposedPnt> listCmpPntEnd = GetDbComposePntList(dataEnd, i);
            
            if (listCmpPntStart != null && listCmpPntCurrent != null && listCmpPntEnd != null)
            {
                // 管理点ごとに判定
                for (int j = 0; j < (listCmpPntCurrent.Count); j++)
                {
                    DbComposedPnt pntStart = GetDbComposedPnt(listCmpPntStart, j);
                    DbComposedPnt pntCurrent = GetDbComposedPnt(listCmpPntCurrent, j);
                    DbComposedPnt pntEnd = GetDbComposedPnt(listCmpPntEnd, j);
                    if (pntStart != null && pntCurrent != null && pntEnd != null)
                    {
                        // 前後断面の内挿値に対して、誤差があるか否か
                        // 前後の距離で算出
                    	double Change = (double) ( (dataCurrent.CumulativeDist - dataStart.CumulativeDist) / (dataEnd.CumulativeDist - dataStart.CumulativeDist) );
                        // Example: neighbours at 0 and 20 with offsets 3.0 and 5.0, and the
                        // current section at 10. The factor is 0.5, the expected offset 4.0, and
                        // 4.002 would exceed 0.001.
                        Distance clOffset = pntStart.CLOffset + (pntEnd.CLOffset - pntStart.CLOffset) * Change;
                        Distance h = pntStart.H + (pntEnd.H - pntStart.H) * Change;

                        // A point that strays more than 1 mm from the straight-line interpolation
                        // marks the form as Intermediate, meaning its shape changes here.
                        if (Math.Abs((double)(pntCurrent.CLOffset - clOffset)) > 0.001 || Math.Abs((double)(pntCurrent.H - h)) > 0.001)
                        {
                            List<BuildFormAnalyzeItem> itemList = dataCurrent.ListBuildForm;
                            SetAttributes((int)BuildFormAttributes.Intermediate, ref itemList, i);
                            dataCurrent.ListBuildForm = itemList;
                            // One deviating point is enough, and the rest are not checked.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 出来形テンプレートの属性値解析用データのからの属性の始点からの取得
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="dataCurrent"></param>
        /// <param name="i"></param>
        private static void AnalyzeAttributesBegin(int attributes, int i, ref BuildFormAnalyzeData dataCurrent)
        {
            List<BuildFormAnalyzeItem> itemList = dataCurrent.ListBuildForm;
            SetAttributes(attributes, ref itemList, i);
            // The list is written back, although it is the same object.
            dataCurrent.ListBuildForm = itemList;
        }

        /// <summary>
        /// リスト中の各属性の設定
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="list"></param>
        /// <param name="index"></param>
        private static void SetAttributes(int attributes, ref List<BuildFormAnalyzeItem> list, int index)
        {
            if (list != null && (0 <= index && index < list.Count))
            {
                if (list[index].XSectChg)
                {
                    // Change points always carry Start as well as Change.
                    attributes = ((attributes & (int)BuildFormAttributes.Start) > 0) ? attributes : (attributes | (int)BuildFormAttributes.Start);
                    // Example: End on a change item becomes End | Start | Change.
                    list[index].Attributes = list[index].Attributes | attributes | (int)BuildFormAttributes.Change;
                }
                else
                {
                    // Bits are only added, never cleared.
                    list[index].Attributes = list[index].Attributes | attributes;
                }
            }
        }

        /// <summary>
        /// リストの各項目の属性の設定
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="list"></param>
        private static void SetAttributes(int attributes, ref List<BuildFormAnalyzeItem> list)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    SetAttributes(attributes, ref list, i);
                }
            }
        }

        /// <summary>
        /// 出来形管理点のリストの取得
        /// </summary>
        /// <param name="input"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static List<DbComposedPnt> GetDbComposePntList(BuildFormAnalyzeData input, int index)
        {
            if (input != null && (0 <= index && index < input.ListBuildForm.Count))
            {
                // Returns the item's sorted point list.
                return input.ListBuildForm[index].ListComposedPnt;
            }
            return null;
        }

        /// <summary>
        /// 出来形管理点の取得(リストから)
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static DbComposedPnt GetDbComposedPnt(List<DbComposedPnt> list, int index)
        {
            if (list != null && (0 <= index && index < list.Count))
            {
                // Returns null when index is out of range, and callers then skip the comparison.
                return list[index];
            }
            return null;
        }

        /// <summary>
        /// Copies the analysed items of one run into the result entries with the same distance.
        /// </summary>
        private static void CopyToResultList(List<BuildFormAnalyzeData> listData, ref List<BuildFormAnalyzeData> listResult)
        {
            for (int i = 0; i < (listResult.Count); i++)
            {
                for (int j = 0; j < listData.Count; j++)
                {
                    if (CompareCumulativeDist(listResult[i].CumulativeDist, listData[j].CumulativeDist) == 0)
                    {
                        // Results are merged per distance; an entry may collect items from several
                        // keys.
                        listResult[i].ListBuildForm.AddRange(listData[j].ListBuildForm);
                        // Each result entry takes items from the first run entry at its distance.
                        break;
                    }
                }
            }
        }
        #endregion


        #region 【XmlImportHelper 測定点 DB入力系のメソッド】
        /// <summary>
        /// 測定点の変換
        /// </summary>
        public static bool ConvertMsrPnts(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, uint schemaInfo, Dictionary<string, int> surveySetsDictionaly, bool importMsrCoordiante)
        {
            if (dbConnection != null && xmlDoc != null)
            {
                XmlNodeList msrPntsNodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);

                // The structure row, if one exists, receives the work name given by a MeasurePnts
                // group.
                DbStructureInfo dbStructureInfo = DbStructureInfo.SearchDB(dbConnection);

                // Each MeasurePnts group is stored as its own DbFormControlMeasurePnts row under
                // its alignment.
                foreach (XmlNode msrPntsNode in msrPntsNodeList)
                {
                    string alignmentValue = XmlReadHelper.GetAttrString(msrPntsNode, "refAlign");
                    // Measurement groups whose refAlign names no stored alignment are skipped
                    // without error.
                    List<DbAlignment> listAlignment = DbAlignment.SearchDbByName(dbConnection, alignmentValue);
                    if (listAlignment != null && listAlignment.Count > 0)
                    {
                        DbAlignment alignment = listAlignment[0];

                        DbFormControlMeasurePnts formControlMeasurePnts = new DbFormControlMeasurePnts();
                        formControlMeasurePnts.AlignmentID = alignment.AlignmentID;
                        // classification decides later whether unmatched points are kept.
                        formControlMeasurePnts.Classification = XmlReadHelper.GetAttrString(msrPntsNode, "classification");
                        string workName = XmlReadHelper.GetAttrString(msrPntsNode, "koujimei");            // 工事名
                        if (!string.IsNullOrEmpty(workName))
                        {
                            formControlMeasurePnts.WorkName = workName;
                            // Creates the structure row when none exists, and otherwise updates
                            // its work name when it differs. Later groups override earlier ones.
                            DbStructureInfo_AddToDB(dbConnection, ref dbStructureInfo, formControlMeasurePnts.WorkName);
                        }
                        
                        string observer = XmlReadHelper.GetAttrString(msrPntsNode, "sokuteisha");         // 測定者
                        if (!string.IsNullOrEmpty(observer))
                        {
                            formControlMeasurePnts.Observer = observer;
                        }
                        // operator, when present, overrides sokuteisha.
                        observer = XmlReadHelper.GetAttrString(msrPntsNode, "operator");
                        if (!string.IsNullOrEmpty(observer))
                        {
                            formControlMeasurePnts.Observer = observer;
                        }
                    	
                        formControlMeasurePnts.Note = XmlReadHelper.GetAttrString(msrPntsNode, "desc");
                        // Inserted before its points so that FCMsrPntsID is available to them.
                        formControlMeasurePnts.AddToDB(dbConnection);

                        if (!ConvertMsrPnt(dbConnection, namespaceMgr, msrPntsNode, formControlMeasurePnts, surveySetsDictionaly, importMsrCoordiante, schemaInfo))
                        {
                            // A false from one group stops the loop. Groups already written stay
                            // in the database.
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 工事情報の追加（追加していない場合）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="info"></param>
        /// <param name="workName"></param>
        private static void DbStructureInfo_AddToDB(DBConnection dbConnection, ref DbStructureInfo info, string workName)
        {
            // With no structure row yet, one is created from this work name.
            if (info == null)
            {
                info = new DbStructureInfo();
                info.WorkName = workName;
                // The structure type is set to this fixed value when no structure row exists yet.
                info.StructureType = "道路土工";
                info.AddToDB(dbConnection);
                return;
            }
            // Only a differing name triggers an update, so a repeated name causes no write.
            if (info != null && info.WorkName != workName)
            {
                info.WorkName = workName;
                info.UpdateToDB(dbConnection);
            }
        }

        /// <summary>
        /// 路体形状測定点情報の変換
        /// </summary>
        private static bool ConvertMsrPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode msrPntsNode, DbFormControlMeasurePnts parentMsrPnts, Dictionary<string, int> surveySetsDictionaly, bool importMsrCoordiante, uint schemaInfo)
        {
            if (dbConnection != null && msrPntsNode != null && parentMsrPnts != null && surveySetsDictionaly != null)
            {
                XmlImportHelper.SchemaType schemaType;
                uint schemaVersion = 0;
                GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

                // The XSections rows of this alignment, read from the database.
                List<DbXSections> listDbXSections = DbXSections.GetXSectionsListFromDB(dbConnection, parentMsrPnts.AlignmentID);
            	// The whole section set is loaded once and shared by every measured point below.
            	XSectionListData listData = SearchDBAll(dbConnection);

                // An alignment without XSections stores no measured points, yet the method still
                // returns true.
                if (listDbXSections.Count > 0)
                {
                    // Only the first XSections of the alignment is used for matching.
                    DbXSections xsections = listDbXSections[0];

                    XmlNodeList nodeList = SelectNodes("tsf:MeasurePnt", namespaceMgr, msrPntsNode);
                	if (nodeList != null)
                    {
                        // Templates are narrowed to this XSections from the full list.
                        List<DbBuildFormTemplate> listTemplate = DbBuildFormTemplate_GetBuildFormTemplateListFromDB(listData.ListDbBuildFormTemplate, xsections.XSectionsID);

                        // All stations are loaded once to resolve surveySets names.
                        List<DbStation> listStat = DbStation.GetStationListFromDB(dbConnection);
                        foreach (XmlNode node in nodeList)
                        {
                            DbFormControlMeasurePnt formCtrlMsrPnt = new DbFormControlMeasurePnt();

                            formCtrlMsrPnt.UserCode = XmlReadHelper.GetAttrString(node, "targetPnt");   // 測定点名称
                            bool result = false;

                            string buildFormName = XmlReadHelper.GetAttrString(node, "buildFormName", string.Empty);
                            Distance controlSect = XmlReadHelper.GetAttrDistance(node, "controlSect");
                            // Without controlSect the point is matched only to a template. With
                            // it, it is matched to a section and a composed point.
                            if (!controlSect.HasValue)
                            {
                                result = SetFormControlMeasurePnt_UserXSection(buildFormName, listTemplate, ref formCtrlMsrPnt);
                            }
                            else
                            {
                            	result = SetFormControlMeasurePnt_ControlXSection(dbConnection, node, parentMsrPnts, xsections, listTemplate, listData, schemaInfo, ref formCtrlMsrPnt);
                            }

                            // A point whose matching returned false is not stored.
                            if (result)
                            {
                                formCtrlMsrPnt.FCMsrPntsID = parentMsrPnts.FCMsrPntsID;      // 工事情報ID
                                formCtrlMsrPnt.CumulativeDist = XmlReadHelper.GetAttrDistance(node, "cumulativeDist");
                                formCtrlMsrPnt.CLOffset = XmlReadHelper.GetAttrDistance(node, "cLOffset");
                                formCtrlMsrPnt.Note = XmlReadHelper.GetAttrString(node, "desc");     // 備考 
                                // 0 when the surveySets name is unknown.
                                int stationID = SearchStationID(XmlReadHelper.GetAttrString(node, "surveySets"), listStat, surveySetsDictionaly);
                                // From version 3.0 on, TS points must reference a known survey
                                // set; otherwise the whole import returns false.
                                if (schemaType == SchemaType.TSFormControlData && schemaVersion > 300 && stationID == 0)
                                {
                                    return false;
                                }

                                // The coordinate row is written first, since both raw rows use its
                                // CoordID and PointID.
                                DbCoordinate msrCoord = DbCoordinate_AddToDB(dbConnection, node, importMsrCoordiante);
                                DbImpRawData impData = DbImpRawData_AddToDB(dbConnection, node, msrCoord, stationID);
                                DbGPSRawData gpsData = DbGPSData_AddToDB(dbConnection, node, msrCoord, stationID);

                                // A point with a satNum attribute is stored as GPS data; otherwise
                                // the TS raw row is linked. Both raw rows are still written.
                                if (gpsData != null)
                                {
                                    formCtrlMsrPnt.ImpRawID = null;
                                    formCtrlMsrPnt.GPSRawID = gpsData.GPSRawID;
                                }
                                else
                                {
                                    formCtrlMsrPnt.ImpRawID = impData.ImpRawID;
                                    formCtrlMsrPnt.GPSRawID = null;
                                }
                                // Inserted once all links are set.
                                formCtrlMsrPnt.AddToDB(dbConnection);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 路体形状測定点情報の変換（該当位置での測定・座標値管理データ）
        /// </summary>
        private static bool SetFormControlMeasurePnt_ControlXSection(DBConnection dbConnection, XmlNode measurePntNode, DbFormControlMeasurePnts parentMsrPnts, DbXSections xsections, List<DbBuildFormTemplate> templateList, XSectionListData listData, uint schemaInfo, ref DbFormControlMeasurePnt msrPnt)
        {
            string targetPnt = XmlReadHelper.GetAttrString(measurePntNode, "targetPnt");
            string buildFormName = XmlReadHelper.GetAttrString(measurePntNode, "buildFormName", string.Empty);
            Distance controlSect = XmlReadHelper.GetAttrDistance(measurePntNode, "controlSect");
            // When no section is found, the point keeps no section link and true is still
            // returned.
            DbXSection xSection = DbXSection.SearchDbByCumulativeDist(dbConnection, xsections.XSectionsID, controlSect);

            if (xSection != null)
            {
                DbComposedPnt DbCmpPnt = null;
                DbBuildForm found = null;
                // found is set to the last build form examined, even when none held the code.
                DbCmpPnt = SearchComposedPnt_BuildForm(dbConnection, measurePntNode, xSection.XSectionID, schemaInfo, listData, ref found);

                if (DbCmpPnt == null)
                {
                	// An unmatched point is kept only for the ExtraFormControl or Any
                	// classifications.
                	if (parentMsrPnts.Classification != "ExtraFormControl" &&
                	    parentMsrPnts.Classification != "Any")
                	{
                		return false;
                	}

                    msrPnt.UserCode = targetPnt;
                    // A template is chosen by name only if none was set yet.
                    if (msrPnt.TemplateID == 0)
                    {
                        SetFormControlMeasurePnt_ControlXSection(buildFormName, templateList, found, ref msrPnt);
                    }
                }
                else
                {
                    // A matched point gives its template, target and build form.
                    msrPnt.TemplateID = DbCmpPnt.TemplateID;
                    msrPnt.TargetPointID = DbCmpPnt.ComposedPntID;
                    msrPnt.BuildFormID = DbCmpPnt.BuildFormID;
                }
                // Set for matched and for kept unmatched points.
                msrPnt.XSectionID = xSection.XSectionID;
            }
            return true;
        }

        /// <summary>
        /// 該当位置の出来形管理(DbComposedPnt)の検索
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="measurePntNode"></param>
        /// <param name="xSectionID"></param>
        /// <param name="schemaInfo"></param>
        /// <param name="found"></param>
        /// <returns></returns>
        private static DbComposedPnt SearchComposedPnt_BuildForm(DBConnection dbConnection, XmlNode measurePntNode, int xSectionID, uint schemaInfo, XSectionListData listData, ref DbBuildForm found)
        {
            XmlImportHelper.SchemaType schemaType;
            uint schemaVersion = 0;
            GetSchemaInfo(schemaInfo, out schemaType, out schemaVersion);

            bool xSectChg = XmlReadHelper.GetAttrBool(measurePntNode, "xSectChg");
            string buildFormName = XmlReadHelper.GetAttrString(measurePntNode, "buildFormName", string.Empty);
            string targetPnt = XmlReadHelper.GetAttrString(measurePntNode, "targetPnt");

            // The section's build forms come from the preloaded list.
            List<DbBuildForm> buildFormList = DbBuildForm_GetBuildFormListFromDB(listData.ListBuildForm, xSectionID);
            foreach (DbBuildForm buildForm in buildFormList)
            {
                // Up to version 3.0, build-form name and change flag are ignored and the first
                // form holding the code wins.
                if (schemaVersion <= 300 || (buildForm.Name == buildFormName && (!xSectChg || (buildForm.Attributes & (int)BuildFormAttributes.Change) > 0)))
                {
                    found = buildForm;
                    // Codes are searched only among the points of this build form.
                    DbComposedPnt DbCmpPnt = DbComposedPnt_SearchDbByCPCode(listData.ListComposedPnt, buildForm.BuildFormID, targetPnt);
                    if (DbCmpPnt != null)
                    {
                        return DbCmpPnt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 路体形状データのインポート情報の変換(すべて読み込む)
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        private static XSectionListData SearchDBAll(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                XSectionListData listData = new XSectionListData();

                // Each table is searched with a null filter, and the results go into one shared
                // object.
                listData.AddRange(DbXSection.SearchDB(dbConnection, null));

                listData.AddRange(DbBuildForm.SearchDB(dbConnection, null));

                listData.AddRange(DbBuildFormTemplate.SearchDB(dbConnection, null));

                listData.AddRange(DbComposedPnt.SearchDB(dbConnection, null));

                // Reused for every measured point of the group.
                return listData;
            }
            return null;
        }

        /// <summary>
        /// 出来形帳票テンプレートの取得（リストから）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="xSectionsID"></param>
        /// <returns></returns>
        private static List<DbBuildFormTemplate> DbBuildFormTemplate_GetBuildFormTemplateListFromDB(List<DbBuildFormTemplate> list, int xSectionsID)
        {
            if (list != null)
            {
                // Only templates of this XSections.
                return list.FindAll(delegate(DbBuildFormTemplate input) { return (input.XSectionsID == xSectionsID); });
            }
            return null;
        }

        /// <summary>
        /// 出来形帳票の取得（リストから）
        /// </summary>
        /// <param name="list"></param>
        /// <param name="xSectionID"></param>
        /// <returns></returns>
        private static List<DbBuildForm> DbBuildForm_GetBuildFormListFromDB(List<DbBuildForm> list, int xSectionID)
        {
            if (list != null)
            {
                // Only build forms of this section.
                return list.FindAll(delegate(DbBuildForm input) { return (input.XSectionID == xSectionID); });
            }
            return null;
        }

        /// <summary>
        /// 路体形状測定点情報の変換(ユーザ通過断面情報)
        /// </summary>
        /// <param name="buildFormName"></param>
        /// <param name="templateList"></param>
        /// <param name="msrPnt"></param>
        private static bool SetFormControlMeasurePnt_UserXSection(string buildFormName, List<DbBuildFormTemplate> templateList, ref DbFormControlMeasurePnt msrPnt)
        {
            if (!string.IsNullOrEmpty(buildFormName))
            {
                // The first template whose name equals the build form name wins. No match leaves
                // TemplateID unchanged.
                DbBuildFormTemplate template = templateList.Find(delegate(DbBuildFormTemplate temp) { return temp.Name == buildFormName; });
                if (template != null)
                {
                    msrPnt.TemplateID = template.TemplateID;
                }
            }
            else
            {
                // With no build form name, the first template is used; an empty template list
                // throws here.
                msrPnt.TemplateID = templateList[0].TemplateID;
            }
            // Always true, so every point without controlSect is stored.
            return true;
        }

        /// <summary>
        /// 路体形状測定点情報の変換（該当位置での測定・座標値管理データ）
        /// </summary>
        private static bool SetFormControlMeasurePnt_ControlXSection(string buildFormName, List<DbBuildFormTemplate> templateList, DbBuildForm buildForm, ref DbFormControlMeasurePnt msrPnt)
        {
            // The same template choice, plus the build form when its template matches.
            if (!string.IsNullOrEmpty(buildFormName))
            {
                DbBuildFormTemplate template = templateList.Find(delegate(DbBuildFormTemplate temp) { return temp.Name == buildFormName; });
                if (template != null)
                {
                    msrPnt.TemplateID = template.TemplateID;
                    if (buildForm != null && template.TemplateID == buildForm.TemplateID)
                    {
                        msrPnt.BuildFormID = buildForm.BuildFormID;
                    }
                }
            }
            else
            {
                msrPnt.TemplateID = templateList[0].TemplateID;
            }
            return true;
        }

        /// <summary>
        /// 測定位置の検索（リストから）
        /// </summary>
        /// <param name="surveySets"></param>
        /// <param name="stList"></param>
        /// <param name="surveySetsDictionaly"></param>
        /// <returns></returns>
        private static int SearchStationID(string surveySets, List<DbStation> stList, Dictionary<string, int> surveySetsDictionaly)
        {
            // 0 when the name is null, missing from the dictionary or not among the stations.
            int stationID = 0;
            int id;
            // The dictionary maps survey set names to station IDs, and the station list confirms
            // the ID exists.
            if (surveySets != null && stList != null && surveySetsDictionaly.TryGetValue(surveySets, out id))
            {
                foreach (DbStation st in stList)
                {
                    if (st.StationID == id)
                    {
                        stationID = st.StationID;
                        break;
                    }
                }
            }
            return stationID;
        }

        /// <summary>
        /// 測定座標に登録（絶対座標）
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="node"></param>
        /// <param name="importMsrCoordiante"></param>
        private static DbCoordinate DbCoordinate_AddToDB(DBConnection dbConnection, XmlNode node, bool importMsrCoordiante)
        {
            if (dbConnection != null && node != null)
            {
                string[] stringArray = node.InnerText.Split(' ');
                // East, north and height are required, and extra values are ignored.
                if (stringArray == null || stringArray.Length < 3)
                {
                    throw new XmlException("MeasurePnt　Insufficient coordinates.");
                }
                DbCoordinate msrCoord = new DbCoordinate();

                msrCoord.PointCtrl.PointName = XmlReadHelper.GetAttrString(node, "pntName");        // 測定点名
                msrCoord.CoordValue = new Coordinate((double)Distance.Parse(stringArray[0]),        // 東方向成分
                                                     (double)Distance.Parse(stringArray[1]),        // 北方向成分
                                                     (double)Distance.Parse(stringArray[2]));       // 標高

                // Without coordinate import, points are marked as not conforming to the CRS.
                msrCoord.PointType = (importMsrCoordiante) ? (int)(CoordType.Measured) : (int)(CoordType.NonConformingCRS);
                // Recorded as measured data.
                msrCoord.DataSource = DataSource.Measure;
                msrCoord.RecordedFunction = RecordedFunction.FormControl;

                // Must run before the raw rows, so that PointID and CoordID are assigned.
                msrCoord.AddToDB(dbConnection);
                return msrCoord;
            }
            return null;
        }

        /// <summary>
        /// 生データDB情報の登録
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="node"></param>
        /// <param name="msrCoord"></param>
        /// <param name="stationID"></param>
        private static DbImpRawData DbImpRawData_AddToDB(DBConnection dbConnection, XmlNode node, DbCoordinate msrCoord, int stationID)
        {
            if (dbConnection != null && node != null && msrCoord != null)
            {
                DbImpRawData msrImp = new DbImpRawData();

                msrImp.PointID = msrCoord.PointCtrl.PointID;          // 点ID

                msrImp.CoordID = msrCoord.CoordID;                    // 座標ID

                msrImp.MsrDate = XmlReadHelper.GetAttrDateTime(node, "timeStamp");          // 測定日時

                // prismMethod is parsed into the target type.
                msrImp.TargetType = XmlReadHelper.GetAttrTargetTypeNo(node, "prismMethod");              // 照準先

                msrImp.StationID = stationID;                                               // 設置点ID

                // A TS raw row is written for every point, GPS or not.
                msrImp.AddToDB(dbConnection);                                               // 生データDBへの登録
                return msrImp;
            }
            return null;
        }

        /// <summary>
        /// GPS座標データの登録
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="measurePntNode"></param>
        /// <param name="msrCoord"></param>
        /// <param name="stationID"></param>
        /// <returns></returns>
        private static DbGPSRawData DbGPSData_AddToDB(DBConnection dbConnection, XmlNode measurePntNode, DbCoordinate msrCoord, int stationID)
        {
            if (dbConnection != null && measurePntNode != null && msrCoord != null)
            {
                DbGPSRawData gpsData = new DbGPSRawData();

                gpsData.NumSatellite = XmlReadHelper.GetAttrInt(measurePntNode, "satNum");                      // 衛星数
                // rms is read only when the attribute is present.
                if (measurePntNode.Attributes["rms"] != null)
                {
                    gpsData.RMS = (double)XmlReadHelper.GetAttrDistance(measurePntNode, "rms");                 // rms
                }
                gpsData.EpocNum = XmlReadHelper.GetAttrInt(measurePntNode, "epocNum");                          // エポック数
                
                // GPS data is stored only when satNum is present.
                if (gpsData.NumSatellite != null)
                {
                    gpsData.PointID = msrCoord.PointCtrl.PointID;           // 点ID

                    // 座標ID
                    gpsData.CoordID = msrCoord.CoordID;

                    gpsData.MsrDate = XmlReadHelper.GetAttrDateTime(measurePntNode, "timeStamp");              // 測定日時

                    gpsData.StationID = stationID;                                                             // 設置点ID

                    gpsData.AddToDB(dbConnection);                  // GPSデータのDBへの登録

                    return gpsData;
                }
            }
            // null means there is no satNum, and the caller then links the TS raw row.
            return null;
        }
        #endregion

        #region 【XmlImportHelper 測地情報 DB入力系のメソッド】

        /// <summary>
        /// 測地情報の変換
        /// </summary>
        public static bool ConvertSurveySets(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath, ref Dictionary<string, int> surveySetsDictionary)
        {
            if (dbConnection != null && xmlDoc != null && surveySetsDictionary != null)
            {
                XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);

                if (nodeList != null)
                {
                    // Each SurveySets element becomes one station, whose position and reference
                    // points are converted in that order.
                    foreach (XmlNode node in nodeList)
                    {
                        DbStation dbStation = new DbStation();

                        dbStation.EquipmentType = XmlReadHelper.GetAttrEquipmentType(node, "equipmentType");
                        dbStation.SetupWay      = XmlReadHelper.GetAttrSetupWay(node, "setupType");   
                        dbStation.SetupDate     = XmlReadHelper.GetAttrDateTime(node, "timeStamp");
                        dbStation.Note          = XmlReadHelper.GetAttrString(node, "desc");
                        
                        // Must run first: it writes the station and assigns the StationID that the
                        // reference points use.
                        ConvertSurveyPosition(dbConnection, node, ref dbStation, ref surveySetsDictionary);
                        ConvertSurveyRefPnt(dbConnection, namespaceMgr, node, dbStation);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 測地情報の変換(設置点 測地情報)
        /// </summary>
        private static bool ConvertSurveyPosition(DBConnection dbConnection, XmlNode surveySetsNode, ref DbStation station, ref Dictionary<string, int> surveySetsDictionary)
        {
            if (dbConnection != null && surveySetsNode != null && station != null && surveySetsDictionary != null)
            {
                string name = XmlReadHelper.GetAttrString(surveySetsNode, "name");

                // Only the first SurveyPosition child is used, and the method returns after it.
                foreach (XmlNode node in surveySetsNode.ChildNodes)
                {
                    // 測点
                    if (node.Name.Contains("SurveyPosition"))
                    {
                        // 後視交会法以外の場合は点名から座標値を取得し、設置点に保存する。
                        if (station.SetupWay != SetupWay.Resection)
                        {
                            string pntName = XmlReadHelper.GetAttrString(node, "pntName");
                            if (!string.IsNullOrEmpty(pntName))
                            {
                                // 3 is the coordinate point type used for the lookup by name.
                                List<DbCoordinate> listCoord = DbCoordinate.SearchDbByNameAndType(dbConnection, pntName, 3);
                                if (listCoord != null && listCoord.Count > 0)
                                {
                                    DbCoordinate result = new DbCoordinate();
                                    result = listCoord[0];
                                    // The coordinates of the named point become the station
                                    // position.
                                    station.Ni = result.CoordValue.N;
                                    station.Ei = result.CoordValue.E;
                                    station.Zi = result.CoordValue.Z;
                                    station.CoordID = result.CoordID;

                                    // 設置点側の点番号IDの置き換え
                                    DbPointNameControl pointName = new DbPointNameControl();
                                    // A new point-name row is created for the station, copying the
                                    // found name.
                                    pointName.PointName = result.PointCtrl.PointName;
                                    pointName.AddToDB(dbConnection);
                                    station.StnPointID = pointName.PointID;
                                }
                            }
                        }
                        // setHeight defaults to 0 when absent.
                        station.Hi = XmlReadHelper.GetAttrDistance(node, "setHeight", 0);
                        // CDATAに座標値がある場合
                        if (node.InnerText.Length > 0)
                        {
                            // Coordinates in the element text override the ones taken from the
                            // named point.
                            string[] stringArray = node.InnerText.Split(' ');
                            if (stringArray == null || stringArray.Length < 3)
                            {
                                throw new XmlException("SurveyPosition Insufficient coordinates.");
                            }
                            station.Ni = Distance.Parse(stringArray[0]);
                            station.Ei = Distance.Parse(stringArray[1]);
                            station.Zi = Distance.Parse(stringArray[2]);
                            // The file gives the instrument position; the stored Z excludes the
                            // instrument height, for example 12.5 - 1.5 = 11.0.
                            station.Zi -= station.Hi;       // 標高は機器の高さを除いた値を保存する。
                        }
                        // AddToDB assigns the StationID used below.
                        station.AddToDB(dbConnection);
                        // Duplicate survey set names throw here, because Dictionary.Add rejects
                        // them.
                        surveySetsDictionary.Add(name, station.StationID);  // 辞書テーブルにデータを追加
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 測地情報の変換(基準点 測地情報)
        /// </summary>
        private static bool ConvertSurveyRefPnt(DBConnection dbConnection, XmlNamespaceManager namespaceMgr, XmlNode surveySetsNode, DbStation station)
        {
            if (dbConnection != null && surveySetsNode != null && station != null)
            {
                // Relative to the SurveySets node, and read in file order.
                XmlNodeList xmlNodeList = SelectNodes("tsf:SurveyRefPnt", namespaceMgr, surveySetsNode);

                int cnt = 0;
                foreach (XmlNode node in xmlNodeList)
                {
                    DbStationRefPnt stRefPnt = new DbStationRefPnt();
                    stRefPnt.RefType        = XmlReadHelper.GetAttrRefType(node, "refType");
                    string pntName          = XmlReadHelper.GetAttrString(node, "pntName");
                    Distance targetHeight   = XmlReadHelper.GetAttrDistance(node, "targetHeight");

                    // The first reference point is taken as the backsight and sets the station's
                    // backsight angle; the rest are stored as TS observations.
                    if (cnt == 0)
                    {
                        // 最初の１件目は後視
                        DbBSRawData bsRaw = DbBSRawData_AddToDB(dbConnection, pntName, targetHeight, ref station);
                        // The backsight row's ID links the reference point.
                        stRefPnt.BSRawID = bsRaw.BSRawID;
                    }
                    else
                    {
                        // 後視以外はTS
                        DbTSRawData tsRaw = DbTSRawData_AddToDB(dbConnection, pntName, targetHeight, station.StationID);
                        stRefPnt.TSRawID = tsRaw.TSRawID;
                    }
                    // Every reference point belongs to this station.
                    stRefPnt.StationID = station.StationID;     // 設置点の識別コード
                    stRefPnt.AddToDB(dbConnection);
                    cnt++;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 後視情報の登録
        /// </summary>
        private static DbBSRawData DbBSRawData_AddToDB(DBConnection dbConnection, string pntName, Distance targetHeight, ref DbStation station)
        {
            if (dbConnection != null)
            {
                DbBSRawData bsRaw = new DbBSRawData();

                bsRaw.Ht = targetHeight;

                if (!string.IsNullOrEmpty(pntName))
                {
                    // The same point type 3 lookup as for the station position.
                    List<DbCoordinate> list = DbCoordinate.SearchDbByNameAndType(dbConnection, pntName, 3);
                    if (list != null && list.Count > 0)
                    {
                        bsRaw.PointID = list[0].PointCtrl.PointID;
                        // 視準方向角の置き換え
                        Angle dAngle = BasicCalc2D.CalcDirAngByCoord(new Coordinate((double)station.Ni, (double)station.Ei, (double)station.Zi), list[0].CoordValue);
                        // The direction from the station to the backsight point is normalised and
                        // written back to the station row.
                        station.BSInputAngle = dAngle.Normalization();
                        station.UpdateToDB(dbConnection);
                    }
                }
                
                bsRaw.StationID = station.StationID;     // 設置点ID
                // The time is the import time in UTC, not a value from the file.
                bsRaw.MsrDate = System.DateTime.UtcNow;   // 測定時刻

                bsRaw.AddToDB(dbConnection);            // 後視情報のDBへの登録
                return bsRaw;
            }
            return null;
        }

        /// <summary>
        /// 出来形機器校正結果情報の登録
        /// </summary>
        private static DbTSRawData DbTSRawData_AddToDB(DBConnection dbConnection, string pntName, Distance targetHeight, int stationID)
        {
            if (dbConnection != null)
            {
                DbTSRawData tsRaw = new DbTSRawData();

                tsRaw.Ht = targetHeight;
                if (!string.IsNullOrEmpty(pntName))
                {
                    List<DbCoordinate> list = DbCoordinate.SearchDbByNameAndType(dbConnection, pntName, 3);
                    if (list != null && list.Count > 0)
                    {
                        tsRaw.PointID = list[0].PointCtrl.PointID;
                    }
                }
                // Like the backsight, this is the import time in UTC.
                tsRaw.MsrDate = System.DateTime.UtcNow;
                tsRaw.StationID = stationID;

                tsRaw.AddToDB(dbConnection);            // TSデータのDBへの登録
                return tsRaw;
            }
            return null;
        }
        #endregion

        #region XmlImportHelper 測定点の有無チェック
        /// <summary>
        /// 測定点の有無をチェックする時の内部メソッド。
        /// </summary>
        /// <param name="namespaceMgr"></param>
        /// <param name="xmlDoc"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public static bool IsIncludeMeasurePnts(XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc, string xPath)
        {
            if (xmlDoc != null)
            {
                // Counts every MeasurePnts element under the root.
                XmlNodeList nodeList = SelectNodes(xPath, namespaceMgr, xmlDoc);
                
                if (nodeList == null || nodeList.Count <= 0)
                {
                    // 測定点が１つもない場合
                    return false;
                }
                // 測定点が１つでもある場合
                return true;
            }
            return false;
        }
        #endregion

        #region SelectNodes and SelectSingleNode メソッド
        private static XmlNodeList SelectNodes(string xPath, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc)
        {
            // If the prefixed query finds nothing, it is retried with "tsf:" removed, for files
            // that declare no namespace on those elements.
            XmlNodeList result = xmlDoc.SelectNodes(xPath, namespaceMgr);
        	if (result == null || result.Count == 0)
            {
                // Only the tsf prefix is removed for the retry.
                string resultPath = RePlace(xPath);
                result = xmlDoc.SelectNodes(resultPath, namespaceMgr);
            }
            return result;
        }
        
        private static string RePlace(string xPath)
        {
        	// Only tsf is stripped; rgm: parts stay, so a path mixing both prefixes still needs
        	// the rgm namespace.
        	return xPath.Replace("tsf:", "");
        }
        
        private static XmlNodeList SelectNodes(string xPath, XmlNamespaceManager namespaceMgr, XmlNode xmlNode)
        {
            // The same retry, for a query relative to a node.
            XmlNodeList result = xmlNode.SelectNodes(xPath, namespaceMgr);
        	if (result == null || result.Count == 0)
            {
                string resultPath = RePlace(xPath);
                result = xmlNode.SelectNodes(resultPath, namespaceMgr);
        	}
            return result;
        }

        private static XmlNode SelectSingleNode(string xPath, XmlNamespaceManager namespaceMgr, XmlDocument xmlDoc)
        {
            // The first match, or the first match after the retry.
            XmlNode result = xmlDoc.SelectSingleNode(xPath, namespaceMgr);
        	if (result == null)
            {
                string resultPath = RePlace(xPath);
                result = xmlDoc.SelectSingleNode(resultPath, namespaceMgr);
        	}
            return result;
        }

        private static XmlNode SelectSingleNode(string xPath, XmlNamespaceManager namespaceMgr, XmlNode xmlNode)
        {
            XmlNode result = xmlNode.SelectSingleNode(xPath, namespaceMgr);
        	if (result == null)
            {
                string resultPath = RePlace(xPath);
                result = xmlNode.SelectSingleNode(resultPath, namespaceMgr);
            }
            return result;
        }
        #endregion

        #region メンバ変数
        /// <summary>
        /// Set by either constructor, and used by every instance Convert method.
        /// </summary>
        private DBConnection m_dbConnection;

        /// <summary>
        /// Set by LoadXML or by the full constructor, and null after a failed load.
        /// </summary>
        private XmlNamespaceManager m_namespaceMgr;

        /// <summary>
        /// The document every instance Convert method reads.
        /// </summary>
        private XmlDocument m_xmlDoc;

        // 上位16bit:スキーマタイプ、下位16bit:スキーマバージョン
        private uint m_schemaInfo;

        /// <summary>
        /// Created by ConvertSurveySets and read by ConvertMsrPnts.
        /// </summary>
        private Dictionary<string, int> m_surveySetsDictionary;

        /// <summary>
        /// Replaced by ConvertCRS. It starts empty, so ConvertRoadGm has no CRS name before then.
        /// </summary>
        private List<DbCRS> m_ListDbCRS = new List<DbCRS>();
        #endregion

        #region プロパティ クラス内定数
        // 追加距離が一致しているか比較する時に使用する閾値
        private const double EquivalenceRangeOfCumulativeDist = 0.00001;     // [m]
        #endregion
    }
}
