/*
 * Computes the position and horizontal-angle orientation of an instrument station from
 * observations to known points. CalcKnownLine takes exactly two points and solves N and E in
 * closed form from the two horizontal distances and the angle between them, then adds a height
 * from the first point. CalcResection reorders the points and seeds a position from two points
 * with distances, or from three with angles only. It then refines N, E and orientation by iterated
 * weighted least squares, averages a height and stores per-point residuals. The overloads taking
 * hi subtract it from a computed Z; rejected input and failed solutions throw BaseException.
 */
using ObveDex.Mobile.App.Properties;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// 既知線の計算結果を格納するクラス
    /// </summary>
    public class KnownLineResult
    {
        /// <summary>
        /// XYZ座標値
        /// </summary>
        public Coordinate tsPos;

        /// <summary>
        /// 水平角調整角
        /// </summary>
        public Angle deltaHA;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public KnownLineResult()
        {

        }

    }

    /// <summary>
    /// （座標計算関連）座標計算クラス
    /// </summary>
    public static class StationPosition
    {

        /// <summary>
        /// 演算時計測誤差評価最小値
        /// </summary>
        private const double MAC_EPS = 2.220446049250313E-16;
        /// <summary>
        /// 度ラジアン換算
        /// </summary>
        private const double RHO = 206264.80624709636;

        /// <summary>
        /// 局番Ｎ，Ｅ最小値
        /// </summary>
        private const double COORD_NE_MIN = -9999999.999;

        /// <summary>
        /// 局番Ｎ，Ｅ最大値
        /// </summary>
        private const double COORD_NE_MAX = 9999999.999;

        /// <summary>
        /// 局番Ｚ最小値
        /// </summary>
        private const double COORD_Z_MIN = -9999.999;

        /// <summary>
        /// 局番Ｚ最大値
        /// </summary>
        private const double COORD_Z_MAX = 9999.999;

        //------------------------------

        /// <summary>
        /// 既知点計算
        /// </summary>
        /// <param name="knownPointInfo">点情報（点座標名、座標、計測値）</param>
        /// <param name="Az">方位角</param>
        /// <param name="hi">器械高</param>
        /// <returns>計算結果</returns>
        public static KnownLineResult CalcKnownLine(PointInfo[] knownPointInfo, Angle Az, double hi)
        {
            KnownLineResult ret = new KnownLineResult();
            ret = CalcKnownLine(knownPointInfo, Az);
            // Only a computed height is lowered by hi, so a result without height keeps its
            // DataEmpty marker instead of becoming DataEmpty minus hi. The computed Z is the
            // instrument-axis height, so for example an axis at 98.30 with hi 1.45 gives a station
            // point at 96.85.
            if (ret.tsPos.Z != Distance.DataEmpty)
            {
                ret.tsPos.Z -= hi;
            }
            return ret; 
        }

        /// <summary>
        /// 既知点計算
        /// </summary>
        /// <param name="knownPointInfo">点情報（点座標名、座標、計測値）</param>
        /// <param name="Az">方位角</param>
        /// <returns>計算結果</returns>
        public static KnownLineResult CalcKnownLine(PointInfo[] knownPointInfo, Angle Az)
        {
            //計算呼ぶ前の準備
            KnownLineResult ret = new KnownLineResult();
            int iPointCounter = knownPointInfo.Length;

            // When no azimuth is supplied, it is derived further down from both points'
            // coordinates, so the first point must then carry N and E. This check runs before the
            // point count is tested.
            if (Az == Angle.DataEmpty)
            {
                if (!(knownPointInfo[0].coordinate.N.HasValue && knownPointInfo[0].coordinate.E.HasValue))
                {
                    throw new BaseException(Resources.ERRROR_PARAMETER);
                }
            }
            // Exactly two points are accepted; the first is the origin of the closed-form solution
            // and the second contributes its distance and its angle relative to the first.
            if (iPointCounter != 2)
            {

                throw new BaseException(Resources.ERRROR_PARAMETER);
            }
            //２点を区別する
            Coordinate Pt1 = knownPointInfo[0].coordinate;
            Coordinate Pt2 = knownPointInfo[1].coordinate;
            // Identical points give no baseline, so the azimuth and the triangle solved below
            // would be undefined.
            if (Pt1 == Pt2)
            {
                throw new BaseException(Resources.ERRROR_PARAMETER);
            }
            // The horizontal and vertical distances derived from slope distance and vertical angle
            // are written into the entries of the array passed in, so the caller sees them after
            // the call as well.
            knownPointInfo[0].rawDataInfo.hd = (double)(RawData.CalcHorizontalDistance(knownPointInfo[0].rawDataInfo.sd, knownPointInfo[0].rawDataInfo.va));
            knownPointInfo[1].rawDataInfo.hd = (double)(RawData.CalcHorizontalDistance(knownPointInfo[1].rawDataInfo.sd, knownPointInfo[1].rawDataInfo.va));
            knownPointInfo[0].rawDataInfo.vd = (double)(RawData.CalcVerticalDistance(knownPointInfo[0].rawDataInfo.sd, knownPointInfo[0].rawDataInfo.va));
            knownPointInfo[1].rawDataInfo.vd = (double)(RawData.CalcVerticalDistance(knownPointInfo[1].rawDataInfo.sd, knownPointInfo[1].rawDataInfo.va));

            //１点目から２点目への水平角の方向回転角の算出
            Angle theta = knownPointInfo[1].rawDataInfo.ha - knownPointInfo[0].rawDataInfo.ha;
            // theta is the horizontal angle turned from the first sighting to the second. Exactly
            // 0 or a full turn means both points lie in one direction and the triangle collapses.
            // The test is exact, so a tiny nonzero difference passes.
            if (theta == 0 || theta == 2 * Math.PI)
            {
                throw new BaseException(Resources.ERRROR_PARAMETER);
            }
            //方位角
            if (Az == Angle.DataEmpty)
            {
                // Az is the grid azimuth from the first point to the second, measured from north,
                // because Atan2 takes the east difference as y and the north difference as x. A
                // second point 10 north and 10 east of the first gives 45°. A supplied Az has to
                // mean the same thing.
                Az = (Angle)Math.Atan2((double)(Pt2.E - Pt1.E), (double)(Pt2.N - Pt1.N));
            }

            //X,Y座標を計算する
            ret = StationKnownLineMain(
                                    Pt1,
                                    (Distance)knownPointInfo[0].rawDataInfo.hd,
                                    Az,
                                    theta,
                                    (Distance)knownPointInfo[1].rawDataInfo.hd);

            //Z座標を計算する
            ret.tsPos.Z = GetZValue(knownPointInfo);

            //変化した水平角を計算する
            ret.deltaHA = -knownPointInfo[0].rawDataInfo.ha;
            // deltaHA is the azimuth from the computed station to the first point minus that
            // point's raw horizontal reading, so adding it to a reading gives a grid azimuth.
            // Example: station at N 7.07, E 7.07 and the first point at the origin give azimuth
            // 225°; with a reading of 30°, deltaHA is 195°.
            ret.deltaHA += (Angle)Math.Atan2((double)(Pt1.E - ret.tsPos.E), (double)(Pt1.N - ret.tsPos.N));
            ret.deltaHA = Angle.Normalization(ret.deltaHA);

            //返回值设定
            return ret;
        }

        /// <summary>
        /// 既知線計算主処理
        /// </summary>
        /// <param name="Pt1">座標１点目のＮ、Ｅ</param>
        /// <param name="Hd1">２点間の水平距離</param>
        /// <param name="Az">方位角</param>
        /// <param name="theta">２点間の回転探度</param>
        /// <param name="Hd2">見通し既知点までの水平距離</param>
        /// <returns>（ＴＳ位置Ｎ、ＴＳ位置Ｅ、見通し点方向とＨＡ０修正量）</returns>
        private static KnownLineResult StationKnownLineMain(Coordinate Pt1, Distance Hd1, Angle Az, Angle theta, Distance Hd2)
        {
            KnownLineResult ret = new KnownLineResult();
            //短い整数の計算を注意しましょう
            Angle eta = (Angle)Math.Atan2((double)(Hd2 * (Distance)Math.Sin(theta)), (double)(Hd1 - Hd2 * (Distance)Math.Cos(theta)));
            // eta is the angle at Pt1 between the direction to Pt2 (azimuth Az) and the direction
            // to the station, taken from the triangle in the instrument frame; the station lies
            // Hd1 from Pt1 along Az + eta. Example: Pt1 at the origin, Az 0, Hd1 = Hd2 = 10 and
            // theta 90° give eta = atan2(10, 10) = 45°. The station is then at N 7.07, E 7.07,
            // which is 10 from Pt2 at N 14.14.
            ret.tsPos.N = Pt1.N + Hd1 * (Distance)Math.Cos(Az + eta);
            ret.tsPos.E = Pt1.E + Hd1 * (Distance)Math.Sin(Az + eta);
            return ret;
        }

        /// <summary>
        /// Z座標計算
        /// </summary>
        /// <param name="knownPointInfo">点情報（点座標名、座標、計測値）</param>
        /// <returns>Z座標値</returns>
        private static Distance GetZValue(PointInfo[] knownPointInfo)
        {
            ResectionKnowsPt[] knowPt = new ResectionKnowsPt[2];
            Distance iZ = Distance.DataEmpty;

            //1.Z座標値初期化
            Distance PtiZ = knownPointInfo[0].coordinate.Z;
            Distance PtidZ = knownPointInfo[1].coordinate.Z;
            Distance PtidN = knownPointInfo[1].coordinate.N;

            // Taken together, the three early returns produce DataEmpty whenever the first point
            // has no Z. The second point's Z and N only decide which of these returns is taken.
            if (!(PtiZ.HasValue) && !(PtidZ.HasValue))
            {
                return Distance.DataEmpty;
            }
            if (!(PtidN.HasValue) && !(PtiZ.HasValue))
            {
                return Distance.DataEmpty;
            }
            if (!(PtiZ.HasValue) && (PtidZ.HasValue))
            {
                return Distance.DataEmpty;
            }
            double dMAX = -1E+20;
            double dMIN = 1E+20;
            double wootech = 0.0;
            double s_Zo = 0.0;
            int wootecn = 0;



            for (int i = 0; i < 1; i++)
            {
                // The loop bound is 1, so only the first point contributes and the mean is that
                // point's single value. The slots of knowPt are filled field by field without
                // construction, which relies on ResectionKnowsPt being a value type.
                knowPt[i].coordinate.Z = knownPointInfo[i].coordinate.Z;
                knowPt[i].th = knownPointInfo[i].rawDataInfo.th;
                knowPt[i].sd = knownPointInfo[i].rawDataInfo.sd;
                knowPt[i].va = knownPointInfo[i].rawDataInfo.va;
                knowPt[i].ha = knownPointInfo[i].rawDataInfo.ha;
                knowPt[i].vd = (double)(RawData.CalcVerticalDistance(knowPt[i].sd, knowPt[i].va));
                //2.既知点平均標高算出
                if (knowPt[i].coordinate.Z != Distance.DataEmpty && knowPt[i].sd != Distance.DataEmpty)
                {

                    // Instrument-axis height: the known point's Z plus its target height th minus
                    // the vertical distance from instrument to target. Example: Z 100.00, th 1.50
                    // and vd 3.20 give 98.30.
                    s_Zo = knowPt[i].coordinate.Z + (knowPt[i].th - (Distance)knowPt[i].vd);
                    if (s_Zo > dMAX)
                    {
                        dMAX = s_Zo;
                    }
                    if (s_Zo < dMIN)
                    {
                        dMIN = s_Zo;
                    }
                    wootech = wootech + s_Zo;
                    wootecn = wootecn + 1;
                }
                iZ = (Distance)(wootech / wootecn);
            }
            return iZ;
        }

        /// <summary>
        /// 後方交会法（高低計算あり）
        /// </summary>
        /// <param name="knownPtInfo">既知点情報</param>
        /// <param name="hi">器械高</param>
        /// <returns>計算結果</returns>
        public static ResectionResult CalcResection(PointInfo[] knownPtInfo, double hi)
        {
            //计算呼ぶ前の準備
            ResectionResult ret = new ResectionResult();
            // Solving works on a reordered array in which points that carry a slope distance come
            // ahead of those without.
            PointInfo[] changedKnownData = new PointInfo[knownPtInfo.Length];
            //点情報順序入替
            changedKnownData = ChangePointOrder(knownPtInfo);
            //点計算
            ret = CalcResection(changedKnownData);
            // A height exists only when some point had Z; lowering it by hi turns the
            // instrument-axis height into the station point height.
            if (ret.tsPos.Z != Distance.DataEmpty)
            {
                ret.tsPos.Z -= hi;
            }// altura de instrumento
            //点情報原順序入替
            knownPtInfo = ChangeToOriginalOrder(knownPtInfo, changedKnownData);
            return ret; 
        }

        /// <summary>
        /// 点情報順序入替
        /// </summary>
        /// <param name="knownPtInfo">点情報（点座標名、座標、計測値）</param>
        /// <returns>計算結果</returns>
        private static PointInfo[] ChangePointOrder(PointInfo[] knownPtInfo)
        {
            // Stable partition in two passes: first the points with a slope distance in their
            // original order, then the rest in theirs. Each point lands in exactly one pass, so
            // the list has the input's length and arr is filled completely. Example: [A without
            // sd, B with, C with] becomes [B, C, A].
            List<PointInfo> changedKnownData = new List<PointInfo>();
            PointInfo[] arr = new PointInfo[knownPtInfo.Length];
            //１、有効な斜距離を不効な斜距離の前に入替
            for (int i = 0; i < knownPtInfo.Length; i++)
            {
                if (knownPtInfo[i].rawDataInfo.sd.HasValue)
                {
                    changedKnownData.Add(knownPtInfo[i]);
                }
            }
            for (int i = 0; i < knownPtInfo.Length; i++)
            {
                if (!knownPtInfo[i].rawDataInfo.sd.HasValue)
                {
                    changedKnownData.Add(knownPtInfo[i]);
                }
            }
            //List配列中の値を配列に設定する
            for (int i = 0; i < changedKnownData.Count; i++)
            {
                arr[i] = changedKnownData[i];
            }
            //配列を返還する
            return arr;

        }

        /// <summary>
        /// 点情報原順序入替
        /// </summary>
        /// <param name="OriginalknownPtInfo">元配列値</param>
        /// <param name="ChangedknownPtInfo">入替完了する配列値</param>
        /// <returns>元階配列</returns>
        private static PointInfo[] ChangeToOriginalOrder(PointInfo[] OriginalknownPtInfo, PointInfo[] ChangedknownPtInfo)
        {
            // Entries are matched back by 2D coordinate, not by index. If two points share N and
            // E, the later match in the changed array wins for both. An original with no match
            // leaves its slot at the default value.
            PointInfo[] returnPt = new PointInfo[OriginalknownPtInfo.Length];
            for (int i = 0; i < OriginalknownPtInfo.Length; i++)
            {
                for (int j = 0; j < ChangedknownPtInfo.Length; j++)
                {
                    if (OriginalknownPtInfo[i].coordinate.Equals2D(ChangedknownPtInfo[j].coordinate))
                    {
                        returnPt[i] = ChangedknownPtInfo[j];
                    }
                }
            }
            return returnPt;
        }

        /// <summary>
        /// 後方交会法（高低計算あり）
        /// </summary>
        /// <param name="knownPtInfo">点情報（点座標名、座標、計測値）</param>
        /// <returns>点情報</returns>
        private static ResectionResult CalcResection(PointInfo[] knownPtInfo)
        {
            //计算呼ぶ前の準備
            ResectionResult ret = new ResectionResult();
            int pointCounter = knownPtInfo.Length;
            // Each point is copied into a ResectionKnowsPt record for the solver, and the
            // residuals are copied back out afterwards, so the solver works only on these records.
            ResectionKnowsPt[] resectionknowPt = new ResectionKnowsPt[pointCounter];
            //２．主な処理        
            for (int i = 0; i < pointCounter; i++)
            {
                // A missing residual holder is created on the input point so that the copy-back
                // loop after the solve has somewhere to write.
                if (knownPtInfo[i].resectionRegidual == null)
                {
                    knownPtInfo[i].resectionRegidual = new ResectionResidual();
                }
                // The record's residual holder is tested before any constructor has run on the
                // slot, so a fresh value-type slot starts with it null and gets one here.
                if (resectionknowPt[i].resectionRegidual == null)
                {
                    resectionknowPt[i].resectionRegidual = new ResectionResidual();
                }
                resectionknowPt[i].coordinate.N = knownPtInfo[i].coordinate.N;
                resectionknowPt[i].coordinate.E = knownPtInfo[i].coordinate.E;
                resectionknowPt[i].coordinate.Z = knownPtInfo[i].coordinate.Z;
                resectionknowPt[i].sd = knownPtInfo[i].rawDataInfo.sd;
                resectionknowPt[i].th = knownPtInfo[i].rawDataInfo.th;
                resectionknowPt[i].ha = Angle.Normalization(knownPtInfo[i].rawDataInfo.ha);
                resectionknowPt[i].va = Angle.Normalization(knownPtInfo[i].rawDataInfo.va);
                // hd and vd are derived from the raw vertical angle, before the face swap below
                // changes va.
                resectionknowPt[i].hd = (double)(RawData.CalcHorizontalDistance(resectionknowPt[i].sd, resectionknowPt[i].va));
                resectionknowPt[i].vd = (double)(RawData.CalcVerticalDistance(resectionknowPt[i].sd, resectionknowPt[i].va));
                // A vertical angle outside [0, π) is treated as a reading on the other telescope
                // face. The horizontal angle turns by half a circle and the vertical angle is
                // mirrored to 2π − va. Example: va 270° becomes 90°, and ha 10° becomes 10° −
                // 180°, normalized.
                if (!((double)resectionknowPt[i].va >= 0.0) || !((double)resectionknowPt[i].va < Math.PI))
                {
                    resectionknowPt[i].ha = Angle.Normalization(resectionknowPt[i].ha - Math.PI);
                    resectionknowPt[i].va = Angle.Normalization((Angle)(2 * Math.PI) - resectionknowPt[i].va);
                }
                // Carried-in residuals matter only for vdgap. The solver resets haGap and hdGap
                // for every point, but it sets vdgap only when some point has Z; otherwise the
                // incoming value survives.
                resectionknowPt[i].resectionRegidual.haGap = knownPtInfo[i].resectionRegidual.haGap;
                resectionknowPt[i].resectionRegidual.hdGap = knownPtInfo[i].resectionRegidual.hdGap;
                resectionknowPt[i].resectionRegidual.vdgap = knownPtInfo[i].resectionRegidual.vdgap;
            }
            ret = MainCalcResection(resectionknowPt);
            for (int i = 0; i < pointCounter; i++)
            {
                // Residuals from the solver are copied into the points' own holders, which the
                // first loop made sure exist.
                knownPtInfo[i].resectionRegidual.haGap = resectionknowPt[i].resectionRegidual.haGap;
                knownPtInfo[i].resectionRegidual.hdGap = resectionknowPt[i].resectionRegidual.hdGap;
                knownPtInfo[i].resectionRegidual.vdgap = resectionknowPt[i].resectionRegidual.vdgap;
            }
            return ret;
        }

        /// <summary>
        /// 後方交会法（高低計算あり）計算主処理
        /// </summary>
        /// <param name="resectionknowPt">後方交会法計算用入力データ</param>
        /// <returns>後方交会法計算用子表示データ</returns>
        private static ResectionResult MainCalcResection(ResectionKnowsPt[] resectionknowPt)
        {
            ResectionResult ret = new ResectionResult();
            // Two stages: a closed-form approximate position and orientation, then least-squares
            // refinement that also adds the height, the standard deviations and the residuals.
            ret = GetTSPosAndAngleFirstDerive(resectionknowPt);
            ret = GetAllReturnValue(resectionknowPt, ret);
            return ret;
        }

        /// <summary>
        /// 後方交会法（高低計算あり）ＴＳ位置２点、３点方法による計算
        /// </summary>
        /// <param name="resectionknowPt">以下のフィールドをもった構成体の配列：既知点のＮ値，Ｅ値，Ｚ値，スラント距離，上下居心，偏角，高度角　既知点情報のクリーン配列初期化</param>
        /// <returns>抽出された既知点（ＯＫ情報）</returns>
        private static ResectionResult GetTSPosAndAngleFirstDerive(ResectionKnowsPt[] resectionknowPt)
        {
            ResectionResult ret = new ResectionResult();
            int tNum = resectionknowPt.Length;
            ResectionKnowsPt[] tempKonwsPt = new ResectionKnowsPt[tNum];
            double n;
            double e;
            double qd;
            double x1;
            double x2;
            double x3;
            double y1;
            double y2;
            double y3;
            double theta1;
            double theta2;
            double d1;
            double d2;
            double tsn;
            double tse;
            double ha = 0d;
            //データ数をカウント
            int knowPointCounter = 0;
            // Counts points that have a horizontal angle, a vertical angle, a slope distance and
            // usable hd and vd, which is what the two-point distance solution needs.
            for (int j = 0; j < tNum; j++)
            {
                if (resectionknowPt[j].ha.HasValue &&
                    resectionknowPt[j].va.HasValue &&
                    resectionknowPt[j].sd.HasValue &&
                    !resectionknowPt[j].hd.Equals((double)Distance.DataEmpty) &&
                    !resectionknowPt[j].vd.Equals((double)Distance.DataEmpty))
                {
                    knowPointCounter++;
                }
            }
            // With fewer than two such points, the seed comes from three horizontal directions
            // alone; otherwise it comes from two points with distances.
            if (knowPointCounter < 2)
            {
                tempKonwsPt = Select_Point(3, resectionknowPt);
                // theta1 and theta2 are the angles subtended at the station by the pairs P0–P1 and
                // P1–P2. Select_Point orders the three points so that, where it can, neither pair
                // is sighted in the same or opposite direction.
                theta1 = tempKonwsPt[1].ha - tempKonwsPt[0].ha;
                theta2 = tempKonwsPt[2].ha - tempKonwsPt[1].ha;

                // A tangent near zero means a subtended angle of 0 or 180°, where the circle
                // construction below would divide by zero.
                if (Math.Abs(Math.Tan(theta1)) < MAC_EPS || Math.Abs(Math.Tan(theta2)) < MAC_EPS)
                {
                    throw new BaseException(Resources.TSPOSITION_NOTFOUND);
                }

                n = (double)tempKonwsPt[0].coordinate.N;
                e = (double)tempKonwsPt[0].coordinate.E;
                x1 = (double)tempKonwsPt[1].coordinate.N;
                y1 = (double)tempKonwsPt[1].coordinate.E;
                x2 = (double)tempKonwsPt[2].coordinate.N;
                y2 = (double)tempKonwsPt[2].coordinate.E;

                // (d1, d2) is the centre of the circle through P0 and P1 on which that chord
                // subtends theta1: the chord midpoint moved perpendicular to the chord by half its
                // length times cot(theta1). (x3, y3) is the same for P1 and P2 with theta2. The
                // station is the second intersection of these two circles, which both pass through
                // P1.
                d1 = 0.5 * (n + x1) - 0.5 * (y1 - e) / Math.Tan(theta1);
                d2 = 0.5 * (e + y1) + 0.5 * (x1 - n) / Math.Tan(theta1);
                x3 = 0.5 * (x1 + x2) - 0.5 * (y2 - y1) / Math.Tan(theta2);
                y3 = 0.5 * (y1 + y2) + 0.5 * (x2 - x1) / Math.Tan(theta2);

                // qd is the squared distance between the two centres. Coincident centres mean the
                // station and all three points lie on one circle, and the position is then
                // undetermined.
                qd = (x3 - d1) * (x3 - d1) + (y3 - d2) * (y3 - d2);

                if (qd < MAC_EPS)
                {
                    throw new BaseException(Resources.ERRROR_PARAMETER);
                }

                // The station is P1 mirrored across the line joining the centres. Here tsn holds
                // the mirror factor, twice the cross product of the centre line with the vector
                // from the first centre to P1, divided by qd. A zero factor means P1 lies on that
                // line and its mirror image is P1 itself.
                tsn = 2 * ((x3 - d1) * (y1 - d2) - (y3 - d2) * (x1 - d1)) / qd;

                if (Math.Abs(tsn) < MAC_EPS)
                {
                    throw new BaseException(Resources.ERRROR_PARAMETER);
                }

                // tse keeps the factor for the E formula, and tsn is recomputed to the same value,
                // before both become coordinates.
                tse = tsn;

                tsn = 2 * ((x3 - d1) * (y1 - d2) - (y3 - d2) * (x1 - d1)) / qd;
                tsn = x1 + tsn * (y3 - d2);
                tse = y1 - tse * (x3 - d1);
                // Orientation correction: the azimuth from the station to P0 minus P0's horizontal
                // reading, the same definition as deltaHA in CalcKnownLine.
                ha = Math.Atan2(e - tse, n - tsn) - tempKonwsPt[0].ha;
            }
            else
            {
                tempKonwsPt = Select_Point(2, resectionknowPt);
                // Places both sightings in a local frame centred on the station, with N along the
                // zero of the horizontal circle: each point sits at hd·cos(ha), hd·sin(ha).
                n = tempKonwsPt[0].hd * Math.Cos(tempKonwsPt[0].ha);
                e = tempKonwsPt[0].hd * Math.Sin(tempKonwsPt[0].ha);
                x1 = tempKonwsPt[1].hd * Math.Cos(tempKonwsPt[1].ha);
                y1 = tempKonwsPt[1].hd * Math.Sin(tempKonwsPt[1].ha);
                // qd is the squared distance between the two points in the local frame; near zero,
                // they coincide as seen from the station.
                qd = Math.Pow((x1 - n), 2) + Math.Pow((y1 - e), 2);
                if (qd < MAC_EPS)
                {
                    throw new BaseException(Resources.ERRROR_PARAMETER);
                }

                // (d1, d2) define a 2D similarity transform from local to grid, fitted exactly to
                // the baseline: grid ΔN = d1·Δn + d2·Δe and ΔE = −d2·Δn + d1·Δe. d1² + d2² is the
                // squared scale, which is not forced to 1.
                d1 = (((Distance)(x1 - n) * (tempKonwsPt[1].coordinate.N - tempKonwsPt[0].coordinate.N)
                    + (Distance)(y1 - e) * (tempKonwsPt[1].coordinate.E - tempKonwsPt[0].coordinate.E)) / (Distance)qd);
                d2 = (((Distance)(y1 - e) * (tempKonwsPt[1].coordinate.N - tempKonwsPt[0].coordinate.N)
                    - (Distance)(x1 - n) * (tempKonwsPt[1].coordinate.E - tempKonwsPt[0].coordinate.E)) / (Distance)qd);
                // The station is the local origin, so its grid position is P0's grid coordinates
                // minus P0's transformed local offset. Example: P0 at N 10, E 0 seen at hd 10, ha
                // 0, and P1 at N 0, E 10 seen at hd 10, ha 90°. These give d1 = 1, d2 = 0 and a
                // station at the origin with zero correction.
                tsn = tempKonwsPt[0].coordinate.N - (Distance)(d1 * n) - (Distance)(d2 * e);
                tse = tempKonwsPt[0].coordinate.E + (Distance)(d2 * n) - (Distance)(d1 * e);
                ha = Math.Atan2((double)(tempKonwsPt[0].coordinate.E - tse), (double)(tempKonwsPt[0].coordinate.N - tsn))
                    - tempKonwsPt[0].ha;
            }
            ret.tsPos.N = (Distance)tsn;
            ret.tsPos.E = (Distance)tse;
            // The height is left empty here; GetZValue fills it after the least-squares
            // refinement.
            ret.tsPos.Z = Distance.DataEmpty;
            ret.deltaHA = (Angle)ha;
            return ret;
        }


        /// <summary>
        /// 計算結果クリーン配列値計算
        /// </summary>
        /// <param name="resectionknowPt">既知点情報のクリーン配列</param>
        /// <param name="rResultin">既知点情報のview配列</param>
        /// <returns>以下のフィールドをもった構成体の配列：Ｔｓ位置Ｎ−ｓｔｄｅｖ，Ｔｓ位置Ｅ−ｓｔｄｅｖ，Ｔｓ位置Ｚ－ｓｔｄｅｖ　再計算例外判定子表</returns>
        private static ResectionResult GetAllReturnValue(ResectionKnowsPt[] resectionknowPt, ResectionResult rResultin)
        {
            ResectionResult ret = new ResectionResult();
            ret = rResultin;
            int iPointNum = resectionknowPt.Length;
            // Gauss–Newton adjustment of the three unknowns N, E and deltaHA, with at most 10
            // passes.
            int iMaxItNum = 10;
            double[] Y = new double[2 * resectionknowPt.Length];
            double[,] Covar = new double[2 * resectionknowPt.Length, 2 * resectionknowPt.Length];
            double dAprioriVariance = 0;
            double dError = Distance.DataEmpty;
            Matrix initX = new Matrix(3, 1);
            initX[0, 0] = (double)rResultin.tsPos.N;
            initX[1, 0] = (double)rResultin.tsPos.E;
            initX[2, 0] = (double)rResultin.deltaHA;
            // Covar is used as the diagonal weight matrix P and Y holds the observed values. There
            // is one row per horizontal angle and one per usable horizontal distance; rows past
            // the last observation stay zero and carry zero weight.
            Covar = GetInitialConvarianceMatrix(resectionknowPt, ref Y);
            double[] A = new double[2 * iPointNum];
            Matrix inv = new Matrix(3);
            Matrix Vc = new Matrix(3, 1);
            int iIt;
            for (iIt = 1; iIt <= iMaxItNum; iIt++)
            {
                // Each pass relinearises at the current estimate in rResultin: A_DESIGN holds the
                // partial derivatives and A the misclosures l. The normal equations give the
                // correction dx = −(AᵀPA)⁻¹AᵀP·l, which is added to initX and copied back into
                // rResultin for the next pass.
                Matrix A_DESIGN = new Matrix(CalcMainSecondDerive(resectionknowPt, rResultin, ref A, Y));
                Matrix L_COVAR = new Matrix(Covar);
                Matrix L_CONST = new Matrix(A);
                inv = Matrix.Inverse(Matrix.Transport(A_DESIGN) * L_COVAR * A_DESIGN);
                Matrix ADJUST = inv * Matrix.Transport(A_DESIGN) * L_COVAR * L_CONST * -1.0;
                initX += ADJUST;
                rResultin.tsPos.N = (Distance)initX[0, 0];
                rResultin.tsPos.E = (Distance)initX[1, 0];
                rResultin.deltaHA = (Angle)initX[2, 0];
                // Vc is the residual vector v = A·dx + l after the correction, and dError = vᵀPv
                // is the weighted sum of squared residuals.
                Vc = A_DESIGN * inv * Matrix.Transport(A_DESIGN) * L_COVAR * L_CONST * -1.0;
                Vc += L_CONST;
                dError = (Matrix.Transport(Vc) * L_COVAR * Vc)[0, 0];
                // Iteration stops when vᵀPv is essentially zero or, from the second pass on,
                // changes by no more than 0.1% from the previous pass; for example, 0.01200
                // followed by 0.01201 stops. Running through all 10 passes leaves iIt at 11, which
                // the check further down rejects.
                if (dError < MAC_EPS)
                {
                    break;
                }
                if (iIt == 1)
                {
                    dAprioriVariance = dError;
                }
                else
                {
                    if (!(Math.Abs((dError - dAprioriVariance) / dAprioriVariance) > 0.001))
                    {
                        break;
                    }
                    dAprioriVariance = dError;
                }
            }
            ret.tsPos.N = (Distance)initX[0, 0];
            ret.tsPos.E = (Distance)initX[1, 0];
            ret.deltaHA = ((Angle)initX[2, 0]).Normalization();
            // The degrees of freedom are the number of observations minus the number of
            // unknowns.
            int iObsNum = 0;
            // Observations are counted by nonzero weight, so the empty rows at the end of Y are
            // excluded; inv is 3×3, so three unknowns are subtracted. Example: three points, each
            // with an angle and a distance, give 6 observations and 3 degrees of freedom.
            for (int iRow = 0; iRow < Y.Length; iRow++)
            {
                if (Covar[iRow, iRow] != 0)
                {
                    iObsNum++;
                }
            }
            int dfd = iObsNum - inv.Col;
            // With no redundancy, vᵀPv is used unchanged as the variance factor.
            if (dfd > 0)
            {
                dError /= dfd;
            }
            ret.sigma = Math.Sqrt(dError);
            // Standard deviations come from the last inverse scaled by the variance factor.
            ret.stdDeviation.N = (Distance)Math.Sqrt(dError * inv[0, 0]);
            ret.stdDeviation.E = (Distance)Math.Sqrt(dError * inv[1, 1]);
            ret.dphi = Math.Sqrt(dError * inv[2, 2]);
            // The height is computed only after N and E are final, because points without a slope
            // distance take their height from the horizontal distance to the adjusted station.
            ret = GetZValue(resectionknowPt, ret);
            int iPt = 0;
            int iCount = 0;
            //后方交会法残差
            for (iPt = 0; iPt < iPointNum; iPt++)
            {
                // Residuals are read from Vc in the order Y was built: per point, an angle row if
                // ha exists, then a distance row if the distance data is complete. These
                // conditions must stay identical to those in GetInitialConvarianceMatrix and
                // CalcMainSecondDerive, or residuals land on the wrong points. Each gap is stored
                // with the sign of v reversed.
                resectionknowPt[iPt].resectionRegidual.haGap = 0;
                resectionknowPt[iPt].resectionRegidual.hdGap = 0;
                if (resectionknowPt[iPt].ha.HasValue)
                {
                    resectionknowPt[iPt].resectionRegidual.haGap = Vc[iCount, 0] * -1;
                    iCount++;
                }
                if (resectionknowPt[iPt].va.HasValue && resectionknowPt[iPt].sd.HasValue
                    && !resectionknowPt[iPt].hd.Equals((double)Distance.DataEmpty)
                    && !resectionknowPt[iPt].vd.Equals((double)Distance.DataEmpty))
                {
                    resectionknowPt[iPt].resectionRegidual.hdGap = Vc[iCount, 0] * -1;
                    iCount++;
                }

            }
            // Rejects a solution that did not converge within 10 passes or whose N or E lies
            // outside ±9999999.999, or whose Z lies outside ±9999.999. The result fields are set
            // to DataEmpty before throwing.
            if (iIt > iMaxItNum ||
                (double)ret.tsPos.N > COORD_NE_MAX ||
                (double)ret.tsPos.N < COORD_NE_MIN ||
                (double)ret.tsPos.E > COORD_NE_MAX ||
                (double)ret.tsPos.E < COORD_NE_MIN ||
                (double)ret.tsPos.Z > COORD_Z_MAX ||
                (double)ret.tsPos.Z < COORD_Z_MIN)
            {
                ret.tsPos.N = Distance.DataEmpty;
                ret.tsPos.E = Distance.DataEmpty;
                ret.tsPos.Z = Distance.DataEmpty;
                ret.deltaHA = Angle.DataEmpty;
                ret.dphi = Distance.DataEmpty;
                ret.stdDeviation.N = Distance.DataEmpty;
                ret.stdDeviation.E = Distance.DataEmpty;
                ret.stdDeviation.Z = Distance.DataEmpty;
                ret.sigma = Distance.DataEmpty;
                throw new BaseException(Resources.TSPOSITION_NOTFOUND);
            }
            // Comparisons with NaN are always false, so a NaN coordinate passes the range test
            // above and is caught by these explicit checks.
            if (Double.IsNaN((double)ret.tsPos.N))
            {
                throw new BaseException(Resources.TSPOSITION_NOTFOUND);
            }
            if (Double.IsNaN((double)ret.tsPos.E))
            {
                throw new BaseException(Resources.TSPOSITION_NOTFOUND);
            }
            return ret;
        }

        /// <summary>
        /// 初期分散共分散行列値また最小二乗法法用入力パラメータ計算
        /// </summary>
        /// <param name="resectionknowPt">既知点情報のクリーン配列</param>
        /// <param name="Y">最小二乗法法用入力パラメータ</param>
        /// <returns>初期分散共分散行列値</returns>
        private static double[,] GetInitialConvarianceMatrix(ResectionKnowsPt[] resectionknowPt, ref double[] Y)
        {
            int iPointNum = resectionknowPt.Length;
            double[,] Covar = new double[2 * iPointNum, 2 * iPointNum];
            double[] Yinit = new double[2 * iPointNum];
            double dDenom;
            double dWeight;
            // Angle rows get weight 1, so each distance weight is relative to an angle:
            // (dCwSd/RHO)² divided by dCwHa² + (dCwKsSka·hd)². RHO is the number of seconds of arc
            // in a radian, and the denominator never reaches zero. Example: hd 1000 gives a
            // denominator of 0.002² + 0.002² = 8e-6 and a weight of about 9.40e-11 / 8e-6 ≈
            // 1.18e-5.
            double dCwSd = 2.0;
            double dCwHa = 0.002;
            double dCwKsSka = 0.000002;

            int iCount = 0;
            int iPoint;

            // iCount advances only for observations that are present, so Y and the weights stay
            // row-aligned, and a point without usable data adds no row.
            for (iPoint = 0; iPoint < iPointNum; iPoint++)
            {
                if (resectionknowPt[iPoint].ha.HasValue)
                {
                    Yinit[iCount] = (double)resectionknowPt[iPoint].ha;
                    Covar[iCount, iCount] = 1;
                    iCount = iCount + 1;
                }

                if (resectionknowPt[iPoint].va.HasValue &&
                    resectionknowPt[iPoint].sd.HasValue &&
                    !resectionknowPt[iPoint].hd.Equals((double)Distance.DataEmpty) &&
                    !resectionknowPt[iPoint].vd.Equals((double)Distance.DataEmpty))
                {
                    Yinit[iCount] = resectionknowPt[iPoint].hd;
                    dDenom = dCwKsSka * resectionknowPt[iPoint].hd;
                    dDenom = dCwHa * dCwHa + dDenom * dDenom;
                    dWeight = dCwSd / RHO;
                    Covar[iCount, iCount] = dWeight * dWeight / dDenom;
                    iCount = iCount + 1;
                }
            }
            Y = Yinit;
            return Covar;
        }

        /// <summary>
        /// 観測方程式の設計行列計算
        /// </summary>
        /// <param name="resectionknowPt">既知点情報のクリーン配列</param>
        /// <param name="rResult">Ｔｓ位置Ｎ−ｓｔｄｅｖ，Ｔｓ位置Ｅ−ｓｔｄｅｖ，Ｔｓ位置Ｚ－ｓｔｄｅｖ　再計算例外判定子表</param>
        /// <param name="C">観測方程式の設計行列、または計算した水平変位</param>
        /// <param name="Y">Ｙ配列</param>
        /// <returns>観測方程式</returns>
        private static double[,] CalcMainSecondDerive(ResectionKnowsPt[] resectionknowPt, ResectionResult rResult, ref double[] C, double[] Y)
        {
            int iPointNum = resectionknowPt.Length;
            double[,] A = new double[2 * iPointNum, 3];
            double[] Cinit = new double[2 * iPointNum];
            double dCalcde;
            double dCalcdn;
            Distance TmpT;

            int iCount = 0;
            int iPoint;
            for (iPoint = 0; iPoint < iPointNum; iPoint++)
            {
                // dCalcde holds the north difference and dCalcdn the east difference from the
                // current station estimate to the known point; TmpT starts as their squared
                // horizontal distance.
                dCalcde = (double)(resectionknowPt[iPoint].coordinate.N - rResult.tsPos.N);
                dCalcdn = (double)(resectionknowPt[iPoint].coordinate.E - rResult.tsPos.E);
                TmpT = (Distance)(dCalcde * dCalcde + dCalcdn * dCalcdn);
                // Angle row: the model is reading + deltaHA − azimuth(station to point). Its
                // derivatives are −ΔE/d² for N, ΔN/d² for E and 1 for deltaHA, and the misclosure
                // is that expression at the current estimate.
                if (resectionknowPt[iPoint].ha.HasValue)
                {
                    A[iCount, 0] = (double)((Distance)(-dCalcdn) / TmpT);
                    A[iCount, 1] = (double)((Distance)dCalcde / TmpT);
                    A[iCount, 2] = 1;
                    Cinit[iCount] = (double)((Angle)Y[iCount] + rResult.deltaHA - Math.Atan2(dCalcdn, dCalcde));
                    // Wraps the misclosure into [−π, π] so that a reading crossing north is not
                    // taken as a full-turn error. Example: a reading of 359° with zero correction
                    // against an azimuth of 1° gives 358°, which wraps to −2°.
                    if (Cinit[iCount] > Math.PI)
                    {
                        Cinit[iCount] = (float)(Cinit[iCount] - 2 * Math.PI);
                    }
                    if (Cinit[iCount] < -Math.PI)
                    {
                        Cinit[iCount] = (float)(Cinit[iCount] + 2 * Math.PI);
                    }
                    iCount += 1;
                }

                if (resectionknowPt[iPoint].va.HasValue && resectionknowPt[iPoint].sd.HasValue
                    && !resectionknowPt[iPoint].hd.Equals((double)Distance.DataEmpty)
                    && !resectionknowPt[iPoint].vd.Equals((double)Distance.DataEmpty))
                {
                    // TmpT becomes the distance only after the angle row has used its square.
                    // Distance row: the model is observed hd − d(station), with derivatives ΔN/d
                    // and ΔE/d, 0 for deltaHA, and misclosure hd − d.
                    TmpT = (Distance)Math.Sqrt((double)TmpT);
                    A[iCount, 0] = (double)((Distance)dCalcde / TmpT);
                    A[iCount, 1] = (double)((Distance)dCalcdn / TmpT);
                    A[iCount, 2] = 0;
                    Cinit[iCount] = (double)((Distance)Y[iCount] - TmpT);
                    iCount += 1;
                }
            }
            C = Cinit;
            return A;
        }

        /// <summary>
        /// 既知点の平均標高算出
        /// </summary>
        /// <param name="resectionknowPt">既知点情報のクリーン配列</param>
        /// <param name="rResultin">既知点情報のview配列</param>
        /// <returns>以下のフィールドをもった構成体の配列：Ｔｓ位置Ｎ−ｓｔｄｅｖ，Ｔｓ位置Ｅ−ｓｔｄｅｖ，Ｔｓ位置Ｚ－ｓｔｄｅｖ　再計算例外判定子表</returns>
        private static ResectionResult GetZValue(ResectionKnowsPt[] resectionknowPt, ResectionResult rResultin)
        {
            ResectionResult ret = new ResectionResult();
            ret = rResultin;
            int iPointNum = resectionknowPt.Length;
            int iZNum = 0;

            double dMAX;
            double dMIN;
            double dZo = 0;
            double srtZo = 0;
            int iPoint;

            for (int i = 0; i < iPointNum; i++)
            {
                if (resectionknowPt[i].coordinate.Z.HasValue)
                {
                    iZNum += 1;
                }
            }
            dMAX = -1E+20;
            dMIN = 1E+20;
            int kCount = 0;
            // Every point with Z contributes a height. A point with a slope distance uses its
            // vertical difference, and one without uses _P_CalcZ from the horizontal distance to
            // the adjusted station. The mean becomes Z, and the spread max − min is stored as
            // stdDeviation.Z.
            if (iZNum == 0)
            {
                ret.tsPos.Z = Distance.DataEmpty;
                ret.stdDeviation.Z = Distance.DataEmpty;
            }
            else
            {
                for (iPoint = 0; iPoint < iPointNum; iPoint++)
                {
                    if (resectionknowPt[iPoint].coordinate.Z.HasValue)
                    {
                        if (resectionknowPt[iPoint].sd != Distance.DataEmpty)
                        {
                            dZo = (double)(resectionknowPt[iPoint].coordinate.Z + resectionknowPt[iPoint].th - (Distance)resectionknowPt[iPoint].vd);
                        }
                        else
                        {
                            dZo = _P_CalcZ(rResultin.tsPos.N, rResultin.tsPos.E, resectionknowPt[iPoint].coordinate, resectionknowPt[iPoint].va, resectionknowPt[iPoint].th);
                        }
                        if (dZo > dMAX)
                        {
                            dMAX = dZo;
                        }
                        if (dZo < dMIN)
                        {
                            dMIN = dZo;
                        }
                        srtZo = srtZo + dZo;
                        kCount += 1;
                        resectionknowPt[iPoint].resectionRegidual.vdgap = dZo;
                    }
                }
                ret.tsPos.Z = (Distance)(srtZo / kCount);
                ret.stdDeviation.Z = (Distance)(dMAX - dMIN);
                // vdgap first holds each point's own height estimate. It then becomes estimate
                // minus mean for points with a slope distance and 0 for all others. Example:
                // estimates 98.30 and 98.34 give Z 98.32, spread 0.04 and gaps −0.02 and +0.02.
                for (iPoint = 0; iPoint < iPointNum; iPoint++)
                {
                    if (resectionknowPt[iPoint].coordinate.Z.HasValue && resectionknowPt[iPoint].sd != Distance.DataEmpty)
                    { 
                        resectionknowPt[iPoint].resectionRegidual.vdgap = (double)(resectionknowPt[iPoint].resectionRegidual.vdgap + (-ret.tsPos.Z));
                    }
                    else
                    {
                        resectionknowPt[iPoint].resectionRegidual.vdgap = 0;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Ｚ値算出
        /// </summary>
        /// <param name="TsN">計算した視準点の北位置</param>
        /// <param name="TsE">計算した視準点の東位置</param>
        /// <param name="KnownCoord">既知点座標</param>
        /// <param name="va">既知点の収得した鉛直角</param>
        /// <param name="ht">既知点測距点高</param>
        /// <returns>既知点の高さ</returns>     
        private static double _P_CalcZ(Distance TsN, Distance TsE, Coordinate KnownCoord, Angle va, Distance ht)
        {
            double Hd1;
            double Hd;
            // Horizontal distance from the adjusted station to the known point, corrected
            // afterwards according to the RawData settings.
            Hd1 = Math.Sqrt(((double)KnownCoord.N - (double)TsN) * ((double)KnownCoord.N - (double)TsN) + ((double)KnownCoord.E - (double)TsE) * ((double)KnownCoord.E - (double)TsE));
            if (RawData.CorrectionScale)
            {
                Hd1 = Hd1 / RawData.ScaleFactor;
            }
            if (RawData.CorrectionProjection)
            {
                // _P_GetSeaLevel returns 0, so this factor is exactly 1.
                Hd1 = Hd1 * (1.0 + _P_GetSeaLevel() / 6370000);
            }
            if (RawData.CorrectionCurvatureRefraction)
            {
                double L;
                // The curvature term uses the squared slope length, L = (Hd1/sin va)², to adjust
                // the horizontal distance before the height difference is taken.
                L = Hd1 / Math.Sin(va);
                L = L * L;
                Hd1 = Hd1 + L * Math.Sin(2 * va) *
                            (1 - (double)RawData.CurvatureRefractionParameter / 2) / 6370000 * 2;  //地球曲率の補正
            }
            // Hd1/tan(va) is the height rise from instrument to point for a vertical angle counted
            // from the zenith. va 90° gives no rise, and Hd1 100 with va 89° gives about 1.7455.
            // The return is Z + ht − rise, so Z 50 and ht 1.5 yield about 49.75, matching the
            // slope-distance formula in GetZValue.
            Hd = Hd1 / Math.Tan(va);
            if (RawData.CorrectionCurvatureRefraction)
            {
                Hd = Hd + Hd1 * Hd1 * (1 - (double)RawData.CurvatureRefractionParameter) / (2 * 6370000); //屈折の補正
            }
            return (double)KnownCoord.Z + (double)ht - Hd;
        }

        /// <summary>
        /// 測点海抜取得
        /// </summary>
        /// <returns>測点海抜</returns>
        public static double _P_GetSeaLevel()
        {
            // Returns 0, which leaves the projection factor in _P_CalcZ at exactly 1.
            return 0;
        }

        #region ３点、２点選別計算部分

        /// <summary>
        /// 選點(2or3)
        /// </summary>
        /// <param name="ns">過判点数</param>
        /// <param name="resectionknowPt">既知点情報のクリーン配列</param>
        /// <returns>静置方式情報配列</returns>
        private static ResectionKnowsPt[] Select_Point(int ns, ResectionKnowsPt[] resectionknowPt)
        {
            int tNum = resectionknowPt.Length;
            //入力確認用カウンター
            int counter = 0;
            //点の配置配列
            ResectionKnowsPt[] tempKonwsPt = new ResectionKnowsPt[3];
            //一時的なポイント
            ResectionKnowsPt temp = new ResectionKnowsPt();
            // Returns the points that seed the closed-form solution, in the order
            // GetTSPosAndAngleFirstDerive reads them. The array always has three slots, and the
            // two-point case fills only the first two.
            switch (ns)
            {
                case 2: //リセクション法
                    for (int i = 0; i < tNum && counter < 2; i++)
                    {
                        // Counter is reset for every candidate first point. This method returns or
                        // throws on the first pass whose first point is complete.
                        counter = 0;
                        // A first point needs a vertical angle, slope distance, hd and vd; its
                        // horizontal angle is not tested here.
                        if (resectionknowPt[i].va != Angle.DataEmpty &&
                            resectionknowPt[i].sd != Distance.DataEmpty &&
                            resectionknowPt[i].hd != Distance.DataEmpty &&
                            resectionknowPt[i].vd != Distance.DataEmpty)
                        {
                            tempKonwsPt[counter] = resectionknowPt[i];
                        }
                        else
                        {
                            continue;
                        }
                        counter = counter + 1;
                        for (int j = i + 1; j < tNum && counter < 2; j++)
                        {
                            if (resectionknowPt[j].va != Angle.DataEmpty &&
                                resectionknowPt[j].sd != Distance.DataEmpty &&
                                resectionknowPt[j].hd != Distance.DataEmpty &&
                                resectionknowPt[j].vd != Distance.DataEmpty)
                            {
                                // Each complete later point is written into slot 1. counter
                                // advances only when that point differs from the first in N or E
                                // by at least MAC_EPS, so a coincident point is overwritten by the
                                // next candidate.
                                tempKonwsPt[counter] = resectionknowPt[j];
                                if (!(Math.Abs((double)(tempKonwsPt[0].coordinate.N - tempKonwsPt[1].coordinate.N)) < MAC_EPS) ||
                                    !(Math.Abs((double)(tempKonwsPt[0].coordinate.E - tempKonwsPt[1].coordinate.E)) < MAC_EPS))
                                {
                                    counter = counter + 1;
                                }
                            }
                        }
                        if (counter == 2)
                        {
                            return tempKonwsPt;
                        }
                        else
                        {
                            throw new BaseException(Resources.ERRROR_PARAMETER);
                        }
                    }
                    break;
                case 3: //交会法
                    bool flag = false;
                    int i1 = 0;
                    int j1 = 0;
                    int k1 = 0;
                    // With fewer than three points this loop never runs, so flag stays false.
                    // Otherwise the first index triple is taken in which all three points have a
                    // horizontal angle and the first point's angle differs from the second's or
                    // the third's by neither exactly 0 nor exactly π.
                    for (; i1 < tNum - 2; i1++)
                    {
                        if (resectionknowPt[i1].ha.HasValue)
                        {
                            j1 = i1 + 1;
                            for (; j1 < tNum - 1; j1++)
                            {
                                if (resectionknowPt[j1].ha.HasValue)
                                {
                                    k1 = j1 + 1;
                                    for (; k1 < tNum; k1++)
                                    {
                                        if (resectionknowPt[k1].ha.HasValue)
                                        {
                                            if (Math.Abs((double)(resectionknowPt[i1].ha - resectionknowPt[j1].ha)) > 0 &&
                                                Math.Abs(Math.Abs((double)(resectionknowPt[i1].ha - resectionknowPt[j1].ha)) - Math.PI) > 0)
                                            {
                                                flag = true;
                                                break;
                                            }
                                            if (Math.Abs((double)(resectionknowPt[i1].ha - resectionknowPt[k1].ha)) > 0 &&
                                                Math.Abs(Math.Abs((double)(resectionknowPt[i1].ha - resectionknowPt[k1].ha)) - Math.PI) > 0)
                                            {
                                                flag = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (flag == true)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (flag == true)
                            {
                                break;
                            }
                        }
                    }
                    // A search that finds no usable triple is rejected before its indices are read.
                    if (!flag)
                    {
                        throw new BaseException(Resources.ERRROR_PARAMETER);
                    }
                    tempKonwsPt[0] = resectionknowPt[i1];
                    tempKonwsPt[1] = resectionknowPt[j1];
                    tempKonwsPt[2] = resectionknowPt[k1];
                    // The seed solution divides by tan(ha1 − ha0) and tan(ha2 − ha1), so a pair
                    // whose readings differ by 0 or π is moved out of the first adjacent pair.
                    // Example: readings 0°, 180°, 60° are reordered to 0°, 60°, 180°, giving
                    // subtended angles of 60° and 120°.
                    double h12 = Math.Abs((double)(tempKonwsPt[0].ha - tempKonwsPt[1].ha));
                    double h23 = Math.Abs((double)(tempKonwsPt[1].ha - tempKonwsPt[2].ha));
                    if (h12 < MAC_EPS || Math.Abs(h12 - Math.PI) < MAC_EPS)
                    {
                        temp = tempKonwsPt[1];
                        tempKonwsPt[1] = tempKonwsPt[2];
                        tempKonwsPt[2] = temp;
                    }
                    else if (h23 < MAC_EPS || Math.Abs(h23 - Math.PI) < MAC_EPS)
                    {
                        // When the second and third readings are collinear, swapping the first two
                        // makes the adjacent pairs (P1, P0) and (P0, P2).
                        temp = tempKonwsPt[0];
                        tempKonwsPt[0] = tempKonwsPt[1];
                        tempKonwsPt[1] = temp;
                    }
                    break;
            }
            return tempKonwsPt;
        }

        #endregion // ３点、２点選別部分

    }
}
