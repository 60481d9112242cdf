/*
 * Sets up a station from a benchmark of known elevation, using three views that each work on a
 * StationBenchmarkLogicData. StationBenchmarkView collects the benchmark coordinate and an
 * instrument height, checks them, and classifies the benchmark through StationCoordCheckTool.
 * StationBenchmarkMeasureView recomputes either the instrument elevation or the instrument height
 * on every received measurement, depending on BenchMarkWay, and writes the result back into the
 * data. Its DoWork keeps the measurement only on face 1 with a height in range.
 * StationBenchmarkResultsView copies the results into the station, updates the stored station,
 * logs a benchmark record and lists the result.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;

namespace ObveDex.Mobile.App {

    ///////////////////////////////////////////////////////////
    //
    //測定画面
    //
    public class StationBenchmarkMeasureView : BaseStationSetupMeasureView {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="tsControl"></param>
        /// <param name="targetSet"></param>
        /// <param name="benchmarkData"></param>
        public StationBenchmarkMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, StationBenchmarkLogicData benchmarkData)
                                          : base(dataCenter, tsControl, targetSet) {
            Initialize();
            BenchimarkData = benchmarkData;
            ViewTitle = Resources.StationSubMenu_Benchmark;
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(Resources.StationDetail_BMMsrTitleMessage);
            // OK starts disabled, as InitialButtonOKEnabled also reports.
            ButtonOK.Enabled = false;
        }

        /// <summary>初期化</summary>
        void Initialize() {
        }

        /// <summary>Benchimarks the data.</summary>
        StationBenchmarkLogicData BenchimarkData { get; set; }

        /// <summary>初期化時のボタンのEnabled状態</summary>
        public override bool InitialButtonOKEnabled {
            get {
                return false;
            }
        }

        /// <summary>Dimentions this instance.</summary>
        /// <returns></returns>
        public override Dimention Dimention {
            get {
                // Requires BenchimarkData to be set; the dimension comes from the data, not from
                // the station.
                return BenchimarkData.Dimention;
            }
        }

        /// <summary>
        /// 測定画面初期化処理
        /// 測定データの表示初期化
        /// </summary>
        /// <remarks>
        /// StationBenchmarkMeasureViewはこのメソッドで、
        /// 軸系パラメータに基づき、表示名を上書きする。
        /// </remarks>
        internal override void OnInitViewItems() {
            base.OnInitViewItems();
            // Row 3 of the first page starts as an elevation shown as a distance. Calc later
            // replaces both its title and its value with the result of whichever calculation
            // BenchMarkWay selects.
            ListDspData[0].ListTitleF1[3] = Resources.CommonDetail_Elevation;
            ListDspData[0].ListViewType[3] = MeasureDataTool.MeasureViewType.Distance;
        }

        /// <summary>
        /// 測定データ受信イベント
        /// </summary>
        /// <param name="tsRawData"></param>
        protected override void OnMeasureDataReceived(TSRawData tsRawData) {
            try {
                // The base handler runs first, and the benchmark calculation follows only for a
                // non-null measurement. Any exception, including one from the base, is shown
                // rather than rethrown.
                base.OnMeasureDataReceived(tsRawData);
                if (tsRawData != null) {
                    Calc(tsRawData);
                }
            } catch (Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>Calcs the specified ts raw data.</summary>
        /// <param name="tsRawData">The ts raw data.</param>
        public void Calc(TSRawData tsRawData) {
            string textMain, textData;
            textMain = textData = string.Empty;
            // The current values are copied into locals and passed by ref. The data is therefore
            // changed only when CalcMain succeeds, and then only in the field for the chosen way.
            SurveyCoordinate coordInst = BenchimarkData.CoordInst;
            Distance heightInstrument = BenchimarkData.HeightInstrument;

            if (CalcMain(
                    DataCenter.CurrentStation,
                    tsRawData,
                    BenchimarkData.BenchMarkWay,
                    BenchimarkData.CoordBenchmark,
                    ref textMain,
                    ref textData,
                    ref coordInst,
                    ref heightInstrument)) {
                // CalcInstHi stores the new height; every other way stores the instrument
                // coordinate.
                if (BenchimarkData.BenchMarkWay == StationBenchMarkPrmIO.BenchMarkWay.CalcInstHi) {
                    BenchimarkData.HeightInstrument = heightInstrument;
                } else {
                    BenchimarkData.CoordInst = coordInst;
                }
                // The title and value of row 3 are written after UpdateMeasureData, from the texts
                // CalcMain produced.
                UpdateMeasureData(Dimention, tsRawData);
                ListDspData[0].ListTitleF1[3] = textMain;
                ListDspData[0].ListMsrF1Data[3] = textData;
            }
        }

        /// <summary>Calcs the main.</summary>
        /// <param name="coordInst">The coord inst.</param>
        /// <param name="heightInstrment">The height instrment.</param>
        /// <returns></returns>
        static bool CalcMain(Station station, TSRawData tsRawData, StationBenchMarkPrmIO.BenchMarkWay benchmarkWay, SurveyCoordinate coordBenchmark,
                             ref string textMain, ref string textData, ref SurveyCoordinate coordInst, ref Distance heightInstrment) {
            if (station != null && tsRawData != null) {
                // Only CalcInstZ computes an elevation; every other way falls through to the
                // instrument height calculation.
                if (benchmarkWay == StationBenchMarkPrmIO.BenchMarkWay.CalcInstZ) {
                    if (CalcInstZ(station, tsRawData, coordBenchmark, heightInstrment, ref coordInst)) {
                        textMain = Resources.CommonDetail_Elevation;
                        textData = AppResources.ToString(coordInst.Coordinate.Z);
                        return true;
                    }
                } else {
                    if (CallcHI(station, tsRawData, coordBenchmark, ref heightInstrment)) {
                        textMain = Resources.StationDetail_HeightInstrument;
                        textData = AppResources.ToString(heightInstrment);
                        return true;
                    }
                }
            }
            // A null station or measurement gives false, leaving the texts and the ref outputs
            // untouched.
            return false;
        }

        /// <summary>Calcs the inst z.</summary>
        /// <param name="coordBenchmark">The coord benchmark.</param>
        /// <param name="coordInst">The coord inst.</param>
        /// <param name="heightInstrment">The height instrment.</param>
        /// <returns></returns>
        static bool CalcInstZ(Station station, TSRawData tsRawData, SurveyCoordinate coordBenchmark, Distance heightInstrment, ref SurveyCoordinate coordInst) {
            if (station != null && tsRawData != null && coordBenchmark != null) {
                // Elevation = (benchmark Z + target height) - vertical distance to the target -
                // instrument height. Example: benchmark Z 10.000, target height 1.500, vertical
                // distance 2.000 and HI 1.400 give 10.000 + 1.500 - 2.000 - 1.400 = 8.100.
                Distance z = (coordBenchmark.Coordinate.Z + tsRawData.TargetHeight) - station.GetTargetVerticalDistance(tsRawData) - heightInstrment;
                // The name of the previous instrument coordinate survives the replacement; N and E
                // come from the station, and only Z is new.
                string pointName = coordInst.PointName;
                coordInst = new SurveyCoordinate(station.InstrumentCoordinate.N, station.InstrumentCoordinate.E, z);
                coordInst.PointName = pointName;
                return true;
            }
            return false;
        }

        /// <summary>Calcs the height instrument.</summary>
        /// <param name="coordBenchmark">The coord benchmark.</param>
        /// <param name="tsRawData">The ts raw data.</param>
        /// <param name="heightInstrment">The height instrment.</param>
        /// <returns></returns>
        static bool CallcHI(Station station, TSRawData tsRawData, SurveyCoordinate coordBenchmark, ref Distance heightInstrment) {
            if (station != null && tsRawData != null && coordBenchmark != null) {
                // The same balance is solved for the height: (benchmark Z + target height) -
                // vertical distance - instrument Z. With the numbers above and an instrument Z of
                // 8.100, HI = 1.400, so the two calculations invert each other.
                heightInstrment =
                        (coordBenchmark.Coordinate.Z + tsRawData.TargetHeight) - station.GetTargetVerticalDistance(tsRawData) - station.InstrumentCoordinate.Z;
                return true;
            }
            return false;
        }

        /// <summary>Dos the work.</summary>
        /// <returns></returns>
        public bool DoWork() {
            // Needs a completed measurement in TSRawDataMeasured; without it, or without data,
            // DoWork returns false without a message.
            if (BenchimarkData != null && TSRawDataMeasured != null) {
                // A vertical angle above π is treated as face 2 and rejected with a warning before
                // anything is copied into the data.
                if ((double)TSRawDataMeasured.VerticalAngle > Math.PI) {
                    MesBox.ShowWarning(Resources.StationMessage_MeasureFace1);
                    return false;
                }
                // The measurement is copied into the data's TSRawData, which
                // StationBenchmarkResultsView.DoWork passes to UpdateStation and to the log.
                BenchimarkData.TSRawData.Copy(TSRawDataMeasured);
                // The copy happens before the range check, so a rejected height still leaves the
                // new measurement in the data.
                return CheckInputData(BenchimarkData.BenchMarkWay, BenchimarkData.HeightInstrument);
            }
            return false;
        }

        /// <summary>
        /// データが正しいかどうかのチェック
        /// </summary>
        /// <returns></returns>
        static bool CheckInputData(StationBenchMarkPrmIO.BenchMarkWay benchmarkWay, Distance heightInstrument) {
            if (benchmarkWay == StationBenchMarkPrmIO.BenchMarkWay.CalcInstHi) {
                // Only the CalcInstHi way checks the height, allowing -9.999 to 99.999 inclusive;
                // for example, 100.2 is refused. CalcInstZ accepts any input height here.
                if ((double)heightInstrument < -9.999 || 99.999 < (double)heightInstrument) {
                    MesBox.ShowWarning(Resources.StationMessage_OverRangeHi);
                    return false;
                }
            }
            return true;
        }
    }

    ///////////////////////////////////////////////////////////
    //
    //結果画面
    //
    public class StationBenchmarkResultsView : BaseView {
        /// <summary> 初期化不要</summary>
        StationBenchmarkResultsView() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="benchmarkData"></param>
        /// <param name="station">The station.</param>
        public StationBenchmarkResultsView(StationBenchmarkLogicData benchmarkData, Station station) {
            Initialize();
            BenchmarkData = benchmarkData;
            Station = station;
        }

        /// <summary>初期化</summary>
        void Initialize() {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Resources.StationTitle_Result;
        }

        /// <summary>ベンチマークのデータ</summary>
        StationBenchmarkLogicData BenchmarkData { get; set; }

        /// <summary>器械点情報</summary>
        Station Station { get; set; }

        /// <summary>処理実行と保存を行う</summary>
        /// <returns></returns>
        public bool DoWork(TSControl tsControl) {
            // Null data makes DoWork return false with nothing written.
            StationBenchmarkLogicData data = BenchmarkData;
            if (data != null) {
                // The station is marked set up and given the instrument coordinate, height and
                // backsight angle from the data, before the stored station is updated and the
                // record logged.
                data.Station.SetSetupDone(true);
                data.Station.SetInstrumentCoordinate(data.CoordInst.Coordinate);
                data.Station.SetInstrumentHeight(data.HeightInstrument);
                data.Station.SetBackSightAngle(data.AngleBS);
                // The equipment type is derived from the instrument control by the same helper the
                // known-point results view uses.
                data.Station.EquipmentType = StationKnownPointResultsView.GetEquipmentType(tsControl);
                //
                DataCenter dc = data.DataCenter;
                // Stores the benchmark coordinate and the measurement against the current
                // station's ID.
                StationControl.UpdateStation(dc, dc.CurrentStation.StationID, dc.CurrentStation, data.CoordBenchmark, data.TSRawData);
                Log_Benchmark(data, data.TSRawData);
                // Logging comes after the update, and the setup message is the last step before
                // returning true.
                MesBox.ShowStationSetupMessage();
                return true;
            }
            return false;
        }

        /// <summary>
        /// ベンチマーク情報記録
        /// </summary>
        static void Log_Benchmark(StationBenchmarkLogicData data, TSRawData tsRawData) {
            LogRecord r = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
            r.LogStart(TagNo.StnSetBM);                                                             //レコードタグ
            // The way is logged as its integer value, so renumbering the enum changes what is
            // logged.
            r.LogOutAtrb(AtrNo.StnData_BenDesignMethod, (int)data.BenchMarkWay);         //器械高算出方法
            r.LogOutCoordObs(data.CoordBenchmark, tsRawData);                           //ベンチマーク測定データ
            // The logged instrument elevation is the Z of CoordInst, which Calc fills in only for
            // the CalcInstZ way.
            r.LogOutValue(AtrNo.StnData_Zi, data.CoordInst.Coordinate.Z);                 //器械点標高（パラメータの標高が入る）
            r.LogOutValue(AtrNo.StnData_HI, data.HeightInstrument);                      //器械高
            r.LogEnd();
        }

        /// <summary>
        /// 結果画面初期化
        /// </summary>
        /// <returns></returns>
        public override void OnInitialzeView() {
            System.Collections.Generic.List<BaseViewObject> viewDetai = ViewList;
            // The list is cleared first so that reopening the view does not duplicate rows;
            // Initialize creates ViewList beforehand.
            viewDetai.Clear();
            AddListCoordInst(BenchmarkData, Station, new CoordinateResources(), ref viewDetai);
            ViewList = viewDetai;
        }

        /// <summary>
        /// 器械点の結果の表示
        /// </summary>
        /// <param name="data">器械点設置のデータ</param>
        /// <param name="station">器械点情報</param>
        /// <param name="coordResources"></param>
        /// <param name="viewDetail"></param>
        /// <returns></returns>
        internal static bool AddListCoordInst(BaseStationData data, Station station, CoordinateResources coordResources, ref System.Collections.Generic.List<BaseViewObject> viewDetail) {
            // Any null argument returns false without touching the list.
            if (data != null && station != null && coordResources != null) {
                SurveyCoordinate coordInst = data.CoordInst;
                // The name row is added only when the instrument coordinate has a name.
                if (!string.IsNullOrEmpty(coordInst.PointName)) {
                    ListTool.AddList(Resources.StationDetail_StationName, coordInst.PointName, ref viewDetail);
                }
                // There are four layouts. With no 2D position, empty 3D rows are shown with a
                // blank backsight angle and height. With no Z, 2D rows plus the backsight are
                // shown. A 2D job shows 2D rows plus the backsight even when Z exists. Otherwise
                // the view shows 3D rows, the backsight and the instrument height.
                if (!coordInst.IsExist2D()) {
                    ListTool.AddListVertical3D(coordInst, coordResources, ref viewDetail);
                    ListTool.AddList(Resources.StationDetail_BSAngle, Angle.DataEmpty, ref viewDetail);
                    ListTool.AddList(Resources.StationDetail_Height_HI, Distance.DataEmpty, ref viewDetail);
                } else if (coordInst.Coordinate.Z == Distance.DataEmpty) {
                    //標高なし
                    ListTool.AddListVertical2D(coordInst, coordResources, ref viewDetail);
                    AddListBackSight(station, ref viewDetail);
                } else if (data.Dimention == ObveDex.Mobile.App.Dimention.Dimention_2D) {
                    //２次元
                    ListTool.AddListVertical2D(coordInst, coordResources, ref viewDetail);
                    AddListBackSight(station, ref viewDetail);
                } else {
                    //３次元
                    ListTool.AddListVertical3D(coordInst, coordResources, ref viewDetail);
                    AddListBackSight(station, ref viewDetail);
                    ListTool.AddList(Resources.StationDetail_Height_HI, data.HeightInstrument, ref viewDetail);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 後視点情報の表示（器械点設置済みのとき）
        /// </summary>
        /// <param name="station">器械点情報</param>
        /// <param name="viewDetail"></param>
        static void AddListBackSight(Station station, ref System.Collections.Generic.List<BaseViewObject> viewDetail) {
            // Nothing is added for a station that is not set up, and the name and angle rows are
            // each skipped when empty.
            if (station.SetupDone) {
                if (!string.IsNullOrEmpty(station.BackSightName)) {
                    ListTool.AddList(Resources.StationDetail_BSName, station.BackSightName, ref viewDetail);
                }
                if (station.BackSightAngle != Angle.DataEmpty) {
                    ListTool.AddList(Resources.StationDetail_BSAngle, station.BackSightAngle, ref viewDetail);
                }
            }
        }
    }

    ///////////////////////////////////////////////////////////
    //
    //入力ビュー
    //
    public class StationBenchmarkView : BaseReferencePositionView {
        /// <summary> 初期化不要</summary>
        StationBenchmarkView() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data"></param>
        public StationBenchmarkView(StationBenchmarkLogicData data) {
            Initialize(data.DataCenter);
            Data = data;
            // The classification is reset on entry, so a value from an earlier pass does not
            // survive until CheckViewData sets it again.
            Data.IsUseControlAndBMPoint = StationCoordCheckTool.ControlAndBMPointType.Reset;
            // IsFormCtrl decides whether the benchmark picker uses the form-control search.
            SetSearchPointType(Data.IsFormCtrl);
        }

        /// <summary>初期化</summary>
        /// <param name="dataCenter">The data center.</param>
        void Initialize(DataCenter dataCenter) {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Resources.StationSubMenu_Benchmark;
            LayoutType = LayoutType.Normal;
            //
            ViewCoordBM = new ViewSurveyCoordinate(dataCenter);
            ViewCoordBM.TextMain = Resources.StationDetail_BMPoint;
            // DoWork calls WriteStack on this view, using the stack path set here.
            ViewCoordBM.StackPath = StackTool.GetStackPath(dataCenter, "Station\\CoordBM");
            ViewList.Add(ViewCoordBM);
            //
            ViewHeightInst = new ViewDistance();
            ViewHeightInst.TextMain = Resources.StationDetail_HeightInstrument;
            ViewList.Add(ViewHeightInst);
        }

        /// <summary>
        /// 座標変換による座標検索方法の設定
        /// </summary>
        /// <param name="mode"></param>
        void SetSearchPointType(bool mode) {
            // True selects the form-control search; false selects the plain target-point search.
            CoordSelectModule.Type type = mode ? CoordSelectModule.Type.SearchTargetPointFormCtrl : CoordSelectModule.Type.SearchTargetPoint;
            ViewCoordBM.SearchPointType = type;
        }

        /// <summary>View Ｂｅｎｃｈマーク</summary>
        StationBenchmarkLogicData Data { get; set; }

        /// <summary>View Ｃｏｏｒｄ Ｂｍ</summary>
        public ViewSurveyCoordinate ViewCoordBM { get; private set; }

        /// <summary>View Ｈｅｉｇｈｔ Ｉｎｓｔ</summary>
        public ViewDistance ViewHeightInst { get; private set; }

        /// <summary>最終的な処理</summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<bool> DoWork() {
            StationBenchmarkLogicData data = Data;
            // View values are read into the data first, so the checks below work on what is on
            // screen.
            GetViewData(ref data);
            // The benchmark selection is written to its stack even when the checks that follow
            // fail.
            ViewCoordBM.WriteStack();
            return await CheckViewData(data);
        }

        /// <summary>ビューのデータを取得する</summary>
        /// <param name="data"></param>
        /// <remarks>
        /// （注意）
        /// 
        /// GetViewDataを、DoWorkのif文のここに持って来るのは、順番ダメ。
        /// 
        /// </remarks>
        void GetViewData(ref StationBenchmarkLogicData data) {
            if (data != null) {
                data.CoordBenchmark = ViewCoordBM.Item;                 //ＢＭ座標
                // Both values are copied as they stand, including empty ones; CheckViewData
                // rejects those.
                data.HeightInstrument = ViewHeightInst.Item;            //入力器械高
            }
        }

        /// <summary>ビューのデータチェック</summary>
        static async System.Threading.Tasks.Task<bool> CheckViewData(StationBenchmarkLogicData data) {
            //============================================
            //データチェック
            //============================================
            if (data == null) {
                // The checks run in order and stop at the first failure, each with its own
                // warning.
                MesBox.ShowWarning(Resources.CommonMessage_DataEmptyReturnMenu);
                return false;
            }
            if (data.HeightInstrument == Distance.DataEmpty) {
                MesBox.ShowWarning(Resources.StationMessage_InputInstHeight);
                return false;
            }
            if (data.CoordBenchmark == null || data.CoordBenchmark.IsEmpty()) {
                MesBox.ShowWarning(Resources.StationMessage_SelectBMCoord);
                return false;
            }
            // A benchmark at the instrument's own position is refused; only N and E are compared,
            // through RoundCalc.
            if (RoundCalc.Equals2D(data.DataCenter.CurrentStation.InstrumentCoordinate, data.CoordBenchmark.Coordinate)) {
                MesBox.ShowWarning(Resources.StationMessage_SameCoordBM);
                return false;
            }
            // Z is required because both calculations start from the benchmark elevation.
            if (data.CoordBenchmark.Coordinate.Z == Distance.DataEmpty) {
                MesBox.ShowWarning(Resources.StationMessage_NotHgtData_NotGo);
                return false;
            }
            if (!StationControl.CanUseTheCoordinateForBenchMark(data.DataCenter, data.DataCenter.CurrentStation.StationID, data.CoordBenchmark)) {
                MesBox.ShowWarning(Resources.StationMessage_NotUseBMSurveyCoord);
                return false;
            }
            // Passing true makes the tool ask before accepting a point that is not a control or
            // benchmark point in a TSForm2006 job.
            bool stationCoordType = true;
            StationCoordCheckTool tool = new StationCoordCheckTool(stationCoordType);
            if (await tool.CheckCoordinate_ControlOrBMPoint(data.DataCenter, data.CoordBenchmark)) {
                // The classification is stored only when the tool accepts the point.
                data.IsUseControlAndBMPoint = tool.IsUseControlAndBMPoint;
                return true;
            }
            return false;
        }

        /// <summary>ビューの初期化</summary>
        public override void OnInitialzeView() {
            // The input height is restored from the data every time. The benchmark is restored
            // only when it is not empty, so an empty one leaves the picker as it was.
            StationBenchmarkLogicData data = Data;
            if (data != null) {
                //入力器械高
                ViewHeightInst.Item = data.HeightInstrument;
                //ＢＭ座標
                if (!data.CoordBenchmark.IsEmpty()) {
                    ViewCoordBM.Item = data.CoordBenchmark;
                }
            }
        }

        /// <summary> ビューのデータ取得</summary>
        public override void OnGetViewData() {
            StationBenchmarkLogicData data = Data;
            // Copies the current inputs into the data without running the checks or writing the
            // stack.
            GetViewData(ref data);
        }
    }
}
