/*
 * Simulates a total station's status lights. It reports three light types and builds new
 * configurations for supported types. It also returns a fixed set of default configurations after
 * checking the mock sensor for errors and waiting. The stored configuration sequence is lazy, so
 * each enumeration yields fresh objects and earlier changes are not kept.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.DriverCommon.Interfaces.StatusLight;
using Brimeto.Ssi.Interfaces.StatusLight;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    public class SsiStatusLight : SsiStatusLightBase
    {
        private IEnumerable<IStatusLightConfiguration> _supportedColors;
        private readonly MockSensor _ltsSensor;

        public SsiStatusLight(MockSensor sensor)
        {
            _ltsSensor = sensor;
            // Only the unevaluated iterator is stored here; no configuration exists until a caller
            // enumerates the sequence returned by GetStatusLightConfiguration.
            _supportedColors = GetSupportedLightConfiguration();
        }

        private IEnumerable<IStatusLightConfiguration> GetSupportedLightConfiguration()
        {
            yield return new StatusLightConfiguration(StatusLightType.Laser, 100, StatusLightState.On, BlinkingStates());
            yield return new StatusLightConfiguration(StatusLightType.User, 100, StatusLightState.On, BlinkingStates());
            yield return new StatusLightConfiguration(StatusLightType.System, 100, StatusLightState.On, BlinkingStates());
        }

        public override IEnumerable<StatusLightType> ListSupportedStatusLightTypes()
        {
            yield return StatusLightType.Laser;
            yield return StatusLightType.User;
            yield return StatusLightType.System;
        }

        public override IStatusLightConfiguration CreateStatusLightConfiguration(StatusLightType type)
        {
            if (!IsSupported(type))
            {
                throw new ArgumentException(string.Format("StatusLightType {0} is not supported", type), "type");
            }

            // A new configuration starts blinking slowly, while the defaults start On; both use
            // brightness 100.
            return new StatusLightConfiguration(type, 100, StatusLightState.Slow, BlinkingStates());
        }

        public override IEnumerable<IStatusLightConfiguration> GetStatusLightConfiguration()
        {
            // Sensor errors are raised before the delay, so a failing sensor throws without
            // waiting.
            _ltsSensor.ThrowSensorErrors();
            MockSimulatorBase.WaitTimeOut(100);
            return _supportedColors;
        }

        private static IEnumerable<StatusLightState> BlinkingStates()
        {
            yield return StatusLightState.On;
            yield return StatusLightState.Slow;
            yield return StatusLightState.Fast;
            yield return StatusLightState.Off;
        }
    }
}
