using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.Interfaces.TotalStation.Observations
{
    /// <summary>
    /// Setting for <see cref="ISsiMeasurement.StartMeasurement(MeasurementSettings)"/>.
    /// </summary>
    public class MeasurementSettings
    {
        /// <summary>
        /// Gets the MeasurementType.
        /// </summary>
        public MeasurementType MeasurementType { get; private set; }

        /// <summary>
        /// Gets the MeasurementParameters.
        /// </summary>
        public IEnumerable<IMeasurementParameter> MeasurementParameters
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// Defaults to an empty sequence, so the single-argument constructor yields an empty list
        /// rather than null.
        /// </summary>
        private readonly IEnumerable<IMeasurementParameter> parameters = Enumerable.Empty<IMeasurementParameter>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementSettings"/> class.
        /// </summary>
        /// <param name="measurementType">MeasurementType.</param>
        public MeasurementSettings(MeasurementType measurementType)
        {
            MeasurementType = measurementType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementSettings"/> class.
        /// </summary>
        /// <param name="measurementType">MeasurementType.</param>
        /// <param name="parameters">MeasurementParameters.</param>
        public MeasurementSettings(MeasurementType measurementType, IEnumerable<IMeasurementParameter> parameters) 
            : this(measurementType)
        {
            // Null is rejected, while an empty sequence is accepted and passes the duplicate
            // check.
            if (parameters == null)
            {
                throw new ArgumentNullException("Parameters");
            }

            // Arrayify to avoid duplicate IEnumerable enumerations.
            var arrayifiedParameters = parameters.ToArray();
            // Each parameter Type may appear at most once. For example, three parameters with
            // types A, B and A give 2 distinct types against a count of 3, which throws.
            if (arrayifiedParameters.Select(p => p.Type).Distinct().Count() != arrayifiedParameters.Count())
            {
                throw new ArgumentException("Only one parameter per IMeasurementParameterType allowed.", "parameters");
            }

            // The stored array is a snapshot, so later changes to the caller's source sequence are
            // not seen.
            this.parameters = arrayifiedParameters;
        }
    }
}
