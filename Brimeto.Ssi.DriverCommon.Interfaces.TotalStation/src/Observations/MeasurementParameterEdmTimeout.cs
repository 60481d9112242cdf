/*
 * Holds an integer EDM timeout with inclusive minimum and maximum limits that only the constructor
 * sets. Writes through the EdmTimeout property are range-checked and throw
 * ArgumentOutOfRangeException outside the limits, while the constructor stores its starting value
 * directly. EdmTimeout is virtual, so a subclass may replace its getter and setter, checks
 * included.
 */
using System;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Edm Timeout measurement parameter
    /// </summary>
    public class MeasurementParameterEdmTimeout : IMeasurementParameterEdmTimeout
    {
        #region Fields

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterEdmTimeout.EdmTimeout" />
        public virtual int EdmTimeout
        {
            get
            {
                return edmTimeout;
            }

            set
            {
                // Bounds are inclusive: with limits 1 and 60, 60 is kept and 61 throws; the check
                // against the maximum runs first.
                if (value > EdmTimeoutMaxLimit)
                {
                    throw new ArgumentOutOfRangeException("MeasurementParameterEdmTimeout",
                        $"Edm timeout ({value} m) must not be bigger than Edm timeout maximum ({EdmTimeoutMaxLimit} m).");
                }

                if (value < EdmTimeoutMinLimit)
                {
                    throw new ArgumentOutOfRangeException("MeasurementParameterEdmTimeout",
                        $"Edm timeout ({value} m) must not be smaller than Edm timeout minimum ({EdmTimeoutMinLimit} m).");
                }

                // This is reached only when both checks pass, so a failed set leaves the previous
                // value in place.
                edmTimeout = value;
            }
        }

        /// <summary>
        /// Backing field for <see cref="EdmTimeout"/>
        /// </summary>
        private int edmTimeout;

        /// <inheritdoc cref="IMeasurementParameter.Type" />
        public MeasurementParameterType Type
        {
            get { return MeasurementParameterType.EdmTimeout; }
        }


        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterEdmTimeout.EdmTimeoutMinLimit" />
        public int EdmTimeoutMinLimit
        {
            get;
            private set;
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterEdmTimeout.EdmTimeoutMaxLimit" />
        public int EdmTimeoutMaxLimit
        {
            get;
            private set;
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="edmTimeout">Edm timeout in seconds</param>
        /// <param name="edmTimeoutMinLimit">Edm timeout minimum</param>
        /// <param name="edmTimeoutMaxLimit">Edm timeout maximum</param>
        public MeasurementParameterEdmTimeout(int edmTimeout,
            int edmTimeoutMinLimit,
            int edmTimeoutMaxLimit)
        {
            EdmTimeoutMinLimit = edmTimeoutMinLimit;
            EdmTimeoutMaxLimit = edmTimeoutMaxLimit;
            // The value is written to the field, not the property, so the starting value skips the
            // range checks and may lie outside the limits; the limit assignments above it do not
            // affect it.
            this.edmTimeout = edmTimeout;
        }

        #endregion
    }
}
