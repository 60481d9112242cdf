/*
 * Shows the result screen of the road reference-point calculation and writes its log record. The
 * constructor stores the road width-stake data and the chosen coordinate. OnInitialzeView then
 * runs RoadCalc.CalcAsBuilt on that coordinate, keeps the resulting RoadPosition and rebuilds
 * ViewList with the result rows. DoWork passes the same data, RoadPosition and coordinate to
 * CogoRoadRefLogRecordTool.LogWrite and shows the record message. OnInitialzeView therefore has to
 * run before DoWork, because RoadPosition is only set there.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 座標計算⇒道路幅杭⇒道路基準点　　計算完了画面クラスのViewクラスです。
    /// </summary>
    public class CogoRoadRefResultView : BaseView {
        /// <summary>
        /// 道路幅杭計算のLogic
        /// </summary>
        private StakeoutRoadPointLogic Data;

        #region コンストラクタ

        /// <summary>
        /// CogoRoadRefResultViewのインスタンスを構築するための引数付きコンストラクタ
        /// </summary>
        /// <param name="data">道路幅杭計算データ</param>
        /// <param name="surveyCoordinate">入力座標</param>
        public CogoRoadRefResultView(StakeoutRoadPointLogic data, SurveyCoordinate surveyCoordinate) {
            // Initialize runs first, so the list, layout and title exist before the data fields
            // are set.
            Initialize();

            SurveyCoordinate = surveyCoordinate;
            Data = data;
        }

        /// <summary>
        /// 本クラス内で使用する変数・表示部品の初期化を行います。
        /// </summary>
        private void Initialize() {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Normal;
            ViewTitle = Properties.Resources.CommonDetail_CalcResult;
        }

        #endregion コンストラクタ

        #region プロパティ

        /// <summary>
        /// 計算結果を取得します
        /// </summary>
        private SurveyCoordinate SurveyCoordinate { get; set; }

        /// <summary>
        /// 座標位置情報を取得します
        /// </summary>
        private RoadPosition RoadPosition { get; set; }

        #endregion プロパティ



        /// <summary>
        /// While RoadPosition is still null, LogWrite writes nothing and returns false. This method
        /// always returns true.
        /// </summary>
        public bool DoWork() {
            CogoRoadRefLogRecordTool.LogWrite(Data, RoadPosition, SurveyCoordinate);
            MesBox.ShowRecordLogMessage();

            return true;
        }

        /// <summary>
        /// 本クラスの主なデータの初期化を行います。
        /// </summary>
        public override void OnInitialzeView() {
            //施工図計算を実施して、値を格納する
            RoadPosition = RoadCalc.CalcAsBuilt(Data.DataCenter, SurveyCoordinate.Coordinate);

            // The list is filled in place through the ref parameter. ViewList is reassigned only
            // when AddListMain reports success, which needs both the list and the coordinate to be
            // non-null.
            List<BaseViewObject> listBuff = this.ViewList;
            if (AddListMain(Data.DataCenter, this.RoadPosition, this.SurveyCoordinate, ref listBuff)) {
                ViewList = listBuff;
            }
        }

        /// <summary>
        /// Rebuilds the rows from scratch in this order: a result block (point name, width,
        /// cumulative distance, height), a blank row, the selected coordinate, a blank row, then
        /// the road center coordinate. It returns false without touching the list when the list or
        /// the coordinate is null.
        /// </summary>
        private static bool AddListMain(DataCenter dataCenter, RoadPosition roadPosition, SurveyCoordinate coordinate, ref List<BaseViewObject> list) {
            //引数チェック
            if (list != null && coordinate != null) {
                list.Clear();
                CoordinateResources coordResources = new CoordinateResources();

                //---------------------------------------------

                //画面下部
                if (roadPosition == null || (!coordinate.IsExist2D())) {
                    //リソースの取得
                    ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_CalcResult), string.Empty, ref list);
                    // Without a road position, or when the input point has no 2D position, the
                    // result rows stay empty. Both coordinate blocks then show the input
                    // coordinate in 3D, because no center coordinate exists.
                    ListTool.AddList(Properties.Resources.CommonDetail_PointName, string.Empty, ref list);
                    ListTool.AddList(Properties.Resources.RoadRef_Width, string.Empty, ref list);
                    ListTool.AddList(Properties.Resources.CommonRoad_Cumulative, string.Empty, ref list);
                    ListTool.AddList(Properties.Resources.RoadRef_Height, string.Empty, ref list);
                    ListTool.AddList(string.Empty, string.Empty, ref list);

                    ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_SelectedCoord), string.Empty, ref list);
                    ListTool.AddListVertical3D(coordinate, coordResources, ref list);
                    ListTool.AddList(string.Empty, string.Empty, ref list);
                    ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);
                    ListTool.AddListVertical3D(coordinate, coordResources, ref list);
                }
                else {
                    //リソースの取得
                    ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_CalcResult), string.Empty, ref list);
                    // The point name row shows the name of the road position. The input point's
                    // own name appears later, in the selected-coordinate header.
                    ListTool.AddList(Properties.Resources.CommonDetail_PointName, roadPosition.Name, ref list);

                    // River job types show the width with the opposite sign, so an OffsetDist of
                    // 3.2 is listed as -3.2. The width written by LogWrite is not negated.
                    Distance sign = IsStructureTypeRiver(dataCenter) ? -1.0 : 1.0;
                    ListTool.AddList(Properties.Resources.RoadRef_Width, sign * roadPosition.OffsetDist, ref list);
                    ListTool.AddList(Properties.Resources.CommonRoad_Cumulative, roadPosition.CumulativeDist, ref list);
                    ListTool.AddList(Properties.Resources.RoadRef_Height, roadPosition.OffsetCoord.Z, ref list);
                    ListTool.AddList(string.Empty, string.Empty, ref list);

                    // When the center has a height, both points are listed in 3D. When its Z is
                    // DataEmpty, both fall back to the 2D listing, so neither shows a height.
                    if (roadPosition.CenterCoord.Z != Distance.DataEmpty) {
                        //中心位置・入力位置の高さの表示が有る場合
                        ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_SelectedCoord), coordinate.PointName, ref list);
                        ListTool.AddListVertical3D(coordinate, coordResources, ref list);
                        ListTool.AddList(string.Empty, string.Empty, ref list);
                        ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);
                        ListTool.AddListVertical3D(roadPosition.CenterCoord, coordResources, ref list);
                    } else {
                        //中心位置・入力位置の高さの表示が無い場合
                        ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_SelectedCoord), coordinate.PointName, ref list);
                        //中心位置・入力位置にEだけ表示
                        ListTool.AddListVertical2D(coordinate, coordResources, ref list);
                        ListTool.AddList(string.Empty, string.Empty, ref list);
                        ListTool.AddList(Util.AddBrackets(Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);
                        ListTool.AddListVertical2D(roadPosition.CenterCoord, coordResources, ref list);
                    }
                    
                }

                //---------------------------------------------

                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for StructureType.River and StructureType.PaviorRiver; every other structure
        /// type gives false.
        /// </summary>
        private static bool IsStructureTypeRiver(DataCenter dataCenter) {
            if (dataCenter.JobInfo.StructureType == DBManager.StructureType.River || dataCenter.JobInfo.StructureType == DBManager.StructureType.PaviorRiver) {
                return true;
            } else {
                return false;
            }
        }
    }
}
