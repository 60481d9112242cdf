/*
 * Computes form-control values for one point and its reference point, then turns them into detail
 * rows for display. CalcFormCtrl takes plan, measured (worker) and recorded coordinates and rounds
 * the measured height. It stores heights, distances, centre-line lengths, cumulative distances,
 * heights relative to the cross-section centre, and cross-section line info in properties of the
 * partial class. The AddList methods read those stored properties, plus the FormCtrlPrmIO
 * thresholds, to fill a list of BaseViewObject rows. CalcFormCtrl therefore has to run before
 * AddListForDataEdit, or the rows show the previous point. The row layout is chosen first by
 * cross-section type and then by item type.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 法面管理表示データ管理用クラス
    /// </summary>
    public partial class FormCtrlView
    {
        #region Method Private - Calc

        /// <summary>
        /// メソッド: 法面管理表示用計算
        /// </summary>
        private void CalcFormCtrl(ComposedPointEx composedPoint, ComposedPointEx composedPointRef,
            SurveyCoordinate coordWorker, SurveyCoordinate coordWorkerRef,
            SurveyCoordinate coordRec, SurveyCoordinate coordRecRef, XSection xSection)
        {
            // 高さの丸め
            coordWorker.Coordinate = CoordRoundZ(coordWorker.Coordinate);

            // 座標の設定
            HeightPlan = composedPoint.Coordinate.Z;
            // Heights are copied after the rounding above, so HeightMeasure holds the rounded
            // worker height; only coordWorker is rounded, and the reference and record heights are
            // taken as given.
            HeightMeasure = coordWorker.Coordinate.Z;
            HeightRecord = coordRec.Coordinate.Z;
            HeightPlanRef = composedPointRef.Coordinate.Z;
            HeightMeasureRef = coordWorkerRef.Coordinate.Z;
            HeightRecordRef = coordRecRef.Coordinate.Z;

            // Widths use CalcHD, lengths CalcSD, and thickness and depth CalcVD, each between a
            // point and its reference; the plan pair is passed as raw coordinates, while the
            // measured and record pairs are passed as SurveyCoordinate objects.
            WidthPlan = CalcHD(composedPoint.Coordinate, composedPointRef.Coordinate);
            WidthMeasure = CalcHD(coordWorker, coordWorkerRef);
            WidthRecord = CalcHD(coordRec, coordRecRef);

            LengthPlan = CalcSD(composedPoint.Coordinate, composedPointRef.Coordinate);
            LengthMeasure = CalcSD(coordWorker, coordWorkerRef);
            LengthRecord = CalcSD(coordRec, coordRecRef);

            // 厚み
            ThicknessPlan = CalcVD(composedPointRef.Coordinate, composedPoint.Coordinate);        // 計画⇔計画
            // Thickness passes the reference first, while depth below passes the point first, so
            // both values come from the same pair with the arguments in opposite order.
            ThicknessMeasure = CalcVD(coordWorkerRef, coordWorker);
            ThicknessRecord = CalcVD(coordRecRef, coordRec);
            // These two compare the plan point directly with the worker and record coordinates,
            // not with a reference point; AddList_Control_Detail later tests
            // ThicknessDiffHDPlan.HasValue to decide whether thickness items get a thickness
            // block.
            ThicknessDiffHDPlan = CalcHD(composedPoint.Coordinate, coordWorker.Coordinate);        // 計画⇔現地(水平距離)
            ThicknessDiffHDRecord = CalcHD(composedPoint.Coordinate, coordRec.Coordinate);        // 計画⇔記録(水平距離)

            DepthPlan = CalcVD(composedPoint.Coordinate, composedPointRef.Coordinate);          // 計画⇔計画
            DepthMeasure = CalcVD(coordWorker, coordWorkerRef);
            DepthRecord = CalcVD(coordRec, coordRecRef);

            // 道路中心線の距離
            CLLengthPlan = composedPoint.CLLength;

            // 累積距離
            if (xSection != null)
            {
                // When xSection is null the plan cumulative distance is not assigned and keeps
                // whatever the previous calculation stored.
                CumulativeDistPlan = xSection.CumulativDist;
            }

            // 道路距離の計算

            Distance CLLengthMeasureTemp = CLLengthMeasure;
            // Properties cannot be passed by ref, so the current values are copied to locals,
            // updated by CalcRoadPositionEx and written back; the old values never survive,
            // because the helper assigns both outputs on every path.
            Distance CumulativeDistMeasureTemp = CumulativeDistMeasure;
            CalcRoadPositionEx(xSection, coordWorker, ref CLLengthMeasureTemp, ref CumulativeDistMeasureTemp);
            CLLengthMeasure = CLLengthMeasureTemp;
            CumulativeDistMeasure = CumulativeDistMeasureTemp;

            // 記録座標
            Distance CLLengthRecordTemp = CLLengthRecord;
            Distance CumulativeDistRecordTemp = CumulativeDistRecord;
            CalcRoadPositionEx(xSection, coordRec, ref CLLengthRecordTemp, ref CumulativeDistRecordTemp);
            CLLengthRecord = CLLengthRecordTemp;
            CumulativeDistRecord = CumulativeDistRecordTemp;

            // 出来形管理用座標
            Distance CLLengthInspectTemp = CLLengthInspect;
            Distance CumulativeDistInspectTemp = CumulativeDistInspect;
            // The inspect values are computed from coordWorker, just like the measured ones above,
            // so after this call both pairs hold the same results.
            CalcRoadPositionEx(xSection, coordWorker, ref CLLengthInspectTemp, ref CumulativeDistInspectTemp);
            CLLengthInspect = CLLengthInspectTemp;
            CumulativeDistInspect = CumulativeDistInspectTemp;

            // Ref 追加 ここから
            CLLengthPlanRef = composedPointRef.CLLength;

            // 累積距離
            if (xSection != null)
            {
                // The reference plan uses the same cross-section cumulative distance as the main
                // point and is likewise left unchanged when xSection is null.
                CumulativeDistPlanRef = xSection.CumulativDist;
            }

            // 道路距離の計算

            Distance CLLengthMeasureTempRef = CLLengthMeasureRef;
            Distance CumulativeDistMeasureTempRef = CumulativeDistMeasureRef;
            // Same copy, call and write-back pattern, now for the reference coordinates.
            CalcRoadPositionEx(xSection, coordWorkerRef, ref CLLengthMeasureTempRef, ref CumulativeDistMeasureTempRef);
            CLLengthMeasureRef = CLLengthMeasureTempRef;
            CumulativeDistMeasureRef = CumulativeDistMeasureTempRef;

            // 記録座標
            Distance CLLengthRecordTempRef = CLLengthRecordRef;
            Distance CumulativeDistRecordTempRef = CumulativeDistRecordRef;
            CalcRoadPositionEx(xSection, coordRecRef, ref CLLengthRecordTempRef, ref CumulativeDistRecordTempRef);
            CLLengthRecordRef = CLLengthRecordTempRef;
            CumulativeDistRecordRef = CumulativeDistRecordTempRef;

            // 出来形管理用座標
            Distance CLLengthInspectTempRef = CLLengthInspectRef;
            // As for the main point, the reference inspect values come from coordWorkerRef and
            // therefore match the reference measured values.
            Distance CumulativeDistInspectTempRef = CumulativeDistInspectRef;
            CalcRoadPositionEx(xSection, coordWorkerRef, ref CLLengthInspectTempRef, ref CumulativeDistInspectTempRef);
            CLLengthInspectRef = CLLengthInspectTempRef;
            CumulativeDistInspectRef = CumulativeDistInspectTempRef;
            // Ref 追加 ここまで

            // CL高の差の計算
            CLDiffHeightPlan = CalcCLDiffHeight(composedPoint.Coordinate, xSection);    // 計画

            // 計測時の位置情報による比高(道路横断)
            CLDiffHeightMeasure = CalcCLDiffHeight(coordWorker.Coordinate, xSection);     // 現地

            // 登録されている座標による比高(道路横断)
            CLDiffHeightRecord = CalcCLDiffHeight(coordRec.Coordinate, xSection);  // 記録

            // 比高(出来形管理)
            CLDiffHeightInspect = CalcCLDiffHeight(coordWorker.Coordinate, xSection);

            // Ref 追加 ここから
            CLDiffHeightPlanRef = CalcCLDiffHeight(composedPointRef.Coordinate, xSection);    // 計画

            // 計測時の位置情報による比高(道路横断)
            CLDiffHeightMeasureRef = CalcCLDiffHeight(coordWorkerRef.Coordinate, xSection);     // 現地

            // 登録されている座標による比高(道路横断)
            CLDiffHeightRecordRef = CalcCLDiffHeight(coordRecRef.Coordinate, xSection);  // 記録

            // 比高(出来形管理)
            CLDiffHeightInspectRef = CalcCLDiffHeight(coordWorkerRef.Coordinate, xSection);
            // Ref 追加 ここまで

            // XSection用
            XSectionLineInfo xs_infoPlan = XSectionLineInfoPlan;
            // The current line info objects go in by ref so the helper can clear and replace them;
            // this step must follow the road-position step, because it reads the freshly computed
            // CLLengthMeasure and CLLengthMeasureRef.
            XSectionLineInfo xs_infoMeasure = XSectionLineInfoMeasure;
            CalcXSectionLineInfo(
                composedPoint.GetComposedPoint(), composedPointRef.GetComposedPoint(),
                coordWorker.Coordinate, coordWorkerRef.Coordinate,
                CLLengthMeasure, CLLengthMeasureRef,
                ref xs_infoPlan, ref xs_infoMeasure);

            // Whatever the helper left is written back: the plan info becomes null if
            // XSectionLineInfo.CalcXSectionLineInfo returned null, and after an early false the
            // objects may be cleared or left as they were.
            XSectionLineInfoPlan = xs_infoPlan;
            XSectionLineInfoMeasure = xs_infoMeasure;

            // Code and CodeRef come from the plan points; the height detail blocks show Code in
            // their title row.
            Code = composedPoint.Code;
            CodeRef = composedPointRef.Code;
        }

        /// <summary>
        /// メソッド： CL高の差の計算
        /// </summary>
        private static Distance CalcCLDiffHeight(Coordinate coord, XSection xSection)
        {
            // 道路横断計算と同様の計算
            if (xSection == null)
            {
                // Without a cross-section there is no centre height to compare against, so the
                // empty marker is returned.
                return Distance.DataEmpty;
            }

            // The value comes from RoundCalc.Subtract given the point height and the section
            // centre height, in that order.
            return RoundCalc.Subtract(coord.Z, xSection.CenterCoordinate.Z);
        }

        /// <summary>
        /// 計算：RoadPositionを使用して、道路距離の計算を行います
        /// 距離の計算できない場合には、DataEmptyが設定されます
        /// </summary>
        private static void CalcRoadPositionEx(XSection xSection, SurveyCoordinate coord,
            ref Distance clLength, ref Distance cumulative)
        {
            // Only an existing coordinate with a 2D position is located on the road; xSection is
            // passed to RoadPositionEx.Calculate as received, including when it is null.
            if (coord != null && coord.IsExist2D())
            {
                RoadPositionEx roadPos = RoadPositionEx.Calculate(xSection, coord.Coordinate);

                // A null road position makes both outputs empty; because every branch writes both
                // outputs, a caller never keeps a value from an earlier point.
                if (roadPos != null)
                {
                    clLength = roadPos.CLLength;
                    cumulative = roadPos.CumulativeDist;
                }
                else
                {
                    clLength = Distance.DataEmpty;
                    cumulative = Distance.DataEmpty;
                }
            }
            else
            {
                clLength = Distance.DataEmpty;
                cumulative = Distance.DataEmpty;
            }
        }

        /// <summary>
        /// 横断図情報の計算（計画・現地）
        /// </summary>
        /// <param name="cmpPnt">重合点</param>
        /// <param name="cmpRef">比較用重合点</param>
        private static bool CalcXSectionLineInfo(
            ComposedPoint cmpPnt, ComposedPoint cmpRef,
            Coordinate coordPnt, Coordinate coordRef,
            Distance clLengthPnt, Distance clLengthRef,
            ref XSectionLineInfo infoPlan, ref XSectionLineInfo infoMeasure)
        {
            // If either plan point is missing, neither info object is touched and the method
            // reports failure.
            if (cmpPnt == null || cmpRef == null)
            {
                return false;
            }

            // The plan info is cleared before validation, so a failed check leaves it empty rather
            // than holding the previous point's lines; infoMeasure is cleared only once the plan
            // part has succeeded.
            if (infoPlan != null)
            {
                infoPlan.Clear();
            }

            // 入力チェック
            if (!IsCoordOK(cmpPnt.Coordinate))
            {
                return false;
            }

            if (!IsCoordOK(cmpRef.Coordinate))
            {
                return false;
            }

            // Each plan point needs a centre-line length and a height in addition to N and E
            // before line info is built.
            if (cmpPnt.CLLength == Distance.DataEmpty || cmpPnt.Height == Distance.DataEmpty)
            {
                return false;
            }

            if (cmpRef.CLLength == Distance.DataEmpty || cmpRef.Height == Distance.DataEmpty)
            {
                return false;
            }

            // 横断図情報
            infoPlan = XSectionLineInfo.CalcXSectionLineInfo(cmpPnt, cmpRef);

            // A null result has already been stored in infoPlan through the ref, so the caller
            // receives null for the plan info.
            if (infoPlan == null)
            {
                return false;
            }

            // From here the plan info is filled; any later failure leaves infoMeasure cleared and
            // infoPlan filled, and the method still returns false.
            if (infoMeasure != null)
            {
                infoMeasure.Clear();
            }

            // 入力チェック
            if (clLengthPnt == Distance.DataEmpty || coordPnt.Z == Distance.DataEmpty)
            {
                // The measured checks cover the road positions from CalcRoadPositionEx and the
                // measured heights, then N and E of both coordinates.
                return false;
            }

            if (clLengthRef == Distance.DataEmpty || coordRef.Z == Distance.DataEmpty)
            {
                return false;
            }

            if (!IsCoordOK(coordPnt))
            {
                return false;
            }

            if (!IsCoordOK(coordRef))
            {
                return false;
            }

            // 現地の値で重合点を作成
            ComposedPoint tempCmpPnt = new ComposedPoint(cmpPnt, coordPnt);
            // The temporary point starts from the plan point with the measured coordinate, then
            // takes the measured centre-line length and height, so the same line-info routine
            // serves the measured side.
            tempCmpPnt.CLLength = clLengthPnt;
            tempCmpPnt.Height = coordPnt.Z;

            // The reference point is rebuilt the same way from its measured coordinate,
            // centre-line length and height.
            ComposedPoint tempCmpRef = new ComposedPoint(cmpRef, coordRef);
            tempCmpRef.CLLength = clLengthRef;
            tempCmpRef.Height = coordRef.Z;

            // 横断図情報
            infoMeasure = XSectionLineInfo.CalcXSectionLineInfo(tempCmpPnt, tempCmpRef);

            if (infoMeasure == null)
            {
                return false;
            }

            // Returns true only when both plan and measured line info were produced; CalcFormCtrl
            // ignores this value.
            return true;
        }

        /// <summary>
        /// Checks only N and E, because heights are checked separately by the caller; coord must
        /// not be null, since its properties are read directly.
        /// </summary>
        private static bool IsCoordOK(Coordinate coord)
        {
            if (coord.N == Distance.DataEmpty || coord.E == Distance.DataEmpty)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Method public - Calc

        /// <summary>
        /// メソッド： CoordRound
        /// </summary>
        private static Coordinate CoordRoundZ(Coordinate input)
        {
            // 高さのみを対象
            DistanceUnit roudingRangeZ = ConstantData.DistanceUnit;  // 標準設定値

            // Only Z is rounded, with ConstantData.DistanceUnit as the unit and 0.0001 as the
            // third argument of RoundEx.Round.
            Distance Z = RoundEx.Round(input.Z, roudingRangeZ, 0.0001);

            // A new Coordinate is returned with N and E converted to double unchanged, so the
            // caller must assign the result back; the input object is not modified here.
            return new Coordinate((double)input.N, (double)input.E, (double)Z);
        }

        /// <summary>
        /// メソッド： CalcCLDiffHeight
        /// </summary>
        /// <param name="composedPoint"></param>
        /// <param name="xSection"></param>
        public void CalcCLDiffHeightPlan(ComposedPointEx composedPoint, XSection xSection)
        {
            // CL高の差、計画
            CLDiffHeightPlan = CalcCLDiffHeight(composedPoint.Coordinate, xSection);

            // Updates only the plan centre-height difference and Code and leaves every other
            // calculated value as it was; ClearCLDiffHeightPlan resets the same value.
            Code = composedPoint.Code;
        }

        /// <summary>
        /// メソッド： ClearCLDiffHeight
        /// </summary>
        public void ClearCLDiffHeightPlan()
        {
            // Resets to the same empty marker used when no cross-section is available.
            CLDiffHeightPlan = Distance.DataEmpty;
        }

        #endregion

        #region Method public - データディテール

        /// <summary>
        /// 表示用データ作成
        /// </summary>
        /// <param name="listView_Detail"></param>
        public void AddListForDataEdit(ref List<BaseViewObject> listView_Detail)
        {
            // Parameters are read first so the colour checks use the current DiffHeightLo and
            // DiffHeightHi limits; the rows show the values stored by the last CalcFormCtrl call,
            // not values recomputed from FormCtrlData.
            this.FormCtrlPrmIO.Read();

            AddListForDataEditMain(this.FormCtrlData, ref listView_Detail);
        }

        /// <summary>
        /// Builds the rows for the given data into the caller's list; the list is emptied first, so
        /// an unhandled cross-section type leaves it empty.
        /// </summary>
        private void AddListForDataEditMain(FormCtrlData data, ref List<BaseViewObject> listView_Detail)
        {
            this.FormCtrlPrmIO.Read();

            listView_Detail.Clear();

            // 断面形式
            switch (data.XSectionType)
            {
                // 基本設計法　出来形管理
                case FormCtrlSetup.FormCtrlXSectionType.Control:
                // Control and Regio share the same layout decision.
                case FormCtrlSetup.FormCtrlXSectionType.Regio:
                    // The controlling worker always sees the plan and measured layout; other workers
                    // see the record layout only for points measured for form control.
                    if (data.WorkerType == FormControlMeasurePoint.MeasureSectionType.Controled)
                    {
                        // 作業面、現地面
                        AddList_Control_Detail(data, ref listView_Detail);
                    }
                    else
                    {
                        // For a worker who is not the controlling one, a point measured for form
                        // control gets the inspect layout with mode false, and a calculated point
                        // falls back to the control layout.
                        if (data.ComposedPoint.MeasuredFormCtrl)
                        {
                            // 作業面計測点
                            AddList_Inspect_Detail(data, ref listView_Detail, false);
                        }
                        else
                        {
                            // 作業面算出点
                            AddList_Control_Detail(data, ref listView_Detail);
                        }
                    }

                    break;
                // ユーザ管理
                case FormCtrlSetup.FormCtrlXSectionType.User:
                    // For user-managed items, width, slope length and depth use the control layout
                    // built for two points; every other user item gets the single-point user
                    // layout.
                    if (data.ItemUserType == FormCtrlItemUserType.Width
                        || data.ItemUserType == FormCtrlItemUserType.SlopeLength
                        || data.ItemUserType == FormCtrlItemUserType.Depth)
                    {
                        // 計画と現地
                        data.CoordRecRef = data.CoordWorkerRef;
                        // At this point data carries the worker reference coordinate as its record
                        // reference coordinate, because of the assignment just above.
                        AddList_Control_Detail(data, ref listView_Detail);
                    }
                    else
                    {
                        AddList_User_Detail(data, ref listView_Detail);
                    }

                    break;
                // 出来形管理
                case FormCtrlSetup.FormCtrlXSectionType.Inspect:
                    // Inspect cross-sections pass mode true, and the Control/Regio path passes
                    // false; mode is only forwarded, for example to pick the measured-row label in
                    // AddList_HeightInspect.
                    AddList_Inspect_Detail(data, ref listView_Detail, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の詳細表示用リストを作成する 
        /// </summary>
        private void AddList_Control_Detail(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            // Blocks are appended in the order called, which is their order in the list; two-point
            // items end with AddList_TwoPoints, which adds the main point's results and common
            // rows before the reference point's.
            switch (data.ItemType)
            {
                case FormCtrlItemType.Height:
                case FormCtrlItemType.Length:
                case FormCtrlItemType.Area:
                // The value -1 is not a named member and is handled like the single-point height
                // items.
                case (FormCtrlItemType)(-1):
                    AddList_Heights(data, ref listView);
                    break;
                case FormCtrlItemType.Width:
                    AddList_Width(ref listView);
                    AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPoints(data, ref listView);
                    break;
                case FormCtrlItemType.SlopeLength:
                    AddList_Length(data, ref listView);
                    AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPoints(data, ref listView);
                    break;
                case FormCtrlItemType.Thickness:
                    // For thickness items the thickness block is added directly, bypassing
                    // IsIncludeThickness, but only when the plan-to-measured horizontal difference
                    // has a value.
                    if (ThicknessDiffHDPlan.HasValue)
                    {
                        AddList_Thickness(ref listView);
                    }

                    AddList_TwoPoints(data, ref listView);
                    break;
                case FormCtrlItemType.Depth:
                    AddList_Depth(ref listView);
                    AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPoints(data, ref listView);
                    break;
                // Cross-section area shows the area, the optional thickness, and main-point
                // results and common rows only, with no line info and no reference rows.
                case FormCtrlItemType.XSectArea:
                    AddList_XSectArea(ref listView);
                    AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
                    AddList_Results(ref listView);
                    AddList_Commons(data, ref listView);
                    break;
                // Two-point items stack the width, length and depth blocks, then the same tail as
                // width, length and depth items.
                case FormCtrlItemType.TwoPoint:
                    AddList_Width(ref listView);
                    AddList_Length(data, ref listView);
                    AddList_Depth(ref listView);
                    AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPoints(data, ref listView);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の詳細表示用リストを作成する：高さ
        /// </summary>
        private void AddList_Heights(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            // Results come first, then the optional thickness, then the height block with the
            // colour check enabled, then the common rows.
            AddList_Results(ref listView);
            AddList_Thickness(data, ref listView);      // 証拠物（法面・構造物）
            AddList_Height(ref listView, true);
            AddList_Commons(data, ref listView);
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の詳細表示用リストを作成する：共通
        /// </summary>
        private void AddList_Commons(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            // Common rows for the main point: centre-line length, cumulative distance, height
            // relative to the centre, and coordinates; AddList_CommonsRef repeats this for the
            // reference point.
            AddList_CLLength(ref listView, true);
            AddList_CumulativeDist(ref listView);
            AddList_CLDiffHeight(ref listView);
            AddList_Coord(data, ref listView);
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の詳細表示用リストを作成する：共通（Ref）
        /// </summary>
        private void AddList_CommonsRef(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            AddList_CLLengthRef(ref listView, true);
            AddList_CumulativeDistRef(ref listView);
            AddList_CLDiffHeightRef(ref listView);
            AddList_CoordRef(data, ref listView);
        }

        /// <summary>
        /// メソッド： 2点計測　出来形管理の詳細表示用リストを作成する
        /// </summary>
        private void AddList_TwoPoints(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            AddList_Results(ref listView);
            AddList_Commons(data, ref listView);
            // Reference rows follow the main point rows, so the reference block always comes
            // second.
            AddList_ResultsRef(ref listView);
            AddList_CommonsRef(data, ref listView);
        }

        /// <summary>
        /// メソッド： 厚み出力　証拠物（法面・構造物）
        /// </summary>
        private void AddList_Thickness(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            // Thickness is added only when IsIncludeThickness is set and the item is not itself a
            // thickness item; thickness items get their block from the item switch instead.
            if (IsIncludeThickness && data.ItemType != FormCtrlItemType.Thickness)
            {
                AddList_Thickness(ref listView);
            }
        }

        /// <summary>
        /// メソッド： ユーザ管理の詳細表示用リストを作成する 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="listView"></param>
        private void AddList_User_Detail(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            AddList_UserComposedPnt(data, ref listView);
        }

        /// <summary>
        /// メソッド： ユーザ管理の詳細表示用リストを作成する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="listView"></param>
        private void AddList_UserComposedPnt(FormCtrlData data, ref List<BaseViewObject> listView)
        {
            // Both branches set isHeightPlan to true, so the user height block here always shows
            // the plan height, the plan difference and the colour check.
            bool isHeightPlan = false;

            // Only an exact empty string selects the no-code results; a null code goes to the else
            // branch.
            if (data.ComposedPoint.Code == string.Empty)
            {
                AddList_ResultsUser_NoMsrPntCode(ref listView);
                isHeightPlan = true;
            }
            else
            {
                AddList_ResultsUser_MsrPntCode(ref listView);
                isHeightPlan = true;

                // Code is replaced only when the composed point has a code; with an empty code the
                // title rows show whatever Code held before.
                Code = data.ComposedPoint.Code;
            }

            AddList_HeightUser(ref listView, isHeightPlan);
            AddList_CLLengthUser(ref listView, isHeightPlan);
            AddList_CLDiffHeightUser(ref listView, isHeightPlan);
            AddList_CoordUser(data, ref listView, isHeightPlan);
        }

        /// <summary>
        /// 出来形管理の詳細表示用リストを作成する 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="listView"></param>
        private void AddList_Inspect_Detail(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            // Mirrors AddList_Control_Detail with inspect blocks, which add record values; the
            // height group appends thickness after its common rows, whereas the control layout
            // places it before the height block.
            switch (data.ItemType)
            {
                case FormCtrlItemType.Height:
                case FormCtrlItemType.Length:
                case FormCtrlItemType.Area:
                case (FormCtrlItemType)(-1):
                    AddList_HeightsInspect(data, ref listView, mode);
                    AddList_ThicknessInspect(data, ref listView, mode);      // 証拠物（法面・構造物）
                    break;
                case FormCtrlItemType.Width:
                    AddList_WidthInspect(ref listView, mode);
                    AddList_ThicknessInspect(data, ref listView, mode);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPointsInspect(data, ref listView, mode);
                    break;
                case FormCtrlItemType.SlopeLength:
                    AddList_LengthInspect(data, ref listView, mode);
                    AddList_ThicknessInspect(data, ref listView, mode);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPointsInspect(data, ref listView, mode);
                    break;
                case FormCtrlItemType.Thickness:
                    // Here the thickness block is added with neither the HasValue check nor the
                    // IsIncludeThickness check that the control layout applies.
                    AddList_ThicknessInspect(ref listView, mode);
                    AddList_TwoPointsInspect(data, ref listView, mode);
                    break;
                case FormCtrlItemType.Depth:
                    AddList_DepthInspect(ref listView, mode);
                    AddList_ThicknessInspect(data, ref listView, mode);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPointsInspect(data, ref listView, mode);
                    break;
                // Cross-section area in the inspect layout has no thickness block.
                case FormCtrlItemType.XSectArea:
                    AddList_XSectAreaInspect(ref listView, mode);
                    AddList_ResultsInspect(ref listView);
                    AddList_CommonsInspect(data, ref listView, mode);
                    break;
                case FormCtrlItemType.TwoPoint:
                    AddList_WidthInspect(ref listView, mode);
                    AddList_LengthInspect(data, ref listView, mode);
                    AddList_DepthInspect(ref listView, mode);
                    AddList_ThicknessInspect(data, ref listView, mode);      // 証拠物（法面・構造物）
                    AddList_XSectionLineInfo(ref listView);
                    AddList_TwoPointsInspect(data, ref listView, mode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// メソッド： 出来形管理の詳細表示用リストを作成する：高さ
        /// </summary>
        private void AddList_HeightsInspect(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            // Unlike AddList_Heights, this group adds no thickness; AddList_Inspect_Detail appends
            // it after the group.
            AddList_ResultsInspect(ref listView);
            AddList_HeightInspect(ref listView, mode);
            AddList_CommonsInspect(data, ref listView, mode);
        }

        /// <summary>
        /// メソッド： 出来形管理の詳細表示用リストを作成する：共通
        /// </summary>
        private void AddList_CommonsInspect(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            AddList_CLLengthInspect(ref listView, mode);
            AddList_CumulativeDistInspect(ref listView, mode);
            AddList_CLDiffHeightInspect(ref listView, mode);
            // The coordinate rows take no mode, unlike the three rows before them.
            AddList_CoordInspect(data, ref listView);
        }

        /// <summary>
        /// メソッド： 出来形管理の詳細表示用リストを作成する：共通（Ref）
        /// </summary>
        private void AddList_CommonsInspectRef(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            AddList_CLLengthInspectRef(ref listView, mode);
            AddList_CumulativeDistInspectRef(ref listView, mode);
            AddList_CLDiffHeightInspectRef(ref listView, mode);
            AddList_CoordInspectRef(data, ref listView);
        }

        /// <summary>
        /// メソッド： 2点計測　出来形管理の詳細表示用リストを作成する
        /// </summary>
        private void AddList_TwoPointsInspect(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            AddList_ResultsInspect(ref listView);
            AddList_CommonsInspect(data, ref listView, mode);
            AddList_ResultsInspectRef(ref listView);
            AddList_CommonsInspectRef(data, ref listView, mode);
        }

        /// <summary>
        /// 厚み出力 証拠物（法面・構造物）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="listView"></param>
        private void AddList_ThicknessInspect(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
        {
            // Same rule as AddList_Thickness: included only when IsIncludeThickness is set and
            // never for thickness items, which call the overload without data themselves.
            if (IsIncludeThickness && data.ItemType != FormCtrlItemType.Thickness)
            {
                AddList_ThicknessInspect(ref listView, mode);
            }
        }

        #endregion

        #region Method public - データディテール(Private)

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の高さの詳細を求める
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_Height(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // Each row is a ViewDetail with a main label, data text and sub text; the first row is
            // a bracketed title carrying Code, and a plain BaseViewObject at the end serves as
            // spacing.
            ViewDetail detail = new ViewDetail();

            // タイトル表示
            detail.TextMain = AddBrakets(Properties.Resources.CommonDetail_Elevation);
            detail.TextData = Code;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(HeightPlan);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 現地
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(HeightMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画との差
            detail = new ViewDetail();
            // The difference text goes through the static ToString below, which combines
            // AppResources.ToStringAbs with HeightDiffPlanStr; TextSub is not set on this row.
            detail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(HeightDiffPlan, HeightDiffPlanStr);
            listView.Add(detail);

            // When enabled, CheckData receives the plan difference, the DiffHeightLo and
            // DiffHeightHi limits from FormCtrlPrmIO, and the list to append to.
            if (bShowRedOrBlue)
            {
                // 色表示
                CheckData(this.HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            }

            // スペース
            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// プロパティー取得用
        /// </summary>
        private static string ToString(Distance input, string subPrefix)
        {
            // Joins the ToStringAbs text and subPrefix with a single space, so text T and suffix S
            // give "T S"; an empty or null suffix still leaves the trailing space.
            return string.Format("{0} {1}", AppResources.ToStringAbs(input), subPrefix);
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の高さの詳細を求める（Ref）
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_HeightRef(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            // Same rows as AddList_Height, filled with the reference values, but the title still
            // shows Code rather than CodeRef.
            ViewDetail detail = new ViewDetail();

            // タイトル表示
            detail.TextMain = AddBrakets(Properties.Resources.CommonDetail_Elevation);
            detail.TextData = Code;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(HeightPlanRef);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 現地
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(HeightMeasureRef);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画との差
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(HeightDiffPlanRef, HeightDiffPlanRefStr);
            listView.Add(detail);

            if (bShowRedOrBlue)
            {
                // 色表示
                CheckData(this.HeightDiffPlanRef, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            }

            // スペース
            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// メソッド： 基本設計法　出来形管理の高さの詳細を求める（ユーザ管理）
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_HeightUser(ref List<BaseViewObject> listView, bool bShowRedOrBlue)
        {
            ViewDetail detail = new ViewDetail();

            // タイトル表示
            detail.TextMain = AddBrakets(Properties.Resources.CommonDetail_Elevation);
            detail.TextData = Code;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            // With bShowRedOrBlue false, the plan height and plan difference are blank and no
            // colour check is added, leaving only the measured height; AddList_UserComposedPnt
            // always passes true.
            if (bShowRedOrBlue)
            {
                detail.TextData = AppResources.ToString(HeightPlan);
            }
            else
            {
                detail.TextData = string.Empty;
            }

            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 現地
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Measure;
            detail.TextData = AppResources.ToString(HeightMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画との差
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            if (bShowRedOrBlue)
            {
                detail.TextData = ToString(HeightDiffPlan, HeightDiffPlanStr);
            }
            else
            {
                detail.TextData = string.Empty;
                detail.TextSub = string.Empty;
            }
            listView.Add(detail);

            if (bShowRedOrBlue)
            {
                // 色表示
                CheckData(this.HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
            }

            // スペース
            listView.Add(new BaseViewObject());
        }

        /// <summary>
        /// メソッド： 出来形管理の高さの詳細を求める
        /// </summary>
        /// <param name="listView"></param>
        private void AddList_HeightInspect(ref List<BaseViewObject> listView, bool mode)
        {
            // Inspect height block: plan, record and measured heights, then the differences to
            // record and to plan; the measured label comes from GetList_Measure(mode).
            ViewDetail detail = new ViewDetail();

            // タイトル表示
            detail.TextMain = AddBrakets(Properties.Resources.CommonDetail_Elevation);
            detail.TextData = Code;
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 計画
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Plan;
            detail.TextData = AppResources.ToString(HeightPlan);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 記録
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToString(HeightRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 現地
            detail = new ViewDetail();
            detail.TextMain = GetList_Measure(mode);
            detail.TextData = AppResources.ToString(HeightMeasure);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // 記録との差
            detail = new ViewDetail();
            detail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffRecord;
            detail.TextData = ToString(HeightDiffRecord, HeightDiffRecordStr);
            listView.Add(detail);

            // 計画との差
            detail = new ViewDetail();
            // The colour check after this row always runs, with no flag, and uses only the plan
            // difference; the record difference above gets no colour check.
            detail.TextMain = Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(HeightDiffPlan, HeightDiffPlanStr);
            listView.Add(detail);

            // 色表示
            CheckData(HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);

            // スペース
            listView.Add(new BaseViewObject());
        }

        #endregion
    }
}
