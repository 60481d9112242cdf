/*
 * Simulates a total station's track light that can be Off or On. The current state is held only in
 * memory and starts as On. Each read or write first raises any pending sensor errors, then blocks
 * for a fixed wait.
 */
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation;
using System;
using System.Collections.Generic;


namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
  internal class MockTrackLightBehavior : SsiTrackLightBase
  {
    private readonly MockSensor _sensor;
    private TrackLightState _state = TrackLightState.On;

    public MockTrackLightBehavior(MockSensor sensor)
    {
      _sensor = sensor;
    }

    public override IEnumerable<TrackLightState> ListSupportedTrackLightStates()
    {
      yield return TrackLightState.Off;
      yield return TrackLightState.On;
    }

    public override TrackLightState GetTrackLightState()
    {
      _sensor.ThrowSensorErrors();
      MockSimulatorBase.WaitTimeOut(200);

      return _state;
    }

    public override void SetTrackLightState(TrackLightState state)
    {
      // The support check comes before the sensor error check, so an unsupported state fails with
      // ArgumentException even when the sensor has errors.
      if (!IsSupported(state))
        throw new ArgumentException(@"Given tracklight state is not supported.", "state");

      _sensor.ThrowSensorErrors();
      MockSimulatorBase.WaitTimeOut(500);
      // The new state is stored only after the errors and the wait, so a thrown sensor error
      // leaves the previous state unchanged.
      _state = state;
    }

  }
}
