/*
 * Sets up a station on a known point by collecting the instrument coordinate, instrument height
 * and either a backsight coordinate or a backsight azimuth into StationKnownPointLogicData. When
 * the view opens, the stored setup parameters decide which inputs are shown and become part of
 * that data. On OK, DoWork copies the inputs into the data and validates them. Validation covers
 * each coordinate, the control/benchmark checks, identical coordinates and the slope distance to
 * the backsight. It then saves the coordinates to history and stores the final values, working out
 * the azimuth from the coordinates when the setup way is Coordinate. A single callback can be
 * registered to run whenever the instrument coordinate selection changes.
 */
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 器械点View
    /// </summary>
    public class StationKnownPointView : BaseReferencePositionView
    {
        #region メンバー変数
        /// <summary>既知点取込みなどの任意座標座標に関する変更が発生した場合発生するイベントの公開用</summary>
        System.Action CoordInstChanged;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        StationKnownPointView()
        { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stationKnownPointLogicData">器械点登録データ</param>
        public StationKnownPointView(StationKnownPointLogicData stationKnownPointLogicData)
        {
            // Initialize runs before Data is assigned, and SetSearchPointType reads the coordinate
            // views it creates, so this order is required.
            Initialize(stationKnownPointLogicData.DataCenter);
            Data = stationKnownPointLogicData;
            // Each new view starts the control/benchmark flag at Reset, so the first check made by
            // the coordinate tests may set it to True.
            Data.IsUseControlAndBMPoint = StationCoordCheckTool.ControlAndBMPointType.Reset;

            // Data.IsFormCtrl picks which point list both coordinate selectors search.
            SetSearchPointType(Data.IsFormCtrl);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="dataCenter">DataCenterインスタンス</param>
        void Initialize(DataCenter dataCenter)
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Properties.Resources.StationTitle_KnownPoint;
            LayoutType = LayoutType.Normal;

            // Instrument and backsight coordinates each keep their own history path, so entries
            // saved for one don't show up in the other.
            ViewCoordInst = new ViewSurveyCoordinate(dataCenter);
            ViewCoordInst.TextMain = Properties.Resources.StationDetail_CoordInstrument;
            ViewCoordInst.StackPath = StackTool.GetStackPath(dataCenter, "Station\\CoordInst");
            // Only the instrument coordinate selector raises the change callback; changes to the
            // backsight selector don't.
            ViewCoordInst.SelectedChanged += coordInst_SelectedChanged;
            ViewList.Add(ViewCoordInst);

            ViewHeightInst = new ViewDistance();
            ViewHeightInst.TextMain = Properties.Resources.StationDetail_HeightInstrument;
            ViewList.Add(ViewHeightInst);

            ViewCoordBS = new ViewSurveyCoordinate(dataCenter);
            ViewCoordBS.TextMain = Properties.Resources.StationDetail_CoordBS;
            ViewCoordBS.StackPath = StackTool.GetStackPath(dataCenter, "Station\\CoordBS");
            ViewList.Add(ViewCoordBS);

            ViewAngleBS = new ViewAngle();
            ViewAngleBS.TextMain = Properties.Resources.StationDetail_BSAngle;
            ViewList.Add(ViewAngleBS);
        }

        private void coordInst_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                //もし任意座標側に変更があった場合イベントを発火させる
                if (this.CoordInstChanged != null)
                {
                    // The callback is optional. Anything it throws is shown through
                    // MesBox.ShowUnexpected and is not passed on to the selector.
                    CoordInstChanged();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 座標セレクトモジュールに設定する座標種類を設定
        /// </summary>
        /// <param name="mode">モード</param>
        private void SetSearchPointType(bool mode)
        {
            // true, meaning the view was started from a form, limits both selectors to control and
            // benchmark points; false limits them to station points.
            CoordSelectModule.Type type =
                mode ?
                CoordSelectModule.Type.ControlAndBMPoint :
                CoordSelectModule.Type.Station;

            ViewCoordInst.SearchPointType = type;
            ViewCoordBS.SearchPointType = type;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 器械点登録データ
        /// </summary>
        private StationKnownPointLogicData Data { get; set; }

        /// <summary>
        /// VIEW_器械点
        /// </summary>
        public ViewSurveyCoordinate ViewCoordInst { get; private set; }

        /// <summary>
        /// VIEW_器械高
        /// </summary>
        public ViewDistance ViewHeightInst { get; private set; }

        /// <summary>
        /// VIEW_BS点座標
        /// </summary>
        public ViewSurveyCoordinate ViewCoordBS { get; private set; }

        /// <summary>
        /// VIEW_BS点方位角
        /// </summary>
        public ViewAngle ViewAngleBS { get; private set; }
        #endregion

        #region オーバーライドプロパティ
        /// <summary>
        /// オプションメニュー設定
        /// </summary>
        public override System.Collections.Generic.List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var list = new System.Collections.Generic.List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_Settings, OptionMenuItem.Settings, ref list);

                return list;
            }
        }

        /// <summary>
        /// オプションメニュー選択
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>設定</summary>
            Settings,
        }
        #endregion


        #region パブリックメソッド
        /// <summary>
        /// 動作処理『OKボタン押下時』
        /// </summary>
        public async Task<bool> DoWork()
        {
            var viewdata = Data;
            // The view values are written into Data before validation, so Data holds the typed
            // inputs even when the check fails and false is returned.
            GetViewData(ref viewdata);

            // History is written only after validation passes, so rejected coordinates never enter
            // it.
            if (await CheckInputData(viewdata, ViewCoordInst.SearchPointType))
            {
                //スタックに座標を保存
                WriteStack();

                // The stored values are taken again from the views rather than from Data, and in
                // Coordinate mode the azimuth typed in the view is replaced by a computed one.
                return SetData(ref viewdata, ViewCoordInst.Item, ViewCoordBS.Item, ViewHeightInst.Item, ViewAngleBS.Item);
            }

            return false;
        }
        /// <summary>ビューから入力された値を取得</summary>
        /// <param name="data">器械点データ</param>
        void GetViewData(ref StationKnownPointLogicData data)
        {
            if (data != null)
            {
                data.CoordInst = ViewCoordInst.Item;
                data.HeightInstrument = ViewHeightInst.Item;
                data.CoordBS = ViewCoordBS.Item;
                data.AngleBS = ViewAngleBS.Item;
            }
        }

        /// <summary>入力値の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="data">器械点データ</param>
        /// <param name="searchPointType">座標セレクトモジュールで選択した座標のリスト種別</param>
        static async Task<bool> CheckInputData(StationKnownPointLogicData data, CoordSelectModule.Type searchPointType)
        {
            // A null data, DataCenter or instrument coordinate fails silently, with no warning
            // shown.
            if (data != null && data.DataCenter != null && data.CoordInst != null)
            { 
                //DataCenterインスタンス
                var dataCenter = data.DataCenter;

                // The instrument check runs first; a failure stops before any backsight check or
                // message.
                if (await CheckViewDataInst(data, data.CoordInst))
                {
                    //器械点セットアップ方式が座標の場合、BS点の確認も実施
                    if (data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate)
                    {
                        if (await CheckViewDataBS(data, data.CoordBS))
                        {
                            // Coordinates that match in plan (2D) are refused with a warning even
                            // if their heights differ, since no azimuth can be taken between them.
                            if (RoundCalc.Equals2D(data.CoordInst.Coordinate, data.CoordBS.Coordinate))
                            {
                                MesBox.ShowWarning(Properties.Resources.StationMessage_SameCoord);
                                return false;
                            }

                            if (!await CheckSlopeDistanceToBSPoint(dataCenter, data.CoordInst,
                                searchPointType, data.CoordBS))
                            {
                                return false;
                            }

                            return true;
                        }
                    }
                    else
                    {
                        //器械点・BS点どちらも設定されている場合、BS点方式が座標の時のみ
                        if (searchPointType == CoordSelectModule.Type.ControlAndBMPoint)
                        {
                            // In Angle mode, a view searching control and benchmark points is
                            // refused and the user is told to switch the backsight way to
                            // Coordinate.
                            await MesBox.ShowWarningAsync(Properties.Resources.StationMessage_ChangeBSWayToCoordinate);
                            return false;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>データ設定</summary>
        /// <param name="data">器械点データ</param>
        /// <param name="coordInst">器械点座標</param>
        /// <param name="coordBS">BS点座標</param>
        /// <param name="heightInst">器械高</param>
        /// <param name="angleBS">方位角</param>
        static bool SetData(ref StationKnownPointLogicData data,
            SurveyCoordinate coordInst, SurveyCoordinate coordBS, Distance heightInst, Angle angleBS)
        {
            // Returns false only when data or coordInst is null; otherwise the height is stored in
            // both setup ways.
            if (data != null && coordInst != null)
            {
                data.CoordInst = coordInst;
                data.HeightInstrument = heightInst;

                //器械点セットアップ方式が座標の場合、BS点座標から方位角を計算
                if (data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate)
                {
                    data.CoordBS = coordBS;
                    // The azimuth runs from the instrument coordinate toward the backsight;
                    // CalcBSAngle returns Angle.DataEmpty when it can't be found, and that value
                    // is stored as is.
                    var angle = CalcBSAngle(coordInst, coordBS);
                    data.AngleBS = angle;
                    return true;
                }
                else
                {
                    // In Angle mode, the coordinate passed for the backsight is ignored and the
                    // typed azimuth is kept.
                    data.AngleBS = angleBS;
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>器械点の入力値の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="data">器械点データ</param>
        /// <param name="coordInst">器械点情報</param>
        static async Task<bool> CheckViewDataInst(StationKnownPointLogicData data, SurveyCoordinate coordInst)
        {
            //器械点
            if (data != null && coordInst != null)
            {
                // Passes the instrument-specific warning so CheckCoordinate can report a missing
                // instrument point; a null argument shows the same warning directly.
                return await CheckViewData(data, coordInst, Properties.Resources.StationMessage_SelectHICoord);
            }
            else
            {
                MesBox.ShowWarning(Properties.Resources.StationMessage_SelectHICoord);
                return false;
            }
        }

        /// <summary>入力値の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="data">器械点データ</param>
        /// <param name="coord">座標情報</param>
        /// <param name="message">警告文</param>
        static async Task<bool> CheckViewData(StationKnownPointLogicData data, SurveyCoordinate coord, string message)
        {
            // A new check tool is made for each coordinate; its resulting control/benchmark state
            // is passed to the data's guarded setter only when the check passes.
            if (StationCoordCheckTool.CheckCoordinate(coord, message))
            {
                var tool = new StationCoordCheckTool(false);
                if (await CheckCoordKnowPoint(data.DataCenter, coord,
                     data.Dimention, data.CalcHeightInstrument, tool))
                {
                    // Instrument is checked before backsight, so the guarded setter keeps the
                    // first result unless it was Reset: an instrument False is not overwritten by
                    // a backsight True.
                    data.IsUseControlAndBMPoint = tool.IsUseControlAndBMPoint;
                    return true;
                }
            }

            return false;
        }

        /// <summary>既知点取得設定の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="dataCenter">DataCenter情報</param>
        /// <param name="coord">座標情報</param>
        /// <param name="dimention">器械点設定情報</param>
        /// <param name="calcHeightInstrument">器械高取得設定</param>
        /// <param name="tool">座標入力・選択確認用クラス</param>
        static async Task<bool> CheckCoordKnowPoint(DataCenter dataCenter,
            SurveyCoordinate coord, Dimention dimention,
            bool calcHeightInstrument, StationCoordCheckTool tool)
        {
            //3次元計算を選んでいて既知点データが3次元の場合
            if (dimention == Dimention.Dimention_3D)
            {
                //3次元として計算
                if (coord.Coordinate.Z == Distance.DataEmpty)
                {
                    // In 3D mode a point without a height is refused outright when the instrument
                    // height is to be calculated from it.
                    if (calcHeightInstrument)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_NotHgtData_NotGo);
                        return false;
                    }
                    else
                    {
                        // Otherwise the point still has to pass the control/benchmark check, and
                        // if it does it is accepted after a warning about the missing height.
                        if (!await tool.CheckCoordinate_ControlOrBMPoint(dataCenter, coord))
                        {
                            return false;
                        }
                        else
                        {
                            MesBox.ShowWarning(Properties.Resources.StationMessage_NotHgtData_Go);
                            return true;
                        }
                    }
                }

                else
                {
                    // A 3D point with a height, or any point in 2D mode, needs only the
                    // control/benchmark check.
                    return await tool.CheckCoordinate_ControlOrBMPoint(dataCenter, coord);
                }
            }
            else
            {
                return await tool.CheckCoordinate_ControlOrBMPoint(dataCenter, coord);
            }
        }

        /// <summary>BS点の入力値の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="data">器械点データ</param>
        /// <param name="coordBS">BS点</param>
        static async Task<bool> CheckViewDataBS(StationKnownPointLogicData data, SurveyCoordinate coordBS)
        {
            //BS点
            if (data != null && coordBS != null)
            {
                return await CheckViewData(data, coordBS, Properties.Resources.StationMessage_SelectBSCoord);
            }
            else
            {
                MesBox.ShowWarning(Properties.Resources.StationMessage_SelectBSCoord);
                return false;
            }
        }

        /// <summary>器械点設定座標とBS点座標間の斜距離の確認を実施し、OKならTrueを返します。</summary>
        /// <param name="dataCenter">DataCenter情報</param>
        /// <param name="coordInst">器械点座標</param>
        /// <param name="searchPointType">検索タイプ</param>
        /// <param name="coordBS">後視点座標</param>
        static async Task<bool> CheckSlopeDistanceToBSPoint(DataCenter dataCenter,
             SurveyCoordinate coordInst, CoordSelectModule.Type searchPointType, SurveyCoordinate coordBS)
        {
            // The distance limit applies only to TSForm2006 (form control) jobs. Every other job type passes without
            // a check.
            if (dataCenter.JobInfo.JobType == DBManager.JobType.TSForm2006)
            {
                // The limit ends up as 150; the DataEmpty assignment is replaced before it is
                // used.
                var range = Distance.DataEmpty;
                range = (Distance)150d;

                //器械点からBS点までの斜距離
                var slopeDistance = coordInst.Coordinate.CalcSlopeDistance(coordBS.Coordinate);
                // Distances of 151 or more count as over range. For example, 200 from a
                // control/benchmark search with the DoNotMeasure setting is refused, while any
                // other case asks the user.
                if (range + 1 <= slopeDistance)
                {
                    if (searchPointType == CoordSelectModule.Type.ControlAndBMPoint)
                    {
                        // The over-range behaviour for control and benchmark points comes from the
                        // stored debug parameters, which are read again on every check.
                        var prmIO = new DebugPrmIO();
                        //calcに保存したパラメータを呼び出し、その内容から選択
                        prmIO.Read();
                        if (prmIO.OverRangeStationMsrMaxLength == DebugWay.DoNotMeasure)
                        {
                            await MesBox.ShowWarningAsync(Properties.Resources.StationMessage_OverSlopeDistance);
                            return false;
                        }
                        else
                        {
                            return await QueMes_OverSlopeDistance();
                        }
                    }
                    else
                    {
                        return await QueMes_OverSlopeDistance();
                    }
                }
                else if (range <= slopeDistance && slopeDistance < range + 1)
                {
                    // Distances from 150 up to but not including 151 always ask. For example,
                    // 150.4 shows the question, and anything under 150 passes.
                    return await QueMes_OverSlopeDistance();
                }
            }

            // Jobs of any other type, and distances under 150, pass without a message.
            return true;
        }

        /// <summary>器械点設定座標とBS点座標間の斜距離が大きいです、観測を続行しますか？と問い合わせるメッセージボックスを表示する</summary>
        static async Task<bool> QueMes_OverSlopeDistance()
        {
            // Returns the user's answer, so continuing is allowed only when the question is
            // confirmed.
            return await MesBox.ShowQuestionAsync(Properties.Resources.StationMeesage_OverSlopeDistanceKnown);
        }

        /// <summary>器械点座標からBS方向の方位</summary>
        /// <param name="coordInst">器械点座標</param>
        /// <param name="coordBS">BS点座標</param>
        static Angle CalcBSAngle(SurveyCoordinate coordInst, SurveyCoordinate coordBS)
        {
            // A null argument, or a backsight without both plan coordinates, gives Angle.DataEmpty
            // without trying the calculation.
            if (coordInst != null && coordBS != null && coordBS.IsExist2D())
            {
                ObveDex.Mobile.Common.Calculation.AngleDist dummy;
                var status = ObveDex.Mobile.Common.Calculation.BasicCalc2D.GetAngleDistFromCoord(coordInst.Coordinate, coordBS.Coordinate, out dummy);
                // TurnHAngle is applied before the status is checked, but on failure
                // Angle.DataEmpty is returned, so the turned value is used only on success.
                dummy.HaVal = ObveDex.Mobile.Common.Calculation.BasicCalc2D.TurnHAngle(dummy.HaVal);

                if (status != ObveDex.Mobile.Common.Calculation.BasicCalc2D.Status.Success)
                {
                    return Angle.DataEmpty;
                }
                return dummy.HaVal;
            }
            return Angle.DataEmpty;
        }

        /// <summary>器械点ビューがスタック(履歴)に座標を保存</summary>
        void WriteStack()
        {
            ViewCoordInst.WriteStack();
            // The backsight coordinate goes to history only in Coordinate mode, matching the only
            // mode in which it was validated.
            if (Data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate)
            {
                //器械点セットアップ方式が座標の場合、BS点も保存
                ViewCoordBS.WriteStack();
            }
        }

        /// <summary>器械点ビューの初期化</summary>
        public override void OnInitialzeView()
        {
            // The setup parameters are read again each time the view opens, so settings changed
            // elsewhere take effect here and are also stored in Data.
            StationSetupPrmIO prmIO = new StationSetupPrmIO();
            //器械点セットアップPRMの読み込み
            prmIO.Read();

            var viewData = Data;
            if (viewData != null)
            {
                viewData.StationSetupWay = prmIO.StationSetupWay;
                viewData.Dimention = prmIO.Dimention;
                viewData.CalcHeightInstrument = prmIO.CalcHeightInstrument;
                // Visibility is set before the stored values are loaded into the views, so hidden
                // inputs still carry Data's values.
                SetVislble(viewData.StationSetupWay, viewData.Dimention, viewData.CalcHeightInstrument);

                //器械点を設定する
                ViewCoordInst.Item = viewData.CoordInst;

                //器械高を設定する
                ViewHeightInst.Item = viewData.HeightInstrument;
                //BS点を設定する
                ViewCoordBS.Item = viewData.CoordBS;
                //方位角を設定する
                ViewAngleBS.Item = viewData.AngleBS;
            }
        }

        /// <summary>セットアップ方式、2D/3D計算、器械高計算を元に画面の表示・非表示を設定する</summary>
        /// <param name="setupWay">器械点セットアップ方式</param>
        /// <param name="dimention">器械点計算方式</param>
        /// <param name="calcHeightInstrument">器械高を取得する</param>
        void SetVislble(StationSetupPrmIO.Station_SetupWay setupWay, Dimention dimention, bool calcHeightInstrument)
        {
            // A setup way other than Coordinate or Angle leaves visibility as it was.
            switch (setupWay)
            {
                case StationSetupPrmIO.Station_SetupWay.Coordinate:
                    this.ViewVisibleBS = true;
                    this.ViewHeightInst.Visible = GetViewVisibleHeight(dimention, calcHeightInstrument);
                    break;
                case StationSetupPrmIO.Station_SetupWay.Angle:
                    this.ViewVisibleBS = false;
                    this.ViewHeightInst.Visible = GetViewVisibleHeight(dimention, calcHeightInstrument);
                    break;
            }
        }

        /// <summary>画面表示状態を切り替えて設定します。</summary>
        /// <value>true:座標計算、false:角度入力</value>
        bool ViewVisibleBS
        {
            set
            {
                // The backsight coordinate and azimuth are always shown one at a time: true shows
                // the coordinate, false shows the azimuth input.
                ViewCoordBS.Visible = value;
                ViewAngleBS.Visible = !value;
            }
        }

        /// <summary>SetVislbleヘルパーメソッド
        /// <para>2D/3D計算と器械高取得設定から器械高の表示状態を返します。</para>
        /// </summary>
        /// <param name="value">2D 3D計算設定</param>
        /// <param name="calcHeightInstrument">器械高計算を取得する</param>
        private static bool GetViewVisibleHeight(Dimention value, bool calcHeightInstrument)
        {
            // Height input is shown only for 3D with no calculated height. For example, 3D with
            // calcHeightInstrument false shows it, while 2D hides it whatever the flag says.
            return (value == Dimention.Dimention_3D && !calcHeightInstrument);
        }

        /// <summary>
        /// ビューからデータを取得
        /// </summary>
        public override void OnGetViewData()
        {
            // Copies the current view values into Data without validating them.
            StationKnownPointLogicData data = Data;
            GetViewData(ref data);
        }

        /// <summary>既知点取込みなどの任意座標座標に関する変更が発生した場合、処理を実行させたい場合にこのメソッドを呼び登録してください。</summary>
        /// <param name="function">任意座標に変更が発生したタイミングで実行したい処理</param>
        public void SetCoordInstChanged(Action function)
        {
            // Only the first non-null function is kept; later calls are ignored, and a null
            // argument changes nothing.
            if (this.CoordInstChanged == null && function != null)
            {
                this.CoordInstChanged = new System.Action(function);
            }
        }
        #endregion
    }
}
