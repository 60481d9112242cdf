/*
 * Screen for entering a measurement by hand, with angle and distance inputs whose values become a
 * TSRawData record and are remembered in the registry for next time. OnInitialzeView fills the
 * inputs from an existing TSRawData, or else from the values stored by ManualMeasurePrmIO. DoWork
 * moves the inputs back into TSRawData and the registry. When the current station is set up and
 * the angle settings aim horizontal angle zero at the backsight, GetHAAngle shifts the horizontal
 * angle by the station's backsight angle: it adds that angle on the way into TSRawData and removes
 * it on the way back to the screen.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// マニュアル測定 画面
    /// </summary>
    public class ManualMeasureView : Common.BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        public ManualMeasureView(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            Initialize();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<Common.BaseViewObject>();

            ViewTitle = Properties.Resources.ViewTitle_ManualMeasure;

            ViewHorizontal = new Common.ViewAngle();
            ViewHorizontal.TextMain = Properties.Resources.CommonAngle_HA;

            ViewVertical = new Common.ViewAngle();
            ViewVertical.TextMain = Properties.Resources.CommonAngle_VA;

            // Vertical is added before horizontal, so it comes first in ViewList; the target
            // height view created below is not put in the list.
            ViewList.Add(ViewVertical);
            ViewList.Add(ViewHorizontal);

            ViewSlopeDistance = new Common.ViewDistance();
            ViewSlopeDistance.TextMain = Properties.Resources.CommonDistance_SD;
            // Lets the slope distance be left empty, so a record can hold angles without a
            // distance.
            ViewSlopeDistance.AcceptEmpty = true;

            ViewList.Add(ViewSlopeDistance);

            ViewHeightTarget = new Common.ViewDistance();

            TSRawData = new TSRawData();
        }

        /// <summary>
        /// 水平角ビュー
        /// </summary>
        public Common.ViewAngle ViewHorizontal { get; private set; }

        /// <summary>
        /// 鉛直角ビュー
        /// </summary>
        public Common.ViewAngle ViewVertical { get; private set; }

        /// <summary>
        /// 斜距離ビュー
        /// </summary>
        public Common.ViewDistance ViewSlopeDistance { get; private set; }

        /// <summary>
        /// ターゲット高ビュー
        /// </summary>
        public Common.ViewDistance ViewHeightTarget { get; private set; }
        /// <summary>
        /// 引数データ
        /// </summary> 
        public TSRawData TSRawData { get; set; }       
        /// <summary>
        /// データ管理
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// ２度読み、３度読み処理
        /// </summary>
        public bool DoWork()
        {
            Common.Angle haAngle = GetHAAngle(this.DataCenter.CurrentStation, true, ViewHorizontal.Item);
            // The timestamp is taken in UTC at save time; TSRawData gets the shifted horizontal
            // angle, while the registry below keeps the unshifted screen value.
            TSRawData.SetData(haAngle, ViewVertical.Item, ViewSlopeDistance.Item, ViewHeightTarget.Item, DateTime.UtcNow);

            ManualMeasurePrmIO manualMeasurePrmIO = new ManualMeasurePrmIO();
            // Reading before assigning keeps the stored target height, because only three of the
            // four values are replaced before Write.
            manualMeasurePrmIO.Read();
            manualMeasurePrmIO.Horizontal = ViewHorizontal.Item;
            manualMeasurePrmIO.Vertical = ViewVertical.Item;
            manualMeasurePrmIO.SlopeDistance = ViewSlopeDistance.Item;
            manualMeasurePrmIO.Write();

            // Always reports success.
            return true;

        }

        /// <summary>
        /// 表示データ取得
        /// </summary>
        public override void OnInitialzeView()
        {
            var rawData = this.TSRawData;
            // A record with a horizontal angle takes priority over the remembered values; its
            // angle is shifted back with mode false so the screen shows the value as it was
            // entered.
            if (rawData != null && rawData.HorizontalAngle.HasValue)
            {
                ViewHorizontal.Item = GetHAAngle(this.DataCenter.CurrentStation, false, rawData.HorizontalAngle);
                ViewVertical.Item = rawData.VerticalAngle;
                ViewSlopeDistance.Item = rawData.SlopeDistance;
            }
            else
            {
                ManualMeasurePrmIO manualMeasurePrmIO = new ManualMeasurePrmIO();
                manualMeasurePrmIO.Read();
                ViewHorizontal.Item = manualMeasurePrmIO.Horizontal;
                ViewVertical.Item = manualMeasurePrmIO.Vertical;
                ViewSlopeDistance.Item = manualMeasurePrmIO.SlopeDistance;
            }
        }

        /// <summary>
        /// 水平角を計算する
        /// </summary>
        /// <param name="station">局設置画面</param>
        /// <param name="mode">計算モード true:計測値からHAを求める、false:引数のHAから計測値を求める</param>
        /// <param name="haAngle">Horizontal Angle 水平角</param>
        private static Common.Angle GetHAAngle(Station station, bool mode, Common.Angle haAngle)
        {
            if (!(station == null) && station.SetupDone && IsHA0BackSight)
            {
                // Example: entered 10, backsight 30; mode true gives 40, and mode false on 40
                // gives 10 again, so the two directions undo each other before Normalization.
                Common.Angle sign = (Common.Angle)(mode ? 1d : -1d);
                haAngle = (haAngle + (sign * station.BackSightAngle)).Normalization();
            }

            return haAngle;
        }
        /// <summary>
        /// 角度画面の機械点を後視に向けるがONの場合にTrue 
        /// </summary>
        private static bool IsHA0BackSight
        {
            get
            {
                // Reads the angle settings on every access, so a change there takes effect on the
                // next conversion without reopening this screen.
                AnglePrmIO anglePrmIO = new AnglePrmIO();
                anglePrmIO.Read();
                return anglePrmIO.H0Direction == AngleH0Direction.BackSight;
            }
        }
    }
}
