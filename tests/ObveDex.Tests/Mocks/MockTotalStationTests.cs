using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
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
                Assert.Equal(ConnectionState.Connected, sensor.ConnectionState);

                var servo = sensor.GetInterface<ISsiServo>();
                var turn = (ITurnToParameterAngle)servo.CreateTurnToParameter(TurnToParameterType.Angle);
                turn.Angles = new SphericalAngles(0.6, 1.5);
                servo.TurnTo(turn);

                var measurement = sensor.GetInterface<ISsiMeasurement>();
                IObservationContainer observations = measurement.Measure(
                    new MeasurementSettings(MeasurementType.Distance, new List<IMeasurementParameter>()));

                SphericalAngles angles = observations.GetObservation<IAngleObservation>().Angles;
                Assert.Equal(0.6, angles.HorizontalAngle, 5);
                Assert.Equal(1.5, angles.VerticalAngle, 5);
                // The simulated target stands 10 m ± 2.5 m away.
                double slopeDistance = observations.GetObservation<IDistanceObservation>().SlopeDistance;
                Assert.InRange(slopeDistance, 7.5, 12.5);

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
                targets.TargetChanged += (s, e) => seen = targets.GetTarget();

                ITarget reflex = targets.CreateTarget(TargetType.DirectReflex);
                targets.SetTarget(reflex);

                Assert.Same(reflex, seen);
            }
        }

        [Fact]
        public void Dispose_CalledTwice_ReturnsTheSecondTimeToo()
        {
            IDriver driver = MockDrivers.Create(typeof(Brimeto.Ssi.Driver.MockTotalStation.MockDriver));
            ISensor sensor = driver.CreateSensor();
            sensor.Dispose();

            // The second call disposes the same simulator again.
            Assert.True(Task.Run(() => sensor.Dispose()).Wait(10000), "the second Dispose did not return");
        }
    }
}
