/*
 * Connects to one Bluetooth device over an RFCOMM socket and turns its byte stream into a queue
 * that readers poll. Connect tries an insecure SPP socket three times, then falls back to a socket
 * created through JNI. ConnectSocket opens the streams and starts ListenerThread, which appends
 * each chunk to ReceivrBytes under _lockAcces and calls the registered data handlers. ReadByte and
 * ReadLine poll that queue in 1 ms steps against Readtimeout, PushMessage writes straight to the
 * output stream, and connection changes go out through ConnectionChanged.
 */
using Android.Bluetooth;
using Android.Runtime;
using Android.Util;
using Java.IO;
using Java.Lang;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Thread = System.Threading.Thread;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    ///     「ブルートゥース」通信クラス
    /// </summary>
    public class BaseBluetoothCommunicator : IDisposable, Brimeto.Ssi.Connection.ICommunicator
    {
        /// <summary>
        /// Taken once per instance from the default adapter; used to resolve the address and to
        /// cancel discovery.
        /// </summary>
        private readonly BluetoothAdapter _bluetoothAdapter = BluetoothAdapter.DefaultAdapter;

        private const string LogTag = "BluetoothCommunication";

        private static readonly UUID BaseUuid = UUID.FromString("00000000-0000-1000-8000-00805F9B34FB");
        /// <summary>
        /// The Serial Port Profile service UUID, used for the insecure RFCOMM attempts.
        /// </summary>
        private static readonly UUID SppUuid = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        /// <summary>
        /// True tells the listener loop to stop, and keeps failures during a deliberate disconnect
        /// from being reported as ConnectionLost.
        /// </summary>
        private bool _blueToothListenerThreadCanceled;
        private Thread _blueToothListenerThread;

        /// <summary>
        /// Created in Initalize, it guards ReceivrBytes between the listener thread and readers; it
        /// stays null when a constructor returned early.
        /// </summary>
        private object _lockAcces;

        public readonly int ReadSize = 4096;

        public readonly int WriteSize = 2048;

        /// <summary>
        /// Counted in 1 ms sleeps by ReadByte and ReadLine; -1 waits without limit and 0 does not
        /// wait.
        /// </summary>
        private int m_Readtimeout = 500;

        /// <summary>
        /// Set only by CancelConnect and never cleared, so every later ConnectSocket on this
        /// instance fails at once.
        /// </summary>
        private bool _cancelled;

        /// <summary>
        /// Called in order on the listener thread after each chunk arrives; AddDataReceivedList
        /// keeps it free of duplicates.
        /// </summary>
        private List<SerialDataReceivedEventHandler> m_MessageReceivedList = new List<SerialDataReceivedEventHandler>();

        /// <summary>
        ///     「ブルートゥース」通信[BluetoothCommunication]クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="macAddress">Macアドレス</param>
        public BaseBluetoothCommunicator(string macAddress)
        {
            if (string.IsNullOrEmpty(macAddress))
            {
                // With no address nothing is initialised: the device, queue, NewLine and lock stay
                // null. Each Connect attempt then throws inside its try, so Connect returns false.
                return;
            }
            BluetoothDevice = _bluetoothAdapter.GetRemoteDevice(macAddress);
            m_MessageReceivedList.Clear();
            Initalize();
        }

        /// <summary>
        ///     「ブルートゥース」通信[BluetoothCommunication]クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="device">「ブルートゥース」デバイス</param>
        public BaseBluetoothCommunicator(BluetoothDevice device)
        {
            if (device == null)
            {
                return;
            }
            BluetoothDevice = device;
            Initalize();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initalize()
        {
            // Sets the defaults later code relies on: a CRLF line end, a 500 ms timeout, a fresh
            // lock and an empty receive queue.
            NewLine = "\r\n";
            m_Readtimeout = 500;
            IsConnected = false;
            _lockAcces = new object();
            ReceivrBytes = new Queue<byte>();
        }

        /// <summary>
        /// デバイス
        /// </summary>
        private BluetoothDevice BluetoothDevice { get; set; }

        /// <summary>
        /// ソケット
        /// </summary>
        private BluetoothSocket BluetoothSocket { get; set; }

        /// <summary>
        /// 入力軸
        /// </summary>
        private System.IO.Stream InputStream { get; set; }

        /// <summary>
        /// 出力軸
        /// </summary>
        private System.IO.Stream OutputStream { get; set; }

        /// <summary>
        /// 接続状況
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// 接続終了フラグ
        /// </summary>
        public bool IsConnectFinshed { get; private set; }

        /// <summary>
        /// 受信文字列のEOL文字
        /// </summary>
        public string NewLine { get; set; }

        /// <summary>
        /// 相手先からの読込みタイムアウト
        /// </summary>
        public int Readtimeout
        {
            get { return m_Readtimeout; }
            set
            {
                // Values below -1 are ignored, so the setting stays -1, 0 or a positive
                // millisecond count.
                if (value < -1)
                {
                    return;
                }
                m_Readtimeout = value;
            }
        }

        /// <summary>
        /// 受信データ
        /// </summary>
        public Queue<byte> ReceivrBytes { get; private set; }

        /// <summary>
        /// 接続処理
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            Log.Debug(LogTag, "Connect");
            // 接続中フラグに変更
            IsConnectFinshed = false;

            // Up to three insecure attempts with a 1 s pause after each failure, so the fallback
            // starts about 3 s plus the attempt times later.
            for (var i = 0; i < 3; i++)
            {
                if (ConnectInsecure())
                {
                    // 接続終了フラグに変更
                    IsConnectFinshed = true;
                    SetConnectionEvent(ConnectionEventType.Connected);
                    return true;
                }
                Thread.Sleep(1000);
            }

            // Fallback: a socket from createRfcommSocket called through JNI; an exception from
            // either call only logs and leaves the result false.
            var isSuccess = false;
            try
            {
                CreateRfCommSocket();
                isSuccess = ConnectSocket();
            }
            catch (System.Exception err)
            {
                // 接続終了フラグに変更
                IsConnectFinshed = true;
                Log.Error(LogTag, err.Message);
            }

            // 接続終了フラグに変更
            IsConnectFinshed = true;
            // The event is raised only when the fallback connected, as on the insecure path.
            if (isSuccess)
            {
                SetConnectionEvent(ConnectionEventType.Connected);
            }
            // IsConnectFinshed is true on both return paths, which Open's wait loop depends on.
            return isSuccess;
        }

        /// <summary>
        /// Rfcommソケットの作成
        /// </summary>
        private bool ConnectInsecure()
        {
            var isSuccess = false;
            try
            {
                // Each attempt creates a new insecure socket for the SPP UUID; an exception from
                // creation, cancelling discovery or connecting only logs and yields false.
                BluetoothSocket = BluetoothDevice.CreateInsecureRfcommSocketToServiceRecord(SppUuid);
                _bluetoothAdapter.CancelDiscovery();
                isSuccess = ConnectSocket();
            }
            catch (IOException err)
            {
                Log.Error(LogTag, err.Message);
            }
            catch (System.Exception err)
            {
                Log.Error(LogTag, err.Message);
            }
            return isSuccess;
        }

        /// <summary>
        /// ソケットに接続
        /// </summary>
        /// <returns>True:正常終了、False:異常終了</returns>
        private bool ConnectSocket()
        {
            // A cancelled instance never connects again, whichever Connect path called this.
            if (_cancelled == true)
            {
                Log.Debug(LogTag, "Connection Aborted");
                return false;
            }
            Log.Debug(LogTag, "ConnectSocket");
            try
            {
                // Blocks until the link is up or throws; on any exception false is returned with
                // the socket assigned but the streams unchanged.
                BluetoothSocket.Connect();
                InputStream = BluetoothSocket.InputStream;
                OutputStream = BluetoothSocket.OutputStream;
                // Set before the thread starts, because the listener exits on its first pass when
                // IsConnected is false.
                IsConnected = true;
                // The cancel flag must be false when the thread starts, or its loop ends on the
                // first check.
                _blueToothListenerThreadCanceled = true;
                _blueToothListenerThread = new Thread(ListenerThread);
                _blueToothListenerThreadCanceled = false;
                _blueToothListenerThread.Start();
                Log.Debug(LogTag, "_blueToothListenerThread.Start()");
            }
            catch
            {
                Log.Debug(LogTag, "ConnectSocket Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rfcommソケットの作成
        /// </summary>
        private void CreateRfCommSocket()
        {
            // createRfcommSocket(int) is looked up through JNI by name and signature, then called
            // with 1 as its channel argument.
            var createRfCommSocketId = JNIEnv.GetMethodID(BluetoothDevice.Class.Handle, "createRfcommSocket", "(I)Landroid/bluetooth/BluetoothSocket;");
            var e = JNIEnv.CallObjectMethod(BluetoothDevice.Handle, createRfCommSocketId, new[] { new JValue(1) });
            // TransferLocalRef hands the JNI local reference over to the managed wrapper.
            BluetoothSocket = Java.Lang.Object.GetObject<BluetoothSocket>(e, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Listenerスレッド
        /// </summary>
        private void ListenerThread()
        {
            // 読込みバッファーサイズ
            var bufSize = ReadSize;

            // One buffer is reused for every read; its bytes are copied into the queue before the
            // next read.
            var buffer = new byte[bufSize];
            Log.Debug(LogTag, "Listener Thread started.");
            // Ends on the cancel flag, a requested abort, a lost connection, end of stream or an
            // unexpected exception.
            while (_blueToothListenerThreadCanceled == false)
            {
                // Stateが、AbortRequestedなら、処理を抜ける
                var isStatus = (_blueToothListenerThread.ThreadState == ThreadState.AbortRequested);
                if (isStatus == true)
                {
                    break;
                }
                try
                {
                    // ※多分切断処理時に時々Nullになっている可能性があるので、念の為にNullチェックを入れる
                    if (IsConnected == false || InputStream == null)
                    {
                        break;
                    }
                    // Blocks until at least one byte arrives, the stream reports its end with -1,
                    // or the read throws.
                    var byteCount = InputStream.Read(buffer, 0, bufSize);
                    if (byteCount == -1)
                    {
                        Log.Debug(LogTag, "InputStream.read = -1");
                        // During a deliberate disconnect the cancel flag is already set, so no
                        // ConnectionLost is raised.
                        if (_blueToothListenerThreadCanceled == false)
                        {
                            SetConnectionEvent(ConnectionEventType.ConnectionLost);
                            IsConnected = false;
                        }
                        break;
                    }

                    Log.Debug(LogTag, "Read:Length=" + byteCount);
                    // Bytes are queued in arrival order under the same lock that readers take when
                    // dequeuing or copying the queue.
                    lock (_lockAcces)
                    {
                        for (var j = 0; j < byteCount; j++)
                        {
                            ReceivrBytes.Enqueue(buffer[j]);
                        }
                    }

                    // 受信イベントが登録されていないのならば次の受信へ
                    if (m_MessageReceivedList.Count == 0)
                    {
                        continue;
                    }
                    try
                    {
                        Log.Debug(LogTag, "MessageReceived Event!!");

                        // Handlers run on this listener thread with null event args, so each must
                        // read the data from the queue itself. A throwing handler skips the rest
                        // for this chunk but does not stop the loop.
                        foreach (var method in m_MessageReceivedList)
                        {
                            method(this, null);
                        }
                    }
                    catch (System.Exception err)
                    {
                        System.Console.WriteLine(err.StackTrace);
                        Log.Debug(LogTag, err.Message);
                    }
                }
                catch (IOException err)
                {
                    // An IOException does not break the loop. IsConnected is cleared when not
                    // cancelling, and the next pass exits at its IsConnected check.
                    if (err.Message != null)
                    {
                        Log.Debug(LogTag, err.Message);
                    }
                    if (_blueToothListenerThreadCanceled == false)
                    {
                        if (err.StackTrace != null)
                        {
                            System.Console.WriteLine(err.StackTrace);
                        }
                        SetConnectionEvent(ConnectionEventType.ConnectionLost);
                        IsConnected = false;
                    }
                }
                catch (System.Exception err)
                {
                    if (err.Message != null)
                    {
                        Log.Debug(LogTag, err.Message);
                    }
                    if (_blueToothListenerThreadCanceled == false)
                    {
                        if (err.StackTrace != null)
                        {
                            System.Console.WriteLine(err.StackTrace);
                        }
                        SetConnectionEvent(ConnectionEventType.ConnectionLost);
                        IsConnected = false;
                    }
                    break;
                }
            }
            Log.Debug(LogTag, "Listener loop exited.");
        }

        /// <summary>
        /// 処理キャンセル
        /// </summary>
        /// <returns></returns>
        public bool CancelConnect()
        {
            // Sets a permanent cancel before disconnecting, so this instance cannot connect again.
            _cancelled = true;
            return Disconnect();
        }

        /// <summary>
        /// 通信切断
        /// </summary>
        public bool Disconnect()
        {
            var isSuccess = false;
            // Set first so the listener, woken by the closing streams, stops without raising
            // ConnectionLost.
            _blueToothListenerThreadCanceled = true;

            // The input stream, output stream and socket are each closed in their own try, so one
            // failure does not skip the rest.
            if (BluetoothSocket != null)
            {
                if (InputStream != null)
                {
                    try
                    {
                        InputStream.Close();
                    }
                    catch (System.Exception err)
                    {
                        Log.Debug(LogTag, "Inputstream close:" + err.Message);
                    }// Close the input stream
                    Log.Debug(LogTag, "Inputstream closed");
                    InputStream = null;
                }
                if (OutputStream != null)
                {
                    try
                    {
                        OutputStream.Close();
                    }
                    catch (System.Exception err)
                    {
                        Log.Debug(LogTag, "Outputstream close:" + err.Message);
                    } // Close the output stream
                    Log.Debug(LogTag, "Outputstream closed");
                    OutputStream = null;
                }
                if (BluetoothSocket != null)
                {
                    try
                    {
                        BluetoothSocket.Close();
                    }
                    catch (System.Exception err)
                    {
                        Log.Debug(LogTag, "Bluetoothsocket close:" + err.Message);
                    } // Close the socket
                    Log.Debug(LogTag, "Bluetoothsocket closed");
                    BluetoothSocket = null;
                }
            }

            // If no listener was ever started the field is null, so Join throws and false is
            // returned; the finally block still resets state.
            try
            {
                // Join the listener thread for 3000ms
                _blueToothListenerThread.Join(3000);

                // Join(3000) returns after at most 3 s even if the listener is still running; the
                // field is cleared and true returned either way.
                Log.Debug(LogTag, "Listener thread terminated");
                _blueToothListenerThread = null;
                isSuccess = true;
            }
            catch (System.Exception err)
            {
                Log.Error(LogTag, err.Message);
            }
            finally
            {
                // The queue is emptied under the lock; both stay in place so the instance can
                // connect and read again.
                if (_lockAcces != null)
                {
                    lock (_lockAcces)
                    {
                        if (ReceivrBytes != null)
                        {
                            ReceivrBytes.Clear();
                        }
                    }
                }
                // Every call, whether or not anything was connected, clears the data handlers and
                // raises Disconected.
                IsConnected = false;
                m_MessageReceivedList.Clear();
                SetConnectionEvent(ConnectionEventType.Disconected);
            }

            return isSuccess;
        }

        /// <summary>
        /// インスタンス終了
        /// </summary>
        public void Dispose()
        {
            // Only logs; it does not disconnect or close the socket.
            Log.Debug(LogTag, "Disposed");
        }

        /// <summary>
        /// データ送信
        /// </summary>
        /// <param name="message">送信データ</param>
        public void PushMessage(byte[] message)
        {
            // Not connected means an IOException for the caller; once connected, write errors are
            // not thrown but reported as ConnectionLost.
            if (!IsConnected)
            {
                throw new IOException();
            }
            try
            {
                // With no socket or stream the message is dropped without any report.
                if (BluetoothSocket != null && OutputStream != null)
                {
                    OutputStream.Write(message, 0, message.Length);
                    OutputStream.Flush();
                }
            }
            catch (IOException err)
            {
                if (err.Message != null)
                {
                    Log.Debug(LogTag, err.Message);
                }
                if (_blueToothListenerThreadCanceled == false)
                {
                    if (err.StackTrace != null)
                    {
                        System.Console.WriteLine(err.StackTrace);
                    }
                    SetConnectionEvent(ConnectionEventType.ConnectionLost);
                    IsConnected = false;
                }
            }
            catch (System.Exception err)
            {
                if (err.Message != null)
                {
                    Log.Debug(LogTag, err.Message);
                }
                if (_blueToothListenerThreadCanceled == false)
                {
                    if (err.StackTrace != null)
                    {
                        System.Console.WriteLine(err.StackTrace);
                    }
                    SetConnectionEvent(ConnectionEventType.ConnectionLost);
                    IsConnected = false;
                }
            }

        }

        /// <summary>
        /// データ送信
        /// </summary>
        /// <param name="buffer">送信データ</param>
        /// <param name="offset">送信データオフセット</param>
        /// <param name="count">送信データレンジ</param>
        public void PushMessage(byte[] buffer, int offset, int count)
        {
            if (!IsConnected)
            {
                throw new IOException();
            }
            // Negative or over-length arguments make the call return without sending or reporting
            // anything.
            if (offset < 0 || offset > buffer.Length || count < 0 || count > buffer.Length)
            {
                return;
            }

            try
            {
                if (BluetoothSocket != null && OutputStream != null)
                {
                    OutputStream.Write(buffer, offset, count);
                    OutputStream.Flush();
                }
            }
            catch (IOException err)
            {
                if (err.Message != null)
                {
                    Log.Debug(LogTag, err.Message);
                }

                if (_blueToothListenerThreadCanceled == false)
                {
                    if (err.StackTrace != null)
                    {
                        System.Console.WriteLine(err.StackTrace);
                    }
                    SetConnectionEvent(ConnectionEventType.ConnectionLost);
                    IsConnected = false;
                }
            }
            catch (System.Exception err)
            {
                if (err.Message != null)
                {
                    Log.Debug(LogTag, err.Message);
                }
                if (_blueToothListenerThreadCanceled == false)
                {
                    if (err.StackTrace != null)
                    {
                        System.Console.WriteLine(err.StackTrace);
                    }
                    SetConnectionEvent(ConnectionEventType.ConnectionLost);
                    IsConnected = false;
                }
            }
        }

        /// <summary>
        /// 「ブルートゥース」ポート入力バッファーからバイトを同期的に読み取ります。
        /// </summary>
        /// <returns>[BaseBluetooth]クラスからの読込みデータ</returns>
        public int ReadByte()
        {
            Log.Debug(LogTag, "ReadByte");

            if (!IsConnected)
            {
                // Throws as soon as the connection is down, even when received bytes are still
                // queued.
                throw new IOException();
            }

            var count = 0;
            // Polls about once per millisecond: with Readtimeout 500, count reaches 501 before the
            // TimeoutException, so the wait lasts at least half a second.
            while (ReceivrBytes.Count == 0)
            {
                if (Readtimeout == 0)
                {
                    // With Readtimeout 0 an empty queue returns 0 at once, the same value as a
                    // received 0 byte.
                    break;
                }
                if (Readtimeout != -1 && count > Readtimeout)
                {
                    Log.Debug(LogTag, "ReadByte Timeout!!");
                    throw new TimeoutException();
                }
                System.Threading.Thread.Sleep(1);
                count++;
            }
            int res;
            // Dequeuing under the lock keeps it from overlapping the listener's Enqueue.
            if (ReceivrBytes != null && ReceivrBytes.Count != 0)
            {
                lock (_lockAcces)
                {
                    res = ReceivrBytes.Dequeue();
                }
            }
            else
            {
                return 0;
            }
            return res;
        }

        /// <summary>
        /// 「ブルートゥース」ポート入力バッファーに新しい行末文字が表示されるまで入力バッファーの 1 行を同期的に読み取ります
        /// </summary>
        /// <returns>受信データ</returns>
        public string ReadLine()
        {
            if (!IsConnected)
            {
                throw new IOException();
            }

            // 読み込みデータから、行末データを検索
            // 行末が見つからないならば指定のタイム秒待ち続ける
            var que = new Queue<byte>(ReceivrBytes.ToArray());
            var count = 0;
            while (CheckNewLine(que) == false)
            {
                if (Readtimeout == 0)
                {
                    // Readtimeout 0 gives an empty string when no full line is queued yet, leaving
                    // the bytes in place.
                    return string.Empty;
                }
                if (Readtimeout != -1 && count > Readtimeout)
                {
                    Log.Debug(LogTag, "ReadLine Timeout!!");
                    throw new TimeoutException();
                }

                System.Threading.Thread.Sleep(1);
                count++;

                // 最新データを受信バッファから取得
                lock (_lockAcces)
                {
                    que = null;
                    // The copy is refreshed after each 1 ms sleep so that newly received bytes are
                    // searched too.
                    que = new Queue<byte>(ReceivrBytes.ToArray());
                }

                // カーポデータの場合、0x15のみを受信したまま200回確認したら、そのキャラクタを返却する
                if ((count == 200) && (que != null) && (que.Count == 1))
                {
                    var buf = que.Peek();
                    if (buf == 0x15)
                    {
                        return System.Text.Encoding.ASCII.GetString(new byte[] { buf });
                    }
                }
            }

            // Consumes the live queue up to the line end; bytes received after it stay queued for
            // the next call.
            return ReadLineCore(ReceivrBytes, NewLine);
        }

        /// <summary>
        /// 入力バッファー内の末尾改行チェック
        /// </summary>
        /// <param name="que">スタック</param>
        /// <returns>判定結果</returns>
        private bool CheckNewLine(Queue<byte> que)
        {
            if (que.Count == 0)
            {
                return false;
            }

            var newLines = Encoding.GetEncoding("shift_jis").GetBytes(NewLine);
            if (newLines.Length == 0)
            {
                // An empty NewLine never matches, so ReadLine can then end only by timeout or
                // through the single-byte case.
                return false;
            }

            var newLineCnt = 0;
            var newLineChar = newLines[0];
            // Matches the line-end bytes in order but lets other bytes sit between them: with
            // "\r\n", the bytes A, CR, B, LF already count as a line end.
            while (que.Count != 0)
            {
                if (que.Dequeue() != newLineChar)
                {
                    continue;
                }
                newLineCnt++;
                if (newLineCnt == newLines.Length)
                {
                    return true;
                }
                newLineChar = newLines[newLineCnt];
            }
            return false;
        }

        /// <summary>
        /// 末尾改行判定から、戻り値準備まで
        /// </summary>
        /// <param name="receivedBytes">入力バッファー</param>
        /// <param name="anewLine">改行</param>
        /// <returns>受信データ</returns>
        private string ReadLineCore(Queue<byte> receivedBytes, string anewLine)
        {
            var newLines = Encoding.GetEncoding("shift_jis").GetBytes(anewLine);
            if (newLines.Length == 0)
            {
                return null;
            }
            var newLineCnt = 0;
            var newLineChar = newLines[0];
            var dataCollect = new List<byte>();
            // Dequeues until every line-end byte has been seen. A byte equal to the next expected
            // line-end byte is dropped and all others are kept: A, B, CR, LF, C returns "AB" and
            // leaves C queued.
            while (receivedBytes.Count != 0)
            {
                byte data;
                lock (_lockAcces)
                {
                    data = receivedBytes.Dequeue();
                }
                if (data == newLineChar)
                {
                    newLineCnt++;
                    if (newLineCnt == newLines.Length)
                    {
                        break;
                    }
                    newLineChar = newLines[newLineCnt];
                }
                else
                {
                    dataCollect.Add(data);
                }
            }
            // A line with no content yields null rather than an empty string.
            if (dataCollect.Count == 0)
            {
                Log.Debug(LogTag, "ReadLine: null");
                return null;
            }
            // The collected bytes are decoded as Shift_JIS, the same encoding used to find the
            // line end.
            return Encoding.GetEncoding("shift_jis").GetString(dataCollect.ToArray());
        }

        /// <summary>
        /// 受信バッファリかがの先頭の1バイトを返却
        /// </summary>
        /// <returns>受信先頭データ</returns>
        public int DataPeek()
        {
            if (ReceivrBytes != null)
            {
                // An empty queue and a queued 0 byte both return 0; the queue is read without
                // taking the lock.
                return ReceivrBytes.Count == 0 ? 0 : ReceivrBytes.Peek();
            }
            return 0;
        }

        /// <summary>
        /// 受信バッファーデータフラッシュ
        /// </summary>
        public void FlushInBuffer()
        {
            Log.Debug(LogTag, "FlushInBuffer");
            if (InputStream != null)
                InputStream.Flush();

            // Clearing under the lock keeps the listener from adding during the clear; bytes it
            // reads afterwards still arrive.
            lock (_lockAcces)
            {
                ReceivrBytes.Clear();
                Log.Debug(LogTag, "_receivedBytes.Clear Count:" + ReceivrBytes.Count);
            }
        }

        /// <summary>
        /// 送信バッファーデータフラッシュ
        /// </summary>
        public void FlushOutBuffer()
        {
            Log.Debug(LogTag, "FlushOutBuffer");

            // PushMessage already flushes after every write, so this only flushes again.
            if (OutputStream != null)
                OutputStream.Flush();
        }

        /// <summary>
        /// イベントの追加
        /// </summary>
        /// <param name="value">追加イベント</param>
        public bool AddDataReceivedList(SerialDataReceivedEventHandler value)
        {
            // Ignores null and handlers already listed, and returns false whether or not the
            // handler was added.
            if (value != null)
            {
                var index = 0;
                if (!FindDataReceivedHandler(value, ref index))
                {
                    m_MessageReceivedList.Add(value);
                }
            }
            return false;
        }

        /// <summary>
        /// 登録されている検索処理
        /// </summary>
        /// <param name="value">フラグ</param>
        /// <param name="index">順番</param>
        /// <returns>検索結果</returns>
        private bool FindDataReceivedHandler(SerialDataReceivedEventHandler value, ref int index)
        {
            if (value != null)
            {
                // 順番に、データを探して
                for (index = 0; index < m_MessageReceivedList.Count; index++)
                {
                    // Delegates compare by target and method, so an equal handler added again is
                    // found here.
                    if (m_MessageReceivedList[index] == value)
                    {
                        return true;
                    }
                }
            }
            // On a miss the index is -1, which the range check in RemoveDataReceivedList rejects.
            index = -1;
            return false;
        }

        /// <summary>
        /// イベントの削除
        /// </summary>
        /// <param name="value">削除イベント</param>
        /// <returns>削除結果</returns>
        public bool RemoveDataReceivedList(SerialDataReceivedEventHandler value)
        {
            if (value != null)
            {
                var index = 0;
                if (FindDataReceivedHandler(value, ref index))
                {
                    if (0 <= index && index < m_MessageReceivedList.Count)
                    {
                        // Only the first match is removed; since Add keeps duplicates out, there
                        // is at most one.
                        m_MessageReceivedList.RemoveAt(index);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 接続状況
        /// </summary>
        public event ConnectionEventHandler ConnectionChanged;

        /// <summary>
        /// 接続状況を返却
        /// </summary>
        /// <param name="value">接続状況</param>
        private void SetConnectionEvent(ConnectionEventType value)
        {
            // Handlers run synchronously on the calling thread, which is the listener thread for
            // connection losses it detects.
            if (ConnectionChanged != null)
            {
                ConnectionChanged.Invoke(this, new ConnectionEventArgs(value));
            }
        }
    }
}
