/*
 * Wraps a BaseBluetoothCommunicator behind a serial-port-like API of properties, reads, writes and
 * events. Most members first check whether a communicator exists and, if not, do nothing or return
 * a default such as false, 0, -1, "\r\n" or null. The constructor taking an address creates the
 * communicator and stores the address in a static field that the parameterless constructor reuses,
 * so instances share the last address given. Open connects and waits for the attempt to finish;
 * Disconnect drops the communicator for good, so connecting again needs a new instance.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.IO.Ports;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    ///     「ブルートゥース」通信クラス
    /// </summary>
    public class BaseBluetooth
    {
        /// <summary>
        /// Null when no address was given or after Disconnect; the members that forward to it test
        /// it before use.
        /// </summary>
        private BaseBluetoothCommunicator m_BaseBluetoothCommunicator;
        /// <summary>
        /// Read only by WriteEx, where true makes a failed write disconnect and return false.
        /// </summary>
        private bool m_WriteRetry = true;
        /// <summary>
        /// Static, so it is shared by every instance; only the constructor given a non-empty
        /// address sets it.
        /// </summary>
        private static string m_MacAddress;
        private int m_BaudRate = 9600;

        /// <summary>
        ///     「ブルートゥース」[BaseBluetooth]クラスの
        ///     新しいインスタンスを初期化します。
        /// </summary>
        public BaseBluetooth()
        {
            // Reuses the last non-empty address passed to the other constructor; if there is none
            // yet, this instance has no communicator.
            if (!string.IsNullOrEmpty(m_MacAddress))
            {
                m_BaseBluetoothCommunicator = new BaseBluetoothCommunicator(m_MacAddress);
            }
        }

        /// <summary>
        ///     「ブルートゥース」[BaseBluetooth]クラスの
        ///     新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="macAddress">相手先のMacアドレス</param>
        public BaseBluetooth(string macAddress)
        {
            if (string.IsNullOrEmpty(macAddress))
            {
                // An empty address leaves both the communicator and the shared static address
                // untouched.
                return;
            }
            m_BaseBluetoothCommunicator = new BaseBluetoothCommunicator(macAddress);
            m_MacAddress = macAddress;
        }

        /// <summary>
        ///     接続状況を取得します。
        /// </summary>
        public bool IsConnection
        {
            get
            {
                if (m_BaseBluetoothCommunicator == null) return false;
                return m_BaseBluetoothCommunicator.IsConnected;
            }
        }

        /// <summary>
        /// 書き込みエラー時に再接続を行うか
        /// </summary>
        public bool WriteRetry
        {
            set { m_WriteRetry = value; }
        }

        /// <summary>
        /// 行末文字列を取得または設定します
        /// </summary>
        public string NewLine
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    return m_BaseBluetoothCommunicator.NewLine;
                }
                // Without a communicator "\r\n" is reported, but a value set then is discarded,
                // not remembered for later.
                return "\r\n";
            }
            set
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.NewLine = value;
                }
            }
        }

        /// <summary>
        /// 相手先からの読込みタイムアウトを取得または設定(ms)
        /// </summary>
        public int ReadTimeout
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    return m_BaseBluetoothCommunicator.Readtimeout;
                }
                // -1 is reported when there is no communicator; the communicator treats -1 as
                // waiting without limit.
                return -1;
            }
            set
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.Readtimeout = value;
                }
            }
        }

        /// <summary>
        /// ボーレート（ビット/秒）を取得または設定します。
        /// </summary>
        public int BaudRate
        {
            get { return m_BaudRate; }
            set
            {
                // Negative values are ignored; the rate is kept only in this class and is not
                // passed to the communicator.
                if (value < 0)
                {
                    return;
                }
                m_BaudRate = value;
            }
        }

        /// <summary>
        /// 読み込む予定のデータ バイト数を取得します。
        /// getのみ
        /// </summary>
        public int BytesToRead
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    // Counts bytes the listener thread has queued that no read has consumed yet.
                    return m_BaseBluetoothCommunicator.ReceivrBytes.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// ハンドシェークを取得します。 getのみ
        /// ※None固定
        /// </summary>
        public Handshake Handshake
        {
            // Always None; there is no handshake setting to change.
            get { return Handshake.None; }
        }

        /// <summary>
        /// 読み込みバッファーのサイズ取得します。getのみ
        /// </summary>
        public int ReadBufferSize
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    // ReadSize is the chunk size the communicator's listener thread reads at a
                    // time.
                    return m_BaseBluetoothCommunicator.ReadSize;
                }
                return 0;
            }
        }

        /// <summary>
        /// 書き込みバッファーのサイズ取得します。getのみ
        /// </summary>
        public int WriteBufferSize
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    return m_BaseBluetoothCommunicator.WriteSize;
                }
                return 0;
            }
        }

        /// <summary>
        /// 「ブルートゥース」ポートが開いているかどうか取得します。 getのみ
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    return m_BaseBluetoothCommunicator.IsConnected;
                }
                return false;
            }
        }

        /// <summary>
        /// シリアル ポートからデータを受信したときに発生します。
        /// </summary>
        public event SerialDataReceivedEventHandler DataReceived
        {
            add
            {
                // Handlers added before a communicator exists are dropped, not kept for later; the
                // communicator also ignores duplicates and clears its list on Disconnect.
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.AddDataReceivedList(value);
                }
            }
            remove
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.RemoveDataReceivedList(value);
                }
            }
        }

        /// <summary>
        /// 接続状況を返却する
        /// </summary>
        public event ConnectionEventHandler ConnectionChanged
        {
            add
            {
                // Unlike DataReceived this forwards to a plain event, so the same handler can be
                // attached more than once.
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.ConnectionChanged += value;
                }
            }

            remove
            {
                if (m_BaseBluetoothCommunicator != null)
                {
                    m_BaseBluetoothCommunicator.ConnectionChanged -= value;
                }
            }
        }

        /// <summary>
        /// 「ブルートゥース」通信クラスにおいて新しいポートを開きます。
        /// </summary>
        /// <returns>True:正常終了、False:失敗</returns>
        public async Task<bool> Open()
        {
            // Connect runs synchronously and sets IsConnectFinshed before it returns true, so the
            // loop normally breaks on its first check. The 200 ms pauses on a pool thread only
            // repeat while that flag is still false.
            if (m_BaseBluetoothCommunicator != null)
            {
                Android.Util.Log.Debug("BaseBluetooth", "Open");
                var isConnect = m_BaseBluetoothCommunicator.Connect();
                while (isConnect)
                {
                    if (m_BaseBluetoothCommunicator.IsConnectFinshed == true)
                    {
                        break;
                    }
                    await Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(200);
                    });
                }
                // The result comes from IsConnected rather than from Connect's return value.
                return m_BaseBluetoothCommunicator.IsConnected;
            }
            return false;
        }

        /// <summary>
        ///     「ブルートゥース」通信オブジェクトの切断処理
        /// </summary>
        public void Disconnect()
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return;
            }
            Android.Util.Log.Debug("BaseBluetooth", "Disconnect");
            m_BaseBluetoothCommunicator.Disconnect();
            // With the communicator dropped, every later call on this instance returns a default
            // or does nothing; reopening needs a new BaseBluetooth.
            m_BaseBluetoothCommunicator = null;
        }

        /// <summary>
        /// 「ブルートゥース」ポート接続を使用して受信バッファーをピークする
        /// </summary>
        /// <returns>「ブルートゥース」ポート接続</returns>
        public int PeekByte()
        {
            // Returns 0 both without a communicator and when the receive queue is empty, so 0
            // cannot be told apart from a received 0 byte.
            if (m_BaseBluetoothCommunicator == null) return 0;
            var data = m_BaseBluetoothCommunicator.DataPeek();
            Android.Util.Log.Debug("BaseBluetooth", "Peekbyte:" + data);
            return data;
        }

        /// <summary>
        /// 「ブルートゥース」ポート入力バッファーからバイトを同期的に読み取ります。
        /// </summary>
        /// <returns></returns>
        public int ReadByte()
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return 0;
            }
            // Waits up to ReadTimeout ms for a byte. It can throw IOException when not connected,
            // or TimeoutException when the wait runs out.
            var data = m_BaseBluetoothCommunicator.ReadByte();
            Android.Util.Log.Debug("BaseBluetooth", "Readbyte:" + data);
            return data;
        }

        /// <summary>
        /// 「ブルートゥース」ポート入力バッファーに新しい行末文字が表示されるまで入力バッファーの 1 行を同期的に読み取ります。
        /// </summary>
        /// <returns>
        /// 1行
        /// </returns>
        public string ReadLine()
        {
            if (m_BaseBluetoothCommunicator != null)
            {
                try
                {
                    return ReadLineCore();
                }
                // TimeoutExceptionはスローして外部に伝えるように変更
                catch (TimeoutException)
                {
                    // Any timeout reaches the caller as a fresh TimeoutException; other failures
                    // come back from ReadLineCore as null.
                    throw new TimeoutException();
                }
            }
            return null;
        }

        private string ReadLineCore()
        {
            try
            {
                // ポインター型の引数に読み込みが直接登録されないので、
                // 外部の変数に一度保存して、返却値にセットする
                string res = null;
                // The read runs on another task and this thread blocks until it ends, so
                // exceptions from it arrive wrapped in an AggregateException.
                Task.Factory.StartNew(() => res = m_BaseBluetoothCommunicator.ReadLine()).Wait();
                // When the communicator returns null, reading res.Length throws, and the general
                // catch below turns that into a null result.
                Android.Util.Log.Debug("BaseBluetooth", "ReadLine Length:" + res.Length);
                Android.Util.Log.Debug("BaseBluetooth", "ReadLine:" + res);
                return res;
            }
            // TimeoutExceptionはスローして外部に伝えるように変更
            catch (TimeoutException)
            {
                throw new TimeoutException();
            }
            catch (Exception err)
            {
                // The wrapped inner exception is checked for a timeout; anything else, including
                // an IOException from a dropped connection, becomes null.
                if (err.InnerException != null && err.InnerException.GetBaseException() is TimeoutException)
                {
                    throw new TimeoutException();
                }

                return null;
            }
        }

        /// <summary>
        /// 「ブルートゥース」ポート上で出力し、指定した値を文字列として出力
        /// </summary>
        /// <param name="text"></param>
        public void Write(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (m_BaseBluetoothCommunicator != null)
            {
                Android.Util.Log.Debug("BaseBluetooth", "Write(string):" + text);
                // Text is sent as Shift_JIS bytes; PushMessage throws IOException when not
                // connected, and that exception is not caught here.
                var byteData = Encoding.GetEncoding("shift_jis").GetBytes(text);
                m_BaseBluetoothCommunicator.PushMessage(byteData);
            }
        }

        /// <summary>
        /// ポートが開いていないときは、BluetoothOpenException をスローします。
        /// </summary>
        /// <param name="buffer">出力するバイトを含んでいるバイトの配列</param>
        /// <param name="offset">配列内で開始する 0 から始まるバイトのオフセット</param>
        /// <param name="count">入力に書き込まれるバイトの数</param>
        public void Write(byte[] buffer, int offset, int count)
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return;
            }
            // Negative values or ones beyond the buffer length make the call return without
            // sending anything.
            if (offset < 0 || offset > buffer.Length || count < 0 || count > buffer.Length)
            {
                return;
            }
            Android.Util.Log.Debug("BaseBluetooth", "Write(byte):" + buffer);
            m_BaseBluetoothCommunicator.PushMessage(buffer, offset, count);
        }

        /// <summary>
        /// ポートが開いていないときは、BluetoothOpenException をスローします。
        /// </summary>
        /// <param name="buffer">出力するバイトを含んでいるcharの配列</param>
        /// <param name="offset">配列内で開始する 0 から始まるバイトのオフセット</param>
        /// <param name="count">入力に書き込まれるバイトの数</param>
        public void Write(char[] buffer, int offset, int count)
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return;
            }
            if (offset < 0 || offset > buffer.Length || count < 0 || count > buffer.Length)
            {
                return;
            }

            Android.Util.Log.Debug("BaseBluetooth", "Write(char):" + buffer);
            // Only the requested range of characters is encoded, and all of the resulting bytes
            // are sent.
            var byteData = Encoding.GetEncoding("shift_jis").GetBytes(buffer, offset, count);
            // Shift_JIS can yield two bytes for one character, so more than count bytes may be
            // sent.
            m_BaseBluetoothCommunicator.PushMessage(byteData);
        }

        /// <summary>
        /// 書き込みに失敗した場合は切断してもう一回トライしてみる
        /// </summary>
        /// <param name="text"></param>
        public bool WriteEx(string text)
        {
            // Only null is refused; an empty string returns true without sending, since Write
            // ignores it.
            if (text == null)
            {
                return false;
            }

            Android.Util.Log.Debug("BaseBluetooth", "WriteEx:" + text);
            try
            {
                // When the port is not open nothing is written and the call still returns true.
                if (IsOpen)
                    Write(text);
            }
            catch
            {
                // With WriteRetry false the error is swallowed and true is returned. With it true
                // the communicator is dropped, so later writes on this instance do nothing.
                if (m_WriteRetry)
                {
                    Disconnect();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 「ブルートゥース」ポートの入力バッファーからデータを破棄します。
        /// </summary>
        public void DiscardInBuffer()
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return;
            }
            Android.Util.Log.Debug("BaseBluetooth", "DiscardInBuffer");
            // Empties the queue the listener fills, so bytes already received but not read are
            // lost.
            m_BaseBluetoothCommunicator.FlushInBuffer();
        }

        /// <summary>
        /// 「ブルートゥース」ポートの出力バッファのデータを破棄します。
        /// </summary>
        public void DiscardOutBuffer()
        {
            if (m_BaseBluetoothCommunicator == null)
            {
                return;
            }
            Android.Util.Log.Debug("BaseBluetooth", "FlushOutBuffer");
            // PushMessage already flushes after each write, so this only flushes the stream again.
            m_BaseBluetoothCommunicator.FlushOutBuffer();
        }
    }
}
