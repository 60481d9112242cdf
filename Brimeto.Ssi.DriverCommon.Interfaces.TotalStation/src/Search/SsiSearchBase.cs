using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
    /// <summary>
    /// Base class implementing the SSI ITS Search.  This is complicated by assuming the most general case of
    /// an abstract Search method.  If there is a natural Search method that is always used at each step of
    /// in the search, this base class can be overridden and the abstract methods related to Search can be
    /// simplified.
    /// </summary>
    public abstract class SsiSearchBase : ISsiSearch
    {
        /// <summary>
        /// Starts as Errored, set in the constructor, so a search state is never reported as ready
        /// until a derived class assigns a new state through the protected setter.
        /// </summary>
        private SearchState _searchState;
        #region SearchStateChanged Event Handling
        private EventHandler<SearchStateChangedEventArgs> _ahSearchStateChangedEvent;
        /// <summary>
        /// Event raised when the search state of the instrument changes.
        /// </summary>
        public virtual event EventHandler<SearchStateChangedEventArgs> SearchStateChanged
        {
            // Lock-free subscribe: the combined delegate is stored only if the field still holds
            // the value it was built from; otherwise another thread changed it and the loop
            // rebuilds from the newer value, so no concurrent subscription is lost.
            add
            {
                EventHandler<SearchStateChangedEventArgs> originalValue;
                EventHandler<SearchStateChangedEventArgs> expectedValue = _ahSearchStateChangedEvent;
                do
                {
                    originalValue = expectedValue;
                    EventHandler<SearchStateChangedEventArgs> newValue = (EventHandler<SearchStateChangedEventArgs>)Delegate.Combine(expectedValue, value);
                    expectedValue = System.Threading.Interlocked.CompareExchange(ref _ahSearchStateChangedEvent, newValue, expectedValue);
                }
                while (originalValue != expectedValue);
            }
            // Same compare-and-swap loop as add. Removing a handler that was never added leaves
            // the list unchanged, and removing the last one stores null.
            remove
            {
                EventHandler<SearchStateChangedEventArgs> originalValue;
                EventHandler<SearchStateChangedEventArgs> expectedValue = _ahSearchStateChangedEvent;
                do
                {
                    originalValue = expectedValue;
                    EventHandler<SearchStateChangedEventArgs> newValue = (EventHandler<SearchStateChangedEventArgs>)Delegate.Remove(expectedValue, value);
                    expectedValue = System.Threading.Interlocked.CompareExchange(ref _ahSearchStateChangedEvent, newValue, expectedValue);
                }
                while (originalValue != expectedValue);
            }
        }
        #endregion
        #region NewSearchObservations Event Handling
        private EventHandler<SearchObservationsEventArgs> _ahNewSearchObservationsEvent;
        /// <summary>
        /// Event raised when search observations are available.  Each SearchObservations object may contain
        /// results from multiple targets.
        /// </summary>
        public virtual event EventHandler<SearchObservationsEventArgs> NewSearchObservations
        {
            // Same lock-free pattern as SearchStateChanged, so handlers can be added or removed
            // from any thread while a search is raising events.
            add
            {
                EventHandler<SearchObservationsEventArgs> originalValue;
                EventHandler<SearchObservationsEventArgs> expectedValue = _ahNewSearchObservationsEvent;
                do
                {
                    originalValue = expectedValue;
                    EventHandler<SearchObservationsEventArgs> newValue = (EventHandler<SearchObservationsEventArgs>)Delegate.Combine(expectedValue, value);
                    expectedValue = System.Threading.Interlocked.CompareExchange(ref _ahNewSearchObservationsEvent, newValue, expectedValue);
                }
                while (originalValue != expectedValue);
            }
            remove
            {
                EventHandler<SearchObservationsEventArgs> originalValue;
                EventHandler<SearchObservationsEventArgs> expectedValue = _ahNewSearchObservationsEvent;
                do
                {
                    originalValue = expectedValue;
                    EventHandler<SearchObservationsEventArgs> newValue = (EventHandler<SearchObservationsEventArgs>)Delegate.Remove(expectedValue, value);
                    expectedValue = System.Threading.Interlocked.CompareExchange(ref _ahNewSearchObservationsEvent, newValue, expectedValue);
                }
                while (originalValue != expectedValue);
            }
        }
        #endregion
        /// <summary>
        /// Default constructor
        /// </summary>
        protected SsiSearchBase()
        {
            // The initial state is written to the field directly rather than through the property,
            // so no event is raised while the object is still being constructed.
            this._searchState = SearchState.Errored;
        }
        /// <summary>
        /// Gets the current state of the Search sub-system
        /// </summary>
        public virtual SearchState SearchState
        {
            get { return _searchState; }
            protected set
            {
                // The field is written before the event is raised, so handlers that read
                // SearchState see the new value. The event fires on every assignment, even when
                // the value equals the old one.
                _searchState = value;
                OnSearchStateChanged(this, new SearchStateChangedEventArgs(value));
            }
        }
        private void OnSearchStateChanged(object sender, SearchStateChangedEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null dereference. Handlers run on
            // the thread that set the state.
            EventHandler<SearchStateChangedEventArgs> sah = _ahSearchStateChangedEvent;
            if (sah != null)
            {
                sah(sender, e);
            }
        }
        /// <summary>
        /// Raises the NewSearchObservations event.  To be consumed by derived classes.
        /// </summary>
        /// <param name="e">SearchObservations being raised with the event.</param>
        protected virtual void OnNewSearchObservations(SearchObservationsEventArgs e)
        {
            // Local copy for the same reason as in OnSearchStateChanged; handlers run
            // synchronously on whichever thread calls this, usually the thread running Search.
            EventHandler<SearchObservationsEventArgs> observationHandler = _ahNewSearchObservationsEvent;
            if (observationHandler != null)
            {
                observationHandler(this, e);
            }
        }
        /// <summary>
        /// Returns true or false based on if the given 
        /// <paramref name="type"/> is supported for this device.
        /// </summary>
        public virtual bool IsSupported(SearchParameterType type)
        {
            // The supported list is enumerated again on every call, so its cost depends on how the
            // derived class builds it.
            return ListSupportedParameterTypes().Contains(type);
        }
        /// <summary>
        /// Lists the <see cref="SearchParameterType"/> values supported by this
        /// device.
        /// </summary>
        /// <returns>A list of supported <see cref="SearchParameterType"/> values.</returns>
        public abstract IEnumerable<SearchParameterType> ListSupportedParameterTypes();
        /// <summary>
        /// Creates an <see cref="ISearchParameter"/> instance corresponding to 
        /// a given <see cref="SearchParameterType"/> value.
        /// </summary>
        public abstract ISearchParameter CreateParameter(SearchParameterType parameterType);
        /// <summary>
        /// Determines if a given ITarget implementation is supported by the
        /// ISsiSearch instance.
        /// </summary>
        /// <param name="target">The Target to use for Search.</param>
        public abstract bool IsTargetSupported(ITarget target);
        /// <summary>
        /// Begins an open-ended search for targets with the given parameters.
        /// </summary>
        /// <param name="parameter">Parameters controlling the search.</param>
        /// <param name="callback">Completion callback</param>
        /// <param name="state">An object to be stored with the
        /// <see cref="IAsyncResult"/></param>
        /// <returns>An <see cref="IAsyncResult"/> corresponding to the
        /// pending operation.</returns>
        public virtual IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback, object state)
        {
            // Search runs through AsyncHelper; the completion callback and any exception depend on
            // AsyncHelper and surface when EndSearch is called.
            return AsyncHelper.BeginMethod(Search, parameter, callback, state);
        }
        /// <summary>
        /// Begins an open-ended search for targets with the given parameters.
        /// </summary>
        /// <param name="parameter">Parameters controlling the search.</param>
        /// <param name="callback">Completion callback</param>
        /// <returns>An <see cref="IAsyncResult"/> corresponding to the
        /// pending operation.</returns>
        public virtual IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback)
        {
            return BeginSearch(parameter, callback, null);
        }
        /// <summary>
        /// Ends the search that was begun with <see cref="BeginSearch(ISearchParameter, AsyncCallback, object)"/>.
        /// </summary>
        /// <param name="asyncResult">The <see cref="IAsyncResult"/> returned by <see cref="BeginSearch(ISearchParameter, AsyncCallback, object)"/>.</param>
        public virtual void EndSearch(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }
        /// <summary>
        /// Performs a search for targets with the given parameters.  This method must raise the NewSearchObservations
        /// event when search observations are obtained.
        /// </summary>
        /// <param name="parameter">Parameters controlling the search.</param>
        public abstract void Search(ISearchParameter parameter);
        /// <summary>
        /// Cancels the current search asynchronously.  Callback is called when the cancel
        /// operation has completed.
        /// </summary>
        /// <param name="callback">Completion callback</param>
        /// <param name="state">An object to be stored with the
        /// <see cref="IAsyncResult"/></param>
        /// <returns>An <see cref="IAsyncResult"/> corresponding to the
        /// pending operation.</returns>
        public virtual IAsyncResult BeginCancelSearch(AsyncCallback callback, object state)
        {
            // Cancel is started through its own asynchronous operation, so it can be issued while
            // a BeginSearch operation is still pending; the derived CancelSearch must cope with
            // running alongside Search.
            return AsyncHelper.BeginMethod(CancelSearch, callback, state);
        }
        /// <summary>
        /// Cancels the current search asynchronously.  Callback is called when the cancel
        /// operation has completed.
        /// </summary>
        /// <param name="callback">Completion callback</param>
        /// <returns>An <see cref="IAsyncResult"/> corresponding to the
        /// pending operation.</returns>
        public virtual IAsyncResult BeginCancelSearch(AsyncCallback callback)
        {
            return BeginCancelSearch(callback, null);
        }
        /// <summary>
        /// Ends the cancellation that was begun with <see cref="BeginCancelSearch(AsyncCallback, object)"/>.
        /// </summary>
        /// <param name="asyncResult">The <see cref="IAsyncResult"/> returned by <see cref="BeginCancelSearch(AsyncCallback, object)"/>.</param>
        public virtual void EndCancelSearch(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }
        /// <summary>
        /// Cancels the current search.
        /// </summary>
        public abstract void CancelSearch();
        /// <summary>
        /// Return the Brimeto.Ssi Interface Type of this interface
        /// </summary>
        public InterfaceType InterfaceType
        {
            // Fixed for every derived search driver; this identifies the interface, not the
            // instrument.
            get { return Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Search; }
        }
    }
}
