/*
 * Holds a directional precision standard deviation, and every assignment through the property is
 * checked against a minimum and a maximum. Both limits have private setters, so only the
 * constructor sets them. The constructor must set the limits before the value so that the first
 * check uses the caller's range. The parameter reports its kind through Type as a fixed enum
 * value.
 */
using System;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Directional precision measurement parameter
    /// </summary>
    public class MeasurementParameterDirectionalPrecision : IMeasurementParameterDirectionalPrecision
    {
        #region Fields

        /// <inheritdoc cref="IMeasurementParameterDirectionalPrecision.StandardDeviation" />
        public double StandardDeviation
        {
            get
            {
                return standardDeviation;
            }

            set
            {
                // Bounds are inclusive: with limits 0.5 and 5, a value of 5 passes and 5.1 throws;
                // NaN fails both comparisons and is stored.
                if (value > StandardDeviationMaxLimit)
                {
                    throw new ArgumentOutOfRangeException("MeasurementParameterDirectionalPrecision",
                        $"Standard deviation ({value} m) must not be bigger than standard deviation maximum ({StandardDeviationMaxLimit} m).");
                }

                // This runs after the maximum check, so if the minimum exceeds the maximum, every
                // value throws from one of the two checks.
                if (value < StandardDeviationMinLimit)
                {
                    throw new ArgumentOutOfRangeException("MeasurementParameterDirectionalPrecision",
                        $"Standard deviation ({value} m) must not be smaller than standard deviation minimum ({StandardDeviationMinLimit} m).");
                }

                standardDeviation = value;
            }
        }

        /// <summary>
        /// Backing field for <see cref="StandardDeviation"/>
        /// </summary>
        private double standardDeviation;

        /// <inheritdoc cref="IMeasurementParameter.Type" />
        public MeasurementParameterType Type
        {
            get { return MeasurementParameterType.DirectionalPrecision; }
        }


        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDirectionalPrecision.StandardDeviationMinLimit" />
        public double StandardDeviationMinLimit
        {
            get;
            private set;
        }

        /// <inheritdoc cref="Brimeto.Ssi.Interfaces.TotalStation.Observations.IMeasurementParameterDirectionalPrecision.StandardDeviationMaxLimit" />
        public double StandardDeviationMaxLimit
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="standardDeviation">Standard deviation</param>
        /// <param name="standardDeviationMinLimit">Standard deviation minimum</param>
        /// <param name="standardDeviationMaxLimit">Standard deviation maximum</param>
        public MeasurementParameterDirectionalPrecision(double standardDeviation,
            double standardDeviationMinLimit,
            double standardDeviationMaxLimit)
        {
            // The limits come first; assigning StandardDeviation before them would test against
            // both limits at 0, rejecting any value except 0.
            StandardDeviationMinLimit = standardDeviationMinLimit;
            StandardDeviationMaxLimit = standardDeviationMaxLimit;
            // This goes through the setter, so an out-of-range argument makes the constructor
            // throw ArgumentOutOfRangeException.
            StandardDeviation = standardDeviation;
        }

        #endregion
    }
}
