using System;
using System.Linq;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.Common.Calculation
{
    // Structure for filling out tape measure variables.
    public struct TapeOffsetElements
    {
        public Distance LeftRight;
        public Distance BackFoward;
        public Distance UpDown;

        /// <summary>
        /// All three offsets are stored as given. Their sign decides the side or direction in
        /// CalcOffsetTape.
        /// </summary>
        public TapeOffsetElements(Distance LeftRightVal, Distance BackFowardVal, Distance UpDownVal)
        {
            LeftRight = LeftRightVal;
            BackFoward =BackFowardVal;
            UpDown = UpDownVal;
        }
    }

    // Structure for inputing Raw Data 
    public class RawDataInfoHaVaSd
    {
        public Angle Ha;
        public Angle Va;
        public Distance Sd;

        public RawDataInfoHaVaSd()
        {
            Ha = 0.0;
            Va = 0.0;
            Sd = 0.0;
        }

        public RawDataInfoHaVaSd(Angle HaVal, Angle VaVal, Distance SdVal)
        {
            Ha = HaVal;
            Va = VaVal;
            Sd = SdVal;
        }
    }

    // Structure for inputing Raw Data 
    public class RawDataInfoHaVaSd1Sd2
    {
        public Angle Ha;
        public Angle Va;
        public Distance Sd1;
        public Distance Sd2;

        public RawDataInfoHaVaSd1Sd2()
        {
            Ha = 0.0;
            Va = 0.0;
            Sd1 = 0.0;
            Sd2 = 0.0;
        }

        public RawDataInfoHaVaSd1Sd2(Angle HaVal, Angle VaVal, Distance SdVal1, Distance SdVal2)
        {
            Ha = HaVal;
            Va = VaVal;
            Sd1 = SdVal1;
            Sd2 = SdVal2;
        }
    }

    // Structure for inputing Ha, Va 
    // used in CalcOffsetPoleBy3Pts() & CalcOffsetPoleBy2Pts()
    public class RawDataInfoHaVa
    {
        public Angle Ha;
        public Angle Va;

        public RawDataInfoHaVa()
        {
            Ha = 0.0;
            Va = 0.0;
        }

        public RawDataInfoHaVa(Angle HaVal, Angle VaVal)
        {
            Ha = HaVal;
            Va = VaVal;
        }
    }

    // Structure for inputing Raw Data 
    public class RawDataInfoHaVaSdHt
    {
        public Angle Ha;
        public Angle Va;
        public Distance Sd;
        public Distance Ht;

        public RawDataInfoHaVaSdHt()
        {
            Ha = 0.0;
            Va = 0.0;
            Sd = 0.0;
            Ht = 0.0;
        }

        public RawDataInfoHaVaSdHt(Angle HaVal, Angle VaVal, Distance SdVal, Distance HtVal)
        {
            Ha = HaVal;
            Va = VaVal;
            Sd = SdVal;
            Ht = HtVal;
        }
    }

    // Structure for inputing Ha, Va, Ht 
    // used in CalcOffsetHD()
    public class RawDataInfoHaVaHt
    {
        public Angle Ha;
        public Angle Va;
        public Distance Ht;

        public RawDataInfoHaVaHt()
        {
            Ha = 0.0;
            Va = 0.0;
            Ht = 0.0;
        }

        public RawDataInfoHaVaHt(Angle HaVal, Angle VaVal, Distance HtVal)
        {
            Ha = HaVal;
            Va = VaVal;
            Ht = HtVal;
        }
    }

    public static class MeasureOffset
    {
        /// <summary>
        /// method calculates the horizontal distance of the measurement and
        /// applies it to the given horizontal and vertical angle
        /// 
        /// output corrected measurements and status flag if problems:
        /// horizontal angle, vertical angle, slope distance, target height
        /// </summary>
        /// <param name="rawDataInfo"></param>
        /// <param name="rawDataInfoHaVa"></param>
        /// <param name="rRawDataInfo"></param>
        /// <returns>MeasureOffsetStatus</returns>
        public static MeasureOffsetStatus CalcOffsetAngle(
            RawDataInfoHaVaSdHt rawDataInfo, RawDataInfoHaVa rawDataInfoHaVa, out RawDataInfoHaVaSdHt rRawDataInfo)
        {
            // The output is filled with DataEmpty first, so an early error return from
            // CalcOffsetHD still leaves an out value.
            rRawDataInfo = new RawDataInfoHaVaSdHt(Angle.DataEmpty, Angle.DataEmpty,
                Distance.DataEmpty, Distance.DataEmpty);

            // Only the horizontal part of the measured slope distance is kept. It is then
            // reprojected along the second pair of angles, so the target height comes from the
            // first measurement and the angles from the second.
            Distance h
                = RawData.CalcHorizontalDistance(rawDataInfo.Sd, rawDataInfo.Va);

            return CalcOffsetHD(
                new RawDataInfoHaVaHt
                (rawDataInfoHaVa.Ha, rawDataInfoHaVa.Va, rawDataInfo.Ht), h, out rRawDataInfo);
        }

        /// <summary>
        /// method adds an offset to the measured slope distance
        /// 
        /// output measurements:
        /// horizontal angle, vertical angle, corrected slope distance, target height
        /// </summary>
        /// <param name="rawDataInfo"></param>
        /// <param name="OffsetSD"></param>
        /// <param name="rRawDataInfo"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffsetSD(
            RawDataInfoHaVaSdHt rawDataInfo, Distance OffsetSD, out RawDataInfoHaVaSdHt rRawDataInfo)
        {
            rRawDataInfo = new RawDataInfoHaVaSdHt();
            // The offset is a plain addition along the line of sight. A negative OffsetSD shortens
            // the distance and is not checked.
            rRawDataInfo.Sd = rawDataInfo.Sd + OffsetSD;
            rRawDataInfo.Ha = rawDataInfo.Ha;
            rRawDataInfo.Va = rawDataInfo.Va;
            rRawDataInfo.Ht = rawDataInfo.Ht;

            return MeasureOffsetStatus.General;
        }

        /// <summary>
        /// method calculates the slope distance from a horizontal distance
        /// inputs:
        /// HaVaHtIn:
        /// horizontal angle, vertical angle, target height
        /// HD - from tape measurement
        /// 
        /// output corrected measurements and status flag if problems
        /// HaVaSdHtOut:
        /// horizontal angle
        /// vertical angle
        /// corrected slope distance
        /// target height
        /// 
        /// scale, projection and curvature/refraction corrections are applied when enabled
        /// </summary>
        /// <param name="rawDataInfo"></param>
        /// <param name="OffsetHD"></param>
        /// <param name="rRawDataInfo"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffsetHD(
             RawDataInfoHaVaHt rawDataInfo, Distance OffsetHD, out RawDataInfoHaVaSdHt rRawDataInfo)
        {
            Distance tempfinalAdjHd;
            Distance undivAdjHD;
            Distance VDadj;

            rRawDataInfo = new RawDataInfoHaVaSdHt();

            // A zero horizontal distance is rejected before any division. It would give a zero
            // slope distance for every vertical angle.
            if (OffsetHD == 0.0)
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            undivAdjHD = OffsetHD;

            // The scale is divided out to turn a grid distance back into a ground distance. With a
            // factor of 1.0 the step is skipped.
            if (RawData.ScaleFactor != 1.0)
            {
                undivAdjHD /= RawData.ScaleFactor;
            }

            // Dividing by R/(R+h) scales the distance up to instrument height. For example, at h =
            // 100 m the factor is 6370100/6370000, so 100 m becomes about 100.00157 m.
            if (RawData.CorrectionProjection)
            {
                double sl = StationPosition._P_GetSeaLevel();
                undivAdjHD /= 6370000.0 / (6370000.0 + sl);
            }

            tempfinalAdjHd = 0.0;
            VDadj = 0.0;

            // Va is a zenith angle, so HD/tan(Va) is the height difference. For example, with HD =
            // 10 m and Va = 45°, VD = 10 m and SD = 14.142 m. At Va = 90° VD is close to zero.
            if (RawData.CorrectionCurvatureRefraction)
            {
                // firmware provide HD and VA WITHOUT corrections
                // here distances corrections are calculated from HD
                tempfinalAdjHd
                    = ReverseCRCorrection2(rawDataInfo.Va, undivAdjHD, out VDadj);
            }
            else
            {
                // add corrections to HD
                VDadj = undivAdjHD / Math.Tan(rawDataInfo.Va);
                tempfinalAdjHd = Math.Sqrt(Math.Pow(undivAdjHD, 2) + Math.Pow(VDadj, 2));
            }

            rRawDataInfo.Sd = tempfinalAdjHd;
            rRawDataInfo.Ha = rawDataInfo.Ha;
            rRawDataInfo.Va = rawDataInfo.Va;
            rRawDataInfo.Ht = rawDataInfo.Ht;

            return MeasureOffsetStatus.General;
        }

        /// <summary>
        /// methos calculates final raw data after applying tape offsets
        /// (left/right, back/forward, up/down) to the measurement
        /// </summary>
        /// <param name="rawDataInfo"></param>
        /// <param name="InstrumentHeight"></param>
        /// <param name="InstrumentCoordinateZ"></param>
        /// <param name="tapeElements"></param>
        /// <param name="rRawDataInfo"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffsetTape(
            RawDataInfoHaVaSdHt rawDataInfo, Distance InstrumentHeight,
            Distance InstrumentCoordinateZ, TapeOffsetElements tapeElements, out RawDataInfoHaVaSdHt rRawDataInfo)
        {
            rRawDataInfo = new RawDataInfoHaVaSdHt();

            // The back/forward tape offset lies along the line of sight, so it is added straight
            // to the horizontal distance before the sideways offset is applied.
            Distance TempHD = RawData.CalcHorizontalDistance(
                rawDataInfo.Sd, rawDataInfo.Va, InstrumentHeight,
                InstrumentCoordinateZ) + tapeElements.BackFoward;

            bool booReverseHa = false;

            Distance tempDist = 0.0;
            Distance tempFHd = 0.0;
            Angle tempHa = 0.0;

            if (TempHD != 0.0)
            {
                // A zenith angle above 180° means a face-two reading. The horizontal angle is then
                // worked in face one and turned back at the end.
                if (rawDataInfo.Va > Math.PI)
                {
                    booReverseHa = true;
                }

                // A sideways offset turns the direction by atan(LR/HD). For example, with HD = 10
                // and LR = 1 the turn is 0.0997 rad, and the new HD is 10/cos(0.0997) = 10.05,
                // which is √101.
                tempDist = Math.Atan(tapeElements.LeftRight / TempHD);
                tempFHd = TempHD / Math.Cos(tempDist);
            }
            else if (tapeElements.LeftRight != 0.0)
            {
                tempDist = (tapeElements.LeftRight >= 0.0) ? Math.PI / 2 : 3 * Math.PI / 2;
                tempFHd = tapeElements.LeftRight;
            }
            else
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            if (booReverseHa)
            {
                tempHa = rawDataInfo.Ha - tempDist + Math.PI;
            }
            else
            {
                tempHa = rawDataInfo.Ha + tempDist;
            }

            Distance TempVD = RawData.CalcVerticalDistance(
                rawDataInfo.Sd,
                rawDataInfo.Va, InstrumentHeight, InstrumentCoordinateZ) + tapeElements.UpDown;

            // The scale and projection are applied here in the same way as in CalcOffsetHD. Here
            // the scale step depends on CorrectionScale rather than on the factor's value.
            if (RawData.CorrectionScale)
            {
                tempFHd /= RawData.ScaleFactor;
            }

            if (RawData.CorrectionProjection)
            {
                double p = StationPosition._P_GetSeaLevel();
                tempFHd /= 6370000.0 / (6370000.0 + p);
            }

            rRawDataInfo.Ha = Angle.Normalization(tempHa);
            rRawDataInfo.Ht = rawDataInfo.Ht;

            // The check is for a distance under 0.01 mm. Anything smaller would make the Asin
            // below divide by zero.
            if (Math.Sqrt(Math.Pow(tempFHd, 2)) < 0.00001)
            {
                // zero distance
                return MeasureOffsetStatus.ErrorSlopeDistanceZero;
            }

            if (RawData.CorrectionCurvatureRefraction)
            {
                ReverseCRCorrection(tempFHd, TempVD, out rRawDataInfo.Sd, out rRawDataInfo.Va);
            }
            else
            {
                rRawDataInfo.Sd = Math.Sqrt(Math.Pow(tempFHd, 2) + Math.Pow(TempVD, 2));
                //**	Get Angle from Vertical 

                Angle Theta = Math.Asin(TempVD / rRawDataInfo.Sd);
                // This turns an elevation θ into a zenith angle. For example, θ = 0 gives 5π/2,
                // which normalises to 90°, and a target above the instrument gives less than 90°.
                rRawDataInfo.Va = 2 * Math.PI - Theta + Math.PI / 2;

                //** normalize 0 - 360 degrees
                rRawDataInfo.Va = Angle.Normalization(rRawDataInfo.Va);
            }

            // This turns the face-one result back into face two, so the output matches the face of
            // the input reading.
            if (booReverseHa)
            {
                //** Now if Va > 180 will need to reverse it
                rRawDataInfo.Va = 2 * Math.PI - rRawDataInfo.Va;

                rRawDataInfo.Va = Angle.Normalization(rRawDataInfo.Va);
                rRawDataInfo.Ha = rRawDataInfo.Ha + Math.PI;
                rRawDataInfo.Ha = Angle.Normalization(rRawDataInfo.Ha);
            }

            return MeasureOffsetStatus.General;
        }

        /// <summary>
        /// Method to calculate the raw data of a target that lies on the extension
        /// of the line from Pt1 to Pt2, at the given distance beyond Pt2.
        /// If no distance between Pt1 and Pt2 is given, the slope distance
        /// between the points is used.
        /// </summary>
        /// <param name="Pt1"></param>
        /// <param name="Pt2"></param>
        /// <param name="distPt1ToPt2In"></param>
        /// <param name="distPt2ToTarget"></param>
        /// <param name="TsCoord"></param>
        /// <param name="Hi"></param>
        /// <param name="Ht"></param>
        /// <param name="distPt1ToPt2out"></param>
        /// <param name="rRawDataInfo"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffset2PtTarget(
            Coordinate Pt1, Coordinate Pt2, Distance distPt1ToPt2In, Distance distPt2ToTarget,
            Coordinate TsCoord, Distance Hi, Distance Ht, out Distance distPt1ToPt2out,
            out RawDataInfoHaVaSdHt rRawDataInfo)
        {
            rRawDataInfo = new RawDataInfoHaVaSdHt(Angle.DataEmpty, Angle.DataEmpty,
                Distance.DataEmpty, Distance.DataEmpty);

            distPt1ToPt2out = new Distance();

            // A missing height is taken as 0, so the slope distance and the grade below stay
            // defined for 2D points.
            if (Pt1.Z == Distance.DataEmpty)
            {
                Pt1.Z = 0.0;
            }

            if (Pt2.Z == Distance.DataEmpty)
            {
                Pt2.Z = 0.0;
            }

            if (distPt2ToTarget < 0.0)
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            // DataEmpty is allowed here. It means the distance is derived from the coordinates.
            if (distPt1ToPt2In != Distance.DataEmpty && distPt1ToPt2In < 0.0)
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            Distance newPt1toPt2 = distPt1ToPt2In;

            if (distPt1ToPt2In == Distance.DataEmpty)
            {
                newPt1toPt2 = Pt1.CalcSlopeDistance(Pt2);
            }

            double dY;
            double dX;
            Coordinate ptOffTarget = new Coordinate();

            // If the points coincide there is no direction, so the target is taken as Pt2 itself.
            if (newPt1toPt2 == 0.0)
            {
                ptOffTarget = Pt2;
            }
            else
            {
                // direction of the line from Pt1 to Pt2
                dY = (double)((Pt2.N - Pt1.N) / newPt1toPt2);
                dX = (double)((Pt2.E - Pt1.E) / newPt1toPt2);
                ptOffTarget.N = Pt2.N + distPt2ToTarget * dY;
                ptOffTarget.E = Pt2.E + distPt2ToTarget * dX;
                // The height continues the same grade as Pt1→Pt2, in proportion to the extension
                // length.
                ptOffTarget.Z = Pt2.Z + (Pt2.Z - Pt1.Z) * (distPt2ToTarget / newPt1toPt2);
            }

            distPt1ToPt2out = newPt1toPt2;

            return MeasureOffset.CalcRawDataFromCoord(ptOffTarget, TsCoord, Ht, Hi, out rRawDataInfo);
        }

        /// <summary>
        /// Calculates the raw data to the centre of a round object (pole) from a
        /// measurement to its surface and the directions to its two edges.
        /// The radius of the object is returned as well.
        /// Calls the CalcRawDataFromCoord function to get the raw data of the centre.
        /// </summary>
        /// <param name="rawDataInfoHaVaSdHt"></param>
        /// <param name="TargetCoord"></param>
        /// <param name="OffsetSD"></param>
        /// <param name="TsCoord"></param>
        /// <param name="Hi"></param>
        /// <param name="rawDataInfoHaVa"></param>
        /// <param name="radius"></param>
        /// <param name="rRawDataInfoHaVaSdHt"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffsetPoleBy3Pts(
             RawDataInfoHaVaSdHt rawDataInfoHaVaSdHt, Coordinate TargetCoord, Distance OffsetSD,
             Coordinate TsCoord, Distance Hi, RawDataInfoHaVa[] rawDataInfoHaVa,
             out Distance radius, out RawDataInfoHaVaSdHt rRawDataInfoHaVaSdHt)
        {
            radius = new Distance();
            rRawDataInfoHaVaSdHt = new RawDataInfoHaVaSdHt();

            Angle DirA = rawDataInfoHaVaSdHt.Ha;
            Angle DirB;

            //Here I am trying to get the ha and va to be in order counterclockwise
            Angle HaA = rawDataInfoHaVa[0].Ha;
            Angle HaB;

            Angle HaC = rawDataInfoHaVa[1].Ha;

            DirB = rawDataInfoHaVaSdHt.Va; //cstptVA
            HaB = rawDataInfoHaVa[0].Va;
            Angle HaD = rawDataInfoHaVa[1].Va;

            Angle TempAngle;
            Angle TempVa;
            double dHaA = HaA;
            double dHaC = HaC;

            // A negative sin(C−A) means the second edge lies clockwise of the first. The edges are
            // swapped so that A is always the clockwise edge and C the counterclockwise one.
            if (Math.Sin(dHaC - dHaA) < 0)
            {
                TempAngle = HaA;
                TempVa = HaB;
                HaA = HaC;
                HaB = HaD;
                HaC = TempAngle;
                HaD = TempVa;
            }

            //Normalize
            if (DirB >= Math.PI)
            {
                DirA = Angle.Normalization(DirA + Math.PI); //normalize from 0-180;
                DirB = Angle.Normalization(2 * Math.PI - DirB); //normalize from 0-180, drives other normalized measures;
            }

            if (HaB >= Math.PI)
            {
                HaA = Angle.Normalization(HaA + Math.PI); //normalize from 0-180
                HaB = Angle.Normalization(2 * Math.PI - HaB); //normalize from 0-180
            }

            if (HaD >= Math.PI)
            {
                HaC = Angle.Normalization(HaC + Math.PI);   //normalize from 0-180
                HaD = Angle.Normalization(2 * Math.PI - HaD);   //normalize from 0-180
            }

            // The surface distance with its offset is reduced to horizontal. The radius and the
            // centre are then solved in plan.
            Distance dblSDCOffset = RawData.CalcHorizontalDistance(
                rawDataInfoHaVaSdHt.Sd + OffsetSD/*cstptOffsetSD*/,
                rawDataInfoHaVaSdHt.Va/*cstptVA*/, Hi, TsCoord.Z);

            Angle LDirA = DirA;
            dHaA = HaA;
            dHaC = HaC;

            // o and p are the sines of the angles from each edge to the measured direction, and l
            // is the sine of the angle between the edges. Together they fix the ratio of the
            // radius to the distance.
            double o = Math.Sin(LDirA - dHaA);
            double p = Math.Sin(dHaC - LDirA);
            double l = Math.Sin(dHaC - dHaA);

            double szo = Math.Pow(o + p, 2);
            double szl = Math.Pow(l, 2);
            double Temp = Math.Sqrt(szo - szl);

            // A negative value under the root means the measured direction and the edges do not
            // fit one circle.
            if (((szo - szl) < 0))
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            // When the edges are nearly parallel or 180° apart, l is close to zero. The division
            // below would then blow up.
            if (Math.Abs(l) < 0.00001)
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            double b_SD = dblSDCOffset * (double)(o + p + Temp) / (double)(l);
            double h = (1 - Math.Cos(dHaC - dHaA)) / (double)(l) * b_SD;

            radius = (Distance)h;

            Coordinate newCoord = new Coordinate();

            // The centre is found by going b_SD along edge direction A and then h to its left,
            // perpendicular to A. This places the tangent point of edge A at distance h from the
            // centre.
            newCoord.N = TsCoord.N + (Distance)(b_SD * Math.Cos(dHaA) - h * Math.Sin(dHaA));
            newCoord.E = TsCoord.E + (Distance)(b_SD * Math.Sin(dHaA) + h * Math.Cos(dHaA));
            // The height is taken from the given target, not from the pole computation.
            newCoord.Z = TargetCoord.Z;

            return MeasureOffset.CalcRawDataFromCoord(newCoord,
                TsCoord, rawDataInfoHaVaSdHt.Ht, Hi, out rRawDataInfoHaVaSdHt);
        }

        /// <summary>
        /// method takes same sets of inputs as CalcOffsetPoleBy3Pts, but only one
        /// edge direction is given; the second edge direction is the first one
        /// mirrored about the measured horizontal angle
        /// </summary>
        /// <param name="rawDataInfoHaVaSdHt"></param>
        /// <param name="TargetCoord"></param>
        /// <param name="OffsetSD"></param>
        /// <param name="TsCoord"></param>
        /// <param name="Hi"></param>
        /// <param name="rawDataInfoHaVa"></param>
        /// <param name="radius"></param>
        /// <param name="rRawDataInfoHaVaSdHt"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcOffsetPoleBy2Pts(
            RawDataInfoHaVaSdHt rawDataInfoHaVaSdHt, Coordinate TargetCoord, Distance OffsetSD,
            Coordinate TsCoord, Distance Hi, RawDataInfoHaVa rawDataInfoHaVa, out Distance radius,
            out RawDataInfoHaVaSdHt rRawDataInfoHaVaSdHt)
        {
            RawDataInfoHaVa[] rawDataInfoHaVaArray = new RawDataInfoHaVa[2];
            rawDataInfoHaVaArray[0] = new RawDataInfoHaVa();
            rawDataInfoHaVaArray[1] = new RawDataInfoHaVa();
            rawDataInfoHaVaArray[0].Ha = rawDataInfoHaVa.Ha;
            rawDataInfoHaVaArray[0].Va = rawDataInfoHaVa.Va;
            // The second edge mirrors the first about the measured direction. For example, with Ha
            // at 10° and the edge at 12°, the other edge is at 8°.
            rawDataInfoHaVaArray[1].Ha = Angle.Normalization(
                rawDataInfoHaVaSdHt.Ha - (rawDataInfoHaVa.Ha - rawDataInfoHaVaSdHt.Ha));
            rawDataInfoHaVaArray[1].Va = rawDataInfoHaVa.Va;

            return CalcOffsetPoleBy3Pts(rawDataInfoHaVaSdHt, TargetCoord, OffsetSD, TsCoord, Hi,
                rawDataInfoHaVaArray, out radius, out rRawDataInfoHaVaSdHt);
        }

        /// <summary>
        /// calculates an instrument string of measured properties
        /// inputs are the coordinates of the TotalStation (TSCoord),
        /// the coordinates of a target for which measured properties are needed
        /// heights of these points
        /// </summary>
        /// <param name="TargetCoord"></param>
        /// <param name="TsCoord"></param>
        /// <param name="Ht"></param>
        /// <param name="Hi"></param>
        /// <param name="rawDataInfo"></param>
        /// <returns></returns>
        public static MeasureOffsetStatus CalcRawDataFromCoord(
            Coordinate TargetCoord, Coordinate TsCoord, Distance Ht, Distance Hi,
            out RawDataInfoHaVaSdHt rawDataInfo)
        {
            rawDataInfo = new RawDataInfoHaVaSdHt(); ;

            // r is the plan distance from the station to the target. If it is zero the target is
            // straight above or below, and no horizontal angle exists.
            double r = Math.Sqrt(Math.Pow((double)(TargetCoord.N - TsCoord.N), 2.0) + Math.Pow((double)(TargetCoord.E - TsCoord.E), 2.0));

            if (r == 0)
            {
                return MeasureOffsetStatus.ErrorBadOffset;
            }

            // The height difference is taken from instrument height to target height: station Z +
            // Hi on one side, target Z − Ht on the other.
            double deltaZ = (double)(TargetCoord.Z - (TsCoord.Z + Hi - Ht));

            if (RawData.CorrectionScale)
            {
                // (N,E.Z)m = (N,E,Z)firmware * Sf
                r /= RawData.ScaleFactor;
            }

            if (RawData.CorrectionProjection)
            {
                double sl = StationPosition._P_GetSeaLevel();
                r /= 6370000.0 / (6370000.0 + sl);
            }

            // Va is a zenith angle. A deltaZ of 0 gives 90°, and a target above gives less than
            // 90°.
            Angle VACorrected = Math.PI / 2 - Math.Atan2(deltaZ, r);

            //** calculate raw values HD (r) and difference in height elevation (DeltaZ)

            //** since VA is calculated using the true ellipsoidal corrected values of
            //** total stations, to take the curvature and refractions out of the equation,
            //** we need to reverse the correction of VA
            Distance rawSD;

            if (RawData.CorrectionCurvatureRefraction)
            {
                // firmware take into account also VA, so this correction is provided to cartesian coordinates
                // applied to N,E,Z to subtract VA and HD corrections

                // distances are store here, va is reversed in va
                ReverseCRCorrection((Distance)r, (Distance)deltaZ, out rawSD, out VACorrected);
            }
            else
            {
                rawSD = Math.Sqrt(r * r + deltaZ * deltaZ);
            }

            // The azimuth is counted clockwise from north. For example, ΔE = 1 and ΔN = 0 gives
            // π/2. A negative result is shifted into 0–2π.
            double d = (double)(Angle)Math.Atan2((double)(TargetCoord.E - TsCoord.E), (double)(TargetCoord.N - TsCoord.N));

            if (d < 0)
            {
                d = 2 * Math.PI + d;
            }

            rawDataInfo.Ha = (Angle)d;
            rawDataInfo.Sd = rawSD;
            rawDataInfo.Va = VACorrected;
            rawDataInfo.Ht = Ht;

            return MeasureOffsetStatus.General;
        }

        /// <summary>
        /// Function used to reverse calculation from known, corrected VD/HD/Va from reversed VB
        /// uses the formula 
        /// DVR = k * (DHR^2  * sin(2.va)) / (2 * Rm)
        /// where R is radius of earth * scale and k is refraction constant 
        /// </summary>
        /// <param name="HDadj"></param>
        /// <param name="VDadj"></param>
        /// <param name="SDadj"></param>
        /// <param name="VAadj"></param>
        public static void ReverseCRCorrection(Distance HDadj, Distance VDadj, out Distance SDadj, out Angle VAadj)
        {
            SDadj = Distance.DataEmpty;
            VAadj = Angle.DataEmpty;

            // two-pointer iteration technique used, where two variables converge to common answer
            double dvaVA, cosVA, VD, VD0, HD, HD0;
            short i = 0;

            // initial values for iteration, secant of known VA
            dvaVA = Math.PI / 2 - Math.Atan2(VDadj, HDadj);

            // squared slope distance
            cosVA = VDadj * VDadj + HDadj * HDadj;

            HD0 = HDadj;
            VD0 = VDadj;

            while (true)
            {
                // reverse calculation of "C" factors, corrected HD and VD added to 
                // the corrections (s=distance, v=vertical angle)
                //        
                // DVk = k * (DSk^2 * sin (2 * VA)) / (2Rm)
                //        
                // DHk = k * (DSk^2 * sin (VA)^2) / (2Rm)
                //        
                // where Rm = 6370000m
                //
                // this added correction results in the "corrected" position of the target
                // having an apparent position which equates to the statistically most-
                // probable position

                HD = HDadj + (cosVA * Math.Sin(2 * dvaVA)) * (1 - RawData.CurvatureRefractionParameter / 2) / 12740000;
                VD = VDadj - (cosVA * Math.Pow(Math.Sin(dvaVA), 2)) * (1 - RawData.CurvatureRefractionParameter) / 12740000;

                // Iteration stops when HD and VD each move by less than 0.05 mm between passes.
                if (Math.Abs(HD0 - HD) < 0.00005 && Math.Abs(VD0 - VD) < 0.00005)
                {
                    // correction is sufficient
                    break;
                }
                else
                {
                    // not converged, correct it some more
                    if ((++i) > 5)
                    {
                        // not going to converge, come out
                        break;
                    }
                    else
                    {
                        ///////////*** recalculate gross parameters values minus in-degree corrections
                        // ** VA_corrected = atan(VD.VD/HD.HD) --> VA_apparent = atan(VD/HD)
                        dvaVA = (Math.PI / 2 - Math.Atan2(VD, HD));
                        // squared slope distance
                        cosVA = VD * VD + HD * HD;

                        HD0 = HD;
                        VD0 = VD;
                    }
                }
            }

            SDadj = Math.Sqrt(HD * HD + VD * VD);
            VAadj = dvaVA;
        }

        /// <summary>
        /// Method that takes two-pointer solving technique to converge measured angle 
        /// and distance to corrected values, either for V or H distances
        /// </summary>
        /// <param name="rawDataVa"></param>
        /// <param name="Hd"></param>
        /// <param name="Vd"></param>
        /// <returns></returns>
        private static Distance ReverseCRCorrection2(Angle rawDataVa, Distance Hd, out Distance Vd)
        {
            double Temp, Temp1, O_D_Temp, O_D_Temp1;
            short i = 0;

            Temp = Hd;
            while (true)
            {
                Temp1 = (double)(Temp / Math.Tan(rawDataVa));
                O_D_Temp1 = Math.Sqrt(Math.Pow(Temp, 2) + Math.Pow(Temp1, 2));
                // This recovers the horizontal distance from the slope distance. The correction is
                // then taken off it, and the result is compared with the wanted Hd.
                O_D_Temp = Math.Abs(Math.Sin(rawDataVa) * O_D_Temp1);
                O_D_Temp = ReverseHdtoVd((Distance)O_D_Temp, rawDataVa, O_D_Temp1);

                if (Math.Abs(Hd - O_D_Temp) < 0.00005)
                {
                    // converged
                    break;
                }
                else
                {
                    // not converged, correct it some more
                    if ((++i) > 5)
                    {
                        // not going to converge, come out
                        break;
                    }
                    else
                    {
                        Temp = Temp + Temp - O_D_Temp;
                    }
                }
            }
            // The vertical distance comes back through Vd and the slope distance as the return
            // value. Both are from the last pass.
            Vd = Temp1;
            return O_D_Temp1;
        }

        /// <summary>
        /// private method to recalculate distances from angle 
        /// </summary>
        /// <param name="tempHD"></param>
        /// <param name="radDataVa"></param>
        /// <param name="tempSD"></param>
        /// <returns></returns>
        private static Distance ReverseHdtoVd(Distance tempHD, Angle radDataVa, Distance tempSD)
        {
            double Temp_O_D;
            double Temp_E_D;

            // The curvature correction uses the square of the slope distance and sin(2·Va), scaled
            // by 1 − k/2 over 2Rm.
            Temp_E_D = Math.Pow(tempSD, 2);

            Temp_O_D = (double)(radDataVa * 2);
            Temp_O_D = Math.Sin(Temp_O_D);

            Temp_O_D = (double)(Temp_E_D * Temp_O_D / 12740000);
            Temp_O_D = Temp_O_D * (1 - RawData.CurvatureRefractionParameter / 2);

            return tempHD - (Distance)Temp_O_D;
        }

        public static void TestProgram()
        {

        }
    }

    /// <summary>
    /// Struct for a line segment.
    /// Contains a start point and an end point.
    /// </summary>
    public struct PartLine
    {
        public Coordinate startPt;
        public Coordinate endPt;

        public PartLine(Coordinate startPoint, Coordinate endPoint)
        {
            startPt = startPoint;
            endPt = endPoint;
        }

        /// <summary>
        /// Checks whether a point lies inside the line segment,
        /// on one of its end points or outside of it.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public StatusLineCoord ExistOnPartLine(Coordinate pt)
        {
            StatusLineCoord eRtnStatus = StatusLineCoord.OUTSIDE_LINE;

            //Round all the coordinates 
            // if needs further rounding within the tolerance change the rounding value
            //Rounding off to 6 decimals avoids inconsistencies when comparing values, for eg, dot products sum 
            pt.N = Distance.Round(pt.N, DistanceUnit.Meter, 1e-6);
            pt.E = Distance.Round(pt.E, DistanceUnit.Meter, 1e-6);
            pt.Z = Distance.Round(pt.Z, DistanceUnit.Meter, 1e-6);

            Line2D line = new Line2D(startPt, endPt);

            //Check if the point is on the line
            Coordinate projPt = new Coordinate();
            // The point is projected onto the infinite line. It counts as on the line only if it
            // lies within 0.05 mm of that projection.
            BasicCalc2D.GetIntersectPT(line, pt, ref projPt);

            //Round all the coordinates
            projPt.N = Distance.Round(projPt.N, DistanceUnit.Meter, 1e-6);
            projPt.E = Distance.Round(projPt.E, DistanceUnit.Meter, 1e-6);
            projPt.Z = Distance.Round(projPt.Z, DistanceUnit.Meter, 1e-6);

            //The point lies on the line.
            if (pt.CalcHorizontalDistance(projPt) < 0.00005)
            {
                //North and East require a slightly different lambda calculation
                //depending on which is non-zero

                if ((startPt.N - endPt.N) == 0)
                {
                    Distance lEast = (pt.E - endPt.E) / (startPt.E - endPt.E);

                    //Trivial case
                    if (lEast > 0 && lEast < 1)
                    {
                        eRtnStatus = StatusLineCoord.INSIDE_LINE;
                    }
                    //special case for start-endpoint
                    else if (lEast == 0 || lEast == 1)
                    {
                        eRtnStatus = StatusLineCoord.ON_LINESIDEPOINT;
                    }
                    //point is outside of current line
                    else
                    {
                        eRtnStatus = StatusLineCoord.OUTSIDE_LINE;
                    }
                }
                else //i.e ((startPoint.North - endPoint.North) != 0) that means, first option mutually exclusive to this!
                {
                    Distance lNorth = (pt.N - endPt.N) / (startPt.N - endPt.N);
                    // Only the north ratio is rounded to 1e-4 before the end-point test. The east
                    // ratio is compared exactly.
                    lNorth = lNorth.Round(DistanceUnit.Meter, 0.0001);
                    //Trivial case
                    if (lNorth > 0 && lNorth < 1)
                    {
                        eRtnStatus = StatusLineCoord.INSIDE_LINE;
                    }
                    //special case for start-endpoint
                    else if (lNorth == 0 || lNorth == 1)
                    {
                        eRtnStatus = StatusLineCoord.ON_LINESIDEPOINT;
                    }
                    //point is outside of current line
                    else
                    {
                        eRtnStatus = StatusLineCoord.OUTSIDE_LINE;
                    }
                }
            }
            return eRtnStatus;
        }

        /// <summary>
        /// Takes a Circle2D structure and corresponding to check to see if 
        /// there's an intersection on this line. If so, it'll update the coordinate
        /// and check the status.
        /// </summary>
        /// <param name="circle"></param>
        /// <param name="IntersectCoord"></param>
        /// <returns></returns>
        public StatusLineCoord GetIntersectWithCircle(Circle2D circle, out Coordinate IntersectCoord)
        {
            IntersectCoord = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            Line2D line = new Line2D(startPt, endPt);
            Coordinate[] IntCoord = new Coordinate[2];
            BasicCalc2D.GetIntersectLC(line, circle, ref IntCoord);

            //No intersect coordinates to speak of.
            if (!IntCoord[0].N.HasValue)
            {
                if (!IntCoord[0].E.HasValue)
                {
                    if (!IntCoord[1].N.HasValue)
                    {
                        if (!IntCoord[1].E.HasValue)
                        {
                            return StatusLineCoord.INVALID_DATA;
                        }
                    }
                }
            }

            //At least one Intersect coordinate is available, or both, either way check combination and
            //then update IntersectCoord so long the status comes back InsideLine, otherwise, 
            //the intersecting Coordinate is Outside of the line and therefore no use.
            for (int i = 0; i <= 1; i++)
            {
                if (IntCoord[i].N.HasValue)
                {
                    if (IntCoord[i].E.HasValue &&
                        ExistOnPartLine(IntCoord[i]) == StatusLineCoord.INSIDE_LINE)
                    {
                        IntersectCoord = IntCoord[i];
                        return StatusLineCoord.INSIDE_LINE;
                    }
                }
            }

            // Default return - no useful intersecting coordinate.
            return StatusLineCoord.OUTSIDE_LINE;
        }
    }
}
