using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Search
{
    /// <summary>
    /// Class storing the search state.
    /// </summary>
    public class SearchStateChangedEventArgs : EventArgs
    {
        private SearchState _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public SearchStateChangedEventArgs(SearchState state)
        {
            // The state is stored as given; the private setter keeps it fixed for every handler of
            // the event.
            SearchState = state;
        }

        /// <summary>
        /// Gets the search state.
        /// </summary>
        /// <value>
        /// The search state.
        /// </value>
        public SearchState SearchState
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
            }
        }
    }
}
