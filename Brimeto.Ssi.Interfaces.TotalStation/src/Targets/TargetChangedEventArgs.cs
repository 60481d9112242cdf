using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Event arguments for the <see cref="ISsiTargets.CurrentTargetChanged"/> Event.
    /// </summary>
    public class TargetChangedEventArgs : EventArgs
    {
        private ITarget _target;

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetChangedEventArgs"/> class.
        /// </summary>
        /// <param name="target">Target.</param>
        public TargetChangedEventArgs(ITarget target)
        {
            // The target is stored as given without a null check, so handlers should be ready for
            // a null target.
            Target = target;
        }

        /// <summary>
        /// Gets the target.
        /// </summary>
        public ITarget Target
        {
            get
            {
                return _target;
            }

            private set
            {
                _target = value;
            }
        }
    }
}
