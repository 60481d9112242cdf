// Stand-in for the Brimeto SDK core (the connection parameters and communicators), which can't be had:
// written from the callers in 001 (ConstApiTS, BluetoothCommunicatorProvider, BaseBluetoothCommunicator),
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

    /// <summary>A link that the application opens and hands to a driver, which talks to its instrument over it.</summary>
    public interface ICommunicator
    {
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
