/*
 * Computes the points where two circles meet, each given by a centre coordinate and a radius
 * entered on screen. Initialize builds four input rows in the order centre 1, radius 1, centre 2,
 * radius 2. OnInitialzeView fills them from the logic and from the radii saved by
 * CogoIntersectPrmIO, and GetViewData copies them back into the logic and saves the radii. DoWork
 * validates the centres, writes each input to its stack and runs CalcCoordinate, whose one or two
 * intersection points end up in CoordCalcs.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CogoIntersection2CView
    /// </summary>
    public class CogoIntersection2CView : BaseReferencePositionView
    {
        #region private instance property

        /// <summary>
        /// CogoIntersectionLogic
        /// </summary>
        CogoIntersectionLogic Data { get; set; }
        #endregion

        #region public instance constructor

        /// <summary>
        /// CogoIntersection2CViewのインスタンスを生成します
        /// </summary>
        public CogoIntersection2CView(CogoIntersectionLogic data)
        {
            Data = data;
            Initialize(data.DataCenter);
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="dataCenter">DataCenter。</param>
        void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = App.Properties.Resources.CogoSubMenu_Intersection_2C;
            LayoutType = LayoutType.Normal;
            ViewCoordP1 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP1.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Circle_Coord_X, 1);
            ViewCoordP1.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP1");
            ViewList.Add(ViewCoordP1);
            ViewRadius1 = new ViewDistance();
            ViewRadius1.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Radius_X, 1);
            // Each radius row accepts values from 0 to 9999.99.
            ViewRadius1.Min = 0.0;
            ViewRadius1.Max = 9999.99;
            ViewRadius1.StackPath = StackTool.GetStackPath(null, @"Cogo\Radius1");
            ViewList.Add(ViewRadius1);
            ViewCoordP2 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP2.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Circle_Coord_X, 2);
            ViewCoordP2.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP2");
            ViewList.Add(ViewCoordP2);
            ViewRadius2 = new ViewDistance();
            ViewRadius2.TextMain = string.Format(App.Properties.Resources.CogoInterSection_Radius_X, 2);
            ViewRadius2.Min = 0.0;
            ViewRadius2.Max = 9999.99;
            ViewRadius2.StackPath = StackTool.GetStackPath(null, @"Cogo\Radius2");
            ViewList.Add(ViewRadius2);
        }

        /// <summary>
        /// 基準点座標の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }
        /// <summary>
        /// 半径の表示クラスを取得します。
        /// </summary>
        public ViewDistance ViewRadius1 { get; private set; }
        /// <summary>
        /// 基準点座標の表示クラスを取得します。
        /// </summary>
        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }
        /// <summary>
        /// 半径の表示クラスを取得します。
        /// </summary>
        public ViewDistance ViewRadius2 { get; private set; }
        /// <summary>
        /// 計算結果を取得します。
        /// </summary>
        public List<SurveyCoordinate> CoordCalcs { get; private set; }
        #endregion

        #region public instance method

        /// <summary>
        /// 演算を実行します。
        /// </summary>
        public bool DoWork()
        {
            // GetViewData runs before validation, so the radii are saved to the registry even when
            // the input is rejected.
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);
            if (CheckInputData(data))
            {
                // The input stacks are written only after the centres pass CheckInputData.
                ViewCoordP1.WriteStack();
                ViewCoordP2.WriteStack();
                ViewRadius1.WriteStack();
                ViewRadius2.WriteStack();

                // A new list is made on each accepted run, so a failed calculation leaves
                // CoordCalcs empty rather than holding the previous result; DoWork still returns
                // true after the warning, and false means the input was rejected.
                CoordCalcs = new List<SurveyCoordinate>();
                if (CalcCoordinate(ref data))
                {
                    CoordCalcs.AddRange(data.CoordCalcs);
                }
                else
                {
                    MesBox.ShowWarning(App.Properties.Resources.CommonMessage_CalculationFailed);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// ビューからデータを取得します
        /// </summary>
        void GetViewData(ref CogoIntersectionLogic data)
        {
            // 前回入力値保存
            CogoIntersectPrmIO prmIO = new CogoIntersectPrmIO();
            prmIO.Read();

            if (data != null)
            {
                data.CoordP1.Copy(ViewCoordP1.Item);
                data.CoordP2.Copy(ViewCoordP2.Item);
                // Each radius goes to both the logic and the saved parameters; when data is null
                // nothing is saved.
                prmIO.Radius1 = data.Radius1 = ViewRadius1.Item;
                prmIO.Radius2 = data.Radius2 = ViewRadius2.Item;

                prmIO.Write();
            }
        }

        /// <summary>
        /// 入力データをチェックします
        /// </summary>
        static bool CheckInputData(CogoIntersectionLogic data)
        {
            if (data != null)
            {
                // The first failing check returns false, and a null logic returns false too; the
                // two centres must be valid selections and must differ.
                if (ReferencePotionTool.CheckSelectCoord(data.CoordP1) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckSelectCoord(data.CoordP2) == false)
                {
                    return false;
                }

                if (ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2) == false)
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
            // Abs makes a negative radius act as its positive value, so -5 and 5 give the same
            // circle.
            Circle2D circle1 = new Circle2D(data.CoordP1.Coordinate, System.Math.Abs(data.Radius1));
            Circle2D circle2 = new Circle2D(data.CoordP2.Coordinate, System.Math.Abs(data.Radius2));

            // Two slots, since two circles cross in at most two points.
            Coordinate[] cross = new Coordinate[2];
            Common.Calculation.BasicCalc2D.Status status = Common.Calculation.BasicCalc2D.GetIntersectCC(circle1, circle2, ref cross);
            // Cleared before the status is checked, so a failed run leaves no stale points in the
            // logic.
            data.CoordCalcs.Clear();
            // Cross1Point adds cross[0] and Cross2Point adds cross[0] and cross[1]; any other
            // status returns false with the list empty.
            if (status == Common.Calculation.BasicCalc2D.Status.Cross1Point)
            {
                SurveyCoordinate cDes1 = new SurveyCoordinate(cross[0]);
                data.CoordCalcs.Add(cDes1);
            }
            else if (status == Common.Calculation.BasicCalc2D.Status.Cross2Point)
            {
                SurveyCoordinate cDes1 = new SurveyCoordinate(cross[0]);
                data.CoordCalcs.Add(cDes1);
                SurveyCoordinate cDes2 = new SurveyCoordinate(cross[1]);
                data.CoordCalcs.Add(cDes2);
            }
            else
            {
                return false;
            }

            return true;
        }

        #endregion

        #region BaseView

        /// <summary>
        /// ビューの初期化を行います。
        /// </summary>
        public override void OnInitialzeView()
        {
            // The radii shown come from the registry, not from the logic, and overwrite the
            // logic's values.
            CogoIntersectPrmIO prmIO = new CogoIntersectPrmIO();
            prmIO.Read();


            CogoIntersectionLogic data = Data;
            if (data != null)
            {
                // The data coordinate is copied to the screen only when IsEmpty returns false.
                if (data.CoordP1.IsEmpty() == false)
                {
                    ViewCoordP1.Item = data.CoordP1;
                }

                if (data.CoordP2.IsEmpty() == false)
                {
                    ViewCoordP2.Item = data.CoordP2;
                }

                // With nothing saved yet, both radius rows and both logic radii are set to 10.0.
                ViewRadius1.Item = data.Radius1 = prmIO.Radius1;
                ViewRadius2.Item = data.Radius2 = prmIO.Radius2;
            }
        }

        /// <summary>
        /// 画面からデータを取得します。
        /// </summary>
        public override void OnGetViewData()
        {
            CogoIntersectionLogic data = Data;
            // Leaving the screen through this call also saves the radii to the registry.
            GetViewData(ref data);
        }
        #endregion
    }
}
