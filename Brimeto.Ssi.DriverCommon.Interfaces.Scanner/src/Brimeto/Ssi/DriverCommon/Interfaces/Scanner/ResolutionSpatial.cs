/*
 * Keeps a spatial scan interval in meters within bounds set once by a subclass constructor. The
 * interval setter rejects values below ResolutionMin or above ResolutionMax. Equals matches any
 * IResolutionSpatial with the same interval.
 */
using System;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// Unit is meter.
    /// </summary>
    public class ResolutionSpatial : IResolutionSpatial
    {
        #region Variables
        private double _resolution;
        private readonly double _resolutionMin;
        private readonly double _resolutionMax;
        #endregion

        #region Constructors
        /// <summary>
        /// Monodisome constructor needed for initialization
        /// </summary>
        /// <param name="resolutionMin"></param>
        /// <param name="resolutionMax"></param>
        protected ResolutionSpatial(double resolutionMin, double resolutionMax)
        {
            // The interval itself is not set here and stays 0 until assigned, even when the
            // minimum is above 0.
            _resolutionMin = resolutionMin;
            _resolutionMax = resolutionMax;
        }

        /// <summary>
        /// Default constructor required for reflection
        /// </summary>
        protected ResolutionSpatial()
        {
        }
        #endregion

        public ResolutionType ResolutionType
        {
            get { return ResolutionType.Spatial; }
        }

        public virtual double IntervalInMeter
        {
            get { return _resolution; }
            set
            {
                // Bounds are inclusive: with limits 0.001 and 0.1, setting 0.1 is stored while 0.2
                // throws; reading the virtual properties lets a subclass supply other limits.
                if (value < ResolutionMin)
                    throw new ArgumentOutOfRangeException("value", "Lower than minimal value.");

                if (value > ResolutionMax)
                    throw new ArgumentOutOfRangeException("value", "Greater than maximal value.");

                _resolution = value;
            }
        }

        public virtual double ResolutionMin
        {
            get { return _resolutionMin; }
        }

        public virtual double ResolutionMax
        {
            get { return _resolutionMax; }
        }

        public bool Equals(IScanResolution other)
        {
            if (other != null)
                if (other is IResolutionSpatial)
                    return Math.Abs(IntervalInMeter - ((IResolutionSpatial)other).IntervalInMeter) < Double.Epsilon;
            return false;
        }
    }
}
