/*
 * Backs the "turn by angle" screen, which has two angle inputs and two actions. Rotate turns the
 * total station to the entered horizontal and vertical angles. When the horizontal zero direction
 * setting is backsight and the station is set up, it first adds the station's backsight angle.
 * SetHA0 asks for confirmation if a station setup exists, then sets the instrument's horizontal
 * angle to zero. If a setup existed, it replaces the station with one at the origin with zero
 * backsight and height, and stores it when a job is open.
 */
using System;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 角度指定視準クラス
    /// </summary>
    public class UtilityRotateAngleView : BaseView
    {
        #region constructor
        public UtilityRotateAngleView(DataCenter dataCenter, TSControl tsControl)
        {
            // Either dependency may be null; Rotate and SetHA0Main then return false.
            this.TSControl = tsControl;
            this.DataCenter = dataCenter;
            Initialize();
        }
        /// <summary>
        /// 部品の初期化処理を行います。
        /// </summary>
        private void Initialize()
        {
            // リスト生成
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            this.ViewTitle = Properties.Resources.CadControl_Rotation;
            // 鉛直角(VA)
            this.ViewVA = new ViewAngle();
            this.ViewVA.TextMain = Properties.Resources.CommonAngle_VA;
            ViewList.Add(this.ViewVA);
            // 水平角(HA)
            this.ViewHA = new ViewAngle();
            this.ViewHA.TextMain = Properties.Resources.CommonAngle_HA;
            ViewList.Add(this.ViewHA);
        }
        #endregion
        #region private property
        /// <summary>
        /// データセンターを取得または設定
        /// </summary>
        private DataCenter DataCenter { get; set; }
        /// <summary>
        /// TSControlを取得または設定
        /// </summary>
        private TSControl TSControl { get; set; }
        #endregion
        #region public member
        /// <summary>
        /// 鉛直角(VA)を取得または設定
        /// </summary>
        public ViewAngle ViewVA { get; private set; }
        /// <summary>
        /// 水平角(HA)を取得または設定
        /// </summary>
        public ViewAngle ViewHA { get; private set; }

        /// <summary>
        /// タブ名を取得
        /// </summary>
        public static string TabName
        {
            get { return Properties.Resources.UtilityRotateTab_Angle; }
        }
        #endregion
        #region public method
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
            // 表示
            ViewVA.Item = new Angle(Math.PI / 2);
            ViewHA.Item = new Angle(0);
        }
        #endregion
        #region 指定視準
        /// <summary>
        /// 指定視準を行います。
        /// </summary>
        public async Task<bool> Rotate()
        {
            if (this.TSControl != null)
            {
                // HA
                Angle tempHA = ViewHA.Item;
                // VA
                Angle tempVA = ViewVA.Item;

                //測量設定取得
                var angleClass = new AnglePrmIO();
                // Only H0Direction is used, to choose whether the entered horizontal angle is
                // relative to the backsight.
                angleClass.Read();
                // 視準角変更
                if (this.DataCenter != null)
                {
                    if ((this.DataCenter.CurrentStation != null)
                        && (this.DataCenter.CurrentStation.SetupDone)
                        && (angleClass.H0Direction == AngleH0Direction.BackSight))
                    {
                        // Example: entered horizontal 30° with a backsight angle of 45° turns the
                        // instrument to 75° on its own scale.
                        tempHA += this.DataCenter.CurrentStation.BackSightAngle;
                    }
                }

                // 指定視準
                TSControl.TConnectionState state = this.TSControl.ConnectionState;
                // When not connected, or when either angle is empty, the method falls through to
                // false with no message.
                if (state == TSControl.TConnectionState.Connected)
                {
                    if ((tempHA != Angle.DataEmpty) && (tempVA != Angle.DataEmpty))
                    {
                        // TurnTo runs on a worker task so the awaiting caller is not held while
                        // the instrument turns.
                        if (!await Task.Run(() =>
                        {
                            return (this.TSControl.TurnTo(tempHA, tempVA)); }))
                        {
                            // A warning is shown only when the instrument reports a failed turn.
                            MesBox.ShowWarning(Properties.Resources.CommonMessage_FailedRotate);
                            return (false);
                        }

                        return (true);
                    }
                }
            }

            // Reached for a null TSControl, a lost connection or an empty angle.
            return (false);
        }
        #endregion
        #region Hz原点変更
        /// <summary>
        /// Hz原点変更を行います。
        /// </summary>
        public async Task<bool> SetHA0()
        {
            // SetHA0Main runs only after IsOK; a declined question or a missing station ends with
            // false and changes nothing.
            if (await IsOK(this.DataCenter))
                return (SetHA0Main(this.DataCenter, this.TSControl));
            return (false);
        }
        #region doWork

        /// <summary>
        /// OKかどうか
        /// </summary>
        private static async Task<bool> IsOK(DataCenter dataCenter)
        {
            // When the setup is not done, no question is asked. Without a current station, false
            // is returned.
            bool result = ((dataCenter != null) && (dataCenter.CurrentStation != null) && 
                ((dataCenter.CurrentStation.SetupDone != true) || (await MesBox.ShowQuestionAsync(Properties.Resources.HASetupMessage_ClearStationSetup))));

            return (result);
        }

        /// <summary>
        /// Hz原点変更の本体処理を行います。
        /// </summary>
        private static bool SetHA0Main(DataCenter dataCenter, TSControl tsControl)
        {
            // Zero angle used both for the instrument and as the new backsight angle.
            Angle zero = 0;
            if (dataCenter != null)
            {
                if (tsControl != null)
                {
                    // Hz原点変更
                    bool isOK = tsControl.SetHAngle(zero);
                    // The station data is only touched after the instrument accepted the new zero.
                    if (isOK)
                    {
                        // Without a prior setup the instrument zero is the only change.
                        if(dataCenter.CurrentStation.SetupDone)
                        {
                            // The old setup no longer matches the instrument's zero, so it is
                            // cleared before the replacement is built.
                            dataCenter.CurrentStation.ClearSetup();
                            Station newStation = new Station();
                            // 後視方向角
                            newStation.SetBackSightAngle(zero);

                            // 器械座標
                            newStation.SetInstrumentCoordinate(new Coordinate(0, 0, 0));

                            // 器械高
                            newStation.SetInstrumentHeight(0);

                            JobRoadCheck jobRoad = new JobRoadCheck(dataCenter);
                            // The replacement station goes into the database only when a job is
                            // open; CurrentStation is updated either way.
                            if (jobRoad.IsOpenJob)
                            {
                                StationControl.AddToDBLocalStation(dataCenter, newStation);
                            }
                            // The new values go through CurrentStation.Copy; the CurrentStation
                            // reference itself is kept.
                            dataCenter.CurrentStation.Copy(newStation);
                        }
                    }

                    // Result of the instrument call, whether or not a setup was replaced.
                    return (isOK);
                }
            }

            return (false);
        }
        #endregion
        #endregion
        #endregion
    }
}
