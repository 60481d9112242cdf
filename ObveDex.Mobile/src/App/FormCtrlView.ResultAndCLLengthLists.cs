/*
 * Builds the rows of a detail list view for FormCtrlView by appending entries to a
 * List<BaseViewObject> supplied by the caller. Each AddList_ method writes a fixed sequence of
 * ViewDetail rows, usually a bracketed heading made with AddBrakets followed by labelled value
 * rows, and ends its output with a bare BaseViewObject; the cross-section method ends each of its
 * five groups this way. The Ref variants repeat their counterpart's layout but read CodeRef and
 * the Ref-suffixed fields, and the Inspect variants add record and record-diff rows. Values are
 * read from the instance's fields at call time and formatted through AppResources or the local
 * ToString_rVp and ToString_rGd helpers, which blank values equal to Distance.DataEmpty. Tolerance
 * checks go through CheckData or CheckData_ZeroAccept, which receive the same list by ref and are
 * called right after the value row they judge, so anything they append lands directly under that
 * row.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 形状管理
    /// </summary>
    public partial class FormCtrlView
    {
        /// <summary>
        /// XSection
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_XSectionLineInfo(ref List<BaseViewObject> listView)
        {
            // Without a plan record nothing is appended at all, not even the group terminators, so
            // the caller's list is left as it was; only the measure side has a fallback below.
            if (XSectionLineInfoPlan == null)
            {
                return;
            }

            // The measure side is optional: when XSectionLineInfoMeasure is set it is used as is,
            // otherwise a fresh instance is built so the five measure rows below can read Length,
            // Height, Slope, SlopeRatio and LineWidth without a null check on each.
            XSectionLineInfo ptTmpMeasure = null;
            if (XSectionLineInfoMeasure != null)
            {
                ptTmpMeasure = XSectionLineInfoMeasure;
            }
            else
            {
                // 計測データが無い場合は、空データとして扱う
                ptTmpMeasure = new XSectionLineInfo();
                // Clear is called on the new instance so the measure rows are formatted from its
                // cleared values; whatever Clear leaves in Slope and SlopeRatio still passes
                // through the DataEmpty test in ToString_rVp and ToString_rGd.
                ptTmpMeasure.Clear();
            }

            // One variable is reused, but every row is a new ViewDetail instance assigned to it
            // and added at once, so no two list entries share an object.
            ViewDetail viewDetail = null;

            #region 延長
            // Each of the five groups has the same shape: a bracketed heading with empty TextData,
            // a plan row, a measure row, then a bare BaseViewObject. With a plan present this
            // method therefore always appends 5 × 4 = 20 entries.
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.DataEditFormCtrlLabel_XSectionLength);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // Length and Height go straight to AppResources.ToString, so unlike slope and slope
            // ratio they get no DataEmpty test in this method.
            viewDetail.TextData = AppResources.ToString(XSectionLineInfoPlan.Length);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToString(ptTmpMeasure.Length);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            // The bare BaseViewObject closes the group; it is not a ViewDetail, so none of the
            // TextMain, TextData or TextSub values used above are set on it.
            listView.Add(new BaseViewObject());
            #endregion

            #region 高さ
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.DataEditFormCtrlList_Height);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            viewDetail.TextData = AppResources.ToString(XSectionLineInfoPlan.Height);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToString(ptTmpMeasure.Height);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            listView.Add(new BaseViewObject());
            #endregion

            #region スロー
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_Slope);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // Slope goes through the local ToString_rVp, so a value that converts to
            // Distance.DataEmpty shows as an empty cell instead of a formatted number.
            viewDetail.TextData = ToString_rVp(XSectionLineInfoPlan.Slope);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = ToString_rVp(ptTmpMeasure.Slope);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            listView.Add(new BaseViewObject());
            #endregion

            #region 勾配
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_SlopeRatio);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // Slope ratio goes through ToString_rGd, which makes the same DataEmpty test but hands
            // AppResources the converted Distance rather than the raw double.
            viewDetail.TextData = ToString_rGd(XSectionLineInfoPlan.SlopeRatio);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = ToString_rGd(ptTmpMeasure.SlopeRatio);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            listView.Add(new BaseViewObject());
            #endregion

            #region 幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_HD_XSectionItem);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // Width rows use AppResources.ToStringAbs instead of ToString for both the plan and
            // the measure value, and no DataEmpty test is applied.
            viewDetail.TextData = AppResources.ToStringAbs(XSectionLineInfoPlan.LineWidth);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToStringAbs(ptTmpMeasure.LineWidth);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            listView.Add(new BaseViewObject());
            #endregion
        }

        /// <summary>
        /// スロー
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string ToString_rVp(double input)
        {
            // The double is converted to Distance before the comparison, so the test is made on
            // the converted value, not on the double itself.
            if ((Distance)input != Distance.DataEmpty)
            {
                // A value that is not the empty marker is formatted from the original double, not
                // from the converted Distance.
                return AppResources.ToString_rVp(input);
            }
            // The empty-marker case yields string.Empty, which the calling plan or measure row
            // shows as a blank TextData.
            return string.Empty;
        }

        /// <summary>
        /// 勾配
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string ToString_rGd(double input)
        {
            // Same DataEmpty test as in ToString_rVp, made on the converted value.
            if ((Distance)input != Distance.DataEmpty)
            {
                // Unlike ToString_rVp, the converted Distance is what gets passed on to
                // AppResources.ToString_rGd.
                return AppResources.ToString_rGd((Distance)input);
            }
            return string.Empty;
        }

        /// <summary>
        /// 調査
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_Results(ref List<BaseViewObject> listView)
        {
            // Appends a heading that carries Code, then three value rows each followed by its
            // tolerance check, then a closing BaseViewObject. TextSub is never assigned in this
            // method, so these rows keep whatever default ViewDetail gives it.
            ViewDetail viewDetail = null;
            #region データ名称
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            // Unlike the section headings in AddList_XSectionLineInfo, this heading's TextData
            // holds Code instead of an empty string.
            viewDetail.TextData = this.Code;
            listView.Add(viewDetail);
            #endregion

            #region 縦断高低差
            // The height difference is checked against a lower and an upper limit, DiffHeightLo
            // and DiffHeightHi. The CheckData call must stay right after this Add so its output
            // sits under this row.
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_DiffHeight;
            // The two-argument ToString receives both HeightDiffPlan and HeightDiffPlanStr; how
            // the two are combined is left to that helper.
            viewDetail.TextData = ToString(this.HeightDiffPlan, this.HeightDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            #endregion

            #region センターライン長
            // The centerline length difference is checked against the single limit
            // FormCtrlPrmIO.DiffCLLength through the three-argument CheckData overload.
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.CommonRoad_DiffCLLength;
            viewDetail.TextData = ToString(this.CLLengthDiffPlan, this.CLLengthDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            #region 横断
            // The cross-section row is checked with CheckData_ZeroAccept rather than CheckData,
            // against FormCtrlPrmIO.DiffXSection.
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.CommonRoad_DiffXSection;
            viewDetail.TextData = ToString(this.CumulativeDistDiffPlan, this.CumulativeDistDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData_ZeroAccept(this.CumulativeDistDiffPlan, FormCtrlPrmIO.DiffXSection, ref listView);
            #endregion

            // The closing BaseViewObject is added after the last check, so it ends up below any
            // entries CheckData_ZeroAccept appended.
            listView.Add(new BaseViewObject());
        }


        /// <summary>
        /// 調査(挿入参照用)
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_ResultsRef(ref List<BaseViewObject> listView)
        {
            // Mirrors AddList_Results row for row but reads CodeRef and the Ref-suffixed diff
            // fields, while the limits come from the same FormCtrlPrmIO values; here the heading
            // row also sets TextSub to an empty string.
            ViewDetail viewDetail = null;
            #region データ名称
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            viewDetail.TextData = this.CodeRef;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);
            #endregion

            #region 縦断高低差
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_DiffHeight;
            viewDetail.TextData = ToString(this.HeightDiffPlanRef, this.HeightDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.HeightDiffPlanRef, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            #endregion

            #region センターライン長
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.CommonRoad_DiffCLLength;
            viewDetail.TextData = ToString(this.CLLengthDiffPlanRef, this.CLLengthDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlanRef, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            #region 横断
            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.CommonRoad_DiffXSection;
            viewDetail.TextData = ToString(this.CumulativeDistDiffPlanRef, this.CumulativeDistDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData_ZeroAccept(this.CumulativeDistDiffPlanRef, FormCtrlPrmIO.DiffXSection, ref listView);
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// 出来形管理
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_ResultsInspect(ref List<BaseViewObject> listView)
        {
            // Each of the three groups here is a bracketed heading row, a record-diff row and a
            // plan-diff row, then the tolerance check. Only the plan diff is passed to the check,
            // so the record diff is shown but never tested.
            ViewDetail viewDetail = null;
            #region データ名称
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            viewDetail.TextData = this.Code;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);
            #endregion

            #region 縦断高低差
            viewDetail = new ViewDetail();
            // The diff label becomes a bracketed heading with empty TextData and the values move
            // to the two rows below, unlike AddList_Results, where the label row itself carries
            // the value.
            viewDetail.TextMain = AddBrakets(Properties.Resources.DataEditFormCtrlList_DiffHeight);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.HeightDiffRecord, this.HeightDiffRecordStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.HeightDiffPlan, this.HeightDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            #endregion

            #region センターライン長
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_DiffCLLength);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CLLengthDiffRecord, this.CLLengthDiffRecordStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlan, this.CLLengthDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            #region 横断
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_DiffXSection);
            // The cross-section heading is the only heading in this method whose TextData is not
            // empty; it shows the DataEditFormCtrlList_DiffCumulativeDist resource text.
            viewDetail.TextData = Properties.Resources.DataEditFormCtrlList_DiffCumulativeDist;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CumulativeDistDiffRecord, this.CumulativeDistDiffRecordStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CumulativeDistDiffPlan, this.CumulativeDistDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData_ZeroAccept(this.CumulativeDistDiffPlan, FormCtrlPrmIO.DiffXSection, ref listView);
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// 出来形管理(挿入参照用)
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_ResultsInspectRef(ref List<BaseViewObject> listView)
        {
            // Same layout as AddList_ResultsInspect, using CodeRef and the Ref-suffixed record and
            // plan diffs; the tolerance limits are the same FormCtrlPrmIO values the non-Ref
            // method uses.
            ViewDetail viewDetail = null;
            #region データ名称
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            viewDetail.TextData = this.CodeRef;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);
            #endregion

            #region 縦断高低差
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.DataEditFormCtrlList_DiffHeight);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.HeightDiffRecordRef, this.HeightDiffRecordRefStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.HeightDiffPlanRef, this.HeightDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.HeightDiffPlanRef, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            #endregion

            #region センターライン長
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_DiffCLLength);
            viewDetail.TextData = string.Empty;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CLLengthDiffRecordRef, this.CLLengthDiffRecordRefStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlanRef, this.CLLengthDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlanRef, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            #region 横断
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_DiffXSection);
            viewDetail.TextData = Properties.Resources.DataEditFormCtrlList_DiffCumulativeDist;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CumulativeDistDiffRecordRef, this.CumulativeDistDiffRecordRefStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CumulativeDistDiffPlanRef, this.CumulativeDistDiffPlanRefStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData_ZeroAccept(this.CumulativeDistDiffPlanRef, FormCtrlPrmIO.DiffXSection, ref listView);
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// センターライン長(通常)
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="bShowRedOrBlue">赤・青を表示するか</param>
        private void AddList_CLLength(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // Appends one group: heading, plan length, measured length and plan diff, then the
            // optional check and a closing BaseViewObject. With bShowRedOrBlue false that is
            // exactly five entries; with true, the check's output is inserted between the diff row
            // and the terminator.
            ViewDetail viewDetail = null;
            #region CL幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLWidth);
            // The heading carries the DataEditFormCtrl_DiffCLLength resource in its data column
            // rather than an empty string, and each CL variant below repeats this heading.
            viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffCLLength;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            viewDetail.TextData = AppResources.ToString(this.CLLengthPlan);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToString(this.CLLengthMeasure);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlan, this.CLLengthDiffPlanStr);
            listView.Add(viewDetail);

            // bShowRedOrBlue only decides whether the tolerance check runs; the diff value itself
            // is always shown.
            if (bShowRedOrBlue)
            {
                // 許容範囲内の確認
                CheckData(this.CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            }
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// センターライン長(挿入参照用)
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="bShowRedOrBlue">赤・青を表示するか</param>
        private void AddList_CLLengthRef(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // Same rows as AddList_CLLength, read from CLLengthPlanRef, CLLengthMeasureRef and the
            // Ref-suffixed diff fields, against the same DiffCLLength limit.
            ViewDetail viewDetail = null;
            #region CL幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLWidth);
            viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffCLLength;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            viewDetail.TextData = AppResources.ToString(this.CLLengthPlanRef);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToString(this.CLLengthMeasureRef);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlanRef, this.CLLengthDiffPlanRefStr);
            listView.Add(viewDetail);

            if (bShowRedOrBlue)
            {
                // 許容範囲内の確認
                CheckData(this.CLLengthDiffPlanRef, FormCtrlPrmIO.DiffCLLength, ref listView);
            }
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// センターライン長(ユーザー管理)
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="bShowRedOrBlue">赤・青を表示するか</param>
        private void AddList_CLLengthUser(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // The measured length is always shown, while bShowRedOrBlue decides whether the plan
            // length, the plan diff and the tolerance check appear. With false the rows stay in
            // place with blank values and no check is appended.
            ViewDetail viewDetail = null;
            #region CL幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLWidth);
            viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffCLLength;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // With the flag false the plan row is still added with an empty TextData, keeping the
            // row count and order the same as in the true case.
            if (bShowRedOrBlue)
            {
                viewDetail.TextData = AppResources.ToString(this.CLLengthPlan);
            }
            else
            {
                viewDetail.TextData = string.Empty;
            }
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            viewDetail.TextData = AppResources.ToString(this.CLLengthMeasure);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            // The diff value and the check depend on the same flag, so a hidden diff never gets a
            // tolerance result below it.
            if (bShowRedOrBlue)
            {
                viewDetail.TextData = ToString(this.CLLengthDiffPlan, this.CLLengthDiffPlanStr);
            }
            else
            {
                viewDetail.TextData = string.Empty;
                viewDetail.TextSub = string.Empty;
            }
            listView.Add(viewDetail);

            if (bShowRedOrBlue)
            {
                // 許容範囲内の確認
                CheckData(this.CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            }
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// センターライン長(出来形管理)
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="mode"></param>
        private void AddList_CLLengthInspect(ref List<BaseViewObject> listView, bool mode)
        {
            // Shows plan, record and inspected lengths and both diffs. Unlike the other CL
            // variants the check runs unconditionally, and the mode flag only picks the label of
            // the inspected-length row through GetList_Measure.
            ViewDetail viewDetail = null;
            #region CL幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLWidth);
            viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffCLLength;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            viewDetail.TextData = AppResources.ToString(this.CLLengthPlan);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            // The record row is labelled with DataEditFormCtrlList_Record; the non-Inspect CL
            // variants have no such row.
            viewDetail.TextData = AppResources.ToString(this.CLLengthRecord);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            // GetList_Measure(mode) supplies only this row's label; its value is CLLengthInspect
            // whatever mode is.
            viewDetail.TextMain = GetList_Measure(mode);
            viewDetail.TextData = AppResources.ToString(this.CLLengthInspect);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            // Both the record diff and the plan diff are shown, but only CLLengthDiffPlan is
            // passed to CheckData below.
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CLLengthDiffRecord, this.CLLengthDiffRecordStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlan, this.CLLengthDiffPlanStr);
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// センターライン長(出来形管理・挿入参照用)
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="mode"></param>
        private void AddList_CLLengthInspectRef(ref List<BaseViewObject> listView, bool mode)
        {
            // Same layout as AddList_CLLengthInspect, reading the Ref-suffixed plan, record,
            // inspect and diff fields, with the label still chosen by GetList_Measure(mode).
            ViewDetail viewDetail = null;
            #region CL幅
            viewDetail = new ViewDetail();
            viewDetail.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLWidth);
            viewDetail.TextData = Properties.Resources.DataEditFormCtrl_DiffCLLength;
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            viewDetail.TextData = AppResources.ToString(this.CLLengthPlanRef);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            viewDetail.TextData = AppResources.ToString(this.CLLengthRecordRef);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = GetList_Measure(mode);
            viewDetail.TextData = AppResources.ToString(this.CLLengthInspectRef);
            viewDetail.TextSub = string.Empty;
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            viewDetail.TextData = ToString(this.CLLengthDiffRecordRef, this.CLLengthDiffRecordRefStr);
            listView.Add(viewDetail);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            viewDetail.TextData = ToString(this.CLLengthDiffPlanRef, this.CLLengthDiffPlanRefStr);
            // As in the non-Ref method, only the plan diff, CLLengthDiffPlanRef, is handed to the
            // tolerance check that follows.
            listView.Add(viewDetail);

            // 許容範囲内の確認
            CheckData(this.CLLengthDiffPlanRef, FormCtrlPrmIO.DiffCLLength, ref listView);
            #endregion

            listView.Add(new BaseViewObject());
        }
    }
}
