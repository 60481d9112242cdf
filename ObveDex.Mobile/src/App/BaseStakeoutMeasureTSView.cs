/*
 * Stakeout view layered on BaseMeasureTSView. Assigning CoordStakeout creates a new CalcStakeout
 * and aims the turn-to and debug targets at that point. Each CreateViewString pass then fills two
 * extra pages. The PageAdd0 page holds the horizontal-angle difference and the horizontal
 * distance. The PageAdd1 page holds the left/right, front/back and up/down offsets, shown as
 * magnitudes with the direction carried by the title and view type. StakeoutPrmIO supplies the
 * reversed-navigation flag and the near-range sound settings. SendStakeoutCommand sets
 * m_StakeoutCmdResult, and SendStopCommand reads it, so a stop is sent only after a start command
 * succeeded.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基底クラス。機械局で 杭打ち計測を行う 各デバイス ビューの基底クラスです.
    /// </summary>
    public class BaseStakeoutMeasureTSView : BaseMeasureTSView
    {
        /// <summary>
        /// Backing field for StakeoutNaviDirection; write it through the property so the display is
        /// redrawn.
        /// </summary>
        private bool m_StakeoutNaviDirection = false;
        /// <summary>
        /// Starts as an empty coordinate, and the setter ignores null, so CoordStakeout never
        /// returns null.
        /// </summary>
        private SurveyCoordinate m_CoordStakeout = new SurveyCoordinate();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="tsControl"></param>
        /// <param name="targetSet"></param>
        public BaseStakeoutMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            ViewTitle = Properties.Resources.CommonTitle_StakeoutMeasure;

            // 杭打ちパラメータ
            StakeoutPrmIO = new StakeoutPrmIO();
            StakeoutPrmIO.Read();
        }

        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }

        /// <summary>
        /// 杭打ち座標
        /// </summary>
        public SurveyCoordinate CoordStakeout
        {
            get { return m_CoordStakeout; }
            set
            {
                // A null assignment is ignored, so the previous coordinate and calculator stay in
                // place.
                if (value != null)
                {
                    // A fresh calculator is made for each new point. Until the first assignment
                    // StakeoutCalc is null, and View_DiffHA and SoundMeasure skip their stakeout
                    // work in that case.
                    StakeoutCalc = new CalcStakeout(DataCenter);
                    m_CoordStakeout = value;

                    TurnToCoord = value.Coordinate;
                    TargetCoodForDebug = value.Coordinate;
                }
            }
        }

        /// <summary>
        /// When true, View_DiffHA also writes the dHA view type and value into slot 0 of the page
        /// right after the PageAdd0 page (index + 1).
        /// </summary>
        internal bool StakeoutDiffViewMode
        {
            get;
            set;
        }

        public bool StakeoutNaviDirection
        {
            get
            {
                return m_StakeoutNaviDirection;
            }
            set
            {
                m_StakeoutNaviDirection = value;

                // The view is redrawn only after a successful measurement and only when the
                // instrument N and E are set, so a direction change shows at once without
                // measuring again.
                if (MeasureOK == true)
                {
                    if (Station.InstrumentCoordinate.N != Distance.DataEmpty &&
                        Station.InstrumentCoordinate.E != Distance.DataEmpty)
                    {
                        CreateViewString(TSRawData);
                        SetDataString();
                    }
                }
            }
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // The base list may be null, so a new list is started. The Settings entry is
                // appended to whatever the base returned.
                List<SelectItemData> listResult = base.OptionMenuDatas;
                if (listResult == null)
                    listResult = new List<SelectItemData>();

                SelectItemData.AddMenuItem<OptionMenuItem>(
                    Properties.Resources.CommonCaption_Settings, OptionMenuItem.Setting, ref listResult);
                return listResult;
            }
        }

        protected StakeoutPrmIO StakeoutPrmIO
        {
            get;
            private set;
        }

        /// <summary>
        /// 杭打ち計算器
        /// </summary>
        protected CalcStakeout StakeoutCalc
        {
            get;
            private set;
        }

        /// <summary>
        /// The base pages are filled first. The two stakeout pages are then found by their page
        /// type, not by a fixed position, because their index depends on how many pages came before
        /// them.
        /// </summary>
        protected override void CreateViewString(TSRawData tsRawData)
        {
            base.CreateViewString(tsRawData);

            int index = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            View_DiffHA(tsRawData, index);

            index = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd1);
            View_StakeoutDiff(tsRawData, index);
        }

        private void View_DiffHA(TSRawData tsRawData, int index)
        {
            if (StakeoutCalc != null)
            {
                // Only N and E are required here; the angle difference and horizontal distance do
                // not use Z.
                if (CoordStakeout.Coordinate.N.HasValue && CoordStakeout.Coordinate.E.HasValue)
                {
                    Angle diffHA = StakeoutCalc.CalcDiffHA(CoordStakeout.Coordinate, tsRawData);

                    if (0 <= index && index < ListDspData.Count)
                    {
                        // The sign of dHA picks the direction. A negative value gets the Right
                        // view type and is negated, so -0.5 is shown as 0.5 with Right. Zero or a
                        // positive value gets Left and is shown as is.
                        if (diffHA < (Angle)0)
                        {
                            diffHA = (Angle)(-1) * diffHA;
                            ListDspData[index].ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_dHA_Right;
                            if (StakeoutDiffViewMode == true)
                            {
                                ListDspData[index + 1].ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_dHA_Right;
                            }
                        }
                        else
                        {
                            ListDspData[index].ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_dHA_Left;
                            if (StakeoutDiffViewMode == true)
                            {
                                ListDspData[index + 1].ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_dHA_Left;
                            }
                        }

                        ListDspData[index].SetMsrData(0, diffHA);
                        if (StakeoutDiffViewMode == true)
                        {
                            ListDspData[index + 1].SetMsrData(0, diffHA);
                        }
                        // Slot 1 takes the horizontal distance to the stakeout point. Slot 2 is
                        // filled only in data recorder mode, with the calculator's horizontal
                        // angle converted against the station backsight angle.
                        ListDspData[index].SetMsrData(1, StakeoutCalc.GetHolizontalDistance(CoordStakeout.Coordinate));
                        if (TSControl.IsDataRecorderMode == true)
                        {
                            Angle ha0 = AppResources.ConvertHA(StakeoutCalc.HorizontalAngle, Station.BackSightAngle);
                            ListDspData[index].SetMsrData(2, ha0);
                        }
                    }
                }
            }
        }

        private void View_StakeoutDiff(TSRawData tsRawData, int index)
        {
            int k = 0;
            // With no slope distance there is nothing to compute. The page is reset to
            // Left/Front/Up titles with empty values, and the method returns before CalcDiffTS, so
            // offsets from an earlier shot are not left on screen.
            if (tsRawData.SlopeDistance == Distance.DataEmpty)
            {
                ListDspData[index].ListTitleF1[k] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Left);
                ListDspData[index].ListTitleF2[k] = MeasureDataTool.Title.Stakeout_Left;
                ListDspData[index].ListViewType[k] = MeasureDataTool.MeasureViewType.Stakeout_Left;
                ListDspData[index].ListTitleF1[k + 1] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Front);
                ListDspData[index].ListTitleF2[k + 1] = MeasureDataTool.Title.Stakeout_Front;
                ListDspData[index].ListViewType[k + 1] = MeasureDataTool.MeasureViewType.Stakeout_Front;
                ListDspData[index].ListTitleF1[k + 2] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Up);
                ListDspData[index].ListTitleF2[k + 2] = MeasureDataTool.Title.Stakeout_Up;
                ListDspData[index].ListViewType[k + 2] = MeasureDataTool.MeasureViewType.Stakeout_Up;
                ListDspData[index].SetMsrData(k, Distance.DataEmpty);
                ListDspData[index].SetMsrData(k + 1, Distance.DataEmpty);
                ListDspData[index].SetMsrData(k + 2, Distance.DataEmpty);
                return;
            }

            // CalcDiffTS refreshes Width, Length and DiffUpDown on the calculator. The steps below
            // negate Width and Length in place, so afterwards they hold magnitudes. SoundMeasure
            // squares them, so the sign does not matter there.
            StakeoutCalc.CalcDiffTS(CoordStakeout.Coordinate, tsRawData);

            //300 方向違い
            if (StakeoutNaviDirection == true)
            {
                StakeoutCalc.Width = -StakeoutCalc.Width;
            }

            if (0 <= index && index < ListDspData.Count)
            {
                //200:Width
                if (StakeoutCalc.Width >= (Distance)0)
                {
                    ListDspData[index].ListTitleF1[k] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Left);
                    ListDspData[index].ListTitleF2[k] = MeasureDataTool.Title.Stakeout_Left;
                    ListDspData[index].ListViewType[k] = MeasureDataTool.MeasureViewType.Stakeout_Left;
                }
                else
                {
                    ListDspData[index].ListTitleF1[k] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Right);
                    ListDspData[index].ListTitleF2[k] = MeasureDataTool.Title.Stakeout_Right;
                    ListDspData[index].ListViewType[k] = MeasureDataTool.MeasureViewType.Stakeout_Right;
                    StakeoutCalc.Width = (Distance)(-1) * StakeoutCalc.Width;
                }
                ListDspData[index].SetMsrData(k, StakeoutCalc.Width);

                //201:Length
                if (StakeoutCalc.Length >= (Distance)0)
                {
                    ListDspData[index].ListTitleF1[k + 1] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Front);
                    ListDspData[index].ListTitleF2[k + 1] = MeasureDataTool.Title.Stakeout_Front;
                    if (StakeoutNaviDirection == false)
                        ListDspData[index].ListViewType[k + 1] = MeasureDataTool.MeasureViewType.Stakeout_Front;
                    else
                        ListDspData[index].ListViewType[k + 1] = MeasureDataTool.MeasureViewType.Stakeout_Back; //300 方向違い
                }
                else
                {
                    ListDspData[index].ListTitleF1[k + 1] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Back);
                    ListDspData[index].ListTitleF2[k + 1] = MeasureDataTool.Title.Stakeout_Back;
                    if (StakeoutNaviDirection == false)
                        ListDspData[index].ListViewType[k + 1] = MeasureDataTool.MeasureViewType.Stakeout_Back;
                    else
                        ListDspData[index].ListViewType[k + 1] = MeasureDataTool.MeasureViewType.Stakeout_Front; //300 方向違い

                    StakeoutCalc.Length = (Distance)(-1) * StakeoutCalc.Length;
                }
                ListDspData[index].SetMsrData(k + 1, StakeoutCalc.Length);

                //202:DiffUpDown
                Distance diffUpDown = StakeoutCalc.DiffUpDown;

                // An empty height difference blanks slot 2 (empty title, None type) instead of
                // showing a value. Otherwise zero or positive reads Up, and negative reads Down
                // with its magnitude.
                if (diffUpDown == Distance.DataEmpty)
                {
                    ListDspData[index].ListTitleF1[k + 2] = string.Empty;
                    ListDspData[index].ListTitleF2[k + 2] = MeasureDataTool.Title.None;
                    ListDspData[index].ListViewType[k + 2] = MeasureDataTool.MeasureViewType.None;
                }
                else if (diffUpDown >= (Distance)0)
                {
                    ListDspData[index].ListTitleF1[k + 2] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Up);
                    ListDspData[index].ListTitleF2[k + 2] = MeasureDataTool.Title.Stakeout_Up;
                    ListDspData[index].ListViewType[k + 2] = MeasureDataTool.MeasureViewType.Stakeout_Up;
                }
                else
                {
                    ListDspData[index].ListTitleF1[k + 2] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Down);
                    ListDspData[index].ListTitleF2[k + 2] = MeasureDataTool.Title.Stakeout_Down;
                    ListDspData[index].ListViewType[k + 2] = MeasureDataTool.MeasureViewType.Stakeout_Down;
                    diffUpDown = (Distance)(-1) * diffUpDown;
                }
                ListDspData[index].SetMsrData(k + 2, diffUpDown);
            }
        }

        /// <summary>
        /// The stakeout title table is cleared and refilled with the eight captions that
        /// TitleStakeout looks up when the pages are built and refreshed.
        /// </summary>
        protected override void OnInitMsrTitles()
        {
            base.OnInitMsrTitles();

            MeasureTitleTool.ClearStakeout();
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_dHA, Properties.Resources.Items_dHA);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.HD, Properties.Resources.Items_HD);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Front, Properties.Resources.Stakeout_Front);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Back, Properties.Resources.Stakeout_Back);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Left, Properties.Resources.Stakeout_Left);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Right, Properties.Resources.Stakeout_Right);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Up, Properties.Resources.Stakeout_Up);
            MeasureTitleTool.AddStakeout(MeasureDataTool.Title.Stakeout_Down, Properties.Resources.Stakeout_Down);
        }

        /// <summary>
        /// Two pages are added after the base pages and tagged PageAdd0 and PageAdd1;
        /// CreateViewString finds them by these tags. The dHA slot starts as Right, and View_DiffHA
        /// corrects it on the first measurement.
        /// </summary>
        internal override void OnInitViewItems()
        {
            base.OnInitViewItems();

            MeasureDataTool stakeoutHa = new MeasureDataTool(this.AnglePrmIO, CoordRes);
            stakeoutHa.SetDefaultTitleString();

            stakeoutHa.ListTitleF1[0] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_dHA);
            stakeoutHa.ListTitleF1[1] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.HD);
            stakeoutHa.ListTitleF1[2] = string.Empty;
            stakeoutHa.ListTitleF1[3] = string.Empty;

            stakeoutHa.ListTitleF2[0] = MeasureDataTool.Title.Stakeout_dHA;
            stakeoutHa.ListTitleF2[1] = MeasureDataTool.Title.HD;
            stakeoutHa.ListTitleF2[2] = MeasureDataTool.Title.None;
            stakeoutHa.ListTitleF2[3] = MeasureDataTool.Title.None;

            stakeoutHa.ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_dHA_Right;
            stakeoutHa.ListViewType[1] = MeasureDataTool.MeasureViewType.Distance;
            stakeoutHa.ListViewType[2] = MeasureDataTool.MeasureViewType.None;
            stakeoutHa.ListViewType[3] = MeasureDataTool.MeasureViewType.None;

            // carpo コントロール表示用
            stakeoutHa.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0;
            stakeoutHa.PageTitle = Properties.Resources.MsrPageTitle_StakeoutHA;

            this.ListDspData.Add(stakeoutHa);

            // 絶対値表示
            MeasureDataTool stakeoutDiff = new MeasureDataTool(this.AnglePrmIO, CoordRes);

            stakeoutDiff.ListTitleF1[0] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Left);
            stakeoutDiff.ListTitleF1[1] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Front);
            stakeoutDiff.ListTitleF1[2] = MeasureTitleTool.TitleStakeout(MeasureDataTool.Title.Stakeout_Up);
            stakeoutDiff.ListTitleF1[3] = string.Empty;

            stakeoutDiff.ListTitleF2[0] = MeasureDataTool.Title.None;
            stakeoutDiff.ListTitleF2[1] = MeasureDataTool.Title.None;
            stakeoutDiff.ListTitleF2[2] = MeasureDataTool.Title.None;
            stakeoutDiff.ListTitleF2[3] = MeasureDataTool.Title.None;

            stakeoutDiff.ListViewType[0] = MeasureDataTool.MeasureViewType.Stakeout_Left;
            stakeoutDiff.ListViewType[1] = MeasureDataTool.MeasureViewType.Stakeout_Front;
            stakeoutDiff.ListViewType[2] = MeasureDataTool.MeasureViewType.Stakeout_Up;
            stakeoutDiff.ListViewType[3] = MeasureDataTool.MeasureViewType.None;

            // carpo コントロール表示用
            stakeoutDiff.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd1;
            stakeoutDiff.PageTitle = Properties.Resources.MsrPageTitle_StakeoutDiff;

            this.ListDspData.Add(stakeoutDiff);
        }

        /// <summary>
        /// The typeVisible argument is replaced: item settings are read in Stakeout mode whatever
        /// the caller passes.
        /// </summary>
        protected override void OnReadViewItems(int index, BaseMeasureItemPrmIO.ModeType typeVisible, ref MeasureDataTool output)
        {
            base.OnReadViewItems(index, BaseMeasureItemPrmIO.ModeType.Stakeout, ref output);
        }

        /// <summary>
        /// 計測完了
        /// </summary>
        /// <param name="tsRawData"></param>
        public override void OnManualMeasureCompleted(TSRawData tsRawData)
        {
            // Errors from the base processing or the title refresh are shown through MesBox and
            // not rethrown to the caller.
            try
            {
                base.OnManualMeasureCompleted(tsRawData);

                SetTitleStakeout();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// TBSとの絶対角が確定したイベント
        /// </summary>
        public override void OnAngleChanged()
        {
            try
            {
                base.OnAngleChanged();

                SetTitleStakeout();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                base.OnEdmDataReceived(sender, e);

                // Titles are refreshed only for distance-data events; other EDM events pass
                // through to the base alone.
                if (e.EventType == MsrDistEventType.GetDistData)
                {
                    SetTitleStakeout();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 杭打ちの接近警報音対応。
        /// </summary>
        protected override void SoundMeasure()
        {
            // No sound plays during pre-measurement. The near sound plays when it is enabled, a
            // calculator exists, Length is present, and sqrt(Length² + Width²) is within
            // NearRange. For example, Length 0.3 and Width 0.4 give 0.5, so a NearRange of 0.5
            // plays the stakeout sound. Otherwise the normal measure sound plays.
            if (IsPreMeasureing == false)
            {
                if (StakeoutPrmIO.UseNearSound && StakeoutCalc != null &&
                    (StakeoutCalc.Length != Distance.DataEmpty) &&
                    (StakeoutPrmIO.NearRange >= Math.Sqrt(
                    (double)((StakeoutCalc.Length * StakeoutCalc.Length) + (StakeoutCalc.Width * StakeoutCalc.Width)))))
                {
                    // 接近警報音を鳴らす
                    Sound.Play(Sound.CommonSound.Stakeout);
                }
                else
                {
                    // 計測音を鳴らす
                    Sound.Play(Sound.CommonSound.Measure);
                }
            }
        }

        /// <summary>
        /// 杭打ちのタイトルを差し替える。
        /// </summary>
        private void SetTitleStakeout()
        {
            // Both stakeout pages go through the base SetTitle, so their captions follow the
            // current title state.
            int index = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
            base.SetTitle(index);

            index = GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd1);
            base.SetTitle(index);
        }

        public void SetNaviDirection()
        {
            // The parameters are read again so a setting changed elsewhere is picked up. The value
            // is assigned through the property so the display redraw runs.
            StakeoutPrmIO.Read();
            this.StakeoutNaviDirection = StakeoutPrmIO.NaviDirection;
        }

        /// <summary>
        /// Holds the result of the last StakeoutStartDist call; SendStopCommand checks it and
        /// clears it.
        /// </summary>
        private bool m_StakeoutCmdResult;

        /// <summary>
        /// 杭打ち開始解除コマンドをトータルステーションに送信。
        /// </summary>
        public void SendStakeoutCommand()
        {
            try
            {
                // A command is sent only when a control exists, it is in data recorder mode,
                // station setup is done, the debug communication way is the Bluetooth driver, and
                // the instrument ID masked with 0xFF0000 equals the constant tested below.
                if (this.TSControl != null && 
                    TSControl.IsDataRecorderMode == true && 
                    this.Station.SetupDone == true)
                {
                    if (this.DebugPrmIO.CommWay == DebugWay.Bluetooth_TbsDriver)
                    {
                        if ((this.TSControl.InstInformation.ID & (TSControl.TotalStationID)0xFF0000) == TSControl.TotalStationID.Bellerio_Nivo)
                        {
                            // カポ
                            Coordinate coordStakeout = new Coordinate((double)CoordStakeout.Coordinate.N, (double)CoordStakeout.Coordinate.E, (double)CoordStakeout.Coordinate.Z);

                            // When the horizontal zero is the backsight, the point is rotated
                            // about the instrument by the negative backsight angle before it goes
                            // to the instrument.
                            if (AnglePrmIO.H0Direction == AngleH0Direction.BackSight)
                            {
                                // 杭打ち座標回転（北方向計測と同様の回転）
                                coordStakeout = coordStakeout.Rotate(Station.InstrumentCoordinate, -Station.BackSightAngle);
                            }

                            this.m_StakeoutCmdResult = TSControl.StakeoutStartDist(
                                Station.InstrumentCoordinate,
                                Station.InstrumentHeight,
                                coordStakeout,
                                TargetSetData.HeightTarget
                            );
                        }
                    }
                }
            }
            catch
            {
                //無視。通信失敗等
            }
        }

        /// <summary>
        /// 杭打ち開始解除コマンドをトータルステーションに送信。
        /// </summary>
        public void SendStopCommand()
        {
            // The stop is sent only after a successful start. The flag is cleared only after
            // StakeoutStopDist returns, so an exception there leaves the flag set.
            if (m_StakeoutCmdResult)
            {
                TSControl.StakeoutStopDist();
                m_StakeoutCmdResult = false;
            }
        }
    }
}
