/*
 * Builds the input form for the start point (BP) of the road plan center line: a 2D survey
 * coordinate and a cumulative distance. OnInitialzeView reads the first element point of the
 * current horizontal alignment, keeps it in ElementPnt and fills both fields from it. OnDoWork
 * passes that kept point and the edited values to DoWorkMain. DoWorkMain checks the start point,
 * adds it, recalculates the center line and writes the result to the database, stopping at the
 * first step that returns false. Only after the whole chain succeeds are the two field values
 * written to their input histories.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路平面中心線入力データクラス(BP座標)
    /// </summary>
    public class RoadCenterLineInputBPCoordView : BaseRoadCenterLineInputView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private RoadCenterLineInputBPCoordView()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        public RoadCenterLineInputBPCoordView(DataCenter dataCenter)
            : base(dataCenter)
        {
            Initialize(dataCenter);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        private void Initialize(DataCenter dataCenter)
        {
            // Fields are added in this order: coordinate first, then cumulative distance.
            ViewList = new List<BaseViewObject>();
            ViewTitle = ViewHorizontalMethod.ToString(dataCenter);

            ViewCoordBP = new ViewSurveyCoordinate(dataCenter);
            ViewCoordBP.TextMain = Properties.Resources.RoadManagerRoad_StartPrimePoint;
            ViewCoordBP.Dimention = Dimention.Dimention_2D;
            // The coordinate's stack path is built with the data center, while the cumulative
            // distance below passes null to GetStackPath.
            ViewCoordBP.StackPath = StackTool.GetStackPath(dataCenter, @"RoadCenterLine\CoordBP");
            ViewList.Add(ViewCoordBP);

            ViewCumulativeDist = new ViewDistance();
            ViewCumulativeDist.TextMain = Properties.Resources.CommonRoad_Cumulative;
            // Negative cumulative distances are accepted down to -99999.99, and positive ones up
            // to 999999.99.
            ViewCumulativeDist.Min = -99999.99;
            ViewCumulativeDist.Max = 999999.99;
            ViewCumulativeDist.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\CumulativeDist");
            ViewList.Add(ViewCumulativeDist);
        }

        #region Property
        /// <summary>
        ///  更新データ用BP座標
        /// </summary>
        private DbElementPnt ElementPnt
        {
            get;
            set;
        }
        /// <summary>
        /// BP座標
        /// </summary>
        public ViewSurveyCoordinate ViewCoordBP
        {
            get;
            private set;
        }
        /// <summary>
        /// 平面要素始終点測点累加距離
        /// </summary>
        public ViewDistance ViewCumulativeDist
        {
            get;
            private set;
        }
        #endregion

        public override void OnGetViewData()
        {
            // The coordinate field's text goes to RoadPointName.ToString, and the cumulative
            // distance is then read back from that same object into the distance field.
            var roadName = new RoadPointName(DataCenter);
            roadName.ToString(ViewCoordBP.TextData);
            ViewCumulativeDist.Item = roadName.CumulativeDist;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // With no DataCenter nothing is loaded, and both fields keep whatever values they
            // already hold.
            if (DataCenter != null)
            {
                var gmElementList = RoadPlanCenterLineGmElementData.GetGmElementList(DataCenter);
                var elementPntList = RoadPlanCenterLineElementData.GetElementPntList(DataCenter, gmElementList);
                var elementPnt = Util.Find(elementPntList, 0);

                // Cleared first, so when no start point exists ElementPnt stays null and
                // DoWorkMain later receives null as the point to update.
                ElementPnt = null;

                // データ取得
                if (elementPnt != null)
                {
                    ElementPnt = elementPnt;
                    ViewCoordBP.Item = CoordinateControl.ConvertToSurveyCoordinate(elementPnt);
                    // The cumulative distance comes from the current horizontal alignment, not
                    // from the element point itself.
                    ViewCumulativeDist.Item = DataCenter.Horizontal.CumulativeDist;
                }
            }
        }

        /// <summary>
        /// 実処理
        /// </summary>
        /// <returns>実行結果</returns>
        public override async Task<bool> OnDoWork()
        {
            // ElementPnt may be null here when OnInitialzeView found no start point.
            var retVaule = await DoWorkMain(DataCenter, ElementPnt, ViewCoordBP.Item, ViewCumulativeDist.Item);
            
            if (retVaule == true)
            {
                // Histories are written only after the database write succeeded, so a failed
                // attempt leaves them unchanged.
                ViewCoordBP.WriteStack();
                ViewCumulativeDist.WriteStack();
            }
            return retVaule;
        }

        /// <summary>
        /// 始点設定
        /// </summary>
        /// <param name="dataCenter">データセンターインスタンス</param>
        /// <param name="editElemPnt">更新データとなるDbElementPnt</param>
        /// <param name="coordBP">BP座標</param>
        /// <param name="cumulativeDist">平面要素始終点測点累加距離</param>
        /// <returns>TRUE:正常終了/FALSE:異常終了</returns>
        private async static Task<bool> DoWorkMain(DataCenter dataCenter, DbElementPnt editElemPnt,
            SurveyCoordinate coordBP, Distance cumulativeDist)
        {
            var tool = new CenterLineTool(dataCenter);

            // Each step runs only when the one before returned true; the check must pass before
            // AddStartPoint, and any false result ends with false.
            if (tool != null && tool.CheckStartPoint(coordBP, cumulativeDist) == true)
            {
                // 始点設定
                if (tool.AddStartPoint(editElemPnt, coordBP, cumulativeDist, Angle.DataEmpty, Distance.DataEmpty) == true)
                {
                    // The center line is recalculated on the tool before CreateDataAddToDB writes
                    // from that same tool.
                    if (await IPCalc.CalcCenterLine(tool))
                    {
                        return IPCalc.CreateDataAddToDB(tool);
                    }
                }
            }
            return false;
        }
    }
}
