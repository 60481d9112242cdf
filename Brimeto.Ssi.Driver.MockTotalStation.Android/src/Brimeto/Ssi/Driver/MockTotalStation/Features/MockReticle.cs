using System;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    /// <summary>
    /// Mock object for the Reticle illumination.
    /// </summary>
    internal class MockReticle : SsiReticleBase
    {
        #region Fields

        /// <summary>
        /// Brightness level of the reticle.
        /// </summary>
        private int brightnessLevel;

        /// <summary>
        /// The MockSensor.
        /// </summary>
        private readonly MockSensor mockSensor;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DriverInfo.MockReticle"/> class.
        /// </summary>
        /// <param name="sensor">The <see cref="T:Brimeto.Ssi.Driver.MockTotalStation.MockSensor"/>.</param>
        public MockReticle(MockSensor sensor)
        {
            // A new reticle starts at brightness 0 until SetReticleBrightness succeeds.
            brightnessLevel = 0;
            mockSensor = sensor;
        }

        #endregion
        
        #region Internal methods

        /// <summary>
        /// Gets the Reticle Brightness level.
        /// </summary>
        /// <returns>The brightness level.</returns>
        public override int GetReticleBrightness()
        {
            mockSensor.ThrowSensorErrors(true);
            return brightnessLevel;
        }

        /// <summary>
        /// Sets the Reticle Brightness level.
        /// </summary>
        /// <param name="level">The brightness level (scale 0 to 100).</param>
        public override void SetReticleBrightness(int level)
        {
            // Both range checks run before the sensor error check, so a level outside 0..100
            // always raises ArgumentOutOfRangeException, even when the mock sensor would also
            // report an error.
            if (level < 0)
            {
                throw new ArgumentOutOfRangeException("level", "Level must not be negative.");
            }
            if (level > 100)
            {
                throw new ArgumentOutOfRangeException("level", "Level must not be greater than 100.");
            }
            // The level is stored only after the sensor check and the delay. If the sensor throws,
            // the previous brightness stays in place.
            mockSensor.ThrowSensorErrors();
            // This 500 ms pause blocks the caller and simulates the instrument's reaction time.
            MockSimulatorBase.WaitTimeOut(500);
            brightnessLevel = level;
        }
        #endregion
    }
}
