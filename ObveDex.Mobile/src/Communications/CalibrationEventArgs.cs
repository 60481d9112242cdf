/*
 * Carries a calibration state and a progress value for the calibration events of GNSSControl. One
 * constructor takes the app's CalibrationState as is; the other converts the SDK state, mapping
 * Cancelled to Canceled, Running to Running and every other SDK value to Complete.
 */
using System;
using static ObveDex.Mobile.Communications.GNSSControl;

namespace ObveDex.Mobile.Communications
{
    public class CalibrationEventArgs : EventArgs
    {
        /// <summary>
        /// The progress value is stored unchanged, with no range check.
        /// </summary>
        public CalibrationEventArgs(CalibrationState state, int progress)
        {
            State = state;
            Progress = progress;
        }

        /// <summary>
        /// Carries a state the SDK reports for a calibration step, as the screens name it.
        /// </summary>
        public CalibrationEventArgs(Brimeto.Ssi.Interfaces.Calibration.CalibrationState state, int progress)
            : this(state == Brimeto.Ssi.Interfaces.Calibration.CalibrationState.Cancelled ? CalibrationState.Canceled
                  : state == Brimeto.Ssi.Interfaces.Calibration.CalibrationState.Running ? CalibrationState.Running
                  : CalibrationState.Complete, progress)
        {
        }

        public CalibrationState State { get; }

        public int Progress { get; }
    }
}
