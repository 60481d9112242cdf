/*
 * Simulates a total station on top of MockSimulatorBase, building angles and distances from the
 * base's randomized idle angles. Measuring, joystick moves, face changes and searches each save
 * the tracking state, switch tracking off while they run and switch it back on when they end
 * normally, so the timer does not send tracking observations mid-operation. Searches step
 * IdleAngles across a range with a 200 ms wait per point and stop early once StopSearch sets the
 * shared cancel flag, which only ResetSearch clears. Each instrument timer tick raises idle-angle
 * events, tracking observations while tracking is on, and a plain tick event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.Driver.MockTotalStation
{
    public class MockSimulator : MockSimulatorBase
    {
        /// <summary>
        /// Once set, every later search cancels after its first point until ResetSearch clears it.
        /// </summary>
        private bool _searchStopped;
        /// <summary>
        /// The timer tick reads this to decide whether to raise TrackingObservations.
        /// </summary>
        private bool _trackingActive;
        

        public event EventHandler<IdleAnglesEventArgs> IdleAnglesChanged;
        public event EventHandler<TrackingObservationsEventArgs> TrackingObservations;
        public event EventHandler<EventArgs> TimerTicks;

        public IObservationContainer Measure(MeasurementSettings settings)
        {
            List<IObservation> observations = null;
            AngleObservation angle = null;
            DistanceObservation distance = null;

            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            IsBusy = true;

            // IsBusy and the paused timer cover only the angle and distance generation; both are
            // restored before tracking restarts.
            SuspendInstrumentTimer();

            angle = new AngleObservation(GetRandomizedIdleAngles());

            observations = new List<IObservation> {angle};

            // Any other measurement type returns an angle observation only.
            if (settings.MeasurementType == MeasurementType.DirectAndDistance)
            {
                distance = new DistanceObservation(GetRandomizedDistance());
                observations.Add(distance);
            }

            IsBusy = false;
            ResumeInstrumentTimer();

            if (tracking)
            {
                StartTracking();
            }

            return new ObservationContainer(observations.ToArray());
        }

        public override void StartJoystick(Interfaces.Joystick.DirectionPreset turn, int speed)
        {
            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            base.StartJoystick(turn, speed);

            if (tracking)
            {
                StartTracking();
            }
        }

        public override void StartJoystick(double horizontalSpeed, double verticalSpeed)
        {
            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            base.StartJoystick(horizontalSpeed, verticalSpeed);

            if (tracking)
            {
                StartTracking();
            }
        }

        public void ChangeFace()
        {
            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            var currentAngle = GetRandomizedIdleAngles();

            // The telescope is turned half a revolution and the vertical angle is mirrored; for
            // example H 1.0, V 1.5 becomes H about 4.14, V about 4.78. The horizontal result is
            // not wrapped back below 2π.
            var hRad = currentAngle.HorizontalAngle + Math.PI;

            var v = (2 * Math.PI) - currentAngle.VerticalAngle;

            TurnTo(new SphericalAngles(hRad, v));

            if (tracking)
            {
                StartTracking();
            }
        }

        public void StartTracking()
        {
            // The flag is set only after the wait, while StopTracking clears it before waiting, so
            // neither pause reports tracking observations.
            WaitTimeOut(200);
            _trackingActive = true;
        }

        public void StopTracking()
        {
            _trackingActive = false;
            WaitTimeOut(200);
        }

        public string Search(SearchParameterRelativeAngles searchParameter)
        {
            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            IsBusy = true;

            var currentIdleAngles = GetRandomizedIdleAngles();

            var startH = currentIdleAngles.HorizontalAngle - searchParameter.HorizontalAngle;
            var startV = currentIdleAngles.VerticalAngle - searchParameter.VerticalAngle;
            var endH = currentIdleAngles.HorizontalAngle + searchParameter.HorizontalAngle;
            var endV = currentIdleAngles.VerticalAngle + searchParameter.VerticalAngle;

            // The step is a tenth of the full span, floored at 0.01 so a zero range still
            // advances; a half-width of 0.5 gives a step of 0.1 and about 11 points per axis, so
            // roughly 121 points at 200 ms each.
            var hSteps = 2 * searchParameter.HorizontalAngle / 10;
            hSteps = Math.Max(0.01, hSteps);
            var vSteps = 2 * searchParameter.VerticalAngle / 10;
            vSteps = Math.Max(0.01, vSteps);

            // Repeated floating-point addition can leave the last sum just above endH or endV,
            // dropping the final column or row.
            for (var hAngle = startH; hAngle <= endH; hAngle += hSteps)
            {
                for (var vAngle = startV; vAngle <= endV; vAngle += vSteps)
                {
                    IdleAngles = new SphericalAngles(hAngle, vAngle);

                    WaitTimeOut(200);

                    // The point just visited stays in IdleAngles when the search cancels.
                    if (_searchStopped)
                    {
                        IsBusy = false;
                        return "Search canceled";
                    }
                }
            }

            IsBusy = false;

            if (tracking)
            {
                StartTracking();
            }

            // An empty string means the whole range was searched; cancellation returns a message
            // instead.
            return "";
        }

        public string SearchHorizontal(SearchParameterHorizontalAngle searchParameter)
        {
            var tracking = _trackingActive;
            if (tracking)
            {
                StopTracking();
            }

            IsBusy = true;

            var currentIdleAngles = GetRandomizedIdleAngles();

            var start = currentIdleAngles.HorizontalAngle - searchParameter.HorizontalAngle;
            var end = currentIdleAngles.HorizontalAngle + searchParameter.HorizontalAngle;
            var steps = 2 * searchParameter.HorizontalAngle / 10;
            steps = Math.Max(0.01, steps);

            for (var angle = start; angle <= end; angle += steps)
            {
                // The vertical angle is held at 0 for every horizontal step.
                IdleAngles = new SphericalAngles(angle, 0);
                WaitTimeOut(200);

                if (_searchStopped)
                {
                    IsBusy = false;
                    return "Search canceled";
                }
            }
            IsBusy = false;

            if (tracking)
            {
                StartTracking();
            }
            return "";
        }

        public void ResetSearch()
        {
            _searchStopped = false;
        }

        public void StopSearch()
        {
            _searchStopped = true;
        }

        protected override void OnInstrumentTimerTicks()
        {
            base.OnInstrumentTimerTicks();

            // One observation feeds both the idle-angle event and the tracking payload, so both
            // carry the same angles.
            var obs = new AngleObservation(GetRandomizedIdleAngles());
            IdleAnglesChanged?.Invoke(this, new IdleAnglesEventArgs(obs.Angles));
            
            if (_trackingActive && TrackingObservations != null)
            {
                // The tracking distance is randomized in the range 100 to just under 110.
                var observations = new IObservation[] { obs, new DistanceObservation(100.0 + Rnd.NextDouble() * 10.0), };
                TrackingObservations(this, new TrackingObservationsEventArgs(new ObservationContainer(observations), null));
            }

            // Subscribers receive null event arguments.
            TimerTicks?.Invoke(this, null);
        }
    }
}
