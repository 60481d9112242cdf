/*
 * Adapts the station's status-light proxy to the library's status-light base class, translating
 * light types and light states in both directions through two private mapping tables. The
 * constructor refuses to run unless the sensor is connected, and it resolves the status-light
 * proxy from the generic interface proxy once. Reads take proxy configuration objects and convert
 * each one with MapStationToLibraryProxyObject. Writes build a new proxy configuration for each
 * library configuration and send all of them to the station in a single vector.
 * CreateStatusLightConfiguration, ListSupportedStatusLightTypes and SetStatusLightConfiguration
 * check the connection state before they touch the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.StatusLight;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// Provides the implementation of the IStatusLight interface for the StatusLight sensor
    /// for the Android platform.
    /// </summary>
    class SensorStatusLight : Brimeto.Ssi.DriverCommon.Interfaces.StatusLight.SsiStatusLightBase
    {
        /// <summary>
        /// The sensor is kept so that its connection state can be checked before each station call.
        /// </summary>
        readonly ProxySensor proxySensor;
        /// <summary>
        /// Resolved once in the constructor and then used by every operation in this class.
        /// </summary>
        readonly ISsiStatusLightProxy stationSsiStatusLight;

        public SensorStatusLight(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            this.proxySensor = proxySensor;
            // The check runs before the status-light proxy is resolved, so an instance never
            // exists for a station that was disconnected when it was created.
            if (this.proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException(); //This object can only be created if the station is connected
            }

            this.stationSsiStatusLight = ISsiStatusLightProxy.getSsiStatusLight(interfaceProxy);
        }


        #region Mapping functions

        /// <summary>
        /// Mapping table for linking a IStatusLightConfigurationProxy from the Station to
        /// a StatusLightConfiguration object.
        /// </summary>
        /// <param name="proxy">Object of type IStatusLightConfigurationProxy to map.</param>
        /// <returns>A mapped StatusLightConfiguration object.</returns>
        private Brimeto.Ssi.Interfaces.StatusLight.IStatusLightConfiguration MapStationToLibraryProxyObject(IStatusLightConfigurationProxy proxy)
        {
            // Collects the station's supported states, translated to library values, for the
            // configuration being built.
            System.Collections.Generic.List<Brimeto.Ssi.Interfaces.StatusLight.StatusLightState> stateList = new System.Collections.Generic.List<Brimeto.Ssi.Interfaces.StatusLight.StatusLightState>();

            StatusLightStateVector stateVector = proxy.listSupportedStatusLightStates();
            // The native vector is walked by index using NativeSize and getitem.
            for(int i = 0; i<stateVector.NativeSize(); i++)
            {
                // MapValueToKey turns each proxy state back into its library StatusLightState
                // through LightStateMap.
                stateList.Add(Brimeto.Ssi.DriverCommon.MappingTable<LightStateMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightState, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy>.Map.MapValueToKey(stateVector.getitem(i)));
            }

            // The arguments are passed in this order: light type, brightness, current light state,
            // and the list of supported states gathered above.
            return new Brimeto.Ssi.DriverCommon.Interfaces.StatusLight.StatusLightConfiguration(Brimeto.Ssi.DriverCommon.MappingTable<LightTypeMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightType, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy>.Map.MapValueToKey(proxy.getLightType()),
                                                                    proxy.getBrightness(),
                                                                    Brimeto.Ssi.DriverCommon.MappingTable<LightStateMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightState, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy>.Map.MapValueToKey(proxy.getLightState()),
                                                                    stateList);            
        }

        /// <summary>
        /// Mapping table for linking a IStatusLight configuration (.Net) to a IStatusLightConfigurationProxy (C++).
        /// </summary>
        /// <param name="config">Configuration object to be linked with its 
        /// corresponding IStatusLightConfigurationProxy (or null if it doesn't exist).
        /// </param>
        /// <returns>C++ proxy to the (.Net) IStatusLightConfiguration object.</returns>
        /// <param name="interfaceProxy">Reference to the Station status light base interface</param>
        IStatusLightConfigurationProxy MapLibraryToStationProxyObject(Brimeto.Ssi.Interfaces.StatusLight.IStatusLightConfiguration config, ISsiStatusLightProxy interfaceProxy)
        {
            // A new proxy configuration is created on the station for the mapped light type, and
            // only the light state and brightness are copied onto it. The supported-state list of
            // the config is not transferred.
            IStatusLightConfigurationProxy proxy = interfaceProxy.createStatusLightConfiguration(
                Brimeto.Ssi.DriverCommon.MappingTable<LightTypeMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightType, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy>.Map.MapKeyToValue(config.LightType));
            proxy.setLightState(Brimeto.Ssi.DriverCommon.MappingTable<LightStateMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightState, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy>.Map.MapKeyToValue(config.LightState));
            proxy.setBrightness(config.Brightness);

            return proxy;
        }
        #endregion Mapping functions

        public override Brimeto.Ssi.Interfaces.StatusLight.IStatusLightConfiguration CreateStatusLightConfiguration(Brimeto.Ssi.Interfaces.StatusLight.StatusLightType type)
        {
            if (this.proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException(); //This object can only be created if the station is connected
            }

            // The configuration is created on the station side first and then converted. The
            // brightness and state in the result are therefore the values the new proxy reports,
            // not values chosen here.
            IStatusLightConfigurationProxy proxy = this.stationSsiStatusLight.createStatusLightConfiguration(
               Brimeto.Ssi.DriverCommon.MappingTable<LightTypeMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightType, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy>.Map.MapKeyToValue(type));
            return MapStationToLibraryProxyObject(proxy);
        }

        public override IEnumerable<Brimeto.Ssi.Interfaces.StatusLight.IStatusLightConfiguration> GetStatusLightConfiguration()
        {
            // Select is lazy, so each proxy is converted only when the caller enumerates the
            // result. No connection check is made in this method.
            return this.stationSsiStatusLight.getStatusLightConfiguration().Select(proxy => MapStationToLibraryProxyObject(proxy));
        }

        public override IEnumerable<Brimeto.Ssi.Interfaces.StatusLight.StatusLightType> ListSupportedStatusLightTypes()
        {
            if (this.proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }

            StatusLightTypeVector supportedStatusLightTypeVector = this.stationSsiStatusLight.listSupportedStatusLightTypes();
            // Also lazy: the types are mapped from the vector fetched at call time, but only as
            // the result is enumerated.
            return supportedStatusLightTypeVector.Select(supportedStatusLightType => Brimeto.Ssi.DriverCommon.MappingTable<LightTypeMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightType, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy>.Map.MapValueToKey(supportedStatusLightType));
        }

        public override void SetStatusLightConfiguration(IEnumerable<Brimeto.Ssi.Interfaces.StatusLight.IStatusLightConfiguration> statusLightConfiguration)
        {
            if (this.proxySensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
            {
                throw new Brimeto.Ssi.NotConnectedException();
            }

            // This sequence is lazy, so the proxy configurations are actually created on the
            // station while the foreach below runs.
            IEnumerable<IStatusLightConfigurationProxy> proxyList = statusLightConfiguration.Select(config => MapLibraryToStationProxyObject(config, this.stationSsiStatusLight));

            // With an empty input the vector stays empty, and it is still sent to the station.
            StatusLightConfigurationVector proxyVector = new StatusLightConfigurationVector();
            foreach (IStatusLightConfigurationProxy proxy in proxyList)
            {
                proxyVector.Add(proxy);
            }
            
            // The whole set is handed over in one call, not one configuration at a time.
            this.stationSsiStatusLight.setStatusLightConfiguration(proxyVector);           
        }

        #region Mapping tables classes

        /// <summary>
        /// Mapping table for StatusLightType (C#) - StatusLightTypeProxy (C++).
        /// </summary>
        private class LightTypeMap : Brimeto.Ssi.DriverCommon.MappingTable<LightTypeMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightType, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy>
        {
            /// <summary>
            /// Four pairs. The library names say where each LED sits, and the proxy names give only
            /// its colour, for example BlueLEDOnSpeakerHead maps to BlueLED.
            /// </summary>
            protected override void Fill()
            {
                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightType.RedLED, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy.RedLED);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightType.BlueLEDOnSpeakerHead, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy.BlueLED);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightType.WhiteLEDOnCamera, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy.WhiteLED);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightType.GreenLEDOnMotorUnit, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightTypeProxy.GreenLED);
            }
        }

        /// <summary>
        /// Mapping table for StatusLightState (C#) - StatusLightStateProxy (C++).
        /// </summary>
        private class LightStateMap : Brimeto.Ssi.DriverCommon.MappingTable<LightStateMap, Brimeto.Ssi.Interfaces.StatusLight.StatusLightState, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy>
        {
            /// <summary>
            /// Seven states, each paired one-to-one with a proxy state of the same name.
            /// </summary>
            protected override void Fill()
            {
                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.Off, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.Off);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.On, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.On);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.Slow, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.Slow);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.Fast, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.Fast);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.FastIfLocked, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.FastIfLocked);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.OnIfLocked, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.OnIfLocked);

                Add(Brimeto.Ssi.Interfaces.StatusLight.StatusLightState.OnIfUnLocked, 
                    Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.StatusLightStateProxy.OnIfUnLocked);      
            }
        }

        #endregion Mapping tables classes
    }
}
