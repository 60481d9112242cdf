using System;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.Interfaces;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
    /// <summary>
    ///   Implements the Brimeto.Ssi.Interfaces.ITemperature.
    /// </summary>
    public class SsiTemperature : SsiTemperatureBase
    {
        private readonly MockSensorBase _sensor;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "SsiTemperature" /> class.
        /// </summary>
        /// <param name = "sensor">
        ///   The MockSensor.
        /// </param>
        public SsiTemperature(MockSensorBase sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        ///   Gets the temperature result.
        /// </summary>
        /// <returns>
        ///   The simulated temperature.
        /// </returns>
        public override double GetTemperature()
        {
            // Configured sensor errors are raised before any reading is produced.
            _sensor.ThrowSensorErrors(true);

            // The offset lies in [-0.5, 0.5), so the result lies in [19, 21) degrees; for example
            // 0.25 gives 20.5.
            var sign = new Random().NextDouble() - 0.5;

            return (sign * 2) + 20;
        }
    }
}
