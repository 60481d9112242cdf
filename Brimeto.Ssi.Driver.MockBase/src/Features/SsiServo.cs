using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon.Interfaces.Servo;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Servo;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
    /// <summary>
    /// Implements the Ssi.Interfaces.IServo.
    /// </summary>
    public class SsiServo : SsiServoBase
    {
        /// <summary>
        /// The Mock sensor.
        /// </summary>
        private readonly MockSensorBase _sensor;

        /// <summary>
        /// Cancel flag.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SsiServo"/> class.
        /// </summary>
        /// <param name="sensor">
        /// The Mock sensor.
        /// </param>
        public SsiServo(MockSensorBase sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        /// The create turn to feature.
        /// </summary>
        /// <param name="turnToFeatureType">
        /// The turn to feature type.
        /// </param>
        /// <returns>
        /// The Brimeto.Ssi.Interfaces.Servo.ITurnToFeature.
        /// </returns>
        public override ITurnToFeature CreateTurnToFeature(TurnToFeatureType turnToFeatureType)
        {
            // No turn-to feature type is supported, consistent with the empty list returned by
            // ListSupportedTurnToFeatureTypes.
            throw new ArgumentException("Turn to feature type is not supported.", "Turn to feature type");
        }

        /// <summary>
        /// Turn instrument to a specified angle.
        /// </summary>
        /// <param name="parameter">
        /// The parameter includes the targeting angle parameters.
        /// </param>
        public override void TurnTo(ITurnToParameter parameter)
        {
            // The parameter is validated before it is wrapped, so invalid input fails before any
            // settings or state change.
            ValidateParameter(parameter);

            var turnToSettings = new TurnToSettings(parameter);
            TurnTo(turnToSettings);
        }

        /// <summary>
        /// Turn instrument to a specified angle.
        /// </summary>
        /// <param name="turnToSettings">
        /// The turn to settings to use for target and cancel. The DismissErrors setting is ignored.
        /// </param>
        public override void TurnTo(TurnToSettings turnToSettings)
        {
            // The flag is cleared on every call, so a cancel requested before TurnTo starts is
            // discarded; only a cancel arriving after this line can be seen below.
            _cancel = false;

            ThrowIfTurnToSettingsIsNull(turnToSettings);
            _sensor.ThrowSensorErrors();

            try
            {
                TurnToState = TurnToState.Turning;

                // The flag is checked once, before the simulator turn; a cancel arriving during
                // the turn or the wait does not interrupt it.
                if (_cancel)
                {
                    throw new OperationCanceledException("Operation has been canceled.");
                }

                // Only angle parameters are accepted, matching ListSupportedTurnToParameterTypes;
                // any other parameter type ends in ArgumentException.
                var turnToAngles = turnToSettings.Parameter as ITurnToParameterAngle;

                if (turnToAngles != null)
                {
                    _sensor.Simulator.TurnTo(turnToAngles.Angles);
                }
                else
                {
                    throw new ArgumentException("Unsupported ITurnToParameter.", "Turn to settings");
                }

                //Give the Servo some time
                MockSimulatorBase.WaitTimeOut(200);
            }
            finally
            {
                // The state returns to Idle on success, cancel or any exception, so a failed turn
                // never leaves the servo reported as Turning.
                TurnToState = TurnToState.Idle;
            } 
        }

        /// <summary>
        /// Cancel the turn to method.
        /// </summary>
        public override void CancelTurnTo()
        {
            // Cancel raises configured sensor errors first; if one is thrown, the cancel flag is
            // not set.
            _sensor.ThrowSensorErrors(true);
            _cancel = true;
        }

        /// <summary>
        /// Gets a list of all supported turn to parameter types.
        /// </summary>
        /// <returns>
        /// The list of supported Brimeto.Ssi.Interfaces.Servo.TurnToParameterType.
        /// </returns>
        public override IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes()
        {
            yield return TurnToParameterType.Angle;
        }

        /// <summary>
        /// Gets a list of all supported turn to feature types for a specified turn to parameter
        /// type.
        /// </summary>
        /// <param name = "turnToParameterType">
        /// The turn to parameter type to use.
        /// </param>
        /// <returns>
        /// The list of supported Brimeto.Ssi.Interfaces.Servo.TurnToFeatureType.
        /// </returns>
        public override IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(
            TurnToParameterType turnToParameterType)
        {
            return Enumerable.Empty<TurnToFeatureType>();
        }

        /// <summary>
        /// Create turn to parameter an instance for a specified turn to parameter type.
        /// </summary>
        /// <param name="turnToParameterType">
        /// The turn to parameter type to use.
        /// </param>
        /// <returns>
        /// An instance of Brimeto.Ssi.Interfaces.Servo.ITurnToParameter.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <para>
        /// If turnToParameterType is not supported.
        /// </para>
        /// </exception>
        public override ITurnToParameter CreateTurnToParameter(TurnToParameterType turnToParameterType)
        {
            // Angle is the only type reported as supported, so every other type is rejected here.
            if (turnToParameterType != TurnToParameterType.Angle)
            {
                throw new ArgumentException("Unsupported turn to parameter.", "turn to parameter type");
            }

            //angle limits and good guess about the current angle
            return new TurnToParameterAngle(0, Math.PI, Math.PI, 2 * Math.PI);
        }
    }
}
