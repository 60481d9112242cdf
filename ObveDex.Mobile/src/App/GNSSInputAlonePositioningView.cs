/*
 * Shows a GNSS single-point position as read-only latitude, longitude and height, and turns it
 * into a SurveyCoordinate. SetData fills the views from GNSSRawData. Height is the WGS ellipsoidal
 * height when the job has no geoid file; otherwise it is ellipsoidal height minus geoid height.
 * DoWork then builds InputCoord from whatever the views currently show. The antenna height is read
 * from the stored GNSS settings once, when the screen is built.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GPS一人測量入力画面アクセサ
    /// </summary>
    public class GNSSInputAlonePositioningView : BaseReferencePositionView
    {
        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GNSSInputAlonePositioningView(DataCenter dataCenter)
        {
            // DataCenter must be set before Initialize, which reads the job's geoid file path.
            DataCenter = dataCenter;
            Initialize();
        }

        /// <summary>
        /// 初期化完了処理
        /// </summary>
        private void Initialize()
        {
            // ビュー・リストの作成
            ViewList = new List<BaseViewObject>();
            // タイトルの設定
            ViewTitle = Properties.Resources.CommonGNSS_SolutionTypeDifferential;
            // ビューのタイプ
            LayoutType = LayoutType.Normal;

            // ---緯度---
            ViewLatitude = new ViewAngle();
            ViewLatitude.IsLatLon = true;
            ViewLatitude.TextMain = Properties.Resources.Items_Lat;
            // Fields start at zero and are read-only; only SetData or ClearItems change them.
            ViewLatitude.Item = (Angle)0d;
            ViewLatitude.Editable = false;
            ViewList.Add(ViewLatitude);

            // ---経度---
            ViewLongitude = new ViewAngle();
            ViewLongitude.IsLatLon = true;
            ViewLongitude.TextMain = Properties.Resources.Items_Lon;
            ViewLongitude.Item = (Angle)0d;
            ViewLongitude.Editable = false;
            ViewList.Add(ViewLongitude);

            // ---高さ---
            MeasureSettingGNSSPrmIO prm;
            string rpth = DataCenter.JobInfo.GeoidFilePath;

            ViewHeight = new ViewDistance();
            // The label follows the same rule as SetHeight: no geoid path means WGS height,
            // otherwise elevation.
            ViewHeight.TextMain = string.IsNullOrEmpty(rpth) ? Properties.Resources.Items_WgsHgt : Properties.Resources.CommonDetail_Elevation;
            ViewHeight.Item = (Distance)0d;
            // Display range is limited to ±9999.99.
            ViewHeight.Max = (Distance)9999.99;
            ViewHeight.Min = (Distance)(-9999.99);
            ViewHeight.Editable = false;
            ViewList.Add(ViewHeight);

            // 設定値初期化
            prm = new MeasureSettingGNSSPrmIO();
            prm.Read();
            // Read once, so later changes to the GNSS settings are not reflected on this instance.
            AntennaTotalHeight = prm.AntennaTotalHeight;
        }
        #endregion

        #region property
        /// <summary>
        /// 入力座標
        /// </summary>
        public SurveyCoordinate InputCoord { get; private set; }

        /// <summary>
        /// プロジェクトデータ
        /// </summary>
        public DataCenter DataCenter { get; private set; }

        public Distance AntennaTotalHeight { get; private set; }

        /// <summary>
        /// 点名
        /// </summary>
        public ViewString ViewPointName { get; private set; }
        /// <summary>
        /// 緯度
        /// </summary>
        public ViewAngle ViewLatitude { get; private set; }
        /// <summary>
        /// 経度
        /// </summary>
        public ViewAngle ViewLongitude { get; private set; }
        /// <summary>
        /// 標高
        /// </summary>
        public ViewDistance ViewHeight { get; private set; }

        #endregion

        #region public method

        /// <summary>
        /// 測定データの設定
        /// </summary>
        /// <param name="gnssRawData">測定データ</param>
        public void SetData(GNSSRawData gnssRawData)
        {
            // A null measurement is ignored and the previous values stay on screen.
            if (gnssRawData == null) { return; }

            // 緯度
            ViewLatitude.Item = gnssRawData.PositionLatitude;
            // 経度
            ViewLongitude.Item = gnssRawData.PositionLongitude;
            // 標高
            SetHeight(gnssRawData);
        }

        #endregion

        #region abstraction
        /// <summary>
        /// ビュー初期設定処理
        /// </summary>
        public override void OnInitialzeView()
        {
        }
        
        /// <summary>
        /// ビュー取得処理
        /// </summary>
        public override void OnGetViewData()
        {
        }
        #endregion

        /// <summary>
        ///  入力座標の作成
        /// </summary>
        /// <returns></returns>
		public bool DoWork()
		{ if (InputCoord != null)
				{
					InputCoord = null;
				}

				// A new coordinate is built from the displayed values on every call, with a fixed
				// point name and the single-point data source.
				InputCoord = new SurveyCoordinate((double)ViewLatitude.Item, (double)ViewLongitude.Item, (double)ViewHeight.Item, "<単独測位>");
				InputCoord.DataSource = SurveyCoordinate.DataSourceT.GnssAlonePositioning;
				return true;
		}

        /// <summary>
        /// 入力データクリアー
        /// </summary>
        private void ClearItems()
        {
            // 点名の自動インクリメント
            NamePrmIO nnpPrm = new NamePrmIO();
            nnpPrm.Read();
            string pointName = ViewPointName.Item;
            // The next point name is derived from the current one using the configured increment.
            ViewPointName.Item = ObveDex.Mobile.Common.PointNameUtility.IncrementPointName(pointName, nnpPrm.Increment);

            // 新しい値でクリアー
            ViewLatitude.Item = Angle.DataEmpty;
            ViewLongitude.Item = Angle.DataEmpty;
            ViewHeight.Item = Distance.DataEmpty;
        }

        /// <summary>
        /// 標高の設定
        /// </summary>
        /// <param name="gnssRawData">測定データ</param>
        private void SetHeight(GNSSRawData gnssRawData)
        {
            if (gnssRawData == null) { return; }
            string rpth = DataCenter.JobInfo.GeoidFilePath;

            // ジオイド補正が設定されていない場合は、選択できないので、
            // WGS高をそのまま標高にセット
            if (string.IsNullOrEmpty(rpth))
            {
                // With no geoid file, the WGS ellipsoidal height is shown as is.
                ViewHeight.Item = gnssRawData.PositionWgsHgt;
                return;
            }

            // ジオイド補正する場合
            double geoidHgt = 0;
            // If the geoid lookup fails, the field is left empty rather than showing the WGS
            // height as elevation.
            if (!CoordinateManager.GetInstance().GetGeoidHeight((double)gnssRawData.PositionLatitude, (double)gnssRawData.PositionLongitude, out geoidHgt, rpth))
            {
                ViewHeight.Item = Distance.DataEmpty;
                return;
            }
            // WGS楕円体高 - ジオイド高の計算　標高 = WGS楕円体高 - ジオイド高
            ViewHeight.Item = gnssRawData.PositionWgsHgt - (Distance)geoidHgt;
        }
    }
}
