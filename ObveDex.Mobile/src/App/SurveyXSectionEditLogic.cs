/*
 * Factory and shared state for the cross-section and stake screens. The constructor builds one
 * XSecWidthManageData and one XSecWidthData from the given DataCenter. Every Get...View method
 * passes those same two instances, with the DataCenter and any instrument objects where needed, to
 * a newly built screen. Screens created from one logic object therefore receive the same data
 * objects. The manager screens receive XSecManageData, and the stake measuring, station and
 * point-type screens receive XSecData. XSectionDisplayType records which screen is meant.
 * SetXSectionManageType changes the manage type on the shared manager data.
 */
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 断面(TS)・杭(GNSS)単体logicクラス
    /// </summary>
    public class SurveyXSectionEditLogic
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public SurveyXSectionEditLogic(DataCenter dataCenter)
            : base()
        {
            //// データ結合  
            this.DataCenter = dataCenter;
            // Both data objects are created once here, and each getter passes these same instances
            // instead of building new ones.
            this.XSecManageData = new XSecWidthManageData(this.DataCenter);
            this.XSecData       = new XSecWidthData(this.DataCenter);
        }

        /// <summary>
        /// 断面・杭の表示タイプ
        /// </summary>
        public SurveyXSectionDisplayType XSectionDisplayType { get; set; }

        /// <summary>
        /// 断面・杭の表示の種類
        /// </summary>
        public enum SurveyXSectionDisplayType
        {
            /// <summary>
            /// 未設定(初期値)
            /// </summary>
            None,
            /// <summary>
            /// 断面形状の編集
            /// </summary>
            DataEditXSecWidthXSecManagerEditTabFragment,
            /// <summary>
            /// 杭　観測点
            /// </summary>
            SurveyXSectionWidthStationBSTabFragment,
            /// <summary>
            /// 断面 断面形状管理画面
            /// </summary>
            DataEditXSecWidthXSecManagerFragment,
            /// <summary>
            /// 断面　通常点パラメータタブ
            /// </summary>
            SurveyXSectionWidthNormalPrmTabFragment,
            /// <summary>
            /// 断面　最初の点パラメータタブ
            /// </summary>
            SurveyXSectionWidthFirstPrmTabFragment,
            // Names the Android screens use, as aliases of the screen each one opens from the
            // manager list (DataEditXSecWidthXSecManagerFragment.OnResume).
            Main = DataEditXSecWidthXSecManagerFragment,
            /// <summary>
            /// Alias names share the numeric value of the screen they point to. Main, View, Normal
            /// and FS_2WIDTH all equal DataEditXSecWidthXSecManagerFragment, which is 3. A
            /// comparison or switch therefore cannot tell them apart, and converting the value to a
            /// string may give any of the names.
            /// </summary>
            View = DataEditXSecWidthXSecManagerFragment,
            Normal = DataEditXSecWidthXSecManagerFragment,
            /// <summary>
            /// Station, XS_BS_BM and SettingCalibration all equal
            /// SurveyXSectionWidthStationBSTabFragment, which is 2.
            /// </summary>
            Station = SurveyXSectionWidthStationBSTabFragment,
            /// <summary>
            /// XS_BS and SetInterval both equal SurveyXSectionWidthFirstPrmTabFragment, which is 5.
            /// </summary>
            XS_BS = SurveyXSectionWidthFirstPrmTabFragment,
            XS_BS_BM = SurveyXSectionWidthStationBSTabFragment,
            /// <summary>
            /// FS_WIDTH and SettingHeight both equal SurveyXSectionWidthNormalPrmTabFragment, which
            /// is 4.
            /// </summary>
            FS_WIDTH = SurveyXSectionWidthNormalPrmTabFragment,
            FS_2WIDTH = DataEditXSecWidthXSecManagerFragment,
            SetInterval = SurveyXSectionWidthFirstPrmTabFragment,
            SettingHeight = SurveyXSectionWidthNormalPrmTabFragment,
            SettingCalibration = SurveyXSectionWidthStationBSTabFragment,
            /// <summary>
            /// XSectionManageListEdit is the only alias of
            /// DataEditXSecWidthXSecManagerEditTabFragment, which is 1. None, at 0, has no alias.
            /// </summary>
            XSectionManageListEdit = DataEditXSecWidthXSecManagerEditTabFragment,
        }

        #region プロパティ

        /// <summary>
        /// データセンター
        /// </summary>
        protected DataCenter DataCenter { get; private set; }

        /// <summary>
        /// 断面管理データの取得
        /// </summary>
        public XSecWidthManageData XSecManageData { get; set; }

        /// <summary>
        /// 断面表示データの取得、設定をする
        /// </summary>
        public XSecWidthData XSecData { get; set; }
        #endregion

        #region 断面・杭メニュー

        #region データ編集

        #region メニューFragment
        /// <summary>
        /// 断面・杭　データ編集画面
        /// </summary>
        /// <returns>フラグメント</returns>
        public DataEditXSecWidthXSecManagerView GetDataEditXSecWidthXSecManagerView()
        {
            // Each call builds a new screen. Nothing is cached, so a caller that needs the same
            // screen again must keep its own reference.
            return new DataEditXSecWidthXSecManagerView(this.DataCenter, this.XSecManageData);
        }
        #endregion

        #region 断面形状管理管理メニューFragment
        /// <summary>
        /// 断面　形状管理画面
        /// </summary>
        /// <returns>フラグメント</returns>
        public DataEditXSecWidthXSecManagerEditXSectionView GetDataEditXSecWidthXSecManagerEditXSectionView()
        {
            return new DataEditXSecWidthXSecManagerEditXSectionView(this.DataCenter, this.XSecManageData);
        }
        #endregion

        #region 断面天気状況編集
        /// <summary>
        /// 断面　天気状況
        /// </summary>
        /// <returns>フラグメント</returns>
        public DataEditXSecWidthXSecManagerEditWeatherView GetDataEditXSecWidthXSecManagerEditWeatherView()
        {
            // The weather and survey-info screens receive only the manager data and no DataCenter.
            return new DataEditXSecWidthXSecManagerEditWeatherView(this.XSecManageData);
        }
        #endregion

        #region 断面測量情報編集
        /// <summary>
        /// 断面　測量情報画面
        /// </summary>
        /// <returns>フラグメント</returns>
        public DataEditXSecWidthXSecManagerEditInfoView GetDataEditXSecWidthXSecManagerEditInfoView()
        {
             return new DataEditXSecWidthXSecManagerEditInfoView(this.XSecManageData);
        }
        #endregion
       
        #endregion

        #region 杭編集

        #region 観測点
        /// <summary>
        /// 杭の観測点・バックタブから呼び出される
        /// 基準観測点ではない場合
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthStationHeightView GetSurveyXSectionWidthStationHeightView()
        {
            // The station-height screen receives only XSecData. The backsight station screen below
            // also receives the DataCenter.
            return new SurveyXSectionWidthStationHeightView(this.XSecData);
        }
        #endregion

        #region 基準点
        /// <summary>
        /// 杭の観測点の基準観測点ではない場合
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthStationBSView GetSurveyXSectionWidthStationBSView()
        {
            return new SurveyXSectionWidthStationBSView(this.DataCenter, this.XSecData);
        }
        #endregion

        #region BM計測
        /// <summary>
        /// TS計測画面
        /// </summary>
        /// <param name="tsControl">TS計測器コントロール</param>
        /// <param name="targetSet">TSパラメーター</param>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthMeasureBMView GetSurveyXSectionWidthMeasureBMView(ObveDex.Mobile.Communications.TSControl tsControl, TargetSetData targetSet)
        {
            // The BM, BS and FS measuring screens receive the caller's TS controller and target
            // settings together with the shared XSecData.
            return new SurveyXSectionWidthMeasureBMView(this.DataCenter, tsControl, targetSet, this.XSecData);
        }
        #endregion

        #region BS計測
        /// <summary>
        /// GNSS計測の杭の観測点
        /// </summary>
        /// <param name="tsControl">TS計測器コントロール</param>
        /// <param name="targetSet">TSパラメーター</param>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthMeasureBSView GetSurveyXSectionWidthMeasureBSView(ObveDex.Mobile.Communications.TSControl tsControl, TargetSetData targetSet)
        {
            return new SurveyXSectionWidthMeasureBSView(this.DataCenter, tsControl, targetSet, this.XSecData);
        }
        #endregion

        #region 機械点選択リスト
        /// <summary>
        /// 杭 機械点選択リスト画面
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthTPSelectListView GetSurveyXSectionWidthTPSelectListView()
        {
            // The list and map screens for choosing the instrument point both work on the same
            // XSecData, so a choice made in one is made on the object the other also holds.
            return new SurveyXSectionWidthTPSelectListView(this.XSecData);
        }
        #endregion

        #region 機械点地図
        /// <summary>
        /// 杭 機械点地図画面
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthTPSelectMapView GetSurveyXSectionWidthTPSelectMapView()
        {
            return new SurveyXSectionWidthTPSelectMapView(this.DataCenter, this.XSecData);
        }
        #endregion

        #region 最初の点(杭用)
        /// <summary>
        /// 杭　最初の点測量パラメータ
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthPointTypeFirstView GetSurveyXSectionWidthPointTypeFirstView()
        {
            return new SurveyXSectionWidthPointTypeFirstView(this.XSecData);
        }
        #endregion
        #region 普通の点(杭用)
        /// <summary>
        /// 杭　通常点測量パラメータ
        /// </summary>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthPointTypeNormalView GetSurveyXSectionWidthPointTypeNormalView()
        {
            return new SurveyXSectionWidthPointTypeNormalView(this.XSecData);
        }
        #endregion

        #region セット済み測量機器
        /// <summary>
        /// 断面杭ポール管理
        /// </summary>
        /// <param name="flag">false:通常点 true:最初の点</param>
        /// <param name="addOptionMenu">オプションメニューの追加有無</param>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthPoleManageView GetSurveyXSectionWidthPoleManageView(bool flag, bool addOptionMenu)
        {
            // The flag and addOptionMenu values are passed to the pole management screen
            // unchanged.
            return new SurveyXSectionWidthPoleManageView(this.DataCenter, this.XSecData, flag, addOptionMenu);
        }
        #endregion
        #region FS測定
        /// <summary>
        /// 杭　通常点or最初の点を指定できるようになっている
        /// 以前作った画面を流用している
        /// </summary>
        /// <param name="tsControl">TS計測器コントロール</param>
        /// <param name="targetSet">TSパラメーター</param>
        /// <param name="isFirst">最初の点の可否</param>
        /// <returns>フラグメント</returns>
        public SurveyXSectionWidthMeasureFSView GetSurveyXSectionWidthMeasureFSView(ObveDex.Mobile.Communications.TSControl tsControl, TargetSetData targetSet, bool isFirst)
        {
            // isFirst selects whether the FS screen measures the first point or a normal point,
            // with the same XSecData either way.
            return new SurveyXSectionWidthMeasureFSView(this.DataCenter, tsControl, targetSet, this.XSecData, isFirst);
        }
        #endregion

        #endregion
        #endregion

        #region Logic

        /// <summary>
        /// 断面管理XSectionManageTypeを入れ替える
        /// </summary>
        /// <param name="type">XSectionManageType</param>
        public void SetXSectionManageType(XSectionManageType type)
        {
            // This changes the type on the manager data instance that every manager-screen getter
            // passes on.
            this.XSecManageData.XSectionManageType = type;
        }
        #endregion
    }
}
