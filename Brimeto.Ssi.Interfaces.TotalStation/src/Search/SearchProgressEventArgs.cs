using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Search
{
    /// <summary>
    /// Event Arguments for the <see cref="ISsiSearch.SearchProgress"/> Event.
    /// </summary>
    public class SearchProgressEventArgs : EventArgs
    {
        private int _percentage;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchProgressEventArgs"/> class.
        /// </summary>
        /// <param name="percentage">The percentage.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">percentage;Should be between 0 and 100.</exception>
        public SearchProgressEventArgs(int percentage)
        {
            // Both bounds are inclusive: 0 and 100 are accepted, while -1 or 101 throw before any
            // state is stored.
            if (percentage < 0 || percentage > 100)
            {
                throw new ArgumentOutOfRangeException("percentage", "Should be between 0 and 100.");
            }

            // Percentage is only set here, so every instance that exists holds a value from 0 to
            // 100.
            Percentage = percentage;
        }

        /// <summary>
        /// Gets the percentage.
        /// </summary>
        /// <value>
        /// The percentage.
        /// </value>
        public int Percentage
        {
            get
            {
                return _percentage;
            }

            private set
            {
                _percentage = value;
            }
        }
    }
}
