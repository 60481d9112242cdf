using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Search;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
    /// <summary>
    /// The base class of all implementations of <see cref="ISsiMultiTargetSearch"/>
    /// </summary>
    /// <remarks>
    /// This class make the hassle of inheriting the <see cref="ISsiMultiTargetSearch"/> interface
    /// but not providing a general implementation easier. It helps with subscribing and raising the needed
    /// events and provides Async methods.
    /// 
    /// In addition to inheriting this base class, the implementer must implement the abstract members of this class.
    /// </remarks>
    /// <seealso cref="ISsiMultiTargetSearch"/>
    public abstract class SsiMultiTargetSearchBase : ISsiMultiTargetSearch
    {
        private SearchState searchState = SearchState.Ready;
        private EventHandler<SearchStateChangedEventArgs> SearchStateChangedEvent;
        private EventHandler<SearchObservationsEventArgs> NewSearchObservationsEvent;
        private EventHandler<SearchProgressEventArgs> NewSearchProgressEvent;

        #region Events
        /// <summary>
        /// Occurs when the search state of the search has changed
        /// </summary>
        /// <seealso cref="SearchState"/>
        public virtual event EventHandler<SearchStateChangedEventArgs> SearchStateChanged
        {
            // Lock-free subscribe: build a combined delegate from the snapshot and publish it only
            // if the field still holds that snapshot, otherwise retry with the value another
            // thread wrote. Delegates are immutable, so raisers never see a half-updated list.
            add { EventHandler<SearchStateChangedEventArgs> eventHandler; EventHandler<SearchStateChangedEventArgs> temp = SearchStateChangedEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref SearchStateChangedEvent, (EventHandler<SearchStateChangedEventArgs>)System.Delegate.Combine(eventHandler, value), temp); } while (temp != eventHandler); }
            // Same retry loop for unsubscribe; removing a handler that was never added leaves the
            // list unchanged, and removing the last one sets the field to null.
            remove { EventHandler<SearchStateChangedEventArgs> eventHandler; EventHandler<SearchStateChangedEventArgs> temp = SearchStateChangedEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref SearchStateChangedEvent, (EventHandler<SearchStateChangedEventArgs>)System.Delegate.Remove(eventHandler, value), temp); } while (temp != eventHandler); }
        }

        /// <summary>
        /// Occurs when new observations are available during the search
        /// </summary>
        /// <seealso cref="SearchState"/>
        public virtual event EventHandler<SearchObservationsEventArgs> NewSearchObservations
        {
            // Same compare-and-swap pattern as SearchStateChanged, so add and remove may race from
            // different threads without losing a handler.
            add { EventHandler<SearchObservationsEventArgs> eventHandler; EventHandler<SearchObservationsEventArgs> temp = NewSearchObservationsEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref NewSearchObservationsEvent, (EventHandler<SearchObservationsEventArgs>)System.Delegate.Combine(eventHandler, value), temp); } while (temp != eventHandler); }
            remove { EventHandler<SearchObservationsEventArgs> eventHandler; EventHandler<SearchObservationsEventArgs> temp = NewSearchObservationsEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref NewSearchObservationsEvent, (EventHandler<SearchObservationsEventArgs>)System.Delegate.Remove(eventHandler, value), temp); } while (temp != eventHandler); }
        }

        /// <summary>
        /// Occurs when new search progress is available during the search
        /// </summary>
        /// <seealso cref="SearchState"/>
        public virtual event EventHandler<SearchProgressEventArgs> NewSearchProgress
        {
            // Same compare-and-swap pattern; progress handlers may be added while a search is
            // running on another thread.
            add { EventHandler<SearchProgressEventArgs> eventHandler; EventHandler<SearchProgressEventArgs> temp = NewSearchProgressEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref NewSearchProgressEvent, (EventHandler<SearchProgressEventArgs>)System.Delegate.Combine(eventHandler, value), temp); } while (temp != eventHandler); }
            remove { EventHandler<SearchProgressEventArgs> eventHandler; EventHandler<SearchProgressEventArgs> temp = NewSearchProgressEvent; do { eventHandler = temp; temp = global::System.Threading.Interlocked.CompareExchange(ref NewSearchProgressEvent, (EventHandler<SearchProgressEventArgs>)System.Delegate.Remove(eventHandler, value), temp); } while (temp != eventHandler); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current search state
        /// </summary>
        /// <seealso cref="SearchState"/>
        /// <seealso cref="SearchStateChanged"/>
        public SearchState SearchState
        {
            get => searchState;
            protected set
            {
                // The field is stored before the event is raised, so a handler reading SearchState
                // sees the new value. Every assignment raises the event, even when the value is
                // unchanged.
                searchState = value;
                OnSearchStateChanged(this, new SearchStateChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Gets the <see cref="InterfaceType"/>, must be <see cref="InterfaceTypeTotalStation.MultiTargetSearch"/>
        /// </summary>
        public InterfaceType InterfaceType => InterfaceTypeTotalStation.MultiTargetSearch;

        
        /// <summary>
        /// Single source for both ListSupportedParameterTypes and IsSupported; implementers should
        /// return a stable set, because it is enumerated again on every call.
        /// </summary>
        protected abstract IEnumerable<SearchParameterType> SupportedTypes { get; }

        #endregion

        #region Event Invocation

        /// <summary>
        /// Raises the <see cref="SearchStateChanged"/> event.
        /// </summary>
        /// <param name="sender"><see langword="Object"/> that invoked this method.</param>
        /// <param name="e"><see cref="SearchStateChangedEventArgs"/> that contains the event data</param>
        private void OnSearchStateChanged(object sender, SearchStateChangedEventArgs e)
        {
            // The null-conditional reads the field once, so a handler removed concurrently cannot
            // cause a null call. Handlers run synchronously on the thread that set SearchState,
            // and an exception from one propagates to that setter.
            SearchStateChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="NewSearchObservations"/> event.
        /// </summary>
        /// <param name="e"><see cref="SearchObservationsEventArgs"/> that contains the event data.</param>
        protected virtual void OnNewSearchObservations(SearchObservationsEventArgs e)
        {
            // Raised on the caller's thread; during an asynchronous search that is the worker
            // running Search, not the thread that called BeginSearch.
            NewSearchObservationsEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the <see cref="NewSearchProgress"/> event.
        /// </summary>
        /// <param name="e"><see cref="SearchProgressEventArgs"/> that contains the event data.</param>
        protected virtual void OnNewSearchProgress(SearchProgressEventArgs e)
        {
            NewSearchProgressEvent?.Invoke(this, e);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lists the search parameter types supported by this search
        /// </summary>
        /// <returns>The supported search parameter types</returns>
        public virtual IEnumerable<SearchParameterType> ListSupportedParameterTypes()
        {
            return SupportedTypes;
        }

        /// <summary>
        /// Determines whether the given search parameter type is supported by this search
        /// </summary>
        /// <returns><see langword="true"/> if the type is supported; otherwise <see langword="false"/></returns>
        public virtual bool IsSupported(SearchParameterType type)
        {
            // Linear scan of the sequence via LINQ; a duplicate entry in SupportedTypes does not
            // change the result.
            return SupportedTypes.Contains(type);
        }

        #endregion

        #region Async Methods

        /// <summary>
        /// Runs the abstract Search through AsyncHelper with the parameters passed unchanged;
        /// callback and state are handed to the helper for completion.
        /// </summary>
        public virtual IAsyncResult BeginSearch(IEnumerable<ISearchParameter> parameter, AsyncCallback callback, object state)
        {
            return AsyncHelper.BeginMethod<IEnumerable<ISearchParameter>>(Search, parameter, callback, state);
        }

        /// <summary>
        /// Convenience overload with a null user state.
        /// </summary>
        public virtual IAsyncResult BeginSearch(IEnumerable<ISearchParameter> parameter, AsyncCallback callback)
        {
            return BeginSearch(parameter, callback, null);
        }

        /// <summary>
        /// Must be given the IAsyncResult returned by BeginSearch; completion and any error from
        /// Search are left to AsyncHelper.EndMethod.
        /// </summary>
        public virtual void EndSearch(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        public virtual IAsyncResult BeginCancelSearch(AsyncCallback callback, object state)
        {
            // Cancellation goes through the same helper, so it can overlap a running search;
            // CancelSearch must therefore cope with being called from another thread while Search
            // is active.
            return AsyncHelper.BeginMethod(CancelSearch, callback, state);
        }

        public virtual IAsyncResult BeginCancelSearch(AsyncCallback callback)
        {
            return BeginCancelSearch(callback, null);
        }

        /// <summary>
        /// Pairs with BeginCancelSearch; pass only the IAsyncResult that call returned.
        /// </summary>
        public virtual void EndCancelSearch(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        #endregion        

        /// <summary>
        /// Expected to build a parameter of the requested type; callers can check IsSupported
        /// first.
        /// </summary>
        public abstract ISearchParameter CreateParameter(SearchParameterType parameterType);
        /// <summary>
        /// Invoked directly or from BeginSearch; implementations drive progress by setting
        /// SearchState and calling OnNewSearchObservations and OnNewSearchProgress.
        /// </summary>
        public abstract void Search(IEnumerable<ISearchParameter> parameter);
        public abstract void CancelSearch();
    }
}
