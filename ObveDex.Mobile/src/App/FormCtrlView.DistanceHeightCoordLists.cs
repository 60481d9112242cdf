/*
 * Builds the rows of a detail list for form-control results. Each AddList method appends
 * ViewDetail rows to the caller's list: a bracketed section header, then label and value rows, and
 * often an empty BaseViewObject as a separator. Values come from instance fields of the partial
 * class. Non-Ref variants read the plain fields and Ref variants read the fields with a Ref
 * suffix; Inspect variants add a record row and a difference-from-record row. Some difference rows
 * are followed by CheckData, which sets a background color through SetBackColor, from either the
 * empty-value rule or Compare against a limit taken from FormCtrlPrmIO. Coordinate sections go
 * through the AddList_Coord overloads, which hand each coordinate to ListTool.AddListVertical3D.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>パラメータ&amp;アウトプット用クラス</summary>
    public partial class FormCtrlView
    {
        #region AddList



        /// <summary>システム出力：出来高・累加差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CumulativeDist(ref List<BaseViewObject> listView)
        {
            // Section order is header, plan, measured, then difference from plan. The header's
            // TextData carries the cross-section difference label, while the height sections below
            // leave their header data empty.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_Cumulative);
            objVd.TextData = Properties.Resources.DataEditFormCtrl_DiffXSection;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CumulativeDistPlan);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            objVd.TextData = AppResources.ToString(CumulativeDistMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            // The difference row leaves TextSub unassigned and takes its text from the
            // two-argument ToString, which receives both the Distance and its paired string field.
            objVd.TextData = ToString(CumulativeDistDiffPlan, CumulativeDistDiffPlanStr);
            listView.Add(objVd);
            // CheckData runs only after the difference row is added, so SetBackColor works on a
            // list whose last entry is that row. The limit is FormCtrlPrmIO.DiffXSection, and an
            // empty difference (Distance.DataEmpty) gets LightBlue without any comparison.
            CheckData(CumulativeDistDiffPlan, FormCtrlPrmIO.DiffXSection, ref listView);
            // The empty BaseViewObject closes the section and separates it from whatever the
            // caller adds next.
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：出来高・累加差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CumulativeDistRef(ref List<BaseViewObject> listView)
        {
            // Same rows and check as AddList_CumulativeDist, but every value, string and the
            // checked difference come from the Ref-suffixed fields. The limit is still the shared
            // DiffXSection, so both variants are judged against one threshold.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_Cumulative);
            objVd.TextData = Properties.Resources.DataEditFormCtrl_DiffXSection;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CumulativeDistPlanRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            objVd.TextData = AppResources.ToString(CumulativeDistMeasureRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CumulativeDistDiffPlanRef, CumulativeDistDiffPlanRefStr);
            listView.Add(objVd);
            CheckData(CumulativeDistDiffPlanRef, FormCtrlPrmIO.DiffXSection, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>計測・出来高・累加差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CumulativeDistInspect(ref List<BaseViewObject> listView, bool mode)
        {
            // Inspect layout: header, plan, record, the measured value labelled by
            // GetList_Measure(mode), then the difference from the record and the difference from
            // the plan.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_Cumulative);
            objVd.TextData = Properties.Resources.DataEditFormCtrl_DiffXSection;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CumulativeDistPlan);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            objVd.TextData = AppResources.ToString(CumulativeDistRecord);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            // The label changes with mode, but the value stays CumulativeDistInspect either way.
            objVd.TextMain = GetList_Measure(mode);
            objVd.TextData = AppResources.ToString(CumulativeDistInspect);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            objVd.TextData = ToString(CumulativeDistDiffRecord, CumulativeDistDiffRecordStr);
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CumulativeDistDiffPlan, CumulativeDistDiffPlanStr);
            listView.Add(objVd);
            // Only the plan difference is checked; the record difference added just before is
            // shown with no color check from this method.
            CheckData(CumulativeDistDiffPlan, FormCtrlPrmIO.DiffXSection, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>計測・出来高・累加差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CumulativeDistInspectRef(ref List<BaseViewObject> listView, bool mode)
        {
            // Ref counterpart of AddList_CumulativeDistInspect, with the same six rows and the
            // same single check, reading the Ref-suffixed plan, record, inspect and difference
            // fields.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_Cumulative);
            objVd.TextData = Properties.Resources.DataEditFormCtrl_DiffXSection;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CumulativeDistPlanRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            objVd.TextData = AppResources.ToString(CumulativeDistRecordRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = GetList_Measure(mode);
            objVd.TextData = AppResources.ToString(CumulativeDistInspectRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            objVd.TextData = ToString(CumulativeDistDiffRecordRef, CumulativeDistDiffRecordRefStr);
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CumulativeDistDiffPlanRef, CumulativeDistDiffPlanRefStr);
            listView.Add(objVd);
            CheckData(CumulativeDistDiffPlanRef, FormCtrlPrmIO.DiffXSection, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：中央線間高さ差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CLDiffHeight(ref List<BaseViewObject> listView)
        {
            // Centre-line height difference section: header with empty data, plan, measured, then
            // plan difference. Unlike the cumulative sections, no CheckData follows, so this
            // method sets no background color on these rows.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLDiffHeight);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CLDiffHeightPlan);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            objVd.TextData = AppResources.ToString(CLDiffHeightMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CLDiffHeightDiffPlan, CLDiffHeightDiffPlanStr);
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：中央線間高さ差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CLDiffHeightRef(ref List<BaseViewObject> listView)
        {
            // Ref counterpart of AddList_CLDiffHeight, reading the Ref-suffixed plan, measured and
            // difference fields, also with no check.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLDiffHeight);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CLDiffHeightPlanRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            objVd.TextData = AppResources.ToString(CLDiffHeightMeasureRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CLDiffHeightDiffPlanRef, CLDiffHeightDiffPlanRefStr);
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：中央線間高さ差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CLDiffHeightUser(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // Display variant whose bShowRedOrBlue flag decides whether plan-based values appear;
            // the measured row is filled in both cases.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLDiffHeight);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);

            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // When the flag is false, the plan value is blanked instead of formatted. The row
            // itself is still added, so the section has the same number of rows either way.
            if (bShowRedOrBlue)
            {
                objVd.TextData = AppResources.ToString(CLDiffHeightPlan);
            }
            else
            {
                objVd.TextData = string.Empty;
            }
            objVd.TextSub = string.Empty;
            listView.Add(objVd);

            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            objVd.TextData = AppResources.ToString(CLDiffHeightMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);

            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            // The difference row is blanked under the same flag. TextSub is cleared only in the
            // blank branch; the formatted branch leaves it at whatever value a new ViewDetail
            // starts with.
            if (bShowRedOrBlue)
            {
                objVd.TextData = ToString(CLDiffHeightDiffPlan, CLDiffHeightDiffPlanStr);
            }
            else
            {
                objVd.TextData = string.Empty;
                objVd.TextSub = string.Empty;
            }
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>計測・中央線間高さ差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CLDiffHeightInspect(ref List<BaseViewObject> listView, bool mode)
        {
            // Inspect layout for centre-line height: plan, record, measured or check value by
            // mode, difference from record and difference from plan. Unlike the cumulative inspect
            // section, neither difference is passed to CheckData.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLDiffHeight);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CLDiffHeightPlan);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            objVd.TextData = AppResources.ToString(CLDiffHeightRecord);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = GetList_Measure(mode);
            objVd.TextData = AppResources.ToString(CLDiffHeightInspect);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            objVd.TextData = ToString(CLDiffHeightDiffRecord, CLDiffHeightDiffRecordStr);
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CLDiffHeightDiffPlan, CLDiffHeightDiffPlanStr);
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>計測・中央線間高さ差・設計</summary>
        /// <param name="listView">リスト</param>
        private void AddList_CLDiffHeightInspectRef(ref List<BaseViewObject> listView, bool mode)
        {
            // Ref counterpart of AddList_CLDiffHeightInspect, reading the Ref-suffixed fields and
            // likewise adding no check.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonRoad_CLDiffHeight);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            objVd.TextData = AppResources.ToString(CLDiffHeightPlanRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            objVd.TextData = AppResources.ToString(CLDiffHeightRecordRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = GetList_Measure(mode);
            objVd.TextData = AppResources.ToString(CLDiffHeightInspectRef);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            objVd.TextData = ToString(CLDiffHeightDiffRecordRef, CLDiffHeightDiffRecordRefStr);
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            objVd.TextData = ToString(CLDiffHeightDiffPlanRef, CLDiffHeightDiffPlanRefStr);
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：座標</summary>
        /// <param name="listView">リスト</param>
        /// <param name="data">データ</param>
        private void AddList_Coord(
            FormCtrlData data,
            ref List<BaseViewObject> listView)
        {
            // The plan block uses the composed point's code as its name cell, and the measured
            // block uses the survey point name. A separator follows each block so the two are kept
            // apart in the list.
            AddList_Coord(Properties.Resources.CommonDetail_PlanCoord, data.ComposedPoint.Code, data.ComposedPoint.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            var sc = data.FormControlMeasurePoint.SurveyCoordinate;
            AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, sc.PointName, sc.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：座標</summary>
        /// <param name="listView">リスト</param>
        /// <param name="data">データ</param>
        private void AddList_CoordRef(
            FormCtrlData data,
            ref List<BaseViewObject> listView)
        {
            // The plan comes from ComposedPointRef and the measured coordinates from CoordRecRef,
            // not from the measure point's survey coordinate as in AddList_Coord.
            AddList_Coord(Properties.Resources.CommonDetail_PlanCoord, data.ComposedPointRef.Code, data.ComposedPointRef.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, data.CoordRecRef.PointName, data.CoordRecRef.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：座標</summary>
        /// <param name="listView">リスト</param>
        /// <param name="data">データ</param>
        private void AddList_CoordUser(
            FormCtrlData data,
            ref List<BaseViewObject> listView,
            bool bShowRedOrBlue)
        {
            // Starts with every axis set to Distance.DataEmpty cast to double. When the flag is
            // false, the plan block still appears but carries the empty marker instead of the
            // composed point's coordinate.
            Coordinate objCoord = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
            if (bShowRedOrBlue)
            {
                objCoord = data.ComposedPoint.Coordinate;
            }
            // These calls use the three-argument overload, which shows no point name and adds its
            // own separator after each block, so no extra BaseViewObject is added here.
            AddList_Coord(Properties.Resources.CommonDetail_PlanCoord, objCoord, ref listView);
            AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, data.FormControlMeasurePoint.SurveyCoordinate.Coordinate, ref listView);
        }

        /// <summary>システム出力：座標</summary>
        /// <param name="listView">リスト</param>
        /// <param name="data">データ</param>
        private void AddList_CoordInspect(
            FormCtrlData data,
            ref List<BaseViewObject> listView)
        {
            // Inspect adds a third block between plan and measured: the record coordinate, under
            // the record-coordinate title and named by CoordRec.PointName.
            AddList_Coord(Properties.Resources.CommonDetail_PlanCoord, data.ComposedPoint.Code, data.ComposedPoint.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            AddList_Coord(Properties.Resources.DataEditFormCtrlList_CoordRecord, data.CoordRec.PointName, data.CoordRec.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            var sc = data.FormControlMeasurePoint.SurveyCoordinate;
            AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, sc.PointName, sc.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：座標</summary>
        /// <param name="listView">リスト</param>
        /// <param name="data">データ</param>
        private void AddList_CoordInspectRef(
            FormCtrlData data,
            ref List<BaseViewObject> listView)
        {
            // The measured block reads CoordWorkerRef rather than the measure point's survey
            // coordinate, while plan and record come from ComposedPointRef and CoordRecRef.
            AddList_Coord(Properties.Resources.CommonDetail_PlanCoord, data.ComposedPointRef.Code, data.ComposedPointRef.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            AddList_Coord(Properties.Resources.DataEditFormCtrlList_CoordRecord, data.CoordRecRef.PointName, data.CoordRecRef.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
            AddList_Coord(Properties.Resources.CommonDetail_MeasureCoord, data.CoordWorkerRef.PointName, data.CoordWorkerRef.Coordinate, ref listView);
            listView.Add(new BaseViewObject());
        }

        #endregion

        #region GetList

        /// <summary>高さ以外の計測種別か</summary>
        /// <param name="data">データ</param>
        private static bool IsTypeSurveyNotHeight(FormCtrlData data)
        {
            // Returns true for exactly five item types: Width, SlopeLength, Thickness, Depth and
            // XSectArea. Any other ItemType value falls to default and returns false.
            switch (data.ItemType)
            {
                case FormCtrlItemType.Width:
                case FormCtrlItemType.SlopeLength:
                case FormCtrlItemType.Thickness:
                case FormCtrlItemType.Depth:
                case FormCtrlItemType.XSectArea:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Picks the label for the measured row of the Inspect sections: mode false gives the
        /// measure label, and mode true gives the check label.
        /// </summary>
        private static string GetList_Measure(bool mode)
        {
            if (!mode)
            {
                return Properties.Resources.DataEditFormCtrlList_Measure;
            }
            return Properties.Resources.FormCtrlView_Check;
        }

        #endregion

        #region AddList(Results)

        /// <summary>システム出力：計測結果</summary>
        /// <param name="listView">リスト</param>
        private void AddList_ResultsUser_MsrPntCode(ref List<BaseViewObject> listView)
        {
            // Results section that shows differences from plan rather than raw measurements, with
            // a check after two of its three rows.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.DataEditFormCtrlList_DiffHeight;
            objVd.TextData = ToString(HeightDiffPlan, HeightDiffPlanStr);
            listView.Add(objVd);
            // The height difference goes to CheckData together with both DiffHeightLo and
            // DiffHeightHi, right after its row is added, like the single-limit checks.
            CheckData(HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.CommonRoad_DiffCLLength;
            objVd.TextData = ToString(CLLengthDiffPlan, CLLengthDiffPlanStr);
            listView.Add(objVd);
            // The centre-line length difference is checked against the single limit DiffCLLength
            // through the three-argument overload below, so an empty value turns LightBlue.
            CheckData(CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.CommonRoad_CLDiffHeight;
            // The centre-line height difference is listed last and gets no check before the
            // closing separator.
            objVd.TextData = ToString(CLDiffHeightDiffPlan, CLDiffHeightDiffPlanStr);
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：計測結果（未取得）</summary>
        /// <param name="listView">リスト</param>
        private void AddList_ResultsUser_NoMsrPntCode(ref List<BaseViewObject> listView)
        {
            // Lists the raw measured elevation, centre-line width and centre-line height
            // difference, formatted with AppResources.ToString. It shows no plan differences and
            // runs no CheckData.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(Properties.Resources.CommonTitle_MeasureResult);
            objVd.TextData = string.Empty;
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.CommonDetail_Elevation;
            objVd.TextData = AppResources.ToString(HeightMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.CommonRoad_CLWidth;
            objVd.TextData = AppResources.ToString(CLLengthMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            objVd = new ViewDetail();
            objVd.TextMain = Properties.Resources.CommonRoad_CLDiffHeight;
            objVd.TextData = AppResources.ToString(CLDiffHeightMeasure);
            objVd.TextSub = string.Empty;
            listView.Add(objVd);
            listView.Add(new BaseViewObject());
        }

        #region 座標

        /// <summary>システム出力：座標</summary>
        private static void AddList_Coord(
            string str,
            Coordinate coord,
            ref List<BaseViewObject> listView)
        {
            // Delegates with an empty name, so the header's data cell is blank, then adds a
            // separator after the coordinate rows. Callers of this overload therefore add no
            // separator of their own.
            AddList_Coord(str, string.Empty, coord, ref listView);
            listView.Add(new BaseViewObject());
        }

        /// <summary>システム出力：座標</summary>
        private static void AddList_Coord(
            string str,
            string name,
            Coordinate coord,
            ref List<BaseViewObject> listView)
        {
            // Writes a header row whose main text is the bracketed title and whose data is the
            // point name or code. It then passes the coordinate and a new CoordinateResources to
            // ListTool.AddListVertical3D, which receives the same list by ref to add the
            // coordinate rows under that header.
            ViewDetail objVd = new ViewDetail();
            objVd.TextMain = AddBrakets(str);
            objVd.TextData = name;
            listView.Add(objVd);
            CoordinateResources objCoordinateResources = new CoordinateResources();
            ListTool.AddListVertical3D(coord, objCoordinateResources, ref listView);
        }
        #endregion

        #region 整形系
        /// <summary>角括弧をつける</summary>
        internal static string AddBrakets(string input)
        {
            // Concatenates the left and right bracket resources around the input with no trimming,
            // so an empty input gives just the two brackets. Being internal, it can be used by
            // other code in the assembly as well as by the section builders here.
            return Properties.Resources.DataEditFormCtrl_Braket_Left
                + input
                + Properties.Resources.DataEditFormCtrl_Braket_Right;
        }

        /// <summary>括弧をつける</summary>
        private static string AddBraketsAngle(string input)
        {
            // Same concatenation pattern, using the angle-bracket resource pair.
            return Properties.Resources.DataEditFormCtrl_Braket_AngleLeft
                + input
                + Properties.Resources.DataEditFormCtrl_Braket_AngleRight;
        }

        /// <summary>カーブ用括弧をつける</summary>
        private static string AddBraketsCurve(string input)
        {
            // Same concatenation pattern, using the curve-bracket resource pair.
            return Properties.Resources.DataEditFormCtrlBraket_CurveLeft
                + input
                + Properties.Resources.DataEditFormCtrlBraket_CurveRight;
        }

        /// <summary>絶対値</summary>
        public static Distance Abs(Distance input)
        {
            // Goes through double so that Math.Abs can be applied, then casts the result back to
            // Distance. Example: a Distance of -0.015 becomes 0.015, and 0.015 stays 0.015.
            return (Distance)System.Math.Abs((double)input);
        }
        #endregion 整形系

        #endregion

        #region Check

        /// <summary>寸法チェック</summary>
        /// <param name="data">チェック寸法</param>
        /// <param name="listView">出力位置</param>
        private static void CheckData(Distance data, Distance dataRef, ref List<BaseViewObject> listView)
        {
            // Convenience overload that passes mode false to the four-argument version.
            CheckData(data, dataRef, false, ref listView);
        }


        /// <summary>寸法チェック</summary>
        /// <param name="data">チェック寸法</param>
        /// <param name="listView">出力位置</param>
        private static void CheckData(Distance data, Distance dataRef, bool mode, ref List<BaseViewObject> listView)
        {
            // An empty value short-circuits: the list is colored LightBlue and Compare is never
            // called, so the limit is not consulted.
            if (data == Distance.DataEmpty)
            {
                SetBackColor(System.Drawing.Color.LightBlue, ref listView);
                return;
            }
            // Otherwise Compare receives the limit first and the checked value second, together
            // with mode. Its color result goes to SetBackColor on the same list.
            SetBackColor(Compare(dataRef, data, mode), ref listView);
        }
        #endregion
    }
}
