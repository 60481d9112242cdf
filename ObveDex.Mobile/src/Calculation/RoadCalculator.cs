/*
 * Converts between road alignment stations and plane coordinates, and derives elevation from a
 * vertical PVI profile. CalcCoordinate takes a cumulative distance and offset, finds the geometry
 * element holding that station, and computes the centre point and tangent with straight,
 * circular-arc or clothoid formulas. It then shifts the point perpendicular to the tangent and
 * adds a CalcElevation height. SearchPoint runs the other way: it projects a target point onto
 * each element in a station range, plus straight extensions past either end, and keeps the hit
 * with the smallest absolute offset. Both resolve element point IDs through FindElementPnt and
 * smooth tangents at element joints with the middle-angle helpers; nothing is held between calls.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.Calculation
{
    /// <summary>
    /// Roadの道路交点を算出するクラス
    /// </summary>
    public static class RoadCalculator
    {
        // 最少距離制限[m]
        private const double MinuteDistLimitation = 0.005;

        #region 変換計算

        /// <summary>
        /// 線形(Alignment)フラグ考慮した交点計算
        /// </summary>
        /// <param name="cumulativeDist">累積距離</param>
        /// <param name="offset">オフセット値</param>
        /// <param name="elementPntList">エレメント点リスト</param>
        /// <param name="gmElementList">ジオメトリリスト</param>
        /// <param name="pviList">PVI点リスト</param>
        /// <param name="alignment">線形フラグ(nullでフラグ無効)</param>
        /// <param name="xSectChg">クロスセクション情報</param>
        /// <returns>RoadPositionInfo</returns>
        public static RoadPositionInfo CalcCoordinate(
                                        Distance cumulativeDist,
                                        Distance offset,
                                        List<DbElementPnt> elementPntList,
                                        List<DbGmElement> gmElementList,
                                        List<DbPVIPnt> pviList,
                                        bool? alignment = null,
                                        bool xSectChg = false)
        {
            // Null is returned when there is no station or a list is missing. A non-null
            // gmElementList must hold at least one element, because its first and last items are
            // read unconditionally below.
            if ((cumulativeDist == Distance.DataEmpty)
                || (elementPntList == null) || (gmElementList == null))
            {
                return null;
            }

            /*-----------------------------------------------------------
            変数定義
            -----------------------------------------------------------*/
            RoadPositionInfo roadPosition = new RoadPositionInfo();
            // The result echoes the requested station and offset, so callers get them back
            // together with the computed coordinates.
            roadPosition.CumulativeDist = cumulativeDist;
            roadPosition.OffsetDist = offset;

            // Every branch below fills four values: a base point (startN, startE), a chord
            // direction (angle) with its length (distance), and a separate direction for the
            // offset (angleOfst). Angles are azimuths, because N uses cosine and E uses sine.
            double startN = 0; // 開始点Ｎ値
            double startE = 0; // 開始点Ｅ値
            double angle = 0; // 接線方向角
            double angleOfst = 0; // オフセット計算方向角
            double distance = 0; // 距離
            // Becomes true only in the clothoid branch when the spiral is worked from its end
            // point. In that case the offset sign has been flipped and the reported tangent needs
            // a half turn.
            bool minFlag = false; //終点から計算フラグ

            /*-----------------------------------------------------------
            累積距離がジオメトリの始点と終点の中にあるか判定する
            -----------------------------------------------------------*/

            // 累積距離最小値
            DbGmElement gmFirst = gmElementList[0];
            // Valid station range runs from the first element's start to the last element's start
            // plus its length. For example, a first element at 100 and a last element at 450 with
            // length 50 give 100..500.
            Distance firstCumulativeDist = gmFirst.CumulativeDist;

            // 累積距離最大値
            DbGmElement gmLast = gmElementList[gmElementList.Count - 1];
            Distance lastCumulativeDist = gmLast.CumulativeDist + gmLast.Length;

            // Before the start, the point is extrapolated along the first element's tangent. For
            // station 90 against a start at 100, distance is -10, so the centre lies 10 m behind
            // the first point.
            if (cumulativeDist < firstCumulativeDist)
            {
                
                /*-----------------------------------------------------------
                累積距離がジオメトリの始点より小さい場合
                -----------------------------------------------------------*/
                DbElementPnt elem = FindElementPnt(elementPntList, gmFirst.StartPntID);
                startN = elem.CoordValue.N;
                startE = elem.CoordValue.E;
                distance = cumulativeDist - firstCumulativeDist;
                roadPosition.TangentLineAngle = roadPosition.TangentPureAngle = angle = angleOfst = gmFirst.TangentAngle;

            }
            else if (cumulativeDist > lastCumulativeDist)
            {
                /*-----------------------------------------------------------
                累積距離がジオメトリの終点より大きい場合
                -----------------------------------------------------------*/
                DbElementPnt startElem = FindElementPnt(elementPntList, gmLast.StartPntID);
                // Past the end, the extrapolation starts at the last element's end point. It uses
                // that element's tangent evaluated at its full length, so a final curve or spiral
                // extends along its closing direction rather than its chord.
                DbElementPnt endElem = FindElementPnt(elementPntList, gmLast.EndPntID);

                startN = endElem.CoordValue.N;
                startE = endElem.CoordValue.E;
                distance = cumulativeDist - lastCumulativeDist;

                LineElement line = gmLast.CreateLineElement();
                roadPosition.TangentLineAngle = roadPosition.TangentPureAngle = angle
                    = angleOfst = line.CalcTangentLineAngle(startElem.CoordValue, endElem.CoordValue, line.Length);
            }
            else
            {
                /*-----------------------------------------------------------
                累積距離がジオメトリの始点と終点の中にある場合
                -----------------------------------------------------------*/
                DbElementPnt startElem = null;
                DbElementPnt endElem = null;
                LineElement line = null;
                int findIndex = 0;

                // Picks the first element whose end station, rounded to 0.1 mm plus a 0.5 mm
                // tolerance, reaches the station. An element ending at 250.0 therefore still owns
                // station 250.0004, while 250.0006 falls to the next element. findIndex ends as
                // that element's index.
                foreach (DbGmElement gm in gmElementList)
                {
                    Distance dist = Distance.Round((gm.CumulativeDist + gm.Length), Common.DistanceUnit.Meter, 0.0001) + (0.5 / 1000.0);

                    //1mmを考慮（0.5mmはかまない）
                    if (cumulativeDist <= dist)
                    {
                        startElem = FindElementPnt(elementPntList, gm.StartPntID);
                        endElem = FindElementPnt(elementPntList, gm.EndPntID);
                        line = gm.CreateLineElement();

                        break;
                    }
                    findIndex++;
                }
                // The range checks above keep the station at or below the last element's end, and
                // the added tolerance lets the loop match an element there.
                switch (line.LineType)
                {
                    case LineElementType.StraightLine:

                        /*-----------------------------------------------------------
                        直線計算
                        -----------------------------------------------------------*/
                        startN = startElem.CoordValue.N; // 開始点Ｎ値
                        startE = startElem.CoordValue.E; // 開始点Ｅ値
                        // On a straight, the chord is the element itself: the direction runs from
                        // its start point to its end point, and distance is the station minus the
                        // element's start station.
                        angle = startElem.CoordValue.CalcDirectionAngle(endElem.CoordValue); // 方向角
                        distance = cumulativeDist - line.CumulativeDist; // 距離
                        roadPosition.TangentLineAngle = roadPosition.TangentPureAngle = angle;
                        angleOfst = roadPosition.TangentPureAngle;

                        break;
                    case LineElementType.CurveLine:

                        /*-----------------------------------------------------------
                        曲線計算
                        -----------------------------------------------------------*/
                        {
                            // Arc points come from chords from the element start. Half the total
                            // central angle is L/2R, and half the angle to the station is lamda.
                            // The chord length is 2R·sin(lamda). The tangent is theta shifted by
                            // (lamda_all − 2·lamda). For R = 100, L = 50 and a point 25 m in:
                            // lamda_all = 0.25, lamda = 0.125, chord ≈ 24.935 m, and the tangent
                            // equals theta, the full chord direction.
                            CurveLine curveLine = (CurveLine)line;
                            double lamda_all = curveLine.Length / (2 * curveLine.Radius);
                            double theta = startElem.CoordValue.CalcDirectionAngle(endElem.CoordValue);
                            double lamda = (cumulativeDist - curveLine.CumulativeDist) / (2 * curveLine.Radius);
                            // dir is +1 for Left and −1 otherwise. It sets which way the chord and
                            // tangent are turned away from theta.
                            double dir = curveLine.Direction == DirectionType.Left ? 1 : -1;

                            startN = startElem.CoordValue.N;
                            startE = startElem.CoordValue.E;
                            angle = theta - (lamda_all - lamda) * dir;
                            distance = 2 * curveLine.Radius * Math.Sin(lamda);
                            roadPosition.TangentLineAngle = roadPosition.TangentPureAngle = theta - (lamda_all - (2 * lamda)) * dir;
                            angleOfst = roadPosition.TangentPureAngle;
                        }
                        break;
                    case LineElementType.ClothoidCurveLine:

                        /*-----------------------------------------------------------
                        クロソイド計算
                        -----------------------------------------------------------*/
                        {
                            ClothoidCurveLine clothoidCurveLine = (ClothoidCurveLine)line;

                            Coordinate first;
                            double firstR;
                            Coordinate second;
                            double secondR;
                            DirectionType dirType;
                            // Length measured along the spiral from its start station to the
                            // requested station.
                            double elementCompDist = cumulativeDist - clothoidCurveLine.CumulativeDist;

                            // Chooses the end with the larger radius as the reference, with radius
                            // 0 acting as infinite, as the origin step below shows. Start 0 and
                            // end 200 run forward. Start 300 and end 200 also run forward. Start
                            // 200 and end 0, or start 200 and end 300, run backward from the end
                            // point.
                            if (clothoidCurveLine.StartRadius == 0
                                || ((clothoidCurveLine.EndRadius != 0) && (clothoidCurveLine.StartRadius > clothoidCurveLine.EndRadius)))
                            {
                                first = startElem.CoordValue;
                                firstR = clothoidCurveLine.StartRadius;
                                second = endElem.CoordValue;
                                secondR = clothoidCurveLine.EndRadius;
                                dirType = clothoidCurveLine.Direction;

                                minFlag = false;
                            }
                            else
                            {
                                first = endElem.CoordValue;
                                firstR = clothoidCurveLine.EndRadius;
                                second = startElem.CoordValue;
                                secondR = clothoidCurveLine.StartRadius;
                                dirType = clothoidCurveLine.Direction == DirectionType.Left ? DirectionType.Right : DirectionType.Left;
                                // Walking the spiral backwards reverses the travel direction, so
                                // left and right swap. The offset is negated to keep it on the
                                // requested side.
                                offset *= -1;

                                //終点から計算するため要修正
                                elementCompDist = clothoidCurveLine.Length - elementCompDist;

                                //終点から計算するためフラグ設定
                                minFlag = true;
                            }

                            double dirDouble = dirType == DirectionType.Left ? 1 : -1;
                            // A² is the clothoid parameter squared. Radius times arc length from
                            // the origin equals A², and the steps below use that relation.
                            double a2 = clothoidCurveLine.A * clothoidCurveLine.A;

                            // If the chosen end has a finite radius, the spiral is only part of a
                            // full clothoid. The calculation moves to the clothoid origin, where
                            // the radius is infinite, and adds the missing length, a2 / firstR.
                            if (firstR != 0)
                            {
                                // With A = 100 and a reference radius of 400, the origin lies a2 /
                                // firstR = 25 m back along the spiral, so 25 is added to the
                                // running length.
                                first = ClothoidCurveLine.CalcOrigin(first, firstR,
                                                second, secondR, clothoidCurveLine.A, dirType);

                                //中心座標に作成するため累積距離を修正する
                                elementCompDist += a2 / firstR;
                            }

                            // The direction from the origin (or reference point) to the far point,
                            // minus that point's polar angle, gives the tangent direction at the
                            // origin. Each angle below is that origin tangent turned by a polar or
                            // tangent angle.
                            double dirCenter = first.CalcDirectionAngle(second);
                            Coordinate polarCalc = ClothoidCurveLine.CalcPolarCoordinate(secondR, clothoidCurveLine.A);
                            double polarTheta = Math.Atan2(polarCalc.E, polarCalc.N);

                            startN = first.N;
                            startE = first.E;
                            // Zero length means the station sits exactly at the origin. The radius
                            // A²/L would divide by zero there, so the point is the origin itself
                            // and both directions equal the origin tangent.
                            if (elementCompDist != 0)
                            {
                                // hankeikakudou is the radius at this length, A²/L. per = L/(2R)
                                // is the spiral's tangent angle at that point. seta is the polar
                                // angle of the point seen from the origin, and E/sin(seta) is the
                                // chord length from the origin to the point.
                                double hankeikakudou = a2 / elementCompDist;
                                Coordinate polar = ClothoidCurveLine.CalcPolarCoordinate(hankeikakudou, clothoidCurveLine.A);
                                double per = elementCompDist / (hankeikakudou * 2);
                                double seta = Math.Atan2(polar.E, polar.N);

                                distance = polar.E * (1 / Math.Sin(seta));
                                angle = dirCenter - ((polarTheta - seta) * dirDouble);
                                angleOfst = dirCenter - ((polarTheta - per) * dirDouble);
                            }
                            else
                            {
                                distance = 0;
                                angle = dirCenter - (polarTheta) * dirDouble;
                                angleOfst = dirCenter - (polarTheta) * dirDouble;
                            }
                            // When worked backwards, angleOfst points against the alignment.
                            // Adding π reports the forward tangent. The negated offset rotated
                            // from the reversed direction still lands on the requested side.
                            roadPosition.TangentPureAngle = roadPosition.TangentLineAngle = angleOfst + (minFlag ? Math.PI : 0);
                        }
                        break;
                }

                //最短長さ(5mm)以下の時
                if ((line.LineType == LineElementType.StraightLine) && (line.Length < MinuteDistLimitation))
                {
                    // A very short straight gives no reliable direction, so its tangent is
                    // replaced by the middle of its neighbours' directions. Both the pure and line
                    // tangents take that value, as does the offset direction.
                    angleOfst = roadPosition.TangentPureAngle = angleOfst = CalcMiddleAngleShortLine(findIndex, roadPosition, gmElementList, elementPntList);
                    roadPosition.TangentLineAngle = angleOfst;

                    //終点から計算するため方向を元に戻す
                    if (minFlag)
                    {
                        offset *= -1;
                    }
                }
                else if ((findIndex + 1) < gmElementList.Count)
                {
                    //接線方向切替え点の場合,次の線の方向角で中間角を求める
                    Distance gmCheckDist = Distance.Round((line.CumulativeDist + line.Length), Common.DistanceUnit.Meter, 0.0001);

                    //接線切替点の許容値は同じ
                    if (((gmCheckDist - 0.5 / 1000.0) <= cumulativeDist)
                        &&(cumulativeDist <= (gmCheckDist + 0.5 / 1000.0)))
                    {
                        //次の線形のタンジェント角度
                        Angle nextAngle = gmElementList[findIndex + 1].TangentAngle.Normalization();

                        // The bisecting applies only when the two tangents differ after rounding
                        // to one DMS second. TangentPureAngle keeps the element's own tangent,
                        // while TangentLineAngle and the offset direction take the middle.
                        if (Angle.Round(nextAngle - roadPosition.TangentLineAngle.Normalization(), AngleUnit.DMS, 1.0) != 0)
                        {
                            //オフセット方向タンジェント角度
                            Angle ofstAngle = roadPosition.TangentLineAngle;

                            // A next element that is itself a short straight has no usable
                            // direction. Its own middle angle is used when something follows it.
                            // When it is the last element, the current direction is kept, and the
                            // bisector then equals the current tangent.
                            if (gmElementList[findIndex + 1].LineType == LineElementType.StraightLine
                                && (gmElementList[findIndex + 1].Length < MinuteDistLimitation))
                            {
                                if (findIndex + 2 < gmElementList.Count)
                                {
                                    nextAngle = CalcMiddleAngleShortLine(findIndex + 1, roadPosition, gmElementList, elementPntList);
                                }
                                else
                                {
                                    //最後のジオメトリの時、現在の方向はそのまま使う
                                    nextAngle = roadPosition.TangentLineAngle;
                                }
                            }

                            // For tangents of 350° and 10°, the middle is 0°, not 180°.
                            // CalcMiddleAngle handles that wrap.
                            angleOfst = CalcMiddleAngle(ofstAngle, nextAngle);
                            roadPosition.TangentLineAngle = angleOfst;

                            // The offset direction is now a forward-facing bisector and no longer
                            // the reversed spiral direction. The earlier sign flip of the offset
                            // is therefore undone.
                            if (minFlag)
                            {
                                offset *= -1;
                            }
                        }
                    }
                }
            }

            // VCL高さ計算
            Distance elementZ = pviList == null ? Distance.DataEmpty : CalcElevation(cumulativeDist, pviList, xSectChg);

            //中心座標
            double newN = startN + distance * Math.Cos(angle);
            // The centre point moves from the base point along the chord direction. That direction
            // differs from the tangent on arcs and spirals.
            double newE = startE + distance * Math.Sin(angle);
            // Elevation comes from the PVI profile when one is given, and is otherwise left empty.
            roadPosition.CenterCoord = new Coordinate(newN, newE, elementZ);

            //オフセット座標
            double newNOfste = (Distance)newN + (offset * Math.Cos(angleOfst + Math.PI / 2));
            // The offset is applied at angleOfst + 90°, which is to the right of that direction.
            // With angleOfst = 0 (north) and offset 2, the offset point lies 2 m east of the
            // centre.
            double newEOfste = (Distance)newE + (offset * Math.Sin(angleOfst + Math.PI / 2));
            // The offset coordinate carries no elevation; only the centre point gets one.
            roadPosition.OffsetCoord = new Coordinate(newNOfste, newEOfste);

            return roadPosition;
        }
        /// <summary>
        /// 2点の間に方向角の中間点を求める
        /// </summary>
        /// <param name="a">方向角A</param>
        /// <param name="b">方向角B</param>
        /// <returns>中間の方向角</returns>
        public static Angle CalcMiddleAngle(Angle a, Angle b)
        {
            // Both angles are normalized before averaging so that the plain mean and the gap test
            // work in the same range.
            a = a.Normalization();
            b = b.Normalization();
            Angle mid = (a + b) / 2;
            
            // If the two directions lie more than π apart, the plain mean points the opposite way
            // and is turned by π. For example, a = 350° and b = 10° give a mean of 180° and a gap
            // of 340°, so the result is 360°, the same direction as 0°.
            if (Math.Abs(a-b) > Math.PI)
            {
                mid = mid + Math.PI;
            }

            mid = Angle.Normalization(mid);

            return mid;
        }

        /// <summary>
        /// 短距離判断が必要の時接線方向を取得する
        /// </summary>
        /// <param name="i">ジオメトリインデックス</param>
        /// <param name="nearestPoint">道路座標情報</param>
        /// <param name="gmElementList">ジオメトリリスト</param>
        /// <param name="elementPntList">エレメント点リスト</param>
        /// <returns>接線方向角</returns>
        public static Angle CalcMiddleAngleShortLine(int i, RoadPositionInfo nearestPoint, List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList)
        {
            // The tangent already on nearestPoint is returned unchanged when the element is the
            // only one in the list.
            Angle angle = 0;
            angle = nearestPoint.TangentLineAngle;
            
            // For a first element, no previous direction exists, so the next element's stored
            // tangent is used as it is.
            if (i == 0 && i + 1 < gmElementList.Count)
            {
                //最初のジオメトリの時、次のジオメトリの方向角を使う
                angle = gmElementList[i + 1].TangentAngle.Normalization();
            }
            else if (i > 0)
            {
                //前のジオメトリの方向角
                LineElement line = gmElementList[i - 1].CreateLineElement();
                DbElementPnt startElem = FindElementPnt(elementPntList, gmElementList[i - 1].StartPntID);
                DbElementPnt endElem = FindElementPnt(elementPntList, gmElementList[i - 1].EndPntID);

                // Evaluating at the full length gives the previous element's direction at its end,
                // where it meets the short element.
                Angle preAngle = line.CalcTangentLineAngle(startElem.CoordValue, endElem.CoordValue, line.Length);
                Angle nextAngle = preAngle;

                //後ろのジオメトリの方向角
                if ((i + 1) < gmElementList.Count)
                {
                    LineElement nextLine = gmElementList[i + 1].CreateLineElement();
                    startElem = FindElementPnt(elementPntList, gmElementList[i + 1].StartPntID);
                    endElem = FindElementPnt(elementPntList, gmElementList[i + 1].EndPntID);

                    // Evaluating at length 0 gives the next element's direction at its start. For
                    // the last element, nextAngle stays equal to preAngle and the middle is just
                    // that angle.
                    nextAngle = nextLine.CalcTangentLineAngle(startElem.CoordValue, endElem.CoordValue, 0);
                }

                //中間方向角
                angle = CalcMiddleAngle(preAngle, nextAngle);
            }
            return angle;
        }


        #endregion

        #region 表示変換

        /// <summary>
        /// 方向角を度分秒の文字列に変換する
        /// </summary>
        /// <param name="input">方向角</param>
        /// <param name="keta">桁数</param>
        /// <returns>度分秒表示文字列</returns>
        internal static string ToStringDMSView(Angle input, double keta)
        {
            // An empty angle formats as an empty string.
            if (input == Angle.DataEmpty)
            {
                return string.Empty;
            }

            string ret = string.Empty;

            if (input >= 0)
            {
                // A full turn of 360° is shown as 0.
                if (input.ToDegree() == 360.0)
                {
                    input = 0;
                }

                // Degrees are right-aligned in a width of 3 with the Angle's own format
                // specifiers. keta is only compared with 1 and chooses between the two tails
                // below.
                ret = string.Format("{0, 3:%d}°", input);
                
                if (keta >= 1)
                {
                    ret += input.ToString("%m'%s");
                    ret += "\"";
                }
                else
                {
                    ret += input.ToString("%m'%s\"%u");
                }
            }
            else
            {
                // Negative angles are turned positive and formatted like positive ones. The sign
                // is written once in front of the degrees.
                input *= (-1.0);

                if (input.ToDegree() == 360.0)
                {
                    input = 0;
                }

                ret = string.Format("-{0, 3:%d}°", input);
                
                if (keta >= 1)
                {
                    ret += input.ToString("%m'%s");
                    ret += "\"";
                }
                else
                {
                    ret += input.ToString("%m'%s\"%u");
                }
            }

            return ret;
        }
        #endregion

        #region VCL高さ計算

        /// <summary>
        /// VCL高さ計算
        /// </summary>
        /// <param name="cumulativeDist">累積長</param>
        /// <param name="pviList">Ｐ点リスト</param>
        /// <param name="xSectChg">横断切り替え情報</param>
        /// <returns>高さ</returns>
        public static Distance CalcElevation(Distance cumulativeDist, List<DbPVIPnt> pviList, bool xSectChg)
        {
            // At least two PVI points are needed to form a grade, so fewer returns no elevation.
            if (pviList == null || pviList.Count < 2)
            {
                return Distance.DataEmpty;
            }

            Distance vcL = 0;
            double range = 0.0001;

            // The station and PVI stations are rounded the same way so that the equality checks
            // below compare at the 0.1 mm level.
            cumulativeDist = Distance.Round(cumulativeDist, DistanceUnit.Meter, range);

            //PVI点上の高さをチェック
            for (int i = 1; i < pviList.Count - 1; i++)
            {
                // A missing or NaN vertical curve length counts as 0, meaning a sharp grade break
                // at that PVI.
                Distance VCL = pviList[i].VCL;
                if (!VCL.HasValue)
                {
                    VCL = (Distance)0;
                }
                else if (double.IsNaN(VCL))
                {
                    VCL = (Distance)0;
                }

                //縦断曲線のないPVI点と一致する場合
                if ((cumulativeDist == Distance.Round(pviList[i].CumulativeDist, DistanceUnit.Meter, range)) && (VCL == 0))
                {
                    // A station exactly on an interior PVI without a vertical curve returns that
                    // PVI's height directly. A PVI with a non-zero VCR is skipped here and falls
                    // through to the grade calculation.
                    if (pviList[i].VCR.HasValue && pviList[i].VCR != (Distance)0)
                    {
                        continue;
                    }

                    // With xSectChg, two consecutive PVIs at the same station describe a step. The
                    // height of the following one is returned. If no such pair exists, the search
                    // continues.
                    if (xSectChg)
                    {
                        //前後で同じ距離にペアとなるPVI高さを拾ってくる
                        if (pviList.Count > i + 1
                            && cumulativeDist == Distance.Round(pviList[i + 1].CumulativeDist, DistanceUnit.Meter, range))
                        {
                            return pviList[i + 1].PH;
                        }
                    }
                    else
                    {
                        return pviList[i].PH;
                    }
                }
            }

            // Finds the first interior PVI whose vertical curve has not yet ended at this station,
            // that is, station < PVI + VCL/2. If none qualifies, j ends at the last PVI and vcL
            // stays 0, so only the straight grade applies.
            int j = 1;
            for (; j < pviList.Count - 1; j++)
            {
                Distance iVCL = pviList[j].VCL;
                if (!iVCL.HasValue)
                {
                    iVCL = (Distance)0;
                }
                else if (double.IsNaN(iVCL))
                {
                    iVCL = (Distance)0;
                }

                //PVI点の半分未満の値を見つけたら、別の処理を実行する
                if (cumulativeDist < pviList[j].CumulativeDist + (iVCL / 2))
                {
                    //PVI-S
                    vcL = iVCL;
                    break;
                }
            }

            //勾配を算出
            double slopeV = 0;

            // Two PVIs at the same station give a zero run. The grade is then left at 0 instead of
            // dividing by zero.
            if (pviList[j].CumulativeDist - pviList[j - 1].CumulativeDist != 0)
            {
                slopeV = ((pviList[j].PH - pviList[j - 1].PH) / (pviList[j].CumulativeDist - pviList[j - 1].CumulativeDist));
            }

            // Height on the incoming tangent grade, measured from the previous PVI.
            Distance newHeight = pviList[j - 1].PH + (cumulativeDist - pviList[j - 1].CumulativeDist) * (Distance)slopeV;

            // Start of the symmetric vertical curve, half its length before the PVI.
            Distance vclStart = pviList[j].CumulativeDist - vcL / 2;

            //垂直曲線長PVIがある場合
            if (vcL > 0 && cumulativeDist > vclStart)
            {
                //勾配
                double slopeV2 = 0;
                // vcL > 0 only after a break at j ≤ Count − 2, so the PVI at j + 1 exists here.
                if (pviList[j + 1].CumulativeDist - pviList[j].CumulativeDist != 0)
                {
                    slopeV2 = ((pviList[j + 1].PH - pviList[j].PH) / (pviList[j + 1].CumulativeDist - pviList[j].CumulativeDist));
                }
                Distance len = cumulativeDist - vclStart;
                // Parabolic correction (g2 − g1)·x²/(2L) is added to the tangent height. With g1 =
                // 0.02, g2 = −0.01, L = 100 and the station at the PVI (x = 50), the correction is
                // −0.03·2500/200 = −0.375 m.
                Distance height = ((Distance)(slopeV2 - slopeV) * len * len) / (2 * vcL);
                newHeight += height;
            }
            return newHeight;
        }
        #endregion

        #region 面計算

        /// <summary>
        /// 探査座標を求める
        /// </summary>
        /// <param name="targetPoint">目標座標</param>
        /// <param name="startCumulativeDist">始点累積距離</param>
        /// <param name="endCumulativeDist">終点累積距離</param>
        /// <param name="elementPntList">エレメント点リスト</param>
        /// <param name="gmElementList">ジオメトリリスト</param>
        /// <param name="alignment">線形フラグ(nullでフラグ無効)</param>
        /// <returns>道路座標情報</returns>
        public static RoadPositionInfo SearchPoint(Coordinate targetPoint,
                                            Distance startCumulativeDist,
                                            Distance endCumulativeDist,
                                            List<DbElementPnt> elementPntList,
                                            List<DbGmElement> gmElementList,
                                            bool? alignment)
        {
            // Inverse of CalcCoordinate: it returns the station, offset and tangent of the
            // projection of targetPoint nearest the alignment, limited to the given station range.
            // Null means no projection fell inside it.
            RoadPositionInfo roadPos = null;
            double range = 0.0001;

            startCumulativeDist = Distance.Round(startCumulativeDist, DistanceUnit.Meter, range);
            endCumulativeDist = Distance.Round(endCumulativeDist, DistanceUnit.Meter, range);

            // A range of zero length after rounding, or empty lists, gives null. A reversed range
            // is swapped so that start ≤ end.
            if ((endCumulativeDist - startCumulativeDist == 0)
                || (elementPntList.Count == 0)
                || (gmElementList.Count == 0))
            {
                return null;
            }

            if (startCumulativeDist > endCumulativeDist)
            {
                Distance temp = startCumulativeDist;

                startCumulativeDist = endCumulativeDist;
                endCumulativeDist = temp;
            }

            DbGmElement gmFirst = gmElementList[0];
            Distance firstStartDist = Distance.Round(gmFirst.CumulativeDist, DistanceUnit.Meter, range); //累積距離最小値

            DbGmElement gmLast = gmElementList[gmElementList.Count - 1];
            Distance lastEndDist = Distance.Round(gmLast.CumulativeDist + gmLast.Length, DistanceUnit.Meter, range); //累積距離最大値

            if (startCumulativeDist < firstStartDist)
            {
                /*-----------------------------------------------------------
                累積距離がジオメトリの始点より小さい場合
                -----------------------------------------------------------*/
                Angle angle = gmFirst.TangentAngle;
                // When the range begins before the alignment, a temporary straight is built
                // backwards along the first tangent, at least 1 m long. A range starting at 95
                // against a start at 100 gives a 5 m extension from station 95. A 0.3 m gap still
                // gives 1 m starting from station 99.
                Distance tmpLen = (Distance)Math.Max((firstStartDist - startCumulativeDist), 1);
                Coordinate searchPoint = FindElementPnt(elementPntList, gmFirst.StartPntID).CoordValue;
                Coordinate startPoint = new Coordinate(searchPoint.N - (tmpLen * Math.Cos(angle))
                                                      , searchPoint.E - (tmpLen * Math.Sin(angle))
                                                      , searchPoint.Z);

                RoadPositionInfo roadPosTmp = StraightLine.SearchPoint(startPoint,
                                                                        searchPoint,
                                                                        (firstStartDist - tmpLen),
                                                                        tmpLen,
                                                                        targetPoint);
                if (roadPosTmp != null)
                {
                    roadPosTmp.CumulativeDist = Distance.Round(roadPosTmp.CumulativeDist, DistanceUnit.Meter, range);
                    // A projection is accepted only if its rounded station lies inside the
                    // requested range.
                    if ((roadPosTmp.CumulativeDist >= startCumulativeDist)
                        && (roadPosTmp.CumulativeDist <= endCumulativeDist))
                    {
                        roadPos = roadPosTmp;
                    }
                }
            }

            if (endCumulativeDist > lastEndDist)
            {
                /*-----------------------------------------------------------
                累積距離がジオメトリの終点より大きい場合
                -----------------------------------------------------------*/
                DbElementPnt startElem = FindElementPnt(elementPntList, gmLast.StartPntID);
                DbElementPnt endElem = FindElementPnt(elementPntList, gmLast.EndPntID);

                LineElement line = gmLast.CreateLineElement();
                Angle angle = line.CalcTangentLineAngle(startElem.CoordValue, endElem.CoordValue, line.Length);

                // Past the end, the same kind of straight extension runs forward from the last end
                // point along the last element's closing tangent. The same 1 m minimum applies.
                Distance tmpLen = (Distance)Math.Max((endCumulativeDist - lastEndDist), 1);
                Coordinate searchPoint = endElem.CoordValue;
                Coordinate startPoint = new Coordinate(searchPoint.N + (tmpLen * Math.Cos(angle))
                                                      , searchPoint.E + (tmpLen * Math.Sin(angle))
                                                      , searchPoint.Z);

                RoadPositionInfo roadPosTmp = StraightLine.SearchPoint(searchPoint, startPoint, lastEndDist, tmpLen, targetPoint);
                if (roadPosTmp != null)
                {
                    roadPosTmp.CumulativeDist = Distance.Round(roadPosTmp.CumulativeDist, DistanceUnit.Meter, range);
                    if ((roadPosTmp.CumulativeDist >= startCumulativeDist)
                        && (roadPosTmp.CumulativeDist <= endCumulativeDist))
                    {
                        roadPosTmp.OffsetDist = Distance.Round(roadPosTmp.OffsetDist, DistanceUnit.Meter, range);
                        // Among accepted candidates, the one with the smallest absolute rounded
                        // offset wins. On a tie the earlier candidate stays, because the
                        // comparison is strict.
                        if (roadPos == null)
                        {
                            roadPos = roadPosTmp;
                        }
                        else if (Math.Abs(roadPosTmp.OffsetDist) < Math.Abs(Distance.Round(roadPos.OffsetDist, DistanceUnit.Meter, range)))
                        {
                            roadPos = roadPosTmp;
                        }
                    }
                }
            }

            // Skips elements that end before the range start, so i is the first element that can
            // reach the range.
            int i = 0;
            //始点と終点の間のジオメトリのみを取得する
            for (; i < gmElementList.Count; i++)
            {
                if (startCumulativeDist <= Distance.Round((gmElementList[i].CumulativeDist + gmElementList[i].Length), DistanceUnit.Meter, range))
                {
                    break;
                }
            }

            for (int j = i; j < gmElementList.Count; j++)
            {
                DbGmElement gmElem = gmElementList[j];

                // Stops at the first element starting after the range end. Elements with a rounded
                // length of zero are skipped because they cannot be projected onto.
                if (Distance.Round(gmElem.CumulativeDist, DistanceUnit.Meter, range) > endCumulativeDist)
                {
                    break;
                }

                if (Distance.Round(gmElem.Length, DistanceUnit.Meter, range) == 0)
                {
                    //長さ0のジオメトリ
                    continue;
                }

                DbElementPnt startElem = FindElementPnt(elementPntList, gmElem.StartPntID);
                DbElementPnt endElem = FindElementPnt(elementPntList, gmElem.EndPntID);
                LineElement line = gmElem.CreateLineElement();
                // Projects the target onto this element. When no projection is found, the
                // element's own end and start points are checked. A target lying on either point
                // is given offset 0 at that point's station, with the end point checked first.
                RoadPositionInfo roadPosTmp = line.SearchPoint(startElem.CoordValue, endElem.CoordValue, targetPoint);

                if (roadPosTmp == null)
                {
                    if (Coordinate.Equals2D(endElem.CoordValue, targetPoint))
                    {
                        //点が終点にある場合
                        roadPosTmp = new RoadPositionInfo();
                        roadPosTmp.CenterCoord = new Coordinate(endElem.CoordValue.N, endElem.CoordValue.E);
                        roadPosTmp.CumulativeDist = gmElem.CumulativeDist + gmElem.Length;
                        roadPosTmp.OffsetDist = 0;
                        // Line parameters are set from the two points before the tangent at the
                        // end is evaluated.
                        line.CalcLineParameters(startElem.CoordValue, endElem.CoordValue, false);
                        //タンジェント計算使って方向角を求める
                        if (gmElem.Length == 0)
                        {
                            //長さ0のジオメトリの場合
                            roadPosTmp.TangentLineAngle = gmElem.TangentAngle;
                        }
                        else
                        {
                            roadPosTmp.TangentLineAngle = line.CalcTangentLineAngle(startElem.CoordValue, endElem.CoordValue, gmElem.Length);
                        }
                    }
                    else if (Coordinate.Equals2D(startElem.CoordValue, targetPoint))
                    {
                        //点が始点にある場合
                        roadPosTmp = new RoadPositionInfo();
                        roadPosTmp.CenterCoord = new Coordinate(startElem.CoordValue.N, startElem.CoordValue.E);
                        roadPosTmp.CumulativeDist = gmElem.CumulativeDist;
                        roadPosTmp.OffsetDist = 0;
                        // At the start point, the element's stored tangent is used as the
                        // direction.
                        roadPosTmp.TangentLineAngle = gmElem.TangentAngle;
                    }
                }
                
                if (roadPosTmp != null)
                {

                    // Rounded the same way as the range limits so that a point on a limit is not
                    // lost to floating-point noise.
                    roadPosTmp.CumulativeDist = Distance.Round(roadPosTmp.CumulativeDist, DistanceUnit.Meter, range);

                    //オフセットの距離制限内にあるか判定
                    if ((roadPosTmp.CumulativeDist >= startCumulativeDist) && (roadPosTmp.CumulativeDist <= endCumulativeDist))
                    {
                        roadPosTmp.OffsetDist = Distance.Round(roadPosTmp.OffsetDist, DistanceUnit.Meter, range);
                        if (roadPos == null)
                        {
                            roadPos = roadPosTmp;
                        }
                        else if (Math.Abs(roadPosTmp.OffsetDist) < Math.Abs(Distance.Round(roadPos.OffsetDist, DistanceUnit.Meter, range)))
                        {
                            roadPos = roadPosTmp;
                        }
                    }

                    // The joint adjustments below change the currently kept best result, using
                    // element j's geometry. An alignment value of false disables them; null or
                    // true enables them.
                    if (roadPos != null)
                    {
                        //接線切り替え点を対応する
                        if (alignment == false)
                        {
                            //線形フラグがfalseの時は角度修正しない
                            continue;
                        }

                        //反対方向角を修正
                        if ((gmElem.LineType == LineElementType.StraightLine)
                            && (gmElem.Length < MinuteDistLimitation))
                        {
                            // A short straight takes the middle of its neighbours' directions, as
                            // in CalcCoordinate.
                            roadPos.TangentLineAngle = CalcMiddleAngleShortLine(j, roadPos, gmElementList, elementPntList);
                        }
                        else
                        {
                            //接線方向切替え幾何条件(距離)
                            Distance gmCheckDist = Distance.Round((gmElem.CumulativeDist + gmElem.Length), DistanceUnit.Meter, range);

                            // This is the same joint rule as in CalcCoordinate: the kept station
                            // must lie within ±0.5 mm of this element's end, and a next element
                            // must exist.
                            if (((j + 1) < gmElementList.Count)
                                && ((gmCheckDist - 0.5 / 1000.0) <= roadPos.CumulativeDist)
                                && (roadPos.CumulativeDist <= (gmCheckDist + 0.5 / 1000.0))
                                && ((j + 1) < gmElementList.Count))
                            {
                                //ポイントは許可範囲にあると、次の線形と方向角を比較する
                                if (Angle.Round(gmElementList[j + 1].TangentAngle.Normalization()
                                                - roadPos.TangentLineAngle.Normalization(), AngleUnit.DMS, 1.0) != 0)
                                {
                                    /*-----------------------------------------------------------
                                    次の線形が最短長さ以下の直線の場合、その次の線形の方向角を使う
                                    -----------------------------------------------------------*/
                                    if ((gmElementList[j + 1].LineType == LineElementType.StraightLine)
                                        && (gmElementList[j + 1].Length < MinuteDistLimitation))
                                    {
                                        if ((j + 2) < gmElementList.Count)
                                        {
                                            // Stepping j past a short straight makes the bisector
                                            // use the element after it. After the continue below,
                                            // the loop also skips the short element.
                                            j++;
                                        }
                                    }

                                    // The same middle-angle rule as CalcMiddleAngle: if the two
                                    // normalized directions are more than π apart, the mean is
                                    // turned by π.
                                    Angle a = Angle.Normalization(roadPos.TangentLineAngle);
                                    Angle b = Angle.Normalization(gmElementList[j + 1].TangentAngle);
                                    Angle mid = (a + b) / 2;

                                    if (Math.Abs(a - b) > Math.PI)
                                    {
                                        mid = mid + Math.PI;
                                    }

                                    roadPos.TangentLineAngle = Angle.Normalization(mid);
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            if (roadPos != null)
            {
                // The centre is rebuilt from N and E only, so the returned point carries no
                // elevation.
                roadPos.CenterCoord = new Coordinate(roadPos.CenterCoord.N, roadPos.CenterCoord.E);
            }
            return roadPos;
        }
        #endregion

        /// <summary>
        /// エレメント座標取得
        /// </summary>
        /// <param name="elementPntList">エレメント点リスト</param>
        /// <param name="id">id</param>
        /// <returns>エレメント座標</returns>
        public static DbElementPnt FindElementPnt(List<DbElementPnt> elementPntList, int id)
        {
            // Null is returned for a missing list or a non-positive ID. Otherwise List.Find
            // returns the first point with a matching ID, or null when none matches.
            if ((elementPntList != null) && (id > 0))
            {
                return elementPntList.Find(pnt => pnt.ElementPntID == id);
            }

            return null;
        }
    }
}
