using System;
using static ObveDex.Mobile.Communications.GNSSControl;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Carries the calibration state with a progress value; both are fixed when created.
    /// </summary>
    public class CalibrationEventArgs : EventArgs
    {
        public CalibrationEventArgs(CalibrationState state, int progress)
        {
            State = state;
            Progress = progress;
        }

        public CalibrationState State { get; }

        public int Progress { get; }
    }
}
