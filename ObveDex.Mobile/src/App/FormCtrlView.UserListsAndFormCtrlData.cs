/*
 * Builds the list rows that compare measured form-control width, slope length and depth with the
 * plan, and holds the per-point data those rows use. Each AddList method stores plan and measured
 * values from CalcHD, CalcSD or CalcVD. It then adds a measured row and a difference row, followed
 * by a range check or a background colour. The length check picks cut or fill limits by component
 * type and applies a percentage or an absolute limit depending on plan length. Static helpers
 * refresh FormCtrlData's measure point list and resolve its composed point and recorded coordinate
 * from a point code.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using R = ObveDex.Mobile.App.Properties.Resources;
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 出来形管理設定ビューデータ
    /// </summary>
    public partial class FormCtrlView
    {
        #region 出来形管理（幅）

        /// <summary>
        /// 出来形管理（幅）一覧表示リスト作成
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <param name="listView">ビューデータ</param>
        public void AddListUserWidth(FormCtrlData data, ref List<ObveDex.Mobile.Common.BaseViewObject> listView)
        {
            // 出来形管理（幅）比較
            WidthPlan = CalcHD(data.ComposedPoint.Coordinate, data.ComposedPointRef.Coordinate);
            // The plan width compares the composed point with its reference point. The measured
            // width compares the surveyed coordinate with CoordWorkerRef. All four must be set on
            // data before the call.
            WidthMeasure = CalcHD(data.FormControlMeasurePoint.SurveyCoordinate, data.CoordWorkerRef);

            // 計測値
            ObveDex.Mobile.Common.ViewDetail wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.DataEditFormCtrlList_MeasureWidth;
            wDetail.TextData = AppResources.ToString(WidthMeasure);
            wDetail.TextSub = string.Empty;
            // Only the measured row clears TextSub; the difference row below leaves it at whatever
            // ViewDetail starts with.
            listView.Add(wDetail);

            // 計画値との差
            wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.CommonRoad_DiffWidth;
            // WidthDiffPlan and WidthDiffPlanStr are read as they stand. This method stores
            // WidthPlan and WidthMeasure but does not derive the difference, so it has to be
            // current before the call, and the range check below judges that same value.
            wDetail.TextData = ToString(WidthDiffPlan, WidthDiffPlanStr);
            listView.Add(wDetail);

            // 計画値との差（値範囲判定）
            CheckData(WidthDiffPlan,
                FormCtrlPrmIO.DiffWidthLo,
                FormCtrlPrmIO.DiffWidthHi,
                ref listView);
        }

        #endregion 出来形管理（幅）

        #region 出来形管理（延長）

        /// <summary>
        /// 出来形管理（延長）一覧表示リスト作成
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <param name="listView">ビューデータ</param>
        public void AddListUserSlope(FormCtrlData data, ref List<ObveDex.Mobile.Common.BaseViewObject> listView)
        {
            // 出来形管理（延長）比較
            LengthPlan = CalcSD(data.ComposedPoint.Coordinate, data.ComposedPointRef.Coordinate);
            // Same pattern as width, but with CalcSD. The LengthPlan stored here is the plan
            // length that the length check at the end reads.
            LengthMeasure = CalcSD(data.FormControlMeasurePoint.SurveyCoordinate, data.CoordWorkerRef);

            // 計測値
            ObveDex.Mobile.Common.ViewDetail wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.DataEditFormCtrlList_MeasureSlope;
            wDetail.TextData = AppResources.ToString(LengthMeasure);
            wDetail.TextSub = string.Empty;
            listView.Add(wDetail);

            // 計画値との差
            wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.CommonRoad_DiffSlopeLength;
            wDetail.TextData = ToString(LengthDiffPlan, LengthDiffPlanStr);
            // After this row, the length check runs with type true, so it judges the stored
            // LengthDiffPlan against the cut or fill limits. SetBackColor receives its pass or
            // fail result.
            listView.Add(wDetail);

            // 計画値との差（値範囲判定）＋背景色指定
            SetBackColor(CheckLengthDiff(data, FormCtrlPrmIO, true), ref listView);
        }

        #endregion 出来形管理（延長）

        #region 出来形管理（深度）

        /// <summary>
        /// 出来形管理（深度）一覧表示リスト作成
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <param name="listView">ビューデータ</param>
        public void AddListUserDepth(FormCtrlData data, ref List<ObveDex.Mobile.Common.BaseViewObject> listView)
        {
            // 出来形管理（深度）比較
            DepthPlan = CalcVD(data.ComposedPoint.Coordinate, data.ComposedPointRef.Coordinate);
            DepthMeasure = CalcVD(data.FormControlMeasurePoint.SurveyCoordinate, data.CoordWorkerRef);

            // 計測値
            ObveDex.Mobile.Common.ViewDetail wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.DataEditFormCtrlList_MeasureDepth;
            // The measured depth row shows the absolute value through ToStringAbs. DepthMeasure
            // itself keeps its sign, and the difference row is formatted from DepthDiffPlan.
            wDetail.TextData = AppResources.ToStringAbs(DepthMeasure);
            wDetail.TextSub = string.Empty;
            listView.Add(wDetail);

            // 計画値との差
            wDetail = new Common.ViewDetail();
            wDetail.TextMain = R.DataEditFormCtrlList_DiffDepth;
            wDetail.TextData = ToString(DepthDiffPlan, DepthDiffPlanStr);
            listView.Add(wDetail);

            // 計画値との差（値範囲判定）
            CheckData(DepthDiffPlan,
                FormCtrlPrmIO.DiffDepthLo,
                FormCtrlPrmIO.DiffDepthHi,
                ref listView);
        }

        #endregion 出来形管理（深度）

        #region 計算用データ

        /// <summary>
        /// 出来形管理点保持データから
        /// 旧データ引継ぎ用に各データを作成する
        /// </summary>
        /// <param name="data">今回計算データ</param>
        public void SetPointHeight(FormCtrlData data)
        {
            // FormCtrl items take height and CL length from the form-control point. Every other
            // item type takes them from the reference point ComposedPointRef.
            if (data.ItemType == FormCtrlItemType.FormCtrl)
            {
                HeightPlan = data.ComposedPoint.Height;
                CLLengthPlan = data.ComposedPoint.CLLength;
            }
            else
            {
                HeightPlan = data.ComposedPointRef.Height;
                CLLengthPlan = data.ComposedPointRef.CLLength;
            }
        }

        /// <summary>
        /// 基準高情報取込済みの基準高計算REFから、
        /// GUI向けのビューデータに引き継ぐ
        /// </summary>
        /// <param name="calcData">今回計算データ</param>
        public void SetViewData(RefMeasureCalcData calcData)
        {
            // Copies all six reference-height values. RefMeasureCalcData.GetViewData copies the
            // same six the other way, so the two types can hand these values back and forth.
            HeightPlan = calcData.HeightPlan;
            HeightMeasure = calcData.HeightMeasure;
            CLLengthPlan = calcData.CLLengthPlan;
            CLLengthMeasure = calcData.CLLengthMeasure;
            CLDiffHeightPlan = calcData.CLDiffHeightPlan;
            CLDiffHeightMeasure = calcData.CLDiffHeightMeasure;
        }

        /// <summary>
        /// 出来形管理計測点情報から、
        /// GUI向けのビューデータに引き継ぐ
        /// </summary>
        /// <param name="msrData">今回計算データ</param>
        public void SetViewData(FormControlMeasurePoint msrData)
        {
            // Only the measured height (the survey Z) and the measured CL length change. The plan
            // values and the CL height differences keep whatever was set before.
            HeightMeasure = msrData.SurveyCoordinate.Coordinate.Z;
            CLLengthMeasure = msrData.CLLength;
        }

        /// <summary>
        /// 1本部材の縦断方向長測定差をYESNOチェック
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <param name="prm">管理設定情報</param>
        /// <param name="type">計測時の差チェック値は記録値のため、計画との差へ更新通知<true>する、しないを指定（<false>の場合は計画との差を更新しない</param>
        /// <returns>true: 良い , false: 抑制の必要がある</returns>
        private bool CheckLengthDiff(FormCtrlData data, FormCtrlPrmIO prm, bool type)
        {
            // Passes the instance's LengthPlan, LengthRecord and LengthDiffPlan, so
            // AddListUserSlope must store LengthPlan first. The cut or fill decision comes from
            // data.ComposedPoint's component type.
            return CheckLengthDiff(prm, type, data.ComposedPoint, LengthPlan, LengthRecord, LengthDiffPlan);
        }

        /// <summary>
        /// 1本部材の縦断方向長測定差をYESNOチェック
        /// </summary>
        /// <param name="prm">管理設定情報</param>
        /// <param name="type">計測時の差チェック値は記録値のため、計画との差へ更新通知<true>する、しないを指定（<false>の場合は計画との差を更新しない</param>
        /// <param name="composedPoint">基準高データ</param>
        /// <param name="lengthPlan">計画での延長</param>
        /// <param name="lengthRecord">記録済み延長</param>
        /// <param name="lengthDiffPlan">計画で見た延長誤差</param>
        /// <returns>true: 良い , false: 抑制の必要がある</returns>
        private static bool CheckLengthDiff(
            FormCtrlPrmIO prm,
            bool type,
            ComposedPointEx composedPoint,
            Distance lengthPlan,
            Distance lengthRecord,
            Distance lengthDiffPlan)
        {
            bool fill = false;
            // GetComposedPoint returns null when the ComposedPointEx was never given a point or
            // was emptied, and that case is reported as NG.
            ComposedPoint workPt = composedPoint.GetComposedPoint();
            if (workPt == null)
            {
                return false;
            }
            // Cut component types, Other and any unlisted type all leave fill false and so use the
            // cut limits. Only the three fill types switch to the fill limits.
            switch (workPt.ComponentType)
            {
                case ComponentType.RoadbedCut:
                case ComponentType.SlopeCut:
                case ComponentType.BermCut:
                    fill = false;
                    break;
                case ComponentType.RoadbedFill:
                case ComponentType.SlopeFill:
                case ComponentType.BermFill:
                    fill = true;
                    break;
                case ComponentType.Other:
                default:
                    break;
            }

            // Both limits start empty but are always overwritten below by one pair from prm. A
            // pair that is itself DataEmpty disables the matching check in the last overload.
            Distance limitLess = Distance.DataEmpty;
            Distance limitOver = Distance.DataEmpty;

            if (fill)
            {
                limitLess = prm.DiffLengthLessFill;
                limitOver = prm.DiffLengthOverFill;
            }
            else
            {
                limitLess = prm.DiffLengthLessCut;
                limitOver = prm.DiffLengthOverCut;
            }

            // With type true, the stored plan difference is used as is. With false, the difference
            // is recomputed as record minus plan; for example, record 9.95 and plan 10.00 give
            // -0.05.
            Distance lengthDiff = type ? lengthDiffPlan : RoundCalc.Subtract(lengthRecord, lengthPlan);

            // The slope threshold chooses between the percentage limit and the absolute limit in
            // the last overload.
            Distance slopeThreshold = prm.SlopeLengthThreshold;

            return CheckLengthDiff(lengthPlan, lengthDiff, limitLess, limitOver, slopeThreshold);
        }

        /// <summary>
        /// 1本部材の縦断方向長測定差をYESNOチェック
        /// </summary>
        /// <param name="lengthPlan">延長（計画）</param>
        /// <param name="lengthDiff">延長の計画との差</param>
        /// <param name="limitLess">縦断方向長（上り勾配）の計画との差限値</param>
        /// <param name="limitOver">縦断方向長（下り勾配）の計画との差限値</param>
        /// <param name="slopeThreshold">縦断勾配の閾値</param>
        /// <returns>true: 良い , false: 抑制の必要がある</returns>
        private static bool CheckLengthDiff(Distance lengthPlan,
            Distance lengthDiff, Distance limitLess, Distance limitOver, Distance slopeThreshold)
        {
            // Any zero or positive difference passes without looking at limits, so only lengths
            // shorter than planned are checked.
            if (0d <= (double)lengthDiff)
            {
                return true;
            }

            // A plan length whose absolute value reaches the threshold uses limitOver as a
            // percentage of the plan length. Shorter plan lengths use limitLess as an absolute
            // value.
            if (CheckLength(lengthPlan, slopeThreshold))
            {
                // 下り
                if (limitOver == Distance.DataEmpty)
                {
                    // An empty limit means no limit is set, so a negative difference passes here.
                    return true;
                }
                else if ((double)(lengthPlan * limitOver / (Distance)100d) <= (double)lengthDiff && (double)lengthDiff <= 0d)
                {
                    // Reached when the difference lies between lengthPlan × limitOver / 100 and
                    // zero. For example, plan 20 with limitOver -5 gives 20 × -5 / 100 = -1, so
                    // -0.8 passes and -1.2 falls through to NG.
                    return true;
                }
            }
            else
            {
                // 上り
                if (limitLess == Distance.DataEmpty)
                {
                    // An empty absolute limit also means no check.
                    return true;
                }
                else if ((double)limitLess <= (double)lengthDiff && (double)lengthDiff <= 0d)
                {
                    // Reached when limitLess ≤ difference ≤ 0. For example, limitLess -0.1 accepts
                    // -0.05, while -0.15 falls through to NG.
                    return true;
                }
            }
            // NG
            return false;
        }

        /// <summary>
        /// 縦断方向長の計画値から、上り下り勾配を判定
        /// </summary>
        /// <param name="length">計画での高低差</param>
        /// <param name="slopeThreshold">閾値</param>
        /// <returns>true: 下り勾配 , false: 上り勾配</returns>
        private static bool CheckLength(Distance length, Distance slopeThreshold)
        {
            // 下り勾配
            if ((double)slopeThreshold <= (double)Abs(length))
                return true;
            // 上り勾配
            return false;
        }

        #endregion 計算用データ

        #region サブメソッド

        /// <summary>
        /// 出来形管理測定点リストの更新
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <returns>true: 成功 , false: 失敗</returns>
        private static bool UpdateDataList(ref FormCtrlData data)
        {
            // Works on a local copy of the reference so that Main can replace the list object. The
            // result is stored back in data only on success, although Main may already have
            // cleared the original list in place before returning false.
            var measurePointList = data.MeasurePointList;
            if (UpdateDataListMain(data.DataCenter,
                data.XSection,
                data.WorkerType,
                data.FormCtrlControl,
                ref measurePointList))
            {
                data.MeasurePointList = measurePointList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 出来形管理測定点リストの更新
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">XS情報</param>
        /// <param name="workerType">出来形位置算出技術者区分 : 出来型管理データの測定点検索用</param>
        /// <param name="formCtrlControl">出来形管理処理クラス</param>
        /// <param name="measurePointList">更新後の出来形管理測定点リスト</param>
        /// <returns>true: 成功 , false: 失敗</returns>
        private static bool UpdateDataListMain(DataCenter dataCenter,
            XSection xSection,
            FormControlMeasurePoint.MeasureSectionType workerType,
            FormCtrlControl formCtrlControl,
            ref List<FormControlMeasurePoint> measurePointList)
        {
            // 取得したXSに指定したXS点が登録されているFormControlMeasurePointのリストを新規作成する
            if (measurePointList != null)
            {
                // The existing list is cleared in place, so any other holder of the same list sees
                // it empty as well.
                measurePointList.Clear();
            }
            else
            {
                measurePointList = new List<FormControlMeasurePoint>();
            }

            if (dataCenter != null && formCtrlControl != null)
            {
                // ExtraFormControl points are fetched by worker type alone, without the cross
                // section, and the returned list replaces the cleared one.
                if (workerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
                {
                    measurePointList = formCtrlControl.GetRecordMeasurePointList(
                        workerType);
                }
                else
                {
                    // Counts the cross-section types on the current horizontal road. With more
                    // than one, records for this section are kept only if
                    // CheckMeasurePntOnCurrentXSectType accepts them, and are appended to the
                    // cleared list. With one type or none, the record list is taken unfiltered.
                    List<XSectType> xSectTypeList = XSectionControl.GetXSectTypeListByRoad(dataCenter, dataCenter.Horizontal.HorizontalID);
                    bool multiSectionFlag = xSectTypeList != null && xSectTypeList.Count > 1;
                    if (multiSectionFlag)
                    {
                        List<FormControlMeasurePoint> recordList = formCtrlControl.GetRecordMeasurePointList(
                            workerType, xSection);
                        if (recordList != null)
                        {
                            foreach (var item in recordList)
                            {
                                if (FormCtrlControl.CheckMeasurePntOnCurrentXSectType(dataCenter, item))
                                {
                                    measurePointList.Add(item);
                                }
                            }
                        }
                    }
                    else
                    {
                        measurePointList = formCtrlControl.GetRecordMeasurePointList(
                            workerType, xSection);
                    }
                }
                // True depends only on dataCenter and formCtrlControl being non-null, not on how
                // many points were found.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 切り取り盛土点を取得
        /// </summary>
        /// <param name="data">今回計算データ</param>
        /// <returns>true: 成功 , false: 失敗</returns>
        private static bool CheckInspectSurveyResults(ref FormCtrlData data)
        {
            // Properties cannot be passed by ref, so their values go into locals. ComposedPoint
            // and CoordRec are written back to data after the call.
            string code = data.ComposedPoint.Code;
            ComposedPointEx composedPoint = data.ComposedPoint;
            FormCtrlSetup.FormCtrlXSectionType xSectionType = data.XSectionType;
            SurveyCoordinate coordRec = data.CoordRec;

            bool ret = GetXSectionType_CoordRec(
                data.XSection,
                code,
                data.MeasurePointList,
                data.FormCtrlControl,
                ref composedPoint,
                ref xSectionType,
                ref coordRec);

            data.ComposedPoint = composedPoint;
            data.CoordRec = coordRec;

            return ret;
        }

        /// <summary>
        /// XS点を取得
        /// </summary>
        /// <param name="xSection">出来形管理断面リスト</param>
        /// <param name="code">コードを指定</param>
        /// <param name="measurePointList">更新後の出来形管理測定点リスト</param>
        /// <param name="formCtrlControl">出来形管理処理クラス</param>
        /// <param name="composedPoint">出来形管理設定点</param>
        /// <param name="xSectionType">設定値：出来形管理XS点タイプ</param>
        /// <param name="coordRec">記録された位置座標データ（格納対象）</param>
        /// <returns>true: 成功 , false: 失敗</returns>
        private static bool GetXSectionType_CoordRec(
            XSection xSection,
            string code,
            List<FormControlMeasurePoint> measurePointList,
            FormCtrlControl formCtrlControl,
            ref ComposedPointEx composedPoint,
            ref FormCtrlSetup.FormCtrlXSectionType xSectionType,
            ref SurveyCoordinate coordRec)
        {
            // A null list or an empty code skips the search and falls through to the reset at the
            // end.
            if (measurePointList != null && !string.IsNullOrEmpty(code))
            {
                // FormControlMeasurePointのTargetPointCodeが合致するものを探す
                FormControlMeasurePoint item = measurePointList.Find(input => input.TargetPointCode == code);

                // Only the first measure point whose TargetPointCode equals code is used.
                if (item != null)
                {
                    // FormControlMeasurePointからComposedPointを取得
                    ComposedPoint composedPt = xSection.ComposedPoints.Find(input => input.Code == item.TargetPointCode);

                    if (composedPt != null)
                    {
                        // SetComposedPoint changes the caller's existing ComposedPointEx object.
                        // For CheckInspectSurveyResults, that is the same object as
                        // data.ComposedPoint.
                        composedPoint.SetComposedPoint(composedPt);
                    }
                    else
                    {
                        // When the section has no point with that code, a new blank
                        // ComposedPointEx replaces the reference. composedPt stays null, so the
                        // coordinate lookup below yields an empty SurveyCoordinate.
                        composedPoint = new ComposedPointEx();
                    }

                    FormControlMeasurePoint.MeasureSectionType workerType = item.Type;

                    GetXSectionType_CoordRecMain(composedPt, workerType, formCtrlControl, ref xSectionType, ref coordRec);
                    // Returns true once a matching measure point exists, whatever
                    // GetXSectionType_CoordRecMain returns.
                    return true;
                }
            }
            // On failure, composedPoint holds a fresh ComposedPoint and coordRec a new
            // SurveyCoordinate, so values from an earlier point are not kept.
            composedPoint.SetComposedPoint(new ComposedPoint());
            coordRec = new SurveyCoordinate();
            return false;
        }

        /// <summary>
        /// XS点を取得
        /// </summary>
        /// <param name="point">検索元点情報</param>
        /// <param name="workerType">出来形位置算出技術者区分</param>
        /// <param name="formCtrlControl">出来形管理処理クラス</param>
        /// <param name="xSectionType">設定値：出来形管理XS点タイプ</param>
        /// <param name="coordRec">記録された位置座標データ（格納対象）</param>
        /// <returns>true: 成功 , false: 失敗</returns>
        private static bool GetXSectionType_CoordRecMain(
            ComposedPoint point,
            FormControlMeasurePoint.MeasureSectionType workerType,
            FormCtrlControl formCtrlControl,
            ref FormCtrlSetup.FormCtrlXSectionType xSectionType,
            ref SurveyCoordinate coordRec
            )
        {
            if (formCtrlControl != null)
            {
                // Every type that fetches a coordinate looks it up under Controled, so supervisor,
                // inspector and quality-inspection entries all read the controlled measurement.
                // They differ only in the section type that is set: Inspect for supervisor and
                // inspector, Control for the others.
                switch (workerType)
                {
                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    xSectionType = FormCtrlSetup.FormCtrlXSectionType.Inspect;
                    coordRec = FindMeasurePoint(
                        point,
                        FormControlMeasurePoint.MeasureSectionType.Controled,
                        formCtrlControl);
                    return true;
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                case FormControlMeasurePoint.MeasureSectionType.Any:
                    xSectionType = FormCtrlSetup.FormCtrlXSectionType.Control;
                    coordRec = FindMeasurePoint(
                        point,
                        FormControlMeasurePoint.MeasureSectionType.Controled,
                        formCtrlControl);
                    return true;
                case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                    xSectionType = FormCtrlSetup.FormCtrlXSectionType.Control;
                    coordRec = FindMeasurePoint(
                        point,
                        FormControlMeasurePoint.MeasureSectionType.Controled,
                        formCtrlControl);
                    return true;
                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    // ExtraFormControl sets the User type and leaves coordRec as it was.
                    xSectionType = FormCtrlSetup.FormCtrlXSectionType.User;
                    return true;
                default:
                    // Unlisted types, and a null formCtrlControl, return false with neither ref
                    // argument changed.
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// 出来形管理データ取得
        /// </summary>
        /// <param name="point">検索元点情報</param>
        /// <param name="workerType">出来形位置算出技術者区分</param>
        /// <param name="formCtrlControl">出来形管理処理クラス</param>
        /// <returns>合致する測定点を格納（なければ新規登録）</returns>
        public static SurveyCoordinate FindMeasurePoint(ComposedPoint point,
            FormControlMeasurePoint.MeasureSectionType workerType,
            FormCtrlControl formCtrlControl)
        {
            // With a null control or point, no lookup is made and a new SurveyCoordinate is
            // returned; nothing is registered.
            if (formCtrlControl != null && point != null)
            {
                // The found measure point is converted by GetCoordiante, which also covers a null
                // lookup result.
                return GetCoordiante(formCtrlControl.FindMeasurePointByComposedPoint(point, workerType));
            }
            return new SurveyCoordinate();
        }

        /// <summary>
        /// 出来形管理情報より地形座標情報へキャスト
        /// </summary>
        /// <param name="pt">出来形管理情報</param>
        /// <returns>地形座標情報</returns>
        private static SurveyCoordinate GetCoordiante(FormControlMeasurePoint pt)
        {
            // The result is always a new SurveyCoordinate. Coordinate and point name come from pt
            // when it has a survey coordinate; otherwise the new object is emptied through Empty.
            SurveyCoordinate survey = new SurveyCoordinate();
            if (pt != null)
            {
                if (pt.SurveyCoordinate != null)
                {
                    survey.Coordinate = pt.SurveyCoordinate.Coordinate;
                    survey.PointName = pt.SurveyCoordinate.PointName;
                }
                else
                {
                    survey.Empty();
                }
            }
            else
            {
                survey.Empty();
            }
            return survey;
        }

        #endregion サブメソッド
    }

    /// <summary>
    /// RBalarm用クラス
    /// </summary>
    public class FormCtrlData
    {
        /// <summary>
        /// FormCtrlXSectionコントロールに渡す情報
        /// </summary>
        private FormCtrlData()
        {
        }

        /// <summary>
        /// FormCtrlXSectionコントロールに渡す情報
        /// </summary>
        public FormCtrlData(DataCenter dataCenter)
        {
            // The only public constructor requires a DataCenter and builds the FormCtrlControl
            // from it. It gives every point, coordinate and WorkInfo property a new object, while
            // XSection, RawData and MeasurePointList stay null.
            DataCenter = dataCenter;
            FormCtrlControl = new FormCtrlControl(dataCenter);
            ComposedPoint = new ComposedPointEx();
            ComposedPointRef = new ComposedPointEx();
            FormControlMeasurePoint = new FormControlMeasurePoint();
            CoordRec = new SurveyCoordinate();
            CoordRecRef = new SurveyCoordinate();
            CoordWorkerRef = new SurveyCoordinate();
            WorkInfo = new FormCtrlControl.WorkInfo();
            ItemUserType = FormCtrlItemUserType.NotFormCtrl;
        }

        #region プロパティ

        /// <summary>
        /// データセンタ情報
        /// </summary>
        public DataCenter DataCenter { get; private set; }

        /// <summary>
        /// 出来形計算情報処理部
        /// </summary>
        public FormCtrlControl FormCtrlControl { get; private set; }

        /// <summary>
        /// 出来形管理断面情報
        /// </summary>
        public XSection XSection { get; set; }

        /// <summary>
        /// 出来形管理XS点タイプ
        /// </summary>
        public FormCtrlSetup.FormCtrlXSectionType XSectionType { get; set; }

        /// <summary>
        /// 出来形位置算出技術者区分
        /// </summary>
        public FormControlMeasurePoint.MeasureSectionType WorkerType {
            get {
                // WorkerType has no field of its own; it reads and writes WorkInfo. Assigning a
                // new WorkInfo therefore also changes WorkerType.
                return WorkInfo.WorkerType;
            }
            set {
                WorkInfo.WorkerType = value;
            }
        }

        /// <summary>
        /// 出来形管理項目種別
        /// </summary>
        public FormCtrlItemType ItemType { get; set; }

        /// <summary>
        /// ユーザ指定項目種別
        /// </summary>
        public FormCtrlItemUserType ItemUserType { get; set; }

        /// <summary>
        /// 出来形管理技術者情報（出来形管理区分、算出区分）
        /// </summary>
        public FormCtrlControl.WorkInfo WorkInfo { get; set; }

        /// <summary>
        /// 測定済み計測値（計測済み距離情報、X座標Y座標Z座標情報）
        /// </summary>
        public BaseRawData RawData { get; set; }

        /// <summary>
        /// データ手入力完了フラグ
        /// </summary>
        public bool DataSetFlag { get; set; }

        /// <summary>
        /// 出来形管理点データ
        /// </summary>
        public ComposedPointEx ComposedPoint { get; set; }

        /// <summary>
        /// 基準高計画出来形データ
        /// </summary>
        public ComposedPointEx ComposedPointRef { get; set; }

        /// <summary>
        /// 出来形管理位置情報
        /// </summary>
        public FormControlMeasurePoint FormControlMeasurePoint { get; set; }

        /// <summary>
        /// 記録された位置座標データ
        /// </summary>
        public SurveyCoordinate CoordRec { get; set; }

        /// <summary>
        /// 参照する位置座標データ（出来形管理：計画データ、基準高管理：内空データ）
        /// </summary>
        public SurveyCoordinate CoordRecRef { get; set; }

        /// <summary>
        /// 技術者選択位置座標データ（出来形管理：計画データ）
        /// </summary>
        public SurveyCoordinate CoordWorkerRef { get; set; }

        /// <summary>
        /// 出来形管理測定点リスト
        /// </summary>
        public List<FormControlMeasurePoint> MeasurePointList { get; set; }

        #endregion プロパティ

        #region 初期処理

        /// <summary>
        /// 最初にXS・技術者区分・その他情報設定後、初期化
        /// </summary>
        /// <param name="xSection">出来形管理断面情報</param>
        /// <param name="xSectionType">出来形管理XS点タイプ</param>
        /// <param name="workerType">出来形位置算出技術者区分</param>
        /// <param name="itemType">出来形管理項目種別</param>
        /// <param name="composedPoint">出来形管理点データ</param>
        public void Initialize(
            XSection xSection,
            FormCtrlSetup.FormCtrlXSectionType xSectionType,
            FormControlMeasurePoint.MeasureSectionType workerType,
            FormCtrlItemType itemType,
            ComposedPoint composedPoint)
        {
            XSection = xSection;
            XSectionType = xSectionType;
            WorkerType = workerType;
            ItemType = itemType;
            // The composed point is copied into the existing ComposedPoint object rather than
            // replacing it, so references to data.ComposedPoint taken earlier see the new values.
            // composedPoint must be non-null, because SetComposedPoint reads its members.
            ComposedPoint.SetComposedPoint(composedPoint);
        }

        #endregion 初期処理

    }

    /// <summary>
    /// RBmonitor用クラス
    /// </summary>
    public class RoadPositionEx
    {
        /// <summary>
        /// 測点観測データクラス
        /// </summary>
        /// <param name="input">算出基準データ</param>
        public RoadPositionEx(FromXSectionResult input)
        {
            // Initialize runs first so CumulativeDist, which the result does not supply, starts as
            // DataEmpty. Calculate fills it in afterwards.
            Initialize();

            CLLength = input.FromCenterLine;
            CumulativeDistDiff = input.FromXSection;
            ReflectPoint = input.ReflectPoint;
        }

        /// <summary>
        /// 測点観測データクラス
        /// </summary>
        public RoadPositionEx(RoadPosition input)
        {
            Initialize();

            // From a RoadPosition, the offset distance becomes CLLength. CumulativeDistDiff stays
            // DataEmpty and ReflectPoint is left unset.
            CumulativeDist = input.CumulativeDist;
            CLLength = input.OffsetDist;
        }

        /// <summary>
        /// 測点観測データクラス
        /// </summary>
        public RoadPositionEx()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            CLLength = Distance.DataEmpty;
            CumulativeDist = Distance.DataEmpty;
            CumulativeDistDiff = Distance.DataEmpty;
        }

        /// <summary>
        /// センターラインからの距離
        /// </summary>
        public Distance CLLength { get; private set; }

        /// <summary>
        /// XS情報から計算した法線方向距離XSからの距離
        /// </summary>
        public Distance CumulativeDistDiff { get; private set; }

        /// <summary>
        /// XS情報入口部の累加距離用
        /// </summary>
        public Distance CumulativeDist { get; private set; }

        /// <summary>
        /// 垂線点座標情報
        /// </summary>
        public Coordinate ReflectPoint { get; private set; }

        /// <summary>
        /// RBの情報を算出します
        /// </summary>
        /// <param name="xSection">XS情報</param>
        /// <param name="measurePoint">現地測定点情報</param>
        /// <returns>算出結果</returns>
        public static RoadPositionEx Calculate(XSection xSection, Coordinate measurePoint)
        {
            // Returns null for a null section or for a point without 2D coordinates.
            if (xSection != null && new SurveyCoordinate(measurePoint).IsExist2D())
            {
                FromXSectionResult result = FromXSection.Calculate(xSection, measurePoint);
                RoadPositionEx rbm = new RoadPositionEx(result);
                if (rbm != null)
                {
                    // The cumulative distance is the section's own cumulative distance plus the
                    // result's distance from the section; for example, 120.0 + 3.5 gives 123.5.
                    rbm.CumulativeDist = xSection.CumulativDist + result.FromXSection;

                    return rbm;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 出来形管理計画点のクラス
    /// </summary>
    public class ComposedPointEx
    {
        /// <summary>
        /// ComposedPointEx
        /// </summary>
        public ComposedPointEx()
        {
            Initialize();
        }

        /// <summary>
        /// ComposedPointEx
        /// </summary>
        /// <param name="input">データ</param>
        public ComposedPointEx(ComposedPoint input)
        {
            Initialize();

            SetComposedPoint(input);
        }

        /// <summary>
        /// ダウンキャスト用のプロパティ
        /// </summary>
        private ComposedPoint ComposedPoint { get; set; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            // Every distance and coordinate axis starts as DataEmpty and Code starts empty.
            // MeasuredFormCtrl stays false, and the wrapped point stays null until
            // SetComposedPoint.
            CLLength = Distance.DataEmpty;
            Code = string.Empty;
            Control = false;
            Coordinate = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
            Height = Distance.DataEmpty;
        }

        #region パブリック プロパティ

        /// <summary>
        /// 測点のセンターライン起終点距離L
        /// </summary>
        public Distance CLLength { get; private set; }

        /// <summary>
        /// コード
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// コントロール
        /// </summary>
        private bool Control { get; set; }

        /// <summary>
        /// 平面座標情報
        /// </summary>
        public Coordinate Coordinate { get; private set; }

        /// <summary>
        /// 高さ情報
        /// </summary>
        public Distance Height { get; private set; }

        /// <summary>
        /// 出来形管理測定済み
        /// </summary>
        public bool MeasuredFormCtrl { get; private set; }

        #endregion パブリック プロパティ

        #region パブリック属性

        /// <summary>
        /// データを空にします
        /// </summary>
        public void Empty()
        {
            CLLength = Distance.DataEmpty;
            Code = string.Empty;
            Control = false;
            Coordinate = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
            Height = Distance.DataEmpty;
            MeasuredFormCtrl = false;
            // Unlike the constructor's reset, Empty also drops the wrapped point, so
            // GetComposedPoint returns null afterwards.
            ComposedPoint = null;
        }

        /// <summary>
        /// ComposedPointにアクセスするためのセッター
        /// </summary>
        /// <param name="input">コンポーズド点</param>
        public void SetComposedPoint(ComposedPoint input)
        {
            CLLength = input.CLLength;
            Code = input.Code;
            Control = input.Control;
            Coordinate = input.Coordinate;
            Height = input.Height;
            MeasuredFormCtrl = input.MeasuredFormCtrl;

            // The wrapped reference is kept so GetComposedPoint can hand it back. CheckLengthDiff
            // reads the component type through it.
            ComposedPoint = input;
        }

        /// <summary>
        /// ComposedPointにアクセスするためのゲッター
        /// </summary>
        /// <returns>コンポーズド点</returns>
        public ComposedPoint GetComposedPoint()
        {
            // Null after Empty or when no point was ever set.
            return ComposedPoint;
        }

        #endregion パブリック属性
    }

    /// <summary>
    /// RBalarm用クラス
    /// </summary>
    public class RefMeasureCalcData
    {
        /// <summary>
        /// 基準高管理計算用データ
        /// </summary>
        public RefMeasureCalcData()
        {
            // All six values start as DataEmpty until GetViewData copies them from a FormCtrlView.
            CLDiffHeightMeasure = Distance.DataEmpty;
            CLDiffHeightPlan = Distance.DataEmpty;
            CLLengthMeasure = Distance.DataEmpty;
            CLLengthPlan = Distance.DataEmpty;
            HeightMeasure = Distance.DataEmpty;
            HeightPlan = Distance.DataEmpty;
        }

        /// <summary>
        /// 基準高計画出来形（高さ）
        /// </summary>
        public Distance HeightPlan { get; private set; }

        /// <summary>
        /// 基準高観測出来形（高さ）
        /// </summary>
        public Distance HeightMeasure { get; private set; }

        /// <summary>
        /// 基準高（測点のセンターライン起終点距離L）計画データ
        /// </summary>
        public Distance CLLengthPlan { get; private set; }

        /// <summary>
        /// 基準高（測点のセンターライン起終点距離L）観測データ
        /// </summary>
        public Distance CLLengthMeasure { get; private set; }

        /// <summary>
        /// 基準高（センターラインオフセット距離）
        /// </summary>
        public Distance CLDiffHeightPlan { get; private set; }

        /// <summary>
        /// 基準高（センターラインオフセット距離）実測
        /// </summary>
        public Distance CLDiffHeightMeasure { get; private set; }

        /// <summary>
        /// 基準高情報拡張メソッド
        /// </summary>
        /// <param name="viewData">ビューデータ</param>
        public void GetViewData(FormCtrlView viewData)
        {
            // Mirrors FormCtrlView.SetViewData(RefMeasureCalcData). Because the setters are
            // private, this is the only shown way to fill the values.
            HeightPlan = viewData.HeightPlan;
            HeightMeasure = viewData.HeightMeasure;
            CLLengthPlan = viewData.CLLengthPlan;
            CLLengthMeasure = viewData.CLLengthMeasure;
            CLDiffHeightPlan = viewData.CLDiffHeightPlan;
            CLDiffHeightMeasure = viewData.CLDiffHeightMeasure;
        }
    }
}
