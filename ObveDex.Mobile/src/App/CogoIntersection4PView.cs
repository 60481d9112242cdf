/*
 * Collects four coordinates that define two lines, P1 to P2 and P3 to P4, and computes where those
 * lines cross. The constructor stores the shared logic object and builds one coordinate field per
 * point, each with its own input history path. DoWork copies the screen into the logic object,
 * validates the points, saves the history and runs the calculation, leaving the answer in
 * CoordCalc. OnInitialzeView fills the fields from any non-empty coordinates already in the logic
 * object, and OnGetViewData copies the fields back without calculating.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Cogo交点計算４P画面
    /// </summary>
    public class CogoIntersection4PView : BaseReferencePositionView
    {
        #region private instance property

        /// <summary>
        /// CogoIntersectionLogic
        /// </summary>
        CogoIntersectionLogic Data { get; set; }
        #endregion
        /// <summary>
        /// CogoIntersection4PViewのインスタンスを生成します
        /// </summary>
        public CogoIntersection4PView(CogoIntersectionLogic data)
        {
            // Data is assigned before Initialize runs, and data.DataCenter is read on the next
            // line, so a null logic object throws in the constructor.
            Data = data;
            Initialize(data.DataCenter);
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = App.Properties.Resources.CogoSubMenu_Intersection_4P;
            LayoutType = LayoutType.Normal;
            ViewCoordP1 = new ViewSurveyCoordinate(dataCenter);
            // The start-point text is formatted with 1 and 3 and the end-point text with 2 and 4,
            // so the labels follow the order P1 to P4.
            ViewCoordP1.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Start_PX, 1);
            // These history paths use the same strings as the two-circle screen's center fields
            // for P1 and P2.
            ViewCoordP1.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP1");
            ViewList.Add(ViewCoordP1);
            ViewCoordP2 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP2.TextMain = string.Format(App.Properties.Resources.CogoInterSection_End_PX, 2);
            ViewCoordP2.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP2");
            ViewList.Add(ViewCoordP2);
            ViewCoordP3 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP3.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Start_PX, 3);
            ViewCoordP3.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP3");
            ViewList.Add(ViewCoordP3);
            ViewCoordP4 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP4.TextMain = string.Format(App.Properties.Resources.CogoInterSection_End_PX, 4);
            ViewCoordP4.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP4");
            ViewList.Add(ViewCoordP4);
        }

        /// <summary>
        /// 基準点座標１の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }
        /// <summary>
        /// 基準点座標２の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }
        /// <summary>
        /// 基準点座標３の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP3 { get; private set; }
        /// <summary>
        /// 基準点座標４の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP4 { get; private set; }
        /// <summary>
        /// 計算結果を取得します。
        /// </summary>
        public SurveyCoordinate CoordCalc { get; private set; }

        /// <summary>
        /// 演算を実行します。
        /// </summary>
        public bool DoWork()
        {
            // Same order as the two-circle screen: read the screen, validate, save history, then
            // calculate.
            CogoIntersectionLogic data = Data;
            // The fields are copied into the logic object first, so CheckInputData judges exactly
            // what is on screen.
            GetViewData(ref data);
            if (CheckInputData(data))
            {
                // History is saved only after validation passes, and it is saved even if no
                // intersection is then found.
                ViewCoordP1.WriteStack();
                ViewCoordP2.WriteStack();
                ViewCoordP3.WriteStack();
                ViewCoordP4.WriteStack();

                // CoordCalc is reset on every valid run, so a result from an earlier run never
                // survives a failed calculation.
                CoordCalc = new SurveyCoordinate();
                if (CalcCoordinate(ref data))
                {
                    // Only the first result is taken, since two lines meet in at most one point.
                    CoordCalc = Util.Find(data.CoordCalcs, 0);
                }
                else
                {
                    // On failure CoordCalc stays as a new empty coordinate, not null.
                    MesBox.ShowWarning(App.Properties.Resources.CommonMessage_CalculationFailed);
                }

                // True means the input was valid, not that an intersection was found.
                return true;
            }

            // False is returned when the logic object is null or any point fails validation.
            return false;
        }

        /// <summary>
        /// ビューからデータを取得します
        /// </summary>
        void GetViewData(ref CogoIntersectionLogic data)
        {
            // With a null logic object nothing is copied and no error is raised.
            if (data != null)
            {
                data.CoordP1.Copy(ViewCoordP1.Item);
                data.CoordP2.Copy(ViewCoordP2.Item);
                data.CoordP3.Copy(ViewCoordP3.Item);
                data.CoordP4.Copy(ViewCoordP4.Item);
            }
        }

        /// <summary>
        /// 入力データをチェックします
        /// </summary>
        static bool CheckInputData(CogoIntersectionLogic data)
        {
            if (data != null)
            {
                // The points are checked in order from P1 to P4, and the first failing check
                // returns at once, so later points are not checked.
                if (ReferencePotionTool.CheckSelectCoord(data.CoordP1) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckSelectCoord(data.CoordP2) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckSelectCoord(data.CoordP3) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckSelectCoord(data.CoordP4) == false)
                {
                    return false;
                }

                // Each line needs two distinct points to have a direction; P1 to P2 is the first
                // line and P3 to P4 the second.
                if (ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP3, data.CoordP4) == false)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 座標の演算を行います。
        /// </summary>
        static bool CalcCoordinate(ref CogoIntersectionLogic data)
        {
            // The intersection is written into coord through the ref argument; any status other
            // than General counts as a failure.
            Coordinate coord = new Coordinate();
            // CoordCalcs is changed only on success, so a failure leaves the earlier results in
            // place.
            if (Common.Calculation.BasicCalc2D.GetIntersect4p(data.CoordP1.Coordinate, data.CoordP2.Coordinate, data.CoordP3.Coordinate, data.CoordP4.Coordinate, ref coord) == Common.Calculation.BasicCalc2D.Status.General)
            {
                // After a success CoordCalcs holds exactly one entry, which DoWork reads at index
                // 0.
                data.CoordCalcs.Clear();
                data.CoordCalcs.Add(new SurveyCoordinate(coord));

                return true;
            }

            return false;
        }

        /// <summary>
        /// ビューの初期化を行います。
        /// </summary>
        public override void OnInitialzeView()
        {
            // The stored radii are read here, though this screen uses no radius.
            CogoIntersectPrmIO prmIO = new CogoIntersectPrmIO();
            prmIO.Read();


            CogoIntersectionLogic data = Data;
            if (data != null)
            {
                // Only non-empty coordinates overwrite a field, so a field whose data coordinate
                // is empty keeps its current value.
                if (!data.CoordP1.IsEmpty())
                {
                    ViewCoordP1.Item = data.CoordP1;
                }

                if (!data.CoordP2.IsEmpty())
                {
                    ViewCoordP2.Item = data.CoordP2;
                }

                if (!data.CoordP3.IsEmpty())
                {
                    ViewCoordP3.Item = data.CoordP3;
                }

                if (!data.CoordP4.IsEmpty())
                {
                    ViewCoordP4.Item = data.CoordP4;
                }
            }
        }

        /// <summary>
        /// 画面からデータを取得します。
        /// </summary>
        public override void OnGetViewData()
        {
            // This runs the same copy as DoWork, but without validation, history or calculation.
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);
        }
    }
}
