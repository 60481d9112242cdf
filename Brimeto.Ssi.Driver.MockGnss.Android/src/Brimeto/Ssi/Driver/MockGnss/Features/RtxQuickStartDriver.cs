/*
 * Mock RTX quick-start driver that keeps the latest simulated coordinate and checks quick-start
 * calls against sensor errors and the initialization state. The constructor subscribes to the
 * simulator's positioning observations, and the handler overwrites the stored position.
 * Initializing and completing throw unless CurrentState is NotInitializing; cancelling only raises
 * sensor errors. None of these calls changes the state.
 */
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
    class RtxQuickStartDriver : SsiRtxQuickStartBetaBase
    {

        readonly MockSensor mockSensor;
        /// <summary>
        /// Starts at the origin until the first coordinate observation arrives.
        /// </summary>
        Coordinates position;

        public RtxQuickStartDriver(MockSensor sensor)
        {
            mockSensor = sensor;
            
            // Make sure we start recording one initialized
            mockSensor.Simulator.NewPositioningObservations += mSimulator_NewPositioningObservations;
            position = new Coordinates(0d, 0d, 0d);
        }

        private void mSimulator_NewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            // Batches without a coordinate leave the previous position in place.
            if (e.GetObservations().HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                position = e.GetObservations().GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
            }
        }

        /// <inheritdoc />
        public override void InitRtxReferencePosition(Coordinates coordinates)
        {

            if (null == coordinates)
            {
                throw new ArgumentNullException("Coordinates");
            }

            // Runs after the null check, so a null argument is reported before any sensor error.
            mockSensor.ThrowSensorErrors();

            // Every state other than NotInitializing is rejected.
            if (RtxInitializationState.NotInitializing != CurrentState)
            {
                throw new NotSupportedModeException("RTX reference position is not initializable");
            }

        }


        /// <inheritdoc />
        public override void CompleteInitialization()
        {
            mockSensor.ThrowSensorErrors();

            if (RtxInitializationState.NotInitializing != CurrentState)
            {
                throw new NotSupportedModeException("RTX reference position initialization is not completable.");
            }
        }


        /// <inheritdoc />
        public override void CancelInitRtxReferencePosition()
        {
            mockSensor.ThrowSensorErrors();
        }

    }
}
