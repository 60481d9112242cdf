/*
 * Drives the angle-and-distance stakeout input screen, which has fields for horizontal angle,
 * offset length and vertical difference. OnInitialzeView fills the fields from
 * StakeoutAngleDistanceLogic and shows the stored absolute angle relative to the backsight when
 * the HA0-at-backsight setting is on. DoWork validates the length, fills a blank angle from the
 * instrument, turns the angle back into an absolute one and computes the target coordinate. Only
 * when that succeeds does it save the length, vertical difference and field stacks. GetViewHAAngle
 * and GetRotateHAAngle undo each other under that setting, which IsHA0BackSight reads afresh on
 * every access.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 放距離選択ビューのパラメータ
    /// </summary>
    public class StakeoutAngleDistancePrmView : BaseView
    {
        /// <summary>
        /// メニュー要素たち
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>放HA0設定</summary>
            HA0Set,
            // Names the Android screens use.
            CheckConnection = HA0Set,
        }
        /// <summary>
        /// The logic object is shared with the caller; DoWork writes the entered values back into
        /// it.
        /// </summary>
        private StakeoutAngleDistanceLogic Data { get; set; }

        public StakeoutAngleDistancePrmView( StakeoutAngleDistanceLogic data )
        {
            Data = data;
            Initalize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initalize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Normal;
            ViewTitle = Properties.Resources.MainMenu_Stakeout_AngDist;

            ViewHA = new ViewAngle();
            ViewHA.TextMain = Resources.Items_HA;
            ViewHA.AcceptEmpty = true;
            ViewHA.StackPath = StackTool.GetStackPath( null, "StakeoutAngle\\OffsetHA" );
            ViewList.Add( ViewHA );

            ViewLength = new ViewDistance();
            ViewLength.TextMain = Resources.SurveyLineOffset_OffsetLength;
            // Length must lie between 0.01 and 9999.99 and cannot be left empty, while the
            // vertical difference may be empty or lie between -99.99 and 99.99.
            ViewLength.Min = (Distance)0.01;
            ViewLength.Max = (Distance)9999.99;
            ViewLength.StackPath = StackTool.GetStackPath( null, "StakeoutAngle\\OffsetLength" );
            ViewList.Add( ViewLength );

            ViewVerticalDiff = new ViewDistance();
            ViewVerticalDiff.TextMain = Resources.Items_VD;
            ViewVerticalDiff.AcceptEmpty = true;
            ViewVerticalDiff.Min = (Distance)( -99.99 );
            ViewVerticalDiff.Max = (Distance)99.99;
            ViewVerticalDiff.StackPath = StackTool.GetStackPath( null, "StakeoutAngle\\OffsetVertical" );
            ViewList.Add( ViewVerticalDiff );
        }

        public ViewAngle            ViewHA { get; set; }
        public ViewDistance         ViewLength { get; set; }
        public ViewDistance         ViewVerticalDiff { get; set; }
        /// <summary>
        /// Stays null until DoWork succeeds, then holds the last computed stakeout point.
        /// </summary>
        public StakeoutInfo         StakeoutInfo { get; private set; }


        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var result = new List<SelectItemData>();

                SelectItemData.AddMenuItem( Resources.HASetupTitle_HA0, OptionMenuItem.HA0Set, ref result );
                
                return result;
            }
        }

        public bool DoWork( TSControl tsControl )
        {
            if( Data != null )
            {
                var station = Data.DataCenter.CurrentStation;
                
                // An empty or zero length ends the work with a warning before the instrument is
                // used.
                if( false == CheckInputData( ViewLength.Item ) )
                {
                    return false;
                }

                // A blank angle is read from the instrument; if no instrument control is given or
                // connecting fails, 0 is used instead.
                if( ViewHA.Item == Angle.DataEmpty )
                {
                    Angle haAngle = Angle.DataEmpty;
                    if( GetViewHAAngle( tsControl, station, ref haAngle ) )
                    {
                        ViewHA.Item = haAngle;
                    }
                    else
                    {
                        ViewHA.Item = (Angle)0.0;
                    }
                }

                Data.Length = ViewLength.Item;
                // The stored HA is absolute: with the backsight setting on, an entered 20 and a
                // backsight of 10 are stored as 30.
                Data.HA = GetRotateHAAngle( ViewHA.Item, station );
                Data.VerticalDiff = ViewVerticalDiff.Item;

                // The logic object is passed as well, for its default point name and data center.
                var stakeoutInfo = CalcStakeoutPoint( Data, station, Data.HA, Data.Length, Data.VerticalDiff );
                if( null != stakeoutInfo )
                {
                    this.StakeoutInfo = stakeoutInfo;
                    // Parameters are saved only after a successful calculation, so a failed
                    // attempt keeps the last good length and vertical difference.
                    var io = new StakeoutAngleDistancePrmIO();
                    io.Read();
                    io.Length = Data.Length;
                    io.VerticalDiff = Data.VerticalDiff;
                    io.Write();

                    ViewHA.WriteStack();
                    ViewLength.WriteStack();
                    ViewVerticalDiff.WriteStack();

                    return true;
                }

                // A null result, from missing inputs or a failed offset calculation, ends here
                // with a warning and false.
                MesBox.ShowWarning( Resources.CommonMessage_CalculationFailed );
            }

            return false;
        }

        /// <summary>
        /// 入力値の確認
        /// </summary>
        /// <param name="data">入力データ</param>
        /// <returns>確認結果。有効ならtrue</returns>
        private static bool CheckInputData( Distance data )
        {
            // Both empty and zero count as missing input, matching the zero check in
            // CalcStakeoutPoint.
            if( data == Distance.DataEmpty || data == (Distance)0.0 )
            {
                // 入力データが無い時
                MesBox.ShowWarning( Resources.CommonMessage_InputData );
                return false;
            }
            return true;
        }

        /// <summary>
        /// 現在の水平角取得
        /// 基準点設置で、山側基準なら後視方向を0度とする角度を返す
        /// </summary>
        /// <param name="tsControl">トータルステーションコントロール</param>
        /// <param name="station">測点情報</param>
        /// <param name="haAngle">回転量用水平角</param>
        /// <returns>取得結果</returns>
        private static bool GetViewHAAngle( TSControl tsControl, Station station, ref Angle haAngle )
        {
            if( null != tsControl )
            {
                // 自動接続
                if( false == CommPortTool.AutoConnect( tsControl ) )
                {
                    return false;
                }
                // The reading is taken right after connecting; automatic angle updates are then
                // turned off and remain off after this returns.
                haAngle = tsControl.GetHAngle();

                // 自動水平角測定はOFF
                tsControl.AngleUpdateEnabled = false;

                // 山側基準時、後視方向の水平角から回転量を算出
                if( station.SetupDone && IsHA0BackSight )
                {
                    // The backsight is subtracted only once the station is set up. For example, a
                    // reading of 30 with a backsight of 10 gives 20, which is then normalised.
                    var diffAngle = haAngle - station.BackSightAngle;
                    haAngle = diffAngle.Normalization();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 水平角の回転量を取得
        /// </summary>
        /// <param name="angle">回転量</param>
        /// <param name="station">測点情報</param>
        /// <returns>水平角の回転量</returns>
        public static Angle GetRotateHAAngle( Angle angle, Station station )
        {
            // Reverses the backsight-relative form: with the setting on and a backsight present,
            // the backsight is added back, so 20 with a backsight of 10 becomes 30. Otherwise the
            // angle is returned unchanged.
            if( IsHA0BackSight )
            {
                var backsight = station.BackSightAngle;
                if( backsight.HasValue )
                {
                    return ( angle + station.BackSightAngle ).Normalization();
                }
            }
            return angle;
        }
        
        /// <summary>
        /// 後視方向がHA0とする設定か
        /// </summary>
        /// <returns>取得結果 true:山回り、false:オフ</returns>
        private static bool IsHA0BackSight
        {
            get
            {
                // The setting is re-read from AnglePrmIO on every access, so a value stored
                // elsewhere takes effect at once.
                var io = new AnglePrmIO();
                io.Read();
                return ( io.H0Direction == AngleH0Direction.BackSight );
            }
        }

        /// <summary>
        /// 放距離指定の計算処理
        /// </summary>
        /// <param name="data">放距離指定の座標情報</param>
        /// <param name="station">測点情報</param>
        /// <param name="ha">水平角</param>
        /// <param name="length">放距離</param>
        /// <param name="height">高さ</param>
        /// <returns>放距離指定の座標情報</returns>
        private static StakeoutInfo CalcStakeoutPoint( StakeoutAngleDistanceLogic data, Station station, Angle ha, Distance length, Distance height )
        {
            // A missing station, an empty angle, or an empty or zero length gives null.
            if( null != station && ha.HasValue && length.HasValue && length != (Distance)0.0 )
            {
                var stnCoord = station.InstrumentCoordinate;
                if( false == height.HasValue )
                {
                    // With no vertical difference, no elevation goes into the offset calculation,
                    // because the station's Z is replaced by an empty value.
                    stnCoord = new Coordinate( stnCoord.N, stnCoord.E, Distance.DataEmpty );
                }

                Coordinate result;
                ha = BasicCalc2D.TurnHAngle( ha );
                // The point is offset by the length along the turned angle, with a zero second
                // offset and the vertical difference as height; only a General status counts as
                // success.
                var resultCode = BasicCalc2D.GetCoordFromOffset( stnCoord, ha, length, (Distance)0.0, height, out result );

                if( BasicCalc2D.Status.General == resultCode )
                {
                    var coord = new SurveyCoordinate( result );
                    string pointName = ( false == string.IsNullOrEmpty( data.DefaultPointName ) ) ? data.DefaultPointName : Resources.CommonCoordType_SO;
                    // The base name is DefaultPointName when set, otherwise the SO coordinate-type
                    // resource, and StakeoutTools makes it unique within this stakeout type.
                    coord.PointName = StakeoutTools.GetUniquePointName( data.DataCenter, pointName, CoordinateControl.StakeoutType.StakeoutAngleDistance );

                    return new StakeoutInfo( coord, CoordinateControl.StakeoutType.StakeoutAngleDistance );
                }
            }

            return null;
        }

        public override void OnInitialzeView()
        {
            var data = this.Data;
            if( null != data )
            {
                var dataCenter = data.DataCenter;

                var ha = data.HA;
                // The stored angle is absolute; it is shown relative to the backsight when that setting is on.
                if( ha.HasValue && IsHA0BackSight && null != dataCenter && dataCenter.CurrentStation.BackSightAngle.HasValue )
                {
                    ha = ( ha - dataCenter.CurrentStation.BackSightAngle ).Normalization();
                }
                ViewHA.Item = ha;
                ViewLength.Item = data.Length;
                ViewVerticalDiff.Item = data.VerticalDiff;

                bool isVisibleViewVerticalDiff = true;
                // The vertical difference field is hidden only when the station is set up and the
                // instrument coordinate has no Z; otherwise it stays visible.
                if( null != dataCenter && dataCenter.CurrentStation.SetupDone )
                {
                    if( false == dataCenter.CurrentStation.InstrumentCoordinate.Z.HasValue )
                    {
                        isVisibleViewVerticalDiff = false;
                    }
                }
                ViewVerticalDiff.Visible = isVisibleViewVerticalDiff;
            }
        }

        /// <summary>
        /// 放距離　水平角設定メニュー　HA0設定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="tsControl"></param>
        /// <returns></returns>
        public async Task<bool> SetHA0( DataCenter dataCenter, TSControl tsControl )
        {
            // HA0 setup is delegated to the horizontal-angle setup view's shared routine.
            return await SetupHorizontalAngleView.SetHA0( dataCenter, tsControl );
        }
    }
}
