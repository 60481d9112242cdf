/*
 * Exposes a total station's multi-target search through a native driver proxy. Creating
 * parameters, starting a search and cancelling it are forwarded to an ISsiMultiTargetSearchProxy
 * taken from the interface proxy, and the proxy's callbacks come back as .NET events. Each of the
 * three events is backed by a ListenerBridgeContainer that is given the proxy's add and remove
 * methods for one listener type. The nested listener classes translate proxy callbacks into event
 * args and enqueue them. Each public operation first checks that the sensor is connected and
 * throws NotConnectedException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Search;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class MultiTargetSearch2 : SsiMultiTargetSearchBase
	{
		private readonly TotalStationSensor mSensor;
		private readonly ISsiMultiTargetSearchProxy mSsiMultiTargetSearchProxy;
		/// <summary>
		/// Holds the supported types once they have been read; it stays null until SupportedTypes
		/// is first read while connected.
		/// </summary>
		private List<SearchParameterType> mSupportedTypes;
		private readonly ListenerBridgeContainer<SearchStateChangedEventArgs, SearchStateChangedListener> mSearchStateChangedEventProcessor;
		private readonly ListenerBridgeContainer<SearchObservationsEventArgs, SearchObservationsListener> mSearchObservationsEventProcessor;
		private readonly ListenerBridgeContainer<SearchProgressEventArgs, SearchProgressListener> mSearchProgressEventProcessor;

		public MultiTargetSearch2(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
		{
			mSensor = proxySensor;
			{
				// The containers below are built from method groups on this proxy, so it must be
				// assigned before them.
				mSsiMultiTargetSearchProxy = ISsiMultiTargetSearchProxy.getSsiMultiTargetSearch(interfaceProxy);
				mSearchStateChangedEventProcessor =
					new ListenerBridgeContainer<SearchStateChangedEventArgs, SearchStateChangedListener>(mSensor,
							mSsiMultiTargetSearchProxy.addSearchStateChangedListener,
							mSsiMultiTargetSearchProxy.removeSearchStateChangedListener);
				mSearchObservationsEventProcessor =
					new ListenerBridgeContainer<SearchObservationsEventArgs, SearchObservationsListener>(mSensor,
							mSsiMultiTargetSearchProxy.addSearchObservationsListener,
							mSsiMultiTargetSearchProxy.removeSearchObservationsListener);
				mSearchProgressEventProcessor =
					new ListenerBridgeContainer<SearchProgressEventArgs, SearchProgressListener>(mSensor,
							mSsiMultiTargetSearchProxy.addSearchProgressListener,
							mSsiMultiTargetSearchProxy.removeSearchProgressListener);
			}
		}

		/// <summary>
		/// Subscribing and unsubscribing go through the matching container rather than a backing
		/// delegate field, and the other two events follow the same pattern.
		/// </summary>
		public override event EventHandler<SearchStateChangedEventArgs> SearchStateChanged
		{
			add { mSearchStateChangedEventProcessor.Add(value); }
			remove { mSearchStateChangedEventProcessor.Remove(value); }
		}
		public override event EventHandler<SearchObservationsEventArgs> NewSearchObservations
		{
			add { mSearchObservationsEventProcessor.Add(value); }
			remove { mSearchObservationsEventProcessor.Remove(value); }
		}
		public override event EventHandler<SearchProgressEventArgs> NewSearchProgress
		{
			add { mSearchProgressEventProcessor.Add(value); }
			remove { mSearchProgressEventProcessor.Remove(value); }
		}

		protected override IEnumerable<SearchParameterType> SupportedTypes
		{
			get
			{
				// The connection check runs on every read, so even a list that is already cached
				// is not returned while disconnected.
				if(mSensor.ConnectionState != ConnectionState.Connected)
				{
					throw new NotConnectedException();
				}
				// The list is filled once from the device and reused afterwards. Nothing in this
				// class clears it, so a later reconnect still returns the first result.
				if(mSupportedTypes == null)
				{
					SearchParameterTypeVector vector = mSsiMultiTargetSearchProxy.listSupportedSearchParameterTypes();
					mSupportedTypes = new List<SearchParameterType>();
					foreach(SearchParameterTypeProxy searchParameterTypeProxy in vector)
					{
						// Each proxy value is mapped back to the public SearchParameterType
						// through the shared SensorSearch map.
						mSupportedTypes.Add(SensorSearch.SearchParameterTypeMap.Map.MapValueToKey(searchParameterTypeProxy));
					}
				}
				return mSupportedTypes;
			}
		}

		public override ISearchParameter CreateParameter(SearchParameterType parameterType)
		{
			if(mSensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			// The proxy parameter is created from the mapped type before the switch, and the
			// returned adapter wraps that same proxy object, so the adapter's setters write
			// straight into it. For example, TargetMode yields a SearchParameterTargetModeAdapter
			// whose starting value is read from the new proxy.
			ISearchParameterProxy proxy = mSsiMultiTargetSearchProxy.createParameter(SensorSearch.SearchParameterTypeMap.Map.MapKeyToValue(parameterType));
			switch(parameterType)
			{
				case SearchParameterType.RelativeAngles: 
					return new SearchRelativeAnglesAdapter(proxy);
				case SearchParameterType.HorizontalAngle: 
					return new SearchHorizontalAngleAdapter(proxy);
				case SearchParameterType.AbsoluteAngles: 
					return new SearchAbsoluteAnglesAdapter(proxy);
				case SearchParameterType.SearchMode: 
					return new SearchModeAdapter(proxy);
				case SearchParameterType.View: 
					return new SearchParameterViewAdapter(proxy);
				case SearchParameterType.TargetMode: 
					return new SearchParameterTargetModeAdapter(proxy);
				default: 
					// Reached for a type with no adapter case here, after the proxy parameter has
					// already been created.
					throw new ArgumentOutOfRangeException("parameterType");
			}
		}

		public override void Search(IEnumerable<ISearchParameter> parameter)
		{
			if (this.mSensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}

			SearchParameterVector searchParameterVector = new SearchParameterVector();
			// Each parameter is cast with as, so a null entry, or one not built by
			// CreateParameter, becomes null. A null sequence makes the query throw
			// ArgumentNullException.
			foreach(IProxyObjectHolder<ISearchParameterProxy> proxyObjectHolder in from searchParameter in parameter
				select searchParameter as IProxyObjectHolder<ISearchParameterProxy>)
			{
				if (proxyObjectHolder == null)
				{
					// Throwing here happens before search is called, so a list with one bad entry
					// never starts a search with the rest.
					throw new ArgumentException("Unknown SearchParameter subclass", "parameter");
				}
				else
				{
					// Only the proxy objects are passed on, and they already carry the values set
					// through the adapters' setters.
					searchParameterVector.Add(proxyObjectHolder.ProxyObject);
				}
			}

			this.mSsiMultiTargetSearchProxy.search(searchParameterVector);
		}

		public override void CancelSearch()
		{
			if(mSensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			mSsiMultiTargetSearchProxy.cancelSearch();
		}

		/// <summary>
		/// Maps the public SearchState to the proxy's values in both directions; here it is used to
		/// translate state-change callbacks.
		/// </summary>
		private class SearchStateMapping : MappingTable<SearchStateMapping, SearchState, SearchStateProxy>
		{
			protected override void Fill()
			{
				Add(SearchState.Searching, SearchStateProxy.SS_Searching);
				Add(SearchState.NotSearching, SearchStateProxy.SS_NotSearching);
			}
		}

		private class SearchStateChangedListener : ISearchStateChangedListenerProxy,
				IListenerBridge<SearchStateChangedEventArgs>
		{
			public IEventInvokeQueue<SearchStateChangedEventArgs> EventInvokeQueue { get; set; }
			public EventHandler<SearchStateChangedEventArgs> EventHandler { get; set; }
			/// <summary>
			/// Called by the proxy when the search state changes; the state is translated and
			/// queued rather than raised directly.
			/// </summary>
			public override void searchStateChanged(SearchStateChangedEventProxy arg0)
			{
				// The queue is read once into a local so that a concurrent change to the property
				// between the null check and Enqueue cannot cause a null reference. While the
				// queue is null, the callback is dropped.
				IEventInvokeQueue<SearchStateChangedEventArgs> queue = EventInvokeQueue;
				if(queue != null)
				{
					queue.Enqueue(new SearchStateChangedEventArgs(SearchStateMapping.Map.MapValueToKey(arg0.getSearchState())));
				}
			}
		}
		private class SearchObservationsListener : ISearchObservationsListenerProxy,
				IListenerBridge<SearchObservationsEventArgs>
		{
			public IEventInvokeQueue<SearchObservationsEventArgs> EventInvokeQueue { get; set; }
			public EventHandler<SearchObservationsEventArgs> EventHandler { get; set; }
			public override void observationSearch(SearchObservationsEventProxy arg0)
			{
				IEventInvokeQueue<SearchObservationsEventArgs> queue = EventInvokeQueue;
				if(queue != null)
				{
					// The proxy observation is converted with
					// TotalStationMeasurement.ToObservationContainer before it is queued.
					queue.Enqueue(new SearchObservationsEventArgs(TotalStationMeasurement.ToObservationContainer(arg0.getObservation())));
				}
			}

		}
		private class SearchProgressListener : ISearchProgressListenerProxy,
				IListenerBridge<SearchProgressEventArgs>
		{
			public IEventInvokeQueue<SearchProgressEventArgs> EventInvokeQueue { get; set; }
			public EventHandler<SearchProgressEventArgs> EventHandler { get; set; }
			public override void searchProgressChanged(SearchProgressEventProxy arg0)
			{
				IEventInvokeQueue<SearchProgressEventArgs> queue = EventInvokeQueue;
				if(queue != null)
				{
					// The progress value from the proxy is passed to the event args unchanged.
					queue.Enqueue(new SearchProgressEventArgs(arg0.getSearchProgress()));
				}
			}
		}
	}
}
