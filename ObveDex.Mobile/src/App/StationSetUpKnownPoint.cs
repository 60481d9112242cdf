/*
 * Handles setting up a survey station on a known point in two steps that share one
 * StationKnownPointLogicData object. The measure view accepts a backsight reading from the
 * instrument, refusing one whose vertical angle is above π. It copies that reading and the target
 * height into the shared data. The results view then derives either the instrument elevation or
 * the instrument height from the backsight coordinates, computes horizontal and vertical
 * differences against the coordinates and builds the display rows. Its DoWork then checks those
 * differences against tolerances, applies the station, writes it to the database and logs it.
 * OnInitialzeView must run before DoWork, because DoWork reads the TSRawData, DiffHD and DiffVD
 * that it stores.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Measurement step: the base view drives the measuring, and this class supplies the setup
    /// mode, a debug reading and the rotation to the backsight angle, then stores the accepted
    /// reading in the shared logic data.
    /// </summary>
    public class StationKnownPointMeasureView : BaseStationSetupMeasureView
    {
        public StationKnownPointMeasureView(
            DataCenter dataCenter, ObveDex.Mobile.Communications.TSControl tsControl,
            TargetSetData targetSet, StationKnownPointLogicData knowPointData)
            : base(dataCenter, tsControl, targetSet)
        {
            KnowPointData = knowPointData;
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.StationTitle_KnownPoint;
            // The screen message names the backsight point, and an empty point name falls back to
            // the generic backsight caption.
            string name = knowPointData.CoordBS.PointName == string.Empty ? ObveDex.Mobile.App.Properties.Resources.CommonCaption_BS : knowPointData.CoordBS.PointName;
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(name);
        }

        /// <summary>
        /// データ
        /// </summary>
        private StationKnownPointLogicData KnowPointData { get; set; }

        /// <summary>
        /// Taken from the shared data so the base measuring view follows the same 2D/3D mode chosen
        /// for the setup.
        /// </summary>
        public override Dimention Dimention
        {
            get { return KnowPointData.Dimention; }
        }

        /// <summary>
        /// Returns true only when both the shared data and a measured reading exist and the
        /// vertical angle is not above π; only then are the reading and the current target height
        /// written into the shared data for the results view to use.
        /// </summary>
        public bool DoWork()
        {
            if (KnowPointData != null &&
                TSRawDataMeasured != null)
            {
                // Example: a vertical angle of 4.0 is greater than π (about 3.1416), so a warning
                // is shown, false is returned and the shared data is left as it was.
                if (TSRawDataMeasured.VerticalAngle > System.Math.PI)
                {
                    Common.MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.StationMessage_MeasureFace1);
                    return false;
                }
                // The reading is copied into the existing TSRawData object rather than replacing
                // the reference, and the results view later reads this same object.
                KnowPointData.TSRawData.Copy(TSRawDataMeasured);
                KnowPointData.HeightTarget = HeightTarget.Item;
                return true;
            }
            return false;
        }

        /// <summary>
        /// デバッグ用の仮データを作成する
        /// </summary>
        public override TSRawData CalcRawDataForDebug()
        {
            // Starts from an emptied reading, so the caller still gets a non-null object when no
            // synthetic reading can be built.
            TSRawData tsRawData = new TSRawData();
            tsRawData.Empty();
            // A synthetic reading is built only for coordinate setup when both the instrument and
            // the backsight point have N and E values; it runs from the instrument coordinate and
            // height to the backsight coordinate and current target height.
            if (KnowPointData.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate &&
                KnowPointData.CoordInst.IsExist2D() && KnowPointData.CoordBS.IsExist2D())
                return TSRawData.CalcTSRawData(
                    KnowPointData.CoordInst.Coordinate, KnowPointData.HeightInstrument,
                    KnowPointData.CoordBS.Coordinate, HeightTarget.Item, false);
            return tsRawData;
        }

        /// <summary>
        /// When a backsight angle is set, the reading's horizontal angle is replaced by that angle
        /// and the vertical angle is kept, and the station is given the same backsight angle.
        /// Without one, the base behaviour applies. The out parameters must already be objects,
        /// because Copy is called on them.
        /// </summary>
        protected override void GetTSRawAndStation(TSRawData tsRawData, ref TSRawData outTSRaw, ref Station outStation)
        {
            if (KnowPointData.AngleBS != Common.Angle.DataEmpty)
            {
                TSRawData calcTSRaw = new TSRawData(tsRawData);
                calcTSRaw.SetAngle(KnowPointData.AngleBS, tsRawData.VerticalAngle);
                // Works on a new Station built from the current station, so
                // DataCenter.CurrentStation itself is not changed here.
                Station calcStation = new Station(this.DataCenter.CurrentStation);
                calcStation.SetBackSightAngle(KnowPointData.AngleBS);

                outTSRaw.Copy(calcTSRaw);
                outStation.Copy(calcStation);
            }
            else
                base.GetTSRawAndStation(tsRawData, ref outTSRaw, ref outStation);
        }
    }

    /// <summary>
    /// Result step: it shows the setup result computed from the shared logic data, and on
    /// confirmation it applies the station to the instrument and the database.
    /// </summary>
    public class StationKnownPointResultsView : Common.BaseView
    {
        /// <summary>
        /// コンストラクタを隠蔽
        /// </summary>
        private StationKnownPointResultsView() { }

        /// <summary>
        /// Initialize runs first so ViewList and the differences have values before anything else.
        /// TSRawData stays null until OnInitialzeView sets it.
        /// </summary>
        public StationKnownPointResultsView(StationKnownPointLogicData knowPointData)
        {
            Initialize();

            KnowPointData = knowPointData;
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.StationTitle_Result;
        }

        /// <summary>
        /// 値を初期化する
        /// </summary>
        private void Initialize()
        {
            // ViewList must be a non-null list, because AddList returns false without filling
            // anything when it is null. Empty differences mean nothing has been computed yet.
            ViewList = new List<Common.BaseViewObject>();
            DiffHD = Common.Distance.DataEmpty;
            DiffVD = Common.Distance.DataEmpty;
        }

        /// <summary>
        /// データ
        /// </summary>
        private StationKnownPointLogicData KnowPointData { get; set; }

        /// <summary>
        /// VD偏角
        /// </summary>
        private Common.Distance DiffVD { get; set; }

        /// <summary>
        /// HD偏角
        /// </summary>
        private Common.Distance DiffHD { get; set; }

        /// <summary>
        /// TS計測データ
        /// </summary>
        public TSRawData TSRawData { get; set; }

        /// <summary>
        /// Takes the stored reading from the shared data and runs Calc, which may write CoordInst
        /// or HeightInstrument straight into that same data object. It then rebuilds the display
        /// rows.
        /// </summary>
        public override void OnInitialzeView()
        {
            StationKnownPointLogicData knowPointData = this.KnowPointData;
            this.TSRawData = knowPointData.TSRawData;
            // Both differences start empty, and Calc leaves them empty unless the setup uses
            // coordinates and a slope distance was measured.
            Distance diffHD = Distance.DataEmpty, diffVD = Distance.DataEmpty;
            Calc(this.TSRawData, ref knowPointData, ref diffHD, ref diffVD);

            //表示データを作成する
            List<BaseViewObject> viewList = this.ViewList;
            // AddList clears and refills the same list object in place. When it returns false
            // (data or list null), DiffHD and DiffVD keep their earlier values.
            if (AddList(knowPointData, diffHD, diffVD, ref viewList))
            {
                //OK...Reset
                KnowPointData = knowPointData;
                ViewList = viewList;
                DiffHD = diffHD;
                DiffVD = diffVD;
            }
        }

        /// <summary>ビュー表示用のリストを作成する
        /// </summary>
        /// <param name="data">基準点</param>
        /// <param name="diffHD">HD偏角</param>
        /// <param name="diffVD">VD偏角</param>
        /// <param name="viewDatail">表示リスト</param>
        /// <returns>ビュー表示用のリストを作成出来たらtrue</returns>
        private static bool AddList(StationKnownPointLogicData data, Distance diffHD, Distance diffVD, ref List<BaseViewObject> viewDatail)
        {
            // The rows are added in a fixed order: the instrument station, then the backsight
            // differences (coordinate setup only), then the face 1/face 2 delta. Clearing first
            // keeps repeated calls from adding duplicate rows.
            if (data != null && viewDatail != null)
            {
                CoordinateResources coordResources = new CoordinateResources();
                viewDatail.Clear();

                //器械局の標定結果：
                AddListCoordInst(data, coordResources, ref viewDatail);

                // The difference rows exist only for coordinate setup, because Calc computes
                // differences only in that mode.
                if (data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate)
                {
                    //基準点での計測偏角：
                    AddListKnownBSDiff(data, diffHD, diffVD, coordResources, ref viewDatail);
                }

                //F1=F2
                AddListDeltaF1F2(data.TSRawData.DeltaF1F2, ref viewDatail);

                return true;
            }
            return false;
        }

        /// <summary>定方向法の計算値
        /// </summary>
        /// <param name="tsRawData">TSの計測データ</param>
        /// <param name="data">基準点</param>
        /// <param name="diffHD">HD偏角</param>
        /// <param name="diffVD">VD偏角</param>
        private static void Calc(TSRawData tsRawData, ref StationKnownPointLogicData data, ref Distance diffHD, ref Distance diffVD)
        {
            // Does nothing when the data or the reading is null, so the caller's diffHD and diffVD
            // are then left as they were passed in.
            if (data != null && tsRawData != null)
            {
                diffHD = Distance.DataEmpty;
                diffVD = Distance.DataEmpty;

                // Without a measured slope distance, no elevation, height or difference is
                // computed, and both differences stay empty.
                if (data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate &&
                    tsRawData.SlopeDistance != Distance.DataEmpty)
                {
                    //基準点にて器械局を標定する
                    if (!data.CalcHeightInstrument) //器械座標を自動計算
                    {
                        // The instrument elevation is derived only in 3D mode, and only when the
                        // instrument has no Z while the backsight point has one (see IsCalcBM).
                        if (data.Dimention == Dimention.Dimention_3D &&
                            IsCalcBM(data.CoordInst, data.CoordBS))
                        {
                            SurveyCoordinate calcCoord = data.CoordInst;
                            // calcCoord is written back to data.CoordInst only on success, so a
                            // failed calculation keeps the original coordinate.
                            if (GetCoordInstFromBSCalc(tsRawData, data.Station, ref calcCoord, data.HeightInstrument, data.CoordBS, data.HeightTarget))
                            {
                                data.CoordInst = calcCoord;
                            }
                        }
                    }
                    else //器械高を自動計算
                    {
                        // data.HeightInstrument is replaced only when both points have full 3D
                        // coordinates; otherwise the entered height stays.
                        Distance calcHeightInstrument = Distance.DataEmpty;
                        if (GetInstHeightFromBSCoord(tsRawData, data.Station, data.CoordInst, ref calcHeightInstrument, data.CoordBS, data.HeightTarget))
                        {
                            data.HeightInstrument = calcHeightInstrument;
                        }
                    }

                    //基準点の偏角を計算する
                    CalcBSDiff(tsRawData, data.CoordInst, data.HeightInstrument, data.CoordBS, data.HeightTarget, data.AngleBS, ref diffVD, ref diffHD);
                }
            }
        }

        /// <summary>BM開発可能であれば、true
        /// </summary>
        /// <param name="coordInst">器械局</param>
        /// <param name="coordBS">基準点</param>
        /// <returns>BM開発可能であれば、true</returns>
        private static bool IsCalcBM(SurveyCoordinate coordInst, SurveyCoordinate coordBS)
        {
            // Example: instrument Z empty and backsight Z 12.300 gives true; if both have a Z, or
            // the backsight has none, the result is false.
            if (coordInst.Coordinate.Z == Distance.DataEmpty &&
                coordBS.Coordinate.Z != Distance.DataEmpty)
            {
                return true;
            }
            return false;
        }

        /// <summary>器械局の標高を計算する
        /// </summary>
        /// <param name="tsRawData">TSの計測データ</param>
        /// <param name="station">計測ステーション</param>
        /// <param name="coordInst">器械局</param>
        /// <param name="heightInst">器械高</param>
        /// <param name="coordBS">基準点</param>
        /// <param name="heightTarget">目標高</param>
        /// <returns>器械局の標高を計算出来ればtrue</returns>
        private static bool GetCoordInstFromBSCalc(TSRawData tsRawData, Station station, ref SurveyCoordinate coordInst, Distance heightInst, SurveyCoordinate coordBS, Distance heightTarget)
        {
            // Solves Zinst + HI + VD = Zbs + HT for Zinst, with VD the vertical distance from the
            // station to the target. Example: Zbs 10.000, HT 1.500, VD 2.000, HI 1.600 gives Z =
            // 10.000 + 1.500 − 2.000 − 1.600 = 7.900. N and E are kept, and a new SurveyCoordinate
            // replaces the caller's through ref.
            if (tsRawData != null && station != null && coordInst != null && heightInst.HasValue &&
                coordBS != null && heightTarget.HasValue &&
                coordBS.IsExist3D())
            {
                Distance Z = coordBS.Coordinate.Z + heightTarget - station.GetTargetVerticalDistance(tsRawData) - heightInst;
                SurveyCoordinate inst = new SurveyCoordinate(coordInst);
                inst.Coordinate = new Common.Coordinate((double)coordInst.Coordinate.N, (double)coordInst.Coordinate.E, (double)Z);
                coordInst = inst;
                return true;
            }
            return false;
        }

        /// <summary>基準点の座標から器械高を計算する
        /// </summary>
        /// <param name="tsRawData">TSの計測データ</param>
        /// <param name="station">計測ステーション</param>
        /// <param name="coordInst">器械局</param>
        /// <param name="heightInst">器械高</param>
        /// <param name="coordBS">基準点</param>
        /// <param name="heightTarget">目標高</param>
        /// <returns>器械高の計算に成功すればtrue</returns>
        private static bool GetInstHeightFromBSCoord(TSRawData tsRawData, Station station, SurveyCoordinate coordInst, ref Distance heightInst, SurveyCoordinate coordBS, Distance heightTarget)
        {
            // Same balance as GetCoordInstFromBSCalc, solved for the instrument height. Example:
            // Zbs 10.000, HT 1.500, VD 2.000, Zinst 8.000 gives HI = 10.000 + 1.500 − 2.000 −
            // 8.000 = 1.500.
            if (tsRawData != null && station != null &&
                coordBS != null && coordInst != null && coordInst.IsExist3D() && coordBS.IsExist3D())
            {
                Distance calcHI = coordBS.Coordinate.Z + heightTarget - station.GetTargetVerticalDistance(tsRawData) - coordInst.Coordinate.Z;
                heightInst = calcHI;
                return true;
            }
            return false;
        }

        /// <summary>機械高を補正した際の基準点誤差を計算する
        /// </summary>
        /// <param name="tsRawData">TSの計測データ</param>
        /// <param name="coordInst">器械局</param>
        /// <param name="heightInst">器械高</param>
        /// <param name="coordBS">基準点</param>
        /// <param name="heightTarget">目標高</param>
        /// <param name="angleBS">基準方位角</param>
        /// <param name="diffVD">VD偏角</param>
        /// <param name="diffHD">HD偏角</param>
        /// <returns>結果得られたらTrue</returns>
        private static bool CalcBSDiff(TSRawData tsRawData, SurveyCoordinate coordInst,
            Distance heightInst, SurveyCoordinate coordBS, Distance heightTarget, Angle angleBS,
            ref Distance diffVD, ref Distance diffHD)
        {
            if (tsRawData != null && coordInst != null && heightInst.HasValue && angleBS.HasValue &&
                coordBS != null && heightTarget.HasValue)
            {
                // Uses a new Station holding only the instrument coordinate and height, so the
                // distances come from this setup and not from the current station.
                Station station = new Station();
                station.SetInstrumentCoordinate(coordInst.Coordinate);
                station.SetInstrumentHeight(heightInst);
                TSRawData calcRawData = new TSRawData(tsRawData);
                calcRawData.SetAngle(angleBS, tsRawData.VerticalAngle);

                //高低（高低角）
                Distance vd = heightInst + station.GetTargetVerticalDistance(tsRawData) - heightTarget;
                Distance baseVd = coordInst.Coordinate.CalcVerticalDistance(coordBS.Coordinate);
                // The measured rise from the instrument mark to the backsight mark is HI + VD −
                // HT, and the coordinate difference is subtracted from it. Example: 1.600 + 2.000
                // − 1.500 = 2.100 measured against 2.080 from the coordinates gives diffVD 0.020.
                diffVD = vd - baseVd;

                //水平（平距）
                Distance hd = station.GetTargetHorizontalDistance(tsRawData);
                Distance baseHd = coordInst.Coordinate.CalcHorizontalDistance(coordBS.Coordinate);
                // The measured horizontal distance minus the distance between the coordinates.
                // Example: 50.012 − 50.000 gives diffHD 0.012.
                diffHD = hd - baseHd;
                return true;
            }
            return false;
        }

        /// <summary>標定する
        /// </summary>
        /// <param name="tsControl">TSコントロール</param>
        public async Task<bool> DoWork(Communications.TSControl tsControl)
        {
            // Returns false when the data is null, when the tolerance question is answered
            // negatively, when station setup fails or when a DCException is caught. Other
            // exception types are not caught here.
            bool dialogResult = false;

            StationKnownPointLogicData data = KnowPointData;
            if (data != null)
            {
                // Uses the DiffHD and DiffVD stored by OnInitialzeView. When either is out of
                // tolerance, the work continues only if the question dialog returns true.
                if (!IsWithinKnownDiff(data.Dimention, DiffHD, data.DiffHD, DiffVD, data.DiffVD))
                {
                    //偏角許容値外の場合 「計算値が設定許容値を超えています。OKボタンを押すと再度計測できます。」
                    if (!await Common.MesBox.ShowQuestionAsync(ObveDex.Mobile.App.Properties.Resources.StationMessage_CalcErrorOver))
                        return dialogResult;
                }

                TSRawData calcRow = this.TSRawData;
                // calcRow is the same object as the shared data's TSRawData, so the point name
                // (the backsight name in coordinate mode, otherwise empty) is also written into
                // the shared data.
                calcRow.PointName = data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate ? data.CoordBS.PointName : string.Empty;
                try
                {
                    // The local station is passed by ref and stored back into data.Station only
                    // when SetStationData_KnowPoint returns true.
                    Station station = data.Station;
                    if (StationSetupTools.SetStationData_KnowPoint(tsControl, calcRow, data.AngleBS,
                        data.CoordInst, data.HeightInstrument, data.CoordBS.PointName, KnowPointData.DataCenter.JobInfo.JobType, data.Dimention, data.IsUseControlAndBMPoint, ref station))
                    {
                        // Order matters: data.Station is assigned and given its equipment type
                        // before it is written to the database and before the log record is made.
                        data.Station = station;
                        //計測機器情報
                        data.Station.EquipmentType = GetEquipmentType(tsControl);

                        //DB反映
                        StationControl.AddToDBKnownStation(data.DataCenter, data.Station, data.CoordInst, calcRow, data.AngleBS, data.CoordBS);
                        // The instrument point is made visible on the map only when the saved sort
                        // settings have UseInstrumentCoord turned on.
                        SortItemData sortData = new SortItemData();
                        sortData.ReadSortType(data.DataCenter);
                        if (sortData.UseInstrumentCoord)
                        {
                            //KPを表示する
                            data.DataCenter.SetVisibleMapEntitiy(sortData);
                        }

                        //ログ
                        Log_KnownPoint(data, calcRow);

                        TargetSetReg.LogOutTargetSet(data.DataCenter);

                        //StationSetup 完了
                        Common.MesBox.ShowStationSetupMessage();

                        dialogResult = true;
                    }
                }
                catch (DCException ex)
                {
                    // The message is shown and dialogResult stays false, so the caller sees the
                    // setup as not done.
                    Common.MesBox.ShowUnexpected(ex);
                }
            }

            return dialogResult;
        }

        /// <summary>偏角が設定許容値内の場合、true
        /// </summary>
        /// <param name="dimention">測定モード</param>
        /// <param name="diffHD">基準CP座標と基準CPで観測した座標との偏角HD(＝平面距離差)</param>
        /// <param name="diffHDprm">設定許容値</param>
        /// <param name="diffVD">基準CP座標と基準CPで観測した座標との偏角VD(＝高低距離差)</param>
        /// <param name="diffVDprm">設定許容値</param>
        /// <returns>偏角が設定許容値内の場合、true</returns>
        private static bool IsWithinKnownDiff(Dimention dimention, Distance diffHD, Distance diffHDprm, Distance diffVD, Distance diffVDprm)
        {
            // The horizontal difference is always checked, and the vertical one only in 3D.
            // Example: in 2D, a vertical difference far above its tolerance still gives true if
            // the horizontal one passes.
            bool is3D = dimention == Dimention.Dimention_3D;
            if (!CheckDiffMain(diffHD, diffHDprm))
                return false;

            if (is3D && !CheckDiffMain(diffVD, diffVDprm))
                return false;
            return true;
        }

        /// <summary>偏角が設定許容と同値以下の場合、true
        /// </summary>
        /// <param name="data">偏角</param>
        /// <param name="prmData">設定許容値</param>
        /// <returns>偏角が設定許容と同値以下の場合、true</returns>
        internal static bool CheckDiffMain(Distance data, Distance prmData)
        {
            // After RoundCalc.Round, the absolute value is compared against the tolerance. A
            // tolerance of 0 or empty means no limit, and an empty difference passes. Example:
            // 0.015 against 0.015 passes because the bound is inclusive, against 0.010 it fails,
            // and against 0 it passes.
            data = Common.RoundCalc.Round(data);    //四捨五入したき
            Distance diff = (Distance)Math.Abs((double)data);
            if (diff != Distance.DataEmpty)
            {
                if (prmData == 0 || prmData == Distance.DataEmpty)
                {
                    return true;
                }
                else if (0 <= diff && diff <= prmData)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>標定のログ
        /// </summary>
        /// <param name="data">標定データ</param>
        private static void Log_KnownPoint(StationKnownPointLogicData data, TSRawData rawData)
        {
            // Everything between LogStart and LogEnd forms one known-point record. The backsight
            // coordinates are written only in coordinate mode, while the instrument, height,
            // angles, time and observation are always written.
            LogRecord logRecord = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);
            logRecord.LogStart(TagNo.StnSetKpt);

            //標定手法
            logRecord.LogOutAtrb(AtrNo.StnData_BSDesignMethod, (int)data.StationSetupWay);

            //基準点
            if (data.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate)
            {
                logRecord.LogOutCoord(data.CoordBS, true, AtrNo.StnData_BP, AtrNo.StnData_Nb, AtrNo.StnData_Eb, AtrNo.StnData_Zb);
            }

            //器械局
            logRecord.LogOutCoord(data.CoordInst, true, AtrNo.StnData_IP, AtrNo.StnData_Ni, AtrNo.StnData_Ei, AtrNo.StnData_Zi);

            //器械高
            logRecord.LogOutValue(AtrNo.StnData_HI, data.HeightInstrument);

            //器械局~基準点方位角
            logRecord.LogOutValue(AtrNo.StnData_AZ, data.AngleBS);

            //基準点観測
            logRecord.LogOutValue(AtrNo.StnData_BS, AppResources.ConvertHA(data.AngleBS, data.AngleBS));

            //基準点観測時刻
            logRecord.LogOutValue(AtrNo.StnData_OT, data.DataCenter.CurrentStation.SetupDate);

            //観測データ
            if (!data.TSRawData.TargetHeight.HasValue)
            {
                // When the reading has no target height, the setup's target height is placed on it
                // before logging. In DoWork's call, rawData is the same object as data.TSRawData,
                // so this also changes the shared reading.
                rawData.SetTargetHeight(data.HeightTarget);
            }
            // Passes to RotateHA the measured horizontal angle minus the backsight angle. Example:
            // HA 30° with AngleBS 120° gives −90°. The rotated result replaces only the local
            // rawData.
            Angle cude = rawData.HorizontalAngle - data.AngleBS;
            rawData = StationSetupTools.RotateHA(rawData, cude);
            logRecord.LogOutObserve(rawData);

            //Sdistance
            logRecord.OutObsDataF1F2(rawData);

            // Closes the record opened by LogStart, so both calls must stay paired.
            logRecord.LogEnd();
        }


        /// <summary>
        /// With no instrument connection the type defaults to Class2; otherwise the instrument's
        /// JPGrade value is cast directly to EquipmentType.
        /// </summary>
        public static ObveDex.Mobile.DBManager.EquipmentType GetEquipmentType(ObveDex.Mobile.Communications.TSControl tsControl)
        {
            return tsControl != null ? (ObveDex.Mobile.DBManager.EquipmentType)tsControl.InstInformation.JPGrade
                : ObveDex.Mobile.DBManager.EquipmentType.Class2;
        }
        #region 表示

        /// <summary>器械局の座標を表示データに追加する
        /// </summary>
        /// <param name="data">観測データ</param>
        /// <param name="coordResources">表示文字</param>
        /// <param name="viewDetail">観測データ</param>
        /// <returns>データ追加に成功したらtrue</returns>
        internal static bool AddListCoordInst(BaseStationData data, CoordinateResources coordResources, ref List<BaseViewObject> viewDetail)
        {
            // Accepts any BaseStationData, and the backsight name row appears only for known-point
            // data in coordinate mode with a named backsight. With no N/E, 3D rows plus empty
            // angle and height placeholders are added. With N/E but no Z, or in 2D mode, 2D rows
            // are added. In 3D mode with Z, 3D rows plus the instrument height are added.
            // viewDetail is passed on without a null check.
            if (data != null && coordResources != null)
            {
                if (!string.IsNullOrEmpty(data.CoordInst.PointName))
                {
                    Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_StationName, data.CoordInst.PointName, ref viewDetail);
                }
                if (!data.CoordInst.IsExist2D())
                {
                    Common.ListTool.AddListVertical3D(data.CoordInst, coordResources, ref viewDetail);
                    Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSAngle, Common.Angle.DataEmpty, ref viewDetail);
                    Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_Height_HI, Common.Distance.DataEmpty, ref viewDetail);
                }
                else
                {
                    if (data.CoordInst.Coordinate.Z == Distance.DataEmpty)
                    {
                        Common.ListTool.AddListVertical2D(data.CoordInst, coordResources, ref viewDetail);

                        //基準点
                        StationKnownPointLogicData knownPointData = data as StationKnownPointLogicData;
                        if (knownPointData != null &&
                            knownPointData.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate &&
                            knownPointData.CoordBS != null && !string.IsNullOrEmpty(knownPointData.CoordBS.PointName))
                        {
                            Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSName, knownPointData.CoordBS.PointName, ref viewDetail);
                        }
                        if (data.AngleBS != Angle.DataEmpty)
                        {
                            Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSAngle, data.AngleBS, ref viewDetail);
                        }
                    }
                    else
                    {
                        if (data.Dimention == Dimention.Dimention_2D)
                        {
                            Common.ListTool.AddListVertical2D(data.CoordInst, coordResources, ref viewDetail);
                            StationKnownPointLogicData knownPointData = data as StationKnownPointLogicData;
                            if (knownPointData != null &&
                                knownPointData.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate &&
                                knownPointData.CoordBS != null && !string.IsNullOrEmpty(knownPointData.CoordBS.PointName))
                            {
                                Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSName, knownPointData.CoordBS.PointName, ref viewDetail);
                            }
                            if (data.AngleBS != Angle.DataEmpty)
                            {
                                Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSAngle, data.AngleBS, ref viewDetail);
                            }
                        }
                        else
                        {
                            Common.ListTool.AddListVertical3D(data.CoordInst, coordResources, ref viewDetail);
                            StationKnownPointLogicData knownPointData = data as StationKnownPointLogicData;
                            if (knownPointData != null &&
                                knownPointData.StationSetupWay == StationSetupPrmIO.Station_SetupWay.Coordinate &&
                                knownPointData.CoordBS != null && !string.IsNullOrEmpty(knownPointData.CoordBS.PointName))
                            {
                                Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSName, knownPointData.CoordBS.PointName, ref viewDetail);
                            }
                            if (data.AngleBS != Angle.DataEmpty)
                            {
                                Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_BSAngle, data.AngleBS, ref viewDetail);
                            }
                            Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_Height_HI, data.HeightInstrument, ref viewDetail);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>基準点から標定のHD VD偏角を表示データに追加する
        /// </summary>
        /// <param name="data">観測データ</param>
        /// <param name="diffHD">HD偏角</param>
        /// <param name="diffVD">VD偏角</param>
        /// <param name="coordResources">表示文字</param>
        /// <param name="viewDatail">観測データ</param>
        /// <returns>データ追加に成功したらtrue</returns>
        private static bool AddListKnownBSDiff(StationKnownPointLogicData data, Distance diffHD, Distance diffVD, CoordinateResources coordResources, ref List<BaseViewObject> viewDatail)
        {
            // Each difference row is added only when that difference was computed, and the VD row
            // only in 3D. SetBackColorLastData is called right after its row is added, with the
            // value and its tolerance from the shared data.
            if (data != null && coordResources != null)
            {
                //diffHD
                if (diffHD != Distance.DataEmpty)
                {
                    Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffHD, diffHD, ref viewDatail);
                    Common.ListTool.SetBackColorLastData(diffHD, data.DiffHD, ref viewDatail);
                }
                //diffVD
                if (data.Dimention == Dimention.Dimention_3D && diffVD != Distance.DataEmpty)
                {
                    Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffVD, diffVD, ref viewDatail);
                    Common.ListTool.SetBackColorLastData(diffVD, data.DiffVD, ref viewDatail);
                }
                return true;
            }
            return false;
        }

        /// <summary>エラーの情報を表示データに追加する
        /// </summary>
        /// <param name="deltaF1F2">倍角差</param>
        /// <param name="viewDatail">観測データ</param>
        internal static void AddListDeltaF1F2(Angle deltaF1F2, ref List<BaseViewObject> viewDatail)
        {
            // The face 1/face 2 angle delta row is skipped when the reading has no delta.
            if (deltaF1F2 != Angle.DataEmpty)
            {
                Common.ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.StationDetail_DeltaF1F2, deltaF1F2, ref viewDatail);
            }
        }

        #endregion
    }
}
