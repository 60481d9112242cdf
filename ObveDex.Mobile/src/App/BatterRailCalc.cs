/*
 * Computes signed distances between a measured point and a slope line that the user selected on
 * the cross-section drawing. CalcBatterRailParameter is the entry point and goes on only when the
 * data holds a measurement; otherwise it clears the data. The main part relates the measured
 * coordinate to the cross-section through FromXSection and stores the height and three distances.
 * It also builds a local point whose N is the height and whose E is the offset from the center
 * line. When a line is selected, CalcBatterRailForXSectionMap crosses a vertical line, a
 * horizontal line and a GetIntersectPT construction through that point with the selected line, and
 * signs each distance with Calc3PointArea; without a selection the line-based results become
 * DataEmpty.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Holds no state: every member is static and works only on the objects passed in.
    /// </summary>
    class BatterRailCalc
    {
        /// <summary>
        /// 法勾配のりすり合わせ機能の実計算クラス
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">選択した横断線起点のForm</param>
        /// <param name="batterRailData">法勾配のり摺り合わせ機能のデータを格納しているBatterRailDataのForm</param>
        /// <param name="batterRailSelectData">法勾配のり摺り合わせ機能の選択線情報を格納しているBatterRailSelectDataのForm</param>
        /// <returns>実計算に成功したら真、そうでなかったら偽を返す</returns>
        public static bool CalcBatterRailParameter(
            DataCenter dataCenter, XSection xSection, ref BatterRailData batterRailData, ref BatterRailSelectData batterRailSelectData)
        {
            // All three objects must be non-null, or false is returned and nothing is changed.
            // When no measurement has been taken, the data is cleared and false is returned, so
            // results from an earlier measurement do not remain.
            if ((xSection != null) && (batterRailData != null) && (batterRailSelectData != null))
            {
                if (batterRailData.Measured)
                {
                    return CalcBatterRailParameterMain(dataCenter, xSection, ref batterRailData, ref batterRailSelectData);
                }
                else
                {
                    batterRailData.Clear();
                }
            }

            return false;
        }

        /// <summary>
        /// CalcBatterRailParameterのメイン部
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">選択した横断線起点のForm</param>
        /// <param name="batterRailData">法勾配のり摺り合わせ機能のデータを格納しているBatterRailDataのForm</param>
        /// <param name="batterRailSelectData">法勾配のり摺り合わせ機能の選択線情報を格納しているBatterRailSelectDataのForm</param>
        /// <returns>CalcBatterRailParameterのメイン部を実行したら真を返す</returns>
        private static bool CalcBatterRailParameterMain(
            DataCenter dataCenter, XSection xSection, ref BatterRailData batterRailData, ref BatterRailSelectData batterRailSelectData)
        {
            if ((xSection != null) && (batterRailData != null) && (batterRailSelectData != null))
            {
                // Relates the measured coordinate to the cross-section; ReflectPoint.Z becomes the
                // height used below.
                FromXSectionResult fromXSectionResult = FromXSection.Calculate(xSection, batterRailData.MeasuredCoordinate);

                // For a river structure the three stored distances get the opposite sign: a
                // FromCenterLine of 2.5 is stored as -2.5. The local point built next uses the
                // unflipped FromCenterLine.
                double direction = BatterRailCadDraw.IsStructureTypeRiver(dataCenter) ? -1.0 : 1.0;
                batterRailData.SeaLevel = fromXSectionResult.ReflectPoint.Z;
                batterRailData.FromXSection = (Distance)direction * fromXSectionResult.FromXSection;
                batterRailData.FromCenterPoint = (Distance)direction * fromXSectionResult.FromCenterPoint;
                batterRailData.FromCenterLine = (Distance)direction * fromXSectionResult.FromCenterLine;

                // Local drawing point of the measurement: N carries the height and E the offset
                // from the center line.
                batterRailSelectData.ReflectPt_Local = new Coordinate(
                    (double)fromXSectionResult.ReflectPoint.Z, (double)fromXSectionResult.FromCenterLine);
                if (batterRailSelectData.SelectedLine != null)
                {
                    // 選択線との交差が計算できたらそこまでの距離を、選択があると推定して設計法面勾配長を計算。
                    CalcBatterRailForXSectionMap(ref batterRailData, ref batterRailSelectData);
                }
                else
                {
                    // Without a selected line, the six line-based values are set to DataEmpty so
                    // that nothing from an earlier selection remains.
                    batterRailData.HorizontalDifference = Distance.DataEmpty;
                    batterRailData.PerpendicularDiffernece = Distance.DataEmpty;
                    batterRailData.MeasurePointSlopeLength = Distance.DataEmpty;
                    batterRailData.HeightDifference = Distance.DataEmpty;
                    batterRailData.HorizontalStartPoint = Distance.DataEmpty;
                    batterRailData.HeightStartPoint = Distance.DataEmpty;
                }
                // True is returned even when no line is selected; only the null checks lead to
                // false.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 法勾配のり摺り合わせ機能の横断図関する情報の算出
        /// </summary>
        /// <param name="batterRailData">batterRailのデータ本体</param>
        /// <param name="batterRailSelectData">横断図で選択した付帯情報</param>
        private static void CalcBatterRailForXSectionMap(ref BatterRailData batterRailData, ref BatterRailSelectData batterRailSelectData)
        {
            // Each result is a distance from the reflected point to a point on the selected line,
            // signed by the side of the line on which the point lies. A result becomes DataEmpty
            // when its construction finds no crossing, or, for the slope length, when the line is
            // vertical or horizontal.
            Line2D selectedLine = new Line2D(batterRailSelectData.SelectedLineTip1_Local, batterRailSelectData.SelectedLineTip2_Local);
            // 線の進行方向:2点の単独の3角形の面積が正:反時計回り、負:時計回り
            double areaClock = Calc3PointArea(
                batterRailSelectData.SelectedLineTip1_Local, batterRailSelectData.SelectedLineTip2_Local, batterRailSelectData.ReflectPt_Local);
            // Takes E of the first tip, or of the second when the first is exactly 0. Only its
            // sign is used below, to tell on which side of the center line the selected line lies.
            double lineLength = (batterRailSelectData.SelectedLineTip1_Local.E != 0.0) ?
                batterRailSelectData.SelectedLineTip1_Local.E : batterRailSelectData.SelectedLineTip2_Local.E;
            // The second point is one unit lower at the same E, so vLine is the vertical through
            // the reflected point; where it crosses the selected line gives the height difference.
            Coordinate tempCoordV = new Coordinate(
                batterRailSelectData.ReflectPt_Local.N - (Distance)1.0, batterRailSelectData.ReflectPt_Local.E);
            Line2D vLine = new Line2D(batterRailSelectData.ReflectPt_Local, tempCoordV);
            // Reset first, so IntPtV_Local stays a default coordinate when the two lines do not
            // cross.
            batterRailSelectData.IntPtV_Local = new Coordinate();
            Coordinate cordV = batterRailSelectData.IntPtV_Local;
            if (BasicCalc2D.GetIntersect2L(vLine, selectedLine, ref cordV) != BasicCalc2D.Status.NotCrossPt)
            {
                batterRailSelectData.IntPtV_Local = cordV;
                batterRailData.HeightDifference = batterRailSelectData.IntPtV_Local.CalcHorizontalDistance(batterRailSelectData.ReflectPt_Local);
                //-1抜き2点の単独の3角形の面積が正かどうかで、デザイン面が上にあるか下にあるかの図形がわかり、符号を判断出来る。
                if (Calc3PointArea(batterRailSelectData.SelectedLineTip1_Local, batterRailSelectData.SelectedLineTip2_Local, batterRailSelectData.ReflectPt_Local) > 0.0)
                {
                    // A positive signed area means the point lies to the left of the direction
                    // tip1 to tip2 in the E-N plane, and the height difference is made negative.
                    // Example: tips (E 0, N 0) and (E 1, N 0) with the point at (E 0, N 1) give an
                    // area of 0.5, so the sign flips.
                    batterRailData.HeightDifference *= -1.0;
                }
                if (!CanGetOnTargetFromBaseTo(batterRailSelectData.ReflectPt_Local.E, batterRailSelectData.LineBaseCoord_Local.E, batterRailSelectData.NotLineBaseCoord_Local.E))
                {
                    batterRailData.HeightDifference = Distance.DataEmpty;
                }
            }
            else
            {
                batterRailData.HeightDifference = Distance.DataEmpty;
            }

            // The second point is one unit further in E at the same height, so hLine is the
            // horizontal through the reflected point.
            Coordinate tempCoordH = new Coordinate(batterRailSelectData.ReflectPt_Local.N, batterRailSelectData.ReflectPt_Local.E + (Distance)1.0);
            Line2D hLine = new Line2D(batterRailSelectData.ReflectPt_Local, tempCoordH);
            batterRailSelectData.IntPtH_Local = new Coordinate();
            Coordinate cordH = batterRailSelectData.IntPtH_Local;
            if (BasicCalc2D.GetIntersect2L(hLine, selectedLine, ref cordH) != BasicCalc2D.Status.NotCrossPt)
            {
                batterRailSelectData.IntPtH_Local = cordH;
                batterRailData.HorizontalDifference = batterRailSelectData.IntPtH_Local.CalcHorizontalDistance(batterRailSelectData.ReflectPt_Local);

                //-1抜き2点の単独の3角形の面積が正かどうかで法面の足の延伸方向か引きこみ方向かの図形がわかり、符号を判断出来る。
                if (areaClock >= 0.0)
                {
                    // Unlike the height and perpendicular cases, a zero area also flips the sign
                    // here.
                    batterRailData.HorizontalDifference *= -1.0;
                }

                //ただし、左引きから右引き、もしくは右引きから左引きに変わる場合は、それに応じて符号を判断。
                if ((lineLength < 0.0) && (batterRailSelectData.SelectedLineTip1_Local.N < batterRailSelectData.SelectedLineTip2_Local.N)
                    || (lineLength >= 0.0 && (batterRailSelectData.SelectedLineTip1_Local.N >= batterRailSelectData.SelectedLineTip2_Local.N)))
                {
                    // A second flip depends on the side of the center line and on the tip order.
                    // Example: tips (N 0, E -2) and (N 1, E -4) give a lineLength of -2 with the
                    // first tip lower, so the sign flips again. On the E >= 0 side the sign flips
                    // when the first tip is at or above the second.
                    batterRailData.HorizontalDifference *= -1.0;
                }

                if (!CanGetOnTargetFromBaseTo(batterRailSelectData.ReflectPt_Local.N, batterRailSelectData.LineBaseCoord_Local.N, batterRailSelectData.NotLineBaseCoord_Local.N))
                {
                    batterRailData.HorizontalDifference = Distance.DataEmpty;
                }
            }
            else
            {
                batterRailData.HorizontalDifference = Distance.DataEmpty;
            }

            // Reset, then replaced by the point that GetIntersectPT finds on the selected line for
            // the reflected point.
            batterRailSelectData.IntPtT_Local = new Coordinate();
            Coordinate cordT = batterRailSelectData.IntPtT_Local;
            BasicCalc2D.GetIntersectPT(selectedLine, batterRailSelectData.ReflectPt_Local, ref cordT);

            batterRailSelectData.IntPtT_Local = cordT;
            batterRailData.PerpendicularDiffernece = batterRailSelectData.IntPtT_Local.CalcHorizontalDistance(batterRailSelectData.ReflectPt_Local);
            // Uses the same area test as the height difference: a strictly positive area gives a
            // negative value.
            if (areaClock > 0.0)
            {
                batterRailData.PerpendicularDiffernece *= -1.0;
            }

            // Only a line that is neither vertical nor horizontal gets a slope length: the
            // distance from the horizontal crossing IntPtH_Local to the slope start
            // LineBaseCoord_Local.
            if ((batterRailSelectData.SelectedLineTip1_Local.E != batterRailSelectData.SelectedLineTip2_Local.E)
                && (batterRailSelectData.SelectedLineTip1_Local.N != batterRailSelectData.SelectedLineTip2_Local.N))
            {
                batterRailData.MeasurePointSlopeLength = batterRailSelectData.IntPtH_Local.CalcHorizontalDistance(batterRailSelectData.LineBaseCoord_Local);

                // 「もし2点中点が法面始点より大きな値だったら、計算結果に-1をかける」
                if (batterRailSelectData.LineBaseCoord_Local.N < batterRailSelectData.ReflectPt_Local.N)
                {
                    // The value is negative when the slope start is lower than the reflected
                    // point.
                    batterRailData.MeasurePointSlopeLength *= -1.0;
                }

                // 補助点の方が進行方向上に高い場合は点の高さがわからないので算出しない。
                if (!CanGetOnTargetFromBaseTo(batterRailSelectData.ReflectPt_Local.N, batterRailSelectData.LineBaseCoord_Local.N, batterRailSelectData.NotLineBaseCoord_Local.N))
                {
                    batterRailData.MeasurePointSlopeLength = Distance.DataEmpty;
                }
            }
            else
            {
                batterRailData.MeasurePointSlopeLength = Distance.DataEmpty;
            }

            // Signed height of the slope start above the reflected point: a start at N 10 and a
            // point at N 12 give -2.
            batterRailData.HeightStartPoint = batterRailSelectData.LineBaseCoord_Local.N - batterRailSelectData.ReflectPt_Local.N;
            // Taken as an absolute value, then made negative when the start lies beyond the point
            // on its own side of the center line. A start at E -5 with the point at E -3 gives 2
            // and then -2; a start at E 4 with the point at E 6 stays 2.
            batterRailData.HorizontalStartPoint = (Distance)Math.Abs(batterRailSelectData.LineBaseCoord_Local.E - batterRailSelectData.ReflectPt_Local.E);
            if ((batterRailSelectData.LineBaseCoord_Local.E < 0.0) && (batterRailSelectData.LineBaseCoord_Local.E < batterRailSelectData.ReflectPt_Local.E))
                batterRailData.HorizontalStartPoint *= -1.0;
            else if ((batterRailSelectData.LineBaseCoord_Local.E >= 0.0) && (batterRailSelectData.LineBaseCoord_Local.E >= batterRailSelectData.ReflectPt_Local.E))
                batterRailData.HorizontalStartPoint *= -1.0;
        }

        /// <summary>
        /// 3点での多角形の面積を算出する
        /// </summary>        
        /// <param name="p1">座標</param>
        /// <param name="p2">座標</param>
        /// <param name="p3">座標</param>
        /// <returns>多角形の面積(算出方法は単純に外積)</returns>
        private static double Calc3PointArea(Coordinate p1, Coordinate p2, Coordinate p3)
        {
            // Signed shoelace area with E as x and N as y: positive when p1, p2, p3 run
            // counter-clockwise, negative when clockwise and zero when they are collinear.
            // Example: (E 0, N 0), (E 1, N 0), (E 0, N 1) give (0 + 1·1 + 0) / 2 = 0.5.
            return (p1.E * (p2.N - p3.N) + p2.E * (p3.N - p1.N) + p3.E * (p1.N - p2.N)) / 2.0;
        }

        /// <summary>
        /// 方向線上に法面始点がありその外側に目標地点があるか
        /// </summary>
        /// <param name="targetPt">目標地点</param>
        /// <param name="basePt">法面始点</param>
        /// <param name="directionPt">方向線上の点</param>
        /// <returns>常に真を返す</returns>
        private static bool CanGetOnTargetFromBaseTo(Distance targetPt, Distance basePt, Distance directionPt)
        {
            return true;
        }

    }
}
