/*
 * Finds an allow-listed USB serial adapter, gets Android USB permission for it, and drives it
 * through vendor control transfers and bulk transfers. StartDiscoverUsbSerialDevice registers a
 * broadcast receiver and polls the UsbManager device list on a pool thread. A match that already
 * has permission goes straight to UsbSerialDeviceFound; otherwise the permission answer comes back
 * through the receiver to the same method. Connect then builds a UsbSerialCommunicator, which
 * claims the interfaces, resets and configures the adapter, and starts a background read loop. The
 * outer class keeps only the last stored device and the current communicator, so discovery has to
 * run before Connect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Hardware.Usb;
using Android.Util;
using Java.Lang;
using System.IO.Ports;

namespace ObveDex.Mobile.Communications
{
    public class BaseUsbSerial
    {
        /// <summary>
        /// Vendor/product ID pairs that count as a match; the constructor seeds one entry.
        /// Discovering copies the list when a scan starts, so later edits apply from the next scan.
        /// </summary>
        public IList<UsbSerialDevice> _allowDevices;

        /// <summary>
        /// Raised with the matching allow-list entry, not the UsbDevice, on the discovery pool
        /// thread or the broadcast delivery thread. ReConnect adds and removes its own handler
        /// here, so other code should combine handlers with += rather than assign.
        /// </summary>
        public Action<UsbSerialDevice> DeviceFound { get; set; }

        Dictionary<int, int> _allowDeviceInfo = new Dictionary<int, int>();

        /// <summary>
        /// With a null context every field stays unset: Start and Stop then return at once, and
        /// Connect returns false because no device is ever stored.
        /// </summary>
        public BaseUsbSerial(Context context)
        {
            if (context == null)
            {
                return;
            }
            this._context = context;
            this._usbManager = (UsbManager)this._context.GetSystemService("usb");
            // The receiver and the pending intent share ActionUsbSerialPermission, so the answer
            // to RequestPermission in Discovering comes back to UsbSerialDeviceFound.
            this._usbSerialDeviceBroadcastReceiver = new UsbSerialDeviceBroadcastReceiver(BaseUsbSerial.ActionUsbSerialPermission, new Action<UsbDevice>(this.UsbSerialDeviceFound));
            this._pendingIntent = PendingIntent.GetBroadcast(this._context, 0, new Intent(BaseUsbSerial.ActionUsbSerialPermission), 0);
            this._allowDevices = new List<UsbSerialDevice>();
            this._allowDevices.Add(new UsbSerialDevice(1412, 45115, "REX-USB60MB"));
        }

        /// <summary>
        /// Does nothing while a scan is running. The receiver is registered at most once until
        /// StopDiscoverUsbSerialDevice unregisters it.
        /// </summary>
        public void StartDiscoverUsbSerialDevice()
        {
            if ((this._context == null))
            {
                return;
            }
            if ((this._continueDiscover == false))
            {
                var filter = new IntentFilter(BaseUsbSerial.ActionUsbSerialPermission);
                // These actions are in the filter, but OnReceive acts only on the permission
                // action.
                filter.AddAction("android.hardware.usb.action.USB_DEVICE_ATTACHED");
                filter.AddAction("android.hardware.usb.action.USB_DEVICE_DETACHED");

                if (!this._receiverRegistered)
                {
                    this._context.RegisterReceiver(this._usbSerialDeviceBroadcastReceiver, filter);
                    this._receiverRegistered = true;
                }
                this._continueDiscover = true;

                ThreadPool.QueueUserWorkItem(o => this.Discovering());
            }
        }

        /// <summary>
        /// The receiver is unregistered first, so a permission answer that arrives afterwards no
        /// longer reaches UsbSerialDeviceFound.
        /// </summary>
        public async Task StopDiscoverUsbSerialDevice()
        {
            if ((this._context == null))
            {
                return;
            }
            if (this._receiverRegistered)
            {
                this._context.UnregisterReceiver(this._usbSerialDeviceBroadcastReceiver);
                this._receiverRegistered = false;
            }
            if ((this._continueDiscover == true))
            {
                this._continueDiscover = false;
                // Discovering checks the flag every 50 ms, so this delay gives it a chance to see
                // the flag cleared before a caller such as RestartDiscoverUsbSerialDevice sets it
                // again.
                await Task.Delay(50);
            }
        }

        public bool Connect()
        {
            if (this._usbDevice != null)
            {
                // The earlier communicator is closed so that two never hold the device. Handlers
                // added through ConnectionChanged stay on the old communicator and must be added
                // again.
                this._comm?.Disconnect();
                this._comm = new UsbSerialCommunicator(this._usbManager, this._usbDevice);
                // UsbSerialCommunicator.Connect either returns true or throws, so failures to
                // open, claim or configure arrive here as exceptions; false comes only from having
                // no stored device.
                return this._comm.Connect();
            }
            return false;
        }

        public async Task<bool> ReConnect()
        {
            // Cleared first so that, if nothing turns up in time, Connect returns false instead of
            // reusing a stale device.
            this._usbDevice = null;

            UsbSerialDevice device = null;

            Action<UsbSerialDevice> onDeviceFound = new Action<UsbSerialDevice>((usbSerialDevice) =>
            {
                device = usbSerialDevice;
            });
            this.DeviceFound += onDeviceFound;
            this.StartDiscoverUsbSerialDevice();

            // Polls every 100 ms until the handler fires. waitCnt runs from 0 to 100, which is 101
            // delays or about 10.1 s, before it gives up.
            for (int waitCnt = 0; device == null; waitCnt++)
            {
                await Task.Delay(100);
                if (waitCnt >= 100)
                {
                    break;
                }
            }

            this.DeviceFound -= onDeviceFound;

            // This still unregisters the receiver after a match, and it stops the scan if nothing
            // was found.
            await this.StopDiscoverUsbSerialDevice();

            return this.Connect();
        }

        /// <summary>
        /// Dropped when nothing is connected or the message is empty. When a communicator exists, a
        /// null message throws as soon as Length is read.
        /// </summary>
        public void PushMessage(byte[] message)
        {
            if ((this._comm != null) && (message.Length > 0))
            {
                this._comm.PushMessage(message);
            }
        }

        /// <summary>
        /// Returns false only when Connect has never created a communicator; otherwise the
        /// communicator's Disconnect returns true.
        /// </summary>
        public bool Disconnect()
        {
            if ((this._comm == null))
            {
                return false;
            }
            return this._comm.CancelConnect();
        }

        /// <summary>
        /// Forwards to the current communicator only. Handlers added while _comm is null are
        /// dropped, and a later Connect replaces the communicator without moving them, so subscribe
        /// after each Connect.
        /// </summary>
        public event ConnectionEventHandler ConnectionChanged
        {
            add
            {
                if ((this._comm != null))
                {
                    this._comm.ConnectionChanged += value;
                }
            }
            remove
            {
                if ((this._comm != null))
                {
                    this._comm.ConnectionChanged -= value;
                }
            }
        }

        /// <summary>
        /// The stop is awaited first, which gives the old polling loop its 50 ms to exit before a
        /// new one is queued.
        /// </summary>
        public async Task RestartDiscoverUsbSerialDevice()
        {
            await this.StopDiscoverUsbSerialDevice();
            this.StartDiscoverUsbSerialDevice();
        }

        /// <summary>
        /// Builds a communicator for the stored device but neither connects it nor stores it in
        /// _comm. The caller owns it and must call Connect and Disconnect itself. Returns null when
        /// no device is stored.
        /// </summary>
        public BaseUsbSerial.UsbSerialCommunicator InitializeCommunicator()
        {
            BaseUsbSerial.UsbSerialCommunicator communicator = null;
            if ((this._usbDevice != null))
            {
                communicator = new BaseUsbSerial.UsbSerialCommunicator(this._usbManager, this._usbDevice);
            }
            return communicator;
        }

        private void UsbSerialDeviceFound(UsbDevice device)
        {
            // The device is stored before the allow-list check, so one delivered by the receiver
            // becomes the Connect target even when DeviceFound is not raised for it.
            this._usbDevice = device;
            var deviceInfo = this._allowDevices.FirstOrDefault(x => x.VendorId.Equals(device.VendorId) && x.ProductId.Equals(device.ProductId));
            if (deviceInfo != null)
            {
                this.DeviceFound?.Invoke(deviceInfo);
            }
        }
        /// <summary>
        /// Runs on a pool thread until it finds the first attached device whose vendor and product
        /// IDs both match an allow-list entry. After one match it clears _continueDiscover, so the
        /// scan ends. Without a match it polls every 50 ms until StopDiscoverUsbSerialDevice clears
        /// the flag. It always returns null.
        /// </summary>
        WaitCallback Discovering()
        {
            _allowDeviceInfo.Clear();
            var allowDevices = this._allowDevices.ToList();
            foreach (UsbSerialDevice allowDevice in allowDevices)
            {
                // Keyed by vendor ID, so a later entry with the same VendorId replaces the stored
                // product ID. Matching below uses the copied list.
                this._allowDeviceInfo[allowDevice.VendorId] = allowDevice.ProductId;
            }
            while (this._continueDiscover == true)
            {
                UsbDevice deviceFound = this._usbManager.DeviceList.Values.FirstOrDefault(x => allowDevices.Any(d => d.VendorId == x.VendorId && d.ProductId == x.ProductId));
                if (deviceFound != null)
                {
                    // Without permission, the result arrives later through _pendingIntent and the
                    // receiver; with permission, the device is reported at once.
                    if (!this._usbManager.HasPermission(deviceFound))
                        this._usbManager.RequestPermission(deviceFound, this._pendingIntent);
                    else
                        this.UsbSerialDeviceFound(deviceFound);
                    this._continueDiscover = false;
                }
                Task.Delay(50).Wait();
            }
            return null;
        }
        /// <summary>
        /// Owns one UsbDeviceConnection. Connect opens and configures it and starts
        /// UsbSerialListener, which copies incoming payload bytes into a ring buffer, and
        /// PushMessage writes outgoing bytes in chunks. A failure while reading or writing sets
        /// ConnectionState to ConnectionLost.
        /// </summary>
        public class UsbSerialCommunicator : IDisposable
        {
            private enum DeviceType
            {
                TypeBM,
                TypeAM,
                Type2232C,
                TypeR,
                Type2232H,
                Type4232H
            }

            /// <summary>
            /// These set the sizes of the arrays allocated in the constructor. ReadInternal reads
            /// at most the smaller of dest and _internalReadBuffer, so with both at 16384 one bulk
            /// read can fill the whole internal array.
            /// </summary>
            public const int DefaultInternalReadBufferSize = 16384;
            public const int DefaultTempReadBufferSize = 16384;
            public const int DefaultReadBufferSize = 16384;
            public const int DefaultWriteBufferSize = 16384;
            public const int DefaultBaudrate = 38400;
            public const int DefaultDataBits = 8;
            public const Parity DefaultParity = Parity.None;
            public const StopBits DefaultStopBits = StopBits.One;

            public static readonly int UsbTypeStandard = 0;
            public static readonly int UsbTypeClass = 0;
            public static readonly int UsbTypeVendor = 0;
            public static readonly int UsbTypeReserved = 0;

            public static readonly int UsbRecipDevice = 0x00;
            public static readonly int UsbRecipInterface = 0x01;
            public static readonly int UsbRecipEndpoint = 0x02;
            public static readonly int UsbRecipOther = 0x03;

            public static readonly int UsbEndpointIn = 0x80;
            public static readonly int UsbEndpointOut = 0x00;

            public static readonly int UsbWriteTimeoutMillis = 5000;
            public static readonly int UsbReadTimeoutMillis = 5000;

            private static readonly int ResetRequest = 0;
            private static readonly int SetFlowCtrlRequest = 2;
            private static readonly int SetBaudrateRequest = 3;
            private static readonly int SetDataRequest = 4;

            private static readonly int ResetSio = 0;
            private static readonly int ResetPurgeRx = 1;
            private static readonly int ResetPurgeTx = 2;

            /// <summary>
            /// 0x40 sets the vendor type bits of the USB request-type byte, so the out type is 0x40
            /// and the in type is 0xC0. Every control transfer in this class uses the out type.
            /// </summary>
            public static readonly int FtdiDeviceOutReqType = 0x40 | UsbRecipDevice | UsbEndpointOut;
            public static readonly int FtdiDeviceInReqType = 0x40 | UsbRecipDevice | UsbEndpointIn;

            /// <summary>
            /// Each received packet starts with this many status bytes, and FilterStatusBytes
            /// removes them before the data reaches the ring buffer.
            /// </summary>
            private static readonly int ModemStatusHeaderLength = 2;

            public int DataBits
            {
                get
                {
                    return this._dataBits;
                }
                set
                {
                    // Only 5 to 8 is accepted, because the value forms the low byte of the
                    // SetParameters config word.
                    if (value < 5 || 8 < value)
                        throw new ArgumentOutOfRangeException();
                    this._dataBits = value;
                }
            }
            public Parity Parity { get; set; }
            public StopBits StopBits { get; set; }
            public int Baudrate { get; set; } = DefaultBaudrate;

            public EventHandler ByteReceived { get; set; }

            /// <summary>
            /// The setter raises ConnectionChanged on every assignment, even when the value is
            /// unchanged, and on whichever thread assigns it, such as the listener thread.
            /// </summary>
            public ConnectionEventType ConnectionState
            {
                get
                {
                    return this._connectionState;
                }
                set
                {
                    this._connectionState = value;
                    ConnectionChanged?.Invoke(this, new ConnectionEventArgs(this._connectionState));
                }
            }

            public EventHandler MessageReceived { get; set; }

            public event ConnectionEventHandler ConnectionChanged;

            public bool IsOpened { get; private set; }

            private static readonly string Tag = "UsbSerialCommunication::";
            static bool _enableAsyncReads = false;

            /// <summary>
            /// _readBufferLock guards the ring buffer and its cursors, and _writeBufferLock guards
            /// _writeBuffer and each bulk write. CreateConnection and CloseConnection take both,
            /// read lock first, so replacing _connection waits for any write or ring update in
            /// progress; keep that order.
            /// </summary>
            object _internalReadBufferLock = new object();
            object _readBufferLock = new object();
            object _writeBufferLock = new object();

            private UsbManager _usbManager;
            private UsbDevice _usbDevice;
            private UsbDeviceConnection _connection;

            private DeviceType _deviceType;

            private bool _continueUpdating;

            private ConnectionEventType _connectionState;

            private byte[] _internalReadBuffer;
            private byte[] _tempReadBuffer;
            private byte[] _readBuffer;
            private byte[] _writeBuffer;

            /// <summary>
            /// Equal cursors mean the ring is empty, and writing never leaves them equal, so at
            /// most 16383 unread bytes are held.
            /// </summary>
            private int _readBufferReadCursor;
            private int _readBufferWriteCursor;

            private int _dataBits = DefaultDataBits;

            public UsbSerialCommunicator(UsbManager usbManager, UsbDevice usbDevice)
            {
                this._usbManager = usbManager;
                this._usbDevice = usbDevice;
                this._internalReadBuffer = new byte[BaseUsbSerial.UsbSerialCommunicator.DefaultInternalReadBufferSize];
                this._tempReadBuffer = new byte[BaseUsbSerial.UsbSerialCommunicator.DefaultInternalReadBufferSize];
                this._readBuffer = new byte[BaseUsbSerial.UsbSerialCommunicator.DefaultReadBufferSize];
                this._writeBuffer = new byte[BaseUsbSerial.UsbSerialCommunicator.DefaultWriteBufferSize];
            }
            private void CreateConnection()
            {
                if ((this._usbManager != null) && (this._usbDevice != null))
                {
                    lock (this._readBufferLock)
                    {
                        lock (this._writeBufferLock)
                        {
                            this._connection = this._usbManager.OpenDevice(this._usbDevice);
                        }
                    }
                }
            }
            private void CloseConnection()
            {
                if ((this._connection != null))
                {
                    lock (this._readBufferLock)
                    {
                        lock (this._writeBufferLock)
                        {
                            this._connection.Close();
                            this._connection = null;
                        }
                    }
                }
            }

            /// <summary>
            /// Resets the adapter with a vendor request, purges both hardware buffers, then sets
            /// _deviceType to TypeR. Connect runs this before SetParameters because ConvertBaudrate
            /// branches on _deviceType.
            /// </summary>
            private void Reset()
            {
                var result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, ResetRequest, ResetSio, 0, null, 0, UsbWriteTimeoutMillis);
                if (result != 0)
                {
                    throw new System.IO.IOException($@"Reset failed: result={result}");
                }
                this.PurgeHwBuffers(true, true);
                this._deviceType = DeviceType.TypeR;
            }
            /// <summary>
            /// Programs the baud rate, then builds a config word with data bits in bits 0 to 7, the
            /// parity code from bit 8 and the stop-bit code from bit 11. For example, 8 data bits,
            /// Even and Two give 8 + (2&lt;&lt;8) + (2&lt;&lt;11) = 8 + 512 + 4096 = 4616. Parity
            /// or StopBits values outside the listed cases throw ArgumentException before the
            /// config request is sent.
            /// </summary>
            private void SetParameters()
            {
                var baudRate = this.SetBaudrate();
                var config = this.DataBits;

                switch (this.Parity)
                {
                    case Parity.None:
                        config |= (0 << 8);
                        break;
                    case Parity.Odd:
                        config |= (1 << 8);
                        break;
                    case Parity.Even:
                        config |= (2 << 8);
                        break;
                    case Parity.Mark:
                        config |= (3 << 8);
                        break;
                    case Parity.Space:
                        config |= (4 << 8);
                        break;
                    default:
                        throw new ArgumentException($@"Unknown parity value: {Parity}");
                }

                switch (this.StopBits)
                {
                    case StopBits.One:
                        config |= (0 << 11);
                        break;
                    case StopBits.OnePointFive:
                        config |= (1 << 11);
                        break;
                    case StopBits.Two:
                        config |= (2 << 11);
                        break;
                    default:
                        throw new ArgumentException($@"Unknown stopBits value: {StopBits}");
                }

                var result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, SetDataRequest, config, 0, null, 0, UsbWriteTimeoutMillis);
                if (result != 0)
                {
                    throw new System.IO.IOException($@"Setting parameters failed: result={result}");
                }

                result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, SetFlowCtrlRequest, 0, 0, null, 0, UsbWriteTimeoutMillis);
                if (result != 0)
                {
                    throw new System.IO.IOException($@"Setting flow control failed: result={result}");
                }
            }
            /// <summary>
            /// Sends the encoded divisor as the request value and the index word as the request
            /// index, and throws on a nonzero result. Returns the rate the divisor actually yields,
            /// which can differ from Baudrate.
            /// </summary>
            private int SetBaudrate()
            {
                var baudRates = this.ConvertBaudrate(this.Baudrate);
                var actualBaudrate = baudRates[0];
                var index = baudRates[1];
                var value = baudRates[2];

                var result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, SetBaudrateRequest, (int)value, (int)index, null, 0, UsbWriteTimeoutMillis);
                if (result != 0)
                {
                    throw new System.IO.IOException($@"Setting baudrate failed: result={result}");
                }
                return (int)actualBaudrate;
            }

            private void StartUpdating()
            {
                ThreadPool.QueueUserWorkItem(o => this.UsbSerialListener());
            }
            private void StopUpdating()
            {
                this._continueUpdating = false;
            }

            /// <summary>
            /// Each pass does one blocking bulk read of up to 5 s, appends the payload to the ring
            /// buffer and raises MessageReceived. Any exception ends the loop and sets
            /// ConnectionLost, including a short or failed transfer, which ReadInternal throws for.
            /// </summary>
            private WaitCallback UsbSerialListener()
            {
                this._continueUpdating = true;
                while (this._continueUpdating == true)
                {
                    try
                    {
                        var count = this.ReadInternal(this._tempReadBuffer, UsbReadTimeoutMillis);
                        if (count > 0)
                        {
                            // When the write cursor reaches the read cursor, the read cursor moves
                            // on, so the oldest unread byte is dropped instead of the writer
                            // blocking.
                            lock (this._readBufferLock)
                            {
                                for (var i = 0; i < count; i++)
                                {
                                    this._readBuffer[this._readBufferWriteCursor] = this._tempReadBuffer[i];
                                    this._readBufferWriteCursor = (this._readBufferWriteCursor + 1) % this._readBuffer.Length;
                                    if (this._readBufferWriteCursor == this._readBufferReadCursor)
                                    {
                                        this._readBufferReadCursor = (this._readBufferReadCursor + 1) % this._readBuffer.Length;
                                    }
                                }
                            }


                            byte[] head = new byte[BaseUsbSerial.UsbSerialCommunicator.DefaultInternalReadBufferSize];
                            this.Read(head, 0);


                            this.MessageReceived?.Invoke(this, new EventArgs());
                        }
                    }
                    catch (System.Exception e)
                    {
                        Log.Debug(Tag, e.Message);
                        this.ConnectionState = ConnectionEventType.ConnectionLost;
                        break;
                    }
                }
                return null;
            }

            /// <summary>
            /// Copies unread ring bytes into dest from startIndex until the ring is empty or dest
            /// is full, advancing the read cursor as it goes. Returns the count copied, which is 0
            /// for an empty ring.
            /// </summary>
            private int Read(byte[] dest, int startIndex)
            {
                var count = 0;
                lock (this._readBufferLock)
                {
                    var position = startIndex;
                    while ((this._readBufferReadCursor != this._readBufferWriteCursor) && position < dest.Length)
                    {
                        dest[position] = this._readBuffer[this._readBufferReadCursor];
                        count++;
                        position++;
                        this._readBufferReadCursor = (this._readBufferReadCursor + 1) % this._readBuffer.Length;
                    }
                }
                return count;
            }

            /// <summary>
            /// Reads from endpoint 0 of interface 0 and returns only the payload bytes placed in
            /// dest. Because _enableAsyncReads is false, the bulk-transfer branch is the one that
            /// runs.
            /// </summary>
            private int ReadInternal(byte[] dest, int timeoutMillis)
            {
                var usbEndpoint = this._usbDevice.GetInterface(0).GetEndpoint(0);

                if (_enableAsyncReads)
                {
                    int amtToRead;
                    lock (this._internalReadBufferLock)
                    {
                        amtToRead = System.Math.Min(dest.Length, this._internalReadBuffer.Length);
                    }
                    var request = new UsbRequest();
                    request.Initialize(this._connection, usbEndpoint);
                    var byteBuffer = Java.Nio.ByteBuffer.Wrap(dest);
                    if (!request.Queue(byteBuffer, amtToRead))
                    {
                        throw new System.IO.IOException("Error queueing request.");
                    }

                    var response = this._connection.RequestWait();
                    if (response == null)
                    {
                        throw new System.IO.IOException("Null response");
                    }

                    var nread = byteBuffer.Position() - ModemStatusHeaderLength;
                    return (nread > 0) ? nread : 0;
                }
                else
                {
                    int amtToRead;
                    lock (this._internalReadBufferLock)
                    {
                        amtToRead = System.Math.Min(dest.Length, this._internalReadBuffer.Length);
                        var readAmt = this._connection.BulkTransfer(usbEndpoint, this._internalReadBuffer, amtToRead, timeoutMillis);
                        // A negative result, meaning error or timeout, or a result too short to
                        // hold the status header throws here, and UsbSerialListener turns that
                        // into ConnectionLost.
                        if (readAmt < ModemStatusHeaderLength)
                        {
                            throw new System.IO.IOException($@"Expected at least {ModemStatusHeaderLength} bytes.");
                        }
                        // Status bytes are stripped per max-size packet, so the count returned is
                        // below readAmt; for example, a 2-byte read returns 0.
                        return this.FilterStatusBytes(this._internalReadBuffer, dest, readAmt, usbEndpoint.MaxPacketSize);
                    }
                }
            }

            /// <summary>
            /// Sends one reset request per selected direction, then returns true; a nonzero result
            /// throws IOException instead.
            /// </summary>
            public bool PurgeHwBuffers(bool purgeReadBuffers, bool purgeWriteBuffers)
            {
                if (purgeReadBuffers)
                {
                    var result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, ResetRequest, ResetPurgeRx, 0, null, 0, UsbWriteTimeoutMillis);
                    if (result != 0)
                    {
                        throw new System.IO.IOException($@"Flushing Rx failed: result={result}");
                    }
                }
                if (purgeWriteBuffers)
                {
                    var result = this._connection.ControlTransfer((UsbAddressing)BaseUsbSerial.UsbSerialCommunicator.FtdiDeviceOutReqType, ResetRequest, ResetPurgeTx, 0, null, 0, UsbWriteTimeoutMillis);
                    if (result != 0)
                    {
                        throw new System.IO.IOException($@"Flushing Tx failed: result={result}");
                    }
                }
                return true;
            }
            public bool CancelConnect()
            {
                return this.Disconnect();
            }
            /// <summary>
            /// Opens the device, claims every interface, resets and configures the adapter, and
            /// only then marks it opened and starts the listener. Returns true or throws: an
            /// exception skips opened = true, so the finally block closes the connection before the
            /// exception propagates.
            /// </summary>
            public bool Connect()
            {
                var opened = false;

                try
                {
                    this.CreateConnection();
                    for (int i = 0; i < this._usbDevice.InterfaceCount; i++)
                    {
                        // Passing true forces the claim and detaches any kernel driver bound to
                        // the interface. A refused claim throws and aborts the connect.
                        if (this._connection.ClaimInterface(this._usbDevice.GetInterface(i), true))
                        {
                            Log.Debug(Tag, $@"claimInterface {i} SUCCESS.");
                        }
                        else
                        {
                            throw new System.IO.IOException($@"Error claiming interface {i}");
                        }
                    }
                    this.Reset();
                    this.SetParameters();
                    opened = true;
                }
                finally
                {
                    if (opened)
                    {
                        this.IsOpened = true;
                        this.StartUpdating();
                    }
                    else
                    {
                        this.CloseConnection();
                    }
                }

                return opened;
            }

            /// <summary>
            /// Writes to endpoint 1 of interface 0 in chunks of up to 16384 bytes, advancing by the
            /// count each transfer reports. For a 20000-byte message, the first transfer sends
            /// 16384 bytes straight from message; if all of them are written, the remaining 3616
            /// bytes are copied into _writeBuffer and sent next. A transfer reporting 0 or less
            /// sets ConnectionLost and abandons the rest.
            /// </summary>
            public void PushMessage(byte[] message)
            {
                var usbEndpoint = this._usbDevice.GetInterface(0).GetEndpoint(1);
                var offset = 0;

                while (offset < message.Length)
                {
                    int amtWritten;
                    int amtToWrite;

                    lock (this._writeBufferLock)
                    {
                        amtToWrite = System.Math.Min(message.Length - offset, this._writeBuffer.Length);

                        byte[] writeBuffer;
                        // Only the first chunk starts at index 0 of message, and the transfer
                        // reads from the start of its array, so later chunks are copied into
                        // _writeBuffer first.
                        if (offset == 0)
                        {
                            writeBuffer = message;
                        }
                        else
                        {
                            System.Array.Copy(message, offset, this._writeBuffer, 0, amtToWrite);
                            writeBuffer = this._writeBuffer;
                        }

                        amtWritten = this._connection.BulkTransfer(usbEndpoint, writeBuffer, amtToWrite, UsbWriteTimeoutMillis);
                    }

                    if (amtWritten <= 0)
                    {
                        this.ConnectionState = ConnectionEventType.ConnectionLost;
                        return;
                    }

                    Log.Debug(Tag, $@"Wrote amtWritten={amtWritten} attempted={amtToWrite}");
                    offset += amtWritten;
                }
            }
            /// <summary>
            /// Clears the listener flag, closes the connection under both buffer locks, and logs
            /// any close error instead of rethrowing it; always returns true. The listener sees the
            /// flag only after its current read returns.
            /// </summary>
            public bool Disconnect()
            {
                this.StopUpdating();
                try
                {
                    this.CloseConnection();
                }
                catch (System.Exception e)
                {
                    Log.Debug(Tag, e.Message);
                }

                this.IsOpened = false;
                return true;
            }
            /// <summary>
            /// Only logs and leaves the connection open, so Disconnect is what releases the device.
            /// </summary>
            public void Dispose()
            {
                Log.Debug(Tag, @"Disposed");
            }

            /// <summary>
            /// Removes the status header from each maxPacketSize packet and packs the payloads
            /// together in dest. With 64-byte packets and 130 bytes read, there are 3 packets:
            /// packets 0 and 1 copy 62 bytes each to dest offsets 0 and 62, the last holds 130 -
            /// 128 - 2 = 0 bytes and copies nothing, and the result is 130 - 3 * 2 = 124.
            /// </summary>
            private int FilterStatusBytes(byte[] src, byte[] dest, int totalBytesRead, int maxPacketSize)
            {
                int packetsCount = (totalBytesRead / maxPacketSize) + ((totalBytesRead % maxPacketSize == 0) ? 0 : 1);
                for (int packetIdx = 0; packetIdx < packetsCount; packetIdx++)
                {
                    var count = (packetIdx == (packetsCount - 1))
                        ? (totalBytesRead - packetIdx * maxPacketSize) - ModemStatusHeaderLength
                        : (maxPacketSize - ModemStatusHeaderLength);
                    if (count > 0)
                    {
                        System.Array.Copy(src, packetIdx * maxPacketSize + ModemStatusHeaderLength, dest, packetIdx * (maxPacketSize - ModemStatusHeaderLength), count);
                    }
                }
                return totalBytesRead - (packetsCount * 2);
            }

            /// <summary>
            /// Tries the divisor of 24,000,000 for the requested rate and the next one up, keeps
            /// whichever estimate is closer, and returns { actual rate, index word, value word }.
            /// For 38400, the divisor is 625 and the estimate is (24000000 + 312) / 625 = 38400, so
            /// the difference is 0 and the loop stops. Then 625 &gt;&gt; 3 = 78, the low bits 1 map
            /// to code 3, 3 &lt;&lt; 14 = 49152, the value is 49230, and with TypeR the index is
            /// 49230 &gt;&gt; 16 = 0. A Baudrate of 0 throws DivideByZeroException on the first
            /// line.
            /// </summary>
            private long[] ConvertBaudrate(int baudrate)
            {
                var divisor = 24000000 / baudrate;
                int bestDivisor = 0;
                long bestBaud = 0;
                long bestBaudDiff = 0;
                // Maps the divisor's low three bits, its fraction in eighths, to the code placed
                // at bit 14 of the value.
                int[] fracCode = new[] { 0, 3, 2, 4, 1, 5, 6, 7 };

                for (var i = 0; i < 2; i++)
                {
                    int tryDivisor = divisor + i;
                    int baudEstimate;
                    int baudDiff;

                    // Clamps the trial divisor to the range the device type accepts before its
                    // rate is estimated.
                    if (tryDivisor <= 8)
                    {
                        tryDivisor = 8;
                    }
                    else if (this._deviceType != DeviceType.TypeAM && tryDivisor < 12)
                    {
                        tryDivisor = 12;
                    }
                    else if (divisor < 16)
                    {
                        tryDivisor = 16;
                    }
                    else if (this._deviceType != DeviceType.TypeAM && tryDivisor > 0x1FFFF)
                    {
                        tryDivisor = 0x1FFFF;
                    }

                    // Adding half the divisor before dividing rounds the estimate to the nearest
                    // whole rate.
                    baudEstimate = (24000000 + (tryDivisor / 2)) / tryDivisor;
                    if (baudEstimate < baudrate)
                    {
                        baudDiff = baudrate - baudEstimate;
                    }
                    else
                    {
                        baudDiff = baudEstimate - baudrate;
                    }
                    if (i == 0 || baudDiff < bestBaudDiff)
                    {
                        bestDivisor = tryDivisor;
                        bestBaud = baudEstimate;
                        bestBaudDiff = baudDiff;
                        if (baudDiff == 0)
                        {
                            break;
                        }
                    }
                }
                var value = bestDivisor >> 3;
                value |= fracCode[bestDivisor & 7] << 14;
                if (value == 1)
                {
                    value = 0;
                }
                else if (value == 0x4001)
                {
                    value = 1;
                }
                // Only the low 16 bits travel in the value word; for TypeR, the bits from 16 up
                // become the index.
                long encodedDivisor = value & 0xFFFF;

                long index;
                if (this._deviceType == DeviceType.Type2232C || this._deviceType == DeviceType.Type2232H || this._deviceType == DeviceType.Type4232H)
                {
                    index = (value >> 8) & 0xFFFF;
                    index &= 0xFF00;
                    index |= 0;
                }
                else
                {
                    index = (value >> 16) & 0xFFFF;
                }
                return new[] { bestBaud, index, encodedDivisor };
            }
        }
        /// <summary>
        /// Reports a device only for the permission action, with permission granted and a device
        /// extra present; denials and attach or detach broadcasts are ignored.
        /// </summary>
        class UsbSerialDeviceBroadcastReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                var action = intent.Action;
                var usbDevice = (UsbDevice)intent.GetParcelableExtra(UsbManager.ExtraDevice);
                if (action.Equals(this._actionUsbSerialPermission) && intent.GetBooleanExtra(UsbManager.ExtraPermissionGranted, false) && (usbDevice != null))
                {
                    this.Found(usbDevice);
                }
            }

            protected internal UsbSerialDeviceBroadcastReceiver(string actionUsbSerialPermission, Action<UsbDevice> found)
            {
                this.Found = found;
                this._actionUsbSerialPermission = actionUsbSerialPermission;
            }

            private readonly Action<UsbDevice> Found;

            private string _actionUsbSerialPermission;
        }
        private UsbManager _usbManager;

        private UsbSerialDeviceBroadcastReceiver _usbSerialDeviceBroadcastReceiver;

        private PendingIntent _pendingIntent;

        private UsbDevice _usbDevice;

        /// <summary>
        /// Written by the caller's thread and by Discovering's pool thread, which also reads it as
        /// its loop condition.
        /// </summary>
        private bool _continueDiscover;

        private bool _receiverRegistered;

        private Context _context;

        /// <summary>
        /// Assigned only by Connect, replaced on every Connect, and kept after Disconnect.
        /// </summary>
        private UsbSerialCommunicator _comm;
        private static readonly string ActionUsbSerialPermission = "melterex.droid.action.USB_SERIAL_PERMISSION";

    }
}
