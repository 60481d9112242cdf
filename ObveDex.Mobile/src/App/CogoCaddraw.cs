/*
 * Draws a coordinate calculation's result on the CAD map. A fresh layer is made first, then the
 * inputs of the chosen calculation type are drawn as points, lines or circles, and the computed
 * points are drawn with a green marker. Every helper appends each point it actually draws to one
 * shared list, and the final zoom uses only that list. Points that are null or lack 2D coordinates
 * are skipped throughout, so missing inputs shrink the picture instead of failing.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標計算結果の地図描画クラス: on a layer of its own, the points a calculation started from,
    /// the lines and circles it used, and the points it gave; the map then fits all of them.
    /// </summary>
    public static class CogoCaddraw
    {
        /// <summary>
        /// Both draw methods and DeleteLayer work on this single layer, so each redraw replaces the
        /// whole previous picture.
        /// </summary>
        private const string LayerName = "CogoResult";

        /// <summary>
        /// 座標計算結果を描画します。
        /// </summary>
        public static void DrawMap(CadControl cadControl, CogoLogic cogoLogic, CogoAllLogic allData)
        {
            // A null allData does not stop the draw; it only means no inputs are drawn and just
            // the result points appear.
            if (cadControl == null || cogoLogic == null)
            {
                return;
            }

            CadDraw cadDraw = CreateLayer(cadControl);
            List<SurveyCoordinate> drawn = new List<SurveyCoordinate>();
            // The null-conditional reads give null for all three when allData is null, and each
            // case below then skips its inputs.
            CogoIntersectionLogic intersection = allData?.CogoIntersectionLogic;
            CogoAngleDistanceLogic angleDistance = allData?.CogoAngleDistanceLogic;
            BaseStakeoutOffsetLogic offset = allData?.StakeoutOffsetLogic;

            // Calculation types without a case draw no inputs but still reach the result drawing
            // and zoom below.
            switch (cogoLogic.CogoLogicType)
            {
                case CogoLogic.CogoType.Intersection4Point:
                case CogoLogic.CogoType.IntersectionLineLine:
                    if (intersection != null)
                    {
                        DrawInputLine(cadDraw, intersection.CoordP1, intersection.CoordP2, drawn);
                        DrawInputLine(cadDraw, intersection.CoordP3, intersection.CoordP4, drawn);
                    }
                    break;
                // P1–P2 is drawn as a line, while P3 is drawn only as a lone point with no line to
                // it.
                case CogoLogic.CogoType.IntersectionLinePerpendicurars:
                    if (intersection != null)
                    {
                        DrawInputLine(cadDraw, intersection.CoordP1, intersection.CoordP2, drawn);
                        DrawInputPoint(cadDraw, intersection.CoordP3, drawn);
                    }
                    break;
                case CogoLogic.CogoType.IntersectionLineCircle:
                    if (intersection != null)
                    {
                        DrawInputLine(cadDraw, intersection.CoordP1, intersection.CoordP2, drawn);
                        // The circle is centred on P3 and uses Radius1, while the line takes P1
                        // and P2.
                        DrawInputCircle(cadDraw, intersection.CoordP3, intersection.Radius1, drawn);
                    }
                    break;
                case CogoLogic.CogoType.IntersectionCircleCircle:
                    if (intersection != null)
                    {
                        DrawInputCircle(cadDraw, intersection.CoordP1, intersection.Radius1, drawn);
                        DrawInputCircle(cadDraw, intersection.CoordP2, intersection.Radius2, drawn);
                    }
                    break;
                case CogoLogic.CogoType.AngleDistanceAngle:
                case CogoLogic.CogoType.AngleDistanceCoord:
                    if (angleDistance != null)
                    {
                        DrawInputLine(cadDraw, angleDistance.CoordP1, angleDistance.CoordP2, drawn);
                    }
                    break;
                case CogoLogic.CogoType.OffsetLine:
                case CogoLogic.CogoType.OffsetCurve:
                    if (offset != null)
                    {
                        DrawInputLine(cadDraw, offset.CoordP1, offset.CoordP2, drawn);
                    }
                    break;
            }

            // Results are drawn after the inputs, so a green result marker lands on top of any
            // input drawn at the same spot.
            DrawResults(cadDraw, cogoLogic.CoordCalcList, drawn);
            cadDraw.ZoomWindow(drawn);
        }

        /// <summary>
        /// 曲線オフセットを描画します: the arc from P1 to P2 about its centre, the radii to both
        /// ends and the offset point.
        /// </summary>
        public static void DrawMapCurveOffset(CadControl cadControl, StakeoutCurveOffsetLogic data)
        {
            if (cadControl == null || data == null)
            {
                return;
            }

            CadDraw cadDraw = CreateLayer(cadControl);
            List<SurveyCoordinate> drawn = new List<SurveyCoordinate>();
            // When no curve result exists, only the P1–P2 input line is drawn.
            Common.Calculation.CurveOffsetResult result = data.CurveOffsetResult;
            if (result != null)
            {
                SurveyCoordinate center = new SurveyCoordinate(result.CoordP0);
                SurveyCoordinate start = new SurveyCoordinate(result.CoordP1);
                SurveyCoordinate end = new SurveyCoordinate(result.CoordP2);
                // The arc adds nothing to the zoom list; the two radius lines drawn next add
                // centre, start and end, and those points frame the arc in the zoom.
                cadDraw.DrawCurveLine(start, end, result.Radius, result.ArcLength);
                DrawInputLine(cadDraw, center, start, drawn);
                DrawInputLine(cadDraw, center, end, drawn);
                // The computed point is drawn only when both N and E are set. It is wrapped in a
                // one-item list so DrawResults can draw it with the result marker.
                if (result.CoordCalc.N != Distance.DataEmpty && result.CoordCalc.E != Distance.DataEmpty)
                {
                    DrawResults(cadDraw, new List<SurveyCoordinate> { new SurveyCoordinate(result.CoordCalc) }, drawn);
                }
            }
            else
            {
                DrawInputLine(cadDraw, data.CoordP1, data.CoordP2, drawn);
            }

            cadDraw.ZoomWindow(drawn);
        }

        /// <summary>
        /// 座標計算結果のレイヤーを削除します。
        /// </summary>
        public static void DeleteLayer(CadControl cadControl)
        {
            new CadDraw(cadControl).DeleteLayer(LayerName);
        }

        private static CadDraw CreateLayer(CadControl cadControl)
        {
            CadDraw cadDraw = new CadDraw(cadControl);
            // A redraw replaces the layer, so results of an earlier calculation do not stay.
            cadDraw.DeleteLayer(LayerName);
            cadDraw.CreateLayer(LayerName);
            return cadDraw;
        }

        private static bool IsSet(SurveyCoordinate coord)
        {
            // Null is treated like an unset coordinate, so callers can pass optional inputs
            // directly.
            return coord != null && coord.IsExist2D();
        }

        private static void DrawInputPoint(CadDraw cadDraw, SurveyCoordinate coord, List<SurveyCoordinate> drawn)
        {
            if (IsSet(coord))
            {
                cadDraw.DrawPoint(coord);
                drawn.Add(coord);
            }
        }

        /// <summary>
        /// Each end is drawn on its own, so a line with one missing end still shows the other end
        /// as a point and adds it to the zoom.
        /// </summary>
        private static void DrawInputLine(CadDraw cadDraw, SurveyCoordinate start, SurveyCoordinate end, List<SurveyCoordinate> drawn)
        {
            DrawInputPoint(cadDraw, start, drawn);
            DrawInputPoint(cadDraw, end, drawn);
            if (IsSet(start) && IsSet(end))
            {
                cadDraw.DrawLine(start, end);
            }
        }

        private static void DrawInputCircle(CadDraw cadDraw, SurveyCoordinate center, Distance radius, List<SurveyCoordinate> drawn)
        {
            DrawInputPoint(cadDraw, center, drawn);
            // The centre is drawn even when the radius is empty. Abs drops the sign, so a radius
            // of -5 draws the same circle as 5.
            if (IsSet(center) && radius != Distance.DataEmpty)
            {
                cadDraw.DrawCircle(center, (Distance)System.Math.Abs((double)radius));
            }
        }

        private static void DrawResults(CadDraw cadDraw, List<SurveyCoordinate> results, List<SurveyCoordinate> drawn)
        {
            if (results == null)
            {
                return;
            }

            foreach (SurveyCoordinate coord in results)
            {
                if (IsSet(coord))
                {
                    // The green image marks computed points apart from inputs, which
                    // DrawInputPoint draws with the default marker.
                    cadDraw.DrawPoint(coord, AppResources.GetImage(Resource.Drawable.PointGreen));
                    drawn.Add(coord);
                }
            }
        }
    }
}
