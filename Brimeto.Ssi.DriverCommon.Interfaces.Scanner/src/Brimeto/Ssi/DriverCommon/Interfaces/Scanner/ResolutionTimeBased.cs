/*
 * Keeps a scan time limit within inclusive bounds, which default to zero through TimeSpan.MaxValue
 * unless a subclass passes its own. The setter throws ArgumentOutOfRangeException outside the
 * bounds. Equals matches any IResolutionTimeBased with the same limit, compared exactly by ticks.
 */
using System;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// A resolution based on time.
    /// </summary>
    public class ResolutionTimeBased : IResolutionTimeBased
    {
        #region Variables
        /// <summary>
        /// These initializers apply only when the parameterless constructor is used; the other
        /// constructor overwrites both.
        /// </summary>
        private readonly TimeSpan _timeLimitMin = TimeSpan.Zero;
        private readonly TimeSpan _timeLimitMax = TimeSpan.MaxValue;
        /// <summary>
        /// Starts at zero without a range check, so it may lie below a larger minimum until first
        /// set.
        /// </summary>
        private TimeSpan _timeLimit = TimeSpan.Zero;
        #endregion

        #region Constructor
        /// <summary>
        /// Monodisome constructor needed for initialization
        /// </summary>
        /// <param name="timeLimitMin"></param>
        /// <param name="timeLimitMax"></param>
        protected ResolutionTimeBased(TimeSpan timeLimitMin, TimeSpan timeLimitMax)
        {
            _timeLimitMin = timeLimitMin;
            _timeLimitMax = timeLimitMax;
        }

        /// <summary>
        /// Default constructor  required for reflection
        /// </summary>
        protected ResolutionTimeBased()
        {
        }
        #endregion

        public ResolutionType ResolutionType
        {
            get { return ResolutionType.TimeBased; }
        }

        public virtual TimeSpan TimeLimit
        {
            get { return _timeLimit; }
            set
            {
                if (value < TimeLimitMin)
                    throw new ArgumentOutOfRangeException("value", "Lower than minimal value.");

                // For example, with a maximum of 10 minutes, 10 minutes is accepted and 10 minutes
                // plus one tick throws.
                if (value > TimeLimitMax)
                    throw new ArgumentOutOfRangeException("value", "Greater than maximal value.");

                _timeLimit = value;
            }
        }

        public virtual TimeSpan TimeLimitMin
        {
            get { return _timeLimitMin; }
        }

        public virtual TimeSpan TimeLimitMax
        {
            get { return _timeLimitMax; }
        }

        public bool Equals(IScanResolution other)
        {
            if (other != null)
                if (other is IResolutionTimeBased)
                    return TimeLimit == ((IResolutionTimeBased) other).TimeLimit;
            return false;
        }
    }
}
