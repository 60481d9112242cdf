/*
 * Holds the state of one control-point setup job and creates the screens that work on it.
 * BaseFormCtrlLogic keeps the data center and builds one RoadPlanXSectionData and one FormCtrlData
 * per instance. Its XSection, ComposedPoint, XSectionType, WorkerType and ItemType properties read
 * and write straight through to that FormCtrlData. SurveyFormCtrlLogic builds a new view on each
 * Get call and hands every view the same FormCtrlData reference, so values set in an input view
 * are what the record and measurement views see.
 */
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基準点設置（基礎）処理基底クラス
    /// </summary>
    public class BaseFormCtrlLogic
    {
        #region プロパティ

        /// <summary> データ管理センター </summary>
        protected DataCenter DataCenter { get; private set; }

        /// <summary> 路線平面図関連データ管理 </summary>
        public RoadPlanXSectionData RoadPlanXSectionData { get; set; }

        /// <summary> 設置作業中データ </summary>
        public FormCtrlData FormCtrlData { get; set; }

        /// <summary> 観測点データセット定義 </summary>
        public List<FormCtrlSetup.TargetData> TargetDataList { get; set; }

        /// <summary> 再描画フラグ </summary>
        public bool ReDraw { get; set; }
        /// <inheritdoc cref="FormCtrlData.XSection"/>
        public XSection XSection { get => FormCtrlData.XSection; set => FormCtrlData.XSection = value; }

        /// <inheritdoc cref="FormCtrlComposedPointData.ComposedPoint"/>
        public ComposedPoint ComposedPoint { get => FormCtrlData.ComposedPoint.GetComposedPoint(); set => FormCtrlData.ComposedPoint.SetComposedPoint(value); }
        /// <inheritdoc cref="FormCtrlData.XSectionType"/>
        public FormCtrlSetup.FormCtrlXSectionType XSectionType { get => FormCtrlData.XSectionType; set => FormCtrlData.XSectionType = value; }
        /// <inheritdoc cref="FormCtrlData.WorkerType"/>
        public FormControlMeasurePoint.MeasureSectionType WorkerType { get => FormCtrlData.WorkerType; set => FormCtrlData.WorkerType = value; }
        /// <inheritdoc cref="FormCtrlData.ItemType"/>
        public DBManager.FormCtrlItemType ItemType { get => FormCtrlData.ItemType; set => FormCtrlData.ItemType = value; }
        #endregion
        #region コンストラクタ

        /// <summary>
        /// 基準点設置（基礎）処理
        /// </summary>
        /// <param name="dataCenter">データ管理センター</param>
        public BaseFormCtrlLogic(DataCenter dataCenter)
        {
            // The logic object creates both data objects at construction, so the pass-through
            // properties have a FormCtrlData to work on; if FormCtrlData is later set to null,
            // each of them throws NullReferenceException.
            DataCenter = dataCenter;
            RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
            FormCtrlData = new FormCtrlData(dataCenter);
        }
        #endregion


    }
    /// <summary>
    /// Adds only factory methods; it keeps no state beyond what BaseFormCtrlLogic holds.
    /// </summary>
    public class SurveyFormCtrlLogic : BaseFormCtrlLogic
    {
        #region コンストラクタ
        public SurveyFormCtrlLogic(DataCenter dataCenter)
            : base(dataCenter)
        {

        }
        #endregion

        /// <summary>
        /// 基準点設置路線／平面図の路線検索画面（一覧検索）クラスを生成します。
        /// </summary>
        /// <returns>路線検索画面（一覧検索）クラス</returns>
        public SurveyFormCtrlXSectionSelectListView GetSurveyFormCtrlXSectionSelectListView()
        {
            // The list and map select views receive the same RoadPlanXSectionData, so both
            // searches work on the same route data.
            return new SurveyFormCtrlXSectionSelectListView(DataCenter, RoadPlanXSectionData);
        }

        /// <summary>
        /// 基準点設置路線／平面図の路線検索画面（地図検索）クラスを生成する。
        /// </summary>
        /// <returns>路線検索画面（地図検索）クラス</returns>
        public SurveyFormCtrlXSectionSelectMapView GetSurveyFormCtrlXSectionSelectMapView()
        {
            return new SurveyFormCtrlXSectionSelectMapView(DataCenter, RoadPlanXSectionData);
        }




        /// <summary>
        /// 距離設置管理入力画面のクラスを生成する。
        /// </summary>
        /// <returns>距離設置管理入力画面のインスタンス</returns>
        public SurveyFormCtrlInputView GetSurveyFormCtrlInputView()
        {

            // The view is built on the shared FormCtrlData and then given its control settings,
            // cross-section type and worker type through SetData; XSectionType and WorkerType are
            // read from FormCtrlData at this moment, so later changes do not reach this call.
            var SurveyFormCtrlInputView = new SurveyFormCtrlInputView(DataCenter, RoadPlanXSectionData, FormCtrlData);
            SurveyFormCtrlInputView.SetData(FormCtrlData.FormCtrlControl, XSectionType, WorkerType);
            return SurveyFormCtrlInputView;
        }


        /// <summary>
        /// 距離設置記録入力画面のクラスを生成する。
        /// </summary>
        /// <returns>距離設置記録入力画面のインスタンス</returns>
        public SurveyFormCtrlRecordView GetSurveyFormCtrlRecordView()
        {

            // Record views get only FormCtrlData, with no data center or route data.
            return new SurveyFormCtrlRecordView(FormCtrlData);
        }


        /// <summary>
        /// 対回観測画面（管理点ＴＳ）を生成する。
        /// </summary>
        /// <param name="dataCenter">データ管理センター</param>
        /// <param name="tsControl">ＴＳ制御クラス</param>
        /// <param name="targetSet">対回観測メータ値</param>
        /// <returns>対回観測画面（管理点ＴＳ）</returns>
        public SurveyFormCtrlControlMeasureTSView GetSurveyFormCtrlControlMeasureTSView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
        {
            // The measurement views use the data center the caller passes, not the one stored in
            // the base class; the TS variants also take the target set, while the GNSS variants
            // take only the controller.
            return new SurveyFormCtrlControlMeasureTSView(dataCenter, tsControl, targetSet, FormCtrlData);
        }
        /// <summary>
        /// 対回観測画面（管理点ＧＮＳＳ）を生成する。
        /// </summary>
        /// <param name="dataCenter">データ管理センター</param>
        /// <param name="gnssControl">ＧＮＳＳ制御クラス</param>
        /// <returns>対回観測画面（管理点ＧＮＳＳ）</returns>
        public SurveyFormCtrlControlMeasureGNSSView GetSurveyFormCtrlControlMeasureGNSSView(DataCenter dataCenter, Communications.GNSSControl gnssControl)
        {
            return new SurveyFormCtrlControlMeasureGNSSView(dataCenter, gnssControl, FormCtrlData);
        }
        /// <summary>
        /// 対回観測画面（利用者ＴＳ）を生成する。
        /// </summary>
        /// <param name="dataCenter">データ管理センター</param>
        /// <param name="tsControl">ＴＳ制御クラス</param>
        /// <param name="targetSet">対回観測メータ値</param>
        /// <returns>対回観測画面（利用者ＴＳ）</returns>
        public SurveyFormCtrlUserMeasureTSView GetSurveyFormCtrlUserMeasureTSView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
        {
            // Built the same way as the control-point TS view but for the user's observation
            // point; both write into the same FormCtrlData.
            return new SurveyFormCtrlUserMeasureTSView(dataCenter, tsControl, targetSet, FormCtrlData);
        }

        /// <summary>
        /// 対回観測画面（利用者ＧＮＳＳ）を生成する。
        /// </summary>
        /// <param name="dataCenter">データ管理センター</param>
        /// <param name="gnssControl">ＧＮＳＳ制御クラス</param>
        /// <returns>対回観測画面（利用者ＧＮＳＳ）</returns>
        public SurveyFormCtrlUserMeasureGNSSView GetSurveyFormCtrlUserMeasureGNSSView(DataCenter dataCenter, Communications.GNSSControl gnssControl)
        {
            return new SurveyFormCtrlUserMeasureGNSSView(dataCenter, gnssControl, FormCtrlData);
        }

        /// <summary>
        /// 入力画面(利用者観測点)
        /// </summary>
        /// <returns></returns>
        public SurveyFormCtrlUserInputView GetSurveyFormCtrlUserInputView()
        {
            // The user input view gets the stored DataCenter and FormCtrlData but, unlike
            // GetSurveyFormCtrlInputView, no RoadPlanXSectionData and no SetData call.
            return new SurveyFormCtrlUserInputView(DataCenter,FormCtrlData);
        }

        /// <summary>
        /// 記録画面(利用者観測点)
        /// </summary>
        /// <returns></returns>
        public SurveyFormCtrlUserRecordView GetSurveyFormCtrlUserRecordView()
        {
            return new SurveyFormCtrlUserRecordView(FormCtrlData);
        }
    }
}
