using System;
using System.Collections.Generic;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
    /// <summary>
    /// The class faking a Gnss driver.
    /// </summary>
    internal class MockPositioning : SsiPositioningBase
    {
        private readonly MockSensor mockSensor;

        public MockPositioning(MockSensor sensor) : base(sensor)
        {
            mockSensor = sensor;
            mockSensor.ConnectionStateChanged += OnSensorConnectionStateChanged;
            // Both handlers are subscribed for the lifetime of the sensor; nothing here
            // unsubscribes them.
            mockSensor.Simulator.NewPositioningObservations += OnPositioningSimulatorNewPositioningObservations;
        }

        /// <summary>
        /// Raised when the connection state of a Sensor has changed.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The data needed to update
        /// a Sensor connection state changed.</param>
        private void OnSensorConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (e.ConnectionState == ConnectionState.Connected)
            {
                // Each transition to Connected marks streaming as FalseStart, which keeps
                // simulated observations from being forwarded until positioning is explicitly
                // started.
                CurrentStreamingState = StreamingState.FalseStart;
            }
        }

        /// <summary>
        /// Raised by the NewPositioningObservation event of the Simulator object.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The new positioning observations.</param>
        private void OnPositioningSimulatorNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            // Observations from the simulator are dropped unless streaming is Started, so a
            // FalseStart set on connect or a Stopped state suppresses them until StartPositioning
            // completes.
            if (CurrentStreamingState == StreamingState.Started)
            {
                OnNewPositioningObservations(sender, e);
            }
        }

        /// <summary>
        /// Implements the PositioningDriverBase.ListSupportedPositioningParameterTypes method.
        /// </summary>
        /// <returns>An enumerator of Positioning parameter types supported.</returns>
        public override IEnumerable<PositioningParameterType> ListSupportedPositioningParameterTypes()
        {
            yield return PositioningParameterType.MotionState;
        }

        /// <summary>
        /// Implements the PositioningDriverBase.CreatePositioningParameter method.
        /// </summary>
        /// <param name="positioningParameterType">The parameter type to create.</param>
        /// <returns>The positioning parameter.</returns>
        public override IPositioningParameter CreatePositioningParameter(PositioningParameterType positioningParameterType)
        {
            // Only MotionState passes this check, so the default branch below returns null only if
            // the supported list grows without a matching case.
            if (!IsSupported(positioningParameterType))
            {
                throw new ArgumentException("Given positioning parameter type is not supported.", "positioning parameter type");
            }

            switch (positioningParameterType)
            {
                case PositioningParameterType.MotionState:
                    // Dynamic is the only motion state offered by the created parameter.
                    return new PositioningParameterMotionState(new[] { MotionState.Dynamic });
                default:
                    return null;
            }
        }

        /// <summary>
        /// Begins acquisition of positioning data at a specified rate.
        /// </summary>
        /// <param name="settings">The settings to use.</param>
        /// <remarks>
        /// ArgumentNullException is thrown if the argument is null.
        /// <exception cref="SensorException">SensorException is thrown if any of the parameters are not supported.</exception>
        /// </remarks>
        public override void StartPositioning(PositioningSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("Settings");
            }

            // Pending sensor errors are raised before any streaming state changes, so a failing
            // call leaves the state as it was.
            mockSensor.ThrowSensorErrors();

            // Setting Stopped before starting the simulator means observations raised during the
            // simulator start are discarded; Started is set only after the call returns, and stays
            // unset if it throws.
            CurrentStreamingState = StreamingState.Stopped;
            mockSensor.Simulator.StartPositioning();
            CurrentStreamingState = StreamingState.Started;
        }

        /// <summary>
        /// Ends the acquisition of positioning data.
        /// </summary>
        public override void StopPositioning()
        {
            mockSensor.ThrowSensorErrors();

            CurrentStreamingState = StreamingState.Stopping;
            mockSensor.Simulator.StopPositioning();
            CurrentStreamingState = StreamingState.Stopped;
        }
    }
}
