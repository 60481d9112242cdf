/*
 * Builds the data behind a form-control measuring screen: which item types and target points a
 * cross-section offers, which of them are measured, and which icon (green, yellow or red) each
 * gets. A caller constructs it with the data center, form control, section type and worker type.
 * It then calls SetSelectedXSection, which sets each composed point's MeasuredFormCtrl flag. Next
 * comes GetFormCtrlItemTypeList, which loads the DB target list when none is cached and caches the
 * targets linked to the section's build forms for GetTargetDataList to read. Colors come from
 * counting the points measured for the worker type and, for unmeasured ones, whether controller
 * data exists. Static helpers pick a default point, fill a FormCtrlData with design, controller
 * and worker coordinates for one point and its partner, and check thickness input, asking the user
 * whether to use controller data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Instance members carry the section, the two types and the cached target lists between calls;
    /// most logic lives in static methods that take that state as arguments, so the instance
    /// methods mostly pass their properties through.
    /// </summary>
    public class FormCtrlSetup
    {
        #region コンストラクタ・構造体

        /// <summary>
        /// XSection and both target lists stay null here; SetSelectedXSection and
        /// GetFormCtrlItemTypeList fill them, and until then the helpers fall back to a single red
        /// all-points entry or return false.
        /// </summary>
        public FormCtrlSetup(DataCenter dataCenter, FormCtrlControl formCtrlControl, FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            DataCenter = dataCenter;
            WorkerType = workerType;
            XSectionType = xSectionType;
            FormCtrlControl = formCtrlControl;
        }

        /// <summary>データセンター</summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>測定断面</summary>
        public XSection XSection { get; set; }

        /// <summary>調査者タイプ</summary>
        public FormControlMeasurePoint.MeasureSectionType WorkerType { get; set; }

        /// <summary>断面タイプ</summary>
        public FormCtrlXSectionType XSectionType { get; set; }

        /// <summary>出来形計測管理フォーム制御</summary>
        private FormCtrlControl FormCtrlControl { get; set; }

        /// <summary>測定要素の選択可能な項目の一覧</summary>
        private List<FormCtrlTarget> FormCtrlTargetList { get; set; }

        /// <summary>測定要素の一覧（DB上のもの）</summary>
        public List<FormCtrlTarget> FormCtrlTargetAllList { get; set; }

        /// <summary>計測する項目のタイプ(調査計測)</summary>
        public class ItemTypeData
        {
            /// <summary>
            /// itemType is (FormCtrlItemType)(-1) for the all-points entry that
            /// GetFormCtrlItemTypeListMain puts first; Image is the green or red drawable chosen
            /// there.
            /// </summary>
            public ItemTypeData(Drawable image, FormCtrlItemType itemType)
            {
                Image = image;
                FormCtrlItemType = itemType;
            }

            public Drawable Image { get; private set; }

            public FormCtrlItemType FormCtrlItemType { get; private set; }
        }

        /// <summary>計測する項目：要素(調査計測)</summary>
        public class TargetData
        {
            /// <summary>
            /// Wraps one point under an existing target; GetTargetDatasListMain uses it to split a
            /// multi-point target into one row per point, all sharing the same FormCtrlTarget.
            /// </summary>
            public TargetData(FormCtrlTarget target, ComposedPoint composedPoint)
            {
                FormCtrlTarget = target;
                ComposedPointList = new List<ComposedPoint>();
                ComposedPointList.Add(composedPoint);
            }
            /// <summary>
            /// Builds a target with no DB identity, only ControlItem set; GetTargetDataListMain
            /// uses it with Height for each candidate point of the all-points and two-point lists.
            /// </summary>
            public TargetData(FormCtrlItemType itemType, ComposedPoint composedPoint)
            {
                FormCtrlTarget = new FormCtrlTarget();
                FormCtrlTarget.ControlItem = itemType;
                ComposedPointList = new List<ComposedPoint>();
                ComposedPointList.Add(composedPoint);
            }
            /// <summary>
            /// Keeps the passed list instance itself, so later changes to pntList show in
            /// ComposedPointList.
            /// </summary>
            public TargetData(FormCtrlTarget target, List<ComposedPoint> pntList)
            {
                FormCtrlTarget = target;
                ComposedPointList = pntList;
            }

            /// <summary>
            /// Image and ImageID start unset; SetCtlItems or GetTargetDatasListMain assign them,
            /// and the FindDefaultPoint helpers compare ImageID with FCtrlGreen to find unmeasured
            /// rows.
            /// </summary>
            public Drawable Image { get; set; }

            public int ImageID { get; set; }

            public FormCtrlTarget FormCtrlTarget { get; private set; }

            public List<ComposedPoint> ComposedPointList { get; private set; }
        }

        /// <summary>断面タイプ</summary>
        public enum FormCtrlXSectionType
        {
            /// <summary>管理者タイプ</summary>
            Control,
            /// <summary>ユーザータイプ</summary>
            User,
            /// <summary>調査計測タイプ</summary>
            Inspect,
            /// <summary>
            /// Regio is the only member with a value of its own past Inspect; every name below
            /// aliases one of the first three, so a case on Control also matches VariationCut and
            /// controlled. Regio matches no case in this class and takes each default path: yellow
            /// unmeasured icon, never selectable, empty stakeout coordinate, main-menu title.
            /// </summary>
            Regio,
            // The names FormCtrlRecord's checks and log use: Plan is the user's section (a case of its own
            // beside Inspect in the log, logged against the plan), Work the inspector's.
            Plan = User,
            Work = Inspect,
            // What the Android form-control menu sets for its three items (SurveyFormCtrlSubMenuView).
            VariationCut = Control,
            BuriePosition = Inspect,
            PoleBase = User,
            controlled = Control,
            Free = User,
        }

        #endregion

        #region インタフェース

        /// <summary>
        /// Returns the work name from the structure-info record in the DB, or an empty string when
        /// the data center, its connection or the record is missing.
        /// </summary>
        public static string GetWorkNameFromStructureType(DataCenter dataCenter)
        {
            if (dataCenter != null && dataCenter.DBConnection != null)
            {
                DbStructureInfo dbStructureInfo = DbStructureInfo.SearchDB(dataCenter.DBConnection);
                if (dbStructureInfo != null) { return dbStructureInfo.WorkName; }
            }
            return string.Empty;
        }

        /// <summary>
        /// Stores xSection before the marking step, so XSection holds the new section even when
        /// marking fails and false is returned; on success it is stored again from the ref
        /// argument. Call this before GetFormCtrlItemTypeList, since the measured checks for the
        /// Controled worker read the MeasuredFormCtrl flags set here.
        /// </summary>
        public bool SetSelectedXSection(ref XSection xSection)
        {
            if (xSection != null)
            {
                XSection = xSection;
                if (SetSelectedXSectionMain(FormCtrlControl, ref xSection))
                {
                    XSection = xSection;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fails when the form control or its record measure point list is missing; otherwise it
        /// marks measured state on the section from that list, then sets each point's
        /// MeasuredFormCtrl from the form control's own check, overwriting any earlier value.
        /// </summary>
        private static bool SetSelectedXSectionMain(FormCtrlControl formCtrlControl, ref XSection xSection)
        {
            if (formCtrlControl != null && xSection != null && xSection.ComposedPoints != null)
            {
                List<FormControlMeasurePoint> formControlMeasurePointList = formCtrlControl.GetRecordMeasurePointListEx();
                if (formControlMeasurePointList != null)
                {
                    XSectionControlEx.SetSelectedXSectionMeasuredEx(formControlMeasurePointList, ref xSection);
                    foreach (ComposedPoint composedPoint in xSection.ComposedPoints)
                    {
                        composedPoint.MeasuredFormCtrl = formCtrlControl.CheckMeasurePointControlByComposedPoint(composedPoint);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 計測する測定に含まれる項目タイプリストを取得（調査）
        /// </summary>
        /// <param name="formCtrlItemTypeList"></param>
        /// <returns></returns>
        public bool GetFormCtrlItemTypeList(ref List<ItemTypeData> formCtrlItemTypeList)
        {
            // Loads the full target list from the DB only when the cached list has no first entry,
            // so a list assigned by the caller is kept, while an empty or null one is reloaded on
            // each call.
            if (Util.Find(FormCtrlTargetAllList, 0) == null)
            {
                FormCtrlTargetAllList = GetFormCtrlTargetListAllFromDB(DataCenter);
            }
            List<FormCtrlTarget> targetListAll = new List<FormCtrlTarget>();
            if (GetFormCtrlItemTypeListMain(DataCenter, XSection, XSectionType, WorkerType, FormCtrlControl, FormCtrlTargetAllList, ref formCtrlItemTypeList, ref targetListAll))
            {
                // GetTargetDataList(itemType, ...) reads this cache, so that call needs this one
                // first.
                FormCtrlTargetList = targetListAll;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the menu list in place: an all-points entry typed (FormCtrlItemType)(-1), one
        /// entry per item type that has at least one target with points on this section, and a
        /// TwoPoint entry colored like the all-points one. When the section offers no candidate
        /// point, the list holds just a red all-points entry. Both paths return true.
        /// </summary>
        private static bool GetFormCtrlItemTypeListMain(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType measureSectionType,
                                                    FormCtrlControl formCtrlControl, List<FormCtrlTarget> formCtrlTargetAllList, ref List<ItemTypeData> formCtrlItemTypeList, ref List<FormCtrlTarget> targetListAll)
        {
            if (formCtrlItemTypeList == null) { formCtrlItemTypeList = new List<ItemTypeData>(); }
            formCtrlItemTypeList.Clear();
            // Targets linked to this section's build forms; null when the data center, section or
            // full list is missing, and GetTargetItems then counts nothing.
            targetListAll = GetCtlTarget(dataCenter, formCtrlTargetAllList, xSection);

            bool msrd = false;
            if (FindAllCtrlPnt(dataCenter, xSection, xSectionType, measureSectionType, formCtrlControl, ref msrd))
            {
                // Green only when every candidate point is measured for the worker type.
                ItemTypeData itemAllPnt = new ItemTypeData(msrd ? AppResources.GetImage(Resource.Drawable.FCtrlGreen) : AppResources.GetImage(Resource.Drawable.FCtrlRed), (FormCtrlItemType)(-1));
                formCtrlItemTypeList.Add(itemAllPnt);
                List<FormCtrlItemType> itemTypeList = GetFormCtrlItemTypeList();
                foreach (FormCtrlItemType itemType in itemTypeList)
                {
                    int itemCount = 0, msrdCount = 0;
                    // itemCount counts targets of this type that have points here, and msrdCount
                    // counts those whose points are all measured; with 3 such targets, 3 and 3
                    // give green, 3 and 2 give red, and 0 leaves the type out.
                    GetTargetItems(dataCenter, xSection, xSectionType, measureSectionType, formCtrlControl, itemType, targetListAll, ref itemCount, ref msrdCount);
                    if (itemCount > 0)
                    {
                        ItemTypeData itemDataI = new ItemTypeData(itemCount == msrdCount ? AppResources.GetImage(Resource.Drawable.FCtrlGreen) : AppResources.GetImage(Resource.Drawable.FCtrlRed), itemType);
                        formCtrlItemTypeList.Add(itemDataI);
                    }
                }
                ItemTypeData ItemType = new ItemTypeData(msrd ? AppResources.GetImage(Resource.Drawable.FCtrlGreen) : AppResources.GetImage(Resource.Drawable.FCtrlRed), FormCtrlItemType.TwoPoint);
                formCtrlItemTypeList.Add(ItemType);
                return true;
            }
            else
            {
                ItemTypeData itemAllPnt = new ItemTypeData(AppResources.GetImage(Resource.Drawable.FCtrlRed), (FormCtrlItemType)(-1));
                formCtrlItemTypeList.Add(itemAllPnt);
                return true;
            }
        }

        /// <summary>
        /// 断面・管理図測定の全管理点の測設要素のリストを取得（基本は調査）
        /// </summary>
        /// <param name="formCtrlTargetAllList">施工管理時にデータ保存状態の確定のため、現在の測定管理画面上のリストを使いたいので、実際のDBの内容はこっちで渡す</param>
        /// <returns></returns>
        private static List<FormCtrlTarget> GetCtlTarget(DataCenter dataCenter, List<FormCtrlTarget> formCtrlTargetAllList, XSection xSection)
        {
            if (dataCenter != null && xSection != null && formCtrlTargetAllList != null)
            {
                List<FormCtrlTarget> targetList = null;
                if (GetCtlTargetMain(dataCenter, xSection, formCtrlTargetAllList, ref targetList))
                {
                    return targetList;
                }
            }
            return null;
        }

        /// <summary>
        /// ＤＢから全部持ってくる
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static List<FormCtrlTarget> GetFormCtrlTargetListAllFromDB(DataCenter dataCenter)
        {
            // Needs XSections on the data center, since the query is keyed by its XSectionsID;
            // returns null otherwise.
            if (dataCenter != null && dataCenter.XSections != null)
            {
                return FormCtrlTarget.GetFormCtrlTargetListAllFromDB(dataCenter.DBConnection, dataCenter.XSections.XSectionsID);
            }
            return null;
        }

        /// <summary>
        /// For each build form of the section, collects the targets from the full list whose ID
        /// appears among that form's target-point links, in the full list's order. Each ID is added
        /// once even when several build forms link it. Returns true with an empty list when nothing
        /// matches.
        /// </summary>
        private static bool GetCtlTargetMain(DataCenter dataCenter, XSection xSection, List<FormCtrlTarget> formCtrlTargetAllList, ref List<FormCtrlTarget> targetList)
        {
            if (dataCenter != null && xSection != null && formCtrlTargetAllList != null)
            {
                if (targetList == null) { targetList = new List<FormCtrlTarget>(); }
                targetList.Clear();
                foreach (DbBuildForm buildForm in xSection.BuildForm)
                {
                    List<FormCtrlTargetPnt> formCtrlTargetPntList = FormCtrlTargetPnt.GetFormCtrlTargetPntListBuildFormIDFromDB(dataCenter.DBConnection, buildForm.BuildFormID);
                    if (formCtrlTargetPntList != null)
                    {
                        foreach (FormCtrlTarget target in formCtrlTargetAllList)
                        {
                            FormCtrlTargetPnt pntItem = formCtrlTargetPntList.Find(pntListinput => pntListinput.FormCtrlTargetID == target.FormCtrlTargetID);
                            // The second Find keeps duplicates out when a target is linked by
                            // several points or build forms.
                            if (pntItem != null && targetList.Find(targetListInput => targetListInput.FormCtrlTargetID == pntItem.FormCtrlTargetID) == null) { targetList.Add(target); }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns whether the section has at least one candidate point per ChkAllPointsState; msrd
        /// comes back true only if there is one and every candidate is measured. The loop stops at
        /// the first unmeasured candidate, since cntChk is already true by then. With no points
        /// msrd stays true but the return is false, and the caller colors red anyway.
        /// </summary>
        private static bool FindAllCtrlPnt(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType,
                                         FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl,
                                         ref bool msrd)
        {
            bool cntChk = false;
            msrd = true;
            if (xSection != null && xSection.ComposedPoints != null && xSection.ComposedPoints.Count > 0)
            {
                foreach (ComposedPoint composedPoint in xSection.ComposedPoints)
                {

                    if (ChkAllPointsState(composedPoint, xSectionType, workerType, formCtrlControl))
                    {
                        cntChk = true;
                        if (!CheckMeasuredByComposedPoint(composedPoint, workerType, formCtrlControl))
                        {
                            msrd = false;
                            break;
                        }
                    }
                }
                msrd = cntChk & msrd;
            }
            return cntChk;
        }

        /// <summary>
        /// For Inspect, a point is a candidate when it is measured for the worker type or carries
        /// controller data (MeasuredFormCtrl); for every other section type, Regio included, only
        /// points with the Control flag qualify. A null point never qualifies.
        /// </summary>
        private static bool ChkAllPointsState(ComposedPoint composedPoint, FormCtrlXSectionType xSectionType,
                                             FormControlMeasurePoint.MeasureSectionType workerType,
                                              FormCtrlControl formCtrlControl)
        {
            if (composedPoint != null)
            {
                if (xSectionType == FormCtrlXSectionType.Inspect)
                {
                    if (!CheckMeasuredByComposedPoint(composedPoint, workerType, formCtrlControl) && !CheckSelectablePoint(composedPoint, xSectionType)) { return false; }
                }
                else
                {
                    if (!composedPoint.Control) { return false; }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// The order here sets the order of item-type entries between the all-points and TwoPoint
        /// entries; TwoPoint is not in this list and is added separately.
        /// </summary>
        private static List<FormCtrlItemType> GetFormCtrlItemTypeList()
        {
            return new List<FormCtrlItemType>
            {
                FormCtrlItemType.Height,
                FormCtrlItemType.Width,
                FormCtrlItemType.SlopeLength,
                FormCtrlItemType.Length,
                FormCtrlItemType.Thickness,
                FormCtrlItemType.Depth,
                FormCtrlItemType.XSectArea,
                FormCtrlItemType.Area
            };
        }

        /// <summary>
        /// Adds to the counters rather than resetting them, so callers start both at zero;
        /// ChkMsrFinish does the msrdCount increment itself.
        /// </summary>
        private static void GetTargetItems(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType,
                                           FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl,
                                           FormCtrlItemType itemType, List<FormCtrlTarget> targetList, ref int itemCount, ref int msrdCount)
        {
            if (dataCenter != null && xSection != null && targetList != null)
            {
                foreach (FormCtrlTarget target in targetList)
                {
                    if (target.ControlItem == itemType && ChkMsrFinish(dataCenter, xSection, xSectionType, workerType, formCtrlControl, target, ref msrdCount))
                    {
                        ++itemCount;
                    }
                }
            }
        }
        /// <summary>
        /// 測設された要素一覧から、XSectionに存在する管理点要素が一つでも存在するか？　そして設計された管理点要素の計測の完了
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSection"></param>
        /// <param name="xSectionType"></param>
        /// <param name="workerType"></param>
        /// <param name="formCtrlControl"></param>
        /// <param name="target"></param>
        /// <param name="msrdCount">計測完了している測設要素（入力値のため、この関数で加算操作が行われる）</param>
        /// <returns></returns>
        private static bool ChkMsrFinish(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType,
                                         FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl,
                                         FormCtrlTarget target, ref int msrdCount)
        {
            // A target counts only when GetItemsPnt yields at least one point, and it counts as
            // finished when each of those points is measured; for example, 2 of 2 adds one to
            // msrdCount, while 1 of 2 adds nothing.
            List<ComposedPoint> pntList = GetItemsPnt(dataCenter, xSection, xSectionType, workerType, formCtrlControl, target);
            if (Util.Find(pntList, 0) != null)
            {
                int msrdPntCount = 0;
                foreach (ComposedPoint composedPoint in pntList)
                {
                    if (CheckMeasuredByComposedPoint(composedPoint, workerType, formCtrlControl)) { ++msrdPntCount; }
                }
                if (msrdPntCount == pntList.Count) { msrdCount++; }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 要素（CtlTgt）が構成する管理点の一覧　
        /// </summary>
        private static List<ComposedPoint> GetItemsPnt(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType,
                                                       FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl, FormCtrlTarget formCtrlTarget)
        {
            // The list is created only on the first match, so the result is null when no link
            // resolves to a point, and it may be empty after the clears below; callers test it
            // with Util.Find(pntList, 0).
            List<ComposedPoint> pntList = null;
            if (dataCenter != null && dataCenter.DBConnection != null && formCtrlTarget != null && xSection != null && xSection.ComposedPoints != null)
            {
                List<FormCtrlTargetPnt> formCtrlTargetPntList = FormCtrlTargetPnt.GetFormCtrlTargetPntListFromDB(dataCenter.DBConnection, formCtrlTarget.FormCtrlTargetID);
                if (formCtrlTargetPntList != null)
                {
                    foreach (FormCtrlTargetPnt formCtrlTargetPnt in formCtrlTargetPntList)
                    {
                        // Points on the section are taken as they are; for item types other than
                        // thickness and depth, a link to a point off the section is skipped.
                        ComposedPoint pnt = ChkXSectionComposedPnt(formCtrlTargetPnt.ComposedPntID, xSection.ComposedPoints);
                        if (pnt != null) // 施工断面要素の計測
                        {
                            if (pntList == null) { pntList = new List<ComposedPoint>(); }
                            pntList.Add(pnt);
                        }
                        else if (formCtrlTarget.ControlItem == FormCtrlItemType.Thickness || formCtrlTarget.ControlItem == FormCtrlItemType.Depth)
                        {
                            // Thickness and depth may use points outside the section, fetched with
                            // coordinates; when one cannot be fetched, the whole list is cleared
                            // and the scan stops, so a partial thickness or depth target never
                            // appears.
                            pnt = GetComposedPointWithCoordinate(dataCenter, xSection, formCtrlTargetPnt, formCtrlControl);
                            if (pnt != null)
                            {
                                if (pntList == null) { pntList = new List<ComposedPoint>(); }
                                pntList.Add(pnt);
                            }
                            else { pntList?.Clear(); break; }
                        }
                    }
                }
                // Inspect sections also drop a target whose points fail IsUseInspect; a null list
                // stays null.
                if (xSectionType == FormCtrlXSectionType.Inspect && !IsUseInspect(xSectionType, workerType, formCtrlControl, formCtrlTarget, pntList))
                {
                    pntList?.Clear();
                }
            }
            return pntList;
        }

        /// <summary>
        /// 追加点からの座標取得
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSection"></param>
        /// <param name="targetPnt"></param>
        /// <returns></returns>
        private static ComposedPoint GetComposedPointWithCoordinate(DataCenter dataCenter, XSection xSection, FormCtrlTargetPnt targetPnt, FormCtrlControl formCtrlControl)
        {
            // The fetched point is not in the section's list, so it never got MeasuredFormCtrl
            // from SetSelectedXSectionMain; setting it here lets CheckMeasuredByComposedPoint read
            // it for the Controled worker.
            if (dataCenter != null && xSection != null && targetPnt != null && formCtrlControl != null)
            {
                ComposedPoint cmp = XSectionControl.GetComposedPointWithCoordinate(dataCenter, xSection, targetPnt.ComposedPntID);
                if (cmp != null)
                {
                    cmp.MeasuredFormCtrl = formCtrlControl.CheckMeasurePointControlByComposedPoint(cmp);
                    return cmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Thickness and depth need just one selectable point, so of two points one passing is
        /// enough; other items need every point selectable. A null target or list gives false.
        /// </summary>
        private static bool IsUseInspect(FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl, FormCtrlTarget target, List<ComposedPoint> pntList)
        {
            if (target != null && pntList != null)
            {
                //厚さ・深さは両方方かどちらか存在すればok
                if (target.ControlItem == FormCtrlItemType.Thickness || target.ControlItem == FormCtrlItemType.Depth)
                {
                    bool result = false;
                    foreach (ComposedPoint pnt in pntList)
                    {
                        if (ChkXSectionComposedSelectPnt(xSectionType, workerType, formCtrlControl, pnt)) { result = true; break; }
                    }
                    return result;
                }
                //それ以外はすべて
                else
                {
                    foreach (ComposedPoint pnt in pntList)
                    {
                        if (!ChkXSectionComposedSelectPnt(xSectionType, workerType, formCtrlControl, pnt)) { return false; }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A point is selectable when it is measured for the worker type or allowed by
        /// CheckSelectablePoint for the section type, the same rule ChkAllPointsState applies to
        /// Inspect.
        /// </summary>
        private static bool ChkXSectionComposedSelectPnt(FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl, ComposedPoint composedPoint)
        {
            if (!CheckMeasuredByComposedPoint(composedPoint, workerType, formCtrlControl) && !CheckSelectablePoint(composedPoint, xSectionType)) { return false; }
            return true;
        }
        /// <summary>
        /// 断面上の構成点をIDで検索
        /// </summary>
        /// <param name="composedPntID"></param>
        /// <param name="composedPoints"></param>
        /// <returns></returns>
        private static ComposedPoint ChkXSectionComposedPnt(int composedPntID, List<ComposedPoint> composedPoints)
        {
            // Returns null for a null list or an unknown ID; the first match wins if IDs repeat.
            if (composedPoints != null)
            {
                return composedPoints.Find(input => input.ComposedPntID == composedPntID);
            }
            return null;
        }

        /// <summary>
        /// Reads the target cache filled by GetFormCtrlItemTypeList; icons are assigned only when
        /// building the list succeeds, and the result is false if either step fails.
        /// </summary>
        public bool GetTargetDataList(FormCtrlItemType itemType, ref List<TargetData> itemsPntList)
        {
            if (GetTargetDataListMain(DataCenter, XSection, XSectionType, WorkerType, FormCtrlControl, itemType, FormCtrlTargetList, ref itemsPntList)
            && SetCtlItems(XSectionType, WorkerType, FormCtrlControl, ref itemsPntList))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the form control's measure point list first, then rebuilds itemsPntList in place.
        /// </summary>
        private static bool GetTargetDataListMain(DataCenter dataCenter, XSection xSection, FormCtrlXSectionType xSectionType,
                                FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl, FormCtrlItemType itemType,
                                List<FormCtrlTarget> targetListAll, ref List<TargetData> itemsPntList)
        {
            if (xSection != null && xSection.ComposedPoints != null)
            {
                formCtrlControl.InitListFormCtrlMeasurePnts();
                if (itemsPntList == null) { itemsPntList = new List<TargetData>(); }
                itemsPntList.Clear();

                // The all-points (-1) and TwoPoint entries list each candidate point on its own
                // row, under a placeholder target typed Height.
                if ((itemType == (FormCtrlItemType)(-1)) || itemType == FormCtrlItemType.TwoPoint)
                {
                    foreach (ComposedPoint composedPoint in xSection.ComposedPoints)
                    {
                        if (ChkAllPointsState(composedPoint, xSectionType, workerType, formCtrlControl))
                        {
                            TargetData itemPntData = new TargetData(FormCtrlItemType.Height, composedPoint);
                            itemsPntList.Add(itemPntData);
                        }
                    }
                }
                else
                {
                    // Other item types give one row per cached target of that type that has at
                    // least one point.
                    foreach (FormCtrlTarget target in targetListAll)
                    {
                        if (target.ControlItem == itemType)
                        {
                            List<ComposedPoint> pntList = GetItemsPnt(dataCenter, xSection, xSectionType, workerType, formCtrlControl, target);
                            if (Util.Find(pntList, 0) != null)
                            {
                                TargetData itemPntData = new TargetData(target, pntList);
                                itemsPntList.Add(itemPntData);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Colors each row from its points: measured ones go to msrEndCunt, and unmeasured ones
        /// that would show yellow go to msrChkCunt. Rows with a null point list keep no image.
        /// </summary>
        private static bool SetCtlItems(FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType,
                                                     FormCtrlControl formCtrlControl, ref List<TargetData> itemsPntList)
        {
            if (itemsPntList != null)
            {
                foreach (TargetData itemPnt in itemsPntList)
                {
                    int msrEndCunt = 0, msrChkCunt = 0;
                    if (itemPnt.ComposedPointList != null)
                    {
                        foreach (ComposedPoint pnt in itemPnt.ComposedPointList)
                        {
                            if (CheckMeasuredByComposedPoint(pnt, workerType, formCtrlControl)) { ++msrEndCunt; }
                            else if (GetNomsrIconIndex(pnt, xSectionType, workerType) == Resource.Drawable.FCtrlYellow) { ++msrChkCunt; }
                        }
                        itemPnt.ImageID = GetImageID(itemPnt.ComposedPointList, xSectionType, msrEndCunt, msrChkCunt);
                        itemPnt.Image = AppResources.GetImage(itemPnt.ImageID);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Icon for an unmeasured point: red when no controller data applies, yellow when the
        /// controller has measured it and the viewer is not the controller. User sections and Regio
        /// fall to the default and always get yellow.
        /// </summary>
        private static int GetNomsrIconIndex(ComposedPoint composedPoint, FormCtrlXSectionType xSectionType,
                                                 FormControlMeasurePoint.MeasureSectionType workerType)
        {
            switch (xSectionType)
            {
                case FormCtrlXSectionType.Control:
                    // 施工管理：未計測アイコンは管理者タイプの場合は「赤」
                    if (workerType == FormControlMeasurePoint.MeasureSectionType.Controled)
                    {
                        return Resource.Drawable.FCtrlRed;
                    }
                    else              //ユーザ・検査
                    {
                        // 出来形計測管理メイン画面の値は常に「MeasurePoint.MeasureSectionType.Controled」で計測点を記録しているので、
                        // 「管理値」を元に判断する
                        if (!composedPoint.MeasuredFormCtrl) { return Resource.Drawable.FCtrlRed; }
                        else { return Resource.Drawable.FCtrlYellow; }
                    }

                case FormCtrlXSectionType.Inspect:
                    if (composedPoint.MeasuredFormCtrl) { return Resource.Drawable.FCtrlYellow; }//管理データを持っているならば黄
                    else { return Resource.Drawable.FCtrlRed; }

                default:
                    return Resource.Drawable.FCtrlYellow;
            }
        }

        /// <summary>
        /// Inspect rows are green when all points are measured, otherwise yellow. Other rows are
        /// green when all are measured, yellow only when every point is an unmeasured yellow one,
        /// and red otherwise: with 3 points, 3 measured gives green, 0 measured with 3 yellow gives
        /// yellow, and 1 measured with 2 yellow gives red, since 2 is not 3.
        /// </summary>
        private static int GetImageID(List<ComposedPoint> list, FormCtrlXSectionType xSectionType, int msrEndCunt, int msrChkCunt)
        {
            //検査者
            if (xSectionType == FormCtrlXSectionType.Inspect)
            {
                if (msrEndCunt != list.Count) { return Resource.Drawable.FCtrlYellow; }
            }
            //検査者以外
            else
            {
                if (msrEndCunt != list.Count)
                {
                    if (msrChkCunt != list.Count) { return Resource.Drawable.FCtrlRed; }
                    else { return Resource.Drawable.FCtrlYellow; }
                }
            }
            return Resource.Drawable.FCtrlGreen;
        }

        /// <summary>
        /// Appends one per-point list for each row to itemsPntsList without clearing it first; rows
        /// without points add nothing. Returns true whenever itemsPntList is non-null.
        /// </summary>
        public bool GetTargetDatasList(List<TargetData> itemsPntList, ref List<List<TargetData>> itemsPntsList)
        {
            if (itemsPntList != null)
            {
                foreach (TargetData itemPnt in itemsPntList)
                {
                    List<TargetData> itemPntList = new List<TargetData>();
                    if (GetTargetDatasListMain(XSectionType, WorkerType, FormCtrlControl, itemPnt, ref itemPntList))
                    {
                        itemsPntsList.Add(itemPntList);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits one row into a row per point, all sharing the row's target, colored green if
        /// measured and otherwise by GetNomsrIconIndex. The list is cleared even when the row has
        /// no points, and false is returned in that case.
        /// </summary>
        private static bool GetTargetDatasListMain(FormCtrlXSectionType xSectionType, FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl,
                                                   TargetData targetData, ref List<TargetData> list)
        {
            if (targetData != null)
            {
                if (list == null) { list = new List<TargetData>(); }
                list.Clear();
                if (Util.Find(targetData.ComposedPointList, 0) != null)
                {
                    foreach (ComposedPoint pnt in targetData.ComposedPointList)
                    {
                        TargetData target = new TargetData(targetData.FormCtrlTarget, pnt);
                        if (CheckMeasuredByComposedPoint(pnt, workerType, formCtrlControl)) { target.ImageID = Resource.Drawable.FCtrlGreen; }
                        else if (GetNomsrIconIndex(pnt, xSectionType, workerType) == Resource.Drawable.FCtrlYellow) { target.ImageID = Resource.Drawable.FCtrlYellow; }
                        else { target.ImageID = Resource.Drawable.FCtrlRed; }

                        list.Add(target);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overload for a single row: the split result is ignored, so it returns true whenever
        /// itemsPnt is non-null, even if the list came back empty.
        /// </summary>
        public bool GetTargetDataList(TargetData itemsPnt, ref List<TargetData> itemsPntList)
        {
            if (itemsPnt != null)
            {
                GetTargetDatasListMain(XSectionType, WorkerType, FormCtrlControl, itemsPnt, ref itemsPntList);
                return true;
            }
            return false;
        }

        public TargetData FindDefaultPoint(FormCtrlItemType itemType, List<TargetData> itemsPntList, XSection xSection)
        {
            return FindDefaultPointMain(itemType, itemsPntList, xSection);
        }

        /// <summary>
        /// Chooses the row to preselect: height and all-points use the center-based search,
        /// thickness takes the first row whose first point lies on xSection, and every other type,
        /// TwoPoint included, takes the first non-green row. Any miss falls back to the first row.
        /// </summary>
        private static TargetData FindDefaultPointMain(FormCtrlItemType itemType, List<TargetData> itemsPntList, XSection xSection)
        {
            if (itemsPntList != null)
            {
                TargetData defTargetPoint = null;
                //// 高さ：未計測の中心点、無ければ中心に近い未計測点
                if (itemType == FormCtrlItemType.Height || itemType == (FormCtrlItemType)(-1))
                {
                    defTargetPoint = FindDefaultPointHeight(itemsPntList);

                }
                //// 厚さ：断面上に存在するターゲット点
                else if (itemType == FormCtrlItemType.Thickness)
                {
                    defTargetPoint = FindDefaultPointThickness(itemsPntList, xSection);
                }
                ////未計測のターゲット点
                else
                {
                    defTargetPoint = FindDefaultPointOther(itemsPntList);
                }

                if (defTargetPoint != null) { return defTargetPoint; }
                //最終的に最初のアイテムを
                return Util.Find(itemsPntList, 0);
            }
            return null;
        }
        /// <summary>
        /// 高さ・全項目の初期選択点を取得
        /// </summary>
        /// <param name="itemsPntList"></param>
        /// <returns></returns>
        private static TargetData FindDefaultPointHeight(List<TargetData> itemsPntList)
        {
            // First choice is a non-green Control point located at the center. Otherwise
            // candidates come from FindCenterNeaerstPoint, first the rows up to the first center
            // point and, when that gives none, the rows after it; the row with the smallest
            // absolute CLLength wins.
            if (itemsPntList != null)
            {
                //未計測かつ管理点の中心点
                foreach (TargetData target in itemsPntList)
                {
                    ComposedPoint pnt = Util.Find<ComposedPoint>(target.ComposedPointList, 0);
                    if (pnt != null)
                    {
                        if (pnt.Control && target.ImageID != Resource.Drawable.FCtrlGreen && pnt.LocationType == LocationType.Center)
                        {
                            return target;
                        }
                    }
                }
                // 無ければ中心線からの距離が最も近い未計測の管理点
                List<TargetData> list = FindCenterNeaerstPoint(false, itemsPntList);
                if (list == null)
                {
                    list = FindCenterNeaerstPoint(true, itemsPntList);
                }


                // Example with Control rows A (CLLength -2, red), B (-1, green), C (center, green)
                // and D (1.5, red) in that order: the first pass finds no red center, and the
                // first scan returns [A] and stops at C, so A is chosen with distance 2.
                Distance minDistance = (Distance)double.MaxValue;
                TargetData rtnTarget = null;
                if (list != null)
                {
                    foreach (TargetData target in list)
                    {
                        ComposedPoint pnt = Util.Find<ComposedPoint>(target.ComposedPointList, 0);
                        if (pnt != null)
                        {
                            if (pnt.Control && target.ImageID != Resource.Drawable.FCtrlGreen)
                            {
                                // Only the first point of each row is measured against the center
                                // line, as these rows hold one point each.
                                Distance distance = (Distance)System.Math.Abs((double)pnt.CLLength);
                                if ((double)minDistance > (double)distance)
                                {
                                    minDistance = distance;
                                    rtnTarget = target;
                                }
                            }
                        }
                    }
                }
                if (rtnTarget != null) { return rtnTarget;}
            }
            return null;
        }

        /// <summary>
        /// Walks rows whose first point has the Control flag. With flag false it collects non-green
        /// rows up to and including the first center point, then stops. With flag true it skips
        /// everything up to the first center point, then collects non-green rows until the next
        /// center point. The list is created on the first non-green row met, even while skipping,
        /// so it can come back empty; it is null when no non-green Control row is met.
        /// </summary>
        private static List<TargetData> FindCenterNeaerstPoint(bool flag, List<TargetData> itemsPntList)
        {
            List<TargetData> list = null;
            foreach (TargetData target in itemsPntList)
            {
                ComposedPoint pnt = Util.Find<ComposedPoint>(target.ComposedPointList, 0);
                if (pnt != null && pnt.Control)
                {
                    if (target.ImageID != Resource.Drawable.FCtrlGreen)
                    {
                        if (list == null) { list = new List<TargetData>(); }
                        if (!flag)
                        {
                            list.Add(target);
                        }
                    }
                    if (pnt.LocationType == LocationType.Center)
                    {
                        if (!flag)
                        {
                            break;
                        }
                        flag = false;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A -1 index from FindIndex, meaning every row is green, falls back to index 0.
        /// </summary>
        private static TargetData FindDefaultPointOther(List<TargetData> itemsPntList)
        {
            if (itemsPntList != null)
            {
                int index = itemsPntList.FindIndex(input => input.ImageID != Resource.Drawable.FCtrlGreen);
                if (index < 0) index = 0;
                return Util.Find(itemsPntList, index);
            }
            return null;
        }

        /// <summary>
        /// Returns the first row whose first point is also on xSection, so an on-section thickness
        /// point is preferred over one fetched from outside the section.
        /// </summary>
        private static TargetData FindDefaultPointThickness(List<TargetData> itemsPntList, XSection xSection)
        {
            if (itemsPntList != null && xSection != null)
            {
                foreach (TargetData target in itemsPntList)
                {
                    ComposedPoint   pt = Util.Find<ComposedPoint>(target.ComposedPointList, 0);

                    if (xSection.ComposedPoints.Find(input => input.ComposedPntID == pt.ComposedPntID) != null)
                    {
                        return target;
                    }
                }
            }
            return null;
        }


        #region 施工管理データ

        /// <summary>
        /// Fills the measured point's copy and its controller coordinate and, when pointRef is
        /// given, the reference point with its controller and worker coordinates. Fails only on a
        /// null point or data.
        /// </summary>
        public static bool SetupData(ComposedPoint point, ComposedPoint pointRef, ref FormCtrlData data)
        {
            //入力チェック
            if (point != null && data != null)
            {
                //データクリア
                data.ComposedPoint.Empty();
                // When pointRef is null, the reference slot stays as cleared here.
                data.ComposedPointRef.Empty();

                //データセットアップ(施工管理メイン用)
                SetupToComposedPoint_FromSvy(point, data.XSectionType, data.FormCtrlControl, ref data);

                //データセットアップ(厚さ計測用の参照構成点)
                if (pointRef != null)
                {
                    SetupToComposedPoint_FromRef(pointRef, data.XSectionType, data.WorkerType, data.FormCtrlControl, ref data);
                }

                FindStakeoutCoord(point, data.XSectionType, data.FormCtrlControl);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces data.ComposedPoint with a new copy of the point and sets CoordRec to the
        /// controller's recorded coordinate, which is empty for section types without a controller
        /// lookup.
        /// </summary>
        private static bool SetupToComposedPoint_FromSvy(ComposedPoint point, FormCtrlXSectionType xSectionType,
                                                          FormCtrlControl formCtrlControl, ref FormCtrlData data)
        {
            if (point != null && data != null)
            {
                data.ComposedPoint = new ComposedPointEx();
                data.ComposedPoint.SetComposedPoint(point);
                data.CoordRec = FindMeasurePointControl(point, xSectionType, formCtrlControl);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the reference slot with a copy of pointRef, its controller coordinate and its
        /// coordinate recorded for workerType; passing Controled as workerType makes both
        /// coordinates the controller's.
        /// </summary>
        private static bool SetupToComposedPoint_FromRef(ComposedPoint pointRef, FormCtrlXSectionType xSectionType,
                                                          FormControlMeasurePoint.MeasureSectionType workerType,
                                                          FormCtrlControl formCtrlControl, ref FormCtrlData formCtrlData)
        {
            if (pointRef != null && formCtrlData != null)
            {
                formCtrlData.ComposedPointRef = new ComposedPointEx();
                formCtrlData.ComposedPointRef.SetComposedPoint(pointRef);
                formCtrlData.CoordRecRef = FindMeasurePointControl(pointRef, xSectionType, formCtrlControl);
                formCtrlData.CoordWorkerRef = FindMeasurePointInspect(pointRef, xSectionType, workerType, formCtrlControl);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 出来形計測管理（管理者）の計測座標を取得
        /// </summary>
        private static SurveyCoordinate FindMeasurePointControl(ComposedPoint point, FormCtrlXSectionType xSectionType, FormCtrlControl formCtrlControl)
        {
            // Only Control and Inspect, with their aliases, look up the controller record; other
            // types leave the record null and return an emptied coordinate. A found record without
            // a SurveyCoordinate yields a new coordinate left as constructed. Found coordinates
            // have their height rounded by RoundSurveyCoordinateHeight.
            if (point != null && formCtrlControl != null)
            {
                FormControlMeasurePoint formControlMeasurePoint = null;
                SurveyCoordinate coord = new SurveyCoordinate();
                switch (xSectionType)
                {
                    case FormCtrlXSectionType.Control:
                    case FormCtrlXSectionType.Inspect:
                        //出来形計測管理フォームの座標
                        formControlMeasurePoint = formCtrlControl.FindMeasurePointByComposedPoint(point, FormControlMeasurePoint.MeasureSectionType.Controled);
                        break;
                }

                if (formControlMeasurePoint != null)
                {
                    if (formControlMeasurePoint.SurveyCoordinate != null)
                    {
                        coord.Coordinate = formControlMeasurePoint.SurveyCoordinate.Coordinate;
                        coord.PointName = formControlMeasurePoint.SurveyCoordinate.PointName;
                        coord = FormControlMeasurePoint.RoundSurveyCoordinateHeight(coord);
                    }
                }
                else
                {
                    coord.Empty();
                }
                return coord;
            }
            return new SurveyCoordinate();
        }

        /// <summary>
        /// 出来形計測管理（調査者タイプ）の計測座標を取得
        /// </summary>
        private static SurveyCoordinate FindMeasurePointInspect(ComposedPoint point, FormCtrlXSectionType xSectionType,
                                                                 FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl)
        {
            // Works like FindMeasurePointControl but looks up the record stored under the given
            // worker type rather than always under Controled.
            if (point != null && formCtrlControl != null)
            {
                FormControlMeasurePoint formControlMeasurePoint = null;
                SurveyCoordinate coord = new SurveyCoordinate();
                switch (xSectionType)
                {
                    case FormCtrlXSectionType.Control:
                    case FormCtrlXSectionType.Inspect:
                        //出来形計測管理フォームの座標
                        formControlMeasurePoint = formCtrlControl.FindMeasurePointByComposedPoint(point, workerType);
                        break;
                }

                if (formControlMeasurePoint != null)
                {
                    if (formControlMeasurePoint.SurveyCoordinate != null)
                    {
                        coord.Coordinate = formControlMeasurePoint.SurveyCoordinate.Coordinate;
                        coord.PointName = formControlMeasurePoint.SurveyCoordinate.PointName;
                        coord = FormControlMeasurePoint.RoundSurveyCoordinateHeight(coord);
                    }
                }
                else
                {
                    coord.Empty();
                }
                return coord;
            }
            return new SurveyCoordinate();
        }

        /// <summary>
        /// 構成点の測設座標を取得
        /// </summary>
        private static SurveyCoordinate FindStakeoutCoord(ComposedPoint point, FormCtrlXSectionType xSectionType,
                                                           FormCtrlControl formCtrlControl)
        {
            // Control and User use the point's design code and coordinate, Inspect uses what the
            // controller measured for it, and Regio gets a new coordinate.
            if (point != null && formCtrlControl != null)
            {
                SurveyCoordinate coord = new SurveyCoordinate();
                switch (xSectionType)
                {
                    case FormCtrlXSectionType.Control:
                    case FormCtrlXSectionType.User:
                        coord.PointName = point.Code;
                        coord.Coordinate = point.Coordinate;
                        return coord;

                    case FormCtrlXSectionType.Inspect:
                        return FindMeasurePointControl(point, xSectionType, formCtrlControl);
                }
            }
            return new SurveyCoordinate();
        }

        /// <summary>
        ///  計測点と、要素を構成するもう一方の参照構成点のデータをセットアップ
        /// </summary>
        public static bool SetupBothData(ComposedPoint cmp, TargetData targetData, ref FormCtrlData data, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // Sets up the measured point, then stores in FormControlMeasurePoint its coordinate
            // recorded for workerType; passing Control as the section type makes that lookup run
            // whatever data.XSectionType is.
            if (data != null && cmp != null && targetData != null)
            {
                SetupToComposedPoint_FromSvy(cmp, data.XSectionType, data.FormCtrlControl, ref data);
                data.FormControlMeasurePoint.SurveyCoordinate = FindMeasurePointInspect(cmp, FormCtrlXSectionType.Control, workerType, data.FormCtrlControl);

                FormCtrlItemType type = data.ItemType;
                // Width, slope length and depth are two-point items and also need the partner
                // point; other types are done once the measured point is set.
                if (type == FormCtrlItemType.Width || type == FormCtrlItemType.SlopeLength || type == FormCtrlItemType.Depth)
                {
                    if (targetData.ComposedPointList != null)
                    {
                        int index = targetData.ComposedPointList.FindIndex(input => input.ComposedPntID == cmp.ComposedPntID);
                        if (index >= 0)
                        {
                            // Partner index: any position but 0 pairs with index 0, and index 0
                            // pairs with 1, so in [P, Q, R] R pairs with P and P pairs with Q.
                            // Returns false when cmp is not in the list or no partner exists.
                            int no = index != 0 ? 0 : 1;
                            ComposedPoint pntRef = Util.Find<ComposedPoint>(targetData.ComposedPointList, no);
                            if (pntRef != null)
                            {
                                return SetupToComposedPoint_FromRef(pntRef, data.XSectionType, data.WorkerType, data.FormCtrlControl, ref data);
                            }
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }


        #endregion

        #region 厚さ計測

        /// <summary>
        /// Bundles a FormCtrlData with a pass flag for the async thickness check; the private
        /// constructor makes every instance start from a FormCtrlData with Result true.
        /// </summary>
        public class AsyncData
        {
            private AsyncData()
            {
            }
            public AsyncData(FormCtrlData formCtrlData)
            {
                FormCtrlData = formCtrlData;
                Result = true;
            }

            public FormCtrlData FormCtrlData { get; set; }

            public bool Result { get; set; }
        }

        /// <summary> 厚さ計測の入力チェック </summary>
        public static async Task<AsyncData> CheckInputDataThickness(FormCtrlData data, List<ComposedPoint> pntList, bool isMeasurePtCheck = false)
        {
            // Non-thickness data passes through untouched with Result true. For thickness, a
            // failed point check sets Result false after a warning is shown; otherwise the
            // reference check may replace the data, and only a null reply sets Result false.
            AsyncData asyncData = new AsyncData(data);

            if (data.ItemType == FormCtrlItemType.Thickness)
            {
                //入力チェック
                if (!CheckThickness(data.ComposedPoint.GetComposedPoint(), data.XSection, data.XSectionType, data.WorkerType, data.FormCtrlControl))
                {
                    asyncData.Result = false;
                }
                 else
                {
                    FormCtrlData result = await CheckThicknessRefComposedPoint(data, pntList, isMeasurePtCheck);
                    if (result != null) {
                        asyncData.FormCtrlData = result; }
                    else
                    {
                        asyncData.Result = false;
                    }
                }
            }
            return asyncData;
        }

        private static bool CheckThickness(ComposedPoint point, XSection xSection, FormCtrlXSectionType xSectionType,
                                           FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl)
        {
            // The point must be on the section and, on Inspect sections, also be selectable; each
            // failure shows its own warning before returning false. A null point, section or form
            // control returns false without a message.
            if (point != null && xSection != null && formCtrlControl != null)
            {
                ComposedPoint composedPoint = ChkXSectionComposedPnt(point.ComposedPntID, xSection.ComposedPoints);
                //断面上に存在しなければ終了
                if (composedPoint == null)
                {
                    MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_DifferentXSectType);
                    return false;
                }
                //調査計測で選択できない点
                if (xSectionType == FormCtrlXSectionType.Inspect && !ChkXSectionComposedSelectPnt(xSectionType, workerType, formCtrlControl, composedPoint))
                {
                    MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_NoMeasureData);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets up the partner point as reference and, on Inspect thickness with no worker
        /// coordinate for it, may offer the controller's data instead. Every path returns data, so
        /// the caller's null case arises only when data itself was null.
        /// </summary>
        private static async Task<FormCtrlData> CheckThicknessRefComposedPoint(FormCtrlData data, List<ComposedPoint> pntList, bool isMeasurePtCheck = false)
        {
            if (data != null && pntList != null)
            {
                var      cmp = data.ComposedPoint.GetComposedPoint();
                // pntRef starts as a fresh point and is replaced only when the partner search
                // finds cmp in the list, so it is null here only when Util.Find returned null.
                var    pntRef = new ComposedPoint();
                // isThisSectionId is true when the measured point is higher than the reference
                // point.
                bool isThisSectionId = GetThicknessRefComposedPoint(pntList, cmp, ref pntRef);
                if (pntRef != null)
                {
                    //参照構成点の情報セットアップ
                    SetupToComposedPoint_FromRef(pntRef, data.XSectionType, data.WorkerType, data.FormCtrlControl, ref data);

                    //参照構成点の計測データが無い場合
                    if (!IsMeasuredCoordWorkerRefBySupervisor(data.XSectionType, data.ItemType, data.CoordWorkerRef))
                    {
                        // With isMeasurePtCheck, data whose own measured coordinate is empty is
                        // returned before the question is asked.
                        if (isMeasurePtCheck && data.FormControlMeasurePoint.SurveyCoordinate.IsEmpty())
                        {
                            return data;
                        }
                        //参照構成点に管理者の計測データがある場合
                        if (data.CoordRecRef.IsExist2D() & isThisSectionId)
                        {
                            //管理データを使用するか確認
                            if ( await MesBox.ShowQuestionAsync(Resources.SurveyFormCtrlMessage_SelectControledData))
                            {
                                // On a yes, the reference is set up again with Controled as worker
                                // type, so CoordWorkerRef takes the controller's coordinate. The
                                // question is asked only when the controller has a 2D coordinate
                                // for the reference and the measured point lies above it.
                                SetupToComposedPoint_FromRef(pntRef, data.XSectionType, FormControlMeasurePoint.MeasureSectionType.Controled, data.FormCtrlControl, ref data);
                            }
                        }
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 厚さの参照構成点を取得（計測点が参照構成点より高いか）
        /// </summary>
        private static bool GetThicknessRefComposedPoint(List<ComposedPoint> pntList, ComposedPoint cmp, ref ComposedPoint pntRef)
        {
            // Needs at least two points with cmp among them; the partner is index 0, or 1 when cmp
            // itself is first. The result compares heights: cmp Z 10.30 and partner Z 10.05 give
            // 0.25, so true, while equal heights give false.
            if (pntList != null && pntList.Count >= 2)
            {
                int index = pntList.FindIndex(input => input.ComposedPntID == cmp.ComposedPntID);
                if (index >= 0)
                {
                    int no = index != 0 ? 0 : 1;
                    pntRef = Util.Find<ComposedPoint>(pntList, no);
                    if (pntRef != null)
                    {
                        return (double)(cmp.Coordinate.Z - pntRef.Coordinate.Z) > 0;
                    }
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns false only on an Inspect section measuring thickness whose worker reference
        /// coordinate exists but is empty; a null coordinate and every other case count as
        /// measured.
        /// </summary>
        public static bool IsMeasuredCoordWorkerRefBySupervisor(FormCtrlXSectionType xSectionType, FormCtrlItemType itemType,
                                                                 SurveyCoordinate coordWorkerRef)
        {
            if (xSectionType == FormCtrlXSectionType.Inspect && itemType == FormCtrlItemType.Thickness &&
                coordWorkerRef != null && coordWorkerRef.IsEmpty())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 画面タイトル
        /// </summary>
        public static string GetViewTitle(FormCtrlXSectionType type)
        {
            // Aliases share values, so Work and BuriePosition give the inspector title and Plan,
            // PoleBase and Free give the user title; Control, its aliases and Regio get the
            // main-menu title.
            switch (type)
            {
                case FormCtrlXSectionType.Inspect:
                    return Resources.SurveyFormCtrl_InspectorCheck;

                case FormCtrlXSectionType.User:
                    return Resources.SurveyFormCtrl_User;
            }
            return Resources.MainMenu_Survey_FormCtrl;
        }

        private static bool CheckMeasuredByComposedPoint(ComposedPoint composedPoint, FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl)
        {
            if (composedPoint != null)
            {
                // For the Controled worker, the flag set by SetSelectedXSectionMain or
                // GetComposedPointWithCoordinate is read; for other workers the form control is
                // asked. A null point, or a null form control for a non-controller worker, gives
                // false.
                if (workerType == FormControlMeasurePoint.MeasureSectionType.Controled) { return composedPoint.MeasuredFormCtrl; }
                else if (formCtrlControl != null) { return formCtrlControl.CheckMeasuredByComposedPoint(composedPoint, workerType); }
            }
            return false;
        }

        /// <summary>
        /// 選択可能な点か否かの判定
        /// </summary>
        private static bool CheckSelectablePoint(ComposedPoint composedPoint, FormCtrlXSectionType xSectionType)
        {
            // Control sections allow only Control-flagged points, User sections allow every point,
            // and Inspect sections allow only points with controller data; Regio allows none.
            if (composedPoint != null)
            {
                switch (xSectionType)
                {
                    case FormCtrlXSectionType.Control:
                        if (composedPoint.Control) { return true; }
                        break;

                    case FormCtrlXSectionType.User:
                        return true;

                    case FormCtrlXSectionType.Inspect:
                        if (composedPoint.MeasuredFormCtrl) { return true; }
                        break;
                }
            }
            return false;
        }

        #endregion


    }
}
