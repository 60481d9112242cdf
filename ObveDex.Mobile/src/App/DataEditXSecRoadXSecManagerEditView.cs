/*
 * Creates or edits one cross-section measure point record, which holds a section name and a
 * cumulative distance. XRadialMeasurePntsID chooses the mode: zero or less creates a new record,
 * while a positive ID loads that record in OnInitialzeView and updates it. Picking a section name
 * fills the read-only distance field from the base view's section when a horizontal alignment is
 * set. DoWork reads both fields, validates them, rejects a distance already used by another record
 * and writes to the database. When creating, it also computes the XSection at that distance.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///     [データ編集]-[横断道路]-[横断道路選択]-[アイテム作成][横断編集] のビューです。
    /// </summary>
    public class DataEditXSecRoadXSecManagerEditView : BaseXSectionUserSelectView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        public DataEditXSecRoadXSecManagerEditView(DataCenter dataCenter) : base(dataCenter)
        {
            Initialize();
        }

        /// <summary>
        ///     初期化を行います。
        /// </summary>
        /// <remarks></remarks>
        private void Initialize()
        {
            ViewTitle = Properties.Resources.RoadPlanXSection_Title;
            LayoutType = LayoutType.Setting;

            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            // The distance field is refreshed from this handler whenever the selected section name
            // changes.
            ViewXSectionName.SelectedChanged += this.xSectionName_Changed;

            ViewAddDist = new ViewDistance();
            ViewAddDist.TextMain = Properties.Resources.CommonRoad_Cumulative;
            // The accepted range is -99999.99 to 999999.99.
            ViewAddDist.Min = new Distance(-99999.99);
            ViewAddDist.Max = new Distance(999999.99);
            // The field is disabled, so its value comes only from the name-change handler or from
            // a loaded record.
            ViewAddDist.Enabled = false;
            ViewList.Add(ViewAddDist);
        }

        /// <summary>
        ///     断面名が変更された場合の処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void xSectionName_Changed(object sender, EventArgs e)
        {
            try
            {
                DataCenter dataCenter = DataCenter;
                // The distance is filled only when a horizontal alignment exists and its ID is
                // nonzero.
                if (dataCenter.Horizontal != null)
                {
                    if (dataCenter.Horizontal.HorizontalID != 0)
                    {
                        // The base view's check must yield a value, true or false, before its
                        // section's cumulative distance is copied into the field.
                        if (this.CheckInputData().HasValue)
                        {
                            // 道路名から、距離を算出して、表示
                            ViewAddDist.Item = UserXSection.CumulativDist;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        ///     累計距離のコントロールを取得します。
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public ViewDistance ViewAddDist { get; private set; }


        /// <summary>
        ///     ジオメトリ一覧のレコードのIDを取得 / 設定します。
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int XRadialMeasurePntsID { get; set; }

        /// <summary>
        /// 各値からConstructorで作成されるTBXSECTIONを戻すプロパティ
        /// </summary>
        public XSection XSection { get; private set; }

        /// <summary>
        ///     ポップアップメニュー項目の一覧を取得します。
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // Only one entry, element coordinate selection, is offered.
                List<SelectItemData> popupMenu = new List<SelectItemData>();

                // 要素座標選択
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_ElementCoordSelect, PopupMenuItem.Select, ref popupMenu);

                return popupMenu;
            }
        }

        /// <summary>
        /// <para>オプションメニュー項目の一覧を取得します。</para>
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // No option menu entries are shown for this view.
                return new List<SelectItemData>();
            }
        }

        /// <summary>
        /// ビューの情報から、各XSECTIONを作成するメソッド
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            string xSectionName = GetCenterName(this.ViewXSectionName.Item);
            Distance cumulativeDast = this.ViewAddDist.Item;

            // An ID of zero or less creates a new record. Otherwise the record with that ID is
            // updated.
            if (XRadialMeasurePntsID <= 0)
            {
                if (Create_XSection(DataCenter, xSectionName, cumulativeDast))
                {
                    // After a successful insert, the section is recalculated at the stored
                    // distance. DoWork succeeds only if that section can be built.
                    XSection = DataEditXSecRoadXSecManagerListView.CalcXSection(DataCenter, cumulativeDast);
                    return this.XSection != null;
                }
            }
            else
            {
                System.Nullable<bool> CheckInputBool = CheckInputData();
                // Only an explicit false from the base view's check stops the edit. A null result
                // goes on to the field checks below.
                if (CheckInputBool != null & CheckInputBool == false)
                {
                    return false;
                }

                if (Edit_XSection(DataCenter, XRadialMeasurePntsID, xSectionName, cumulativeDast))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     （複製と一部書き換え） XRadialMeasureControlからEdit_XSecitonを複製
        ///     新規作成をビューではなく、Questioned　モードに変更
        /// </summary>
        /// <param name="dataCenter">データセンター.</param>
        /// <param name="xRadialMeasurePntsID">X始点ID.</param>
        /// <param name="xSectionName">断面名.</param>
        /// <param name="cumulativeDist">累計距離.</param>
        /// <remarks></remarks>
        private static bool Edit_XSection(DataCenter dataCenter, int xRadialMeasurePntsID, string xSectionName, Distance cumulativeDist)
        {
            // Both the edit path and the create path run the same checks, in the same order: name,
            // characters, distance, then duplicate distance.
            if (CheckInputData(xSectionName, cumulativeDist) == false)
            {
                return false;
            }

            // This duplicate check ignores the record being edited, so saving it again with its
            // own unchanged distance passes.
            if (CheckSameXSection(dataCenter, xRadialMeasurePntsID, cumulativeDist) == false)
            {
                return false;
            }

            // 更新
            UpdateToDB(dataCenter, xRadialMeasurePntsID, xSectionName, cumulativeDist);

            return true;
        }

        /// <summary>
        /// (Control内の強制修正)　SectionName => GetCenterName
        /// CheckSameXSectionを複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xRadialMeasurePntsID"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static bool CheckSameXSection(DataCenter dataCenter, int xRadialMeasurePntsID, Distance cumulativeDist)
        {
            // A null data center or a distance without a value fails the check. A null record list
            // passes it.
            if (dataCenter != null && cumulativeDist.HasValue)
            {
                // 重複チェック
                List<XRadialMeasurePnts> list = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);
                if (list != null)
                {
                    // Distances are compared through RoundCalc.Compare, so two distances that
                    // compare as equal after its rounding count as duplicates.
                    if (list.Find(input => (RoundCalc.Compare(input.CumulativeDist, cumulativeDist) == 0) &&
                        input.XRadialMeasurePntsID != xRadialMeasurePntsID) != null)
                    {
                        MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_CumulativeSamePoint);

                        return false;
                    }
                    return true;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 入力チェックの共通処理
        /// </summary>
        /// <param name="xSectionName"></param>
        /// <param name="addDist"></param>
        /// <returns></returns>
        private static bool CheckInputData(string xSectionName, Distance addDist)
        {
            // Each failed check shows its own warning and stops at the first failure. An empty
            // name is reported before any character or distance problem.
            if (string.IsNullOrEmpty(xSectionName))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NoNumber);

                return false;
            }

            if (CheckIllegalCharacters(xSectionName) == false)
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InvalidStringInput);

                return false;
            }

            // An empty distance is rejected here, before any duplicate or database step.
            if (addDist == Distance.DataEmpty)
            {
                MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InputCumulative);

                return false;
            }

            return true;
        }

        /// <summary>
        ///     (BaseView比較: dataCennterを使わない) CheckIllegalCharactersを複製
        /// </summary>
        /// <param name="xSextionName"></param>
        /// <returns></returns>
        private static bool CheckIllegalCharacters(string xSextionName)
        {
            // The character class matches a backslash, a pipe, an asterisk, a comma or a question
            // mark. A name containing none of them is accepted.
            return !new Regex(@"[\\|*|,|?]").Match(xSextionName).Success;
        }

        /// <summary>
        ///     (複製) UpdateToDBを複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xRadialMeasurePntsID"></param>
        /// <param name="xSectionName"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static bool UpdateToDB(DataCenter dataCenter, int xRadialMeasurePntsID, string xSectionName, Distance cumulativeDist)
        {
            // The stored record is loaded, changed and written back whole. If no record has this
            // ID, nothing is written and false is returned.
            XRadialMeasurePnts xRadialMeasurePnts = XRadialMeasureControl.SearchDBXRadialMeasurePnts(dataCenter, xRadialMeasurePntsID);
            if (xRadialMeasurePnts != null)
            {
                xRadialMeasurePnts.Name = xSectionName;
                xRadialMeasurePnts.CumulativeDist = cumulativeDist;
                XRadialMeasureControl.UpdateToDB(dataCenter, xRadialMeasurePnts);
                
                return true;
            }

            return false;
        }

        /// <summary>
        ///     (変更はAdd_XSection.ReprtError) XRadialMeasureControlからCreat_XSectionを複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSectionName"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static bool Create_XSection(DataCenter dataCenter, string xSectionName, Distance cumulativeDist)
        {
            if (CheckInputData(xSectionName, cumulativeDist) == false)
            {
                return false;
            }

            // When creating, any existing record at an equal distance is a duplicate, because
            // there is no own record to exclude.
            if (CheckSameXSection(dataCenter, cumulativeDist) == false)
            {
                return false;
            }

            return AddToDbXRadialMeasurePnts(dataCenter, xSectionName, cumulativeDist);
        }

        /// <summary>
        /// (複製)XRadialMeasureControlからCheckSameXSectionを複製
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static bool CheckSameXSection(DataCenter dataCenter, Distance cumulativeDist)
        {
            if (dataCenter != null && cumulativeDist.HasValue)
            {
                // 重複チェック
                List<XRadialMeasurePnts> list = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);
                if (list != null)
                {
                    if (list.Find(input => RoundCalc.Compare(input.CumulativeDist, cumulativeDist) == 0) != null)
                    {
                        MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_CumulativeSamePoint);

                        return false;
                    }
                    return true;
                }
                return true;
            }

            return false;
        }


        /// <summary>
        /// (CreateToDbXRadialMeasurePntsから部分抜粋修正のみ)
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSectionName"></param>
        /// <param name="cumulativeDist"></param>
        /// <returns></returns>
        private static bool AddToDbXRadialMeasurePnts(DataCenter dataCenter, string xSectionName, Distance cumulativeDist)
        {
            // The inputs are checked again here. True is returned as soon as the add call has been
            // made.
            if (dataCenter != null && !string.IsNullOrEmpty(xSectionName) && cumulativeDist.HasValue)
            {
                XRadialMeasurePnts xRadialMeasurePnts = new XRadialMeasurePnts();
                xRadialMeasurePnts.CumulativeDist = cumulativeDist;
                xRadialMeasurePnts.Name = xSectionName;
                XRadialMeasureControl.AddToDBXRadialMeasurePnts(dataCenter, xRadialMeasurePnts);

                return true;
            }

            return false;
        }

        /// <summary>
        ///     ビューの初期処理を行います。例：データベースより情報を取得、ビューモードが「編集」の場合
        /// </summary>
        /// <remarks></remarks>
        public override void OnInitialzeView()
        {
            // The base initialisation runs first; then the stored record, if one is found for the
            // ID, overwrites both fields.
            base.OnInitialzeView();

            XRadialMeasurePnts xRadialMeasurePnts =
                XRadialMeasureControl.SearchDBXRadialMeasurePnts(DataCenter, XRadialMeasurePntsID);
            // When no record is found, the name and distance fields keep the values they had
            // before.
            if (xRadialMeasurePnts != null)
            {
                ViewXSectionName.Item = xRadialMeasurePnts.Name;
                ViewAddDist.Item = xRadialMeasurePnts.CumulativeDist;
            }
        }
    }
}
