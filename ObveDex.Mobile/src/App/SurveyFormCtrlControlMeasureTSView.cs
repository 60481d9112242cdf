/*
 * Shows form-control measurements for retaining walls and slopes taken with a total station, and
 * supplies static helpers that the GNSS view also calls, passing itself as instance. GetViewItems
 * builds up to three pages in ListDspData: differences, a plan comparison, and a record comparison
 * only when GetIsExsitRecordData is true. After each TS reading, CreateMsrViewStr runs
 * FormCtrlView.CalcFormCtrl, and the UpdateViewItems helpers copy the computed values into those
 * pages, each finding its page by page type. SetPlanMain and SetRecordMain pick the plan,
 * measured, record and difference values that match the item type being checked. Every update
 * helper returns the instance's own ListDspData, so the callers' reassignments keep the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveDex.Mobile.App;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// トータルステーション－擁壁法面路体用出来形測定情報ビュー クラス
    /// </summary>
    public class SurveyFormCtrlControlMeasureTSView : BaseMeasureTSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SurveyFormCtrlControlMeasureTSView(
            DataCenter dataCenter,
            TSControl tsControl,
            TargetSetData targetSet,
            FormCtrlData formCtrlData)
            : base(dataCenter, tsControl, targetSet)
        {
            // FormCtrlView holds the form data together with the values CalcFormCtrl computes, and
            // every page update reads from it.
            FormCtrlView = new FormCtrlView(formCtrlData);
            ViewTitle = FormCtrlSetup.GetViewTitle(formCtrlData.XSectionType);
            //杭ナビメッセージ表示
            SurveyCoordinate stakeoutCoordinate = GetStakeoutCoordinate(formCtrlData);
            // The title message names the point to stake out, which GetStakeoutCoordinate picks by
            // worker type.
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(stakeoutCoordinate.PointName);
        }

        /// <summary>
        /// 擁壁・法面路体モデルビュー
        /// </summary>
        private FormCtrlView FormCtrlView
        {
            get;
            set;
        }

        /// <summary>
        /// 実測値があるか
        /// </summary>
        private bool IsExsitRecordData
        {
            get
            {
                // This is evaluated on every read and not cached, so it follows the current state
                // of CoordRec and CoordRecRef in the form data.
                return GetIsExsitRecordData(FormCtrlView.FormCtrlData);
            }
        }

        /// <summary>
        /// 実測値があるか
        /// </summary>
        internal static bool GetIsExsitRecordData(FormCtrlData formCtrlData)
        {
            // Controlled cross sections give false for worker type Controled. For them,
            // SlopeLength and Width need both CoordRec and CoordRecRef in 3D, and other items need
            // CoordRec in 3D. Every other section type depends on CoordRec alone. Example: a
            // controlled Width item whose CoordRec is 3D but whose CoordRecRef is not gives false,
            // while the same item in a non-controlled section gives true.
            if (formCtrlData.XSectionType == FormCtrlSetup.FormCtrlXSectionType.controlled)
            {
                if (formCtrlData.WorkerType == FormControlMeasurePoint.MeasureSectionType.Controled)
                {
                    return false;
                }
                FormCtrlItemType itemType = formCtrlData.ItemType;
                if (itemType == FormCtrlItemType.SlopeLength
                    ||
                    itemType == FormCtrlItemType.Width)
                {
                    //'法長''幅員'の場合はPlan点１と照査点が必要
                    if (formCtrlData.CoordRec.IsExist3D() && formCtrlData.CoordRecRef.IsExist3D())
                    {
                        return true;
                    }
                }
                else
                {
                    if (formCtrlData.CoordRec.IsExist3D())
                    {
                        return true;
                    }
                }
                return false;
            }
            if (formCtrlData.CoordRec.IsExist3D())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 測量データの表示タイプを変更するならオーバーライドして使う
        /// </summary>
        public override Dimention Dimention
        {
            get
            {
                // This view always reports the 3D display type for survey data.
                return Dimention.Dimention_3D;
            }
        }

        /// <summary>
        /// ビューに表示する項目を作成する
        /// </summary>
        internal static List<MeasureDataTool> GetViewItems(
            BaseMeasureView instance,
            FormCtrlSetup.FormCtrlXSectionType xSectionType,
            bool isExsitRecordData)
        {
            // The first page, PageAdd0, has three difference columns (vertical, centre-line
            // length, cross section), which UpdateViewItemsDiffPlan or UpdateViewItemsDiffRecord
            // fill; the fourth slot gets an empty title and view type None, so it stays hidden.
            MeasureDataTool measureDataMain = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            measureDataMain.SetDefaultTitleString();
            measureDataMain.ListTitleF1[0] = Properties.Resources.CommonRoad_DiffVertical;
            measureDataMain.ListTitleF1[1] = Properties.Resources.CommonRoad_DiffCLLength;
            measureDataMain.ListTitleF1[2] = Properties.Resources.CommonRoad_DiffXSection;
            measureDataMain.ListTitleF1[3] = string.Empty;
            measureDataMain.ListViewType[0] = MeasureDataTool.MeasureViewType.Other;
            measureDataMain.ListViewType[1] = MeasureDataTool.MeasureViewType.Other;
            measureDataMain.ListViewType[2] = MeasureDataTool.MeasureViewType.Other;
            measureDataMain.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            measureDataMain.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            measureDataMain.PageTitle = Properties.Resources.MsrPageTitle_FormCtrlDiff;
            instance.ListDspData.Add(measureDataMain);

            // The second page, PageAdd1, is filled by UpdateViewItemsPlan with the plan value, the
            // measured value and the absolute plan difference.
            MeasureDataTool measureDataPlan = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
            measureDataPlan.SetDefaultTitleString();
            measureDataPlan.ListTitleF1[0] = Properties.Resources.FormCtrlView_Plan;   //'計画'
            // The middle column's title depends on section type: as-built for controlled sections
            // and check for all others.
            measureDataPlan.ListTitleF1[1] = (xSectionType == FormCtrlSetup.FormCtrlXSectionType.controlled) ?
                Properties.Resources.FormCtrlView_Measure : Properties.Resources.FormCtrlView_Check;   //'出来形' : '照査'
            measureDataPlan.ListTitleF1[2] = Properties.Resources.FormCtrlView_DiffPlan;   //'設計値差'
            measureDataPlan.ListTitleF1[3] = string.Empty;
            measureDataPlan.ListViewType[0] = MeasureDataTool.MeasureViewType.Other;
            measureDataPlan.ListViewType[1] = MeasureDataTool.MeasureViewType.Other;
            measureDataPlan.ListViewType[2] = MeasureDataTool.MeasureViewType.Other;
            measureDataPlan.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            measureDataPlan.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd1;
            measureDataPlan.PageTitle = Properties.Resources.MsrPageTitle_StakeoutDiff;
            instance.ListDspData.Add(measureDataPlan);

            // PageAdd2 exists only if record data exists when the pages are built, and
            // UpdateViewItemsRecord later writes only if the index it finds lies within the list.
            if (isExsitRecordData)
            {
                MeasureDataTool measureDataRecord = new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes);
                measureDataRecord.SetDefaultTitleString();
                measureDataRecord.ListTitleF1[0] = Properties.Resources.FormCtrlView_Record;   //'実測'
                measureDataRecord.ListTitleF1[1] = (xSectionType == FormCtrlSetup.FormCtrlXSectionType.controlled) ?
                    Properties.Resources.FormCtrlView_Measure : Properties.Resources.FormCtrlView_Check;   //'出来形' : '照査'
                measureDataRecord.ListTitleF1[2] = Properties.Resources.FormCtrlView_DiffRecord;   //'実測差'
                measureDataRecord.ListTitleF1[3] = string.Empty;
                measureDataRecord.ListViewType[0] = MeasureDataTool.MeasureViewType.Other;
                measureDataRecord.ListViewType[1] = MeasureDataTool.MeasureViewType.Other;
                measureDataRecord.ListViewType[2] = MeasureDataTool.MeasureViewType.Other;
                measureDataRecord.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
                measureDataRecord.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd2;
                instance.ListDspData.Add(measureDataRecord);
            }
            // The pages are appended to the list the instance already holds, so entries placed
            // there earlier come first; the updates therefore look pages up by page type and not
            // by position.
            return instance.ListDspData;
        }

        /// <summary>
        /// 杭ナビ時の座標を得る
        /// </summary>
        public static SurveyCoordinate GetStakeoutCoordinate(FormCtrlData formCtrlData)
        {
            // With null data the caller gets a new default SurveyCoordinate, not null.
            SurveyCoordinate rtn = new SurveyCoordinate();
            if (formCtrlData != null)
            {
                switch (formCtrlData.WorkerType)
                {
                    case FormControlMeasurePoint.MeasureSectionType.Controled:
                    case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                    case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    // The default label shares this branch, so every worker type other than
                    // BySupervisor and ByInspector uses the composed point's coordinate, with its
                    // code as the point name.
                    default:
                        ComposedPoint pt = formCtrlData.ComposedPoint.GetComposedPoint();
                        rtn.Coordinate = pt.Coordinate;
                        rtn.PointName = pt.Code;
                        break;
                    case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                    case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                        // Supervisor and inspector measurements stake out the record coordinate
                        // held in the form data, which is returned as it is.
                        rtn = formCtrlData.CoordRec;
                        break;
                }
            }
            return rtn;
        }

        /// <summary>
        /// FormCtrlViewで擁壁法面路体の計算を行う
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItemsDiffPlan(
            BaseMeasureView instance,
            FormCtrlView data)
        {
            // Null data leaves the list unchanged. Slots 0 to 2 each get the absolute plan
            // difference as the value and FormCtrlView's difference text as the info; for example,
            // a HeightDiffPlan of -0.015 shows as 0.015 in slot 0.
            if (data != null)
            {
                int idxPage = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);

                // The index is used only when it lies inside ListDspData, so a missing page is
                // skipped instead of throwing.
                if (0 <= idxPage && idxPage < instance.ListDspData.Count)
                {
                    instance.ListDspData[idxPage].ListMsrF1Data[0] = AppResources.ToString(FormCtrlView.Abs(data.HeightDiffPlan));
                    instance.ListDspData[idxPage].ListInfo[0] = data.HeightDiffPlanStr;

                    instance.ListDspData[idxPage].ListMsrF1Data[1] = AppResources.ToString(FormCtrlView.Abs(data.CLLengthDiffPlan));
                    instance.ListDspData[idxPage].ListInfo[1] = data.CLLengthDiffPlanStr;

                    instance.ListDspData[idxPage].ListMsrF1Data[2] = AppResources.ToString(FormCtrlView.Abs(data.CumulativeDistDiffPlan));
                    instance.ListDspData[idxPage].ListInfo[2] = data.CumulativeDistDiffPlanStr;
                }
            }

            return instance.ListDspData;
        }

        /// <summary>
        /// FormCtrlViewで擁壁法面路体の計算を行う
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItemsDiffRecord(
            BaseMeasureView instance,
            FormCtrlView data)
        {
            // This uses the same layout on PageAdd0 as UpdateViewItemsDiffPlan, but with record
            // differences; CreateMsrViewStr calls it for non-controlled sections.
            if (data != null)
            {
                int idxPage = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);

                if (0 <= idxPage && idxPage < instance.ListDspData.Count)
                {
                    instance.ListDspData[idxPage].ListMsrF1Data[0] = AppResources.ToString(FormCtrlView.Abs(data.HeightDiffRecord));
                    instance.ListDspData[idxPage].ListInfo[0] = data.HeightDiffRecordStr;

                    instance.ListDspData[idxPage].ListMsrF1Data[1] = AppResources.ToString(FormCtrlView.Abs(data.CLLengthDiffRecord));
                    instance.ListDspData[idxPage].ListInfo[1] = data.CLLengthDiffRecordStr;

                    instance.ListDspData[idxPage].ListMsrF1Data[2] = AppResources.ToString(FormCtrlView.Abs(data.CumulativeDistDiffRecord));
                    instance.ListDspData[idxPage].ListInfo[2] = data.CumulativeDistDiffRecordStr;
                }
            }

            return instance.ListDspData;
        }

        /// <summary>
        /// FormCtrlViewで擁壁法面路体の計算を行う
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItemsPlan(
            BaseMeasureView instance,
            FormCtrlView data)
        {
            // The index is used as is, so PageAdd1 must be present in ListDspData; GetViewItems
            // always adds it.
            int idxPage = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd1);

            Distance dataPlan = Distance.DataEmpty;
            Distance dataMsr = Distance.DataEmpty;
            Distance dataDiff = Distance.DataEmpty;
            string dataStr = string.Empty;
            // This fails only for null data, and then the page is left untouched. Slots 0 and 1
            // get the plan and measured values, and slot 2 gets the absolute difference, with its
            // text in ListInfo; for example, plan 2.500, measured 2.488 and difference -0.012 show
            // as 2.500, 2.488 and 0.012.
            if (SetPlanMain(data, ref dataPlan, ref dataMsr, ref dataDiff, ref dataStr))
            {
                instance.ListDspData[idxPage].ListMsrF1Data[0] = AppResources.ToString(dataPlan);
                instance.ListDspData[idxPage].ListMsrF1Data[1] = AppResources.ToString(dataMsr);
                instance.ListDspData[idxPage].ListMsrF1Data[2] = AppResources.ToString((Distance)Math.Abs((double)dataDiff)); //'Diffは絶対値に調整するように修正（2020/11/18） 
                instance.ListDspData[idxPage].ListInfo[2] = dataStr;
            }

            return instance.ListDspData;
        }

        /// <summary>
        /// FomrCtrlData内の項目毎にPlan、Measure、Diffの値をセットする
        /// </summary>
        private static bool SetPlanMain(
            FormCtrlView data,
            ref Distance dataPlan,
            ref Distance dataMsr,
            ref Distance dataDiff,
            ref string dataStr)
        {
            // The outputs are reset first, so a null view yields empty distances and empty text
            // along with the false result.
            dataPlan = Distance.DataEmpty;
            dataMsr = Distance.DataEmpty;
            dataDiff = Distance.DataEmpty;
            dataStr = string.Empty;
            if (data != null)
            {
                // Width, Thickness, Depth and SlopeLength read their own properties, with
                // SlopeLength reading the Length ones. Height, Length and any other item type read
                // the Height values. Plan and measured values keep their sign here, unlike in
                // SetRecordMain.
                switch (data.FormCtrlData.ItemType)
                {
                    case FormCtrlItemType.Width:
                        dataPlan = data.WidthPlan;
                        dataMsr = data.WidthMeasure;
                        dataDiff = data.WidthDiffPlan;
                        dataStr = data.WidthDiffPlanStr;
                        break;
                    case FormCtrlItemType.Height:
                    case FormCtrlItemType.Length:
                    default:
                        dataPlan = data.HeightPlan;
                        dataMsr = data.HeightMeasure;
                        dataDiff = data.HeightDiffPlan;
                        dataStr = data.HeightDiffPlanStr;
                        break;
                    case FormCtrlItemType.Thickness:
                        dataPlan = data.ThicknessPlan;
                        dataMsr = data.ThicknessMeasure;
                        dataDiff = data.ThicknessDiffPlan;
                        dataStr = data.ThicknessDiffPlanStr;
                        break;
                    case FormCtrlItemType.Depth:
                        dataPlan = data.DepthPlan;
                        dataMsr = data.DepthMeasure;
                        dataDiff = data.DepthDiffPlan;
                        dataStr = data.DepthDiffPlanStr;
                        break;
                    case FormCtrlItemType.SlopeLength:
                        dataPlan = data.LengthPlan;
                        dataMsr = data.LengthMeasure;
                        dataDiff = data.LengthDiffPlan;
                        dataStr = data.LengthDiffPlanStr;
                        break;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// FormCtrlViewで擁壁法面路体の計算を行う
        /// </summary>
        internal static List<MeasureDataTool> UpdateViewItemsRecord(
            BaseMeasureView instance,
            FormCtrlView data)
        {
            // PageAdd2 is present only when record data existed at page build, so the index is
            // checked against ListDspData before use.
            int idxPage = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd2);

            if (0 <= idxPage && idxPage < instance.ListDspData.Count)
            {
                Distance dataRecord = Distance.DataEmpty;
                Distance dataMsr = Distance.DataEmpty;
                Distance dataDiff = Distance.DataEmpty;
                string dataStr = string.Empty;
                // Slot 0 shows the record value, slot 1 the measured value and slot 2 the absolute
                // record difference; for example, -0.020 shows as 0.020.
                if (SetRecordMain(data, ref dataRecord, ref dataMsr, ref dataDiff, ref dataStr))
                {
                    instance.ListDspData[idxPage].ListMsrF1Data[0] = AppResources.ToString(dataRecord);
                    instance.ListDspData[idxPage].ListMsrF1Data[1] = AppResources.ToString(dataMsr);
                    instance.ListDspData[idxPage].ListMsrF1Data[2] = AppResources.ToString((Distance)Math.Abs((double)dataDiff)); //'Diffは絶対値に調整する 2020/11/30
                    instance.ListDspData[idxPage].ListInfo[2] = dataStr;
                }
            }

            return instance.ListDspData;
        }

        /// <summary>
        /// FomrCtrlData内の項目毎にRecord、Measure、Diffの値をセットする
        /// </summary>
        private static bool SetRecordMain(
            FormCtrlView data,
            ref Distance dataRecord,
            ref Distance dataMsr,
            ref Distance dataDiff,
            ref string dataStr)
        {
            dataRecord = Distance.DataEmpty;
            dataMsr = Distance.DataEmpty;
            dataDiff = Distance.DataEmpty;
            dataStr = string.Empty;
            if (data != null)
            {
                // Width, Thickness, Depth and SlopeLength show the record and measured values as
                // absolute values, while Height, Length and any other item type keep their sign.
                switch (data.FormCtrlData.ItemType)
                {
                    case FormCtrlItemType.Width:
                        dataRecord = FormCtrlView.Abs(data.WidthRecord);
                        dataMsr = FormCtrlView.Abs(data.WidthMeasure);
                        dataDiff = data.WidthDiffRecord;
                        dataStr = data.WidthDiffRecordStr;
                        break;
                    case FormCtrlItemType.Height:
                    case FormCtrlItemType.Length:
                    default:
                        dataRecord = data.HeightRecord;
                        dataMsr = data.HeightMeasure;
                        dataDiff = data.HeightDiffRecord;
                        dataStr = data.HeightDiffRecordStr;
                        break;
                    case FormCtrlItemType.Thickness:
                        dataRecord = FormCtrlView.Abs(data.ThicknessRecord);
                        dataMsr = FormCtrlView.Abs(data.ThicknessMeasure);
                        dataDiff = data.ThicknessDiffRecord;
                        dataStr = data.ThicknessDiffRecordStr;
                        break;
                    case FormCtrlItemType.Depth:
                        dataRecord = FormCtrlView.Abs(data.DepthRecord);
                        dataMsr = FormCtrlView.Abs(data.DepthMeasure);
                        dataDiff = data.DepthDiffRecord;
                        dataStr = data.DepthDiffRecordStr;
                        break;
                    case FormCtrlItemType.SlopeLength:
                        dataRecord = FormCtrlView.Abs(data.LengthRecord);
                        dataMsr = FormCtrlView.Abs(data.LengthMeasure);
                        dataDiff = data.LengthDiffRecord;
                        dataStr = data.LengthDiffRecordStr;
                        break;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// ビューに表示する項目を作成する
        /// </summary>
        internal override void OnInitViewItems()
        {
            try
            {
                base.OnInitViewItems();
                // IsExsitRecordData decides at this point whether the record page is built.
                ListDspData = GetViewItems(this, FormCtrlView.FormCtrlData.XSectionType, IsExsitRecordData);
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// 各画面で測量データ受信時に実行する処理（各View用）
        /// </summary>
        protected override void OnMeasureDataReceived(TSRawData tsRawData)
        {
            try
            {
                // CreateMsrViewStr has its own catch, so the catch below mainly reports failures
                // from the base handler.
                base.OnMeasureDataReceived(tsRawData);
                if (tsRawData != null)
                {
                    CreateMsrViewStr(tsRawData);
                }
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// ビューに表示する文字列を作成する
        /// </summary>
        private void CreateMsrViewStr(TSRawData tsRawData)
        {
            try
            {
                if (tsRawData != null)
                {
                    // This must run before the updates, which only copy values from FormCtrlView;
                    // without it the pages would show whatever values FormCtrlView held before.
                    FormCtrlView.CalcFormCtrl(tsRawData);
                    // Controlled sections fill the difference page with plan differences, and all
                    // other sections fill it with record differences.
                    if (FormCtrlView.FormCtrlData.XSectionType == FormCtrlSetup.FormCtrlXSectionType.controlled)
                    {
                        ListDspData = UpdateViewItemsDiffPlan(this, FormCtrlView);
                    }
                    else
                    {
                        ListDspData = UpdateViewItemsDiffRecord(this, FormCtrlView);
                    }
                    ListDspData = UpdateViewItemsPlan(this, FormCtrlView);
                    // This is re-checked on each reading, so the record page is written only when
                    // record data exists now.
                    if (IsExsitRecordData)
                    {
                        ListDspData = UpdateViewItemsRecord(this, FormCtrlView);
                    }
                }
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }
        }

        /// <summary>
        /// 角度が変更した場合
        /// </summary>
        public override void OnAngleChanged()
        {
        }
    }
}
