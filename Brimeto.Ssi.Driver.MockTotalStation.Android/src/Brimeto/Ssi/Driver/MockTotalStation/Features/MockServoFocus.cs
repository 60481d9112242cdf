using System;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    /// <summary>
    /// <see cref="T:Brimeto.Ssi.Interfaces.TotalStation.IServoFocusAdvancedExtension"/>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Optional extension to provide drivers an opportunity to set the servo to focus on a 
    /// specific target, before a measurement is supposed to occur.Most instruments have an
    /// automatic focus. Therefore this brick is optional.
    /// </para>
    /// <para>
    /// Target is only set, if a measurement with target is about to happen, in this other case 
    /// SetFocusDistance returns with success.
    /// </para>
    /// </remarks>
    internal class MockServoFocus: SsiServoFocusBase
    {
        private readonly MockSensor mockSensor;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DriverInfo.MockServoFocus" /> class.
        /// </summary>
        /// <param name="sensor">The <see cref="T:Brimeto.Ssi.Driver.MockTotalStation.MockSensor" />.</param>
        public MockServoFocus(MockSensor sensor)
        {
            mockSensor = sensor;
        }

        /// <summary>
        ///     Set focus distance.
        /// </summary>
        /// <param name="slopeDistance">
        ///     Measurement distance
        /// </param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">Slope distance must be greater than zero.</exception>
        public override void SetFocusDistance(double slopeDistance)
        {
            var sensor = mockSensor;
            // The sensor error check runs before the distance check. A sensor error therefore
            // takes precedence over an invalid distance.
            sensor.ThrowSensorErrors(); // of the mock device
            // Zero is rejected along with negative values. Only a strictly positive slope distance
            // is accepted.
            if (slopeDistance <= 0.0)
            {
                // A valid distance is accepted without being stored or acted on. The call simply
                // returns once the checks pass.
                throw new ArgumentOutOfRangeException("slopeDistance", "Slope distance must not be negative.");
            }
        }
    }
}
