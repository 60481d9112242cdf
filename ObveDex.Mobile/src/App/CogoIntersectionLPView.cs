/*
 * Finds a single point from the straight line through two survey coordinates and a third
 * coordinate, using GetIntersectPT. It follows the same cycle as the line-circle screen:
 * Initialize builds three coordinate views, and OnInitialzeView fills them from the shared
 * CogoIntersectionLogic. DoWork copies the inputs back, validates them, saves them to their stacks
 * and calculates. The result is exposed as a single CoordCalc rather than a list, and no radius or
 * stored parameter is written.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;

    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;

    public class CogoIntersectionLPView : BaseReferencePositionView
    {
        #region Basic Operation...

        /// <summary>
        /// Initializes a new instance of the <see cref="CogoIntersectionLPView"/> class.
        /// </summary>
        public CogoIntersectionLPView(CogoIntersectionLogic data)
        {
            Data = data;

            Initialize(data.DataCenter);
        }

        private CogoIntersectionLogic Data { get; set; }

        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.CogoSubMenu_Intersection_LP;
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
            // P3 is the point passed to GetIntersectPT together with the line.
            ViewCoordP3.TextMain = string.Format(Properties.Resources.CogoInterSection_Perpendicular_X, 3);
            ViewCoordP3.StackPath = StackTool.GetStackPath(dataCenter, @"Cogo\CoordP3");
            ViewList.Add(ViewCoordP3);
        }

        public ViewSurveyCoordinate ViewCoordP1 { get; private set; }

        public ViewSurveyCoordinate ViewCoordP2 { get; private set; }

        public ViewSurveyCoordinate ViewCoordP3 { get; private set; }

        /// <summary>
        /// Gets the calculated coordinate.
        /// </summary>
        public SurveyCoordinate CoordCalc
        { 
            // Null until DoWork passes validation; after that it is an empty SurveyCoordinate
            // whenever the calculation fails.
            get; 
            private set; 
        }
        #endregion

        #region Private Operation...
        /// <summary>
        /// Returns false only when validation fails. A failed calculation still returns true after
        /// a warning, with CoordCalc left as a new empty coordinate. Inputs are written to their
        /// stacks before calculating.
        /// </summary>
        public bool DoWork()
        {
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);

            if (CheckInputData(data))
            {
                ViewCoordP1.WriteStack();
                ViewCoordP2.WriteStack();
                ViewCoordP3.WriteStack();

                // Reset before calculating so a previous result is not shown after a failure.
                this.CoordCalc = new SurveyCoordinate();
                if (CalcCoordinate(ref data))
                {
                    // Takes the first entry of the result list, where CalcCoordinate puts exactly
                    // one point on success.
                    CoordCalc = Util.Find<SurveyCoordinate>(data.CoordCalcs, 0);
                }
                else
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the line-circle screen, nothing is written to CogoIntersectPrmIO here.
        /// </summary>
        private void GetViewData(ref CogoIntersectionLogic data)
        {
            if (data != null)
            {
                data.CoordP1.Copy(ViewCoordP1.Item);
                data.CoordP2.Copy(ViewCoordP2.Item);
                data.CoordP3.Copy(ViewCoordP3.Item);
            }
        }

        /// <summary>
        /// Each of the three points must pass the selection check, and P1 must differ from P2
        /// because the line needs two distinct points. Null data fails.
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
            Line2D line2D = new Line2D(data.CoordP1.Coordinate, data.CoordP2.Coordinate);
            // Filled by GetIntersectPT and read only when the status is Normal.
            Coordinate pt = default(Coordinate);
            if (BasicCalc2D.GetIntersectPT(line2D, data.CoordP3.Coordinate, ref pt) == BasicCalc2D.Status.Normal)
            {
                // Cleared only on success, so a failed call leaves data.CoordCalcs as it was;
                // DoWork does not read it in that case.
                data.CoordCalcs.Clear();
                data.CoordCalcs.Add(new SurveyCoordinate(pt));
                return true;
            }

            return false;
        }
        #endregion

        #region Overrider...
        /// <summary>
        /// Reads the stored parameters, though this screen takes no radius from them; a coordinate
        /// goes into its view only when it is set.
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
            }
        }

        /// <summary>
        /// Copies the view values into the shared logic object without validating or calculating.
        /// </summary>
        public override void OnGetViewData()
        {
            CogoIntersectionLogic data = Data;
            GetViewData(ref data);
        }
        #endregion
    }
}
