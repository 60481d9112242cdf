/*
 * Simulates a sensor for the driver layer with no hardware behind it. Connect moves the state to
 * Connecting and waits on an auto-reset event for up to timeOutMilliseconds. CancelConnect can cut
 * that wait short and abort the attempt; otherwise the sensor ends up Connected. OnConnected fills
 * cachedInterfaces from the subclass's CreateInterfaces and OnDisconnecting empties it again, so
 * interface lookups follow the connection state. Busy checks and the wait during disconnect go to
 * the MockSimulatorBase passed to the constructor.
 */
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;

// ReSharper disable once CheckNamespace
namespace Brimeto.Ssi.Driver.MockBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    public abstract class MockSensorBase : SensorBase
    {
        #region Private Fields

        /// <summary>
        /// Set by CancelConnect and read by Connect once its wait ends; Connect clears it at the
        /// start of each attempt.
        /// </summary>
        private bool cancelConnection;
        /// <summary>
        /// Only CancelConnect signals this event, so a Connect that is not cancelled waits the full
        /// timeOutMilliseconds.
        /// </summary>
        private readonly AutoResetEvent connectWaitEvent = new AutoResetEvent(false);
        private readonly Logger logger;
        private MockSimulatorBase simulator;
        #endregion
        #region Protected Methods

        /// <summary>
        /// Supplies the interfaces this sensor exposes; OnConnected calls it and copies the result
        /// into an array.
        /// </summary>
        protected abstract IEnumerable<ISsiInterface> CreateInterfaces();

        #endregion Protected Methods

        #region Protected Properties

        protected override Logger Logger
        {
            get { return logger; }
        }

        #endregion Protected Properties

        #region Constructors

        protected MockSensorBase(MockDriverBase driver, MockSimulatorBase simulator)
        {
            Driver = driver;
            Simulator = simulator;
            logger = null;
        }

        ~MockSensorBase()
        {
            Dispose(false);
        }

        #endregion Constructors

        #region non-public methods

        protected override void OnConnected()
        {
            base.OnConnected();
            // Copying to an array runs the subclass's enumeration once and keeps lookups stable
            // until the next disconnect.
            cachedInterfaces = CreateInterfaces().ToArray();
        }

        protected override void OnDisconnecting()
        {
            base.OnDisconnecting();
            // An empty array rather than null lets the List methods keep enumerating after
            // disconnect.
            cachedInterfaces = new ISsiInterface[0];
        }

        #endregion non-public methods

        #region Overrides of SensorBase

        public override T GetInterface<T>()
        {
            // Returns the first cached interface assignable to T, or default when none matches;
            // when not connected it throws even if the cache is filled.
            return IsSensorConnected ? 
                cachedInterfaces.OfType<T>().FirstOrDefault() : 
                throw new NotConnectedException();
        }

        public override IEnumerable<InterfaceType> ListSupportedInterfaceTypes()
        {
            // Reads the cache with no connection check, so before connecting or after
            // disconnecting this yields nothing.
            return cachedInterfaces.Select(interf => interf.InterfaceType);
        }
        /// <summary>
        /// Reports exactly the same set as the supported types.
        /// </summary>
        public override IEnumerable<InterfaceType> ListLicensedInterfaceTypes()
        {
            return cachedInterfaces.Select(interf => interf.InterfaceType);
        }

        #endregion

        #region Device Specific

        public bool IsSensorBusy
        {
            get { return Simulator.IsBusy; }
        }

        public bool IsSensorConnected
        {
            get { return ConnectionState == ConnectionState.Connected; }
        }

        public void ThrowSensorErrors()
        {
            ThrowSensorErrors(false);
        }

        public void ThrowSensorErrors(bool ignoreBusy)
        {
            // Busy is checked before connection, so a sensor that is busy and disconnected throws
            // SensorBusyException unless ignoreBusy is true.
            if (IsSensorBusy && !ignoreBusy)
            {
                throw new SensorBusyException();
            }
            if (!IsSensorConnected)
            {
                throw new NotConnectedException();
            }
        }

        #endregion Device Specific

        #region Connection
        public override IConnectionParameter CreateConnectionParameter(ConnectionParameterType connectionParameterType)
        {
            // Throws for every type, which agrees with the empty list from
            // ListSupportedConnectionParameterTypes.
            throw new ArgumentException("Unsupported connection parameter type.", nameof(connectionParameterType));
        
        }

        public override IEnumerable<ConnectionType> ListSupportedConnectionTypes()
        {
            return new []{ ConnectionType.Serial };
        }


        public override IEnumerable<DisconnectMode> ListSupportedDisconnectModes()
        {
            // A one-element array holding the enum's default value.
            return new DisconnectMode[1];
        }

        public override IEnumerable<ConnectionParameterType> ListSupportedConnectionParameterTypes(
            ConnectionType connectionType)
        {
            return Enumerable.Empty<ConnectionParameterType>();
        }

        public override void Connect(ConnectionSettings connectionSettings)
        {
            if (null == connectionSettings)
                throw new ArgumentNullException(nameof(connectionSettings));

            using (new WriteLock(this))
            {
                cancelConnection = false;

                if (ConnectionState == ConnectionState.Connected)
                {
                    throw new AlreadyConnectedException("Already connected.");
                }

                // A sensor that is Connecting or Disconnecting returns here without waiting or
                // throwing.
                if (ConnectionState != ConnectionState.Disconnected)
                {
                    return;
                }

                // Allow the user to cancel the connection process by setting the connection state to Connecting first.
                ConnectionState = ConnectionState.Connecting;
                // Holds the write lock for up to 1000 ms by default; CancelConnect signals the
                // event to end the wait early.
                connectWaitEvent.WaitOne(timeOutMilliseconds);

                if (cancelConnection)
                {
                    ConnectionState = ConnectionState.Disconnected;
                    throw new OperationCanceledException("User canceled connection");
                }
            }
            // Tell the world.
            ConnectionSettings = connectionSettings;
            // The settings and the Connected state are assigned after the write lock is released.
            ConnectionState = ConnectionState.Connected;
        }

        public override void CancelConnect()
        {
            // The flag is set before the event is signalled so that Connect sees the cancellation
            // once it wakes.
            cancelConnection = true;
            connectWaitEvent.Set();
        }

        public override void Disconnect(DisconnectMode disconnectMode)
        {
            Disconnect();
        }


        public override void Disconnect()
        {
            // A busy or disconnected sensor throws here, before any change of state.
            ThrowSensorErrors();

            ConnectionState = ConnectionState.Disconnecting;
            MockSimulatorBase.WaitTimeOut(disconnectTimeOutMilliseconds);
            try
            {
                // If the simulator throws InvalidOperationException while waiting, the state goes
                // back to Connected instead of Disconnected.
                Simulator.WaitOnNoLongerBusy();
                ConnectionState = ConnectionState.Disconnected;
            }
            catch (InvalidOperationException)
            {
                ConnectionState = ConnectionState.Connected;
            }
        }
        #endregion Connection

        public MockDriverBase Driver
        {
            // The as cast yields null when the base driver is not a MockDriverBase.
            get { return base.Driver as MockDriverBase; }
            private set { base.Driver = value; }
        }

        public MockSimulatorBase Simulator
        {
            get { return simulator;  } 
            private set { simulator = value;  }
        }

        // Basic implementation for IDisposable.

        protected override void Dispose(bool disposing)
        {
            // The finalizer path returns here, so only an explicit Dispose(true) disposes the
            // simulator.
            if (!disposing)
                return;

            if (Simulator != null)
                Simulator.Dispose();

        }

        /// <summary>
        /// Passed to the simulator's WaitTimeOut on every Disconnect.
        /// </summary>
        private int disconnectTimeOutMilliseconds = 100;
        private int timeOutMilliseconds = 1000;
        /// <summary>
        /// Stays empty until OnConnected runs.
        /// </summary>
        private ISsiInterface[] cachedInterfaces = {};
    }
}
