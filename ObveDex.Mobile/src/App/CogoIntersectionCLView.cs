/*
 * Finds where a straight line through two survey coordinates meets a circle centred on a third
 * coordinate. Initialize builds the input views, and OnInitialzeView fills them from the shared
 * CogoIntersectionLogic and the stored parameters. DoWork copies the inputs back, validates them,
 * saves them to their stacks and runs the line-circle calculation, leaving zero, one or two points
 * in CoordCalcs. The radius is kept in CogoIntersectPrmIO: it is read when the screen is shown and
 * written back each time view data is gathered.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;

    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;

    public class CogoIntersectionCLView : BaseReferencePositionView
    {
        #region Basic Operation...

        /// <summary>
        /// Initializes a new instance of the <see cref="CogoIntersectionCLView"/> class.
        /// </summary>
        public CogoIntersectionCLView(CogoIntersectionLogic data)
        {
            Data = data;
            Initialize(data.DataCenter);
        }

        private CogoIntersectionLogic Data { get; set; }
        
        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.CogoSubMenu_Intersection_CL;
            LayoutType = LayoutType.Normal;

            ViewCoordP1 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP1.TextMain = string.Format(Properties.Resources.CogoInterSection_Start_PX, 1);
            ViewCoordP1.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP1");
            ViewList.Add(ViewCoordP1);

            ViewCoordP2 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP2.TextMain = string.Format(Properties.Resources.CogoInterSection_End_PX, 2);
            ViewCoordP2.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP2");
            ViewList.Add(ViewCoordP2);

            ViewCoordP3 = new ViewSurveyCoordinate(dataCenter);
            ViewCoordP3.TextMain = string.Format(Properties.Resources.CogoInterSection_Circle_Coord_X, 3);
            ViewCoordP3.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP3");
            ViewList.Add(ViewCoordP3);

            ViewRadius1 = new ViewDistance();
            ViewRadius1.TextMain = Properties.Resources.CommonRoad_Radius;
            // Entry is limited to 0 through 9999.99, and CalcCoordinate still takes the absolute
            // value of the radius.
            ViewRadius1.Min = (Distance)0d;
            ViewRadius1.Max = (Distance)9999.99;
            ViewRadius1.StackPath = StackTool.GetStackPath(null, @"Cogo\Radius1");
            ViewList.Add(ViewRadius1);
        }

        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }

        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }

        public ViewSurveyCoordinate ViewCoordP3 { get; private set; }

        public ViewDistance ViewRadius1 { get; private set; }

        /// <summary>
        /// Null until DoWork passes validation; after that it is a fresh list on each run, empty
        /// when the calculation fails.
        /// </summary>
        public List<SurveyCoordinate> CoordCalcs { get; private set; }
        #endregion

        #region Private Operation...

        /// <summary>
        /// Returns false only when validation fails. A failed calculation still returns true after
        /// a warning. Inputs are written to their stacks before the calculation, so they are kept
        /// even when no intersection is found.
        /// </summary>
        public bool DoWork()
        {
            // The local refers to the same object as Data, so GetViewData writes into the shared
            // logic object.
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);

            if (CheckInputData(data))
            {
                ViewCoordP1.WriteStack();
                ViewCoordP2.WriteStack();
                ViewCoordP3.WriteStack();
                ViewRadius1.WriteStack();

                CoordCalcs = new List<SurveyCoordinate>();
                if (CalcCoordinate(ref data))
                {
                    CoordCalcs.AddRange(data.CoordCalcs);
                }
                else
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                }

                return true;
            }

            return false;
        }

        private void GetViewData(ref CogoIntersectionLogic data)
        {
            // The parameters are read first so the later Write carries the values just read, with
            // only Radius1 replaced.
            CogoIntersectPrmIO prmIO = new CogoIntersectPrmIO();
            prmIO.Read();

            if (data != null)
            {
                data.CoordP1.Copy(ViewCoordP1.Item);
                data.CoordP2.Copy(ViewCoordP2.Item);
                data.CoordP3.Copy(ViewCoordP3.Item);

                // The radius goes into the logic object for the calculation and into the stored
                // parameters, which OnInitialzeView reloads next time.
                prmIO.Radius1 = data.Radius1 = ViewRadius1.Item;

                prmIO.Write();
            }
        }

        /// <summary>
        /// Each of the three coordinates must pass the selection check, and P1 must differ from P2
        /// because the two points define the line. The radius is not checked here, and null data
        /// fails.
        /// </summary>
        private static bool CheckInputData(CogoIntersectionLogic data)
        {
            if (data != null)
            {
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

                if (ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2) == false)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        private static bool CalcCoordinate(ref CogoIntersectionLogic data)
        {
            // GetIntersectLC fills this two-slot array; only the slots that the returned status
            // reports are read.
            Coordinate[] crosses = new Coordinate[2];
            Line2D line2D = new Line2D(data.CoordP1.Coordinate, data.CoordP2.Coordinate);
            // Math.Abs turns a radius of -5 into 5, so the sign of the input never matters.
            Circle2D circle2D = new Circle2D(data.CoordP3.Coordinate, Math.Abs((double)data.Radius1));
            BasicCalc2D.Status status = BasicCalc2D.GetIntersectLC(line2D, circle2D, ref crosses);

            // The list is cleared before the status check so a result from an earlier run never
            // survives a failed one.
            data.CoordCalcs.Clear();
            if (status == BasicCalc2D.Status.Cross1Point)
            {
                SurveyCoordinate coord = new SurveyCoordinate(crosses[0]);
                data.CoordCalcs.Add(coord);
            }
            else if (status == BasicCalc2D.Status.Cross2Point)
            {
                SurveyCoordinate coord = new SurveyCoordinate(crosses[0]);
                data.CoordCalcs.Add(coord);

                coord = new SurveyCoordinate(crosses[1]);
                data.CoordCalcs.Add(coord);
            }
            else
            {
                // Any status other than one or two crossings is a failure and leaves CoordCalcs
                // empty.
                return false;
            }

            return true;
        }
        #endregion

        #region Overrider...
        /// <summary>
        /// A coordinate is put into its view only when it is set; the radius is always taken from
        /// the stored parameters.
        /// </summary>
        public override void OnInitialzeView()
        {
            CogoIntersectPrmIO prmIO = new CogoIntersectPrmIO();
            prmIO.Read();

            CogoIntersectionLogic data = Data;
            if (data != null)
            {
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
                // This also overwrites data.Radius1, so a radius held only in the logic object is
                // replaced by the stored one.
                ViewRadius1.Item = data.Radius1 = prmIO.Radius1;
            }
        }

        public override void OnGetViewData()
        {
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);
        }
        #endregion
    }
}
