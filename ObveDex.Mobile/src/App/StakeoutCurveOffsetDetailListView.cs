/*
 * Fills a settings-style detail list with the inputs and results of a curve offset, taken from the
 * StakeoutCurveOffsetLogic given to the constructor. OnInitialzeView clears the view list and
 * rebuilds it through the static AddList, which writes label/value rows via ListTool. The
 * CurvePrmWay of the data decides which values are shown, and whether each comes from the entered
 * values or from CurveOffsetResult. Nothing is added unless both the logic object and its
 * CurveOffsetResult exist.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{	
	public class StakeoutCurveOffsetDetailListView : BaseView
	{
        /// <summary>
        /// Only stores the logic object. The list itself is built when OnInitialzeView runs, so
        /// values that change afterwards appear only after the next initialization.
        /// </summary>
        public StakeoutCurveOffsetDetailListView(StakeoutCurveOffsetLogic data)
        {
            Data = data;

            Initalize();
        }

        private void Initalize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = Resources.CommonMenuItem_Detail;
        }
        private StakeoutCurveOffsetLogic Data { get; set; }

        public override void OnInitialzeView()
        {
            // Reuses the current list when there is one, so the object the base view already holds
            // is cleared in place. A fresh list is made only when ViewList is null.
            var viewList = ViewList ?? new List<BaseViewObject>();
            viewList.Clear();

            var data = Data;
            // Every row below reads CurveOffsetResult, so the list is left empty when no result is
            // present.
            if (data != null && data.CurveOffsetResult != null)
            {
                AddList(data, ref viewList);
            }
            ViewList = viewList;

        }

        /// <summary>
        /// Row order is fixed: the start point, then the mode-specific block (horizontal angles,
        /// end point, radius and curve length), then IA, AzuimuthToP1 and the centre coordinate P0.
        /// Rows made of two empty strings serve as blank separators.
        /// </summary>
        private static void AddList(StakeoutCurveOffsetLogic dataCurve, ref List<BaseViewObject> viewList)
        {
            CoordinateResources coordRes = new CoordinateResources();

            // The ValueInput label marks P1 as an input value. ValueCalc rows further down mark
            // coordinates taken from the result.
            ListTool.AddList(Resources.CommonDetail_StartPoint, Resources.CommonDetail_ValueInput, ref viewList);
            ListTool.AddListVertical3D(dataCurve.CoordP1, coordRes, ref viewList);

            // A CurvePrmWay outside these four cases adds none of the middle rows, so the list
            // goes straight from P1 to IA and the centre point.
            switch (dataCurve.CurvePrmWay)
            {
                // Both end points are inputs in this mode. Both horizontal angles and the curve
                // length therefore come from the result, while the radius is the input value.
                case CurvePrmWay.StartFinish_Radius:
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P1"), dataCurve.CurveOffsetResult.HA1, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonDetail_EndPoint, Resources.CommonDetail_ValueInput, ref viewList);
                    ListTool.AddListVertical3D(dataCurve.CoordP2, coordRes, ref viewList);
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P2"), dataCurve.CurveOffsetResult.HA2,ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonRoad_Radius, dataCurve.Radius, ref viewList);
                    ListTool.AddList(Resources.RoadManagerRoad_CurveLength, (Distance)dataCurve.CurveOffsetResult.ArcLength, ref viewList);
                    break;
                case CurvePrmWay.Finish_HA:
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P1"), dataCurve.HA1, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonDetail_EndPoint, Resources.CommonDetail_ValueInput, ref viewList);
                    ListTool.AddListVertical3D(dataCurve.CoordP2, coordRes, ref viewList);
                    // Both end points are listed when the computed one lies more than 0.001
                    // horizontally from the entered one. For example, entered (100.000, 50.000)
                    // and computed (100.002, 50.000) are 0.002 apart, so a second ValueCalc end
                    // point row is added. If they were 0.0005 apart, only the entered point would
                    // show.
                    if (dataCurve.CoordP2.Coordinate.CalcHorizontalDistance(dataCurve.CurveOffsetResult.CoordP2) > 0.001)
                    {
                        ListTool.AddList(Resources.CommonDetail_EndPoint, Resources.CommonDetail_ValueCalc, ref viewList);
                        ListTool.AddListVertical3D(dataCurve.CurveOffsetResult.CoordP2, coordRes, ref viewList);
                    }
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P2"), dataCurve.HA2, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonRoad_Radius, (Distance)dataCurve.CurveOffsetResult.Radius, ref viewList);
                    ListTool.AddList(Resources.RoadManagerRoad_CurveLength, (Distance)dataCurve.CurveOffsetResult.ArcLength, ref viewList);
                    break;
                // No end point is entered in this mode, so only the computed P2 is shown. The
                // angles and the radius are the input values.
                case CurvePrmWay.Radius_HA:
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P1"), dataCurve.HA1, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonDetail_EndPoint, Resources.CommonDetail_ValueCalc, ref viewList);
                    ListTool.AddListVertical3D(dataCurve.CurveOffsetResult.CoordP2, coordRes, ref viewList);
                    
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P2"), dataCurve.HA2, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonRoad_Radius, dataCurve.Radius, ref viewList);
                    ListTool.AddList(Resources.RoadManagerRoad_CurveLength, (Distance)dataCurve.CurveOffsetResult.ArcLength, ref viewList);
                    break;
                // Radius and curve length are both inputs here. The end point and HA2 come from
                // the result, and the curve length is passed without a Distance cast.
                case CurvePrmWay.Radius_Length:
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P1"), dataCurve.HA1, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonDetail_EndPoint, Resources.CommonDetail_ValueCalc, ref viewList);
                    ListTool.AddListVertical3D(dataCurve.CurveOffsetResult.CoordP2, coordRes, ref viewList);
                    ListTool.AddList(string.Format(Resources.StakeoutOffset_HA_X, "P2"), dataCurve.CurveOffsetResult.HA2, ref viewList);
                    ListTool.AddList(string.Empty, string.Empty, ref viewList);

                    ListTool.AddList(Resources.CommonRoad_Radius, dataCurve.Radius, ref viewList);
                    ListTool.AddList(Resources.RoadManagerRoad_CurveLength, dataCurve.ArcLength, ref viewList);
                    break;
            }
            ListTool.AddList(Resources.CommonAngle_IA, dataCurve.CurveOffsetResult.IA, ref viewList);
            ListTool.AddList(Resources.CommonAngle_CENtoBP, dataCurve.CurveOffsetResult.AzuimuthToP1, ref viewList);
            ListTool.AddList(string.Empty, string.Empty, ref viewList);

            // The header is the circle-coordinate label formatted with "0", followed by the centre
            // coordinate CoordP0 from the result.
            ListTool.AddList(string.Format(Resources.CogoInterSection_Circle_Coord_X, "0"), string.Empty, ref viewList);
            ListTool.AddListVertical3D(dataCurve.CurveOffsetResult.CoordP0, coordRes, ref viewList);
        }
    }
}
