/*
 * Holds a pair of horizontal and vertical angles as the current scan interval, bounded by minimum
 * and maximum angle pairs fixed at construction. The interval setter checks each new value against
 * those bounds through SphericalAngles.CompareTo and throws when it falls outside. Equals matches
 * any IResolutionAngular whose interval has the same horizontal and vertical angles.
 */
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// Unit is grad, Interval in Radians.
    /// </summary>
    public class ResolutionAngular : IResolutionAngular
    {
        /// <summary>
        /// Protected, so the preset subclass can overwrite the bounds and interval directly,
        /// without the range check in IntervalInRadian.
        /// </summary>
        protected SphericalAngles _resolutionMin;
        protected SphericalAngles _resolutionMax;
        protected SphericalAngles _resolution;

        #region Constructor
        /// <summary>
        /// Monoisodome Constructor - Needed for initialization.
        /// </summary>
        /// <param name="resolutionMin">Defines the minimal value for the horizontal AND vertical radian resolution.</param>
        /// <param name="resolutionMax">Defines the maximal value for the horizontal AND vertical radian resolution.</param>
        public ResolutionAngular(SphericalAngles resolutionMin, SphericalAngles resolutionMax)
        {
            _resolutionMin = resolutionMin;
            _resolutionMax = resolutionMax;
            // The bounds must be stored first, because this goes through the checking setter,
            // which reads ResolutionMin and ResolutionMax; the interval starts at the maximum.
            IntervalInRadian = resolutionMax;
        }

        /// <summary>
        /// Default constructor required for reflection.
        /// </summary>
        public ResolutionAngular()
        {
        }
        #endregion

        public virtual ResolutionType ResolutionType
        {
            get { return ResolutionType.Angular; }
        }

        public virtual SphericalAngles IntervalInRadian
        {
            get { return _resolution; }
            set
            {
                if (value.CompareTo(ResolutionMin) < 0)
                    throw new ArgumentOutOfRangeException("value", "Angular resolution lower than minimal value.");

                if (value.CompareTo(ResolutionMax) > 0)
                    throw new ArgumentOutOfRangeException("value", "Angular resolution greater than maximal value.");

                _resolution = value;
            }
        }

        public virtual SphericalAngles ResolutionMin
        {
            get { return _resolutionMin; }
        }

        public virtual SphericalAngles ResolutionMax
        {
            get { return _resolutionMax; }
        }

        public bool Equals(IScanResolution other)
        {
            // A difference below Double.Epsilon means in practice the angles must be identical;
            // NaN on either side never matches.
            if (other != null)
                if (other is IResolutionAngular)
                    if (Math.Abs(IntervalInRadian.HorizontalAngle - ((IResolutionAngular)other).IntervalInRadian.HorizontalAngle) < Double.Epsilon &&
                        Math.Abs(IntervalInRadian.VerticalAngle - ((IResolutionAngular)other).IntervalInRadian.VerticalAngle) < Double.Epsilon)
                        return true;
            return false;
        }
    }
}
