// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon.Interfaces.Calibration.CalibrationRunner), which can't
// be had: written from its caller in Brimeto.Ssi.Driver.MockTotalStation.Android, with only the members it uses.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Calibration
{
    /// <summary>
    /// Runs the steps of a calibration in the order they were added. Each step raises its StateChanged event when it
    /// starts (Running) and when it ends (Completed, or Cancelled when the instrument cancels it, which ends the run).
    /// </summary>
    public class CalibrationRunner
    {
        private readonly List<Step> steps = new List<Step>();

        public IEnumerable<ICalibrationStep> Steps => steps;

        /// <summary>Adds a step that the instrument carries out by itself.</summary>
        public ICalibrationStepAutomatic AddAutomaticStep(Action<IEnumerable<ICalibrationParameter>> action)
        {
            var step = new AutomaticStep(action ?? throw new ArgumentNullException(nameof(action)));
            steps.Add(step);
            return step;
        }

        /// <summary>Adds the step that works out the results.</summary>
        public ICalibrationStepResult AddResultStep(Func<IEnumerable<ICalibrationParameter>, IEnumerable<ICalibrationResult>> results)
        {
            var step = new ResultStep(results ?? throw new ArgumentNullException(nameof(results)));
            steps.Add(step);
            return step;
        }

        /// <summary>Runs every step with the given parameters; the state the run ended in.</summary>
        public CalibrationState RunSteps(ICalibrationParameter[] parameters)
        {
            for (int index = 0; index < steps.Count; index++)
            {
                int progress = (index + 1) * 100 / steps.Count;
                steps[index].OnStateChanged(CalibrationState.Running, progress);
                try
                {
                    steps[index].Run(parameters);
                }
                catch (Brimeto.Ssi.OperationCanceledException)
                {
                    steps[index].OnStateChanged(CalibrationState.Cancelled, progress);
                    return CalibrationState.Cancelled;
                }
                steps[index].OnStateChanged(CalibrationState.Completed, progress);
            }
            return CalibrationState.Completed;
        }

        private abstract class Step : ICalibrationStep
        {
            public event EventHandler<CalibrationStateChangedEventArgs> StateChanged;

            public abstract void Run(IEnumerable<ICalibrationParameter> parameters);

            public void OnStateChanged(CalibrationState state, int progress)
            {
                StateChanged?.Invoke(this, new CalibrationStateChangedEventArgs(state, progress));
            }
        }

        private sealed class AutomaticStep : Step, ICalibrationStepAutomatic
        {
            private readonly Action<IEnumerable<ICalibrationParameter>> action;

            public AutomaticStep(Action<IEnumerable<ICalibrationParameter>> action)
            {
                this.action = action;
            }

            public override void Run(IEnumerable<ICalibrationParameter> parameters) => action(parameters);
        }

        private sealed class ResultStep : Step, ICalibrationStepResult
        {
            private readonly Func<IEnumerable<ICalibrationParameter>, IEnumerable<ICalibrationResult>> results;

            public ResultStep(Func<IEnumerable<ICalibrationParameter>, IEnumerable<ICalibrationResult>> results)
            {
                this.results = results;
            }

            /// <summary>The results of the last run.</summary>
            public ICalibrationResult[] Results { get; private set; } = Array.Empty<ICalibrationResult>();

            public override void Run(IEnumerable<ICalibrationParameter> parameters) => Results = results(parameters).ToArray();
        }
    }
}
