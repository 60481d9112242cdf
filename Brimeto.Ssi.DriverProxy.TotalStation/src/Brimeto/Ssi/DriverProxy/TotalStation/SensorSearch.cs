/*
 * Bridges the native search service to SsiSearchBase: it starts and cancels searches, reports the
 * current search state, builds typed search parameters and raises SearchStateChanged. Enum values
 * cross the boundary through SearchParameterTypeMap and SearchStateMap. Parameters and targets
 * must be proxy holders so their underlying proxy objects can be passed back. Event subscriptions
 * go to a ListenerBridgeContainer, and SearchStateChangedListener translates each native callback
 * and enqueues it on its invoke queue. Apart from the SearchState getter and the event accessors,
 * every public member throws NotConnectedException unless the sensor is connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverProxy.Common;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class SensorSearch : SsiSearchBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiSearchProxy searchProxy;
        private readonly ListenerBridgeContainer<SearchStateChangedEventArgs, SearchStateChangedListener> listenerContainer;

        private IProxyObjectHolder<ISearchParameterProxy> currentParameter;

        public SensorSearch(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            sensor = proxySensor;

            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            searchProxy = ISsiSearchProxy.getSsiSearch(interfaceProxy);
            // The container receives the proxy's add and remove listener methods as delegates, so
            // registration with the native side goes through the container using them.
            listenerContainer = new ListenerBridgeContainer<SearchStateChangedEventArgs, SearchStateChangedListener>(sensor, searchProxy.addSearchStateChangedListener, searchProxy.removeSearchStateChangedListener);

        }

        #region TrimSsiSearch
        public override event EventHandler<SearchStateChangedEventArgs> SearchStateChanged
        {
            add
            {
                listenerContainer.Add(value);
            }
            remove
            {
                listenerContainer.Remove(value);
            }
        }

        public override SearchState SearchState
        {
            get
            {
                // Queries the proxy on every read rather than caching the value, and maps the
                // proxy state back to SearchState.
                return MappingTable<SearchStateMap, SearchState, SearchStateProxy>.Map.MapValueToKey(searchProxy.getSearchState());
            }
        }

        public override IEnumerable<SearchParameterType> ListSupportedParameterTypes()
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }


            SearchParameterTypeVector proxies = searchProxy.listSupportedParameterTypes();
            // Select is deferred, so the mapping to SearchParameterType happens as the caller
            // enumerates.
            return proxies.Select(proxy => MappingTable<SearchParameterTypeMap, SearchParameterType, SearchParameterTypeProxy>.Map.MapValueToKey(proxy));
        }

        public override ISearchParameter CreateParameter(SearchParameterType parameterType)
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            ISearchParameterProxy proxy = searchProxy.createParameter(MappingTable<SearchParameterTypeMap, SearchParameterType, SearchParameterTypeProxy>.Map.MapKeyToValue(parameterType));
            // The switch picks the adapter class that matches the requested type. Each of the six
            // mapped types has a case, and any other value throws ArgumentOutOfRangeException.
            switch (parameterType)
            {
                case SearchParameterType.SPT_AbsoluteAngles:
                    return new SearchAbsoluteAnglesAdapter(proxy);

                case SearchParameterType.SPT_HorizontalAngle:
                    return new SearchHorizontalAngleAdapter(proxy);

                case SearchParameterType.SPT_RelativeAngles:
                    return new SearchRelativeAnglesAdapter(proxy);

                case SearchParameterType.SPT_SearchMode:
                    return new SearchModeAdapter(proxy);

                case SearchParameterType.SPT_SearchView:
                    return new SearchParameterViewAdapter(proxy);

                case SearchParameterType.SPT_TargetMode:
                    return new SearchParameterTargetModeAdapter(proxy);
                default:
                    throw new ArgumentOutOfRangeException("parameterType");
            }

        }

        public override bool IsTargetSupported(ITarget target)
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            // Only targets that implement IProxyObjectHolder<ITargetProxy> can be checked, because
            // the proxy needs the native target object. Null also fails the cast and throws
            // ArgumentException.
            var holder = target as IProxyObjectHolder<ITargetProxy>;
            if (holder == null)
            {
                throw new ArgumentException("Unknown Target subclass", "target");
            }

            return searchProxy.isTargetSupported(holder.ProxyObject);
        }

        public override void Search(ISearchParameter parameter)
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            // The cast result is stored in currentParameter before it is validated. A parameter
            // that is null or not a proxy holder throws ArgumentException, and no search starts.
            currentParameter = parameter as IProxyObjectHolder<ISearchParameterProxy>;
            if (currentParameter == null)
            {
                throw new ArgumentException("Unknown SearchParameter subclass", "parameter");
            }

            searchProxy.search(currentParameter.ProxyObject);
        }

        public override void CancelSearch()
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            searchProxy.cancelSearch();
        }

        /// <summary>
        /// Pairs each public search parameter type with the proxy value of the same name;
        /// ListSupportedParameterTypes and CreateParameter use it.
        /// </summary>
        internal class SearchParameterTypeMap : MappingTable<SearchParameterTypeMap, SearchParameterType, SearchParameterTypeProxy>
        {
            #region IMappingTable
            protected override void Fill()
            {
                Add(SearchParameterType.SPT_AbsoluteAngles, SearchParameterTypeProxy.SPT_AbsoluteAngles);
                Add(SearchParameterType.SPT_HorizontalAngle, SearchParameterTypeProxy.SPT_HorizontalAngle);
                Add(SearchParameterType.SPT_RelativeAngles, SearchParameterTypeProxy.SPT_RelativeAngles);
                Add(SearchParameterType.SPT_SearchMode, SearchParameterTypeProxy.SPT_SearchMode);
                Add(SearchParameterType.SPT_SearchView, SearchParameterTypeProxy.SPT_SearchView);
                Add(SearchParameterType.SPT_TargetMode, SearchParameterTypeProxy.SPT_TargetMode);
            }
            #endregion IMappingTable
        }

        /// <summary>
        /// Maps the two search states; the SearchState getter and the listener use it when
        /// translating proxy values.
        /// </summary>
        internal class SearchStateMap : MappingTable<SearchStateMap, SearchState, SearchStateProxy>
        {
            #region IMappingTable
            protected override void Fill()
            {
                Add(SearchState.Searching, SearchStateProxy.SS_Searching);
                Add(SearchState.NotSearching, SearchStateProxy.SS_NotSearching);
            }
            #endregion IMappingTable
        }

        /// <summary>
        /// Receives native search state callbacks and turns them into SearchStateChangedEventArgs
        /// placed on its EventInvokeQueue. Both properties are plain get/set storage for the
        /// IListenerBridge contract.
        /// </summary>
        private class SearchStateChangedListener : ISearchStateChangedListenerProxy, IListenerBridge<SearchStateChangedEventArgs>
        {
            #region IListenerBridge

            private IEventInvokeQueue<SearchStateChangedEventArgs> eventInvokeQueue;

            public IEventInvokeQueue<SearchStateChangedEventArgs> EventInvokeQueue
            {
                get { return eventInvokeQueue; }
                set { eventInvokeQueue = value; }
            }

            private EventHandler<SearchStateChangedEventArgs> eventHandler;

            public EventHandler<SearchStateChangedEventArgs> EventHandler
            {
                get { return eventHandler; }
                set { eventHandler = value; }
            }
            #endregion      IListenerBridge

            #region ISearchStateChangedListenerProxy
            public override void searchStateChanged(SearchStateChangedEventProxy arg0)
            {
                // Copying the property into a local means the null check and the Enqueue call see
                // the same queue even if the property is reset in between. With no queue, the
                // callback is dropped.
                IEventInvokeQueue<SearchStateChangedEventArgs> eventInvokeQueue = EventInvokeQueue;
                if (eventInvokeQueue == null)
                {
                    return;
                }
                // The proxy state is mapped to SearchState, so SS_Searching, for example, arrives
                // as Searching in the event args.
                eventInvokeQueue.Enqueue(new SearchStateChangedEventArgs(MappingTable<SearchStateMap, SearchState, SearchStateProxy>.Map.MapValueToKey(arg0.getSearchState())));
            }

            #endregion ISearchStateChangedListenerProxy
        }
        #endregion TrimSsiSearch
    }
}
