using System;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.Interfaces;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
    /// <summary>
    /// Implements the Brimeto.Ssi.Interfaces.IPressure.
    /// </summary>
    public class SsiPressure : SsiPressureBase
    {
        /// <summary>
        /// The Mock sensor base.
        /// </summary>
        private readonly MockSensorBase _sensor;

        /// <summary>
        /// Initializes a new instance of the <see cref="SsiPressure"/> class.
        /// </summary>
        /// <param name="sensor">
        /// The Mock sensor.
        /// </param>        
        public SsiPressure(MockSensorBase sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        /// Gets the current atmospheric pressure in millibars.
        /// </summary>
        /// <returns>
        /// The simulated pressure in millibars.
        /// </returns>
        public override double GetPressure()
        {
            // Configured sensor errors are raised before any value is produced, so a failing
            // sensor never returns a reading.
            _sensor.ThrowSensorErrors(true);

            var random = new Random();
            // NextDouble is in [0, 1), so the offset is in [-50, 50) and the result lies in [950,
            // 1050) millibars; for example 0.3 gives 980.
            return ((random.NextDouble() - 0.5) * 100) + 1000;
        }
    }
}
