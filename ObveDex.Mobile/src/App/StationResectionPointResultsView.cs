/*
 * Shows the results of a resection station setup and then applies that setup to the total station.
 * The constructor stores the logic data and builds the backsight selector. OnInitialzeView picks
 * the starting backsight among the checked points and fills the selector. Each later selection
 * moves Index, which also swaps the current TSRawData. It then recomputes AngleBS, rebuilds
 * ViewList and calls the one callback registered through SetBSSelectedChanged. DoWork checks the
 * error tolerances and asks the user before going on when they are exceeded. It then hands the
 * selected point to ResectionSetStation, which writes the station, saves it to the database and
 * writes the log.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 後視点結果表示クラス
    /// </summary>
    public class StationResectionPointResultsView : BaseView
    {
        /// <summary>
        /// Being private, this constructor cannot be called from outside, so every instance is
        /// built with resection data.
        /// </summary>
        private StationResectionPointResultsView() { }

        /// <summary>
        /// 後視点結果表示クラスのコンストラクタ
        /// </summary>
        /// <param name="resectionPointData">後視点データ</param>
        public StationResectionPointResultsView(StationResectionPointLogicData resectionPointData)
            : base()
        {
            // Must run before the lines below, because it creates the ViewObject whose properties
            // they set.
            Intialize();
            ViewTitle = Properties.Resources.StationTitle_Result;

            // Index reads Data, and while Data is null any assignment to Index is ignored.
            Data = resectionPointData;

            ViewBSSelect.ViewControlType = ViewControlType.Select;
            ViewBSSelect.TextMain = Properties.Resources.CommonCaption_BS;// "後視点";
            // The handler does its work only after a callback has been registered through
            // SetBSSelectedChanged.
            ViewBSSelect.SelectedChanged += bsSelect_SelectedChanged;
        }


        private void Intialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewBSSelect = new ViewObject();
        }


        /// <summary>
        /// Holds at most one callback, because SetBSSelectedChanged adds one only while this is
        /// null.
        /// </summary>
        private Action BSChanged;
        private void bsSelect_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // With no callback registered, a selection change is ignored entirely. Index,
                // AngleBS and ViewList keep their previous values.
                if (BSChanged != null)
                {
                    ViewBSSelect_SelectedChanged();
                    BSChanged();
                }
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }


        /// <summary>
        /// Maps the selected point back to its position in the full ResectionArray, checked and
        /// unchecked entries alike, by comparing point names.
        /// </summary>
        private void ViewBSSelect_SelectedChanged()
        {
            StationResectionPointLogicData data = Data;
            Index = data.ResectionArray.FindIndex(item => item.Coord.PointName == (ViewBSSelect.SelectItemData.Data as SurveyCoordinate).PointName);
            // If no entry has the selected name, the first entry is used instead of leaving the
            // selection at -1.
            if (Index == -1) Index = 0;

            // AngleBS is recomputed from the newly selected point's raw data, because assigning
            // Index above has already replaced TSRawData.
            SetAngleBS(TSRawData, ref data);

            // ViewList is a property and cannot be passed by ref, so it is copied to a local and
            // written back afterwards.
            List<BaseViewObject> temp = ViewList;
            ReinitializeListView(data, TSRawData, ViewBSSelect, ref temp);
            ViewList = temp;
        }


        /// <summary>
        /// Rebuilds the list only when IsCalcMain accepts the array and CalcMain returns a result,
        /// and returns true only in that case. The list is cleared before CalcMain runs, so a null
        /// result leaves it empty and returns false. When IsCalcMain rejects the array, the list is
        /// left untouched. The rows are added in this order: selector, horizontal errors and sigma,
        /// instrument coordinates, horizontal angle error, and the F1/F2 difference when raw data
        /// exists.
        /// </summary>
        private static bool ReinitializeListView(StationResectionPointLogicData data, TSRawData tsRawData, ViewObject viewBSSelect, ref List<BaseViewObject> listView)
        {
            if ((data != null) && (listView != null))
            {
                ResectionResult resectionResult = data.ResectionResult;
                if (StationResectionTools.IsCalcMain(data.ResectionArray))
                {
                    CoordinateResources coordResources = new CoordinateResources();
                    listView.Clear();
                    // Only whether CalcMain returns null is used here. The displayed values come
                    // from data through the Add methods.
                    if (StationResectionTools.CalcMain(true, data.ResectionArray, data.HeightInstrument, data.Dimention) != null)
                    {
                        listView.Add(viewBSSelect);
                        AddListdata(data, coordResources, ref listView);
                        StationKnownPointResultsView.AddListCoordInst(data, coordResources, ref listView);
                        AddListdata_dPhi(data, ref listView);
                        if (tsRawData != null) StationKnownPointResultsView.AddListDeltaF1F2(tsRawData.DeltaF1F2, ref listView);
                        return true;
                    }
                }
            }
            return false;
        }

        private StationResectionPointLogicData Data { get; set; }

        /// <summary>
        /// A value of -1 means there is no valid backsight selection.
        /// </summary>
        private Int32 m_Index = -1;
        private Int32 Index
        {
            get { return m_Index; }
            set
            {
                // When there is no data or no array, the assignment is dropped and the previous
                // index is kept.
                if (Data == null || Data.ResectionArray == null)
                {
                    return;
                }
                // When an entry exists for the value, the index is kept and that entry's raw data
                // becomes the current TSRawData.
                ResectionArray resection = Data.ResectionArray.Find(value);
                if (resection != null)
                {
                    m_Index = value;
                    TSRawData = resection.TSRawData;
                }
                else
                {
                    // On a failed lookup only the index resets to -1. TSRawData keeps whatever the
                    // last valid selection set.
                    m_Index = -1;
                }
            }
        }

        /// <summary>
        /// Raw measurement of the selected backsight. It is set only through the Index setter and
        /// read by both the display and DoWork.
        /// </summary>
        private TSRawData TSRawData { get; set; }

        /// <summary>
        /// 後視点リストの選択ビュー
        /// </summary>
        public ViewObject ViewBSSelect { get; private set; }

        /// <summary>
        /// ビューの初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // The parameter chooses the first or the last checked point as the starting backsight.
            // Either search yields -1 when no entry is checked.
            if (Data.Prm.ResectionBSDefaultPoint == StationSetupPrmIO.ResectionBSDefaultPointType.FirstPoint)
            {
                Index = Data.ResectionArray.FindIndex(item => item.Checked);
            }
            else
            {
                Index = Data.ResectionArray.FindLastIndex(item => item.Checked);
            }

            // ViewBSSelect is a property, so it goes through a local to be passed by ref.
            ViewObject temp = ViewBSSelect;
            AddStack(Data.ResectionArray, Index, ref temp);
            ViewBSSelect = temp;
        }


        /// <summary>
        /// 指定リストのスタックを作成
        /// </summary>
        /// <param name="resectionArray">後視点結果リスト</param>
        /// <param name="index">特定の点のインデックか、所定の点のインデックス</param>
        /// <param name="viewBSSelect">後視点選択ビュー</param>
        private static bool AddStack(List<ResectionArray> resectionArray, Int32 index, ref ViewObject viewBSSelect)
        {
            // Fills the selector stack with every checked entry in array order, then shows the
            // entry found for index. If nothing is found for index, it shows entry 0. The index
            // refers to the full array, while the stack holds only checked entries. Returns false
            // only when an argument is null.
            if (resectionArray != null && viewBSSelect != null)
            {
                // The stack is cleared first so that repeated initialisation does not add the
                // points twice.
                viewBSSelect.StackList.Clear();
                var stackList = viewBSSelect.StackList;
                resectionArray.FindAll(list => list.Checked).ForEach(item  =>
                    stackList.Add(new SelectItemData(item.Coord, item.Coord.PointName))
                ); //後視点のスタックを作成

                // 結果が選択されてない場合はリストの先頭を設定する
                var resection = resectionArray.Find(index);
                if (resection == null)
                {
                    resection = resectionArray.Find(0);
                }

                viewBSSelect.SetData(resection.Coord, resection.Coord.PointName);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 器械設置を行う。
        /// </summary>
        /// <param name="tsControl">トータルステーション制御クラス</param>
        /// <returns>true:成功、false:失敗</returns>
        public async Task<bool> DoWork(TSControl tsControl)
        {
            // Order: tolerance check, with the user able to abort. Then AngleBS is recomputed and
            // the calculation is rechecked. Finally the station is set. The method returns false
            // without any change when there is no raw data for the selected point.
            StationResectionPointLogicData data = Data;

            // 結果が規定値以内かをチェックする
            if (!IsWithinResectionDiff(data.Dimention, data))
            {
                // 作成に失敗しました。よろしいですか？
                if (!await MesBox.ShowQuestionAsync(Properties.Resources.StationMessage_CalcErrorOver))
                {
                    return false;
                }
            }

            if (TSRawData != null)
            {
                // BS水平角を計算
                SetAngleBS(TSRawData, ref data);
                
                // 入力チェック
                if (!StationResectionTools.IsCalcMain(data.ResectionArray))
                {
                    // 未計算のものがある場合、器械設置できません。
                    MesBox.ShowWarning(Properties.Resources.StationMessage_NotComplete);
                    return false;
                }
                // 器械設置
                int index = FindBSIndex(data.ResectionArray, data.ResectionArray.ElementAt(Index).Coord.PointName);
                return ResectionSetStation(TSRawData, tsControl, Data, index);
            }
            return false;
        }


        /// <summary>
        /// 計算結果を確定してもいいのか調べる。
        /// </summary>
        /// <param name="dimention">計算次元</param>
        /// <param name="data">後視点のメインデータ</param>
        private static Boolean IsWithinResectionDiff(Dimention dimention, StationResectionPointLogicData data)
        {
            // Without an instrument coordinate the result counts as out of tolerance, so DoWork
            // asks the user before continuing.
            if (data == null) { return false; }
            if (data.CoordInst == null) { return false; }
            if (data.CoordInst.IsEmpty()) { return false; }
            return CheckWithinResectionDiff(dimention, data);
        }


        /// <summary>
        /// 誤差が許容範囲内かを調べる。
        /// </summary>
        /// <param name="dimention">計算次元</param>
        /// <param name="data">後視点のメインデータ</param>
        private static Boolean CheckWithinResectionDiff(Dimention dimention, StationResectionPointLogicData data)
        {
            if (data == null) { return false; }
            if (data.ResectionResult == null) { return false; }

            // N and E are tested against DiffXY, and a DiffXY of 0 or empty means no horizontal
            // limit. Z is tested only in 3D and only when its deviation exists, and a DiffZ of 0
            // or empty means no vertical limit. Any failing axis makes the result false.
            Coordinate stdDeviation = data.ResectionResult.stdDeviation;
            if ( (data.Prm.DiffXY != (Distance)0d) && (data.Prm.DiffXY != Distance.DataEmpty) )
            {
                // 規定値より誤差が大きいとき
                if (!StationKnownPointResultsView.CheckDiffMain(stdDeviation.N, data.Prm.DiffXY)) { return false; }
                if (!StationKnownPointResultsView.CheckDiffMain(stdDeviation.E, data.Prm.DiffXY)) { return false; }
            }

            if ((dimention == Dimention.Dimention_3D) && (stdDeviation.Z != Distance.DataEmpty))
            {
                // Returning early here is correct because the Z test is the last check in the
                // method.
                if ( (data.Prm.DiffZ == (Distance)0d) || (data.Prm.DiffZ == Distance.DataEmpty) )
                {
                    return true;
                }
                // 規定値より誤差が大きいとき
                if (!StationKnownPointResultsView.CheckDiffMain(stdDeviation.Z, data.Prm.DiffZ)) { return false; }
            }
            return true;
        }


        /// <summary>
        /// BSをもとに座標系の水平角を求め、データに格納する。
        /// </summary>
        /// <param name="tsRawData">測定生データ</param>
        /// <param name="data">入力データ</param>
        private static void SetAngleBS(TSRawData tsRawData, ref StationResectionPointLogicData data)
        {
            // AngleBS is overwritten only when both inputs are non-null. Otherwise it keeps its
            // previous value.
            Angle angleBS = Angle.DataEmpty;
            if (tsRawData != null && data != null)
            {
                GetAngleBS(tsRawData, data.ResectionResult, ref angleBS);
                data.AngleBS = angleBS;
            }
        }

        /// <summary>
        /// BSの水平角を求める
        /// </summary>
        /// <param name="tsRawData">測定生データ</param>
        /// <param name="resectionResult">後視法の結果データ</param>
        /// <param name="angleBS">BSの水平角</param>
        /// <returns>true:BSの水平角を求められた, false:求められなかった</returns>
        private static bool GetAngleBS(TSRawData tsRawData, ResectionResult resectionResult, ref Angle angleBS)
        {
            if (tsRawData != null && resectionResult != null)
            {
                Angle temp = Angle.DataEmpty;

                // The backsight angle is the resection correction plus the measured angle. For
                // example, a deltaHA of 10° and a measured 355° give 365° before TurnHAngle and
                // Normalization are applied.
                temp = resectionResult.deltaHA + tsRawData.HorizontalAngle;
                temp = BasicCalc2D.TurnHAngle(temp);
                temp = temp.Normalization();
                angleBS = temp;

                return true;
            }
            return false;
        }


        /// <summary>
        /// 器械設置を後視法で行う。
        /// </summary>
        /// <param name="tsRawData">測定生データ</param>
        /// <param name="tsControl">トータルステーション制御クラス</param>
        /// <param name="resectionPointData">入力データ</param>
        /// <param name="index">チェックのついた後視点の中でのBS点のインデックス</param>
        private static bool ResectionSetStation(TSRawData tsRawData, TSControl tsControl, StationResectionPointLogicData resectionPointData, int index)
        {
            // Returns true only after the instrument and station were set, the database updated
            // and the log written. Each earlier failure returns false.
            if (resectionPointData != null)
            {
                var list = resectionPointData.ResectionArray;
                var resectionResult = resectionPointData.ResectionResult;
                if (list != null && resectionResult != null)
                {
                    // 整理されたリストからチェックのついた座標と観測データを取得
                    List<SurveyCoordinate> coordList = null;
                    List<TSRawData> rawList = null;
                    // Fails only on a null list, which has already been excluded, so in practice
                    // this always yields the checked coordinates and raw data.
                    if (GetResectionCoordAndTSRaw(list, out coordList, out rawList))
                    {
                        // 器械設置作業
                        Station station = resectionPointData.DataCenter.CurrentStation;
                        // coordList holds checked entries only, which is why index must be the
                        // checked-only position from FindBSIndex.
                        if (StationSetupTools.SetStationData_Resection(tsControl, tsRawData, resectionPointData.CoordInst, resectionPointData.HeightInstrument, resectionResult.deltaHA,
                                                                       coordList[index].PointName, tsRawData.DeltaF1F2, resectionPointData.DataCenter.JobInfo.JobType, resectionPointData.Dimention,
                                                                       resectionPointData.IsUseControlAndBMPoint, ref station))
                        {
                            // Also flags the view data's own Station as set up and records the
                            // equipment type reported by the controller.
                            resectionPointData.Station.SetSetupDone(true);
                            resectionPointData.Station.EquipmentType = StationKnownPointResultsView.GetEquipmentType(tsControl);
                            // Saved before Log_Resection_XResc. That call shifts, in place, the
                            // horizontal angles of the same raw data objects that rawList refers
                            // to.
                            StationControl.AddToDBResection(resectionPointData.DataCenter, station, coordList, rawList, index);
                            SortItemData sortItemData = new SortItemData();
                            sortItemData.ReadSortType(resectionPointData.DataCenter);
                            // Map entity visibility is refreshed only when the stored sort setting
                            // uses instrument coordinates.
                            if (sortItemData.UseInstrumentCoord)
                            {
                                resectionPointData.DataCenter.SetVisibleMapEntitiy(sortItemData);
                            }
                            Log_Resection_XResc(resectionPointData, string.Empty, coordList[index].PointName, index);
                            TargetSetReg.LogOutTargetSet(resectionPointData.DataCenter);
                            MesBox.ShowStationSetupMessage();
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 整理された後視法のリストから、チェックのついた座標データと観測データをそれぞれ取得する。
        /// </summary>
        /// <param name="list">整理された後視法のリスト</param>
        /// <param name="coordList">座標データが格納されたリスト</param>
        /// <param name="rawList">観測データが格納されたリスト</param>
        /// <returns>true:リストが有効、false:リストがnull</returns>
        private static bool GetResectionCoordAndTSRaw(List<ResectionArray> list, out List<SurveyCoordinate> coordList, out List<TSRawData> rawList)
        {
            // The out lists start as null, so a null input returns false with both still null.
            coordList = null;
            rawList = null;

            if (list != null)
            {
                coordList = new List<SurveyCoordinate>();
                rawList = new List<TSRawData>();

                // Both lists are filled in the same loop, so coordList[i] and rawList[i] always
                // belong to the same checked entry.
                foreach (ResectionArray work in list)
                {
                    if (work.Checked)
                    {
                        coordList.Add(work.Coord);
                        rawList.Add(work.TSRawData);
                    }
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// 後視点選択を変更したときのメソッドを登録
        /// 登録できるメソッドは１つのみ
        /// </summary>
        /// <param name="function">登録するメソッド</param>
        public void SetBSSelectedChanged(Action function)
        {
            // Null callbacks are ignored, and so is every registration after the first.
            if (BSChanged == null && function != null)
            { 
                BSChanged += function;
            }
        }


        /// <summary>
        /// 計算データの結果を追加する。
        /// </summary>
        /// <returns>true:成功、false:失敗</returns>
        internal static bool AddListdata(StationResectionPointLogicData data, CoordinateResources coordResources, ref List<BaseViewObject> viewDetai)
        {
            // Adds two horizontal error rows, a Z row in 3D only, and a sigma row. Labels and axis
            // order come from CoordinateResources as X/Y or N/E. When the instrument coordinate is
            // empty, every row shows an empty value. Non-empty error values are coloured against
            // DiffXY or DiffZ. Returns false without adding anything if either argument is null.
            if (data != null && coordResources != null)
            {
                Distance sigma = Distance.DataEmpty;
                Coordinate coord = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
                if (!data.CoordInst.IsEmpty())
                {
                    sigma = data.ResectionResult.sigma;
                    coord = data.ResectionResult.stdDeviation;
                }

                // -------------------------
                // X方向、Y方向、N、Eの入った詳細項目
                // -------------------------
                Distance work = coordResources.GetCoordinateFirst(coord);
                ViewDetail detailItem1 = new ViewDetail(coordResources.GetLabelFirst(Properties.Resources.StationDetail_ErrorX, Properties.Resources.StationDetail_ErrorY, Properties.Resources.StationDetail_ErrorN, Properties.Resources.StationDetail_ErrorE), work);
                if (work != Distance.DataEmpty)
                {
                    detailItem1.BackColor = ListTool.GetBackColor(work, data.Prm.DiffXY);
                }
                viewDetai.Add(detailItem1);
                

                work = coordResources.GetCoordinateSecond(coord);
                ViewDetail detailItem2 = new ViewDetail(coordResources.GetLabelSecond(Properties.Resources.StationDetail_ErrorX, Properties.Resources.StationDetail_ErrorY, Properties.Resources.StationDetail_ErrorN, Properties.Resources.StationDetail_ErrorE), work);
                if (work != Distance.DataEmpty)
                {
                    detailItem2.BackColor = ListTool.GetBackColor(work, data.Prm.DiffXY);
                }
                viewDetai.Add(detailItem2);
                if (data.Dimention == Dimention.Dimention_3D)
                {
                    ViewDetail detailItem3 = new ViewDetail(Properties.Resources.StationDetail_ErrorZ, coord.Z);
                    if (coord.Z != Distance.DataEmpty)
                    {
                        detailItem3.BackColor = ListTool.GetBackColor(coord.Z, data.Prm.DiffZ);
                    }
                    viewDetai.Add(detailItem3);
                }

                // -------------------------
                // [σ - Sigma]
                // -------------------------
                ViewDetail detailItem4 = null;
                // A present sigma is passed as a double. An empty one is passed as the DataEmpty
                // distance so that the row shows as empty.
                if (sigma != Distance.DataEmpty)
                {
                    detailItem4 = new ViewDetail(Properties.Resources.StationDetail_Sigma, (double)sigma);
                }
                else
                {
                    detailItem4 = new ViewDetail(Properties.Resources.StationDetail_Sigma, Distance.DataEmpty);
                }
                viewDetai.Add(detailItem4);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 計算データの結果を追加する。
        /// </summary>
        /// <returns>true:成功、false:失敗</returns>
        private static bool AddListdata_dPhi(StationResectionPointLogicData data, ref List<BaseViewObject> viewDetai)
        {
            // Adds one horizontal angle error row from the normalised dphi. The row is empty when
            // no instrument coordinate exists.
            if (data != null)
            {
                Angle dphi = Angle.DataEmpty;
                if (!data.CoordInst.IsEmpty())
                {
                    dphi = Angle.Normalization((Angle)data.ResectionResult.dphi);
                }
                ListTool.AddList(Properties.Resources.StationDetail_Error_HA, dphi, ref viewDetai);

                return true;
            }
            return false;
        }


        /// <summary>
        /// リスト中のBS点のインデックスを探す。
        /// </summary>
        internal static int FindBSIndex(List<ResectionArray> list, string bsName)
        {
            if (list != null)
            {
                // Returns the position among checked entries only, taking the first match if names
                // repeat. Returns -1 when the name is not among the checked entries or the list is
                // null.
                return list.FindAll(item => item.Checked).FindIndex(item => item.Coord.PointName == bsName);
            }
            return -1;
        }


        /// <summary>
        /// 後視法の計算のログ出力を行う。
        /// </summary>
        public static void Log_Resection_XResc(StationResectionPointLogicData resectionPointData, string iPointName, string bsName, int index)
        {
            // Writes one resection log record. It holds the instrument point and coordinates, the
            // height in 3D when Z exists, the backsight name and angles, dphi, sigma and standard
            // deviations, and the setup date. Then, after rotating the raw angles, it writes one
            // child record per entry, unchecked ones included.
            var data = resectionPointData;
            LogRecord logRecord = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
            logRecord.LogStart(TagNo.StnSetRsct);

            // 観測点
            iPointName = !string.IsNullOrEmpty(iPointName) ? iPointName : string.Empty; // NULL時は空文字
            logRecord.LogOutCoord(iPointName, data.ResectionResult.tsPos, AtrNo.StnData_IP, AtrNo.StnData_Ni, AtrNo.StnData_Ei, AtrNo.StnData_Zi);

            // 器械高
            if (data.Dimention == Dimention.Dimention_3D)
            {
                if (data.CoordInst.Coordinate.Z != Distance.DataEmpty)
                {
                    logRecord.LogOutValue(AtrNo.StnData_HI, data.HeightInstrument);
                }
            }

            // BS情報
            bsName = !string.IsNullOrEmpty(bsName) ? bsName : string.Empty; // NULL時は空文字
            logRecord.LogOutValue(AtrNo.StnData_BP, bsName);

            logRecord.LogOutValue(AtrNo.StnData_AZ, data.AngleBS);
            logRecord.LogOutValue(AtrNo.StnData_BS, AppResources.ConvertHA(data.AngleBS, data.AngleBS));

            // 後視点標準偏差情報
            logRecord.LogOutValue(AtrNo.StnRsct_dPhi, Angle.Normalization((Angle)data.ResectionResult.dphi));
            logRecord.LogOutValue(AtrNo.StnRsct_SIGMA, data.ResectionResult.sigma);
            logRecord.LogOutValue(AtrNo.StnRsct_stdN, data.ResectionResult.stdDeviation.N);
            logRecord.LogOutValue(AtrNo.StnRsct_stdE, data.ResectionResult.stdDeviation.E);
            if (data.Dimention == Dimention.Dimention_3D)
            {
                logRecord.LogOutValue(AtrNo.StnRsct_stdZ, data.ResectionResult.stdDeviation.Z);
            }

            logRecord.LogOutValue(AtrNo.StnData_OT, data.DataCenter.CurrentStation.SetupDate);

            // Runs just before the per-point records, so those records use horizontal angles
            // shifted into the backsight-referenced system.
            RotateHA(ref data, index);
            for (int i = 0; i < data.ResectionArray.Count; i++)
            {
                var rape = data.ResectionArray[i];

                // ログ出力
                logRecord.LogChildStnKwnp(rape.Coord.PointName, rape.Coord.Coordinate, rape.TSRawData, rape.ResectionResidual.haGap, rape.ResectionResidual.vdgap, rape.ResectionResidual.hdGap);
            }
            logRecord.LogEnd();
        }


        private static void RotateHA(ref StationResectionPointLogicData resectionPointData, int index)
        {
            // The offset is the selected checked point's measured angle minus AngleBS, and it is
            // subtracted from every entry. For example, with the backsight measured at 100° and
            // AngleBS 40°, the offset is 60°. An entry at 130° becomes 70°, and the backsight
            // itself becomes 40°.
            var targetHA = resectionPointData.ResectionArray.FindAll(item => item.Checked)[index].TSRawData.HorizontalAngle - resectionPointData.AngleBS;
            foreach (var item in resectionPointData.ResectionArray)
            {
                item.TSRawData = StationSetupTools.RotateHA(item.TSRawData, targetHA);
            }
        }
    }
}
