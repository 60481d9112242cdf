/*
 * Computes the height of a point that cannot be reached with a prism, and supports the
 * remote-measurement menu, cross-section report lookups and the pole screens. The height view
 * needs two steps in order. First a completed measurement records the horizontal and vertical
 * distance of a reference point and copies the raw data into a backup. Then each later reading is
 * turned into a height from its vertical angle, those reference distances and the target height,
 * and the result is shown and logged. The backup's slope distance is put into later readings that
 * have none, so the height stays live while only angles change. XRadialTool reads report data from
 * the database and the coordinate list; each instance overload forwards its stored DataCenter to
 * the static version.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Linq;
using Communications = ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 遠隔REM観測
    /// </summary>
    /// <remarks></remarks>
    public class SurveyRemoteREMMeasureView : BaseMeasureTSView
    {
        /// <summary>
        /// 参照点のVD
        /// </summary>
        /// <remarks></remarks>
        private Distance m_RefVD = ObveDex.Mobile.Common.Distance.DataEmpty;
        
        /// <summary>
        /// 参照点のHD
        /// </summary>
        /// <remarks></remarks>
        private Distance m_RefHD = ObveDex.Mobile.Common.Distance.DataEmpty;
                
        /// <summary>
        /// VA(弧度法、90deg::pi/2)
        /// </summary>
        /// <remarks></remarks>
        private Angle m_va = ObveDex.Mobile.Common.Angle.DataEmpty;
        
        /// <summary>
        /// 高さ
        /// </summary>
        /// <remarks></remarks>
        private Distance m_Height = ObveDex.Mobile.Common.Distance.DataEmpty;
        
        /// <summary>
        /// <para>斜距離等の強制セットフラグ</para>
        /// <para>【H31.02 三次元データシステム対応】</para>
        /// </summary>
        /// <remarks></remarks>
        private bool m_IsBackup = false;
                
        /// <summary>
        /// バックアップデータ
        /// </summary>
        /// <remarks></remarks>
        private TSRawData m_backTSRawData = new TSRawData();
        
        /// <summary>
        /// 観測点
        /// </summary>
        /// <remarks></remarks>
        private Station m_Station;        

        /// <summary>
        /// 観測点(設置無し時の保存用)
        /// </summary>
        private Station m_StationBackup;

        /// <summary>
        /// ログ用
        /// </summary>
        private bool m_LogFlag = false;

        /// <summary>
        /// Returns the backup object itself rather than a copy, so callers see it being emptied and
        /// refilled on every completed measurement.
        /// </summary>
        public TSRawData BackupTSRawData
        {
            get { return m_backTSRawData; }
        }

        /// <summary>
        /// Emptying the backup here means no slope distance is reused until the first measurement
        /// completes, so CreateViewString cannot fill in a distance before a reference point
        /// exists.
        /// </summary>
        public SurveyRemoteREMMeasureView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            this.ViewTitle = Properties.Resources.Menu_Survey_RemoteREM;
            this.ButtonOK.TextMain = Properties.Resources.CommonCaption_Record;
            this.TitleMessage.TextMain = Properties.Resources.SurveyRemote_Height_RefPoint;
            this.m_backTSRawData.Empty();
        }

        /// <summary>
        /// Always 3D, because the result is a height.
        /// </summary>
        public override Dimention Dimention
        {
            get
            {
                return Dimention.Dimention_3D;
            }
        }

        public Station Station
        {
            get
            {

                Station noSetupStation = this.DataCenter.CurrentStation;

                //標定が実施されている場合はこちらを返却する
                //【H31.02 バグ対応】
                if (noSetupStation.SetupDone)
                {
                    //機械高が未設定の場合は、0を設定する
                    //【H31.02 バグ対応】
                    if (noSetupStation.InstrumentCoordinate.Z == Distance.DataEmpty)
                    {
                        // The clone gets Z and the instrument height set to zero, so the
                        // DataCenter's station is left unchanged; a new clone is made on every get
                        // while Z stays empty.
                        Station clone = new Station(noSetupStation);

                        clone.SetInstrumentCoordinate(new Coordinate(noSetupStation.InstrumentCoordinate.N, noSetupStation.InstrumentCoordinate.E, Distance.Zero));
                        clone.SetInstrumentHeight(Distance.Zero);
                        return clone;
                    }

                    return noSetupStation;
                }

                //標定が行われていないが設置が行われている場合、
                //仮の器械点情報を作成する
                if (m_Station == null)
                {
                    //退避
                    this.m_StationBackup = new Station();
                    this.m_StationBackup.Copy(noSetupStation);

                    // A station with no setup at all gets a made-up instrument point at N=0, E=0,
                    // Z=0 with zero backsight and zero height. Only the station ID is kept, so
                    // heights come out relative to the instrument.
                    if (noSetupStation.IsPureNotSetupDone)
                    {
                        Station setupStation = new Station();

                        setupStation.SetBackSightAngle(Angle.Zero);
                        setupStation.SetInstrumentCoordinate(new Coordinate(0d, 0d, 0d));
                        setupStation.SetInstrumentHeight(Distance.Zero);
                        setupStation.StationID = noSetupStation.StationID;
                        setupStation.SetInstrumentName("器械点");

                        this.m_Station = new Station();
                        this.m_Station.Copy(setupStation);
                    }
                    else
                    {
                        // Otherwise the current station object is used directly, and later changes
                        // made to it through DataCenter are seen here.
                        m_Station = noSetupStation;
                    }
                }
                // Once m_Station is set, this branch no longer looks at DataCenter.CurrentStation.
                // Later calls return the same object even if the current station changes.
                return m_Station;
            }
        }

        /// <summary>
        /// 表示アイテムを初期化する
        /// </summary>
        /// <remarks></remarks>
        internal override void OnInitViewItems()
        {
            base.OnInitViewItems();

            // Adds one extra page to the base pages. Slot 0 shows the vertical angle and slot 1
            // shows the computed height as a distance; slots 2 and 3 stay blank. CalcHeight finds
            // this page again by the PageAdd0 type.
            MeasureDataTool viewDataRDM = new MeasureDataTool(this.AnglePrmIO, this.CoordRes);
            viewDataRDM.ListTitleF1[0] = MeasureTitleTool.TitleMsr(MeasureDataTool.MeasureViewItemsType.VA);
            viewDataRDM.ListTitleF1[1] = Properties.Resources.Menu_Survey_RemoteREM;
            viewDataRDM.ListTitleF1[2] = string.Empty;
            viewDataRDM.ListTitleF1[3] = string.Empty;

            viewDataRDM.ListViewType[0] = MeasureDataTool.MeasureViewType.Angle;
            viewDataRDM.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
            viewDataRDM.ListViewType[2] = MeasureDataTool.MeasureViewType.None;
            viewDataRDM.ListViewType[3] = MeasureDataTool.MeasureViewType.None;
            viewDataRDM.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            viewDataRDM.PageTitle = Properties.Resources.Menu_Survey_RemoteREM;

            ListDspData.Add(viewDataRDM);
        }
        
        /// <summary>
        /// 測定値の画面表示用文字列を作成する。
        /// </summary>
        /// <param name="tsRawData"></param>
        /// <remarks></remarks>
        protected override void CreateViewString(TSRawData tsRawData)
        {
            // Runs for each reading. It recomputes the height only when it has to, and it keeps a
            // slope distance available by borrowing it from the last completed measurement. Any
            // exception is shown as an unexpected-error message instead of being passed up.
            try
            {
                if (tsRawData != null)
                {
                    base.CreateViewString(tsRawData);

                    // A reading that carries its own slope distance is used as it is; the backup
                    // is only a fallback for readings without one.
                    if (tsRawData.SlopeDistance != Distance.DataEmpty)
                    {
                        //強制セット中に斜距離が変わった場合は強制セットを解除
                        //【H31.02 三次元データシステム対応】
                        if (m_backTSRawData.SlopeDistance != Distance.DataEmpty)
                        {
                            if (m_IsBackup)
                            {
                                // Once a new slope distance differs from the backed-up one, the
                                // forced value is no longer in use. Clearing the flag lets
                                // SetDataString show pre-measurement values in blue again.
                                if (m_backTSRawData.SlopeDistance != tsRawData.SlopeDistance)
                                {
                                    m_IsBackup = false;
                                }
                            }
                        }

                        //計算に係る値に変化があった場合は再計算
                        if (m_va != tsRawData.VerticalAngle)
                        {
                            // Skipping the recalculation when the angle has not changed avoids
                            // redundant work on repeated identical readings.
                            m_va = tsRawData.VerticalAngle;

                            CalcHeight(tsRawData);
                        }
                    }
                    else if (m_backTSRawData.SlopeDistance != Distance.DataEmpty)
                    {
                        // This changes the caller's object. For example, after a measurement with
                        // a slope distance of 25.000, an angle-only reading is given 25.000, so
                        // CalcHeight treats the distance as valid and keeps the OK button enabled.
                        tsRawData.SetSlopeDistance(m_backTSRawData.SlopeDistance);
                        m_va = tsRawData.VerticalAngle;
                        CalcHeight(tsRawData);
                        // This branch recalculates on every call, whether or not the angle
                        // changed, and marks the distance as forced.
                        m_IsBackup = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// データを画面にセットする。
        /// </summary>
        /// <remarks></remarks>
        protected override void SetDataString()
        {
            //表示色を決定します。
            System.Drawing.Color eccColor = this.PreMeasureEnabled && this.IsPreMeasureing && this.TSRawData.SlopeDistance != Distance.DataEmpty && m_IsBackup == false ? System.Drawing.Color.DeepSkyBlue : System.Drawing.Color.Black;

            // The inner check adds at most one page each time round. Because pages are added as
            // the index moves forward, MeasurePageList[index] always exists when it is used below.
            for (int index = 0; index < ListDspData.Count; index++)
            {
                //不足分のMeasurePageを追加する
                if (ListDspData.Count > this.MeasurePageList.Count)
                {
                    BaseMeasurePage basePage = new BaseMeasurePage();
                    MeasurePageList.Add(basePage);
                }
                SetLabelVisible(this.MeasurePageList[index], this.ListDspData[index]);

                // Each label gets its text, info and the one shared colour chosen above.
                for (var labelIndex = 0; labelIndex < ListDspData[index].ListMsrF1Data.Count; labelIndex++)
                {
                    this.MeasurePageList[index].DataList[labelIndex].TextData = ListDspData[index].ListMsrF1Data[labelIndex];
                    this.MeasurePageList[index].DataList[labelIndex].TextInfo = ListDspData[index].ListInfo[labelIndex];
                    this.MeasurePageList[index].DataList[labelIndex].TextColor = eccColor;
                }
            }

        }

        /// <summary>
        /// 測定データ取得
        /// </summary>
        /// <param name="tsRawData"></param>
        /// <remarks></remarks>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            // The order matters. The backup is emptied so the CreateViewString call below cannot
            // borrow an old slope distance, and m_va is cleared so that call sees a changed angle
            // and recalculates.
            try
            {
                // 表示な更新を行う
                base.OnMeasureCompleted(tsRawData);

                if (tsRawData != null)
                {
                    //取得した計器観測データをバックアップに保存
                    //【H31.06 斜距離測定後にREMした場合の挙動修正対応】
                    m_backTSRawData.Empty();

                    // 高さ計算
                    this.CalcRefHeight(tsRawData);
                    // CalcRefHeight has just fixed the reference distances from this measurement,
                    // so the heights that follow are measured from this point.
                    this.m_va = ObveDex.Mobile.Common.Angle.DataEmpty;
                    this.CreateViewString(tsRawData);
                    this.m_va = tsRawData.VerticalAngle;
                    // Running CalcHeight explicitly also covers a measurement with no slope
                    // distance. With the backup emptied, CreateViewString takes neither branch in
                    // that case.
                    this.CalcHeight(tsRawData);

                    // Switches the prompt from sighting the reference point to reading the height.
                    this.TitleMessage.TextMain = Properties.Resources.SurveyRemote_Height_Calc;
                    // Makes the next OK write the raw measurement block once, before the height
                    // record.
                    m_LogFlag = true;

                    // Copied last, so later angle-only readings can borrow this measurement's
                    // slope distance in CreateViewString.
                    m_backTSRawData.Copy(tsRawData);

                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタンのクリック時イベント
        /// </summary>
        /// <param name="sender">イベントの送信者</param>
        /// <param name="e">イベント引数</param>
        /// <remarks></remarks>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // Automatic angle updates are turned off while the log is written and the
                // confirmation is shown, and turned back on afterwards.
                base.OnButtonOKClick(sender, e);

                //計器角度の自動更新を停止
                if (TSControl != null)
                {
                    TSControl.AngleUpdateEnabled = false;
                }
                                
                //ログ出力
                this.RemoteObserveLog("");

                //保存完了メッセージ表示
                MesBox.ShowRecordLogMessage();

                if (TSControl != null)
                {
                    TSControl.AngleUpdateEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 標高を求める際の参照点の算出
        /// </summary>
        /// <param name="tsRawData"></param>
        /// <remarks></remarks>
        private void CalcRefHeight(TSRawData tsRawData)
        {
            this.m_RefVD = this.Station.GetTargetVerticalDistance(tsRawData);
            this.m_RefHD = this.Station.GetTargetHorizontalDistance(tsRawData);
        }

        /// <summary>
        /// 標高計算
        /// </summary>
        /// <remarks></remarks>
        private void CalcHeight(TSRawData tsRawData)
        {
            // Folds the vertical angle into 0..π and then converts it to an elevation angle, π/2 −
            // zenith. For example, 80° becomes 10°, and a reading of 280° first folds to 80° and
            // then also becomes 10°.
            Angle zenithAngle = this.ConvZenithAngle(m_va);
            Distance isHeight = this.TargetSetData.HeightTarget;

            // 天頂角を高度角に変換
            zenithAngle = (-1) * zenithAngle + Math.PI / 2;
            // If no measurement has completed yet, the current reading itself becomes the
            // reference, so the two distances are filled from whichever data first reaches here.
            if (this.m_RefHD == Distance.DataEmpty)
            {
                this.m_RefHD = this.Station.GetTargetHorizontalDistance(tsRawData);
            }

            if (this.m_RefVD == Distance.DataEmpty)
            {
                this.m_RefVD = this.Station.GetTargetVerticalDistance(tsRawData);
            }

            // The rise from the instrument to the sighted point along the reference's horizontal
            // distance. For example, with HD=20.000 and an elevation of 10°, tan gives about
            // 0.1763 and the rise is about 3.527.
            Distance calcHeight = (Distance)Math.Tan((double)zenithAngle) * this.m_RefHD;  // 器械点から対象点までの高低差

            // Continuing the example with RefVD=1.500 and a target height of 1.500, the result is
            // 3.527 − 1.500 + 1.500 = 3.527.
            calcHeight = calcHeight - this.m_RefVD + isHeight;  // tan計算 - (基準点から器械点までの高低差) + ターゲット高

            // 斜距離が有効かを判定
            bool isDistanceOK = false;
            // The stored height and the OK button change only when there is a slope distance.
            // Without one, the last m_Height and button state are kept, and the display is told
            // the value is not valid.
            if (tsRawData.SlopeDistance != Distance.DataEmpty)
            {
                isDistanceOK = true;
            }

            if (isDistanceOK)
            {
                // Results outside ±9999.9999 are dropped. For example, 12000.0 clears m_Height and
                // disables OK, while −9999.9999 itself is accepted.
                if ((double)calcHeight < -9999.9999 || 9999.9999 < (double)calcHeight)
                {
                    this.m_Height = Distance.DataEmpty;
                    this.ButtonOK.Enabled = false;
                }
                else
                {
                    this.m_Height = calcHeight;
                    this.ButtonOK.Enabled = true;
                }
            }

            // The display is updated whether or not the distance is valid, so the angle and the
            // raw height are still shown.
            int pageIndex = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            this.ListDspData[pageIndex].SetMsrData(
                                0,
                                AppResources.ConvertVA(this.m_va));

            this.ListDspData[pageIndex].SetMsrDataVD(
                                1,
                                calcHeight,
                                isDistanceOK);
        }

        /// <summary>
        /// 天頂距を算出する。
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private Angle ConvZenithAngle(Angle angle)
        {
            // A reading above π is folded back, so 3π/2 gives π/2. Readings at or below π are
            // returned as they are from m_va, which is the only value ever passed in.
            if (Math.PI < angle)
            {
                return (2 * Math.PI) - angle;
            }

            return m_va;
        }

        /// <summary>
        /// 遠隔REM観測ログの出力
        /// </summary>
        /// <remarks></remarks>
        private void RemoteObserveLog(string memo)
        {
            // Each call builds a new log writer bound to the current Station, so records are
            // written against the same station used for the calculation.
            LogRecord pMemoryStream = new LogRecord(this.DataCenter.LogWriter, this.Station);

            // The raw VA, SD and target height are written only on the first OK after each
            // completed measurement, taken from the base TSRawData. Later OKs write only the REM
            // record.
            if (this.m_LogFlag)
            {
                pMemoryStream.LogStart(TagNo.SvyREMCalc);
                pMemoryStream.LogOutValue(AtrNo.TSRaw_VA, AppResources.ConvertVA(this.TSRawData.VerticalAngle));
                pMemoryStream.LogOutValue(AtrNo.TSRaw_SD, this.TSRawData.SlopeDistance);
                pMemoryStream.LogOutValue(AtrNo.TSRaw_HT, this.TSRawData.TargetHeight);
                pMemoryStream.LogEnd();

                m_LogFlag = false;
            }

            // The logged values are the last ones computed, not values re-read from the
            // instrument.
            Distance height = this.m_Height;
            Angle va = this.m_va;

            // ログ出力
            pMemoryStream.LogChildObsREM(va, height, memo);
        }
    }
    // EOF public class SurveyRemoteREMMeasureView : BaseMeasureTSView

    /// <summary>
    /// 遠隔計測モードの選択ビュー
    /// </summary>
    /// <remarks></remarks>
    public class SurveyRemoteSubMenuView : BaseView
    {
        /// <summary>
        /// メニュー項目
        /// </summary>
        /// <remarks></remarks>
        public enum MenuItem
        {
            /// <summary>
            /// 対辺測定。
            /// </summary>
            /// <remarks></remarks>
            RDM_Radial,
            /// <summary>
            /// 連続対辺測定。
            /// </summary>
            /// <remarks></remarks>
            RDM_Continu,
            /// <summary>
            /// 無接点測定。
            /// </summary>
            /// <remarks></remarks>
            REM,
            // Names the Android screens use.
            RemoteRDM = RDM_Radial,
            /// <summary>
            /// The Android names are aliases with the same values: RemoteRDM is 0, RemotePhotoGram
            /// is 1 and RemoteREM is 2. A switch therefore cannot use both an original name and its
            /// alias as separate case labels.
            /// </summary>
            RemotePhotoGram = RDM_Continu,
            RemoteREM = REM,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks></remarks>
        public SurveyRemoteSubMenuView()
        {
            // Only sets up the empty list, layout and title; the menu items are added later in
            // OnInitialzeView.
            Initialize();
        }

        /// <summary>
        /// 利用項目のデータ クラスを初期化する
        /// </summary>
        /// <remarks></remarks>
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();
            this.LayoutType = LayoutType.SubMenu;
            this.ViewTitle = Properties.Resources.MainMenu_Survey_Remote;
        }
        /// <summary>
        /// Viewを初期化する
        /// </summary>        
        public override void OnInitialzeView()
        {
            // The list is cleared and refilled on each initialisation, so repeated calls do not
            // duplicate items.
            List<BaseViewObject> list = this.ViewList;
            AddMenuItem(ref list);
        }

        /// <summary>
        /// メニュー項目を追加する。
        /// </summary>
        /// <param name="list"></param>
        /// <remarks></remarks>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                list.Clear();

                // A GNSS instrument gets two items with GNSS icons and no REM entry. Any other
                // instrument gets all three items, and REM is the only way into
                // SurveyRemoteREMMeasureView from this menu. A null list adds nothing.
                if (ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    //となり点
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.SurveyRDMRadialGNSS, 
                        Properties.Resources.Menu_Survey_RemoteRDM, 
                        MenuItem.RDM_Radial, 
                        ref list);

                    //連続となり測定
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.SurveyRDMContinueGNSS,
                        Properties.Resources.Menu_Survey_RemoteRDM_Continu,
                        MenuItem.RDM_Continu,
                        ref list);
                }
                else
                {
                    //となり点
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.SurveyRDMRadial,
                        Properties.Resources.Menu_Survey_RemoteRDM,
                        MenuItem.RDM_Radial, 
                        ref list);

                    //連続となり測定
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.SurveyRDMContinue,
                        Properties.Resources.Menu_Survey_RemoteRDM_Continu, 
                        MenuItem.RDM_Continu, 
                        ref list);

                    //無接点測定
                    ListTool.AddMenuItem<MenuItem>(
                        Resource.Drawable.SurveyREM, 
                        Properties.Resources.Menu_Survey_RemoteREM,
                        MenuItem.REM,
                        ref list);
                }
            }
        }
    }
    // EOF public class SurveyRemoteSubMenuView : BaseView

    /// <summary>
    /// 断面計測用帳票作成の為のTool
    /// </summary>
    /// <remarks></remarks>
    internal class XRadialTool
    {
        /// <summary>
        /// The stored DataCenter is used only by the instance overloads, each of which forwards to
        /// its static counterpart.
        /// </summary>
        public XRadialTool(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// DataCenter のプロパティ
        /// </summary>
        /// <value>DataCenter プロパティに対して設定する値。</value>
        /// <returns>DataCenter プロパティ値。</returns>
        /// <remarks></remarks>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" />型 リストを取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static List<XRadialMeasurePnts> GetXRadialMeasurePntsList(DataCenter dataCenter)
        {
            // Reads the list fresh from the database on every call. A null result is returned
            // unsorted as null.
            List<XRadialMeasurePnts> retListXRadialMeasurePnts = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);

            //!!!!!XRadialMeasurePntsとCumulativDistは1:1
            if (retListXRadialMeasurePnts != null)
            {
                // Sorts in ascending cumulative distance through RoundCalc.Compare. List.Sort is
                // not stable, so entries that compare as equal can end up in any order.
                retListXRadialMeasurePnts.Sort(new Comparison<XRadialMeasurePnts>((x, y) =>
                {
                    return SortCumulativeDist(x, y);
                }));
            }
            
            return retListXRadialMeasurePnts;
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" />型 リストを取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<XRadialMeasurePnts> GetXRadialMeasurePntsList()
        {
            return XRadialTool.GetXRadialMeasurePntsList(this.DataCenter);
        }

        /// <summary>
        /// 距離でソート
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private static int SortCumulativeDist(XRadialMeasurePnts x, XRadialMeasurePnts y)
        {
            // The comparison is done entirely by RoundCalc.Compare on the two cumulative
            // distances.
            return ObveDex.Mobile.Common.RoundCalc.Compare(x.CumulativeDist, y.CumulativeDist);
        }
        
        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" /> を取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static XRadialMeasurePnts GetXRadialMeasurePnts(DataCenter dataCenter, Distance cumulativeDist)
        {
            // Reloads the whole list each time and returns the first entry whose distance, after
            // RoundCalc.Subtract, differs by exactly Distance.Zero. Returns null when no entry
            // matches.
            List<XRadialMeasurePnts> xradialMeasurePntsList = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);

            //!!!!!XRadialMeasurePntsとCumulativDistは1:1
            foreach (XRadialMeasurePnts pt in xradialMeasurePntsList)
            {
                if (RoundCalc.Subtract(cumulativeDist, pt.CumulativeDist) == Distance.Zero)
                {
                    return pt;
                }
            }

            return null;
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" /> を取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public XRadialMeasurePnts GetXRadialMeasurePnts(Distance cumulativeDist)
        {
            return GetXRadialMeasurePnts(this.DataCenter, cumulativeDist);
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" />型 リストを取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static List<XRadialMeasurePnt> GetXRadialMeasurePntList(DataCenter dataCenter, Distance cumulativeDist)
        {
            // Two lookups: first find the group at this cumulative distance, then load its points
            // by the group's ID. It gives null rather than an empty list when no group matches.
            XRadialMeasurePnts xradialMeasurePnts = GetXRadialMeasurePnts(dataCenter, cumulativeDist);
            if (xradialMeasurePnts != null)
            {
                return XRadialMeasureControl.GetXRadialMeasurePntListFromDB(dataCenter, xradialMeasurePnts.XRadialMeasurePntsID);
            }
            return null;
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePnts" />型 リストを取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<XRadialMeasurePnt> GetXRadialMeasurePntList(Distance cumulativeDist)
        {
            return GetXRadialMeasurePntList(this.DataCenter, cumulativeDist);
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePole" />型 リストを取得する
        /// </summary>
        /// <param name="xRadialMeasurePntID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static List<XRadialMeasurePole> GetXRadialMeasurePoleList(DataCenter dataCenter, int xRadialMeasurePntID)
        {
            // A thin forward to the database query for the poles of one measured point.
            return XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, xRadialMeasurePntID);
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePole" />型 リストを取得する
        /// </summary>
        /// <param name="xRadialMeasurePntID"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<XRadialMeasurePole> GetXRadialMeasurePoleList(int xRadialMeasurePntID)
        {
            return GetXRadialMeasurePoleList(this.DataCenter, xRadialMeasurePntID);
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePole" />型 リストを取得する
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static List<XRadialMeasurePole> GetXRadialMeasurePoleList(DataCenter dataCenter, XRadialMeasurePnt pt)
        {
            // Only the point's ID is used, so pt must not be null.
            return XRadialMeasureControl.GetXRadialMeasurePoleListFromDB(dataCenter, pt.XRadialMeasurePntID);
        }

        /// <summary>
        /// XRadial帳票作成用の <see cref="XRadialMeasurePole" />型 リストを取得する
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<XRadialMeasurePole> GetXRadialMeasurePoleList(XRadialMeasurePnt pt)
        {
            return GetXRadialMeasurePoleList(this.DataCenter, pt.XRadialMeasurePntID);
        }

        /// <summary>
        /// 現況横断測定画面の測定データより帳票作成用の Coordinate を取得する
        /// </summary>
        /// <param name="tsRawID">T&amp;S計測結果ID(存在しない場合は null)</param>
        /// <param name="gnssRawID">衛星測位結果ID(存在しない場合は null)</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static SurveyCoordinate SearchSurveyCoordinateFromRawID(DataCenter dataCenter, int? tsRawID, int? gnssRawID)
        {
            // A result of 0 or less from FindCoordIDFromRawID means no coordinate ID was resolved.
            // The coordinate is then looked up in the in-memory ListXSecRoad, not in the database,
            // so it must already be loaded there.
            int coordID = FindCoordIDFromRawID(dataCenter, tsRawID, gnssRawID);
            if (coordID > 0)
            {
                DbCoordinate workCoord;
                workCoord = dataCenter.CoordinateControlList.ListXSecRoad.Find(new Predicate<DbCoordinate>((input) => input.CoordID == coordID));
                if (workCoord != null)
                {
                    return CoordinateControl.ConvertToSurveyCoordinate(workCoord);
                }


            }
            return null;
        }

        private static int FindCoordIDFromRawID(DataCenter dataCenter, int? tsRawID, int? gnssRawID)
        {
            // The TS record takes precedence. When tsRawID finds a row, its CoordID is returned
            // and gnssRawID is never read. For example, tsRawID=null with gnssRawID=5 falls
            // through to the GNSS lookup, and IDs of zero or below are treated as absent.
            if (tsRawID != null && tsRawID > 0)
            {
                DbTSRawData tsRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawID.Value);
                if (tsRawData != null)
                {
                    return tsRawData.CoordID.Value;
                }

            }

            if (gnssRawID != null && gnssRawID > 0)
            {
                DbGPSRawData gnssRawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, gnssRawID.Value);
                if (gnssRawData != null)
                {
                    return gnssRawData.CoordID.Value;
                }
            }

            // 0 is the not-found marker that the caller tests with coordID > 0.
            return 0;
        }

        /// <summary>
        /// 現況横断測定画面の測定データより帳票作成用の Coordinate を取得する
        /// </summary>
        /// <param name="tsRawID">T&amp;S計測結果ID(存在しない場合は null)</param>
        /// <param name="gnssRawID">衛星測位結果ID(存在しない場合は null)</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public SurveyCoordinate SearchSurveyCoordinateFromRawID(int? tsRawID, int? gnssRawID)
        {
            return SearchSurveyCoordinateFromRawID(this.DataCenter, tsRawID, gnssRawID);
        }

        /// <summary>
        /// 現況横断測定画面の測定データより帳票作成用の Coordinate を取得する
        /// </summary>
        /// <param name="coordID">座標ID(存在しない場合は null)</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static SurveyCoordinate SearchSurveyCoordinate(DataCenter dataCenter, int? coordID)
        {
            // A null ID returns null; otherwise whatever Find returns, which may be a null match,
            // is passed to the conversion.
            if (coordID.HasValue)
            {
                return CoordinateControl.ConvertToSurveyCoordinate(dataCenter.CoordinateControlList.ListXSecRoad.Find(new Predicate<DbCoordinate>((input) => input.CoordID == coordID.Value)));
            }
            return null;
        }

        /// <summary>
        /// 現況横断測定画面の測定データより帳票作成用の Coordinate を取得する
        /// </summary>
        /// <param name="coordID">座標ID(存在しない場合は null)</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public SurveyCoordinate SearchSurveyCoordinate(int? coordID)
        {
            return SearchSurveyCoordinate(this.DataCenter, coordID);
        }

        /// <summary>
        /// 座標編集画面に表示する座標データを取得する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static SurveyCoordinate GetXSecRoadSurveyCoordinate(DataCenter dataCenter, int index)
        {
            // Uses the position in ListXSecRoad, not a coordinate ID, so the result depends on the
            // list's current order.
            if (0 <= index && index < dataCenter.CoordinateControlList.ListXSecRoad.Count)
            {
                DbCoordinate work = dataCenter.CoordinateControlList.ListXSecRoad[index];
                if (work != null)
                {
                    // Only entries whose point type has the stakeout-point bit set are
                    // returned. Other entries and out-of-range indexes give null.
                    if ((work.PointType & SurveyCoordinate.PointType.StakeoutPoint) > 0)
                    {
                        return CoordinateControl.ConvertToSurveyCoordinate(work);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 座標編集画面に表示する座標データを取得する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public SurveyCoordinate GetXSecRoadSurveyCoordinate(int index)
        {
            return GetXSecRoadSurveyCoordinate(this.DataCenter, index);
        }

        /// <summary>
        /// TSRawDataを取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public static TSRawData GetTSRawData(DataCenter dataCenter, int? tsRawID)
        {
            // A null ID or a missing row gives null; otherwise the database row is converted into
            // the app's TSRawData form.
            if (tsRawID != null)
            {
                DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawID.Value);
                if (dbTSRawData != null)
                {
                    return RawDataControl.ConvertToDc(dataCenter, dbTSRawData);
                }
            }
            return null;
        }
        /// <summary>
        /// TSRawDataを取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public TSRawData GetTSRawData(int? tsRawID)
        {
            return GetTSRawData(this.DataCenter, tsRawID);
        }
    }


    /// <summary>
    /// 電柱取得。
    /// </summary>
    /// <remarks></remarks>
    public class SurveyXSectionRoadPoleManagerView : BaseXSecRoadMapView
    {
        /// <summary>
        /// The cross-section to draw is taken from the road data when the view is built.
        /// </summary>
        public SurveyXSectionRoadPoleManagerView(DataCenter dataCenter, XSecRoadData xsecRoadData) : base(dataCenter, null, xsecRoadData.GetXSection(), true)
        {
            this.ViewTitle = Properties.Resources.SurveyXSectionWidth_PoleManage;
        }
        /// <summary>
        /// Viewを初期化する
        /// </summary>     
        public override void OnInitialzeView()
        {
            try
            {
                // Prepares the display data for this cross-section from DataCenter before anything
                // is drawn. Failures are shown as an unexpected-error message and not thrown.
                base.OnInitialzeView();
                XSecCadDrawTool.GetXSecRoadDispData(this.DataCenter, this.XSection);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CADコントロールと描画データを関係づける
        /// </summary>
        /// <param name="cadControl">CADコントロール</param>
        /// <remarks></remarks>
        public override void OnCadControlDrawBase(Cad.CadControl cadControl)
        {
            try
            {
                // The control is stored before drawing so the view keeps a reference to it for
                // later use.
                this.CadControl = cadControl;
                XSecCadDrawTool.DrawElement(this.XSection, this.CadControl);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 対象データが取得出来た場合はtrueを返す。
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool IsOK()
        {
            //表示対象データがないときはfalseを返却
            if (XSecCadDrawTool.IsOK() == true)
            {
                // The caller only gets a bool. The warning that there are no measured points is
                // shown here whenever the draw tool reports nothing to display.
                return true;
            }

            MesBox.ShowWarning(Properties.Resources.CommonMessage_NoMeasurePoint);
            return false;
        }
    }
    /// <summary>
    /// 電柱データの追加・編集。
    /// </summary>
    /// <remarks></remarks>  
    public class SurveyXSectionRoadDataEditPoleView : DataEditXSecRoadDataEditPoleView
    {
        public SurveyXSectionRoadDataEditPoleView(DataCenter dataCenter, XSecRoadData xSecRoadData) : base(dataCenter, xSecRoadData)
        {
        }
        /// <summary>
        /// 電柱データを追加する。
        /// </summary>
        /// <remarks></remarks>
        public bool DoWork()
        {
            // Copies the screen fields into the road data, turns the side and width into an actual
            // width, and adds or edits the pole through AddEditPoleData. The pole is placed at the
            // cross-section's cumulative distance, or at DataEmpty when there is no cross-section.
            XSecRoadData xSecRoadData = this.Data;

            XSection xSection = this.Data.GetXSection();

            if (xSecRoadData != null)
            {
                this.GetViewData(ref xSecRoadData);
                Distance width = StakeoutRoadSelectPointView.GetRealWidth(this.Data.DataCenter, this.ViewRightLeft.Item, this.ViewWidth.Item);
                return DataEditXSecRoadDataEditPoleView.AddEditPoleData(this.Data.DataCenter, this.EditPointID, this.ListData, (xSection != null) ? xSection.CumulativDist : Distance.DataEmpty, width, this.ViewHeight.Item);
            }

            // Returns false when there is no road data, so nothing is added.
            return false;
        }
    }
}
