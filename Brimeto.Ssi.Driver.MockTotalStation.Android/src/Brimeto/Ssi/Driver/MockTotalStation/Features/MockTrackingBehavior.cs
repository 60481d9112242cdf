/*
 * Simulates total station tracking by driving the simulator's timer and start/stop calls and by
 * passing its tracking observation events on to the base class. Starting checks sensor errors and
 * sets a transitional state. It then requires a non-null target from the sensor's target interface
 * that passes the support check, sets the timer from the mode and marks the state Tracking. Any
 * failure resets the state to Idle and rethrows. Stopping mirrors this but falls back to Tracking
 * if the simulator call fails.
 */
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
  internal class MockTrackingBehavior : SsiTrackingBase
  {
    private readonly MockSensor _sensor;

    public MockTrackingBehavior(MockSensor sensor)
    {
      _sensor = sensor;
      // Subscribing in the constructor means observations are forwarded from construction on,
      // whatever the current TrackingState.
      _sensor.Simulator.TrackingObservations += OnNewTrackingObservations;
    }

    #region SsiTracking methods

    public override IEnumerable<TrackingMode> ListSupportedTrackingModes()
    {
      yield return TrackingMode.Slow;
      yield return TrackingMode.Medium;
      yield return TrackingMode.Fast;
    }

    public override bool IsTargetSupported(ITarget target)
    {
      return IsTargetSupported(target, TrackingMode.Slow);
    }

    public override bool IsTargetSupported(ITarget target, TrackingMode speed)
    {
      if (!IsSupported(speed))
        throw new ArgumentException(@"Given tracking mode is not supported", "speed");
      if (target == null)
        throw new ArgumentNullException("Target");

      // Prism finelock targets are rejected for every mode, while any other non-null target is
      // accepted for the three listed modes.
      if (target is IPrismFinelockTarget)
        return false;
      switch (speed)
      {
        case TrackingMode.Slow:
        case TrackingMode.Medium:
        case TrackingMode.Fast:
          return true;
        default:
          throw new ArgumentException(@"Tracking speed is unknown.", "speed");
      }
    }

    public override void StartTracking()
    {
      StartTracking(TrackingMode.Slow);
    }

    public override void StartTracking(TrackingMode speed)
    {
      _sensor.ThrowSensorErrors();
      try
      {
        TrackingState = TrackingState.TrackingOrTransition;
        var target = _sensor.GetInterface<ISsiTargets>(new InterfaceType<ISsiTargets>("Target"))
          .GetTarget();
        if (target == null)
          throw new NoTargetConfiguredException();

        // Support is checked through the Slow overload, not with the requested speed.
        if (!IsTargetSupported(target))
          throw new TargetNotSupportedException();

        // The timer value falls as speed rises. Fast gives 125.0, cast to the int 125, and Slow
        // gives 500.
        _sensor.Simulator.SetInstrumentTimer((int)ConvertTrackingModeToUpdateRate(speed));
        _sensor.Simulator.StartTracking();

        TrackingState = TrackingState.Tracking;
      }
      catch
      {
        TrackingState = TrackingState.Idle;
        throw;
      }
    }

    private double ConvertTrackingModeToUpdateRate(TrackingMode speed)
    {
      switch (speed)
      {
        case TrackingMode.Slow:
          return 500.0;
        case TrackingMode.Medium:
          return 250.0;
        case TrackingMode.Fast:
          return 125.0;
        default:
          throw new ArgumentException(@"Tracking mode unknown.", "speed");
      }
    }

    public override void StopTracking()
    {
      _sensor.ThrowSensorErrors(true);
      try
      {
        TrackingState = TrackingState.TransitionOrSearching;

        _sensor.Simulator.StopTracking();

        TrackingState = TrackingState.Idle;
      }
      catch
      {
        TrackingState = TrackingState.Tracking;
        throw;
      }
    }

    private void OnNewTrackingObservations(object sender, TrackingObservationsEventArgs e)
    {
      OnNewTrackingObservations(e);
    }

    #endregion
  }
}
