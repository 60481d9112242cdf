/*
 * Runs a line-based command protocol over a Bluetooth port held in static state, both sending and
 * answering directory listings and file transfers. Outgoing requests go out through WriteLine. A
 * reply is then either read by WaitResponse, which reads the port itself, or awaited by
 * WaitResponseAsync, which waits for serialPort_DataReceived and Analyze to set the shared _IsEnd
 * flag and _Filelist. An incoming SendFile switches the handler into download mode through
 * _IsDownload, so later data events go to DownloadFile. Files travel as blocks, each prefixed with
 * a 4-byte length and acknowledged before the next one is sent.
 */
using ObveDex.Mobile.Communications;
using GARTEBEX.DataExchange.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static GARTEBEX.DataExchange.Devices.DeviceIdentification;
using GARTEBEX.DataExchange.Utilities;
using System.IO;


namespace GARTEBEX.DataExchange.Devices
{
    /// <summary>
    /// All members are static, so one port reference and one set of transfer state exist per
    /// process, and every transfer shares _IsEnd, _Filelist and _ReceiveFile.
    /// </summary>
    public class BTCommon
    {
        /// <summary>
        /// Poll interval in milliseconds for every wait loop; a 60-second timeout therefore allows
        /// about 1200 checks.
        /// </summary>
        private static readonly int _WaitTimeSpan = 50;   // レスポンス待ちを行っているときのループ間隔

        /// <summary>
        /// Total frame size on the wire: SendFileMain sends a 4-byte header plus at most 2044 data
        /// bytes per block, 2048 bytes in all.
        /// </summary>
        private static readonly int _BufferSize = 2048;	    // ファイルのやり取りのバッファサイズ

        /// <summary>
        /// Terminator appended by WriteLine; ReadLine stops at the first character of this string.
        /// </summary>
        private static readonly string _NewLine = "\n";	// 改行コード

        /// <summary>
        /// Guards writes to the shared flags and file info, which both waiting callers and the
        /// receive handler touch.
        /// </summary>
        private static object _Lock = new object();	// 排他制御用メンバ

        /// <summary>
        /// Port used by SetInstance, GetInstance and DeleteEvent; the transfer methods take their
        /// port as a parameter instead.
        /// </summary>
        private static BaseBluetooth _SerialPort = null;   // ポートオブジェクト

        /// <summary>
        /// Scratch file next to the executing assembly. DownloadFile writes each incoming file
        /// here, copies it to its target and then deletes it, so only one download can use it at a
        /// time.
        /// </summary>
        private static string _tempDownloadFile = System.IO.Path.Combine(
        System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase), "tempFile.yyy");	// 作業用テンポラリファイル名
        public delegate void ReceiveEventHandler(object sender, ReceiveEventArgs e);

        /// <summary>
        /// Raised with a command type to report progress: each analysed incoming command, PSH after
        /// each block, and ACK when a listing has been answered or a transfer ends.
        /// </summary>
        public static event ReceiveEventHandler _ReceiveEvent;
        /**
 * ファイルリスト
 * Param:	None    
 * Return:	
 **/
        private static List<SyncFileInfo> _Filelist { set;  get; }

        /**
  * 送受信終了フラグ
  * Param:	None    
  * Return:	
  **/
        private static bool _IsEnd { get; set; }

        /**
  * ファイル送受信情報
  * Param:	None    
  * Return:	
  **/
        private static SyncFileInfo _ReceiveFile { get; set; }

        /**
  * ダウンロード中を示すフラグ
  * Param:	None    
  * Return:	
  **/
        private static  bool _IsDownload { get; set; }

        /**
 * インスタンスの設定
 * Param:	port    ポートオブジェクト
 * Return:	
 **/
        public static void SetInstance(BaseBluetooth port)
        {
            // The old reference is cleared first, so the new port starts with fresh transfer
            // state.
            DeleteInstance();
            _SerialPort = port;
            _IsEnd = false;
            _IsDownload = false;
            _ReceiveFile = null;
            _Filelist = null;
            // Until this handler is attached, WaitResponseAsync can only time out, because only
            // Analyze ends its wait early.
            _SerialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }
        /**
         * インスタンスの取得
         * Param:	なし
         * Return:	ポートオブジェクト
         **/
        public static BaseBluetooth GetInstance()
        {
            // Creates a port lazily on first use; the new port has no DataReceived handler
            // attached.
            if (_SerialPort == null)
            {
                _SerialPort = new BaseBluetooth();
            }
            return _SerialPort;
        }

        /**
         * インスタンスの削除
         * Param:	なし
         * Return:	なし
         **/
        public static void DeleteInstance()
        {
            // Clears only the static reference. To detach serialPort_DataReceived from this port,
            // DeleteEvent has to run before this.
            if (_SerialPort != null)
            {
                _SerialPort = null;
            }
        }

        /**
    * イベントの削除
    * Param:	なし
    * Return:	なし
    **/
        public static void DeleteEvent()
        {
            if (_SerialPort != null)
            {
                // Removing with a fresh delegate works because delegates compare equal when they
                // wrap the same static method.
                _SerialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
            }
        }
        public static System.Collections.Generic.List<string> GetPortNames()
        {
            // Always returns an empty list; no port enumeration happens here.
            return new List<string>();
        }

        /**
         * ポートのオープン
         * Param:	serialPort	ポートオブジェクト
         * Param:	portNo		ポート番号
         * Return:	正しくオープンできたかどうか false：エラー発生
         **/
        public static bool PortOpen(ref BaseBluetooth serialPort, string portNo)
        {
            // Opens no connection. It resets the shared transfer state and attaches the receive
            // handler to the given port, and fails only when the port is null.
            if (serialPort != null)
            {
                _IsEnd = false;
                _IsDownload = false;
                _ReceiveFile = null;
                _Filelist = null;
                serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                return true;
            }
            return false;
        }

        /**
         * ポートのクローズ
         * Param:	serialPort	ポートオブジェクト
         * Return:	なし
         **/
        public static void PortClose(BaseBluetooth serialPort)
        {
            if (serialPort != null)
            {
                try
                {
                    // Only the handler is detached, and any failure during removal is ignored.
                    serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                }
                catch (Exception)
                {
                    // 処理なし
                }
            }
        }

        /**
         * 文字列の送信(\n 1行単位)
         * Param:	serialPort	ポートオブジェクト
         * Param:	mes			書込用文字列
         * Return:	正しく送信できたかどうか false：エラー発生
         **/
        /* 送信用改行対応版 */
        public static bool WriteLine(BaseBluetooth serialPort, string mes)
        {
            // Null or empty messages are never sent, so a bare newline can't go out through this
            // method.
            if ((serialPort == null) || string.IsNullOrEmpty(mes))
            {
                return false;
            }
            // Each message goes out as one Shift_JIS line ended by \n, which ReadLine on the peer
            // uses as the boundary.
            mes += _NewLine;
            try
            {

                /*送信処理*/
                byte[] bytes = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(mes); serialPort.Write(bytes, 0, bytes.Length);
                // Every line costs at least 10 ms, which adds up when Analyze writes back a long
                // listing.
                System.Threading.Thread.Sleep(10);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /**
         * 文字列の受信(\n 1行単位)
         * Param:	serialPort	ポートオブジェクト
         * Return:	文字列		文字列    string.Empty: エラー時
         **/
        public static string ReadLine(BaseBluetooth serialPort)
        {
            /* 改行対応版 */
            if (serialPort == null)
            {
                return string.Empty;
            }
            try
            {
                // The delimiter is the first character of _NewLine, compared against each raw
                // byte.
                Char delim = _NewLine[0];
                List<byte> byteList = new List<byte>();
                int val;
                // Reads one byte at a time until the delimiter or until ReadByte reports -1; the
                // delimiter is kept in the returned text.
                while (-1 != (val = serialPort.ReadByte()))
                {
                    byteList.Add((byte)val);
                    if (val == delim)
                    {
                        break;
                    }
                    // Pauses 10 ms between bytes, so a 100-byte line takes roughly a second to
                    // read.
                    System.Threading.Thread.Sleep(10);
                }
                // Empty is returned both when nothing arrived and on any exception.
                if (byteList.Count == 0)
                {
                    return string.Empty;
                }
                return System.Text.Encoding.GetEncoding("shift_jis").GetString(byteList.ToArray(), 0, byteList.Count);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        /**
       * バイト列の受信
       * Param:	serialPort	ポートオブジェクト
       * Return:	バイト列		バイト列    null: エラー時
       **/
        private static byte[] ReadByte(BaseBluetooth serialPort)
        {
            if (serialPort == null)
            {
                return null;
            }
            try
            {
                List<byte> byteList = new List<byte>();
                int val;
                // Drains only what BytesToRead reports on entry; bytes that arrive during the loop
                // are left for the next call. Returns null when nothing is pending, which
                // DownloadFile treats as a pause in the stream.
                int length = serialPort.BytesToRead;
                if (length == 0)
                {
                    return null;
                }
                while (-1 != (val = serialPort.ReadByte()))
                {
                    byteList.Add((byte)val);
                    // Example: with 300 bytes pending, exactly 300 are read and returned, even if
                    // more arrive meanwhile.
                    if (byteList.Count == length)
                    {
                        break;
                    }
                }
                return byteList.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }


        /**
         * ディレクトリ一覧の取得
         * Return:	ディレクトリ情報
         **/
        public static List<SyncFileInfo> GetDirectory(BaseBluetooth serialPort, string path, int timeout)
        {
            // Returns _Filelist as Analyze filled it from the SendInfo lines that end with EOF, or
            // null on bad input, timeout or error. The list is the shared static instance, so the
            // next listing replaces it.
            if ((serialPort == null) || string.IsNullOrEmpty(path))
            {
                return null;
            }
            try
            {
                BTCommand tmp = new BTCommand();
                string BT_send = tmp.GetDirectory(path);
                // Waits through the event handler, so the port must have serialPort_DataReceived
                // attached.
                if (WaitResponseAsync(serialPort, BT_send, timeout))
                {
                    return _Filelist;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Same flow as GetDirectory but with a file-listing request; the result is the same shared
        /// _Filelist.
        /// </summary>
        public static List<SyncFileInfo> GetFiles(BaseBluetooth serialPort, string path, int timeout)
        {
            if ((serialPort == null) || string.IsNullOrEmpty(path))
            {
                return null;
            }
            try
            {
                BTCommand tmp = new BTCommand();
                string BT_send = tmp.GetFiles(path);
                if (WaitResponseAsync(serialPort, BT_send, timeout))
                {
                    return _Filelist;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /**
         * ファイルの送信処理
         * Param:	serialPort	ポートオブジェクト
         * Param:	info   SyncFileInfo
         * Param:	timeout		応答待ち最大時間
         * Param:	isSync		送信側からの同期化要求の場合True
         * Return:	なし
         **/
        public static bool SendFile(BaseBluetooth serialPort, SyncFileInfo info, int timeout, bool isSync)
        {
            if ((serialPort == null) || (info == null))
            {
                return false;
            }

            try
            {
                // The command line carries the file's path, local modification time and size.
                BTCommand tmp = new BTCommand(info.FullPath,info.ModifiedOnLocal,info.Size);
                string BT_send = tmp.SendFile();

                // Analyze uses isSync true when it answers a peer's RecvFile from inside the
                // receive handler, so replies are read directly by WaitResponse. Otherwise the
                // reply arrives through the handler and WaitResponseAsync.
                if (isSync == true)
                {
                    // SendFile The first Send
                    if (!WaitResponse(serialPort, BT_send, timeout, false))
                    {
                        return false;
                    }
                }
                // SendFile Respond Send
                else
                {
                    if (!WaitResponseAsync(serialPort, BT_send, timeout))
                    {
                        return false;
                    }
                }

                // SendFile Send
                if (!SendFileMain(serialPort, info.FullPath, isSync))
                {
                    return false;
                }
            }
            catch (Exception)
            {

            }

            return true;
        }

        /**
         * ファイルの受信処理
         * Param:	serialPort	ポートオブジェクト
         * Param:	path		ファイルのフルパス		none
         * Param:	timeout		応答待ち最大時間
         * Return:	正しく送信できたかどうか false：エラー発生
         **/
        public static bool ReceiveFile(BaseBluetooth serialPort, string path, int timeout)
        {
            if ((serialPort == null) || string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                // Sends a RecvFile request. When the peer answers with SendFile, WaitResponse
                // acknowledges it and downloads the file inline.
                BTCommand tmp = new BTCommand(path);
                string BT_send = tmp.RecvFile();

                // The handler is detached so that WaitResponse alone reads the reply and the file
                // blocks, instead of Analyze taking them on data events.
                serialPort.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                if (!WaitResponse(serialPort, BT_send, timeout, true))
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Re-attached in every outcome, including early false returns and exceptions, and
                // the download flag is cleared.
                serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                lock (_Lock)
                {
                    _IsDownload = false;
                }
            }

            return true;
        }
        /**
         * 非 同期のレスポンス待ち処理
         * Param:	serialPort	ポートオブジェクト
         * Param:	mes			送信文字列
         * Param:	timeout+	応答待ち最大時間
         * Return:	正しく送信できたかどうか false：エラー発生
         **/
        private static bool WaitResponseAsync(BaseBluetooth serialPort, string mes, int timeout)
        {
            bool ret = false;
            if (serialPort == null)
            {
                return ret;
            }
            try
            {
                // Reset before sending. Analyze sets it true once it processes ACK, NAK or the EOF
                // that ends a listing, and the loop below polls for that.
                _IsEnd = false;
                // Clears stale input so an earlier reply can't end this wait.
                serialPort.DiscardInBuffer();       // バッファをクリアする
                if (!string.IsNullOrEmpty(mes))
                {
                    WriteLine(serialPort, mes);
                }
                // timeout is in seconds; for example, 60 gives a one-minute limit checked every 50
                // ms.
                TimeSpan TO = new TimeSpan(0, 0, timeout);
                DateTime Start = DateTime.Now;
                while (_IsEnd != true)
                {
                    System.Threading.Thread.Sleep(_WaitTimeSpan);
                    if ((System.DateTime.Now - Start) > TO)
                    {
                        // タイムアウト
                        lock (_Lock)
                        {
                            _IsEnd = true;	// 済としてマーク
                            if (_Filelist != null)
                            {
                                // On timeout the shared list is emptied, and the caller gets
                                // false.
                                _Filelist.Clear();
                            }
                        }
                        return false;
                    }
                }
                // ACK and NAK both end the wait, so true here means a reply arrived, not that it
                // was positive.
                ret = true;
            }
            catch (Exception)
            {
                // エラー
                ret = false;
            }
            return ret;
        }

        /**
         * 同期のレスポンス待ち処理
         * Param:	serialPort	ポートオブジェクト
         * Param:	mes			送信文字列
         * Param:	timeout		応答待ち最大時間
         * Param:	isSendEnable	true 送信要求可能 false 送信要求不可（ファイル取得不可時応答用）
         * Return:	正応答on 	true： 正応答 false：エラー発生
         **/
        private static bool WaitResponse(BaseBluetooth serialPort, string mes, int timeout, bool isSendEnable)
        {
            if (serialPort == null)
            {
                return false;
            }
            try
            {
                serialPort.DiscardInBuffer();       // バッファをクリアする
                if (!string.IsNullOrEmpty(mes))
                {
                    WriteLine(serialPort, mes);
                }
                TimeSpan TO = new TimeSpan(0, 0, timeout);
                DateTime Start = DateTime.Now;
                bool isEnd = false;	// 終了フラグ
                bool isRet = true;	// 戻り値
                
                // Polls the port directly. With nothing pending it sleeps 50 ms and checks the
                // timeout; otherwise it reads and classifies one line. The timeout counts from the
                // start, not from the last line received.
                while (isEnd != true)
                {
                    if (serialPort.BytesToRead == 0)
                    {
                        System.Threading.Thread.Sleep(_WaitTimeSpan);
                        if ((System.DateTime.Now - Start) > TO)
                        {
                            return false;
                        }
                    }
                    else
                    {

                        mes = ReadLine(serialPort);
                        BTCommand BT = new BTCommand();
                        SyncFileInfo file = null;

                        List<string> mesL = new List<string>();
                        BTCommand.Type type = BT.AnalyzeCommand(mes, ref mesL, ref file);

                        // Lines classified as DEFAULT are skipped, and the loop reads again
                        // without sleeping.
                        if (type == BTCommand.Type.DEFAULT)
                        {
                            continue;
                        }

                        switch (type)
                        {
                            // NAK ends the wait with false; ACK and EOF end it with true.
                            case BTCommand.Type.NAK:
                                isRet = false;
                                isEnd = true;
                                break;
                            case BTCommand.Type.ACK:
                                isEnd = true;
                                break;
                            case BTCommand.Type.SendFile:	// SendFileコマンド（ダウンロード要求時）
                                // During ReceiveFile, the peer's SendFile is acknowledged here and
                                // the file is downloaded on this thread; DownloadFile's result
                                // becomes the result of the whole wait.
                                if (isSendEnable)
                                {
                                    lock (_Lock)
                                    {
                                        _ReceiveFile = SetFileInfo(mes, type);
                                    }
                                    // 応答送信
                                    mes = new BTCommand().ACK();
                                    WriteLine(serialPort, mes);
                                    serialPort.DiscardInBuffer();
                                    return DownloadFile(serialPort);
                                }
                                else
                                {
                                    // When sending isn't allowed, a SendFile is passed over after
                                    // a short pause and the wait goes on.
                                    System.Threading.Thread.Sleep(_WaitTimeSpan);
                                }
                                break;
                            case BTCommand.Type.EOF:
                                isEnd = true;
                                break;
                            default:
                                System.Threading.Thread.Sleep(_WaitTimeSpan);
                                break;
                        }
                    }
                }
                return isRet;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /**
         * データ受信処理
         * Param:	sender		発呼者
         * Param:	e			イベント引数
         * Return:	void		None
         **/
        private static void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                BaseBluetooth serialPort = sender as BaseBluetooth;
                if (serialPort == null)
                {
                    return;
                }
                bool flag = false;
                // _IsDownload picks the route: once Analyze has acknowledged a SendFile, later
                // data events feed DownloadFile instead of the command parser.
                if (_IsDownload == false)
                {
                    flag = Analyze(serialPort);
                }
                else
                {	// ダウンロード処理
                    flag = DownloadFile(serialPort);
                }
                // Any unsuccessful pass drops whatever remains in the input buffer.
                if (flag == false)
                {
                    serialPort.DiscardInBuffer();
                }
            }
            catch (Exception)
            {

            }
        }

        /**
          * データ受信処理
          * Param:	port		ポートオブジェクト
          * Return:	void		None
          **/
        public static bool Analyze(BaseBluetooth port)
        {

            if (port == null)
            {
                return false;
            }
            bool isOk = false;
            BTCommand.Type type = BTCommand.Type.DEFAULT;
            List<string> mesL = new List<string>();
            SyncFileInfo file = null;
            string mes = null;
            // Reads lines until one completes a request. SendInfo lines don't, so a listing
            // gathers its entries in mesL until EOF arrives. Example: three SendInfo lines then
            // EOF leave mesL holding three lines and type set to EOF.
            while (isOk == false)
            {
                mes = ReadLine(port);
                BTCommand BT = new BTCommand();
                List<string> resL = new List<string>();
                BTCommand.Type recvType = BT.AnalyzeCommand(mes, ref resL, ref file);

                // A DEFAULT line ends the pass with false, dropping any SendInfo lines already
                // gathered.
                if (recvType == BTCommand.Type.DEFAULT)
                {
                    return false;
                }

                // トレース
                if (_ReceiveEvent != null)
                {
                    _ReceiveEvent(port, new ReceiveEventArgs(recvType));
                }

                switch (recvType)
                {
                    case BTCommand.Type.GetDirectory:
                    case BTCommand.Type.GetFiles:
                        // For a listing request, AnalyzeCommand has already built the reply lines
                        // in resL; each one is written back as its own line.
                        foreach (string data in resL)
                        {
                            WriteLine(port, data);
                        }
                        isOk = true;

                        // 完了を通知する
                        if (_ReceiveEvent != null)
                        {
                            _ReceiveEvent(port, new ReceiveEventArgs(BTCommand.Type.ACK));
                        }
                        break;
                    case BTCommand.Type.SendFile:	// SendFileコマンド
						// A SendFile is refused while _IsEnd is true; returning false makes the
						// handler discard the input.
						if (BTCommon._IsEnd == true)	// 送信中に切られた
						{
                            return false;
						}
						type = recvType;
                        mesL.Add(mes);
                        isOk = true;
                        break;
                    case BTCommand.Type.SendInfo:
                        type = recvType;
                        mesL.Add(mes);
                        break;
                    case BTCommand.Type.RecvFile:
                    case BTCommand.Type.EOF:
                    case BTCommand.Type.ACK:
                    case BTCommand.Type.NAK:
                        type = recvType;
                        isOk = true;
                        break;
                    default:
                        isOk = true;
                        break;
                }
            }

            switch (type)
            {
                case BTCommand.Type.SendFile:	// 受信側の受信処理へ	SendFileコマンド

					// mesL holds exactly one line only on the SendFile path. After the ACK,
					// _IsDownload routes the next data events to DownloadFile.
					if (mesL.Count == 1)
					{
						mes = mesL[0];
						_ReceiveFile = SetFileInfo(mes, type);
						// 応答送信
						mes = new BTCommand().ACK();
						WriteLine(port, mes);
						// Input is cleared after the ACK so that only the file blocks that follow
						// reach DownloadFile.
						port.DiscardInBuffer();

						lock (_Lock)
						{
							_IsDownload = true;
						}
					}
					else
					{
						lock (_Lock)
						{
							_ReceiveFile = null;
							_IsDownload = false;
						}
					}
					break;
                case BTCommand.Type.RecvFile:
                    if (file != null)
                    {
                        // Serves the peer's RecvFile from inside the handler over the synchronous
                        // path, with a fixed 60-second wait.
                        SendFile(port, file, 60, true);
                    }
                    else
                    {
                        // エラー処理
                        mes = new BTCommand().NAK("File not Exist");
                        // Tells the peer the requested file couldn't be provided.
                        WriteLine(port, mes);
                    }
                    break;
                case BTCommand.Type.SendInfo:
                case BTCommand.Type.EOF:
                    lock (_Lock)
                    {
                        // The previous list is cleared and then replaced by a new one built from
                        // mesL; setting _IsEnd then releases WaitResponseAsync.
                        if (_Filelist == null)
                        {
                            _Filelist = new List<SyncFileInfo>();
                        }
                        _Filelist.Clear();

                        _Filelist = SetFileInfo(mesL);
                        _IsEnd = true;
                    }
                    break;
                case BTCommand.Type.ACK:
                case BTCommand.Type.NAK:
                    lock (_Lock)
                    {
                        _IsEnd = true;
                    }
                    break;
            }
            return true;
        }

        /**
         * ファイル書込み処理
         * Param:	port		ポートオブジェクト
         * Return:	void		None
         **/
        public static bool DownloadFile(BaseBluetooth port)
        {

            if ((port == null) || (_ReceiveFile == null))
            {
                return false;
            }
            bool ret = true;
            try
            {
                // Reads blocks until the data byte count reaches _ReceiveFile.Size. Each block
                // starts with a 4-byte Int32 holding its data length. When no data is pending and
                // the block's count has been reached, an ACK asks the sender for the next block.
                // The 60-second limit restarts whenever data arrives.
                int FreceSize = 0;                  // length
                TimeSpan span = new TimeSpan(0, 0, 60);
                DateTime start = DateTime.Now;
                bool IsheaderWrite = false;
                int Size = 0;
                int nowSize = 0;
                int headerIndex = 0;
                // Data goes to the scratch file first, truncated by FileMode.Create, so a failed
                // transfer never touches the target file.
                using (System.IO.FileStream fs = new System.IO.FileStream(_tempDownloadFile, System.IO.FileMode.Create))
                {
                    byte[] byteDates = new byte[_BufferSize];
                    while (true)
                    {
                        byteDates = ReadByte(port);
                        if (byteDates == null)
                        {
                            // Checked first on each pause, so a final short block ends the loop
                            // without a block ACK, and the ACK in finally answers it. Example: a
                            // 3000-byte file arrives as 2044 then 956 data bytes. After the first
                            // block, nowSize 2044 reaches Size 2044 and an ACK is sent. After the
                            // second, FreceSize 3000 reaches 3000 and the loop ends.
                            if (FreceSize >= _ReceiveFile.Size)
                            {
                                break;
                            }
                            if (IsheaderWrite == true)
                            {
                                if (nowSize >= Size)
                                {
                                    // ブロック受信完了の応答送信
                                    string mes = new BTCommand().ACK();
                                    WriteLine(port, mes);
                                    IsheaderWrite = false;
                                    Size = 0;
                                    nowSize = 0;
                                    if (_ReceiveEvent != null)
                                    {
                                        _ReceiveEvent(port, new ReceiveEventArgs(BTCommand.Type.PSH));
                                    }
                                }
                            }
                            if ((DateTime.Now - start) > span)
                            {
                                ret = false;
                                break;
                            }
                        }
                        else
                        {
                            // ヘッダー情報がまだ取得できてない
                            if (IsheaderWrite == false)
                            {
                                // 4バイトが用意できてない
                                if (byteDates.Length < BitConverter.GetBytes(1).Length)
                                {
                                    // If the first read of a block holds fewer than four bytes,
                                    // this waits until enough are pending, then appends them so
                                    // that the header can be parsed.
                                    byte[] addBytes = new byte[_BufferSize - byteDates.Length];
                                    while ((byteDates.Length + port.BytesToRead) < BitConverter.GetBytes(1).Length)
                                    {
                                        System.Threading.Thread.Sleep(_WaitTimeSpan);
                                        if ((DateTime.Now - start) > span)
                                        {
                                            return false;
                                        }
                                    }
                                    addBytes = ReadByte(port);
                                    int n = byteDates.Length;
                                    Array.Resize(ref byteDates, n + addBytes.Length); // 配列を拡張する
                                    Array.Copy(addBytes, 0, byteDates, n, addBytes.Length);
                                }
                                // ヘッダー情報の作成
                                byte[] headerByte = new byte[BitConverter.GetBytes(1).Length];
                                Array.Copy(byteDates, 0, headerByte, 0, BitConverter.GetBytes(1).Length);
                                // BitConverter uses the machine's byte order on both sides, the
                                // same as SendFileMain uses when it writes the header.
                                Size = BitConverter.ToInt32(headerByte, 0);
                                headerIndex = BitConverter.GetBytes(1).Length;
                            }
                            else
                            {
                                // Later reads within the same block are pure data.
                                headerIndex = 0;
                            }

                            // The header is skipped only in the first read of a block. The sender
                            // waits for an ACK after each block, so the next header arrives only
                            // after that ACK.
                            fs.Write(byteDates, headerIndex, byteDates.Length - headerIndex);
                            start = DateTime.Now;
                            IsheaderWrite = true;
                            nowSize += byteDates.Length - headerIndex;
                            FreceSize += byteDates.Length - headerIndex;
                        }
                    }
                }
                // The remote modification time, when present, is stamped on the scratch file
                // before the copy.
                if (_ReceiveFile.ModifiedOnRemote != null)
                {
                    DateTime t = (DateTime)_ReceiveFile.ModifiedOnRemote;
                    NativeMethods.SetFileTimes(_tempDownloadFile, t, t);
                }

                // A relative path with a .. segment under either separator is refused before any
                // directory or file is written, and the finally block then sends NAK.
                if (Array.IndexOf(_ReceiveFile.RelativePath.Split('\\', '/'), "..") >= 0)
                {
                    ret = false;
                    return ret;
                }
                // RelativePath resolves against the process's current directory, and an existing
                // file at that path is overwritten.
                string dir = Path.GetDirectoryName(_ReceiveFile.RelativePath);
                string file = _ReceiveFile.RelativePath;

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.Copy(_tempDownloadFile, file, true);
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                // 応答送信
                string mes = ret == true ? new BTCommand().ACK() : new BTCommand().NAK("DownloadFile Faile");
                // The peer always gets a final reply: ACK on success, or NAK on any failure,
                // including the timeout and the path check.
                WriteLine(port, mes);

                // The scratch file is removed and the state reset, so the handler returns to
                // command parsing.
                File.Delete(_tempDownloadFile);
                lock (_Lock)
                {
                    _ReceiveFile = null;
                    _IsDownload = false;
                }

                // 終了を伝達する
                if (_ReceiveEvent != null)
                {
                    ReceiveEventArgs e = new ReceiveEventArgs(BTCommand.Type.ACK);
                    _ReceiveEvent(port, e);
                }
            }
            return ret;
        }

        /**
         * 送受信情報に変換
         * Param:	list		リスト情報
         * Return:	送受信情報
         **/
        public static List<SyncFileInfo> SetFileInfo(List<string> list)
        {
            BTCommand tmp = new BTCommand();
            return tmp.SetFileInfo(list);
        }

        /**
         * 送受信情報に変換
         * Param:	mes		    送信メッセージ
         * Param:	type		コマンド種別
         * Return:	送受信情報
         **/
        public static SyncFileInfo SetFileInfo(string mes, BTCommand.Type type)
        {
            BTCommand tmp = new BTCommand();
            return tmp.SetFileInfo(mes, type);
        }

        /**
         * ファイル送信処理
         * Param:	port		ポートオブジェクト
         * Param:	path		送信ファイルパス
         * Return:	void		None
         **/
        public static bool SendFileMain(BaseBluetooth port, string path, bool isSync)
        {
            if ((path == null) || string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }

                using (System.IO.FileStream fs = new System.IO.FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // Every block carries the same header value, 2044, which is the full data
                    // capacity, even when the last block is shorter; the receiver counts the
                    // actual bytes itself. Example: a 5000-byte file goes out as 2044, 2044 and
                    // 912 data bytes.
                    byte[] headerbyte = BitConverter.GetBytes(_BufferSize - BitConverter.GetBytes(1).Length);
                    byte[] byteDate = new byte[_BufferSize - headerbyte.Length];
                    while (true)
                    {
                        byte[] headerbyte2 = new byte[headerbyte.Length + byteDate.Length];
                        int i = fs.Read(byteDate, 0, byteDate.Length);
                        if (i == 0)
                        {
                            break;
                        }
                        System.Array.Copy(headerbyte, headerbyte2, headerbyte.Length);
                        System.Array.Copy(byteDate, 0, headerbyte2, headerbyte.Length, i);

                        // Only the header plus the i bytes actually read are written, so the last
                        // frame is shorter than 2048.
                        port.Write(headerbyte2, 0, headerbyte.Length + i);

                        // 応答待ち
                        if (isSync == true)
                        {
                            if (!WaitResponse(port, null, 60, false))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (!WaitResponseAsync(port, null, 60))
                            {
                                return false;
                            }
                        }

                        if (_ReceiveEvent != null)
                        {
                            ReceiveEventArgs e = new ReceiveEventArgs(BTCommand.Type.PSH);
                            _ReceiveEvent(port, e);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The ACK event fires on every exit, so listeners see the end even when the send
                // failed.
                if (_ReceiveEvent != null)
                {
                    ReceiveEventArgs e = new ReceiveEventArgs(BTCommand.Type.ACK);
                    _ReceiveEvent(port, e);
                }
            }
        }
    }
}
