/*
 * Holds the shared data objects for the measured-data editing screens and creates each screen on
 * request. Each screen gets the same data instance, so related screens, such as a list and its
 * detail view, read and write one common state. Initialize must run before the basic measurement
 * and cross-section getters, because until then those data properties are null and each new view
 * would receive null. Form control screens use the road plan and form control data kept by the
 * base logic. The regional map calculation screen depends on the RegioData created by the regional
 * map getter.
 */
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 計測データ編集ロジック
    /// </summary>
    public class DataEditLogic : BaseFormCtrlLogic
    {
        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public DataEditLogic(DataCenter dataCenter) : base(dataCenter) { }

        #endregion
        #region Property
        /// <summary>基本計測点データ(測点一覧)</summary>
        private DataEditBasicMeasureStationData DataEditBasicMeasureStationData { get; set; }

        /// <summary>基本計測点データ</summary>
        private DataEditBasicMeasureData DataEditBasicMeasureData { get; set; }

        /// <summary>横断データ</summary>
        public DataEditXSecionData DataEditXSecionData { get; set; }

        /// <summary>
        /// Created in Initialize and shared by the four width data screens.
        /// </summary>
        public XSecWidthEditData XSecEditData { get; set; }
        #endregion

        #region Method
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Each call replaces all four data objects, so views created earlier keep the old
            // instances.
            this.DataEditBasicMeasureStationData = new DataEditBasicMeasureStationData(this.DataCenter);
            this.DataEditBasicMeasureData = new DataEditBasicMeasureData(this.DataCenter);
            this.DataEditXSecionData = new DataEditXSecionData(this.DataCenter);
            this.XSecEditData = new XSecWidthEditData(this.DataCenter);

        }
        /// <summary>
        /// 観測点データ一覧ビューを取得する
        /// </summary>
        /// <return>観測点データ一覧ビュー</return>
        public DataEditBasicMeasureStationListView GetDataEditBasicMeasureStationListView()
        {
            // The station list and the station detail views share one
            // DataEditBasicMeasureStationData.
            return new DataEditBasicMeasureStationListView(this.DataCenter, this.DataEditBasicMeasureStationData);
        }

        /// <summary>
        /// 観測点データ詳細ビューを取得する
        /// </summary>
        /// <return>観測点データ詳細ビュー</return>
        public DataEditBasicMeasureStationDetailView GetDataEditBasicMeasureStationDetailView()
        {
            return new DataEditBasicMeasureStationDetailView(this.DataCenter, this.DataEditBasicMeasureStationData);
        }
        /// <summary>
        /// 計測データ一覧ビューを取得する(TS用)
        /// </summary>
        /// <param name="stationID">測点ID</param>
        /// <return>計測データ一覧ビュー</return>
        public DataEditBasicMeasureListTSView GetDataEditBasicMeasureListView(int stationID)
        {
            // The TS list, the GNSS list and the detail view all receive the same
            // DataEditBasicMeasureData; only the TS list is tied to a station ID.
            return new DataEditBasicMeasureListTSView(this.DataCenter, this.DataEditBasicMeasureData, stationID);
        }
        /// <summary>
        /// 計測データ一覧ビューを取得する(GNSS用)
        /// </summary>
        /// <return>計測データ一覧ビュー</return>
        public DataEditBasicMeasureListGNSSView GetDataEditBasicMeasureListGNSSView()
        {
            return new DataEditBasicMeasureListGNSSView(this.DataCenter, this.DataEditBasicMeasureData);
        }

        /// <summary>
        /// 計測データ詳細ビューを取得する
        /// </summary>
        /// <return>計測データ詳細ビュー</return>
        public DataEditBasicMeasureDetailView GetDataEditBasicMeasureDetailView()
        {
            return new DataEditBasicMeasureDetailView(this.DataCenter, this.DataEditBasicMeasureData);
        }

        #region 出来形管理
        /// <summary>
        /// サーベイ　横断選択方法一覧ビューを取得する
        /// </summary>
        public SurveyFormCtrlXSectionSelectListView GetSurveyFormCtrlXSectionSelectListView()
        {
            return new SurveyFormCtrlXSectionSelectListView(this.DataCenter, this.RoadPlanXSectionData);
        }

        /// <summary>
        /// サーベイ　横断選択地図Viewを取得する
        /// </summary>
        public SurveyFormCtrlXSectionSelectMapView GetSurveyFormCtrlXSectionSelectMapView()
        {
            return new SurveyFormCtrlXSectionSelectMapView(this.DataCenter, this.RoadPlanXSectionData);
        }

        /// <summary>
        /// サーベイ　入力ビューを取得する
        /// </summary>
        public DataEditFormCtrlInputView GetDataEditFormCtrlInputView()
        {
            DataEditFormCtrlInputView retView =
                new DataEditFormCtrlInputView(this.DataCenter, this.RoadPlanXSectionData, this.FormCtrlData);

            // Runs after the constructor has selected its first worker type, so the logic's
            // current control object, cross-section type and worker type are pushed into the view
            // last. FormCtrlData must not be null here.
            retView.SetData(this.FormCtrlData.FormCtrlControl, this.XSectionType, this.WorkerType);

            return retView;
        }

        /// <summary>
        /// 編集-横断選択方法ビューを取得する
        /// </summary>
        public DataEditFormCtrlXSectionUserSelectView GetDataEditFormCtrlUserXSectionView()
        {
            return new DataEditFormCtrlXSectionUserSelectView(this.DataCenter, this.FormCtrlData);
        }

        /// <summary>
        /// 編集-検査記録記入ビューを取得する
        /// </summary>
        public DataEditFormCtrlUserRecordView GetEditFormCtrlUserRecordView()
        {
            // The record views receive only the data center; no shared data object is passed.
            return new DataEditFormCtrlUserRecordView(this.DataCenter);
        }

        /// <summary>
        /// 編集-検査記録ビューを取得する
        /// </summary>
        public DataEditFormCtrlRecordView GetEditFormCtrlRecordView()
        {
            return new DataEditFormCtrlRecordView(this.DataCenter);
        }

        /// <summary>
        /// Replaced each time the regional map view is created, and read by the calculation view.
        /// </summary>
        private RegioData RegioData { get; set; }

        /// <summary>
        /// 出来形管理　地域展開図作成　入力地図画面を生成
        /// </summary>
        public DataEditFormCtrlRegioMapView GetDataEditFormCtrlRegioMapView()
        {
            // Because each map screen gets a new RegioData, values from an earlier regional map
            // session are not carried over.
            this.RegioData = new RegioData();
            return new DataEditFormCtrlRegioMapView(this.DataCenter, this.RegioData);
        }

        /// <summary>
        /// 出来形管理　地域展開図作成　入力画面を生成
        /// </summary>
        public DataEditFormCtrlRegioMapCalcView GetDataEditFormCtrlRegioMapCalcView()
        {
            // Passes the RegioData created by the most recent GetDataEditFormCtrlRegioMapView
            // call; before any such call it is null.
            return new DataEditFormCtrlRegioMapCalcView(this.DataCenter, this.RegioData);
        }
        #endregion
        #region 追加盛土調査
        public DataEditXSecRoadXSecManagerListView GetDataEditXSecRoadXSecManagerListView()
        {
            // The road cross-section screens share DataEditXSecionData, so state set on one of
            // them is seen by the others.
            return new DataEditXSecRoadXSecManagerListView(this.DataCenter, this.DataEditXSecionData);
        }

        /// <summary>
        /// 横断地図表示画面を生成
        /// </summary>
        public DataEditXSecRoadXSecMapView GetDataEditXSecRoadXSecMapView()
        {
            // Passes null as the second argument. SelectedRoadData is read when this method is
            // called, so the screen gets whichever road data is selected at that moment.
            return new DataEditXSecRoadXSecMapView(this.DataCenter, null, this.DataEditXSecionData.SelectedRoadData);
        }

        /// <summary>
        /// 出来形　計測選択画面を画面を生成
        /// </summary>
        public DataEditXSecRoadDataManagerSurveyView GetDataEditXSecRoadDataManagerSurveyView()
        {
            return new DataEditXSecRoadDataManagerSurveyView(this.DataCenter, this.DataEditXSecionData);
        }

        /// <summary>
        /// 出来形　計測結果画面を画面を生成
        /// </summary>
        public DataEditXSecRoadDataManagerResultView GetDataEditXSecRoadDataManagerResultView()
        {
            return new DataEditXSecRoadDataManagerResultView(this.DataCenter, this.DataEditXSecionData);
        }

        public DataEditXSecRoadDataManagerMapView GetDataEditXSecRoadDataManagerMapView()
        {
            // Like the map view above, this screen gets only the currently selected road data, not
            // the shared data object.
            return new DataEditXSecRoadDataManagerMapView(this.DataCenter, this.DataEditXSecionData.SelectedRoadData);
        }

        public DataEditXSecRoadDataEditDetailView GetDataEditXSecRoadDataEditDetailView()
        {
            return new DataEditXSecRoadDataEditDetailView(this.DataCenter, this.DataEditXSecionData);
        }
        #endregion

        #region 工事基準／出来形検査
        /// <summary>
        /// 出来形　計測選択画面を画面を生成
        /// </summary>
        public DataEditXSecWidthDataManagerSurveyView GetDataEditXSecWidthDataManagerSurveyView()
        {
            // All the width data screens share XSecEditData.
            return new DataEditXSecWidthDataManagerSurveyView(this.DataCenter, this.XSecEditData);
        }

        /// <summary>
        /// 出来形　計測結果画面を画面を生成
        /// </summary>
        public DataEditXSecWidthDataManagerResultView GetDataEditXSecWidthDataManagerResultView()
        {
            return new DataEditXSecWidthDataManagerResultView(this.DataCenter, this.XSecEditData);
        }

        /// <summary>
        /// 出来形　詳細設定画面を生成
        /// </summary>
        public DataEditXSecWidthDataEditDetailView GetDataEditXSecWidthDataEditDetailView()
        {
            return new DataEditXSecWidthDataEditDetailView(this.DataCenter, this.XSecEditData);
        }

        /// <summary>
        /// 出来形　計測点設定画面を生成
        /// </summary>
        public DataEditXSecWidthDataEditPntView GetDataEditXSecWidthDataEditPntView()
        {
            return new DataEditXSecWidthDataEditPntView(this.DataCenter, this.XSecEditData);
        }

        #endregion
        #endregion
    }
}
