/*
 * Provides static plan and height geometry for survey points held as N, E and an optional Z, with
 * every azimuth measured from the N axis toward E. The low-level routines convert between point
 * pairs and angle/distance, find perpendicular feet, and intersect lines with lines and circles.
 * The higher-level routines are built on them: corner cut-off lines and arcs, circular-curve
 * station and offset both ways, line and circle division, polygon area and length, and radial or
 * traverse results. Results come back as a Status code with out or ref values; empty N/E is caught
 * through HasValue or Distance.DataEmpty, and the D_OverRange sentinel marks an undefined
 * direction. The only shared state is the static azimuth zone, which TurnHAngle reads when offsets
 * past a curve are measured on its tangents.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Every member is static, and m_AzZone is the only field, so all other methods depend on their
    /// arguments alone.
    /// </summary>
    public class BasicCalc2D
    {
        /// <summary>
        /// Tolerance for near-zero tests. A line coefficient B below it counts as zero, a point
        /// closer than this to a line counts as on it, and a circle radius below it is rejected. A
        /// curve radius below it gives ErrorBadGeometry, and an observed point this close to a
        /// curve centre has no direction.
        /// </summary>
        private const double CalcAccuracy = 1e-05;
        /// <summary>
        /// Sentinel 1e32. It is returned as an angle when a direction cannot exist (coincident
        /// points or missing N/E), and it is compared with line slopes and coefficients in the
        /// intersection routines. Callers test for equality with it rather than for a range.
        /// </summary>
        private const double D_OverRange = 1e+32;   // オーバーレンジ
        /// <summary>
        /// Much smaller threshold than CalcAccuracy, used where an exact zero is meant. In
        /// CalcRdmMain a horizontal distance or height difference below it leaves the derived
        /// azimuth, grade or ratio empty. GetIntersectLC lets a line sit this far outside the
        /// circle and still be treated as meeting it.
        /// </summary>
        private const double CALC_OVERRANGE_MINMAX = 1e-10;

        /// <summary>
        /// Result codes returned by the calculation methods. Callers compare with General before
        /// trusting the out or ref values, because an error return can leave them empty or partly
        /// filled.
        /// </summary>
        public enum Status
        {
            General = 0,
            // 通常、正常
            ParallelN = 1,
            // N座標軸に平行
            ParallelE = 2,
            // E座標軸に平行
            NotCrossPt = 3,
            // 交点が存在しない
            Cross1Point = 4,
            // 交点が1点存在する
            Cross2Point = 5,
            // 交点が2点存在する
            ErrorParameter = 6,
            // パラメータに誤りがある
            ErrorSameCoord = 7,
            // 同一の座標
            ErrorParaLine = 8,
            // 線分が平行、一致、もしくは一直線上
            ErrorInvalidCoord = 9,
            ErrorBadGeometry = 10,
            ErrorPointArrayOrder = 11,
            //頂点順ではありません
            ErrorInvalidObservedPt = 12,
            //視準点が存在しません
            ErrorHearPin = 13, //ヘアーピン
            /// <summary>
            /// Normal, Success and SUCCESS are aliases of General, so a test against any of them
            /// checks the same zero value.
            /// </summary>
            Normal = General,
            Success = General,
            SUCCESS = General
        }

        /// <summary>
        /// Azimuth zone; AzZone_360 and AzZone_360PLUS are alternative names for the north and
        /// south members.
        /// </summary>
        public enum Az_Zone
        {
            AZ_NORTH,
            AZ_SOUTH,
            AzZone_360 = AZ_NORTH,
            AzZone_360PLUS = AZ_SOUTH
        }

        /// <summary>
        /// Static and shared by every caller. It starts at AZ_NORTH, the enum's zero value, and
        /// TurnHAngle reads it, so setting AzZone changes the tangent direction used by all later
        /// curve offset calculations.
        /// </summary>
        public static Az_Zone m_AzZone;

        /// <summary>
        /// Picks the start point in CalcRdm when more than one point is stored. RdmRadial keeps the
        /// first stored point as the origin of every measurement. RdmContinue measures from the
        /// point just before the last, giving leg-by-leg traverse results.
        /// </summary>
        public enum RdmType
        {
            RdmRadial,
            RdmContinue
        }

        /// <summary>
        /// 水平距離が長かったり、光路に歪曲があったりすると、逆点観測で計算するほうが精度が良いです。
        /// 
        /// 計算式
        /// 
        /// 　　a=（Pt2N-Pt1N）
        /// 　　b=（Pt2E-Pt1E）
        /// 　　c=（Pt2H-Pt1H）
        /// 　　dl=√（a*a+b*b）
        /// 　　h=√（a*a+b*b+c*c）
        ///   Az=atan2（b,a）
        ///   Va=-atan2（c,dl）+（π/2）
        /// </summary>
        public static Status GetAngleDistFromCoord(Coordinate Pt1, Coordinate Pt2, out AngleDist angleDist)
        {
            Distance Sd = 0.0;
            Distance Hd = 0.0;
            Distance Vd = 0.0;
            // All five outputs are set to empty first, so every early error return hands back a
            // uniformly empty result instead of defaults.
            angleDist.VdVal = angleDist.HdVal = angleDist.SdVal = Distance.DataEmpty;
            angleDist.HaVal = angleDist.VaVal = Angle.DataEmpty;
            // Only plan coordinates are required. A missing Z is tolerated: CalcDistByCoord then
            // makes the sight level, with Sd equal to Hd and Vd 0.
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return Status.ErrorParameter;
            }

            // Coincident plan positions have no direction, so they are rejected before any Atan2
            // call could return a meaningless angle.
            if (Pt1.Equals2D(Pt2))
            {
                return Status.ErrorSameCoord;
            }

            CalcDistByCoord(Pt1, Pt2, out Sd, out Hd, out Vd);
            angleDist.SdVal = Sd;
            angleDist.HdVal = Hd;
            angleDist.VdVal = Vd;
            // Azimuth from Pt1 to Pt2, clockwise from N. For Pt2 10 m due east of Pt1, Atan2(10,
            // 0) gives π/2.
            angleDist.HaVal = CalcDirAngByCoord(Pt1, Pt2);
            // Zenith-style vertical angle: π/2 for a level sight and smaller as Pt2 rises above
            // Pt1.
            angleDist.VaVal = CalcVAngByCoord(Pt1, Pt2);
            //AtanをAtan2に変更したので-π~πの範囲なので0～2πに変換する
            angleDist.HaVal = Angle.Normalization(angleDist.HaVal);
            angleDist.VaVal = Angle.Normalization(angleDist.VaVal);
            // D_OverRange here means a helper could not produce a direction. It is reported as
            // ErrorInvalidCoord rather than passed on as an angle.
            if (angleDist.HaVal == D_OverRange || angleDist.VaVal == D_OverRange)
            {
                return Status.ErrorInvalidCoord;
            }

            return Status.General;
        }

        /// <summary>
        /// 始点から2辺の距離と水平角の形で読み取る必要があるためメインを分ける
        /// Pt1:始点
        /// </summary>
        public static Status GetAngleDistFromCoord(Coordinate Pt1, Coordinate Pt2, Coordinate Pt3, out Angle Ha,
                                                   out Distance Hd1, out Distance Hd2)
        {
            AngleDist angleDist1 = new AngleDist();
            AngleDist angleDist2 = new AngleDist();
            Ha = Angle.DataEmpty;
            Hd1 = Distance.DataEmpty;
            Hd2 = Distance.DataEmpty;

            //全て同じ座標だったエラー
            if (Pt1.Equals2D(Pt2) || Pt1.Equals2D(Pt3) || Pt2.Equals2D(Pt3))
            {
                return Status.ErrorSameCoord;
            }

            // Both azimuths are taken from the same station Pt1, so their difference is the
            // clockwise horizontal angle from the Pt2 sight to the Pt3 sight.
            Status Ret = GetAngleDistFromCoord(Pt1, Pt2, out angleDist1);
            Status Ret2 = GetAngleDistFromCoord(Pt1, Pt3, out angleDist2);
            if (Ret != Status.General && Ret2 != Status.General)
            {
                return Status.ErrorInvalidCoord;
            }

            // A negative difference is wrapped by adding a full turn. Azimuths of 350° to Pt2 and
            // 10° to Pt3 give −340°, which becomes 20°.
            Ha = (angleDist2.HaVal - angleDist1.HaVal);
            if ((double) Ha < 0)
            {
                Ha = ((Angle) (2 * Math.PI)) - (-Ha);
            }
            Ha = Angle.Normalization(Ha);
            // The distances returned are Pt1–Pt2 and Pt1–Pt3 in plan, not the distance between Pt2
            // and Pt3.
            Hd1 = angleDist1.HdVal;
            Hd2 = angleDist2.HdVal;
            return Status.General;
        }

        /// <summary>
        /// 2次元での座標計算です。
        /// </summary>
        public static Status GetCoordFromAngDist(Coordinate Pt1, AngleDist angleDist, out Coordinate coord)
        {
            coord = new Coordinate();
            // Only the station's plan position is required; its height is optional.
            if (!Pt1.N.HasValue || !Pt1.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }

            double hd, vd, ha;
            // A negative horizontal distance becomes a positive one in the reversed direction. Hd
            // −5 at azimuth 0 is turned into 5 at π, which puts the point 5 m south of Pt1.
            if ((double) angleDist.HdVal < 0)
            {
                //マイナスだったら向きが違うほうに点を作る
                hd = -angleDist.HdVal; 
                ha = Angle.Normalization(angleDist.HaVal + (Angle) Math.PI);
            }
            else
            {
                hd = angleDist.HdVal;
                ha = angleDist.HaVal;
            }
            vd = angleDist.VdVal;
            // Azimuth runs from N toward E, so N takes the cosine and E the sine. Hd 10 at π/2
            // adds 10 to E and nothing to N.
            double l = hd * Math.Cos(ha);
            double m = hd * Math.Sin(ha);
            coord.N = l + Pt1.N;
            coord.E = m + Pt1.E;
            // Z is the station height plus the height difference. Without a station height the
            // result Z is set to 0, not left empty.
            if (Pt1.Z.HasValue)
            {
                coord.Z = vd + Pt1.Z;
            }
            else
            {
                coord.Z = 0;
            }
            return Status.General;
        }

        /// <summary>
        /// 方位角がわからないので、方位角を出してから点の計算をします。
        /// </summary>
        public static Status GetCoordFromAngDist(Coordinate Pt1, Coordinate Pt2, AngleDist angleDist, out Coordinate coord)
        {
            coord = new Coordinate();
            RdmResult rdmResult = new RdmResult();
            // CalcRdmMain supplies the azimuth Pt1→Pt2 as the baseline. Any error status from it,
            // such as coincident points, is passed straight back.
            Status Ret = CalcRdmMain(Pt1, Pt2, out rdmResult);
            if (Ret != Status.General)
            {
                return Ret;
            }
            // The supplied horizontal angle is relative to the Pt1→Pt2 line; adding the baseline
            // azimuth makes it absolute. A baseline of 90° plus an angle of 30° places the new
            // point at azimuth 120° from Pt1.
            angleDist.HaVal += rdmResult.rHa;
            return GetCoordFromAngDist(Pt1, angleDist, out coord);
        }

        /// <summary>
        /// 2次元(XY)の距離を求めるというメモです。
        /// 3次元での始点、終点の座標値を与えて、2次元（XY）の水平距離と斜距離を取得。
        /// 底辺の長さ、高低差、ピタゴラスの定理を用いて求めます。
        /// 
        /// 計算方法は始点をA 終点Bとして直角三角形Cを作ります。
        /// ピタゴラスの定理を用いてAからCにかかる辺は以下の様な式になります
        /// 　　Œ　式　√（（BのN座標値-AのN座標値）^2＋（ＢのE座標-AのE座標）^2）
        /// 
        ///   ゼロ割を防ぐために高さが取得できないときは0をいれる
        /// </summary>
        private static Status CalcDistByCoord(Coordinate Pt1, Coordinate Pt2, out Distance Sd, out Distance Hd, out Distance Vd)
        {
            Vd = 0;
            Hd = 0;
            Sd = 0;
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return Status.ErrorParameter;
            }

            // The squared N and E differences feed both distances. Differences of 3 and 4 give Hd
            // 5, and adding a rise of 12 gives Sd 13 and Vd 12.
            double slopeOther = (Pt1.N - Pt2.N) * (Pt1.N - Pt2.N);
            double slopeOther2 = (Pt1.E - Pt2.E) * (Pt1.E - Pt2.E);
            Hd = (Distance) Math.Sqrt(slopeOther + slopeOther2);
            // If either height is missing the sight is treated as level, which avoids arithmetic
            // on an empty height.
            if (!Pt1.Z.HasValue || !Pt2.Z.HasValue)
            {
                Sd = Hd;
                Vd = 0;
            }
            else
            {
                double slopeOther3 = (Pt2.Z - Pt1.Z) * (Pt2.Z - Pt1.Z);
                Sd = (Distance) Math.Sqrt(slopeOther + slopeOther2 + slopeOther3);
                // Vd keeps its sign and is positive when Pt2 is higher than Pt1.
                Vd = Pt2.Z - Pt1.Z;
            }
            return Status.General;
        }

        /// <summary>
        /// 鉛直角を求める
        /// </summary>
        private static Angle CalcVAngByCoord(Coordinate Pt1, Coordinate Pt2)
        {
            Angle Va;
            double slopeNE = Pt2.N - (double) Pt1.N;
            double slopeEE = Pt2.E - (double) Pt1.E;
            double slopeNelope2 = slopeNE * slopeNE;
            double slopeEEslope2 = slopeEE * slopeEE;
            double slopeZ = Pt2.Z - (double) Pt1.Z;
            double L = Math.Sqrt(slopeNelope2 + slopeEEslope2);
            // Points that coincide in all three axes have no direction and return the D_OverRange
            // sentinel.
            if (L == 0 && slopeZ == 0)
            {
                Va = D_OverRange;
            }
            else
            {
                // Atan2 gives the elevation above horizontal; subtracting it from 2.5π and
                // normalising turns it into a zenith angle. A level sight (elevation 0) yields
                // π/2, and a 45° rise yields 2.25π, normalised to π/4.
                Va = (Angle) Math.Atan2(slopeZ, L);
                Va = (Angle) (2 * Math.PI + Math.PI / 2) - Va;
                Va = Angle.Normalization(Va);
            }
            return Va;
        }

        /// <summary>
        /// 方位角　座標の値から方位角 Atan2(E座標値の差,N座標値の差)
        /// </summary>
        public static Angle CalcDirAngByCoord(Coordinate Pt1, Coordinate Pt2)
        {
            // A missing N or E, or a zero offset in both axes, returns the D_OverRange sentinel
            // instead of an angle, so callers must test for it.
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return D_OverRange;
            }

            double dn = Pt2.N - (double) Pt1.N;
            double de = Pt2.E - (double) Pt1.E;
            Angle angle;
            if (dn == 0 && de == 0)
            {
                angle = D_OverRange;
            }
            else
            {
                // The raw Atan2 value lies in −π..π. Callers that need 0..2π normalise it, as
                // GetAngleDistFromCoord does.
                angle = (Angle) Math.Atan2(de, dn);
            }

            return angle;
        }
        /// <summary>
        /// 護岸杭から車道端への置くが長さCutOffの設定、その他パターンはファイル"ｺｰﾅｰ補正sokuryou_calculate_function.docx"を参照してください
        /// </summary>
        public static Status CalcCornerCutOffLine(CornerCutOffLineType type, Distance[] typeDist, Coordinate[] ptArray,
                                                  out CornerCutOffLineResult result)
        {
            result = new CornerCutOffLineResult();
            // Every point needs N and E. Z is optional and only decides at the end whether
            // cut-point heights are computed.
            for (int i = 0; i < ptArray.Length; i++)
            {
                if (!ptArray[i].N.HasValue || !ptArray[i].E.HasValue)
                {
                    return Status.ErrorInvalidCoord;
                }
            }

            // The corner point ptArray[2] is projected onto the line through the first two points.
            // Its distance from that foot shows how far the three points are from lying on one
            // line.
            Line2D linePts = new Line2D(ptArray[0], ptArray[1]);
            Coordinate i_pt = new Coordinate();
            Status Ret = GetIntersectPT(linePts, ptArray[2], ref i_pt);
            if (Ret != Status.General)
            {
                return Ret;
            }
            Distance distTemp = ptArray[2].CalcHorizontalDistance(i_pt);
            //3点の座標から、角度を繰り返し求めるため、3点の重なりが無いかチェックしておく
            if (ptArray.Length == 3)
            {
                if (distTemp < 0.0005)
                {
                    return Status.ErrorInvalidCoord;
                }
            }
            else
            {
                if (ptArray[0].Equals2D(ptArray[1])
                    && ptArray[0].Equals2D(ptArray[2])
                    && ptArray[0].Equals2D(ptArray[3])
                    && ptArray[1].Equals2D(ptArray[2])
                    && ptArray[1].Equals2D(ptArray[3])
                    && ptArray[2].Equals2D(ptArray[3])
                    )
                {
                    Coordinate i_pt2 = new Coordinate();
                    GetIntersectPT(linePts, ptArray[3], ref i_pt2);
                    Distance distTemp2 = ptArray[3].CalcHorizontalDistance(i_pt2);
                    if (distTemp < 0.0005 && distTemp2 < 0.0005)
                    {
                        return Status.ErrorInvalidCoord;
                    }
                }
            }

            // With four points the legs are lines (0,1) and (2,3), and the corner is where they
            // cross. If ExistOnPartLine reports Others for both segments, the points are treated
            // as being in the wrong order.
            if (ptArray.Length == 4)
            {
                Line2D l0 = new Line2D(ptArray[0], ptArray[1]);
                Line2D l1 = new Line2D(ptArray[2], ptArray[3]);

                Coordinate squarePt = new Coordinate();
                Ret = GetIntersect2L(l0, l1, ref squarePt);
                if (Ret != Status.General)
                {
                    return Ret;
                }
                PartLine partLine0 = new PartLine(ptArray[0], ptArray[1]);
                PartLine partLine1 = new PartLine(ptArray[2], ptArray[3]);
                StatusLineCoord status0 = partLine0.ExistOnPartLine(squarePt);
                StatusLineCoord status1 = partLine1.ExistOnPartLine(squarePt);
                if (status0 == StatusLineCoord.Others && status1 == StatusLineCoord.Others)
                {
                    return Status.ErrorPointArrayOrder;
                }
            }
            // typeDist[0] is always required. PointDistance also needs typeDist[1], because each
            // leg then gets its own distance.
            if (typeDist[0] == Distance.DataEmpty)
            {
                return Status.ErrorInvalidCoord;
            }

            if (type == CornerCutOffLineType.PointDistance && typeDist[1] == Distance.DataEmpty)
            {
                return Status.ErrorInvalidCoord;
            }

            // Three points must all differ in plan. With four points only the two ends of each leg
            // must differ, because the legs may share the corner point.
            if (ptArray.Length == 3)
            {
                if (ptArray[0].Equals2D(ptArray[1]) || ptArray[0].Equals2D(ptArray[2]) ||
                    ptArray[1].Equals2D(ptArray[2]))
                {
                    return Status.ErrorSameCoord;
                }
            }
            else
            {
                if (ptArray[0].Equals2D(ptArray[1]) || ptArray[2].Equals2D(ptArray[3]))
                {
                    return Status.ErrorSameCoord;
                }
            }
            Coordinate[] tempPtArray = new Coordinate[3];
            Distance[] distArray = new Distance[2];

            Angle angle;
            bool isOpposite = false;
            // Returns the corner angle (at most π), the points reordered as [leg end A, leg end B,
            // corner], and whether the two legs were swapped to obtain that angle.
            Ret = GetTopAngleAndDistCoord(ptArray, out angle, out tempPtArray, out isOpposite);

            if (Ret != Status.General)
            {
                return Ret;
            }
            // CutOffLength: typeDist[0] is the chord across the corner, and each leg gets
            // c/2/sin(θ/2). With θ = 90° and c = 10 that is 5/0.7071 = 7.071 from the corner on
            // each leg.
            if (type == CornerCutOffLineType.CutOffLength)
            {
                distArray[0] = typeDist[0] / 2 / (Distance) Math.Sin(angle / 2);
                distArray[1] = distArray[0];
            }
            else if (type == CornerCutOffLineType.PerpendicularLine)
            {
                distArray[0] = typeDist[0] / (Distance) Math.Cos(angle / 2);
                distArray[1] = distArray[0];
            }
            else if (type == CornerCutOffLineType.PointDistance)
            {
                if (isOpposite)
                {
                    distArray[0] = typeDist[1];
                    distArray[1] = typeDist[0];
                }
                else
                {
                    distArray[0] = typeDist[0];
                    distArray[1] = typeDist[1];
                }
            }

            result.CornerCutOffPtArray = new Coordinate[2];
            result.CornerCutOffPtArray[0] = new Coordinate();
            // A zero relative angle with the leg end as baseline puts each cut point on its leg,
            // distArray metres from the corner.
            AngleDist angleDist1 = new AngleDist(0, (Angle) (Math.PI / 2), 0, distArray[0], 0);
            GetCoordFromAngDist(tempPtArray[2], tempPtArray[0], angleDist1, out result.CornerCutOffPtArray[0]);

            result.CornerCutOffPtArray[1] = new Coordinate();
            AngleDist angleDist2 = new AngleDist(0, (Angle) (Math.PI / 2), 0, distArray[1], 0);
            GetCoordFromAngDist(tempPtArray[2], tempPtArray[1], angleDist2, out result.CornerCutOffPtArray[1]);
            //出力の順番調整
            if (OpposeSidePoint(ptArray, result.CornerCutOffPtArray[0]))
            {
                Coordinate[] tempCoord = new Coordinate[2];
                tempCoord[0] = result.CornerCutOffPtArray[0];
                tempCoord[1] = result.CornerCutOffPtArray[1];
                result.CornerCutOffPtArray[0] = tempCoord[1];
                result.CornerCutOffPtArray[1] = tempCoord[0];
            }

            // Heights are interpolated along each leg. bOpposite is false here because the output
            // order was already corrected just above.
            CalcCornerCutPointHeight(ptArray, false, ref result);
            return Status.General;
        }

        /// <summary>
        /// 角のある座標とそれ以外の点を入れ替えて返します
        /// ptArray[2] を入れ替えないといけない
        /// </summary>
        private static Status GetTopAngleAndDistCoord(Coordinate[] ptArray, out Angle angle, out Coordinate[] distCoord,
                                                      out bool bOpposite)
        {
            angle = new Angle();
            distCoord = new Coordinate[3];
            bOpposite = false;
            bOpposite = false;
            //ptArrayは三角か四角しかありえない
            if (ptArray.Length == 3)
            {
                distCoord[0] = ptArray[0];
                distCoord[1] = ptArray[1];
                distCoord[2] = ptArray[2];
            }
            else if (ptArray.Length == 4)
            {
                // With four points, two coincident entries mean the legs share an end; that point
                // becomes the corner and the other two become the leg ends. For example,
                // ptArray[1] equal to ptArray[2] gives corner ptArray[1] and ends ptArray[0] and
                // ptArray[3].
                if (ptArray[0].Equals2D(ptArray[2]))
                {
                    distCoord[0] = ptArray[1];
                    distCoord[1] = ptArray[3];
                    distCoord[2] = ptArray[0];
                }
                else if (ptArray[0].Equals2D(ptArray[3]))
                {
                    distCoord[0] = ptArray[1];
                    distCoord[1] = ptArray[2];
                    distCoord[2] = ptArray[0];
                }
                else if (ptArray[1].Equals2D(ptArray[2]))
                {
                    distCoord[0] = ptArray[0];
                    distCoord[1] = ptArray[3];
                    distCoord[2] = ptArray[1];
                }
                else if (ptArray[1].Equals2D(ptArray[3]))
                {
                    distCoord[0] = ptArray[0];
                    distCoord[1] = ptArray[2];
                    distCoord[2] = ptArray[1];
                }
                else
                {
                    //  (0,1) (2,3)が対象。角の交点を求める
                    distCoord[0] = ptArray[0];
                    // When the legs are separate, the corner is where lines (0,1) and (2,3) cross.
                    // Parallel legs return the intersection status instead of an angle.
                    Line2D line1 = new Line2D(ptArray[0], ptArray[1]);
                    Line2D line2 = new Line2D(ptArray[2], ptArray[3]);
                    Status Ret = GetIntersect2L(line1, line2, ref distCoord[2]);
                    if (Ret != Status.General)
                    {
                        return Ret;
                    }
                    distCoord[1] = ptArray[3];
                }
            }
            else
            {
                return Status.ErrorInvalidCoord;
            }

            Distance ha = Distance.DataEmpty;
            Distance hd = Distance.DataEmpty;
            Angle Center_to_1 = Angle.DataEmpty;
            // Measures the clockwise angle at the corner from end A to end B.
            Status Ret2 = GetAngleDistFromCoord(distCoord[2], distCoord[0], distCoord[1], out Center_to_1, out ha, out hd);
            if (Ret2 != Status.General)
            {
                return Ret2;
            }

            // A reflex reading means the ends were taken in the other rotational order. Swapping
            // them and using 2π minus the angle gives the interior angle: a reading of 270°
            // becomes 90°, with bOpposite set so callers can restore leg order.
            if (Center_to_1 > Math.PI)
            {
                Center_to_1 = ((Angle) (2 * Math.PI)) - Center_to_1;
                Coordinate tempCoord = distCoord[0];
                distCoord[0] = distCoord[1];
                distCoord[1] = tempCoord;
                bOpposite = true;
            }
            angle = Center_to_1;
            return Status.General;
        }

        /// <summary>
        /// 逆側の座標を求める
        /// </summary>
        private static bool OpposeSidePoint(Coordinate[] ptArray, Coordinate lineResultOpt)
        {
            Line2D linePt0, linePt1;
            if (ptArray.Length == 3)
            {
                linePt0 = new Line2D(ptArray[0], ptArray[2]);
                linePt1 = new Line2D(ptArray[1], ptArray[2]);
            }
            else
            {
                linePt0 = new Line2D(ptArray[0], ptArray[1]);
                linePt1 = new Line2D(ptArray[2], ptArray[3]);
            }
            Coordinate tempPt0 = new Coordinate();
            Coordinate tempPt1 = new Coordinate();
            GetIntersectPT(linePt0, lineResultOpt, ref tempPt0);
            GetIntersectPT(linePt1, lineResultOpt, ref tempPt1);
            Distance dist0 = lineResultOpt.CalcHorizontalDistance(tempPt0);
            Distance dist1 = lineResultOpt.CalcHorizontalDistance(tempPt1);
            return dist0 > dist1;
        }

        /// <summary>
        /// 護岸杭から半径Radiusにより決定される円弧の座標値</summary>
        public static Status CalcCornerCutOffCurve(CornerCutOffCurveType type, Distance typeDist, int divNum,
                                                   Coordinate[] ptArray, out CornerCutOffCurveResult result)
        {
            Angle angle;
            Distance radius;
            Coordinate centerPt;
            CornerCutOffLineResult lineResult;
            Status Ret = CalcCornerCurveMain(type, typeDist, ptArray, out result, out angle, out radius, out centerPt,
                                             out lineResult);
            if (Ret != Status.General)
            {
                return Ret;
            }

            // After CalcCornerCurveMain the angle is the arc's central angle, so angle × radius is
            // the arc length.
            double circleLength = angle * radius;
            // At least two divisions are needed so that the arc has one or more interior points.
            if (divNum < 2)
            {
                return Status.ErrorParameter;
            }

            result.CornerCutOffPtArray = new Coordinate[divNum + 1];

            // Equal angular steps: a central angle of π/2 with divNum 4 gives steps of π/8. The
            // result holds divNum + 1 points, with the two tangent points at the ends.
            double diffAngleTemp = angle / ((Angle) divNum);
            Angle diffAngle = Angle.DataEmpty;
            // Decides which tangent point comes first and the sign of the step before the interior
            // points are generated.
            SetStartEndPoint(ptArray, lineResult, divNum, diffAngleTemp, ref diffAngle, ref result);
            Ret = CalcDivisionPoint(centerPt, diffAngle, radius, divNum, (Distance) circleLength, ref result);
            if (Ret != Status.General)
            {
                return Ret;
            }
            return Status.General;
        }

        /// <summary>
        /// 護岸杭から半径Radiusにより決定される円弧の座標値</summary>
        public static Status CalcCornerCutOffCurve(CornerCutOffCurveType type, Distance typeDist, Distance pitch,
                                                   Coordinate[] ptArray, out CornerCutOffCurveResult result)
        {
            Angle angle;
            Distance radius;
            Coordinate centerPt;
            CornerCutOffLineResult lineResult;
            Status Ret = CalcCornerCurveMain(type, typeDist, ptArray, out result, out angle, out radius, out centerPt,
                                             out lineResult);
            if (Ret != Status.General)
            {
                return Ret;
            }
            double circleLength = angle * radius;
            // The pitch fits (int)(arc/pitch) whole times, and one is added so the end tangent
            // point closes a final shorter step. An arc of 15.708 with pitch 5 gives 4: interior
            // points at 5, 10 and 15 m of arc, then 0.708 m to the end.
            int divNum = (int) (circleLength / pitch) + 1;
            if (divNum <= 1)
            {
                return Status.ErrorParameter;
            }
            result.CornerCutOffPtArray = new Coordinate[divNum + 1];

            Angle diffAngle = Angle.DataEmpty;
            // The step angle is pitch divided by radius: pitch 5 on radius 10 is 0.5 rad.
            double diffAngleTemp = (double) (pitch / radius);
            SetStartEndPoint(ptArray, lineResult, divNum, diffAngleTemp, ref diffAngle, ref result);
            Ret = CalcDivisionPoint(centerPt, diffAngle, radius, divNum, (Distance) circleLength, ref result);
            if (Ret != Status.General)
            {
                return Ret;
            }

            return Status.General;
        }

        /// <summary>
        /// 円について計算する前に下準備する部分
        /// </summary>
        private static Status CalcCornerCurveMain(CornerCutOffCurveType type, Distance typeDist, Coordinate[] ptArray,
                                                  out CornerCutOffCurveResult result, out Angle angle,
                                                  out Distance radius, out Coordinate centerPt,
                                                  out CornerCutOffLineResult lineResult)
        {
            angle = Angle.DataEmpty;
            radius = Distance.DataEmpty;
            lineResult = new CornerCutOffLineResult();
            centerPt = new Coordinate();
            result = new CornerCutOffCurveResult();
            result.circleInfo = new CircleInfo();
            // The circle info starts empty, so an early error return carries no leftover centre or
            // radius.
            result.circleInfo.center = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            result.circleInfo.Radius = Distance.DataEmpty;
            result.circleInfo.ArcLength = Distance.DataEmpty;

            if (typeDist < 0)
            {
                return Status.ErrorParameter;
            }

            Distance cutLength = 0;

            Coordinate[] tempPtArray = new Coordinate[3];
            bool bOpposite = false;
            Status Ret = GetTopAngleAndDistCoord(ptArray, out angle, out tempPtArray, out bOpposite);

            if (Ret != Status.General)
            {
                return Ret;
            }

            // Ha is the base angle of the isosceles triangle formed by the corner and the two
            // tangent points. A corner angle θ of 90° gives Ha = 45°.
            Angle Ha = (Angle) (Math.PI / 2) - angle / 2;
            // PointDistance takes typeDist as the chord and derives the radius from it. Otherwise
            // typeDist is the radius and the chord follows: radius 10 with θ = 90° gives chord 2 ×
            // 10 × sin45° = 14.142.
            if (type == CornerCutOffCurveType.PointDistance)
            {
                radius = typeDist / 2 / (Distance) Math.Sin(Ha);
                cutLength = typeDist;
            }
            else
            {
                radius = typeDist;
                cutLength = radius * (Distance) Math.Sin(Ha) * 2;
            }

            Distance[] cutTypeDist = new Distance[1];
            cutTypeDist[0] = cutLength;
            // The first run checks the raw points. The second run, on the reordered corner triple,
            // supplies the tangent points that are actually used.
            Ret = CalcCornerCutOffLine(CornerCutOffLineType.CutOffLength, cutTypeDist, ptArray, out lineResult);
            if (Ret != Status.General)
            {
                return Ret;
            }
            Ret = CalcCornerCutOffLine(CornerCutOffLineType.CutOffLength, cutTypeDist, tempPtArray, out lineResult);
            // Heights come from the original points, with bOpposite, so each tangent point takes
            // the height of its own leg.
            CalcCornerCutPointHeight(ptArray, bOpposite, ref lineResult);
            // The centre lies on the bisector at (corner-to-tangent distance)/cos(θ/2). A tangent
            // distance of 10 with θ = 90° puts it 14.142 from the corner, which is 10 from each
            // leg.
            Distance distSite = tempPtArray[2].CalcHorizontalDistance(lineResult.CornerCutOffPtArray[0]);
            distSite = distSite / (Distance) Math.Cos(angle / 2);
            // A relative angle of θ/2 from the corner→end A direction points along the bisector.
            AngleDist angleDist = new AngleDist(angle / 2, (Angle) (Math.PI / 2), 0, distSite, 0);
            Ret = GetCoordFromAngDist(tempPtArray[2], tempPtArray[0], angleDist, out centerPt);

            result.circleInfo.center = centerPt;
            // The angle out-parameter is replaced here by the central angle between the tangent
            // points. Callers use this value for arc length and division.
            CalcIncludedAngle(centerPt, lineResult.CornerCutOffPtArray[0], lineResult.CornerCutOffPtArray[1], out angle);
            result.circleInfo.ArcLength = radius * angle;
            result.circleInfo.Radius = radius;
            if (Ret != Status.General)
            {
                return Ret;
            }
            return Status.General;
        }

        /// <summary>
        /// 中心から挟まれた角度が180度を越えていたときの対応
        /// </summary>
        private static bool CalcIncludedAngle(Coordinate center, Coordinate ptStart, Coordinate ptEnd, out Angle angle)
        {
            Distance hdTemp = 0.0;
            Distance vdTemp = 0.0;
            // The clockwise angle at the centre from start to end is folded to at most π, so the
            // shorter arc is always measured. false means the three-point measurement did not
            // return General.
            if (GetAngleDistFromCoord(center, ptStart, ptEnd, out angle, out hdTemp, out vdTemp) == Status.General)
            {
                if (angle > Math.PI)
                {
                    angle = (Angle) (Math.PI * 2) - angle;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 高さの算出
        /// いいアイデアが浮かばないのでCOG14から量を流用
        /// </summary>
        private static void CalcCornerCutPointHeight(Coordinate[] ptArray, bool bOpposite,
                                                     ref CornerCutOffLineResult result)
        {
            // bOpposite decides which output point takes which leg's height. Normally point 0
            // takes the first leg and point 1 the second; the assignment is reversed when the legs
            // were swapped.
            int bOppsiteCode = bOpposite ? 1 : 0;
            int Code = bOpposite ? 0 : 1;
            if (ptArray.Length == 3)
            {
                // All input heights are needed; otherwise both output points get an empty Z.
                if (ptArray[0].Z.HasValue && ptArray[1].Z.HasValue && ptArray[2].Z.HasValue)
                {
                    // With three points both legs start at the corner ptArray[2].
                    CalcCornerCutPointHeightMain(ptArray[2], ptArray[0],
                                                 ref result.CornerCutOffPtArray[bOppsiteCode]);
                    CalcCornerCutPointHeightMain(ptArray[2], ptArray[1], ref result.CornerCutOffPtArray[Code]);
                }
                else
                {
                    result.CornerCutOffPtArray[0].Z = Distance.DataEmpty;
                    result.CornerCutOffPtArray[1].Z = Distance.DataEmpty;
                }
            }
            else
            {
                if (ptArray[0].Z.HasValue && ptArray[1].Z.HasValue && ptArray[2].Z.HasValue && ptArray[3].Z.HasValue)
                {
                    CalcCornerCutPointHeightMain(ptArray[0], ptArray[1],
                                                 ref result.CornerCutOffPtArray[bOppsiteCode]);
                    CalcCornerCutPointHeightMain(ptArray[2], ptArray[3], ref result.CornerCutOffPtArray[Code]);
                }
                else
                {
                    result.CornerCutOffPtArray[0].Z = Distance.DataEmpty;
                    result.CornerCutOffPtArray[1].Z = Distance.DataEmpty;
                }
            }
        }

        private static void CalcCornerCutPointHeightMain(Coordinate ptA, Coordinate ptB, ref Coordinate coord)
        {
            // Z is set to 0 before projecting, so the returned offset height is minus the leg
            // height at the foot, and negating it gives the interpolated leg height. A leg rising
            // from Z 10 to 14 with the foot at mid-length gives an offset height of −12 and Z 12.
            coord.Z = 0;
            LineOffsetResult result;
            CalcLineOffset(ptA, ptB, coord, out result);
            coord.Z = -1 * result.OffsetHeight;
        }

        /// <summary>
        /// 点の順番をコーナーカットオフ線の2点の順番に設定して、角度も返します
        /// </summary>
        private static void SetStartEndPoint(Coordinate[] ptArray, CornerCutOffLineResult lineResult, int divNum,
                                             double diffAngleTemp, ref Angle diffAngle, ref CornerCutOffCurveResult result)
        {
            // If the first tangent point lies nearer the second leg, the second tangent point
            // starts the arc and the step angle is positive. Otherwise the first starts and the
            // steps are negative. The step sign is therefore tied to which end is placed at index
            // 0.
            if (OpposeSidePoint(ptArray, lineResult.CornerCutOffPtArray[0]))
            {
                result.CornerCutOffPtArray[0] = lineResult.CornerCutOffPtArray[1];
                result.CornerCutOffPtArray[divNum] = lineResult.CornerCutOffPtArray[0];
                diffAngle = diffAngleTemp;
            }
            else
            {
                result.CornerCutOffPtArray[0] = lineResult.CornerCutOffPtArray[0];
                result.CornerCutOffPtArray[divNum] = lineResult.CornerCutOffPtArray[1];
                diffAngle = -diffAngleTemp;
            }
        }
        /// <summary>
        /// 2点の間の分割点を求めます。
        /// </summary>
        private static Status CalcDivisionPoint(Coordinate centerPt, Angle diffAngle, Distance radius, int divNum,
                                                Distance circleLength, ref CornerCutOffCurveResult result)
        {
            // The height change per step is the end-to-start difference spread over the arc
            // length. Z 10 to 12 over 15.708 m of arc with 5 m steps gives 2/15.708 × 5 = 0.637
            // per step.
            Distance deltaHeight = result.CornerCutOffPtArray[result.CornerCutOffPtArray.Length - 1].Z -
                                   result.CornerCutOffPtArray[0].Z;
            deltaHeight = deltaHeight / circleLength; //その分割先の点数で割って、1m辺りの増加幅を出す
            double lengthPerDiffHyoji = Math.Abs(diffAngle * radius); //1τあたりの円弧長
            deltaHeight = deltaHeight * (Distance) lengthPerDiffHyoji;
            for (int calcCount = 1; calcCount < divNum; calcCount++)
            {
                // Each interior point is the start point turned about the centre by calcCount
                // steps, at radius distance, with the start direction as the baseline.
                AngleDist angleDist = new AngleDist(diffAngle * calcCount, (Angle) (Math.PI / 2), 0, radius, 0); //回転に注意
                Status Ret = GetCoordFromAngDist(centerPt, result.CornerCutOffPtArray[0], angleDist,
                                                 out result.CornerCutOffPtArray[calcCount]);

                // Heights rise linearly from the start point's height. Callers set both end
                // heights before this runs.
                result.CornerCutOffPtArray[calcCount].Z = result.CornerCutOffPtArray[0].Z + deltaHeight * calcCount;
                if (Ret != Status.General)
                {
                    return Ret;
                }
            }

            return Status.General;
        }

        public static Status CalcCurveOffset(Coordinate Pt1, Coordinate Pt2, double Radius, Coordinate observedPt,
                                             out CurveOffsetResult result)
        {
            // Station and offset of observedPt against a curve fixed by its two ends and a signed
            // radius; a positive radius puts the centre to the right of travel. The first step
            // builds the curve geometry, the second measures along the arc, and the third
            // re-measures on a tangent line when the station falls outside the arc.
            Status Ret;
            Ret = CalcCurveOffsetMain(Pt1, Pt2, Radius, observedPt, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }

            Ret = CurveOffsetMain(result.CoordP0, result.AzuimuthToP1, result.Radius, result.IA, result.ArcLength,
                                  observedPt, result.CoordP1, result.CoordP2, result.HA1, result.HA2, false,
                                  ref result);
            // A station below 0 or beyond the arc length is recomputed on the start or end tangent
            // line.
            CalcLineOffset(observedPt, (Distance) result.ArcLength, ref result);
            return Ret;
        }

        private static Status CalcCurveOffsetMain(Coordinate Pt1, Coordinate Pt2, double Radius, Coordinate observedPt,
                                                  out CurveOffsetResult result)
        {
            result = new CurveOffsetResult();

            if (!Pt1.N.HasValue || !Pt1.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }
            // The chord length is checked against the diameter before any circle is built.
            double L_Math =
                Math.Sqrt((Pt2.N - Pt1.N) * (Pt2.N - Pt1.N) + (Pt2.E - Pt1.E) * (Pt2.E - Pt1.E));
            //半径0の場合においても半径半無限大の場合も今のエラー扱い
            if (Radius == 0)
            {
                return Status.ErrorParameter;
            }

            // A chord longer than the diameter cannot fit the radius: a chord of 10 with radius 4
            // is rejected.
            if (2 * Math.Abs(Radius) < L_Math)
            {
                return Status.ErrorParameter;
            }

            Angle AZ_Math = Angle.DataEmpty;
            // Chord azimuth from N toward E, written as π/2 minus the angle from the E axis. This
            // equals Atan2(dE, dN) modulo a full turn.
            AZ_Math = (Angle) (-Math.Atan2(Pt2.N - Pt1.N, Pt2.E - Pt1.E) + Math.PI / 2);
            // Circles of radius |R| around both ends meet at the two possible centres.
            Circle2D cir_Math1 = new Circle2D(Pt1, Math.Abs(Radius));
            Circle2D cir_Math2 = new Circle2D(Pt2, Math.Abs(Radius));
            Coordinate[] ptCir = new Coordinate[2];
            GetIntersectCC(cir_Math1, cir_Math2, ref ptCir);
            Coordinate coordP0 = new Coordinate();
            //交差点のコーディネートを算出
            Angle angleTemp = Angle.DataEmpty;
            Distance hdTemp = Distance.DataEmpty;
            Distance vdTemp = Distance.DataEmpty;
            //交差点Ia含む角度が割り出せればいい
            GetAngleDistFromCoord(ptCir[0], Pt1, Pt2, out angleTemp, out hdTemp, out vdTemp);
            // A single intersection (chord equal to the diameter) leaves only one possible centre.
            if (ptCir[1].N == Distance.DataEmpty && ptCir[1].E == Distance.DataEmpty)
            {
                coordP0 = ptCir[0];
            }
            else
            {
                // A positive radius takes the centre whose clockwise Pt1→Pt2 angle is under π, and
                // a negative radius takes the other. Example: Pt1 (0,0), Pt2 (0,10) in N,E with R
                // 10 give candidates (8.66, 5) and (−8.66, 5); seen from (−8.66, 5) the angle is
                // 60°, so that is the centre.
                if (Radius > 0)
                {
                    if ((double) angleTemp < Math.PI)
                    {
                        coordP0 = ptCir[0];
                    }
                    else
                    {
                        coordP0 = ptCir[1];
                    }
                }
                else
                {
                    if ((double) angleTemp < Math.PI)
                    {
                        coordP0 = ptCir[1];
                    }
                    else
                    {
                        coordP0 = ptCir[0];
                    }
                }
            }
            if (coordP0 == ptCir[1])
            {
                GetAngleDistFromCoord(ptCir[1], Pt1, Pt2, out angleTemp, out hdTemp, out vdTemp);
            }
            // For a negative radius the counter-clockwise sweep is a full turn minus the clockwise
            // angle.
            if (Radius > 0)
            {
                angleTemp = Angle.Normalization(angleTemp);
            }
            else
            {
                angleTemp = Angle.Normalization((Angle) (2 * Math.PI) - angleTemp);
            }
            // Arc length is |R| times the sweep: 10 × π/3 = 10.47 in the example.
            Distance ArcLength = (Distance) (Math.Abs(Radius) * (double) angleTemp);
            Angle AZ_Math_op1 = Angle.DataEmpty;
            // The start tangent azimuth is the chord azimuth minus half the sweep for a right-hand
            // curve, and plus it for a left-hand one: 90° − 30° = 60° in the example.
            if (Radius > 0)
            {
                AZ_Math_op1 = AZ_Math - angleTemp/2;
            }
            else
            {
                AZ_Math_op1 = AZ_Math + angleTemp/2;
            }
            AZ_Math_op1 = Angle.Normalization(AZ_Math_op1);
            //結果の丸め
            if (ArcLength > (2 * Math.PI)*Math.Abs(Radius))
            {
                ArcLength = (Distance) ((2*Math.PI)*Math.Abs(Radius));
            }

            Angle IAAngle = Angle.DataEmpty;
            // The azimuth from the centre to Pt1 is the start tangent turned a quarter turn away
            // from the centre: 60° − 90° = 330° in the example.
            if (Radius < 0)
            {
                IAAngle = Angle.Normalization(AZ_Math_op1 + (Angle) (Math.PI / 2));
            }
            else
            {
                IAAngle = Angle.Normalization(AZ_Math_op1 - (Angle) (Math.PI / 2));
            }
            // The end tangent azimuth is the start tangent turned through the sweep: 60° + 60° =
            // 120° in the example.
            Angle endP = Radius > 0 ? Angle.Normalization(AZ_Math_op1 + angleTemp) : Angle.Normalization(AZ_Math_op1 - angleTemp);
            result = new CurveOffsetResult(coordP0, IAAngle, Radius, angleTemp, ArcLength, Pt1, Pt2, AZ_Math_op1, endP, false);
            //座標を入れないパターンはここで終わり
            if (!observedPt.N.HasValue || !observedPt.E.HasValue)
            {
                //ヘアピンカーブのパターン
                if (HearPin(Pt1, Pt2,coordP0, Radius))
                {
                    return Status.ErrorHearPin;
                }
                if (Radius > 0)
                {
                    if (!CanCreateCircle(Pt1, Pt2, AZ_Math_op1, endP))
                    {
                        return Status.ErrorParameter;
                    }
                }
                else
                {
                    if (!CanCreateCircle(Pt1, Pt2, AZ_Math_op1, endP))
                    {
                        return Status.ErrorParameter;
                    }
                }
            }
            return Status.General;
        }

        public static Status CalcCurveOffset(Coordinate Pt1, Coordinate Pt2, Angle HA1, Angle HA2,
                                             Coordinate observedPt, out CurveOffsetResult result)
        {
            Status Ret;
            Ret = CalcCurveOffsetMain(Pt1, Pt2, HA1, HA2, observedPt, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }

            Ret = CurveOffsetMain(result.CoordP0, result.AzuimuthToP1, result.Radius, result.IA, result.ArcLength,
                                  observedPt, result.CoordP1, result.CoordP2, result.HA1, result.HA2, result.CalcZ,
                                  ref result);
            CalcLineOffset(observedPt, (Distance) result.ArcLength, ref result);
            return Ret;
        }

        private static Status CalcCurveOffsetMain(Coordinate Pt1, Coordinate Pt2, Angle HA1, Angle HA2,
                                                  Coordinate observedPt, out CurveOffsetResult result)
        {
            result = new CurveOffsetResult();
            Coordinate e_p = new Coordinate();
            Coordinate e_u = new Coordinate();
            Coordinate p0 = new Coordinate();
            Coordinate e_u2 = new Coordinate();
            Coordinate p3_tmp = new Coordinate();
            Coordinate p3 = new Coordinate();
            Coordinate O = new Coordinate();
            double IA = 0;
            double arc = 0;
            double azu_p1 = 0;
            double ia;
            Coordinate coordP0;

            // Tangent azimuths are normalised first so the equality and opposite-direction tests
            // compare values in the same range.
            HA1 = Angle.Normalization(HA1);
            HA2 = Angle.Normalization(HA2);

            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }
            if (Pt1.Equals2D(Pt2))
            {
                return Status.ErrorSameCoord;
            }
            // Equal start and end tangents have no deflection, so no curve can join them.
            if (HA1 == HA2)
            {
                return Status.ErrorParameter;
            }

            // e_u2 is the unit vector a quarter turn clockwise from the start tangent, which is
            // the right-hand normal.
            e_u2.N = (Distance) Math.Cos(HA1 + (Angle) (Math.PI / 2));
            e_u2.E = (Distance) Math.Sin(HA1 + (Angle) (Math.PI / 2));

            // l4 is the end tangent line through Pt2 along HA2.
            p3.N = (Distance) Math.Cos(HA2);
            p3.E = (Distance) Math.Sin(HA2);
            Line2D l4 = new Line2D(new Coordinate(Pt2.N, Pt2.E),
                                   new Coordinate(Pt2.N + p3.N, Pt2.E + p3.E));
            e_u.N = Pt2.N - Pt1.N;
            e_u.E = Pt2.E - Pt1.E;
                // E-U2が中心点へ向かう単位ベクトルから外に出す単位ベクトルに変更（ベクトルの内積を後で取りたかったので）

            bool bZCalc = false;
            // Exactly opposite tangents make a half circle. The normal through Pt1 meets the end
            // tangent at the far end of the diameter.
            if (Math.Abs(HA1 - HA2) == Math.PI)
            {
                Line2D l0_e = new Line2D(new Coordinate(Pt1.N, Pt1.E), new Coordinate(Pt1.N + e_u2.N, Pt1.E + e_u2.E));
                if (GetIntersect2L(l0_e, l4, ref p3_tmp) == Status.General)
                {
                    double a_p;
                    // The dot product of the right-hand normal with the chord gives the sign: Pt2
                    // to the right of the start tangent yields a positive radius.
                    a_p = (e_u2.N * e_u.N + e_u2.E * e_u.E);
                    IA = ((a_p / Math.Abs(a_p)) * Math.Sqrt(Math.Pow((p3_tmp.N - Pt1.N), 2.0) + Math.Pow((p3_tmp.E - Pt1.E), 2.0)));
                    // The radius is half the diameter, the centre is its midpoint, and the sweep
                    // is ±π.
                    IA /= 2;
                    O = new Coordinate((Pt1.N + p3_tmp.N) / 2, (Pt1.E + p3_tmp.E) / 2);
                    arc = Math.Abs(Math.PI*IA);
                    azu_p1 = IA < 0 ? -Math.PI : Math.PI;
                }
            }
            else
            {
                // General case: the start and end tangent lines cross at p0, and the tangent
                // length a is the distance from Pt1 to p0.
                e_p.N = (Distance) Math.Cos(HA1);
                e_p.E = (Distance) Math.Sin(HA1);
                Line2D l0_n = new Line2D(new Coordinate(Pt1.N, Pt1.E),
                                         new Coordinate(Pt1.N + e_p.N, Pt1.E + e_p.E));
                if (GetIntersect2L(l0_n, l4, ref p0) != Status.General)
                {
                    return Status.ErrorParameter;
                }
                double a;
                a = Math.Sqrt(Math.Pow((p0.N - Pt1.N), 2.0) + Math.Pow((p0.E - Pt1.E), 2.0));
                double d;
                // Radius from tangent length: Δ = HA2 − HA1 normalised, and radius = a·tan((π −
                // Δ)/2). HA1 0°, HA2 90° and a = 10 give radius 10. HA2 270° gives (π − 3π/2)/2 =
                // −π/4 and radius −10, a left-hand curve.
                d = (double) Angle.Normalization(HA2 - HA1);
                d = (Math.PI - d)/2;
                IA = Math.Tan(d)*a;
                // A near-zero radius means the tangents give no usable curve, which is reported as
                // ErrorBadGeometry.
                if (Math.Abs(IA) < CalcAccuracy)
                {
                    return Status.ErrorBadGeometry;
                }
                // Arc length is |R| times the sweep in the curve's direction: 10 × π/2 = 15.708 in
                // the example. azu_p1 = arc/IA is the signed sweep angle, π/2 here.
                arc = 2*Math.PI*Math.Abs(IA);
                if (IA > 0)
                {
                    arc = (double) ((Angle) arc * Angle.Normalization(HA2 - HA1));
                }
                else
                {
                    arc = (double) ((Angle) arc * Angle.Normalization(HA1 - HA2));
                }
                arc /= 2 * Math.PI;
                azu_p1 = arc / IA;
            }
            azu_p1 = Angle.Normalization(azu_p1);
           
            // ia is the azimuth from the centre to Pt1. It lies a quarter turn back from the
            // tangent for a right-hand curve and a quarter turn forward for a left-hand one.
            if (IA < 0)
            {
                ia = Angle.Normalization(HA1 + (Angle) (Math.PI / 2));
            }
            else
            {
                ia = Angle.Normalization(HA1 - (Angle) (Math.PI / 2));
            }
            if (Math.Abs(HA1 - HA2) != Math.PI)
            {
                // The centre lies |IA| from Pt1, opposite to ia. p3_tmp is the point reached by
                // turning through the sweep, i.e. the computed end of the arc.
                O.N = Pt1.N - Math.Abs(IA)*Math.Cos(ia);
                O.E = Pt1.E - Math.Abs(IA)*Math.Sin(ia);
                O.Z = Distance.DataEmpty;
                p3_tmp.N = O.N + Math.Abs(IA)*Math.Cos(ia + azu_p1);
                p3_tmp.E = O.E + Math.Abs(IA)*Math.Sin(ia + azu_p1);

                // coordP0 is the foot of the perpendicular from the centre onto the end tangent
                // line, which is where the arc touches that line.
                Line2D e_endp3 = new Line2D(p0, Pt2);
                coordP0 = new Coordinate();
                GetIntersectPT(e_endp3, O, ref coordP0);
            }
            else
            {
                // For a half circle the end is the point diametrically opposite Pt1.
                coordP0 = (Distance) 2 * O - Pt1;
            }

            // Without an observed point the curve ends at the computed tangent point, with Pt2's
            // height, and only the hairpin check applies.
            if (!observedPt.N.HasValue || !observedPt.E.HasValue)
            {
                coordP0 = new Coordinate(coordP0.N, coordP0.E, Pt2.Z);
                result = new CurveOffsetResult(O, ia, IA, azu_p1, arc, Pt1, coordP0, HA1, HA2, false);
                //ヘアピンカーブのパターン
                if (HearPin(Pt1, coordP0, O,IA))
                {
                    return Status.ErrorHearPin;
                }
                return Status.General;
            }
            // bZCalc, passed as the last constructor argument, is set when Pt1 has no height or
            // when the computed arc end lies within 0.05 of Pt2.
            if (!Pt1.Z.HasValue)
            {
                bZCalc = true;
            }
            else if (System.Math.Sqrt(System.Math.Pow(Pt2.N - p3_tmp.N, 2.0) + System.Math.Pow(Pt2.E - p3_tmp.E, 2.0)) < 0.05)
            {
                bZCalc = true;
            }
            result = new CurveOffsetResult(O, ia, IA, azu_p1, arc, Pt1, coordP0, HA1, HA2, bZCalc);
           
            return Status.General;
        }

        public static Status CalcCurveOffset(Coordinate Pt1, Angle HA1, Angle HA2, double Radius, Coordinate observedPt,
                                             out CurveOffsetResult result)
        {
            // Curve given by a start point, start and end tangent azimuths and a signed radius;
            // the three-step flow is the same as the other CalcCurveOffset overloads.
            Status Ret;
            Ret = CalcCurveOffsetMain(Pt1, HA1, HA2, Radius, observedPt, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }

            Ret = CurveOffsetMain(result.CoordP0, result.AzuimuthToP1, result.Radius, result.IA, result.ArcLength,
                                  observedPt, result.CoordP1, result.CoordP2, result.HA1, result.HA2, false,
                                  ref result);
            CalcLineOffset(observedPt, (Distance) result.ArcLength, ref result);
            return Ret;
        }

        private static Status CalcCurveOffsetMain(Coordinate Pt1, Angle HA1, Angle HA2, double Radius,
                                                  Coordinate observedPt, out CurveOffsetResult result)
        {
            result = new CurveOffsetResult();
            HA1 = Angle.Normalization(HA1);
            HA2 = Angle.Normalization(HA2);

            if (HA1 == HA2)
            {
                return Status.ErrorParameter;
            }
            //半径0の場合においても半径半無限大の場合も今のエラー扱い
            if (Radius == 0)
            {
                return Status.ErrorParameter;
            }
            double dthta;
            // The sweep is the change of tangent in the curve's own direction. HA1 30° and HA2 10°
            // give a sweep of 340° with a positive radius but 20° with a negative one.
            if (Radius > 0)
            {
                dthta = Angle.Normalization(HA2 - HA1) * Math.Abs(Radius);
            }
            else
            {
                dthta = Angle.Normalization(HA1 - HA2) * Math.Abs(Radius);
            }

            // Dividing back by |R| and normalising keeps the angle within one turn; dthta is then
            // recomputed as the matching arc length.
            double nearestArcLength = (Angle) (dthta/(Math.Abs(Radius)));
            nearestArcLength = Angle.Normalization(nearestArcLength);
            dthta = (nearestArcLength*(Math.Abs(Radius)));
            double normAngle;
            // normAngle is the azimuth from the centre to Pt1, so the centre is found by stepping
            // |R| from Pt1 in the opposite direction.
            if (Radius < 0)
            {
                normAngle = Angle.Normalization(HA1 + (Angle) (Math.PI / 2));
            }
            else
            {
                normAngle = Angle.Normalization(HA1 - (Angle) (Math.PI / 2));
            }
            Coordinate coordPt0;
            coordPt0 = new Coordinate();
            
            coordPt0.N = Pt1.N - Math.Abs(Radius) * Math.Cos(normAngle);
            coordPt0.E = Pt1.E - Math.Abs(Radius) * Math.Sin(normAngle);
            coordPt0.Z = Distance.DataEmpty;
            Coordinate endPt = new Coordinate();
            // The end point comes from Rotate, called on Pt1 with the centre and the signed sweep;
            // the sweep is negative for a left-hand curve.
            if (Radius > 0)
            {
                endPt = Pt1.Rotate(coordPt0, nearestArcLength);
            }
            else
            {
                endPt = Pt1.Rotate(coordPt0, -nearestArcLength);
            }

            result = new CurveOffsetResult(coordPt0, normAngle, Radius, nearestArcLength, dthta, Pt1, endPt, HA1, HA2,false);
            if (!observedPt.N.HasValue || !observedPt.E.HasValue)
            {
                //ヘアピンカーブのパターン
                if (HearPin(Pt1, endPt, coordPt0, Radius))
                {
                    return Status.ErrorHearPin;
                }
                result = new CurveOffsetResult(coordPt0, normAngle, Radius, nearestArcLength, dthta, Pt1, endPt, HA1,
                                               HA2,false);
                if (!CanCreateCircle(Pt1, endPt, HA1, HA2))
                {
                    return Status.ErrorParameter;
                }
            }
            return Status.General;
            
        }

        public static Status CalcCurveOffset(Coordinate Pt1, Angle HA1, double Radius, double ArcLength,
                                             Coordinate observedPt, out CurveOffsetResult result)
        {
            // Curve given by a start point, start tangent, signed radius and arc length; the flow
            // is the same as the other CalcCurveOffset overloads.
            Status Ret;
            Ret = CalcCurveOffsetMain(Pt1, HA1, Radius, ArcLength, observedPt, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }

            Ret = CurveOffsetMain(result.CoordP0, result.AzuimuthToP1, result.Radius, result.IA, result.ArcLength,
                                  observedPt, result.CoordP1, result.CoordP2, result.HA1, result.HA2, result.CalcZ,
                                  ref result);
            // The caller's arc length is used for the tangent re-measurement, not the capped value
            // stored in the result.
            CalcLineOffset(observedPt, (Distance) ArcLength, ref result);
            return Ret;
        }

        private static Status CalcCurveOffsetMain(Coordinate Pt1, Angle HA1, double Radius, double ArcLength,
                                                  Coordinate observedPt, out CurveOffsetResult result)
        {
            result = new CurveOffsetResult();
            if (!Pt1.N.HasValue || !Pt1.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }
           

            // A zero radius or a non-positive arc length cannot define an arc.
            if (Radius == 0 || ArcLength <= 0)
            {
                return Status.ErrorParameter;
            }
            Angle normHA1 = Angle.Normalization(HA1);

            double dthta;
            // An arc longer than one circumference is cut to one circumference.
            if (ArcLength > (2*Math.PI)*Math.Abs(Radius))
            {
                dthta = (2*Math.PI)*Math.Abs(Radius);
            }
            else
            {
                dthta = ArcLength;
            }
            // The sweep angle is arc over |R|: radius 50 with arc 78.54 gives π/2.
            double nearestArcLength = (double) (dthta/(Math.Abs(Radius)));
            nearestArcLength = Angle.Normalization(nearestArcLength);
            double normAngle;
            if (Radius < 0)
            {
                normAngle = Angle.Normalization(normHA1 + (Angle) (Math.PI / 2));
            }
            else
            {
                normAngle = Angle.Normalization(normHA1 - (Angle) (Math.PI / 2));
            }
            Coordinate coordPt0;
            coordPt0 = new Coordinate();
            coordPt0.N = Pt1.N - Math.Abs(Radius) * Math.Cos(normAngle);
            coordPt0.E = Pt1.E - Math.Abs(Radius) * Math.Sin(normAngle);
            Coordinate endPt = new Coordinate();
            if (Radius > 0)
            {
                endPt = Pt1.Rotate(coordPt0, nearestArcLength);
            }
            else
            {
                endPt = Pt1.Rotate(coordPt0, -nearestArcLength);
            }

            // The end tangent azimuth is the start tangent turned through the sweep in the curve's
            // direction.
            Angle temp = Radius > 0 ? normHA1 + nearestArcLength : normHA1 - nearestArcLength;
            result = new CurveOffsetResult(coordPt0, normAngle, Radius, nearestArcLength, dthta, Pt1, endPt, normHA1,
                                           Angle.Normalization(temp),false);
            if (!observedPt.N.HasValue || !observedPt.E.HasValue)
            {
                //ヘアピンカーブのパターン
                if (HearPin(Pt1, endPt, coordPt0, Radius))
                {
                    return Status.ErrorHearPin;
                }
                if (Radius > 0)
                {
                    if (!CanCreateCircle(Pt1, endPt, normHA1, Angle.Normalization(normHA1 + nearestArcLength)))
                    {
                        return Status.ErrorParameter;
                    }
                }
                else
                {
                    if (!CanCreateCircle(Pt1, endPt, normHA1, Angle.Normalization(normHA1 - nearestArcLength)))
                    {
                        return Status.ErrorParameter;
                    }
                }
            }
            return Status.General;
           
        }

        private static void CalcLineOffset(Coordinate observedPt, Distance arcLength,
                                           ref CurveOffsetResult result)
        {
            Distance outOffsetLenght = Distance.DataEmpty;
            Distance outOffsetWidth = Distance.DataEmpty;
            Distance outOffsetHeight = Distance.DataEmpty;

            // Station beyond the arc: it is measured along the end tangent from CoordP2 and added
            // to the arc length, so a point 3 m past the end of a 15.708 m arc reports 18.708. The
            // width and height are also re-derived on that line.
            if (result.OffsetLength > arcLength)
            {
                //終点側
                CalcLineOffsetMain(result.CoordP2, result.HA2, observedPt, arcLength, ref outOffsetLenght,
                                   ref outOffsetWidth);
                result.OffsetLength = outOffsetLenght;
                result.OffsetWidth = outOffsetWidth;
                CalcOffsetHeight(result.CoordP1, result.CoordP2, observedPt, result.OffsetLength, arcLength,
                                 ref outOffsetHeight);
                result.OffsetHeight = outOffsetHeight;
            }
            // Negative station: it is measured along the start tangent from CoordP1, so a point
            // behind the start keeps a negative station.
            if (result.OffsetLength < 0)
            {
                //始点側の場合
                CalcLineOffsetMain(result.CoordP1, result.HA1, observedPt, 0, ref outOffsetLenght, ref outOffsetWidth);
                result.OffsetLength = outOffsetLenght;
                result.OffsetWidth = outOffsetWidth;
                CalcOffsetHeight(result.CoordP1, result.CoordP2, observedPt, result.OffsetLength, arcLength,
                                 ref outOffsetHeight);
                result.OffsetHeight = outOffsetHeight;
            }
        }

        private static void CalcLineOffsetMain(Coordinate coordPt1, Angle ha, Coordinate observedPt,
                                               Distance arcLength, ref Distance offsetLength, ref Distance offsetWidth)
        {
            AngleDist angleDist = new AngleDist();
            // A helper point 1 m along the tangent defines the straight line for the projection.
            // In AZ_SOUTH mode TurnHAngle reverses its heading.
            angleDist.HaVal = TurnHAngle(ha);
            angleDist.HdVal = 1;
            angleDist.VdVal = 0;
            Coordinate coord12;
            coord12 = new Coordinate();
            GetCoordFromAngDist(coordPt1, angleDist, out coord12);
            LineOffsetResult result;
            result = new LineOffsetResult();
            CalcLineOffset(coordPt1, coord12, observedPt, out result);
            // An arcLength of 0 means the start tangent, so the projected distance is the station
            // itself; otherwise it is added to the arc length.
            if (arcLength == 0)
            {
                offsetLength = result.OffsetLength;
            }
            else
            {
                offsetLength = arcLength + result.OffsetLength;
            }
            offsetWidth = result.OffsetWidth;
        }

        public static Status GetCoordFromCurveOffset(Coordinate Pt1, Coordinate Pt2, double Radius,
                                                     Distance offsetLength, Distance offsetWidth,
                                                     Distance offsetVertical, out CurveOffsetResult result)
        {
            // The empty observed point makes the geometry step run its hairpin and tangent checks,
            // because no measurement follows.
            Coordinate noCoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            Status Ret = CalcCurveOffsetMain(Pt1, Pt2, Radius, noCoordCalc, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }
            // The computed arc length and the caller's end point drive the station-to-point
            // conversion.
            return CalcCurvePointMain(Pt2, (Distance)result.ArcLength, offsetLength, offsetWidth, offsetVertical, ref result);
        }

        private static Status GetCoordFromCurveOffsetMain(Coordinate coordP0, Angle azToP1, double radius,
                                                          Coordinate coordP1, Coordinate coordP2, Distance arcLength,
                                                          Distance offsetLength, Distance offsetWidth,
                                                          Distance offsetVertical, out Coordinate coordPt,
                                                          out Coordinate coordCalc)
        {
            // The signed sweep to the station is length over signed radius, added to the
            // centre-to-Pt1 azimuth. Azimuth 330°, radius 10 and station 5 give 330° + 28.6° =
            // 358.6°.
            Distance angle = offsetLength/radius;
            Angle azimuth = (Angle)((double) azToP1 + (double) angle);
            Distance coordPtN = (Distance)Math.Abs(radius) * (Distance)Math.Cos(azimuth) + coordP0.N;
            Distance coordPtE = (Distance)Math.Abs(radius) * (Distance)Math.Sin(azimuth) + coordP0.E;
            Distance coordPtZ = Distance.DataEmpty;
            // Height is interpolated by station between the two end heights, or taken from the
            // start when only the start has one; with no start height it stays empty.
            if (coordP1.IsExist3D())
            {
                if (coordP2.IsExist3D())
                {
                    if ((double) offsetLength > (2 * Math.PI) * Math.Abs(radius))
                    {
                        offsetLength = ((offsetLength) % 2) * (Distance)Math.PI * (Distance)Math.Abs(radius);
                    }
                    Distance diffHeight = (coordP2.Z - coordP1.Z) * offsetLength / arcLength;
                    coordPtZ = coordP1.Z + diffHeight;
                }
                else
                {
                    coordPtZ = coordP1.Z;
                }
            }
            coordPt = new Coordinate((double)coordPtN, (double)coordPtE, (double)coordPtZ);
            // The width is applied along the line from the curve point toward the centre, with the
            // radius's sign. A positive width on a right-hand curve therefore moves toward the
            // centre, matching the width sign from CalcOffsetLengthWidth.
            double dir = radius >= 0 ? 1 : -1;
            return GetCoordFromOffset(coordPt, coordP0, offsetWidth * (Distance) dir, 0, offsetVertical, out coordCalc);
            
        }

        private static Status CalcCurvePointMain(Coordinate coordPt2, Distance ArcLength, Distance offsetLength,
                                                 Distance offsetWidth, Distance offsetVertical, ref CurveOffsetResult result)
        {
            Coordinate coordPt;
            Coordinate coordCalc;
            Distance diffHeight = 0;
            // diffLength is how far the station runs past the end of the arc.
            Distance diffLength = offsetLength - ArcLength;
            // A negative station lies on the start tangent before CoordP1. The point without width
            // comes first, to fix the extrapolated height, and then the final point with width and
            // that height.
            if (offsetLength < 0)
            {
                //始点から始めるパターン
                GetCoordFromOffset(result.CoordP1, result.HA1, offsetLength, 0, 0, out coordPt);
                CalcCoordPtZ(result.CoordP1, coordPt2, offsetLength, ArcLength, ref coordPt, ref diffHeight);
                result.CoordPt = coordPt;
                Status Ret = GetCoordFromOffset(result.CoordP1, result.HA1, offsetLength, offsetWidth,
                                                offsetVertical + diffHeight, out coordCalc);
                result.CoordCalc = coordCalc;
                return Ret; 
            }
            else if (diffLength > 0.001)
            {
                GetCoordFromOffset(result.CoordP2, result.HA2, diffLength, 0, 0, out coordPt);
                CalcCoordPtZ(result.CoordP1, coordPt2, diffLength, ArcLength, ref coordPt, ref diffHeight);
                if (result.CoordP1.Z.HasValue && coordPt2.Z.HasValue)
                {
                    coordPt = new Coordinate(coordPt.N, coordPt.E, coordPt2.Z + diffHeight);
                }
                result.CoordPt = coordPt;
                Status Ret = GetCoordFromOffset(result.CoordP2, result.HA2, diffLength, offsetWidth,
                                                offsetVertical + diffHeight, out coordCalc);
                result.CoordCalc = coordCalc;
                return Ret;
            }
            else
            {
                Status Ret = GetCoordFromCurveOffsetMain(result.CoordP0, result.AzuimuthToP1, result.Radius,
                                                         result.CoordP1, coordPt2, (Distance) result.ArcLength,
                                                         offsetLength, offsetWidth, offsetVertical, out coordPt,
                                                         out coordCalc);
                result.CoordPt = coordPt;
                result.CoordCalc = coordCalc;
                return Ret;
            }
        }

        private static void CalcCoordPtZ(Coordinate coordPt1, Coordinate coordPt2, Distance offsetLength, Distance arcLength, ref Coordinate coordPt, ref Distance diffHeight)
        {
            // The grade is the end-height difference per unit of arc, and station × grade is added
            // to the start height. Z 10 and 12 over 20 m of arc with station −5 give −0.5 and Z
            // 9.5. Without both heights nothing changes and diffHeight keeps its passed value.
            if (coordPt1.Z.HasValue && coordPt2.Z.HasValue)
            {
                Distance diffHeight2 = coordPt2.Z - coordPt1.Z;
                diffHeight = (diffHeight2 * offsetLength) / arcLength;
                coordPt = new Coordinate(coordPt.N, coordPt.E, coordPt1.Z + diffHeight); 
            }
        }
        
        public static Status GetCoordFromCurveOffset(Coordinate Pt1, Coordinate Pt2, Angle HA1, Angle HA2,
                                                     Distance offsetLength, Distance offsetWidth,
                                                     Distance offsetVertical, out CurveOffsetResult result)
        {
            // Same flow as the radius overload, with the curve defined by two points and two
            // tangent azimuths.
            Coordinate noCoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            Status Ret = CalcCurveOffsetMain(Pt1, Pt2, HA1, HA2, noCoordCalc, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }
            return CalcCurvePointMain(Pt2, (Distance) result.ArcLength, offsetLength, offsetWidth, offsetVertical, ref result);
        }

        public static Status GetCoordFromCurveOffset(Coordinate Pt1, Angle HA1, Angle HA2, double Radius,
                                                     Distance offsetLength, Distance offsetWidth,
                                                     Distance offsetVertical, out CurveOffsetResult result)
        {
            Coordinate noCoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            Status Ret = CalcCurveOffsetMain(Pt1, HA1, HA2, Radius, noCoordCalc, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }
            // Only one point was supplied, so the computed end point stands in as the second.
            return CalcCurvePointMain(result.CoordP2, (Distance) result.ArcLength, offsetLength, offsetWidth,
                                      offsetVertical, ref result);
        }

        public static Status GetCoordFromCurveOffset(Coordinate Pt1, Angle HA1, double Radius, double ArcLength,
                                                     Distance offsetLength, Distance offsetWidth,
                                                     Distance offsetVertical, out CurveOffsetResult result)
        {
            Coordinate noCoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            Status Ret = CalcCurveOffsetMain(Pt1, HA1, Radius, ArcLength, noCoordCalc, out result);
            if (Ret != Status.General)
            {
                return Ret;
            }
            // The caller's arc length is passed on rather than the one stored in the result.
            return CalcCurvePointMain(result.CoordP2, (Distance) ArcLength, offsetLength, offsetWidth, offsetVertical,
                                      ref result);
        }

        private static Status _CurveOffsetMain(Coordinate Po, Angle AZop1, double Radius, Angle IA,
                                              double Len, Coordinate observedPt, Coordinate Pt1, Coordinate Pt2,
                                              Angle Ha1, Angle Ha2, bool bCalcZ, ref CurveOffsetResult result)
        {
            if (Len > Math.Abs(Radius)*Math.PI)
            {
                return Status.ErrorHearPin;
            }
            Coordinate coordCalc = new Coordinate();
            if (!observedPt.N.HasValue || !observedPt.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }

            //観測座標と現在の中心点の座標が一致
            if (observedPt.CalcHorizontalDistance(Po) < CalcAccuracy)
            {
                return Status.ErrorInvalidObservedPt;
            }
            AngleDist centerToObserved = new AngleDist();
            GetAngleDistFromCoord(Po, observedPt, out centerToObserved);

            if (!EffectiveAngle(Pt1, Pt2, Po, (Distance) Radius, centerToObserved.HaVal))
                //カーブポイントから割り出したほうが早いならそれに切り替えて計算
            {
                CalcResultOftheLineCase(GetPerpendicularLine(Pt1, Pt2, Ha1, Ha2, observedPt), Po, Radius, IA, Len,
                                        observedPt, Pt1, Pt2, Ha1, Ha2, ref result);
                return Status.General;
            }
            Line2D l2_endL = new Line2D(Po, observedPt);
            //  (0,0) - observedPt:l2_lineに対してO中心、半径:Radiusの円を作る
            Circle2D cir2_endL = new Circle2D(Po, Math.Abs(Radius));
            Coordinate[] crossPt = new Coordinate[2];
            Status Ret = GetIntersectLC(l2_endL, cir2_endL, ref crossPt);
            AngleDist angleTemp = new AngleDist();
            AngleDist angleTemp2 = new AngleDist();
            if (Ret == Status.NotCrossPt)
            {
                return Status.ErrorInvalidCoord;
            }
            else if (Ret == Status.Cross1Point)
            {
                coordCalc = crossPt[0];
                GetAngleDistFromCoord(Po, coordCalc, out angleTemp);
                if (!EffectiveAngle(Pt1, Pt2, Po, (Distance) Radius, angleTemp.HaVal))
                {
                    return Status.ErrorInvalidCoord;
                }
            }
            else
            {
                GetAngleDistFromCoord(Po, crossPt[0], out angleTemp);
                GetAngleDistFromCoord(Po, crossPt[1], out angleTemp2);
                angleTemp.HaVal = Angle.Normalization(angleTemp.HaVal);
                angleTemp2.HaVal = Angle.Normalization(angleTemp2.HaVal);
                bool bAngle0 = EffectiveAngle(Pt1, Pt2, Po, (Distance) Radius, angleTemp.HaVal);
                bool bAngle1 = EffectiveAngle(Pt1, Pt2, Po, (Distance) Radius, angleTemp2.HaVal);
                if (bAngle0 && bAngle1)
                {
                    Distance aa = crossPt[0].CalcHorizontalDistance(observedPt);
                    Distance bb = crossPt[1].CalcHorizontalDistance(observedPt);
                    if (aa < bb)
                    {
                        coordCalc = crossPt[0];
                    }
                    else
                    {
                        coordCalc = crossPt[1];
                    }
                }
                else if (bAngle0)
                {
                    coordCalc = crossPt[0];
                }
                else if (bAngle1)
                {
                    coordCalc = crossPt[1];
                }
                else
                {
                    CalcResultOftheLineCase(GetPerpendicularLine(Pt1, Pt2, Ha1, Ha2, observedPt), Po, Radius, IA, Len,
                                            observedPt, Pt1, Pt2, Ha1, Ha2, ref result);
                    return Status.General;
                }
            }
            Angle vaCenterPtToCoordCalc = new Angle();
            Distance hdCenterPtToCoordCalc = new Distance();
            Distance vdCenterPtToCoordCalc = new Distance();
            if (Radius > 0)
            {
                GetAngleDistFromCoord(Po, Pt1, coordCalc, out vaCenterPtToCoordCalc, out hdCenterPtToCoordCalc, out vdCenterPtToCoordCalc);
            }
            else
            {
                GetAngleDistFromCoord(Po, coordCalc, Pt1, out vaCenterPtToCoordCalc, out hdCenterPtToCoordCalc,
                                  out vdCenterPtToCoordCalc);
            }
            double exp = Math.Abs((double) vaCenterPtToCoordCalc);
            result.OffsetLength = (Distance)(exp * Math.Abs(Radius));

            double hdPt0 = Po.CalcHorizontalDistance(observedPt);
            if (WidthSignPlus(hdPt0 < Math.Abs(Radius), Radius))
            {
                result.OffsetWidth = observedPt.CalcHorizontalDistance(coordCalc);
            }
            else
            {
                result.OffsetWidth = observedPt.CalcHorizontalDistance(coordCalc)*(-1);
            }
            result.SetCurvePrm(Po, Pt2, Radius, Len, Ha1, Ha2, coordCalc);
            if (!Pt1.Z.HasValue || !observedPt.Z.HasValue)
            {
                result.OffsetHeight = Distance.DataEmpty;
            }
            else if(!bCalcZ)
            {
                result.OffsetHeight = observedPt.Z - Pt1.Z;
            }
            else
            {
                result.OffsetHeight = observedPt.Z - (Pt1.Z + (Pt2.Z - Pt1.Z) * result.OffsetLength / Len);
            }
            return Status.General;
           
        }

        /// <summary>
        /// 半径が正の値での観測を行っていたときの補正
        /// </summary>
        private static bool WidthSignPlus(bool bInCircle, double Radius)
        {
            // Inside the circle counts as a positive width on a right-hand curve and as a negative
            // width on a left-hand one.
            return Radius > 0 ? bInCircle : !bInCircle;
        }
        /// <summary>
        /// 角度が始点と終点の間（曲線の範囲内）にあるかどうかを判定する
        /// </summary>
        private static bool EffectiveAngle(Coordinate Pt1, Coordinate Pt2, Coordinate Center, Distance Radius,
                                           Angle currentAngle)
        {
            Angle Angle_Pt1;
            Angle Angle_Pt2;
            bool isEffective = false;
            // Azimuths from the centre to each end. An exact match with either end, including one
            // a full turn apart, counts as lying on the arc.
            Angle_Pt1 = Angle.Normalization((Angle) Math.Atan2(Pt1.E - Center.E, Pt1.N - Center.N));
            Angle_Pt2 = Angle.Normalization((Angle) Math.Atan2(Pt2.E - Center.E, Pt2.N - Center.N));

            bool equalAngle = Math.Abs(Angle_Pt1 - currentAngle) <= 0.0;
            bool equalAngle2 = Math.Abs(Angle_Pt2 - currentAngle) <= 0.0;
            bool equalAngle3 = Math.Abs(Angle_Pt1 - currentAngle + 2 * (Angle) Math.PI) <= 0.0;
            bool equalAngle4 = Math.Abs(Angle_Pt2 - currentAngle + 2 * (Angle) Math.PI) <= 0.0;
            bool equalAngle5 = Math.Abs(Angle_Pt1 - currentAngle - 2 * (Angle) Math.PI) <= 0.0;
            bool equalAngle6 = Math.Abs(Angle_Pt2 - currentAngle - 2 * (Angle) Math.PI) <= 0.0;
            if (equalAngle || equalAngle2 || equalAngle3 || equalAngle4 || equalAngle5 || equalAngle6)
            {
                return true;
            }
            // On a right-hand curve the arc runs clockwise from Pt1's azimuth to Pt2's. When Pt1's
            // azimuth is larger the range wraps through north: 300° to 60° accepts 350° and 20°.
            if (Radius > 0)
            {
                if (Angle_Pt1 < Angle_Pt2)
                {
                    if ((currentAngle >= Angle_Pt1) && (currentAngle <= Angle_Pt2))
                    {
                        isEffective = true;
                    }
                }
                else if ((currentAngle <= Angle_Pt2) || (currentAngle >= Angle_Pt1))
                {
                    isEffective = true;
                }
            }
            else
            {
                // A left-hand curve uses the mirrored range, from Pt2's azimuth up to Pt1's.
                if (Angle_Pt1 > Angle_Pt2)
                {
                    if ((currentAngle >= Angle_Pt2) && (currentAngle <= Angle_Pt1))
                    {
                        isEffective = true;
                    }
                }
                else if ((currentAngle <= Angle_Pt1) || (currentAngle >= Angle_Pt2))
                {
                    isEffective = true;
                }
            }
            return isEffective;
        }

        private static Line2D GetPerpendicularLine(Coordinate Pt1, Coordinate Pt2, Angle HA1, Angle HA2,
                                                   Coordinate observedPnt)
        {
            Distance disFromPt1 = observedPnt.CalcHorizontalDistance(Pt1);
            Distance disFromPt2 = observedPnt.CalcHorizontalDistance(Pt2);
            // Picks the end nearer the observed point and builds a line through it along that
            // end's tangent azimuth.
            Coordinate perpendicularPt = disFromPt1 < disFromPt2 ? Pt1 : Pt2;
            Angle angle = disFromPt1 < disFromPt2 ? HA1 : HA2;
            return new Line2D(perpendicularPt, (double) angle);
        }

        /// <summary>
        /// 曲線上に一番近い点の計算が求められない場合は手前か奥の接線を使うとして計算をする
        /// </summary>
        private static Status CalcResultOftheLineCase(Line2D line, Coordinate Po, double Radius, Angle IA, double Len, Coordinate observedPt,Coordinate Pt1, Coordinate Pt2, Angle Ha1, Angle Ha2,ref CurveOffsetResult result)
        {
            Coordinate intersect = new Coordinate();
            // The observed point is projected onto the tangent line. The foot's distances to the
            // two ends decide whether it lies before the start (negative station) or beyond the
            // end (arc length plus the overrun).
            GetIntersectPT(line, observedPt, ref intersect);
            Distance dist0 = intersect.CalcHorizontalDistance(Pt1);
            Distance dist1 = intersect.CalcHorizontalDistance(Pt2);
            bool isPt0Near = dist0 < dist1;
            if (isPt0Near)
            {
                result.OffsetLength = -1*dist0;
            }
            else
            {
                if (Radius >= 0)
                {
                    result.OffsetLength = (Distance)(Math.Abs(Radius) * IA + dist1);
                }
                else
                {
                    if (0 <= IA && IA <= Math.PI)
                    {
                        result.OffsetLength = (Distance)(Math.Abs(Radius) * IA + dist1);
                    }
                    else
                    {
                        result.OffsetLength= (Distance)((2*Math.PI*Math.Abs(Radius)) - (Math.Abs(Radius)*IA) + dist1);
                    }
                }
            }
            result.OffsetWidth = intersect.CalcHorizontalDistance(observedPt);
            Distance distBetCenter = Po.CalcHorizontalDistance(intersect);
            // The width is signed positive when the observed point is nearer the centre than the
            // foot, with the sign reversed for a negative radius by WidthSignPlus.
            bool bSignPlus = WidthSignPlus(Po.CalcHorizontalDistance(observedPt) < distBetCenter, Radius);
            if (!bSignPlus)
            {
                result.OffsetWidth = (result.OffsetWidth) * (Distance)(-1);
            }
            // Height is measured from the nearer end's height; if either height is missing it is
            // reported as 0.
            Distance Z = isPt0Near ? Pt1.Z : Pt2.Z;

            if (observedPt.Z.HasValue && Z.HasValue)
            {
                result.OffsetHeight = observedPt.Z - Z;
            }
            else
            {
                result.OffsetHeight = 0;
            }
            result.SetCurvePrm(Po, Pt2, Radius, Len, Ha1, Ha2,new Coordinate());
            return Status.General;
        }

        //開始点と終点の座標は一致しない&&開始点と終点を結んだ線とHAの角度が0度になるような線は引けない、曲線において意味のない
        //入力条件

        private static bool CanCreateCircle(Coordinate P1, Coordinate P2, Angle HA1, Angle HA2)
        {
            // The chord P1→P2 is expressed relative to the start tangent, and the reverse chord
            // relative to the end tangent; each E component is the sideways offset from that
            // tangent.
            Coordinate L1 = P2 - P1;
            L1 = L1.Rotate(new Coordinate(0, 0, 0), -HA1);
            Coordinate L2 = P1 - P2;
            L2 = L2.Rotate(new Coordinate(0, 0, 0), -HA2);
            if (Math.Abs(L1.E) < 1E-07)
            {
                return false;
            }
            if (Math.Abs(L2.E) < 1E-07)
            {
                return false;
            }
            if ((L1.E * L2.E) < 0)
            {
                return false;
            }
            return true;
        }

        private static bool HearPin(Coordinate P1, Coordinate P2, Coordinate Po, Distance Radius)
        {
            //半径の向きとIAの向きが一致するような計算になっていることを確認
            Angle ia = Angle.DataEmpty;
            Distance hd = Distance.DataEmpty;
            Distance vd = Distance.DataEmpty;
            // Clockwise angle at the centre from P1 to P2. Over π for a right-hand curve, or under
            // π for a left-hand one, means the arc sweeps more than a half circle, which is
            // reported as a hairpin.
            GetAngleDistFromCoord(Po, P1, P2, out ia, out hd, out vd);
            if (Radius > 0)
            {
                if (ia > Math.PI)
                {
                    return true;
                }
            }
            else
            {
                if (ia < Math.PI)
                {
                    return true;
                }
            }
            return false;
        }

        private static Status CurveOffsetMain(Coordinate Po, Angle AZop1, double Radius, Angle IA,
                                              double Len, Coordinate observedPt, Coordinate Pt1, Coordinate Pt2,
                                              Angle Ha1, Angle Ha2, bool bCalcZ, ref CurveOffsetResult result)
        {
            Distance offsetLength = Distance.DataEmpty;
            Distance offsetWitdh = Distance.DataEmpty;
            Distance offsetHeight = Distance.DataEmpty;
            Coordinate coordPt = new Coordinate();
            // If the arc foot cannot be found, the result is ErrorParameter. Otherwise station,
            // width, height and curve parameters are stored before the hairpin check, so a hairpin
            // status still comes with filled results.
            if (CalcOffsetLengthWidth(Po, Radius, Pt1, Pt2, observedPt, ref offsetLength, ref offsetWitdh, ref coordPt))
            {
                CalcOffsetHeight(Pt1, Pt2, observedPt, offsetLength, (Distance) Len, ref offsetHeight);
                result.OffsetLength = offsetLength;
                result.OffsetWidth = offsetWitdh;
                result.OffsetHeight = offsetHeight;
                result.SetCurvePrm(Po, Pt2, Radius, Len, Ha1, Ha2, coordPt);
                //ヘアピンカーブのパターン
                if (HearPin(Pt1, Pt2, Po, (Distance) Radius))
                {
                    return Status.ErrorHearPin;
                }
                return Status.General;
            }
            else
            {
                return Status.ErrorParameter;
            }
        }

        private static bool CalcOffsetLengthWidth(Coordinate centerPt, double radius, Coordinate pt1, Coordinate pt2,
                                                  Coordinate observedPt, ref Distance offsetLength,
                                                  ref Distance offsetWidth, ref Coordinate coordPt)
        {
            //Pt1とCenterPtの方位角
            Angle IA = GetIAFromCoord(centerPt, pt1, observedPt);
            //回転方向CW＋、CCW-　で正負の観測位置を作る

            double length = Math.Abs(IA * (Angle) radius);
            // The station is the angle at the centre between Pt1 and the observed point, folded to
            // at most π, times |radius|: 0.5 rad on radius 10 gives 5.
            offsetLength = (Distance) length;

            Angle angle1;
            Angle angle2;

            angle1 = GetHAFromCoord(centerPt, pt1, pt2);
            angle2 = GetHAFromCoord(centerPt, pt1, observedPt);
            // The station turns negative when the observed point lies on the other half-turn from
            // Pt1 than Pt2 does, i.e. behind the start.
            bool angel1_0_180 = Is0fromToPI(angle1);
            bool angle2_0_180 = Is0fromToPI(angle2);
            if (angel1_0_180 != angle2_0_180)
            {
                offsetLength = (Distance) (-1)*offsetLength;
            }
            Distance hdtempCenterToObserved = centerPt.CalcHorizontalDistance(observedPt);
            // Width is the radius minus the distance from the centre, signed by the radius. Radius
            // 10 with the point 8 from the centre gives 2; radius −10 gives −2.
            offsetWidth = (Distance) Math.Abs(radius) - hdtempCenterToObserved;
            double temp = radius > 0 ? 1 : -1;

            offsetWidth = (Distance) temp*offsetWidth;

            Line2D lineCenter = new Line2D(centerPt, observedPt);
            //  中心と観測点を結ぶ線と円弧の交点を求める

            Circle2D circleArc = new Circle2D(centerPt, Math.Abs(radius));
            Coordinate[] coordCalc = new Coordinate[2];
            // The arc foot is where the centre-to-observed line meets the circle. Of two
            // crossings, the one whose angle from Pt1 is closer to IA is kept; a single crossing
            // counts as failure.
            Status Ret = GetIntersectLC(lineCenter, circleArc, ref coordCalc);
            if (Ret == Status.Cross1Point)
            {
                return false;
            }
            else if (Ret == Status.Cross2Point)
            {
                Angle iaCoord0 = GetIAFromCoord(centerPt, pt1, coordCalc[0]);
                Angle iaCoord1 = GetIAFromCoord(centerPt, pt1, coordCalc[1]);
                double num = Math.Abs(IA - iaCoord0);
                double num2 = Math.Abs(IA - iaCoord1);
                coordPt = num < num2 ? coordCalc[0] : coordCalc[1];
                return true;
            }
            return false;
        }

        private static Angle GetHAFromCoord(Coordinate centerPt, Coordinate coordPt1, Coordinate coordPt2)
        {
            Angle angle;
            Distance hd;
            Distance vd;
            // Coincident points give 0 rather than an empty angle. Any other status passes through
            // whatever angle the measurement set.
            if (GetAngleDistFromCoord(centerPt, coordPt1, coordPt2, out angle, out hd, out vd) == Status.ErrorSameCoord)
            {
                angle = 0;
            }
            return angle;
        }

        private static Angle GetIAFromCoord(Coordinate centerPt, Coordinate coordPt1, Coordinate coordPt2)
        {
            Angle ha = GetHAFromCoord(centerPt, coordPt1, coordPt2);
            // Folds the clockwise angle into 0..π: 300° becomes 60°.
            if (ha > Math.PI)
            {
                ha = (Angle) (2 * Math.PI) - ha;
            }
            return ha;
        }

        private static bool Is0fromToPI(Angle input)
        {
            return 0 <= input && input <= Math.PI;
        }

        private static void CalcOffsetHeight(Coordinate pt1, Coordinate pt2, Coordinate observedPt, Distance offsetLength,
                                             Distance arcLength, ref Distance offsetHeight)
        {
            // No observed height or no start height gives an empty result. Without an end height
            // the start height is the reference.
            if (!observedPt.Z.HasValue)
            {
                offsetHeight = Distance.DataEmpty;
                return;
            }
            if (!pt1.Z.HasValue)
            {
                offsetHeight = Distance.DataEmpty;
                return;      
            }
            if (!pt2.Z.HasValue)
            {
                offsetHeight = observedPt.Z - pt1.Z;
                return;
            }
            // The reference height grows linearly with station. Start 10, end 14, arc 20 and
            // station 5 give 11, so an observed height of 12 has an offset height of 1.
            Distance point_height = pt1.Z + (pt2.Z - pt1.Z) * offsetLength / arcLength;
            offsetHeight = observedPt.Z - point_height;
        }

        public static Status CalcDivision(Coordinate startPt, Coordinate endPt, int DivNum, out DivisionResult result)
        {
            result = new DivisionResult();
            if (startPt.N == Distance.DataEmpty || startPt.E == Distance.DataEmpty ||
                endPt.N == Distance.DataEmpty || endPt.E == Distance.DataEmpty)
            {
                return Status.ErrorInvalidCoord;
            }

            if (startPt.Equals2D(endPt))
            {
                return Status.ErrorSameCoord;
            }

            //atoZのどちらかにHの値が入っていなかれば、HAが入ってるほうの高さをHAがない方に入れる
            if (startPt.Z.HasValue)
            {
                if (!endPt.Z.HasValue)
                {
                    endPt.Z = startPt.Z;
                }
            }
            if (!startPt.Z.HasValue)
            {
                if (endPt.Z.HasValue)
                {
                    startPt.Z = endPt.Z;
                }
            }
            // 3·DivNum + 1 points are made, with b running from −1 to 2, so the division continues
            // one full line length before the start and after the end. DivNum 2 gives b = −1,
            // −0.5, 0, 0.5, 1, 1.5, 2.
            result.DivisionPtArray = new Coordinate[(DivNum*(2 + 1) + 1)];
            for (int i = 0; i <= DivNum*(2 + 1); i++)
            {
                double b = (double) i/(double) DivNum - (1.0);
                result.DivisionPtArray[i] = (1.0 - b)*startPt + b*endPt;
            }
            return Status.General;
        }

        /// <summary>
        /// 指定したピッチで等分
        /// Pt1-Pt2のラインについて
        /// ラインの一端（Pt1）側に1つ目を描く
        /// つまり、Pt1-2ので座標（Pt2側は半分）の
        /// Pt1-Pt2で長さ/Pitch = 線を引ける回数
        /// </summary>
        public static Status CalcDivision(Coordinate startPt, Coordinate endPt, Distance pitch,
                                          out DivisionResult divisionResult)
        {
            divisionResult = new DivisionResult();
            // Needs both ends in plan and a non-zero pitch; every failure, including coincident
            // ends, returns ErrorParameter.
            if (startPt.N.HasValue && startPt.E.HasValue && endPt.N.HasValue && endPt.E.HasValue && pitch.HasValue &&
                pitch != 0)
            {
               Distance distance = startPt.CalcHorizontalDistance(endPt);
                if (distance != 0)
                {
                    // Points are laid along the start→end line in order: divideNum points before
                    // the start, the start itself, pitches 1..n from the start, the end when the
                    // length is not a whole number of pitches, then n more beyond. Length 10 with
                    // pitch 3 gives stations −9, −6, −3, 0, 3, 6, 9, 10, 12, 15, 18.
                    Distance divideNum = distance/pitch;
                    List<Coordinate> list = null;
                    int offset = -1 * (int) divideNum;
                    CalcAndAddList(startPt, endPt, pitch, (int) divideNum, offset, ref list);
                    CalcAndAddList(startPt, endPt, 0, 1, 0, ref list);
                    offset = 1;
                    CalcAndAddList(startPt, endPt, pitch, (int) divideNum, offset, ref list);
                    if ((list != null))
                    {
                        if (distance % pitch != 0)
                        {
                            list.Add(endPt);
                        }
                        offset = ((int) divideNum) + 1;
                        CalcAndAddList(startPt, endPt, pitch, (int) divideNum, offset, ref list);
                        if (ListToArray(list, ref divisionResult))
                        {
                            return Status.General;
                        }
                    }
                }
            }
            return Status.ErrorParameter;
        }

        private static void CalcAndAddList(Coordinate startPt, Coordinate endPt, Distance pitch, int count, int offset, ref List<Coordinate> list)
        {
            for (int i = 0; i < count;i++)
            {
                // The station of each point is pitch × (i + offset). The list is created on the
                // first success, so it stays null if no point could be computed.
                Distance offsetLength = pitch*(i + offset);
                Coordinate coord = new Coordinate();
                if (GetCoordFromOffset(startPt, endPt, offsetLength, 0, 0, out coord) == Status.General)
                {
                    if (list == null)
                        list = new List<Coordinate>();
                    {
                        list.Add(coord);
                    }
                }    
            }
        }

        /// <summary>
        /// 円をDiv個に等分割した座標を求めるメソッド
        /// </summary>
        /// <returns></returns>
        public static Status CalcCurveDivision(Coordinate center, Distance radius, int divNum,
                                               out DivisionResult divisionResult)
        {
            divisionResult = new DivisionResult();
            // Needs a non-zero radius and a positive number of divisions.
            if (radius.HasValue && radius != 0 && divNum > 0)
            {
                return CalcCurveDivisionByDivNum(center, radius, divNum, ref divisionResult);
            }
            return Status.ErrorParameter;
        }

        public static Status CalcCurveDivision(Coordinate center, Distance radius, Distance pitch,
                                               out DivisionResult divisionResult)
        {
            divisionResult = new DivisionResult();
            if (radius.HasValue && radius != 0 && pitch.HasValue && pitch != 0)
            {
                // The point count is circumference over pitch, truncated. Radius 10 with pitch 5
                // gives 12.566, so 12 points 30° apart, each 5.236 of arc rather than 5.
                Distance divNum = (2*(Distance) (Math.PI))*radius/pitch;
                // Fewer than two points cannot divide a circle.
                if (divNum < 2)
                {
                    return Status.ErrorParameter;
                }
                return CalcCurveDivisionByDivNum(center, radius, (int) divNum, ref divisionResult);
            }
            return Status.ErrorParameter;
        }

        private static Status CalcCurveDivisionByDivNum(Coordinate center, Distance radius, int count, ref DivisionResult divisionResult)
        {
            // Starts at the point one radius north of the centre, with tangent azimuth π/2 (east).
            // For a positive radius and 4 points this gives points north, east, south and west of
            // the centre.
            Coordinate pt = new Coordinate(center.N + radius, center.E, center.Z);
            // Arc length per step; each point is placed by arc distance from the start.
            Distance length = (2*(Distance)(Math.PI))*radius/count;
            List<Coordinate> list = null;
            for (int offset = 0; offset < count; offset++)
            {
                Distance arc = length*offset;
                Coordinate newCoord = new Coordinate();
                if ( CalcCurveDivisionMain(pt, (Angle) (Math.PI / 2), radius, arc, out newCoord) == Status.General)
                {
                    if (list == null)
                        list = new List<Coordinate>();
                    {
                        list.Add(newCoord);
                    }
                } 
            }
            if (ListToArray(list, ref divisionResult))
            {
                return Status.General;
            }
            return Status.ErrorParameter;
        }

        private static Status CalcCurveDivisionMain(Coordinate pt1, Angle ha1, double radius, double arcLength, out Coordinate pt2)
        {
            pt2 = new Coordinate();
            if (!pt1.N.HasValue || !pt1.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }
            if (radius == 0)
            {
                return Status.ErrorParameter;
            }
            // Same construction as the arc-length curve: the centre comes from the start point and
            // its tangent, and the end from Rotate by the swept angle. The height is copied from
            // pt1.
            ha1 = Angle.Normalization(ha1);

            double dtha;
            if (arcLength > (2*Math.PI)*Math.Abs(radius))
            {
                dtha = (2*Math.PI)*Math.Abs(radius);
            }
            else
            {
                dtha = arcLength;
            }
            double nearestArcLength = (double) (dtha/(Math.Abs(radius)));
            nearestArcLength = Angle.Normalization(nearestArcLength);
            double normAngle;
            if (radius < 0)
            {
                normAngle = Angle.Normalization(ha1 + (Angle) (Math.PI / 2));
            }
            else
            {
                normAngle = Angle.Normalization(ha1 - (Angle) (Math.PI / 2));
            }
            Coordinate coordPt0;
            coordPt0 = new Coordinate();
            coordPt0.N = pt1.N - Math.Abs(radius) * Math.Cos(normAngle);
            coordPt0.E = pt1.E - Math.Abs(radius) * Math.Sin(normAngle);
            if (radius > 0)
            {
                pt2 = pt1.Rotate(coordPt0, nearestArcLength);
            }
            else
            {
                pt2 = pt1.Rotate(coordPt0, -nearestArcLength);
            }
            pt2.Z = pt1.Z;
            return Status.General;
        }

        private static bool ListToArray(List<Coordinate> list, ref DivisionResult divisionResult)
        {
            // A null list means no point was produced. The copy keeps insertion order.
            if (list != null)
            {
                divisionResult.DivisionPtArray = new Coordinate[list.Count];
                for (int i = 0; i < list.Count; i++)
                {
                    divisionResult.DivisionPtArray[i] = list[i];
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 線分1と線分2が交差する座標を求める
        /// 
        /// ベクトルの内積を求めるのではなく、線分の交点を求める方法
        /// （直線の交点を求める方法を流用）
        /// 直線「１」　　　ａ１Ｎ＋ｂ１Ｅ＋ｃ１＝０
        /// 直線「２」　　　ａ２Ｎ＋ｂ２Ｅ＋ｃ２＝０
        /// 
        /// Ａ＝ａ１ｂ２－ｂ１ａ２    ・・・（１）
        /// Ｂ＝ｂ１ｃ２－ｃ１ｂ２    ・・・（２）
        /// Ｃ＝ｃ１ａ２－ａ１ｃ２    ・・・（３）
        /// 
        /// 　交点座標（Ｎ座標値,Ｅ座標値）は　Ｎ＝Ｂ／Ａ、　Ｅ＝Ｃ／Ａなら求まるので
        /// （１）～（３）式を代入して計算すると
        /// 交点座標は
        /// 　Ｎ座標値＝（ｂ１ｃ２－ｃ１ｂ２）／（ａ１ｂ２－ｂ１ａ２）
        /// 　Ｅ座標値＝（ｃ１ａ２－ａ１ｃ２）／（ａ１ｂ２－ｂ１ａ２）
        /// で求まります。
        /// 
        /// この式の詳細：
        ///    M_LINE2D構造体を活用
        /// </summary>
        public static Status GetIntersect4p(Coordinate rP1s, Coordinate rP1e,
                                            Coordinate rP2s, Coordinate rP2e,
                                            ref Coordinate intersect)
        {
            // Each pair must differ in plan, since a line needs two distinct points.
            if ((rP1s.Equals2D(rP1e)) || (rP2s.Equals2D(rP2e)))
            {
                return Status.ErrorSameCoord;
            }
            Line2D line0 = new Line2D(rP1s, rP1e);
            Line2D line1 = new Line2D(rP2s, rP2e);
            return GetIntersect2L(line0, line1, ref intersect);
        }

        /// <summary>
        /// 2直線の交点
        /// 直線用のIFを別にしてもいいかもしれないが、
        /// 線分派生版を作ったほうがわかりやすいかもしれない
        /// </summary>
        public static Status GetIntersect2L(Line2D rL1, Line2D rL2, ref Coordinate rIntersect)
        {
            // Z is cleared because only the plan intersection is computed.
            rIntersect.Z = Distance.DataEmpty;
            // 直線同士の交点を求めても意味がないのは、並行だから。
            if (rL1.GetSlope() == rL2.GetSlope())
            {
                return Status.NotCrossPt;
            }

            // A slope equal to D_OverRange marks a line without a finite slope. Its E intercept
            // fixes E, and N is read from the other line's slope and intercept.
            if (rL1.Slope == D_OverRange)
            {
                rIntersect.N = rL2.Slope * rL1.InterceptE + rL2.InterceptN;
                rIntersect.E = rL1.InterceptE;
            }
            else if (rL2.Slope == D_OverRange)
            {
                rIntersect.N = rL1.Slope * rL2.InterceptE + rL1.InterceptN;
                rIntersect.E = rL2.InterceptE;
            }
            else
            {
                // Lines are in the form A·E + B·N = C. N comes from eliminating E, and E from
                // eliminating N; when a1 is 0 the second line is simply N = c1/b1.
                double a0 = rL1.A;
                double b0 = rL1.B;
                double c0 = rL1.C;
                double a1 = rL2.A;
                double b1 = rL2.B;
                double c1 = rL2.C;
                // Ｅ＝０の特殊処理
                if (a1 == 0)
                {
                    rIntersect.N = c1 / b1;
                }
                else
                {
                    rIntersect.N = (c0 - (a0 * c1) / a1) / (b0 - (a0 * b1) / a1);
                }
                rIntersect.E = (c0 - (b0 * c1) / b1) / (a0 - (b0 * a1) / b1);
            }
            return Status.General;
        }

        /// <summary>
        /// 直線と円の交点(2*2mメッシュ座標に使用)
        /// </summary>
        public static Status GetIntersectLC(Line2D rL1, Circle2D rC1, ref Coordinate[] intersect)
        {
            Coordinate center = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            center = rC1.cdCenter;
            double radious = rC1.radious;
            double A, B, C, D;
            // Both slots start empty, so a slot left unused reads as empty.
            intersect[0].N = intersect[0].E = intersect[0].Z = Distance.DataEmpty;
            intersect[1].N = intersect[1].E = intersect[1].Z = Distance.DataEmpty;

            if (rC1.radious < CalcAccuracy)
            {
                return Status.ErrorParameter;
            }

            Coordinate ptCross = new Coordinate();
            Status Ret = GetIntersectPT(rL1, center, ref ptCross);
            if (Ret < 0)
            {
                return Status.ErrorParameter;
            }

            // A line coefficient equal to D_OverRange is handled as a line of constant N = C/B,
            // and the circle equation is solved for E.
            if (rL1.A == D_OverRange)
            {
                // (y - Iy) = m (x - Ix)
                // mは傾き、Iyは切片、Ixは固定で求める値、yはオフセット法でいうところの動く軸のを表す
                var pp = rL1.C / rL1.B;
                A = 1;
                B = 2 * center.E;
                C = center.E * center.E + (pp - center.N) * (pp - center.N) - radious * radious;
                //x*xは傾きaで切片bでN軸に対して平行な線の交点を中心から得て、中心にg00を足してやるのとy*y(x値を導くような式）を導き出して、
                //一緒に計算して交点の座標を導き出す
                D = B * B - 4 * A * C;
                if (D < 0)
                {
                    Ret = Status.NotCrossPt;
                    //交点が存在しない
                }
                else if (D == 0)
                {
                    intersect[0].N = (Distance) pp;
                    //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                    intersect[0].E = (Distance) ((((B) / A) * 0.5));
                    //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                    Ret = Status.Cross1Point;
                    //交点が1つ存在した
                }
                else
                {
                    //直線と円の交点が２個所算出
                    intersect[0].N = intersect[1].N = pp;
                    D = Math.Sqrt(D);
                    intersect[0].E = (Distance) (((B - D) / A) * 0.5);
                    intersect[1].E = (Distance) (((B + D) / A) * 0.5);
                    Ret = Status.Cross2Point;
                }
            }
            else
            {
                // A near-zero A leaves B·N = C, a line of constant N. It misses the circle when
                // the centre's distance from the line exceeds the radius by more than
                // CALC_OVERRANGE_MINMAX; otherwise E = centre E ± √(r² − ΔN²).
                if (Math.Abs(rL1.A) < CalcAccuracy)
                {
                    Coordinate ptCross0 = new Coordinate();
                    GetIntersectPT(rL1, center, ref ptCross0);
                    if (ptCross0.CalcHorizontalDistance(center) - radious > CALC_OVERRANGE_MINMAX)
                    {
                        return Status.NotCrossPt;
                    }

                    //　直線と円の交点を求める
                    intersect[0].N = (Distance) (rL1.C/rL1.B);
                    intersect[1].N = intersect[0].N;

                    intersect[0].E = center.E +
                                     (Distance) Math.Sqrt(Math.Pow(radious, 2) -
                                                          Math.Pow((intersect[0].N - center.N), 2));
                    intersect[1].E = center.E -
                                     (Distance) Math.Sqrt(Math.Pow(radious, 2) -
                                                          Math.Pow((intersect[0].N - center.N), 2));

                    if (intersect[0].E == intersect[1].E)
                    {
                        intersect[1].N = Distance.DataEmpty;
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        intersect[1].E = Distance.DataEmpty;
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        Ret = Status.Cross1Point;
                        //交点が1つ存在した
                    }
                    else
                    {
                        Ret = Status.Cross2Point;
                        //交点が2つ存在した
                    }
                }
                else
                {
                    // The line is rewritten as E = rA·N + rB and substituted into (N − cN)² + (E −
                    // cE)² = r², giving A·N² − B·N + C = 0 with roots N = (B ± √D)/(2A). The sign
                    // of the discriminant D decides whether there are no, one or two crossings.
                    var rA = (-rL1.B/rL1.A);
                    var rB = (rL1.C/rL1.A);

                    A = 1 + rA*rA;
                    B = (2*(center.N + rA*center.E - (rA*rB)));
                    C = (Math.Pow(center.N, 2) + Math.Pow(rB, 2) - 2*rB*center.E + Math.Pow(center.E, 2) -
                         Math.Pow(radious, 2));

                    D = B*B - 4*A*C;

                    if (D < 0)
                    {
                        Ret = Status.NotCrossPt;
                        //交点が存在しない
                    }
                    else if (D == 0)
                    {
                        intersect[0].N = (Distance)(0.5 * B / A);
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        intersect[0].E = (Distance)rA * intersect[0].N + (Distance)rB;
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        Ret = Status.Cross1Point;
                        //交点が1つ存在した
                    }
                    else
                    {
                        D = Math.Sqrt(D);
                        intersect[0].N = (Distance)(0.5 * (B - D) / A);
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        intersect[1].N = (Distance)(0.5 * (B + D) / A);
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        intersect[0].E = (Distance)rA * intersect[0].N + (Distance)rB;
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        intersect[1].E = (Distance)rA * intersect[1].N + (Distance)rB;
                        //M_DistValue型の交点 交点がR_DistValue型なのでキャストが必要 
                        Ret = Status.Cross2Point;
                        //交点が2つ存在した
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// 円と円の交点
        /// </summary>
        public static Status GetIntersectCC(Circle2D rC1, Circle2D rC2, ref Coordinate[] intersect)
        {
            Coordinate center1 = rC1.cdCenter;

            intersect[0].N = intersect[0].E = intersect[0].Z = Distance.DataEmpty;
            intersect[1].N = intersect[1].E = intersect[1].Z = Distance.DataEmpty;

            // Two identical circles have infinitely many shared points, so they are rejected.
            if (rC1.cdCenter.Equals2D(rC2.cdCenter) && rC1.radious == rC2.radious)
            {
                return Status.ErrorParameter;
            }

            // a is the distance from the first centre along the centre line to the common chord,
            // and h is half that chord. Centres (0,0) and (0,10) with both radii 10 give a = 5 and
            // h = 8.66, with crossings (8.66, 5) and (−8.66, 5).
            double dx = rC2.cdCenter.N - rC1.cdCenter.N;
            double dy = rC2.cdCenter.E - rC1.cdCenter.E;

            var p2 = dx*dx + dy*dy;
            var dist = Math.Sqrt(p2);

            double nx = dx/dist;
            double ny = dy/dist;
            double a = 0.5 * (p2 + rC1.radious*rC1.radious - rC2.radious*rC2.radious) / dist;

            var RX0 = rC1.radious*rC1.radious - a*a;
            double h = Math.Sqrt(RX0);

            // A negative r1² − a² means the circles are apart or one lies inside the other, so
            // there is no crossing.
            if ((RX0 < 0))
            {
                return Status.NotCrossPt;
            }
            intersect[0].N = center1.N + nx*a + ny*h;
            intersect[0].E = center1.E + ny*a - nx*h;
            intersect[1].N = center1.N + nx*a - ny*h;
            intersect[1].E = center1.E + ny*a + nx*h;
            // Touching circles give two equal points; the second slot is emptied and Cross1Point
            // is returned.
            if (intersect[0].N == intersect[1].N && intersect[0].E == intersect[1].E)
            {
                intersect[1].N = intersect[1].E = intersect[1].Z = Distance.DataEmpty;
                return Status.Cross1Point;
            }
            return Status.Cross2Point;
        }

        /// <summary>
        /// 線分（Ｌ１）と点（Ｐ１）から垂直で交差する線分（Ｌ２）の交点を求める
        /// </summary>
        public static Status GetIntersectPT(Line2D rL1, Coordinate rP1, ref Coordinate rIntersect)
        {
            var A = rL1.A;
            var B = rL1.B;
            var C = rL1.C;
            rIntersect.Z = Distance.DataEmpty;

            //  線分１が、Ｅ軸に平行である場合は、交点の座標軸を限定できる
            if (Math.Abs(B) < CalcAccuracy)
            {
                rIntersect.N = rP1.N;
                rIntersect.E = (Distance) (C/A);
                return Status.General;
            }

            //  座標１が、直線１に乗っかっているかどうかを点と直線の公式で見ている
            if (Math.Abs(A*rP1.E + B*rP1.N - C) < CalcAccuracy)
            {
                //  乗っかってしまった場合は、座標１自身が交点である
                rIntersect.N = rP1.N;
                rIntersect.E = rP1.E;
                return Status.General;
            }

            //  垂直に交差する線分を求めている
            //--------------------------------------------
            Line2D l2 = new Line2D(B, -A, (double) (B*rP1.E - A*rP1.N));

            return GetIntersect2L(rL1, l2, ref rIntersect);
        }

        /*=============================================================================
            任意点から線分に垂線を下ろしたときの座標、オフセット距離、オフセット
            幅、オフセット高さを求める。
    
            Pt1
                 A----------------------B
                           E
                           |
                           |
                           P
    
    
                P：着目点
        ---------------------------------------------------------------------------*/

        public static Status CalcLineOffset(Coordinate Pt1, Coordinate Pt2, Coordinate observedPt,
                                            out LineOffsetResult result)
        {
            result = new LineOffsetResult();
            // All three points need N and E, and the two line ends must differ in plan.
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue || !observedPt.N.HasValue ||
                !observedPt.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }

            if (Pt1.Equals2D(Pt2))
            {
                return Status.ErrorSameCoord;
            }
            //高さが一個だったらもう一個に同じ高さを入れる
            if (Pt1.Z.HasValue)
            {
                if (!Pt2.Z.HasValue)
                {
                    Pt2.Z = Pt1.Z;
                }
            }
            if (!Pt1.Z.HasValue)
            {
                if (Pt2.Z.HasValue)
                {
                    Pt1.Z = Pt2.Z;
                }
            }
            //始点から終点に向かうまでのベクトルを求める
            Coordinate eAB = new Coordinate();
            eAB.N = Pt2.N - Pt1.N;
            eAB.E = Pt2.E - Pt1.E;
            // e_upを単位ベクトル化
            Coordinate eUp = new Coordinate();
            Coordinate[] twoPointArray = { Pt1, Pt2 };
            eUp.N = eAB.N / (Distance) (GetLineLengh2D(twoPointArray));
            eUp.E = eAB.E / (Distance) GetLineLengh2D(twoPointArray);

            // 　一番近い点に行くまでの中心位置のベクトルの長さ
            result.OffsetLength = (eUp.N * (observedPt.N - Pt1.N) + eUp.E * (observedPt.E - Pt1.E));
            result.OffsetWidth = -(eUp.E * (observedPt.N - Pt1.N) - eUp.N * (observedPt.E - Pt1.E));
            // Foot of the perpendicular: Pt1 plus the station along the unit direction.
            Distance coordCalcN = Pt1.N + result.OffsetLength * eUp.N;
            Distance coordCalcE = Pt1.E + result.OffsetLength * eUp.E;
            Distance coordCalcZ = Distance.DataEmpty;
            // The line's height at the foot is interpolated by station, and the offset height is
            // the observed height minus that value.
            if (observedPt.Z.HasValue && Pt1.Z.HasValue)
            {
                coordCalcZ = Pt1.Z + (Pt2.Z - Pt1.Z) * result.OffsetLength / (Distance) GetLineLengh2D(twoPointArray);
                result.OffsetHeight = observedPt.Z - coordCalcZ;
            }
            else
            {
                coordCalcZ = Distance.DataEmpty;
                result.OffsetHeight = Distance.DataEmpty;
            }
            result.CoordPt = new Coordinate(coordCalcN,coordCalcE,coordCalcZ);
            return Status.General;
        }

        /// <summary>
        /// Pt1から見てangleの方向にオフセットした点のコーディネートを求める
        /// </summary>
        public static Status GetCoordFromOffset(Coordinate Pt1, Angle angle, Distance offsetLength,
                                                Distance offsetWidth, Distance offsetHeight,
                                                out Coordinate coord)
        {
            coord = new Coordinate();

            // A helper point |offsetLength| along the azimuth fixes the direction. The signed
            // length is then applied by the point-pair overload, so a negative length moves
            // backwards.
            AngleDist d = new AngleDist(angle, (Angle) (Math.PI / 2), 0, (Distance) Math.Abs((double) offsetLength), 0);
            Coordinate temp = new Coordinate();
            Status Ret = GetCoordFromAngDist(Pt1, d, out temp);
            if (Ret != Status.General)
            {
                return Status.ErrorInvalidCoord;
            }
            // Without a start height the helper point's height is cleared, so no slope is
            // introduced.
            if (!Pt1.Z.HasValue)
            {
                temp.Z = Distance.DataEmpty;
            }
            // A D_OverRange azimuth carries no direction and gives ErrorInvalidCoord.
            if (angle == D_OverRange)
            {
                coord = new Coordinate();
                return Status.ErrorInvalidCoord;
            }
            return GetCoordFromOffset(Pt1, temp, offsetLength, offsetWidth, offsetHeight, out coord);
        }

        public static Status GetCoordFromOffset(Coordinate Pt1, Coordinate Pt2, Distance offsetLength,
                                                Distance offsetWidth, Distance offsetHeight, out Coordinate coord)
        {
            // Empty offsets are treated as zero, so a caller may give only the components it
            // needs.
            if(offsetHeight == Distance.DataEmpty)
            {
                offsetHeight = 0;
            }
            if (offsetLength == Distance.DataEmpty)
            {
                offsetLength = 0;
            }
            if (offsetWidth == Distance.DataEmpty)
            {
                offsetWidth = 0;
            }
            coord = new Coordinate();
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return Status.ErrorParameter;
            }
            if (Pt1 == Pt2)
            {
                return Status.ErrorSameCoord;
            }
            // A single known height is copied to the other point, which keeps the grade at zero.
            if (!Pt1.Z.HasValue && Pt2.Z.HasValue)
            {
                Pt1.Z = Pt2.Z;
            }
            else if (Pt1.Z.HasValue && !Pt2.Z.HasValue)
            {
                Pt2.Z = Pt1.Z;
            }

            double L_Math_N = (Pt2.N - Pt1.N);
            double L_Math_E = (Pt2.E - Pt1.E);
            double L_Math = Math.Sqrt(L_Math_N * L_Math_N + L_Math_E * L_Math_E);
           //   求められたベクトルの単位ベクトルを求める式
            double e_up_N = L_Math_N/L_Math;
            double e_up_E = L_Math_E/L_Math;
            //  算出点の座標値を求める計算 各座標成分が単位ベクトルに平行ならばオフセットを
            //  垂直なら単位ベクトルに垂直かどうかを判定してオフセットを行っている
            //結果においてはPt1を原点と見てオフセットをかけるので、Pt1に向かって掛ける
            coord.N = Pt1.N + (Distance)e_up_N * offsetLength - (Distance)e_up_E * offsetWidth;
            coord.E = Pt1.E + (Distance)e_up_E * offsetLength + (Distance)e_up_N * offsetWidth;
            if (Pt1.Z.HasValue)
            {
                // Height follows the Pt1→Pt2 grade over the length, then adds offsetHeight. Z 10
                // to 12 over 10 m, with length 3 and height 0.5, gives 11.1.
                double h_Math_Z = (Pt2.Z - Pt1.Z);
                coord.Z = Pt1.Z + (Distance) h_Math_Z*offsetLength/L_Math + offsetHeight;
            }
            else
            {
                coord.Z = Distance.DataEmpty;
            }

            return Status.General;
        }

        public static System.Drawing.Point MultiplyScalerToPoint(System.Drawing.Point pt, double per)
        {
            // Each axis is scaled and then truncated toward zero by the int cast: (10, 7) at 0.5
            // becomes (5, 3).
            return new System.Drawing.Point((int) ((double) pt.X*per), (int) ((double) pt.Y*per));
        }

        public static System.Drawing.Size MultiplyScalerToSize(System.Drawing.Size size, double per)
        {
            // Width and height are scaled through the point version, so they are truncated the
            // same way.
            System.Drawing.Point pt = MultiplyScalerToPoint(new System.Drawing.Point(size.Width, size.Height), per);
            return new System.Drawing.Size(pt.X, pt.Y);
        }

        /// <summary>
        /// 原点に対して座標値から三角形の面積を求める
        /// </summary>
        public static double GetPolygonArea(Coordinate[] pointArray)
        {
            // Shoelace area of the closed polygon; two or fewer points give 0.
            int numCount = pointArray.Length;
            double area_apex = 0;
            double Rest = 0;
            if (numCount <= 2)
            {
                return 0;
            }

            for (int Count = 1; Count < numCount; Count++)
            {
                // A vertex without N or E adds no term for the edge that ends at it.
                if (pointArray[Count].N.HasValue && pointArray[Count].E.HasValue)
                {
                    AddApexForCalcArea(pointArray[0], pointArray[Count - 1], pointArray[Count], ref area_apex, ref Rest);
                }
            }
            // A unit square (0,0), (0,1), (1,1), (1,0) sums to −2 including the closing edge,
            // which gives area 1.
            return CalcAreaMain(pointArray[0], pointArray[numCount - 1], area_apex, Rest);
        }

        //最後はクローズして同じ値が出力されるので最後と最初を同じ値にして増加
        private static void AddApexForCalcArea(Coordinate originalPnt, Coordinate LastPnt,
                                               Coordinate FstPnt, ref double area, ref double rest)
        {
            //面積を求める数と数字がdouble型でないとオーバーフローしてしまう可能性が出てくる
            double Px1 = LastPnt.N;
            double Py1 = LastPnt.E;
            double Px2 = FstPnt.N;
            double Py2 = FstPnt.E;
            double wa = area;

            // Each edge adds N·E′ − N′·E. rest keeps the rounding lost when adding into area, and
            // the next addition includes it again (compensated summation).
            rest = rest + ((Px1 * Py2) - (Px2 * Py1));
            area = area + rest;

            rest = rest + (wa - area);
        }

        private static double CalcAreaMain(Coordinate originalPnt, Coordinate LastPnt, double area, double rest)
        {
            // 最初と最後の値は同じ値になるはずです
            double num1 = LastPnt.N;
            double num2 = LastPnt.E;
            double num5 = originalPnt.N;
            double num6 = originalPnt.E;

            // Adds the closing edge from the last vertex back to the first plus the leftover
            // residue, then halves the absolute value, so clockwise and anticlockwise orders give
            // the same area.
            area = (Math.Abs(area + ((num1*num6) - (num5*num2)) + rest)/2.0f);

            return area;
        }

        //2次元で距離を求める
        public static double GetLineLengh2D(Coordinate[] pointArray)
        {
            int numCount = pointArray.Length;
            double lineLength = 0;

            // If any of the first n−1 points lacks N or E, the whole line length is 0.
            for (int pointGoCount = 0; pointGoCount < numCount - 1; pointGoCount++)
            {
                if (!pointArray[pointGoCount].N.HasValue || !pointArray[pointGoCount].E.HasValue)
                {
                    return 0;
                }
            }

            // Segments are summed in order: (0,0), (3,4), (3,10) give 5 + 6 = 11.
            for (int pointGoCount = 0; pointGoCount < numCount - 1; pointGoCount++)
            {
                double distance = Math.Sqrt((pointArray[pointGoCount].N - pointArray[pointGoCount + 1].N) * (pointArray[pointGoCount].N - pointArray[pointGoCount + 1].N) +
                                    (pointArray[pointGoCount].E - pointArray[pointGoCount + 1].E) * (pointArray[pointGoCount].E - pointArray[pointGoCount + 1].E));
                lineLength+=distance;
            }
            return lineLength;
        }

        public static double GetPolygonLengh2D(Coordinate[] pointArray)
        {
            int numCount = pointArray.Length;
            double lineLength = GetLineLengh2D(pointArray);

            // A zero open length, from missing coordinates, coincident points or an empty array,
            // skips the closing edge, which also avoids indexing an empty array. Otherwise the
            // last-to-first edge is added: the example above gives 11 + 10.44 = 21.44.
            if (lineLength != 0)
            {
                lineLength = lineLength + pointArray[0].CalcHorizontalDistance(pointArray[numCount - 1]);
            }

            return lineLength;
        }

        public static double GetLineLengh3D(Coordinate[] pointArray)
        {
            int numCount = pointArray.Length;
            double lineLength = 0;

            // Unlike the plan version, Z is also required on the checked points.
            for (int pointGoCount = 0; pointGoCount < numCount - 1; pointGoCount++)
            {
                if (!pointArray[pointGoCount].N.HasValue || !pointArray[pointGoCount].E.HasValue ||
                    !pointArray[pointGoCount].Z.HasValue)
                {
                    return 0;
                }
            }

            for (int pointGoCount = 0; pointGoCount < numCount - 1; pointGoCount++)
            {
                if (
                    !pointArray[pointGoCount].N.HasValue
                    || !pointArray[pointGoCount].E.HasValue
                    || !pointArray[pointGoCount].Z.HasValue)
                {
                    return 0;
                }
                lineLength =
                    lineLength +
                    Math.Sqrt((pointArray[pointGoCount].N - pointArray[pointGoCount + 1].N)*
                              (pointArray[pointGoCount].N - pointArray[pointGoCount + 1].N) +
                              (pointArray[pointGoCount].E - pointArray[pointGoCount + 1].E)*
                              (pointArray[pointGoCount].E - pointArray[pointGoCount + 1].E) +
                              (pointArray[pointGoCount].Z - pointArray[pointGoCount + 1].Z)*
                              (pointArray[pointGoCount].Z - pointArray[pointGoCount + 1].Z));
            }

            return lineLength;
        }

        public static double GetPolygonLengh3D(Coordinate[] pointArray)
        {
            int numCount = pointArray.Length;
            double lineLength = GetLineLengh3D(pointArray);

            // The closing edge uses the slope distance, so the perimeter stays three-dimensional.
            if (lineLength != 0)
            {
                lineLength = lineLength + pointArray[0].CalcSlopeDistance(pointArray[numCount - 1]);
            }

            return lineLength;
        }

        /// <summary>
        /// 輻射計算
        /// </summary>
        /// <param name="rdmPtArray">輻射計算座標格納バッファ</param>
        /// <param name="tsPos">観測点座標</param>
        /// <param name="rdmResult">輻射計算結果</param>
        public static Status CalcRDMRadial(ArrayList rdmPtArray, Coordinate tsPos, out RdmResult rdmResult)
        {
            rdmResult = new RdmResult();
            return CalcRdm(rdmPtArray, tsPos, RdmType.RdmRadial, out rdmResult);
        }

        /// <summary>
        /// 多角計算
        /// </summary>
        /// <param name="rdmPtArray">輻射計算座標格納バッファ</param>
        /// <param name="tsPos">観測点座標</param>
        /// <param name="rdmResult">輻射計算結果</param>
        public static Status CalcRDMContinue(ArrayList rdmPtArray, Coordinate tsPos, out RdmResult rdmResult)
        {
            rdmResult = new RdmResult();
            return CalcRdm(rdmPtArray, tsPos, RdmType.RdmContinue, out rdmResult);
        }

        /// <summary>
        /// 輻射計算(メイン処理)
        /// 格納点数が１のときは観測点から格納点へ計算し、
        /// ２以上ある場合は設定モードによって計算する。(輻射：観測点から格納点へ、多角：格納点→格納点へ)
        /// </summary>
        /// <param name="rdmPtArray">輻射計算座標格納バッファ</param>
        /// <param name="tsPos">観測データ</param>
        /// <param name="rdmResult">輻射計算結果</param>
        private static Status CalcRdm(ArrayList rdmPtArray, Coordinate tsPos, RdmType type, out RdmResult rdmResult)
        {
            // An empty list makes the index nPtNum − 1 equal −1, which the ArrayList indexer
            // rejects with ArgumentOutOfRangeException.
            int nPtNum = rdmPtArray.Count;
            Coordinate pt1 = new Coordinate();
            Coordinate pt2 = new Coordinate();
            rdmResult = new RdmResult();
            pt2 = (Coordinate) rdmPtArray[nPtNum - 1]; // 末尾座標をへんせつ点に
            if (nPtNum == 1)
            {
                pt1 = tsPos; // 配列数１個のとき
            }
            else
            {
                // With points A, B and C stored, radial measures A→C and continue measures B→C.
                pt1 = type == RdmType.RdmRadial
                          ? (Coordinate) rdmPtArray[0]
                          : (Coordinate) rdmPtArray[nPtNum - 2];
            }
            return CalcRdmMain(pt1, pt2, out rdmResult);
        }

        public static Status CalcRdmMain(Coordinate Pt1, Coordinate Pt2, out RdmResult rdmResult)
        {
            rdmResult = new RdmResult();
            if (!Pt1.N.HasValue || !Pt1.E.HasValue || !Pt2.N.HasValue || !Pt2.E.HasValue)
            {
                return Status.ErrorInvalidCoord;
            }
            // A single known height is copied to the other point, which gives a level sight.
            if (!Pt1.Z.HasValue && Pt2.Z.HasValue)
            {
                Pt1.Z = Pt2.Z;
            }
            else if (Pt1.Z.HasValue && !Pt2.Z.HasValue)
            {
                Pt2.Z = Pt1.Z;
            }
           
            if (Pt1.Equals(Pt2))
            {
                return Status.ErrorSameCoord;
            }
            // Pt1 (0,0,10) to Pt2 (30,40,15) gives Hd 50, Vd 5 and Sd 50.25.
            rdmResult.rHd = Pt2.CalcHorizontalDistance(Pt1);
           
            if (!Pt1.Z.HasValue || !Pt2.Z.HasValue)
            {
                rdmResult.rSd = rdmResult.rHd;
                rdmResult.rVd = 0;

            }
            else
            {
                rdmResult.rSd = Pt2.CalcSlopeDistance(Pt1);
                rdmResult.rVd = Pt2.Z - Pt1.Z;
            }
            
            // A horizontal distance under 1e-10 leaves the azimuth empty, because the direction is
            // undefined.
            if (Math.Abs(rdmResult.rHd) < CALC_OVERRANGE_MINMAX)
            {
                rdmResult.rHa = Angle.DataEmpty;
            }

            else if (Pt2.N - Pt1.N == 0 && Pt2.E - Pt1.E == 0)
            {
                rdmResult.rHa = Angle.DataEmpty;
            }
            else
            {
                // Azimuth is Atan2(40, 30) = 53.13° in the example.
                rdmResult.rHa = (Angle) Math.Atan2(Pt2.E - Pt1.E, Pt2.N - Pt1.N);
                rdmResult.rHa = Angle.Normalization(rdmResult.rHa);
            }

            if (Math.Abs(rdmResult.rHd) < CALC_OVERRANGE_MINMAX)
            {
                rdmResult.rVp = Angle.DataEmpty;
            }
            else
            {
                // rVp is the grade in percent: 5/50 × 100 = 10 in the example.
                rdmResult.rVp = (Angle) ((double) rdmResult.rVd / (double) rdmResult.rHd * 100.0);
            }
            if (Math.Abs(rdmResult.rVd) < CALC_OVERRANGE_MINMAX)
            {
                rdmResult.rGd = Distance.DataEmpty;
            }
            else
            {
                // rGd is horizontal run per unit of height change: 50/5 = 10. A near-zero height
                // difference leaves it empty.
                rdmResult.rGd = rdmResult.rHd/rdmResult.rVd;
            }
            return Status.General;
        }

        public static Az_Zone AzZone
        {
            // Reads and writes the shared static zone, so a change affects every caller.
            get { return m_AzZone; }
            set { m_AzZone = value; }
        }

        /// <summary>
        /// 小班処理で入力された方位角がNORTHモードとSOUTHモードで向きが異なるので方位角の向きを反転する関数
        /// </summary>
        public static Angle TurnHAngle(Angle HA)
        {
            // South mode turns the azimuth half a turn: 30° becomes 210°.
            if (m_AzZone == Az_Zone.AZ_SOUTH)
            {
                HA = Angle.Normalization(HA + (Angle) Math.PI);
            }
            return HA;
        }
    }
}
