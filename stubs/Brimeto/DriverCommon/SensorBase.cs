// Stand-in for the Brimeto SDK core (Brimeto.Ssi.DriverCommon sensor and driver bases), which can't be had:
// written from the callers in the Brimeto.Ssi.Driver* projects, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.DriverCommon
{
    /// <summary>
    /// The base of a driver: it holds the application's licence and makes sensors and its own information through
    /// the members a driver implements.
    /// </summary>
    public abstract class DriverBase : IDriver
    {
        private IDriverInformation information;

        protected DriverBase(IApplicationLicense license)
        {
            License = license;
        }

        protected IApplicationLicense License { get; }

        public IDriverInformation Information => information ??= CreateDriverInformation();

        public ISensor CreateSensor() => CreateSensorInternal();

        protected abstract IDriverInformation CreateDriverInformation();

        protected abstract ISensor CreateSensorInternal();
    }

    /// <summary>Where a sensor writes what it does.</summary>
    public class Logger
    {
    }

    /// <summary>
    /// The base of a sensor: it keeps the connection state and raises <see cref="ConnectionStateChanged"/> on each
    /// change, after calling the matching On... hook; a subclass connects, disconnects and hands out its feature
    /// interfaces.
    /// </summary>
    public abstract class SensorBase : ISensor
    {
        private ConnectionState connectionState = ConnectionState.Disconnected;

        /// <summary>The sensor's lock, taken by <see cref="WriteLock"/>.</summary>
        internal ReaderWriterLockSlim Lock { get; } = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public DriverBase Driver { get; protected set; }

        public ConnectionSettings ConnectionSettings { get; protected set; }

        protected virtual Logger Logger => null;

        public ConnectionState ConnectionState
        {
            get => connectionState;
            protected set
            {
                connectionState = value;
                switch (value)
                {
                    case ConnectionState.Connected:
                        OnConnected();
                        break;
                    case ConnectionState.Disconnecting:
                        OnDisconnecting();
                        break;
                }
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(ConnectionSettings, value));
            }
        }

        /// <summary>Called when the sensor has connected, before <see cref="ConnectionStateChanged"/> is raised.</summary>
        protected virtual void OnConnected()
        {
        }

        /// <summary>Called when the sensor starts to disconnect, before <see cref="ConnectionStateChanged"/> is raised.</summary>
        protected virtual void OnDisconnecting()
        {
        }

        public abstract T GetInterface<T>() where T : class;

        /// <summary>The feature interface <typeparamref name="T"/> when it is of the given interface type, else null.</summary>
        public virtual T GetInterface<T>(InterfaceType<T> interfaceType) where T : class, ISsiInterface
        {
            T feature = GetInterface<T>();
            return feature != null && feature.InterfaceType == interfaceType ? feature : null;
        }

        public abstract IEnumerable<InterfaceType> ListSupportedInterfaceTypes();

        public abstract IEnumerable<InterfaceType> ListLicensedInterfaceTypes();

        public abstract IEnumerable<ConnectionType> ListSupportedConnectionTypes();

        public abstract IEnumerable<ConnectionParameterType> ListSupportedConnectionParameterTypes(ConnectionType connectionType);

        public abstract IEnumerable<DisconnectMode> ListSupportedDisconnectModes();

        public virtual bool IsSupported(ConnectionType connectionType) => ListSupportedConnectionTypes().Contains(connectionType);

        public abstract IConnectionParameter CreateConnectionParameter(ConnectionParameterType connectionParameterType);

        public abstract void Connect(ConnectionSettings connectionSettings);

        public IAsyncResult BeginConnect(ConnectionSettings connectionSettings, AsyncCallback callback) =>
            BeginConnect(connectionSettings, callback, null);

        public virtual IAsyncResult BeginConnect(ConnectionSettings connectionSettings, AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod(Connect, connectionSettings, callback, state);

        public virtual void EndConnect(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        public abstract void CancelConnect();

        public abstract void Disconnect();

        public abstract void Disconnect(DisconnectMode disconnectMode);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>Holds a sensor's lock for writing until it is disposed.</summary>
    public sealed class WriteLock : IDisposable
    {
        private readonly ReaderWriterLockSlim heldLock;

        public WriteLock(SensorBase sensor)
        {
            heldLock = sensor.Lock;
            heldLock.EnterWriteLock();
        }

        public void Dispose()
        {
            if (heldLock.IsWriteLockHeld)
                heldLock.ExitWriteLock();
        }
    }
}
