// Stand-in for the Brimeto SDK core (the connection parameters and communicators), which can't be had:
// written from the callers in ObveDex.Mobile (ConstApiTS, BluetoothCommunicatorProvider, BaseBluetoothCommunicator),
// with only the members they use.
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.Connection
{
    /// <summary>The radio channel and network of an association-radio link (ConnectionParameterType.AssociationRadioHf).</summary>
    public interface IConnectionParameterRadioCommonSettings : IConnectionParameter
    {
        int Channel { get; set; }

        int NetworkId { get; set; }
    }

    /// <summary>The port of a serial link (ConnectionParameterType.Serial).</summary>
    public interface IConnectionParameterSerialSettings : IConnectionParameter
    {
        int Port { get; set; }
    }

    /// <summary>A link the application opens itself and hands to the driver (ConnectionParameterType.External).</summary>
    public interface IConnectionParameterExternalSettings : IConnectionParameter
    {
        ICommunicator Communicator { get; set; }
    }

    /// <summary>The bytes a communicator received.</summary>
    public class MessageReceivedArgs : System.EventArgs
    {
        public MessageReceivedArgs(byte[] message, int length)
        {
            Message = message;
            Length = length;
        }

        public byte[] Message { get; }

        public int Length { get; }
    }

    /// <summary>
    /// A link that the application opens and hands to a driver, which talks to its instrument over it. The app's
    /// Bluetooth communicator (ObveDex.Mobile) implements the four methods only; the proxy layer's communicators (Brimeto.Ssi.DriverProxy.Vision) also
    /// report what they receive and their state, which a communicator without them leaves empty.
    /// </summary>
    public interface ICommunicator
    {
        System.EventHandler<MessageReceivedArgs> MessageReceived { get => null; set { } }

        event System.EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged { add { } remove { } }

        ConnectionState ConnectionState => ConnectionState.Disconnected;

        bool Connect();

        bool CancelConnect();

        bool Disconnect();

        void PushMessage(byte[] message);
    }
}

namespace Brimeto.Ssi
{
    /// <summary>Makes the communicator for a kind of link once the user has picked the device.</summary>
    public interface ICommunicatorProvider
    {
        ConnectionType ConnectionType { get; }

        ICommunicator Communicator { get; }

        void SelectDevice();
    }
}
