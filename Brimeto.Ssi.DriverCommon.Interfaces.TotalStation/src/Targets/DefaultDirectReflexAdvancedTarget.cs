namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default advanced DR target.
    /// </summary>
    public class DefaultDirectReflexAdvancedTarget : DefaultDirectReflexTarget, IDirectReflexAdvancedTarget
    {
        /// <summary>
        /// Backing field for <see cref="DRSearchRangeMin"/>.
        /// </summary>
        private double _drSearchRangeMin;

        /// <summary>
        /// Backing field for <see cref="DRSearchRangeMax"/>.
        /// </summary>
        private double _drSearchRangeMax;

        /// <summary>
        /// Backing field for <see cref="UseWeakSignal"/>.
        /// </summary>
        private bool _useWeakSignal;

        /// <summary>
        /// Backing field for <see cref="DRSearchRangeMinLimit"/>.
        /// </summary>
        private double _searchRangeMinLimit;

        /// <summary>
        /// Backing field for <see cref="DRSearchRangeMaxLimit"/>.
        /// </summary>
        private double _searchRangeMaxLimit;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultDirectReflexAdvancedTarget"/>.
        /// </summary>
        /// <param name="searchRangeMinLimit">Minimum limit for DR search range.</param>
        /// <param name="searchRangeMaxLimit">Maximum limit for DR search range.</param>
        /// <param name="initialSearchRangeMin">Initial minimum limit for DR search range.</param>
        /// <param name="initialSearchRangeMax">Initial maximum limit for DR search range.</param>
        public DefaultDirectReflexAdvancedTarget(double searchRangeMinLimit, double searchRangeMaxLimit, double initialSearchRangeMin, double initialSearchRangeMax)
            : base(TargetType.DirectReflexAdvancedTarget)
        {
            // The limits are assigned first because the range setters check against them. Until
            // the max is set, the default max of 0 would make the min setter's "value >
            // DRSearchRangeMax" branch move the max up, so the min is applied before the max.
            DRSearchRangeMinLimit = searchRangeMinLimit;
            DRSearchRangeMaxLimit = searchRangeMaxLimit;
            DRSearchRangeMin = initialSearchRangeMin;
            DRSearchRangeMax = initialSearchRangeMax;
        }

        /// <summary>
        /// Gets or sets flag, indicating whether to use sample weaker signals or not.
        /// </summary>
        public bool UseWeakSignal
        {
            get
            {
                return _useWeakSignal;
            }

            set
            {
                _useWeakSignal = value;
            }
        }

        /// <summary>
        /// Gets min limit of DR search range (in meter).
        /// </summary>
        public double DRSearchRangeMinLimit
        {
            get
            {
                return _searchRangeMinLimit;
            }

            private set
            {
                _searchRangeMinLimit = value;
            }
        }

        /// <summary>
        /// Gets max limit of DR search range (in meter).
        /// </summary>
        public double DRSearchRangeMaxLimit
        {
            get
            {
                return _searchRangeMaxLimit;
            }

            private set
            {
                _searchRangeMaxLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets DR search range min (in meter).
        /// </summary>
        public double DRSearchRangeMin
        {
            get
            {
                return _drSearchRangeMin;
            }

            set
            {
                // The value must lie within the limits. With limits 0..100, a min of -1 or 101
                // throws and leaves the stored values unchanged.
                if (value < DRSearchRangeMinLimit)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must not be smaller than DR search range min limit.");
                }

                if (value > DRSearchRangeMaxLimit)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must not be bigger than DR search range max limit.");
                }

                // Raising the min past the current max pushes the max up to match, so min never
                // exceeds max. Example: min 10, max 20, setting min 30 makes both 30.
                if (value > DRSearchRangeMax)
                {
                    DRSearchRangeMax = value;
                }

                _drSearchRangeMin = value;
            }
        }

        /// <summary>
        /// Gets or sets DR search range max (in meter).
        /// </summary>
        public double DRSearchRangeMax
        {
            get
            {
                return _drSearchRangeMax;
            }

            set
            {
                // The range checks run before the max is pushed up, so an out-of-range value
                // throws with nothing changed.
                if (value > DRSearchRangeMaxLimit)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must not be bigger than DR search range max limit.");
                }

                if (value < DRSearchRangeMinLimit)
                {
                    throw new ArgumentOutOfRangeException("value", "Value must not be smaller than DR search range min limit.");
                }

                // Lowering the max below the current min pulls the min down to match, so min stays
                // at or below max. Example: min 10, max 20, setting max 5 makes both 5.
                if (value < DRSearchRangeMin)
                {
                    // This does not recurse back, because the value equals the new max, so the min
                    // setter's "value > DRSearchRangeMax" test is false.
                    DRSearchRangeMin = value;
                }

                _drSearchRangeMax = value;
            }
        }
    }
}
