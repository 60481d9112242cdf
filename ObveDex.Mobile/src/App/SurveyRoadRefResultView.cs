/*
 * Shows the measured road point as a result list and, on confirmation, writes it to the survey
 * log. OnInitialzeView turns the RoadMeasure and MeasureCoordinate left on the shared
 * StakeoutRoadPointLogic into label/value rows through AddListMain. DoWork passes the same object
 * to SurveyRoadRoadRefLogRecordTool.LogWrite. IsStructureTypeRiver decides the sign of the
 * displayed width.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ロードリボット：アジャスト結果
    /// </summary>
    public class SurveyRoadRefResultView : BaseView
    {
        #region プロパティ

        // 道路計画基準点登録ロジック
        private StakeoutRoadPointLogic Data { get; set; }
        #endregion プロパティ

        #region コンストラクタ

        public SurveyRoadRefResultView(StakeoutRoadPointLogic data)
        {
            this.Data = data;
            // ViewList starts empty; OnInitialzeView fills it later.
            this.Initialize();
        }
        private void Initialize()
        {
            base.ViewList = new List<BaseViewObject>();
            base.LayoutType = LayoutType.Normal;
            base.ViewTitle = ObveDex.Mobile.App.Properties.Resources.CommonTitle_MeasureResult;
        }
        #endregion コンストラクタ

        #region メソッド

        public bool DoWork()
        {
            // DoWork returns true whatever LogWrite returns, so a log entry skipped for lack of a
            // road position does not block the screen.
            SurveyRoadRoadRefLogRecordTool.LogWrite(Data);   //　ログデータをファイルへ保存する
            MesBox.ShowRecordLogMessage();

            return true;
        }

        /// <summary>
        /// 道路用計画結果表示用のViewItemをview_list[]に格納する
        /// </summary>
        public override void OnInitialzeView()
        {
            // AddListMain edits this same list instance; when it returns false (no measure
            // coordinate) the list is left as it was.
            List<BaseViewObject> list = base.ViewList;
            StakeoutRoadPointLogic data = this.Data;
            CoordinateResources coordinateResources = new CoordinateResources();
            // The road position and coordinate come from the shared logic object, so this view
            // shows whatever the last calculation stored.
            if (AddListMain(this.Data.DataCenter, data.RoadMeasure, data.StakeoutInfo.MeasureCoordinate, ref list))
            {
                base.ViewList = list;
            }
        }

        /// <summary>
        /// 選択座標計算用処理
        /// </summary>
        private static bool AddListMain(DataCenter dataCenter, RoadPosition roadPosition, SurveyCoordinate coordinate, ref List<BaseViewObject> list)
        {
            // A null coordinate leaves the list untouched and returns false; otherwise the list is
            // cleared and rebuilt, so repeated calls do not add rows twice.
            if (list != null && coordinate != null)
            {
                list.Clear();
                CoordinateResources coordinateResources = new CoordinateResources();

                // Without a road position or a 2D coordinate, the result rows keep their labels
                // but get empty values, so the layout matches the calculated case.
                if (roadPosition == null || !coordinate.IsExist2D())
                {
                    ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonTitle_MeasureResult), string.Empty, ref list);	//　　[計測結果]
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.CommonDetail_PointName, string.Empty, ref list);													//　点名
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.RoadRef_Width, string.Empty, ref list);															//　幅員
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.CommonRoad_Cumulative, string.Empty, ref list);													//　測点
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.RoadRef_Height, string.Empty, ref list);															//　盛土
                    ListTool.AddList(string.Empty, string.Empty, ref list);
                    ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_MeasureCoord), string.Empty, ref list);				//　　[計測座標]
                    ListTool.AddListVertical3D(coordinate, coordinateResources, ref list);
                    ListTool.AddList(string.Empty, string.Empty, ref list);
                    ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);				//　　[センター座標]
                    ListTool.AddListVertical3D(coordinate, coordinateResources, ref list);
                }
                else
                {
				    //Measure result
                    ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonTitle_MeasureResult), string.Empty, ref list);	//　　[計測結果]
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.CommonDetail_PointName, roadPosition.Name, ref list);													//　点名
                    // The width is negated for river jobs: an offset of 1.80 is listed as -1.80
                    // when IsStructureTypeRiver returns true.
                    Distance num = (IsStructureTypeRiver(dataCenter))? -1: 1;
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.RoadRef_Width, num * roadPosition.OffsetDist, ref list);															//  幅員
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.CommonRoad_Cumulative, roadPosition.CumulativeDist, ref list);													//　測点
                    ListTool.AddList(ObveDex.Mobile.App.Properties.Resources.RoadRef_Height, roadPosition.OffsetCoord.Z, ref list);															//　盛土

                    ListTool.AddList(string.Empty, string.Empty, ref list);
                    // When the centre point has no height, both coordinate blocks are listed in
                    // 2D, the measured one included, so the two blocks stay alike.
                    if (roadPosition.CenterCoord.Z != Distance.DataEmpty)
                    {
                        ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_MeasureCoord), string.Empty, ref list);	    //　　[計測座標]
                        ListTool.AddListVertical3D(coordinate, coordinateResources, ref list);
                        ListTool.AddList(string.Empty, string.Empty, ref list);
                        ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);	    //　　[センター座標]
                        ListTool.AddListVertical3D(roadPosition.CenterCoord, coordinateResources, ref list);
                    }
                    else
                    {
                        ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_MeasureCoord), string.Empty, ref list);	    //　　[計測座標]
                        ListTool.AddListVertical2D(coordinate, coordinateResources, ref list);
                        ListTool.AddList(string.Empty, string.Empty, ref list);
                        ListTool.AddList(Util.AddBrackets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_CenterCoord), string.Empty, ref list);	    //　　[センター座標]
                        ListTool.AddListVertical2D(roadPosition.CenterCoord, coordinateResources, ref list);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for StructureType River or PaviorRiver; a null DataCenter or JobInfo
        /// gives false, as does any other structure type.
        /// </summary>
        internal static bool IsStructureTypeRiver(DataCenter dataCenter)
        {
            if (dataCenter != null && dataCenter.JobInfo != null)
                if (dataCenter.JobInfo.StructureType == ObveDex.Mobile.DBManager.StructureType.River || 
                    dataCenter.JobInfo.StructureType == ObveDex.Mobile.DBManager.StructureType.PaviorRiver)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            return false;
        }

        #endregion メソッド
    }
}
