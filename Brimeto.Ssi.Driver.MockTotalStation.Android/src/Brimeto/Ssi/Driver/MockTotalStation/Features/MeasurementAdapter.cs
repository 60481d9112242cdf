/*
 * Runs a simulated total-station measurement that can be cancelled from another call while it
 * waits. Measure rejects null settings and sensor errors, sets MeasurementState to Measuring, then
 * alternates validation steps with short simulator waits, checking a cancel flag after each,
 * before asking the simulator for the observation. CancelMeasure raises that flag only while a
 * measurement is in progress, and Measure's finally block returns the state to Idle on every exit.
 * Both supported measurement types accept no parameters, so any parameter in the settings is
 * rejected.
 */
using System;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Driver.MockBase;
using OperationCanceledException = Brimeto.Ssi.OperationCanceledException;
using System.Collections.Generic;

namespace Brimeto.Ssi.Driver.MockTotalStation.Features
{
    /// <summary>
    /// Provides functionality for doing measurement.
    /// </summary>
    internal class MeasurementAdapter : SsiMeasurementBase
    {
        private readonly MockSensor _sensor;
        /// <summary>
        /// Polled by Measure after each wait. Measure clears it at the start, so a cancel that
        /// arrived after the previous run's last check does not abort the next run.
        /// </summary>
        private bool _measurementCanceled;

        /// <summary>
        /// Constructor
        /// </summary>
        public MeasurementAdapter(MockSensor sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        /// List the supported measurement types.
        /// </summary>
        public override IEnumerable<MeasurementType> ListSupportedMeasurementTypes()
        {
            yield return MeasurementType.IdleMeasurement;
            yield return MeasurementType.TargetMeasurement;
        }

        /// <summary>
        /// List the supported measurement parameter types for different measurement types.
        /// </summary>
        /// <param name="measurementType"></param>
        public override IEnumerable<MeasurementParameterType> ListSupportedMeasurementParameterTypes(MeasurementType measurementType)
        {
            // Both supported types yield an empty sequence. Because this is an iterator, the
            // exception for any other type is thrown only when the result is enumerated, not when
            // the method is called.
            if (measurementType == MeasurementType.IdleMeasurement)
            {
                yield break;
            }
            else if (measurementType == MeasurementType.TargetMeasurement)
            {
                yield break;
            }
            else
            {
                throw new ArgumentException("Unsupported measurement type.", "measurementType");
            }

        }

        /// <summary>
        /// Creates a measurement parameter object corresponding to the desired measurement parameter type.
        /// </summary>
        /// <param name="measurementParameterType"></param>
        /// <exception cref="ArgumentException">If the requested measurement parameter type is unsupported</exception>
        public override IMeasurementParameter CreateMeasurementParameter(
            MeasurementParameterType measurementParameterType)
        {
            // No parameter type is supported, so every request fails.
            throw new ArgumentException("Unsupported measurement parameter type.", "measurementParameterType");
        }

        /// <summary>
        /// Begins measurement.
        /// </summary>
        /// <param name="measurementSettings"></param>
        /// <exception cref="ArgumentNullException">If a null measurement settings has been requested.</exception>
        /// <exception cref="ArgumentException">If unknown measurement type has been requested</exception>
        /// <exception cref="ArgumentException">If the requested measurement settings contain unsupported measurement parameters</exception>
        /// <exception cref="NoTargetConfiguredException">If the requested measurement settings are for target measurement and no target has been specified</exception>
        public override IObservationContainer Measure(MeasurementSettings measurementSettings)
        {
            if (measurementSettings == null)
            {
                throw new ArgumentNullException("Measurement settings");
            }

            // Runs before the try block, so a sensor error leaves MeasurementState unchanged
            // rather than passing through Measuring.
            _sensor.ThrowSensorErrors();
            try
            {
                _measurementCanceled = false;
                // Set before validation so CancelMeasure can act during the waits below.
                MeasurementState = MeasurementState.Measuring;

                if (!IsSupported(measurementSettings.MeasurementType))
                {
                    throw new ArgumentException("Unknown measurement type found.", "Measurement settings");
                }

                // Each wait followed by a flag check gives CancelMeasure a window to abort. There
                // are four such windows before the simulator call.
                MockSimulatorBase.WaitTimeOut(100);
                if (_measurementCanceled)
                {
                    throw new OperationCanceledException("Measurement Canceled");
                }

                var supportedParameterTypes =
                    ListSupportedMeasurementParameterTypes(measurementSettings.MeasurementType);

                // With an empty supported list, one parameter in the settings makes this true and
                // an empty parameter list makes it false. The resulting error is raised only after
                // the next wait, so a cancel in that window takes precedence.
                var isUnexpectedParameterPresent =
                    measurementSettings.MeasurementParameters.Any(
                        p => !supportedParameterTypes.Contains(p.Type));

                MockSimulatorBase.WaitTimeOut(100);
                if (_measurementCanceled)
                {
                    throw new OperationCanceledException("Measurement Canceled");
                }

                if (isUnexpectedParameterPresent)
                {
                    throw new ArgumentException(
                        "Measurement settings contain parameters which are not in the list of supported types.",
                        "measurementSettings");
                }

                MockSimulatorBase.WaitTimeOut(100);
                if (_measurementCanceled)
                {
                    throw new OperationCanceledException("Measurement Canceled");
                }

                // The targets interface is fetched for both measurement types, but a missing
                // target matters only for TargetMeasurement.
                var targets = _sensor.GetInterface<ISsiTargets>(InterfaceTypeTotalStation.Target);

                if (measurementSettings.MeasurementType == MeasurementType.TargetMeasurement &&
                    (targets.GetTarget() == null))
                {
                    throw new NoTargetConfiguredException("The desired measurement type requires a target.");
                }

                MockSimulatorBase.WaitTimeOut(100);
                if (_measurementCanceled)
                {
                    throw new OperationCanceledException("Measurement Canceled");
                }

                var observation = _sensor.Simulator.Measure(measurementSettings);
                // A cancel that arrives while the simulator is measuring discards the observation
                // it returned.
                if (_measurementCanceled)
                {
                    throw new OperationCanceledException("Measurement Canceled");
                }

                return observation;
            }

            finally
            {
                // Runs on success, cancellation and validation errors alike, which also overwrites
                // the Cancel state set by CancelMeasure.
                MeasurementState = MeasurementState.Idle;
            }
        }

        /// <summary>
        /// Cancels the ongoing or pending measurement.
        /// </summary>
        public override void CancelMeasure()
        {
            _sensor.ThrowSensorErrors(true);

            // A cancel outside a measurement does nothing, so it cannot pre-cancel the next
            // Measure call.
            if (MeasurementState == MeasurementState.Measuring)
            {
                MeasurementState = MeasurementState.Cancel;
                _measurementCanceled = true;
            }
        }
    }
}
