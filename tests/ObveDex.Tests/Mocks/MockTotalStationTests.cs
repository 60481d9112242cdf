/*
 * Drives the mock total station through its sensor interfaces. Each test builds its own driver
 * through MockDrivers.Create and connects a fresh sensor. The tests then turn the telescope and
 * measure, set a target, move the telescope by joystick, or dispose the sensor twice. The joystick
 * test polls with real sleeps because pointing only changes on the mock's timer ticks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Xunit;

namespace ObveDex.Tests.Mocks
{
    public class MockTotalStationTests
    {
        [Fact]
        public void Measure_AfterTurning_GivesTheTurnedAnglesAndADistance_AnIdleMeasurementNoDistance()
        {
            IDriver driver = MockDrivers.Create(typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));

            using (ISensor sensor = driver.CreateSensor())
            {
                // As ConstApiTS connects the built-in unit.
                sensor.Connect(new ConnectionSettings(ConnectionType.SsiProtocol));
                // Connect's outcome is checked through ConnectionState rather than a return value.
                Assert.Equal(ConnectionState.Connected, sensor.ConnectionState);

                var servo = sensor.GetInterface<ISsiServo>();
                var turn = (ITurnToParameterAngle)servo.CreateTurnToParameter(TurnToParameterType.Angle);
                turn.Angles = new SphericalAngles(0.6, 1.5);
                // TurnTo runs before Measure, so the measured angles should be exactly the angles
                // turned to.
                servo.TurnTo(turn);

                var measurement = sensor.GetInterface<ISsiMeasurement>();
                IObservationContainer observations = measurement.Measure(
                    new MeasurementSettings(MeasurementType.Distance, new List<IMeasurementParameter>()));

                SphericalAngles angles = observations.GetObservation<IAngleObservation>().Angles;
                // The precision argument rounds both values to 5 decimal places before comparing
                // them.
                Assert.Equal(0.6, angles.HorizontalAngle, 5);
                Assert.Equal(1.5, angles.VerticalAngle, 5);
                // The simulated target stands 10 m ± 2.5 m away.
                double slopeDistance = observations.GetObservation<IDistanceObservation>().SlopeDistance;
                Assert.InRange(slopeDistance, 7.5, 12.5);

                // An idle measurement gives angles but no distance.
                IObservationContainer idle = measurement.Measure(new MeasurementSettings(MeasurementType.IdleMeasurement));
                Assert.True(idle.HasObservation<IAngleObservation>());
                Assert.False(idle.HasObservation<IDistanceObservation>());
            }
        }

        [Fact]
        public void SetTarget_TargetChangedHandler_GetsTheNewTargetFromGetTarget()
        {
            IDriver driver = MockDrivers.Create(typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));

            using (ISensor sensor = driver.CreateSensor())
            {
                sensor.Connect(new ConnectionSettings(ConnectionType.SsiProtocol));
                var targets = sensor.GetInterface<ISsiTargets>();
                ITarget seen = null;
                // GetTarget is read inside the handler, so the test sees what the station reports
                // while the event is being raised.
                targets.TargetChanged += (s, e) => seen = targets.GetTarget();

                ITarget reflex = targets.CreateTarget(TargetType.DirectReflex);
                targets.SetTarget(reflex);

                // Assert.Same requires the very instance that was set, not just an equal one.
                Assert.Same(reflex, seen);
            }
        }

        [Fact]
        public void JoystickUpLeftOnFace1_TurnsTheTelescopeUp_TheVerticalAngleFalls()
        {
            IDriver driver = MockDrivers.Create(typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));

            using (ISensor sensor = driver.CreateSensor())
            {
                sensor.Connect(new ConnectionSettings(ConnectionType.SsiProtocol));
                var measurement = sensor.GetInterface<ISsiMeasurement>();
                var idle = new MeasurementSettings(MeasurementType.IdleMeasurement);
                // The mock starts near a vertical angle of 90 degrees, on face 1.
                double before = measurement.Measure(idle).GetObservation<IAngleObservation>().Angles.VerticalAngle;

                var joystick = sensor.GetInterface<ISsiJoystick>();
                var turn = (IJoystickTurnPresetDirection)joystick.CreateTurn(JoystickTurnType.PresetDirection);
                turn.Preset = DirectionPreset.UpLeft;
                joystick.StartJoystick(turn);

                // Each timer tick moves the pointing a whole step; wait for the first one.
                double after = before;
                // Polls for at most 200 × 50 ms = 10 s and stops as soon as the vertical angle has
                // moved by 0.05.
                for (int i = 0; i < 200 && Math.Abs(after - before) < 0.05; i++)
                {
                    Thread.Sleep(50);
                    after = measurement.Measure(idle).GetObservation<IAngleObservation>().Angles.VerticalAngle;
                }
                // The joystick is stopped before the assertion, so a failure does not leave it
                // moving until Dispose.
                joystick.StopJoystick();

                // The vertical angle is measured down from the zenith, so up makes it smaller.
                Assert.True(after < before - 0.05, $"vertical angle went from {before} to {after}");
            }
        }

        [Fact]
        public void Dispose_CalledTwice_ReturnsTheSecondTimeToo()
        {
            IDriver driver = MockDrivers.Create(typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            // The sensor is never connected, so only construction and disposal are covered.
            ISensor sensor = driver.CreateSensor();
            sensor.Dispose();

            // The second call disposes the same simulator again.
            Assert.True(Task.Run(() => sensor.Dispose()).Wait(10000), "the second Dispose did not return");
        }
    }
}
