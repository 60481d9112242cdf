/*
 * Base view for a 3D width (offset) measurement with a total station. It holds the subclass's
 * width data and its own station setup. The constructor stores the width data and then builds the
 * station, so subclasses find both ready. Each subclass supplies DoWork for the confirm button.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測線オフセット（幅）観測View
    /// </summary>
    public abstract class BaseSurveyXSectionWidthMeasureView : BaseStationSetupMeasureView
    {
        #region ビュー定義

        /// <summary>
        /// ビューの初期化
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsControl">TS通信コントロール</param>
        /// <param name="targetSet">ターゲットセットデータ</param>
        /// <param name="xSecData">幅入力データ</param>
        public BaseSurveyXSectionWidthMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, XSecWidthData xSecData)
            : base(dataCenter, tsControl, targetSet)
        {
            //データ
            XSecData = xSecData;

            // The station is built after XSecData is stored, so subclasses see both set once the
            // constructor returns.
            InitalStationSetup();
        }

        /// <summary>
        /// ビューを初期化します
        /// </summary>	
        private void InitalStationSetup()
        {
            //ステーションセットアップ
            Station = new Station();
            // A fresh Station is filled from the current station through Copy, so this view works
            // on its own Station object.
            Station.Copy(DataCenter.CurrentStation);
            // Without a finished setup, the instrument is placed at the origin (0,0,0) with height
            // 0, so calculations still have an instrument point and height.
            if (Station.SetupDone == false)
            {
                // セットアップデータが入っていない場合は、器械点を原点、器械高を0とする
                Station.SetInstrumentCoordinate(new Coordinate(0.0, 0.0, 0.0));
                Station.SetInstrumentHeight((Distance)0.0);
            }
        }

        #endregion
      
        #region プロパティ

        /// <summary>
        /// 観測の次元（2D,3D）
        /// </summary>
        public override Dimention Dimention
        {
            get
            {
                // Fixed to 3D for every view of this kind.
                return Dimention.Dimention_3D;
            }
        }

        /// <summary>
        /// データ定義
        /// </summary>
        protected XSecWidthData XSecData { get; set; }

        /// <summary>
        /// 後視ボタン
        /// </summary>
        public override bool InitialButtonOKEnabled
        {
            get
            {
                // Always disabled in this view.
                return false;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 決定ボタンを押下時処理
        /// </summary>
        public abstract void DoWork();

        #endregion
    }
}
