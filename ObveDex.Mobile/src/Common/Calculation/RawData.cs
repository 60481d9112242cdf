using System;

namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Reduces a total station observation (slope distance, zenith angle) to horizontal and
    /// vertical distances. The corrections are process-wide settings that a station takes from
    /// its job: curvature and refraction with the coefficient k, reduction to sea level, and the
    /// map scale factor. They use the mean Earth radius of 6 370 000 m, as the reverse
    /// corrections in MeasureOffset and StationPosition do, and are applied in that order.
    /// </summary>
    public static class RawData
    {
        private const double EarthRadius = 6370000.0;

        public static bool CorrectionCurvatureRefraction { get; set; }

        public static bool CorrectionProjection { get; set; }

        public static bool CorrectionScale { get; set; }

        public static double ScaleFactor { get; set; } = 1.0;

        /// <summary>
        /// Refraction coefficient k (the job default is 0.133).
        /// </summary>
        public static Distance CurvatureRefractionParameter { get; set; } = 0.133;

        /// <summary>
        /// The zenith angle seen in face one: a reading over 180° (face two) gives 360° minus it.
        /// </summary>
        public static Angle CalcZenithVA(Angle va)
        {
            if (!va.HasValue)
            {
                return Angle.DataEmpty;
            }
            Angle zenith = Angle.Normalization(va);
            return zenith > Math.PI ? (Angle)(2 * Math.PI) - zenith : zenith;
        }

        /// <summary>
        /// Horizontal distance |SD·sin VA| with no correction.
        /// </summary>
        public static Distance CalcHorizontalDistanceWithoutCorr(Distance sd, Angle va)
        {
            if (!sd.HasValue || !va.HasValue)
            {
                return Distance.DataEmpty;
            }
            return Math.Abs(sd * Math.Sin(va));
        }

        /// <summary>
        /// The uncorrected horizontal distance, as an instrument gives it.
        /// </summary>
        public static Distance CalcHorizontalRawDistance(Distance sd, Angle va)
        {
            return CalcHorizontalDistanceWithoutCorr(sd, va);
        }

        /// <summary>
        /// Corrected horizontal distance, reduced to sea level from height 0.
        /// </summary>
        public static Distance CalcHorizontalDistance(Distance sd, Angle va)
        {
            return SetCorrHorizontalDistance(CalcHorizontalDistanceWithoutCorr(sd, va), sd, va, StationPosition._P_GetSeaLevel());
        }

        /// <summary>
        /// Corrected horizontal distance, reduced to sea level from the station elevation plus the
        /// given height. Without a station elevation the height 0 is used.
        /// </summary>
        public static Distance CalcHorizontalDistance(Distance sd, Angle va, Distance height, Distance instrumentZ)
        {
            Distance elevation = instrumentZ.HasValue
                ? instrumentZ + (height.HasValue ? height : 0)
                : StationPosition._P_GetSeaLevel();
            return SetCorrHorizontalDistance(CalcHorizontalDistanceWithoutCorr(sd, va), sd, va, elevation);
        }

        /// <summary>
        /// Applies the switched-on corrections to an uncorrected horizontal distance hdRaw:
        /// curvature and refraction, hd − SD²·sin(2·VA)·(1 − k/2) / 2R; reduction to sea level
        /// from the elevation z, hd·R / (R + z) (height 0 when z is empty); the scale factor.
        /// </summary>
        public static Distance SetCorrHorizontalDistance(Distance hdRaw, Distance sd, Angle va, Distance z)
        {
            if (!hdRaw.HasValue)
            {
                return Distance.DataEmpty;
            }
            double hd = hdRaw;
            if (CorrectionCurvatureRefraction && sd.HasValue && va.HasValue)
            {
                double zenith = CalcZenithVA(va);
                hd -= (double)sd * sd * Math.Sin(2 * zenith) * (1 - (double)CurvatureRefractionParameter / 2) / (2 * EarthRadius);
            }
            if (CorrectionProjection)
            {
                double elevation = z.HasValue ? (double)z : StationPosition._P_GetSeaLevel();
                hd *= EarthRadius / (EarthRadius + elevation);
            }
            if (CorrectionScale)
            {
                hd *= ScaleFactor;
            }
            return hd;
        }

        /// <summary>
        /// Vertical distance from the instrument to the target, SD·cos VA, with the curvature and
        /// refraction term SD²·sin²VA·(1 − k) / 2R when switched on.
        /// </summary>
        public static Distance CalcVerticalDistance(Distance sd, Angle va)
        {
            if (!sd.HasValue || !va.HasValue)
            {
                return Distance.DataEmpty;
            }
            double zenith = CalcZenithVA(va);
            double vd = sd * Math.Cos(zenith);
            if (CorrectionCurvatureRefraction)
            {
                vd += (double)sd * sd * Math.Pow(Math.Sin(zenith), 2) * (1 - (double)CurvatureRefractionParameter) / (2 * EarthRadius);
            }
            return vd;
        }

        /// <summary>
        /// The same vertical distance: the heights of the instrument and the station do not change
        /// it, only the reduction of the horizontal distance.
        /// </summary>
        public static Distance CalcVerticalDistance(Distance sd, Angle va, Distance height, Distance instrumentZ)
        {
            return CalcVerticalDistance(sd, va);
        }

        /// <summary>
        /// Vertical distance derived from the horizontal distance the instrument gave, HD / tan VA,
        /// with the curvature and refraction term HD²·(1 − k) / 2R when switched on. Without a
        /// usable horizontal distance it comes from the slope distance.
        /// </summary>
        public static Distance CalcVerticalDistanceEx(Distance sd, Angle va, Distance hdRaw)
        {
            if (!hdRaw.HasValue || !va.HasValue || hdRaw == 0)
            {
                return CalcVerticalDistance(sd, va);
            }
            double zenith = CalcZenithVA(va);
            double vd = hdRaw / Math.Tan(zenith);
            if (CorrectionCurvatureRefraction)
            {
                vd += (double)hdRaw * hdRaw * (1 - (double)CurvatureRefractionParameter) / (2 * EarthRadius);
            }
            return vd;
        }
    }
}
