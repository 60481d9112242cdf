/*
 * Implements an ICommunicator over UDP, wrapped as a CommunicatorProxy for a given local port.
 * Connect binds the socket and starts a task that receives datagrams in a loop, raising
 * MessageReceived and remembering each sender so PushMessage can reply to it. Disconnect raises
 * the stop flag, closes the socket and waits for the task.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Connection;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision;

internal class UdpCommunicatorBridge : CommunicatorProxy
{
    internal UdpCommunicatorBridge(int port)
        : base(new UdpCommunicator { Port = port })
    {
    }
}

internal class UdpCommunicator : ICommunicator
{
    public EventHandler<MessageReceivedArgs> MessageReceived { get; set; }

    public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

    private ConnectionState _connectionState;

    /// <summary>
    /// Starts true; Connect clears it before starting the listener, and Disconnect sets it before
    /// closing the socket.
    /// </summary>
    private volatile bool _shouldStopThreads = true;

    public ConnectionState ConnectionState
    {
        get
        {
            return _connectionState;
        }
        private set
        {
            _connectionState = value;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(null, value));
        }
    }

    public int Port { get; set; }

    private UdpClient _client;
    private Task _readingTask;
    private IPEndPoint _remoteEndPoint;

    public bool Connect()
    {
        try
        {
            // Binding can throw, for example when the port is already in use; the catch then makes
            // Connect return false with the state unchanged.
            _client = new UdpClient(Port);
            _shouldStopThreads = false;
            var readingTask = Task.Factory.StartNew(new Action(BackgroundListener));

            if (readingTask != null)
            {
                _readingTask = readingTask;
                ConnectionState = ConnectionState.Connected;
                return true;
            }
        }
        catch (Exception)
        {
        }

        return false;
    }

    public bool CancelConnect()
    {
        Disconnect();
        return true;
    }

    public bool Disconnect()
    {
        var result = false;

        try
        {
            _shouldStopThreads = true;

            var client = _client;
            // Closing makes the blocked Receive throw, which ends the task; Wait rethrows that and
            // the inner catch swallows it. With no prior Connect, _client is null and the outer
            // catch returns false.
            client.Close();

            try
            {
                _readingTask.Wait();
            }
            catch (Exception)
            {
            }

            _readingTask = null;
            _client = null;

            result = true;
            ConnectionState = ConnectionState.Disconnected;
        }
        catch (Exception)
        {
            return false;
        }

        return result;
    }

    public void PushMessage(byte[] message)
    {
        if (_client == null)
        {
            return;
        }

        try
        {
            // The socket is never connected to a remote endpoint, so the message goes to the
            // sender of the last datagram received; before one has arrived the send fails.
            _client.Send(message, message.Length, _remoteEndPoint);
        }
        catch (Exception)
        {
        }
    }

    private void BackgroundListener()
    {
        IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, Port);

        while (!_shouldStopThreads)
        {
            var bytes = _client.Receive(ref endPoint);
            // Only the latest sender is kept, so replies from PushMessage go to whoever sent the
            // most recent datagram.
            _remoteEndPoint = endPoint;

            if (MessageReceived != null)
            {
                try
                {
                    // Handler exceptions are swallowed so that one failing handler does not end
                    // the receive loop.
                    MessageReceived(this, new MessageReceivedArgs(bytes, bytes.Length));
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
