// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge), which can't be had: written from its
// callers in the Brimeto.Ssi.DriverProxy.* projects, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge
{
    /// <summary>
    /// Pairs the SDK's interface types with the native driver's. This base holds the features every kind of
    /// instrument may have; a driver's map adds its own in <see cref="Fill"/>.
    /// </summary>
    public class InterfaceTypeMap
    {
        private readonly Dictionary<InterfaceType, SsiInterfaceTypeProxy> toProxy = new Dictionary<InterfaceType, SsiInterfaceTypeProxy>();
        private readonly Dictionary<SsiInterfaceTypeProxy, InterfaceType> fromProxy = new Dictionary<SsiInterfaceTypeProxy, InterfaceType>();

        public InterfaceTypeMap()
        {
            Fill();
        }

        protected virtual void Fill()
        {
            Add(Brimeto.Ssi.Interfaces.InterfaceType.Calibration, SsiInterfaceTypeProxy.SIF_Calibration);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.Tilt, SsiInterfaceTypeProxy.SIF_Tilt);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.TiltCompensator, SsiInterfaceTypeProxy.SIF_TiltCompensator);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.Pressure, SsiInterfaceTypeProxy.SIF_Pressure);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.PpmCorrectionParameter, SsiInterfaceTypeProxy.SIF_PpmCorrectionParameter);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.Servo, SsiInterfaceTypeProxy.SIF_Servo);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.Joystick, SsiInterfaceTypeProxy.SIF_Joystick);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.ServiceInfo, SsiInterfaceTypeProxy.SIF_ServiceInfo);
            Add(Brimeto.Ssi.Interfaces.InterfaceType.CorrectionValues, SsiInterfaceTypeProxy.SIF_CorrectionValues);
        }

        protected void Add(InterfaceType interfaceType, SsiInterfaceTypeProxy interfaceTypeProxy)
        {
            toProxy.Add(interfaceType, interfaceTypeProxy);
            fromProxy.Add(interfaceTypeProxy, interfaceType);
        }

        /// <summary>The interface type whose feature interface is <paramref name="featureInterface"/>; null when none is mapped.</summary>
        public InterfaceType FindInterfaceType(Type featureInterface)
        {
            return toProxy.Keys.FirstOrDefault(t => t.GetType().IsGenericType && t.GetType().GetGenericArguments()[0] == featureInterface);
        }

        public SsiInterfaceTypeProxy MapKeyToValue(InterfaceType interfaceType) => toProxy[interfaceType];

        public bool HasKeyForValue(SsiInterfaceTypeProxy interfaceTypeProxy) => fromProxy.ContainsKey(interfaceTypeProxy);

        public InterfaceType MapValueToKey(SsiInterfaceTypeProxy interfaceTypeProxy) => fromProxy[interfaceTypeProxy];
    }

    /// <summary>
    /// A sensor over a native driver's sensor: it connects through the native sensor and hands out the feature
    /// wrappers a subclass makes, each once, from <see cref="_interfaceDictionary"/>.
    /// </summary>
    public abstract class ProxySensor : SensorBase
    {
        protected readonly IDriverProxy _driverProxy;
        protected readonly ISensorProxy _sensorProxy;
        protected readonly Dictionary<Type, object> _interfaceDictionary = new Dictionary<Type, object>();
        private readonly InterfaceTypeMap interfaceTypeMap;

        protected ProxySensor(IDriverProxy driverProxy, InterfaceTypeMap interfaceTypeMap)
        {
            _driverProxy = driverProxy;
            this.interfaceTypeMap = interfaceTypeMap;
            _sensorProxy = driverProxy.createSensor();
        }

        /// <summary>The identifier of the driver's maker account the sensor was made under.</summary>
        public string BrimetoId { get; set; }

        /// <summary>True when the native sensor offers the feature interface <typeparamref name="T"/>.</summary>
        protected bool IsSupported<T>()
        {
            InterfaceType interfaceType = interfaceTypeMap.FindInterfaceType(typeof(T));
            return interfaceType != null && _sensorProxy.isSupported(interfaceTypeMap.MapKeyToValue(interfaceType));
        }

        /// <summary>The wrapper of <typeparamref name="T"/> made before; null when there is none.</summary>
        public override T GetInterface<T>()
        {
            return _interfaceDictionary.TryGetValue(typeof(T), out object feature) ? (T)feature : null;
        }

        public override IEnumerable<InterfaceType> ListSupportedInterfaceTypes() => MapInterfaceTypes(_sensorProxy.listSupportedInterfaceTypes());

        public override IEnumerable<InterfaceType> ListLicensedInterfaceTypes() => MapInterfaceTypes(_sensorProxy.listLicensedInterfaceTypes());

        private List<InterfaceType> MapInterfaceTypes(SsiInterfaceTypeVector interfaceTypes)
        {
            using (interfaceTypes)
            {
                return interfaceTypes.Where(interfaceTypeMap.HasKeyForValue).Select(interfaceTypeMap.MapValueToKey).ToList();
            }
        }

        public override IEnumerable<ConnectionType> ListSupportedConnectionTypes()
        {
            using (ConnectionTypeVector connectionTypes = _sensorProxy.listSupportedConnectionTypes())
            {
                return connectionTypes.Select(t => (ConnectionType)t).ToList();
            }
        }

        /// <summary>The native sensors take no connection parameters.</summary>
        public override IEnumerable<ConnectionParameterType> ListSupportedConnectionParameterTypes(ConnectionType connectionType)
        {
            return Enumerable.Empty<ConnectionParameterType>();
        }

        public override IEnumerable<DisconnectMode> ListSupportedDisconnectModes()
        {
            return Enumerable.Empty<DisconnectMode>();
        }

        public override IConnectionParameter CreateConnectionParameter(ConnectionParameterType connectionParameterType)
        {
            throw new ArgumentException("The sensor takes no connection parameter of type " + connectionParameterType + ".", nameof(connectionParameterType));
        }

        public override void Connect(ConnectionSettings connectionSettings)
        {
            if (connectionSettings == null)
                throw new ArgumentNullException(nameof(connectionSettings));
            if (ConnectionState == ConnectionState.Connected)
                throw new AlreadyConnectedException("The sensor is already connected.");
            ConnectionSettings = connectionSettings;
            ConnectionState = ConnectionState.Connecting;
            try
            {
                _sensorProxy.connect((int)connectionSettings.ConnectionType);
            }
            catch
            {
                ConnectionState = ConnectionState.Disconnected;
                throw;
            }
            ConnectionState = ConnectionState.Connected;
        }

        public override void CancelConnect()
        {
            _sensorProxy.cancelConnect();
        }

        public override void Disconnect()
        {
            if (ConnectionState != ConnectionState.Connected)
                return;
            ConnectionState = ConnectionState.Disconnecting;
            try
            {
                _sensorProxy.disconnect();
            }
            finally
            {
                ConnectionState = ConnectionState.Disconnected;
            }
        }

        public override void Disconnect(DisconnectMode disconnectMode)
        {
            throw new NotSupportedModeException("The sensor has no disconnect mode " + disconnectMode + ".");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _sensorProxy.Dispose();
            base.Dispose(disposing);
        }
    }
}
