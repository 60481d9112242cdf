/*
 * Backs the "turn to coordinate" screen: one survey-coordinate input and a Rotate action. Rotate
 * takes the entered coordinate and validates it with CheckInputData. Each failed check shows its
 * own warning. When the instrument is connected, Rotate turns it toward the coordinate from the
 * current station, taking the target height from the current target settings. The instrument call
 * runs on a worker task and a failed turn shows a warning.
 */
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標指定視準クラス
    /// </summary>
    public class UtilityRotateCoordinateView : BaseReferencePositionView
    {
        #region constructor
        public UtilityRotateCoordinateView(DataCenter dataCenter, TSControl tsControl)
        {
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
            // 座標
            this.ViewCoordinate = new ViewSurveyCoordinate();
            this.ViewCoordinate.TextMain = Properties.Resources.CommonDetail_TargetCoord;
            ViewList.Add(this.ViewCoordinate);

            // Coordinate starts as an empty SurveyCoordinate, so GetViewData in OnGetViewData
            // receives a non-null value.
            Coordinate = new SurveyCoordinate();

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
        private SurveyCoordinate Coordinate { get; set; }
        #endregion
        #region public member
        /// <summary>
        /// 座標を取得または設定
        /// </summary>
        public ViewSurveyCoordinate ViewCoordinate { get; private set; }

        /// <summary>
        /// タブ名を取得
        /// </summary>
        public static string TabName
        {
            get { return Properties.Resources.UtilityRotateTab_Coord; }
        }
        #endregion
        #region public method
        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {

        }
        #endregion
        #region 指定視準
        /// <summary>
        /// 指定視準を行います。
        /// </summary>
        public async Task<bool> Rotate()
        {
            SurveyCoordinate coordinate = ViewCoordinate.Item;
            // GetViewData replaces coordinate with the control's value only if it is non-null, so
            // a null Item stays null and CheckInputData rejects it.
            GetViewData(ref coordinate);
            // Checks run before any connection test, so their warnings appear even when no
            // instrument is attached.
            if (!CheckInputData(this.DataCenter, coordinate))
                return (false);
            if (this.TSControl != null)
            {
                TSControl.TConnectionState state = this.TSControl.ConnectionState;
                if (state == TSControl.TConnectionState.Connected)
                {
                    // Target height comes from the current target settings at the moment of the
                    // turn.
                    var targetSet = TargetSetReg.ReadCurrent();
                    if(!await Task.Run(() =>
                    {
                        // The turn needs the station's setup, the point's coordinate and the
                        // target height to work out the direction.
                        return (this.TSControl.TurnTo(this.DataCenter.CurrentStation, coordinate.Coordinate, targetSet.HeightTarget)); }))
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_FailedRotate);
                        return (false);
                    }

                    return (true);
                }
            }

            // Reached for a null TSControl or a disconnected instrument, without a message.
            return (false);
        }

        #region doWork
        /// <summary>
        /// 入力データのチェックを行います。
        /// </summary>
        private static bool CheckInputData(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            // Order: station set up, point chosen, point has plan coordinates, then StakeoutTools'
            // own check. A null dataCenter skips only the first check.
            if ((dataCenter != null) && 
                (dataCenter.CurrentStation.SetupDone != true))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_StationSetup);
                return (false);
            }

            if (coordinate == null)
            {
                MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_SelectPoint);
                return (false);
            }

            if (!coordinate.IsExist2D())
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NotCoordData);
                return (false);
            }

            // Final pass/fail comes from StakeoutTools, checked against the current station.
            return (StakeoutTools.CheckSelectCoord(coordinate, dataCenter.CurrentStation));
        }

        /// <summary>
        /// ref lets the caller's variable take the control's current value, but only when it was
        /// non-null.
        /// </summary>
        private void GetViewData(ref SurveyCoordinate data)
        {
            if (data != null)
            {
                data = ViewCoordinate.Item;
            }
        }
        /// <summary>
        /// Refreshes a local copy from the control; the Coordinate property itself is not
        /// reassigned.
        /// </summary>
        public override void OnGetViewData()
        {
            SurveyCoordinate tempData = this.Coordinate;
            GetViewData(ref tempData);
        }
        #endregion
        #endregion
        #endregion
    }
}
