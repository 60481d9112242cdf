// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Connection), which can't be had: written from the
// callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.Connection
{
    /// <summary>The state of a sensor's link. Members spelt in other ways by callers stand for the same state.</summary>
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
        ConnectionLost,
        ConnectedButBroken,
        Failed,
        StartConnect,
        CancelConnectSucceeded,
        CancelConnectFailed,
        ConnectSucceeded = Connected,
        Open = Connected,
        ccRunning = Connected,
        CONNECTED = Connected,
        DISCONNECTED = Disconnected,
    }

    /// <summary>The kinds of link a sensor can be reached over.</summary>
    public enum ConnectionType
    {
        Unknown,
        Serial,
        SsiProtocol,
        SerialToSsiProtocol,
        RadioToAssociationProtocol,
        _SsiToBaseRadioProtocol,
        Bluetooth,
        WiFi,
        Usb,
        Mounted,
        Remote,
        Speed,
        RS232Download,
    }

    /// <summary>The kinds of parameter a connection can be given.</summary>
    public enum ConnectionParameterType
    {
        Serial,
        External,
        AssociationRadioHf,
    }

    /// <summary>How a sensor is to be disconnected.</summary>
    public enum DisconnectMode
    {
        /// <summary>The link is closed and the instrument keeps running.</summary>
        KeepRunning,
        /// <summary>The instrument restarts.</summary>
        Restart,
        /// <summary>The instrument switches off.</summary>
        ShutDown,
        /// <summary>The instrument restarts its communication only.</summary>
        RestartCommunication,
    }

    /// <summary>A parameter of a connection, made by <see cref="ISensor.CreateConnectionParameter"/>.</summary>
    public interface IConnectionParameter
    {
    }

    /// <summary>What a sensor is to connect over: the link type and its parameters.</summary>
    public class ConnectionSettings
    {
        public ConnectionSettings(ConnectionType connectionType)
            : this(connectionType, Enumerable.Empty<IConnectionParameter>())
        {
        }

        public ConnectionSettings(ConnectionType connectionType, IEnumerable<IConnectionParameter> connectionParameters)
        {
            if (connectionParameters == null)
                throw new ArgumentNullException(nameof(connectionParameters));
            ConnectionType = connectionType;
            ConnectionParameters = connectionParameters.ToArray();
        }

        public ConnectionType ConnectionType { get; }

        public IEnumerable<IConnectionParameter> ConnectionParameters { get; }
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionSettings connectionSettings, ConnectionState connectionState)
        {
            ConnectionSettings = connectionSettings;
            ConnectionState = connectionState;
        }

        public ConnectionSettings ConnectionSettings { get; }

        public ConnectionState ConnectionState { get; }
    }

    public class ConnectionException : SsiException
    {
        public ConnectionException(string message) : base(message)
        {
        }
    }

    public class AlreadyConnectedException : ConnectionException
    {
        public AlreadyConnectedException(string message) : base(message)
        {
        }
    }

    public class AuthorizationException : ConnectionException
    {
        public AuthorizationException(string message) : base(message)
        {
        }
    }
}
