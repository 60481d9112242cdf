// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Bridge.Connection), which can't be had: written
// from its callers in Brimeto.Ssi.DriverProxy.Vision, with only the members they use.
using System;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Common.Bridge.Connection
{
    /// <summary>
    /// Lends a managed communicator to native code: the native driver's calls reach the communicator, and each
    /// message the communicator receives is handed on to the native driver.
    /// </summary>
    public class CommunicatorProxy : ICommunicatorProxy
    {
        private readonly ICommunicator communicator;

        public CommunicatorProxy(ICommunicator communicator)
        {
            this.communicator = communicator;
            communicator.MessageReceived += (sender, args) =>
            {
                byte[] message = args.Message;
                if (args.Length != message.Length)
                    Array.Resize(ref message, args.Length);
                messageReceived(message);
            };
        }

        public override bool connect() => communicator.Connect();

        public override bool cancelConnect() => communicator.CancelConnect();

        public override bool disconnect() => communicator.Disconnect();

        public override void pushMessage(byte[] message) => communicator.PushMessage(message);
    }
}
