/*
 * Moves survey data between the app and either a file or a Bluetooth serial link. Context is the
 * abstract base that concrete import and export contexts derive from. It keeps line counters,
 * progress and a cancel flag, turns them into status text and callback reports, and offers
 * line-level send and receive helpers, including an ACK/NAK handshake with a retry loop for serial
 * exports. DataStream hides whether lines go to a FileStream or a BaseBluetooth port: it frames
 * each line on '\n', encodes with Shift JIS and, when enabled, paces the peer with XON/XOFF.
 * DataExchangeParam gathers the instrument, job, settings, filter and database values that export
 * states read, and DataExchangeException carries an ID that callers switch on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 処理状態への参照
    /// </summary>
    public abstract class Context
    {
        #region コンテキスト共通変数

        /// <summary>
        /// Backing fields for ReadLine and WriteLine; assign them through the properties so the
        /// status message follows the count.
        /// </summary>
        private int m_readLine = 0; //読み込んだ行数
        private int m_writeLine = 0; //書き込んだ行数

        #endregion コンテキスト共通変数

        #region 定数

        /// <summary>
        /// ASCII control characters: ACK and NAK start handshake replies, and Ctrl-Z is the
        /// end-of-transfer code written after a serial export.
        /// </summary>
        private const char ACK_CODE = (char)0x06;
        private const char NCK_CODE = (char)0x15;
        private const char CTRLZ_CODE = (char)0x1a;
        /// <summary>
        /// Number of send attempts ExportSerialMain makes for one line before failing with
        /// ERR_SERIAL_EXPORTTIMEOUT; both a NAK reply and a timeout use up one attempt.
        /// </summary>
        protected const int MAX_RETRY_COUNT = 60; // リトライ上限

        #endregion 定数

        #region ブロック構文

        /// <summary>
        /// インポート
        /// </summary>
        public virtual void Import(DataExchangeParam param, DataStream stream)
        {
            // 本コンテキストではファイルのインポートはサポートしない。
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// エクスポート
        /// </summary>
        public abstract void Export(DataExchangeParam param, DataStream stream);

        #endregion ブロック構文

        #region プロパティ

        /// <summary>
        /// 読み込んだ行数
        /// </summary>
        public int ReadLine
        {
            get => m_readLine;
            set {
                m_readLine = value;
                // Every assignment, increments such as ReadLine++ included, rebuilds StateMessage
                // from the import resource format with the new count, so the status text stays in
                // step with the counter.
                StateMessage = string.Format(Resources.DataExchangeMessage_Import, m_readLine);
            }
        }

        /// <summary>
        /// 書き込んだ行数
        /// </summary>
        public int WriteLine
        {
            get => m_writeLine;
            set {
                m_writeLine = value;
                // Same pattern as ReadLine but with the export format; the WriteLine++ in the
                // export loops is what refreshes the status while writing.
                StateMessage = string.Format(Resources.DataExchangeMessage_Export, m_writeLine);
            }
        }

        /// <summary>
        /// 読み込みファイルのファイルサイズ
        /// </summary>
        public long FileSize { get; set; } = 0;

        /// <summary>
        /// 進行状況を示すプロパティ
        /// </summary>
        public double ProgressValue { get; set; } = 0;

        /// <summary>
        /// 読み込んだサイズ
        /// </summary>
        public long ReadDataSize { get; set; } = 0;

        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// エラーリスト
        /// </summary>
        public List<ErrorInfo> ErrList { get; set; }

        /// <summary>
        /// 状態
        /// </summary>
        public State State { get; set; }

        /// <summary>
        /// 変換中メッセージ
        /// </summary>
        public string StateMessage { get; set; }

        /// <summary>
        /// 情報リスト
        /// </summary>
        public List<ErrorInfo> ErrorInfoList { get; protected set; }

        /// <summary>
        /// プログレスレポート用コールバック
        /// </summary>
        public ProgressReportDelegate ProgressReportCallback { private get; set; }

        /// <summary>
        /// メッセージ表示処理用プロパティ
        /// </summary>
        public ProgressTimerEnableDelegate TimerEnableCallback { private get; set; }

        #endregion プロパティ

        #region メソッド

        /// <summary>
        /// 内部変数初期化
        /// </summary>
        public void Initialize()
        {
            ReadLine = 0;
            WriteLine = 0;
            // Must come after the two counter resets, because their setters each write a formatted
            // message into StateMessage; clearing it last leaves it empty.
            StateMessage = string.Empty;
            Cancel = false;
            ReadDataSize = 0;
            FileSize = 0;
            ProgressValue = 0;
            // Only the progress callback is dropped here; TimerEnableCallback keeps its value. A
            // caller that wants progress reports has to assign ProgressReportCallback after
            // Initialize, or it stays null and ProgressReport skips it.
            ProgressReportCallback = null;
            // A fresh list for each run, so entries from an earlier run are not carried over; the
            // separate ErrList property is not touched here.
            ErrorInfoList = new List<ErrorInfo> { };
            return;
        }

        /// <summary>
        /// プログレスバー計算用計算式（現在の状況）
        /// </summary>
        protected double CalcPerentReadSize(string readString)
        {
            // Null or empty input adds nothing, so the call just reports the current position.
            if (!string.IsNullOrEmpty(readString))
            {
                // 画面の読み込み状況
                ReadDataSize += readString.ToCharArray().Length;
            }
            // With a known file size the result is the share consumed so far times 100: FileSize
            // 1000 and ReadDataSize 250 give 25. Without a size it falls back to 3 per line read,
            // so ReadLine 10 gives 30; from ReadLine 34 on the value passes 100 and
            // ProgressReport's range check drops the report.
            return ((FileSize > 0) ? (double)ReadDataSize / FileSize : ReadLine * 0.03) * 100;
        }

        /// <summary>
        /// プログレスバー計算用計算式（次のシーケンス）
        /// </summary>
        protected double CalcNextReadSize(string readString)
        {
            // Works on a copy so the look-ahead line does not advance ReadDataSize; only
            // CalcPerentReadSize commits consumed characters.
            long tempReadDataSize = ReadDataSize;
            if (!string.IsNullOrEmpty(readString))
            {
                // 画面の読み込み状況
                tempReadDataSize += readString.ToCharArray().Length;
            }
            // Same formula one step ahead: the next line's length is added, or one more line is
            // assumed when the size is unknown (ReadLine 10 gives 33).
            return ((FileSize > 0) ? (double)tempReadDataSize / FileSize : (ReadLine + 1) * 0.03) * 100;
        }

        /// <summary>
        /// キャンセル判定メソッド
        /// </summary>
        public void CheckCancel()
        {
            // Turns a cancel request into an ERR_USERABORT exception that unwinds whichever import
            // or export loop is running; ProgressReport and the serial write loop both pass
            // through this check.
            if (Cancel)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_USERABORT);
            }
        }

        /// <summary>
        /// プログレスレポート表示処理
        /// </summary>
        public void ProgressReport(double percentCompleted, double percentNext)
        {
            // Shorthand that also restarts the message timer.
            ProgressReport(percentCompleted, percentNext, true);
        }

        /// <summary>
        /// プログレスレポート表示処理
        /// </summary>
        public void ProgressReport(double percentCompleted, double percentNext, bool timerEnable)
        {
            // Cancellation is checked first, so once Cancel is set the next progress report throws
            // instead of reporting.
            CheckCancel();

            if (timerEnable)
            {
                // メッセージ表示タイマーをリセット
                if (null != TimerEnableCallback)
                {
                    // Re-enables the message timer after each reported step; the serial retry
                    // paths switch it off through TimerEnable(false) while they wait.
                    TimerEnableCallback((bool)true);
                }
            }

            // Values outside 0 to 100 are skipped, not clamped, so a line-based estimate above 100
            // or a negative value produces no report.
            if (null != ProgressReportCallback
                && 0 <= percentCompleted && percentCompleted <= 100
                && 0 <= percentNext && percentNext <= 100)
            {
                // Fractions are truncated toward zero, so 97.8 is shown as 97.
                ProgressReportCallback((int)percentCompleted, (int)percentNext);
            }
            return;
        }

        /// <summary>
        /// メッセージ表示処理タイマーの制御
        /// </summary>
        public void TimerEnable(bool enable)
        {
            if (null != TimerEnableCallback)
            {
                // Forwards to the callback when one is set; with none set the call does nothing.
                TimerEnableCallback(enable);
            }
        }

        #region 送受信

        /// <summary>
        /// ACKコードの読み込み
        /// </summary>
        protected string ACKCode
        {
            get
            {
                // Builds the acknowledgement line: the ACK character, a comma, the checksum
                // State.CalcCkS returns for those two characters, another comma and CRLF.
                return ACK_CODE + ","
                                + State.CalcCkS(ACK_CODE + ",")
                                + ",\r\n";
            }
        }

        /// <summary>
        /// NCKコードの読み込み
        /// </summary>
        protected string NCKCode
        {
            get
            {
                // Same layout as ACKCode with the NAK character in front.
                return NCK_CODE + ","
                                + State.CalcCkS(NCK_CODE + ",")
                                + ",\r\n";
            }
        }

        /// <summary>
        /// 終了コードを送信
        /// </summary>
        protected static void WriteEndCode(DataStream stream)
        {
            // DataStream.WriteLine adds no line terminator, so only the single Ctrl-Z byte goes
            // out; ReadLineForSerial on a receiving side sets EndCode when it scans that byte.
            stream.WriteLine(CTRLZ_CODE.ToString());
        }

        #region 受信

        /// <summary>
        /// ACKor NAKの待ち受け処理
        /// async = false（同期処理）
        /// </summary>
        private void DataRecivedWait(DataStream stream, int waitTime)
        {
            // ファイルの場合は即帰ってくる
            if (stream.Type != StreamType.Serial)
            {
                return;
            }

            // 受信バッファサイズを確認して処理している
            int readSize = stream.CommObject.BytesToRead;
            // Succeeds only if bytes are already waiting; it does not block, so an empty receive
            // buffer raises TimeoutException at once, and non-serial streams return immediately.
            if (stream.CommObject.BytesToRead > 0)
            {
                return;
            }

            throw new TimeoutException();
        }

        /// <summary>
        /// Stream読み込みメソッド
        /// </summary>
        protected string Stream_ReadLine(DataStream stream)
        {
            // -1 is passed through to DataStream.ReadLine, where the serial path hands it to
            // WaitOne as an unlimited wait.
            return Stream_ReadLine(stream, -1);
        }

        /// <summary>
        /// Stream読み込みメソッド
        /// </summary>
        protected string Stream_ReadLine(DataStream stream, int timeout)
        {
            // Thin wrapper over DataStream.ReadLine; read failures surface from there as
            // DataExchangeException or TimeoutException.
            return stream.ReadLine(timeout);
        }

        /// <summary>
        /// ACKor NAKの待ち受け処理
        /// async = false（同期処理）
        /// </summary>
        protected bool DataRecivedWaitForACKorNCK(DataStream stream, int timeout)
        {
            // Kept across iterations: if a read throws the end-code exception, the previous line
            // is examined again, and since it was neither ACK nor NAK the loop just reads on.
            String readString = string.Empty;
            bool ackFlag = false;
            bool nckFlag = false;

            do
            {
                try
                {
                    // A TimeoutException from the read is not caught here and ends the wait;
                    // ExportSerialMain counts it as one failed attempt.
                    readString = Stream_ReadLine(stream, timeout);
                }
                catch (DataExchangeException ex)
                {
                    // 終了コード以外の場合はスロー
                    if (ex.Id != DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
                    {
                        // Any other DataExchangeException, such as ERR_USERABORT, leaves the
                        // handshake.
                        throw ex;
                    }
                }

                // Only the first character decides; lines starting with anything else are ignored
                // and the loop reads again.
                if (0 < readString.Length)
                {
                    if (readString.ToCharArray()[0] == ACK_CODE)
                    {
                        ackFlag = true;
                    }
                    else if (readString.ToCharArray()[0] == NCK_CODE)
                    {
                        nckFlag = true;
                    }
                }

            }
            while (!ackFlag && !nckFlag);
            // true for ACK and false for NAK; apart from an exception there is no other way out of
            // the loop.
            return ackFlag;
        }

        #endregion 受信

        #region 送信

        /// <summary>
        /// Stream出力メソッド
        /// </summary>
        protected void Stream_WriteLine(DataStream stream, string strLine)
        {
            // The default timeout of -1 means a serial write that keeps timing out is retried
            // until it succeeds, fails another way or Cancel is set.
            Stream_WriteLine(stream, strLine, -1);
        }

        /// <summary>
        /// Stream出力メソッド
        /// </summary>
        protected void Stream_WriteLine(DataStream stream, string strLine, int timeout)
        {
            // Adds 500 for each TimeoutException from stream.WriteLine and compares the total with
            // the timeout argument: with a timeout of 2000, the fourth consecutive timeout raises
            // TimeoutException.
            int waitTime = 0;
            if (stream.Type == StreamType.Serial)
            {
                while (true)
                {
                    // シリアルの場合は送信処理も終了判定を行う
                    CheckCancel();

                    // タイムアウトの場合は、タイムアウトするまで
                    // 待ち続ける
                    try
                    {
                        stream.WriteLine(strLine);
                    }
                    catch (TimeoutException)
                    {
                        // メッセージが点滅したようになってしまうのを防止
                        TimerEnable(false);

                        // A timeout of zero or less disables the limit, so the loop retries
                        // indefinitely.
                        if (timeout > 0)
                        {
                            // 経過時間増加
                            waitTime += 500;
                            if (waitTime >= timeout)
                            {
                                throw new TimeoutException();
                            }
                        }
                        // Retries the same line; CheckCancel at the top of the loop is the way out
                        // on user abort.
                        continue;
                    }
                    catch
                    {
                        // Any other write failure is reported as an export connection error.
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_EXPORTCOMMECTION);
                    }
                    // Reached only after a write that did not throw.
                    break;
                }
            }
            else
            {
                // File writes get no retry and no cancel check; their exceptions propagate
                // unchanged.
                stream.WriteLine(strLine);
            }
        }

        /// <summary>
        /// データエクスポート処理メインルーチン
        /// （GTS型）
        /// </summary>
        protected void ExportModule(State state, DataExchangeParam param, DataStream stream)
        {
            // 出力データ
            List<string> ouputStringList = new List<string> { };

            // データ作成中で初期化
            StateMessage = Resources.DataExchangeMessage_ExportCreateData;
            // The first 0 to 10 of the bar covers building the output; the lines are then written
            // over 10 to 99.
            ProgressReport(0, 10);

            // Each state returns the next one from ExportExecute, and a null return ends the
            // chain. All lines are collected before anything is written, so a cancel while
            // building writes nothing.
            while (state != null)
            {
                List<string> result;
                // Hands this context to the state with the parameters; whatever the state puts in
                // result is appended in state order.
                state = state.ExportExecute(this, param, out result);
                ouputStringList.AddRange(result);

                // キャンセルチェック（ユーザー指定）
                CheckCancel();
            } // end of while

            ProgressReport(10, 99);

            // ファイルに出力
            double progressValue = 10;
            // Spreads 89 points over the lines: 45 lines give a step of about 1.98, so the last
            // report runs from about 97.0 to 99. With no lines the loop does not run and the value
            // is never used.
            double step = (ouputStringList.Count == 0) ? 99 : (99 - progressValue) / ouputStringList.Count;
            foreach (string result in ouputStringList)
            {
                // No ACK handshake here; for serial output each line only goes through
                // Stream_WriteLine's timeout retry.
                Stream_WriteLine(stream, result);
                WriteLine++;
                ProgressReport(progressValue, progressValue + step);
                progressValue += step;
            }

            if (stream.Type == StreamType.Serial)
            {
                // Only serial output is terminated with Ctrl-Z; a file just ends where the writes
                // stop.
                WriteEndCode(stream);
            }
        }

        /// <summary>
        /// データエクスポート処理メインルーチン
        /// （ステイト後）
        /// </summary>
        protected void ExportFileMain(DataStream stream, List<string> outStringList, double progressValue, double step)
        {
            // A null stream or list writes nothing and leaves the counters untouched.
            if ((null != stream) && (null != outStringList))
            {
                foreach (string resultString in outStringList)
                {
                    // エクスポートデータの作成
                    StateMessage = string.Format(Resources.DataExchangeMessage_Export, WriteLine);
                    // progressValue and step come from the caller, which decides what part of the
                    // bar this batch fills; progressValue is a by-value parameter, so advancing it
                    // here does not change the caller's copy.
                    Stream_WriteLine(stream, resultString);
                    WriteLine++;
                    ProgressReport(progressValue, progressValue + step);
                    progressValue += step;
                }
            }
        }

        /// <summary>
        /// データエクスポート処理メインルーチン
        /// （ステイト後、シリアルの場合）
        /// </summary>
        protected void ExportSerialMain(DataStream stream, List<string> outStringList, double progressValue, double step, int timeout)
        {
            if ((null != stream) && (null != outStringList))
            {
                foreach (string resultString in outStringList)
                {
                    // Attempts for this line; it is reset for every line, so the retry budget
                    // applies per line, not per export.
                    int Count = 0;

                    while (Count < MAX_RETRY_COUNT)
                    {
                        try
                        {
                            // エクスポートデータの作成
                            StateMessage = string.Format(Resources.DataExchangeMessage_Export, WriteLine);
                            // The whole line is resent on every attempt, after a NAK as well as
                            // after a timeout.
                            Stream_WriteLine(stream, resultString, timeout);

                            // ACKチェック（GTS型、シリアル）
                            if (DataRecivedWaitForACKorNCK(stream, timeout))
                            {
                                // タイマーを再開
                                TimerEnable(true);
                                // ACK received: stop retrying this line and move on to the next.
                                break;
                            }
                            // NAK received: the timer stays off and the loop tries again, using up
                            // one of the MAX_RETRY_COUNT attempts.
                            TimerEnable(false);
                        }
                        catch (TimeoutException)
                        {
                            // メッセージが点滅したようになってしまうのを防止
                            TimerEnable(false);
                        }

                        Count++;
                    }

                    // After 60 unacknowledged attempts the export stops with
                    // ERR_SERIAL_EXPORTTIMEOUT, and nothing more is sent, not even the end code.
                    if (Count >= MAX_RETRY_COUNT)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_EXPORTTIMEOUT);
                    }

                    // Counted only once the line has been acknowledged.
                    WriteLine++;
                    ProgressReport(progressValue, progressValue + step);
                    progressValue += step;
                }

                // データエクスポート処理終了
                WriteEndCode(stream);
            }
        }

        #endregion 送信

        /// <summary>
        /// エラー情報リストへの登録
        /// </summary>
        internal bool AddErrorInfoList(string pointName, DataExchangeException e, ref List<ErrorInfo> errorInfoList)
        {
            // Only range and length violations are recorded as per-line entries and reported as
            // handled with true. Any other ID returns false and leaves the list alone, so the
            // caller must deal with that exception itself.
            if ((e.Id == DataExchangeException.DeExceptionID.ERR_OVERRANGE)        ||
                (e.Id == DataExchangeException.DeExceptionID.ERR_PTNAMELENGTH_OVER) ||
                (e.Id == DataExchangeException.DeExceptionID.ERR_CODELENGTH_OVER))
            {
                errorInfoList = AddToErrorInfo(errorInfoList, e.Id, pointName, ReadLine + 1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// エラー情報リストに情報を追加
        /// </summary>
        /// <param name="ErrorInfoList">エラー情報リスト</param>
        /// <param name="id">ID</param>
        /// <param name="ptName">点名</param>
        /// <param name="lineNum">行</param>
        /// <returns>エラー情報リストを返す</returns>
        private List<ErrorInfo> AddToErrorInfo(List<ErrorInfo> ErrorInfoList, DataExchangeException.DeExceptionID id, string ptName, int lineNum)
        {
            // ErrorInfo is a struct, so the filled-in copy is what ends up in the list.
            ErrorInfo errorInfo = new ErrorInfo();
            errorInfo.id = id;
            errorInfo.PointName = ptName;
            errorInfo.LineNumber = lineNum;
            // The parameter shadows the ErrorInfoList property, so the list passed in is the one
            // changed and returned; a null list throws NullReferenceException here.
            ErrorInfoList.Add(errorInfo);
            return ErrorInfoList;
        }

        /// <summary>
        /// インポート時のプログレス報告と行の送り
        /// </summary>
        internal bool ImportProgressReport(DataStream stream, ref string stringLine, ref string nextStringLine)
        {
            // Works on a two-line window: stringLine is the line just handled and nextStringLine
            // the one already read ahead. If either is null, the window cannot move and false is
            // returned without counting.
            if ((stringLine != null) && (nextStringLine != null))
            {
                // Counting first means the progress below uses the new line count.
                ReadLine++;

                switch (stream.Type)
                {
                    case StreamType.File:
                        // プログレスバーへの返信(GTS型）
                        if (FileSize > 0)
                        {
                            // File progress is reported only when the size is known: the current
                            // line is committed to ReadDataSize, and the look-ahead line gives the
                            // next mark.
                            ProgressReport(CalcPerentReadSize(stringLine), CalcNextReadSize(nextStringLine));
                        }
                        break;

                    case StreamType.Serial:
                        // プログレスバーへの返信(GTS型、シリアル）
                        ProgressReport((ReadLine % 100), ((ReadLine + 1) % 100));
                        break;
                }

                // Shifts the window: the look-ahead becomes the current line, and its slot is
                // emptied for the caller to refill.
                stringLine = nextStringLine;
                nextStringLine = string.Empty;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stream読み込みメソッド
        /// </summary>
        protected string StreamReadLine(DataStream stream, int timeout)
        {
            // Only the serial path honours the timeout; file reads ignore it and stop at end of
            // file.
            if (stream.Type == StreamType.Serial)
            {
                return Stream_ReadLine(stream, timeout);
            }
            else
            {
                return Stream_ReadLine(stream);
            }
        }

        #endregion 送受信

        #endregion メソッド

        #region 内部クラス

        /// <summary>
        /// エラー情報
        /// </summary>
        public struct ErrorInfo
        {
            /// <summary>
            /// ポイント名
            /// </summary>
            public string PointName;

            /// <summary>
            /// 行数
            /// </summary>
            public int LineNumber;

            /// <summary>
            /// エラーID
            /// </summary>
            public DataExchangeException.DeExceptionID id;
        }

        #endregion 内部クラス
    }

    /// <summary>
    /// データエクスポートに必要な情報
    /// </summary>
    public class DataExchangeParam
    {
        #region コンストラクタ

        public DataExchangeParam()
        {
            // Parameterless construction leaves DataCenter null; SetJobDepend, which needs
            // DataCenter, runs only from the other constructor.
            Initalize();
        }

        private void Initalize()
        {
            // Every nested settings object is created with its defaults, so Const, Job, Settings
            // and ExportFilter are not null after construction.
            FilePath = string.Empty;
            Const = new Constant();
            Job = new JobDepend();
            Settings = new SettingsPrm();
            ExportFilter = new Export_Filter();
            return;
        }

        public DataExchangeParam(App.DataCenter dataCenter, string filePath)
        {
            // Defaults first, then job-specific values on top; DataCenter must be assigned before
            // SetJobDepend because SetJobDepend reads from it.
            Initalize();
            DataCenter = dataCenter;
            FilePath = filePath;
            SetJobDepend();
        }

        #endregion コンストラクタ

        private void SetJobDepend()
        {
            var io = new App.InstrumentPrmIO();
            // Loads the instrument parameters so that the model name and serial number can be
            // copied into Const.
            io.Read();
            Const.InstrumentName = io.ModelName;
            Const.SerialNumber = io.SerialNo;
            // Replaces the constructor's default program name with the one the app reports.
            Const.SoftName = App.Utility.GetProgramName();
            string versionNumber = string.Empty;
            string buildString = string.Empty;
            // If GetVersion returns false, SoftVersion keeps its empty default.
            if (true == App.Utility.GetVersion(ref versionNumber, ref buildString))
            {
                Const.SoftVersion = versionNumber;
            }

            Job.JobName = DataCenter.JobInfo.JobName;
            Job.LogFilePath = DataCenter.JobInfo.LogFilePath;
            // The boolean is converted to the enum by casting: AzimuthNorth true gives value 0,
            // false gives value 1.
            Job.CoordinateAzimuth = (Common.CoordinatePrmIO.AzimuthDirection)((true == DataCenter.JobInfo.AzimuthNorth) ? 0 : 1);
            Job.UseCRCorrection = DataCenter.JobInfo.UseCRCorrection;
            Job.CRConst = DataCenter.JobInfo.CRConst;
            Job.UseProjectionCorrection = DataCenter.JobInfo.UseProjectionCorrection;

            App.CoordinateControlList dbGlobalList = DataCenter.CoordinateControlList;
            // Passes references to eight of the data center's lists; assigning a List copies the
            // reference, so export states read the data center's own list objects.
            SetGlobalList(dbGlobalList.ListCC,
                          dbGlobalList.ListSS,
                          dbGlobalList.ListUDF,
                          dbGlobalList.ListCP,
                          dbGlobalList.ListBM,
                          dbGlobalList.ListMid,
                          dbGlobalList.ListEM,
                          dbGlobalList.ListIP);
        }

        #region プロパティ

        /// <summary>
        /// ジョブターゲットとI/Oクラスアクセスプロパティ
        /// </summary>
        public App.DataCenter DataCenter { get; set; }

        /// <summary>
        /// 出力先パス
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 出力書式
        /// </summary>
        public ExportFormat ExportFormat { get; set; }

        /// <summary>
        /// 入力書式
        /// </summary>
        public ImportFormat ImportFormat { get; set; }

        /// <summary>
        /// システム定義値管理プロパティ
        /// </summary>
        public Constant Const { get; private set; }

        /// <summary>
        /// ジョブ定義値管理プロパティ
        /// </summary>
        public JobDepend Job { get; private set; }

        /// <summary>
        /// 設定値管理プロパティ
        /// </summary>
        public SettingsPrm Settings { get; private set; }

        /// <summary>
        /// データベース値管理プロパティ
        /// </summary>
        public void SetGlobalList(List<DBManager.DbCoordinate> listCC,
                                  List<DBManager.DbCoordinate> listSS,
                                  List<DBManager.DbCoordinate> listUDF,
                                  List<DBManager.DbControlPoint> listCP,
                                  List<DBManager.DbBenchMark> listBM,
                                  List<DBManager.DbIntermediatePnt> listMid,
                                  List<DBManager.DbElementPnt> listEM,
                                  List<DBManager.DbPI> listIP)
        {
            // A new DbGlobalDataList starts with all twelve lists empty, and only eight are
            // replaced here. ListUVSS, ListXSec, ListXSecRoad and ListGM stay empty, and a null
            // argument leaves that list null.
            DbGlobalList = new DbGlobalDataList();
            DbGlobalList.ListCC = listCC;
            DbGlobalList.ListSS = listSS;
            DbGlobalList.ListUDF = listUDF;
            DbGlobalList.ListCP = listCP;
            DbGlobalList.ListBM = listBM;
            DbGlobalList.ListMid = listMid;
            DbGlobalList.ListEM = listEM;
            DbGlobalList.ListIP = listIP;
        }

        /// <summary>
        /// Filled only through SetGlobalList, which replaces the whole object each time.
        /// </summary>
        internal DbGlobalDataList DbGlobalList { get; set; }

        /// <summary>
        /// 条件値管理プロパティ
        /// </summary>
        public Export_Filter ExportFilter { get; set; }

        #endregion プロパティ

        #region 内部クラス

        /// <summary>
        /// システム定義値
        /// </summary>
        public class Constant
        {
            public Constant()
            {
                // Default program name, replaced by SetJobDepend when the data-center constructor
                // is used.
                SoftName = "LANDRiV";
                SoftVersion = string.Empty;
                InstrumentName = string.Empty;
                SerialNumber = string.Empty;
            }
            /// <summary>
            /// ソフトウェアのソフトウェア名
            /// </summary>
            public string SoftName { get; set; }

            /// <summary>
            /// ソフトウェアのバージョン
            /// </summary>
            public string SoftVersion { get; set; }

            /// <summary>
            /// 測量機器の名称
            /// </summary>
            public string InstrumentName { get; set; }

            /// <summary>
            /// 測量機器のシリアル番号
            /// </summary>
            public string SerialNumber { get; set; }
        };

        /// <summary>
        /// ジョブ定義値
        /// </summary>
        public class JobDepend
        {
            public JobDepend()
            {
                JobName = string.Empty;
                LogFilePath = string.Empty;
                // Default used until SetJobDepend copies the job's own CRConst.
                CRConst = 0.132;
                CoordinateAzimuth = Common.CoordinatePrmIO.AzimuthDirection.North;
            }
            /// <summary>
            /// ジョブ名
            /// </summary>
            public string JobName { get; set; }

            /// <summary>
            /// エクスポート先
            /// </summary>
            public string LogFilePath { get; set; }

            /// <summary>
            /// 地球曲率系数を使用するかどうか
            /// </summary>
            public Boolean UseCRCorrection { get; set; }

            /// <summary>
            /// 座標系投影歪補正を使用するかどうか
            /// </summary>
            public Boolean UseProjectionCorrection { get; set; }

            /// <summary>
            /// 地球曲率系数値
            /// </summary>
            public double CRConst { get; set; }

            /// <summary>
            /// N方位角かS方位角か
            /// </summary>
            public Common.CoordinatePrmIO.AzimuthDirection CoordinateAzimuth { get; set; }
        };

        /// <summary>
        /// 設定値
        /// </summary>
        public class SettingsPrm
        {
            public SettingsPrm()
            {
                // Default CSV column pattern, kept unless a caller assigns another one.
                CSV_Pattern = "Pt,N,E,Z,Cd,note";
                OverWriteAll = false;
                DspCode = false;
            }

            /// <summary>
            /// CCは点名に
            /// </summary>
            public bool SIMA_IsPointNoToPointName { get; set; }

            /// <summary>
            /// CSV出力パターン
            /// </summary>
            public string CSV_Pattern { get; set; }

            /// <summary>
            /// 上書き処理
            /// </summary>
            public bool OverWriteAll { get; set; }

            /// <summary>
            /// CDを表示するか
            /// </summary>
            public bool DspCode { get; set; }

            /// <summary>
            /// 座標系
            /// </summary>
            public bool CoordinateOrder { get; set; }

            /// <summary>
            /// 単位
            /// </summary>
            public int CoordinateDspLabel { get; set; }

            /// <summary>
            /// 水平角ゼロ方向
            /// </summary>
            public App.AngleH0Direction H0Direction { get; set; }

            /// <summary>
            /// 鉛直角ゼロ方向
            /// </summary>
            public App.AngleV0Direction V0Direction { get; set; }

            /// <summary>
            /// 気象補正
            /// True:ユーザ入力(気象データ取得しない),False:測定値
            /// </summary>
            public bool Meteorological  { get; set; }
        };


        /// <summary>
        /// 各種データベースのリスト
        /// </summary>
        internal class DbGlobalDataList
        {
            /// <summary>
            /// Every list starts empty rather than null, so any of them can be enumerated straight
            /// after construction.
            /// </summary>
            public DbGlobalDataList()
            {
                ListBM = new List<DBManager.DbBenchMark>();
                ListCC = new List<DBManager.DbCoordinate>();
                ListCP = new List<DBManager.DbControlPoint>();
                ListEM = new List<DBManager.DbElementPnt>();
                ListGM = new List<DBManager.DbGmElement>();
                ListIP = new List<DBManager.DbPI>();
                ListMid = new List<DBManager.DbIntermediatePnt>();
                ListSS = new List<DBManager.DbCoordinate>();
                ListUDF = new List<DBManager.DbCoordinate>();
                ListUVSS = new List<DBManager.DbCoordinate>();
                ListXSec = new List<DBManager.DbCoordinate>();
                ListXSecRoad = new List<DBManager.DbCoordinate>();
            }
            public List<DBManager.DbCoordinate> ListCC { get; set; }
            public List<DBManager.DbCoordinate> ListSS { get; set; }
            public List<DBManager.DbCoordinate> ListUDF { get; set; }
            public List<DBManager.DbCoordinate> ListUVSS { get; set; }
            public List<DBManager.DbCoordinate> ListXSec { get; set; }
            public List<DBManager.DbCoordinate> ListXSecRoad { get; set; }
            public List<DBManager.DbControlPoint> ListCP { get; set; }
            public List<DBManager.DbBenchMark> ListBM { get; set; }
            public List<DBManager.DbIntermediatePnt> ListMid { get; set; }
            public List<DBManager.DbElementPnt> ListEM { get; set; }
            public List<DBManager.DbPI> ListIP { get; set; }
            public List<DBManager.DbGmElement> ListGM { get; set; }
        }

        /// <summary>
        /// エクスポート用フィルター情報
        /// </summary>
        public class Export_Filter
        {
            public Export_Filter()
            {
                // All three filters start null until a caller assigns them, so code reading them
                // has to allow for null.
                DateTimes = null;
                StationIDs = null;
                Attribs = null;
            }

            /// <summary>
            /// 日付リスト
            /// </summary>
            public List<DateTime> DateTimes { get; set; }

            /// <summary>
            /// ステーションIDリスト
            /// </summary>
            public List<int> StationIDs { get; set; }

            /// <summary>
            /// 取得属性
            /// </summary>
            public Attrib Attribs { get; set; }

            /// <summary>
            /// Eight independent flags, all false until set.
            /// </summary>
            public class Attrib
            {
                public bool IsBM { get; set; }
                public bool IsCC { get; set; }
                public bool IsUDF { get; set; }
                public bool IsCP { get; set; }
                public bool IsCP_GNSS { get; set; }
                public bool IsEM { get; set; }
                public bool IsSS { get; set; }
                public bool IsSS_GNSS { get; set; }
            }
        }

        /// <summary>
        /// 観測記録用GNSSフィルタリングパラメータ
        /// </summary>
        public class Export_FilterGNSSLedger
        {
            /// <summary>
            /// 手簿記簿の作成
            /// </summary>
            public bool IsShuboKibo { get; set; }

            /// <summary>
            /// 照校用の記録簿作成
            /// </summary>
            public bool IsCoordExchange { get; set; }
            
            /// <summary>
            /// 生データの記録簿作成
            /// </summary>
            public bool IsDiff { get; set; }

            /// <summary>
            /// GPS観測結果座標一覧表の作成
            /// </summary>
            public bool IsCoordList { get; set; }
        }
        #endregion 内部クラス
    }

    #region その他

    /// <summary>
    /// シリアル用StreamReader
    /// </summary>
    public class DataStream
    {
        #region ファイル用メンバ

        /// <summary>
        /// Set only for StreamType.File with a non-empty path; otherwise it stays null, and file
        /// reads and writes then do nothing.
        /// </summary>
        private System.IO.Stream Stream { get; set; }               // ファイル入力ストリーム
        /// <summary>
        /// Used only by FileSize.
        /// </summary>
        private System.IO.FileInfo FileInfo { get; set; }	        // ファイル情報

        #endregion ファイル用メンバ

        #region シリアル用メンバ

        /// <summary>
        /// Signalled by DataStream_DataReceived when bytes arrive, and by the Cancel setter to wake
        /// a waiting read.
        /// </summary>
        private System.Threading.AutoResetEvent m_readStringEvent;  // 読み込み時の受信を通知するイベント
        /// <summary>
        /// Signalled only by the Cancel setter in this class.
        /// </summary>
        private System.Threading.AutoResetEvent m_sendStringEvent;  // 送信時の送信バッファが空を通知するイベント

        public StreamType Type { get; set; }                        // ストリーム種別
        public Communications.BaseBluetooth CommObject { get; set; } // Bluetooth制御モジュール
        /// <summary>
        /// Every line is converted to and from bytes with Shift JIS.
        /// </summary>
        private System.Text.Encoding Encoding = System.Text.Encoding.GetEncoding("shift_jis");
        /// <summary>
        /// Line length limit in bytes for both read paths, and the most bytes pulled from the port
        /// in one fill.
        /// </summary>
        private const int MAX_LENGTH = 128;

        private bool m_cancel = false;


        /// <summary>
        /// Bytes received from the port but not yet returned as a line; each entry holds one value
        /// from ReadByte.
        /// </summary>
        private List<int> ReadBuffer { get; set; }                  // 読み込みバッファー

        private const char XON_CODE = (char)0x11;
        private const char XOFF_CODE = (char)0x13;



        /// <summary>
        /// When true, an XOFF goes out on every receive event and an XON before each wait for data,
        /// pausing the peer between reads.
        /// </summary>
        public bool XonXoff { get; set; }                           // XON/XOFF制御（受信バッファ溢れ防止用）
        /// <summary>
        /// Becomes true once a Ctrl-Z byte is scanned in the receive buffer; this class never
        /// resets it.
        /// </summary>
        public bool EndCode { get; private set; }                   // 終了コードの判定

        #endregion シリアル用メンバ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, StreamType type, Communications.BaseBluetooth commObject)
        {
            this.Type = type;
            // Cleared first so a File stream never holds a port, even if one is passed in.
            this.CommObject = null;

            switch (type)
            {
                case StreamType.File:
                    InitializeFile(path, mode, access);
                    break;

                case StreamType.Serial:
                    InitializeSerial(commObject);
                    break;

                default:
                    // Any StreamType other than File or Serial is rejected.
                    throw new Exception();
            }
        }

        /// <summary>
        /// 初期化処理メソッド（ファイル）
        /// </summary>
        private void InitializeFile(string path, System.IO.FileMode mode, System.IO.FileAccess access)
        {
            // An empty path opens nothing; FileSize then reports 0, and reads return empty
            // strings.
            if (!string.IsNullOrEmpty(path))
            {
                this.Stream = new System.IO.FileStream(path, mode, access);
                this.FileInfo = new System.IO.FileInfo(path);
            }
        }

        /// <summary>
        /// 初期化処理メソッド（シリアル）
        /// </summary>
        private void InitializeSerial(Communications.BaseBluetooth commObject)
        {
            if (null != commObject)
            {
                this.CommObject = commObject;
                // The handler wakes ReadLineForSerial when data arrives; Close removes it again.
                this.CommObject.DataReceived += new Communications.SerialDataReceivedEventHandler(DataStream_DataReceived);
            }
            // 読み込みバッファ作成
            this.ReadBuffer = new List<int>();
            this.ReadBuffer.Clear();
            // 受信時のイベント通知設定
            this.m_readStringEvent = new System.Threading.AutoResetEvent(false);
            // 送信時の送信バッファ判定イベント設定
            this.m_sendStringEvent = new System.Threading.AutoResetEvent(false);
        }

        /// <summary>
        /// 読み込みファイルのファイルサイズを返す
        /// </summary>
        public long FileSize
        {
            get
            {
                // Serial streams and file streams opened with an empty path have no file info, so
                // 0 is reported.
                if (null == this.FileInfo)
                {
                    return 0;
                }
                return this.FileInfo.Length;
            }
        }

        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        public bool Cancel
        {
            set
            {
                // Besides storing the flag, it signals both events so that a blocked serial read
                // wakes up, sees m_cancel and throws ERR_USERABORT.
                m_cancel = value;

                // 読み込みフラグ（文字がきたとき）
                if (null != this.m_readStringEvent)
                {
                    this.m_readStringEvent.Set();
                }

                // 送信フラグ（送信バッファが空の時）
                if (null != this.m_sendStringEvent)
                {
                    this.m_sendStringEvent.Set();
                }
            }
        }

        /// <summary>
        /// ReadLine動作
        /// </summary>
        public string ReadLine()
        {
            // -1 makes a serial read wait without limit.
            return ReadLine(-1);
        }

        /// <summary>
        /// ReadLine動作
        /// </summary>
        public string ReadLine(int timeout)
        {
            if (Type == StreamType.Serial)
            {
                return ReadLineForSerial(timeout);
            }
            else
            {
                return ReadLineForFile();
            }
        }

        /// <summary>
        /// シリアル読み込み動作
        /// </summary>
        private string ReadLineForSerial(int timeout)
        {
            bool isLoop = true;
            // Set when the buffer holds bytes but no complete line, forcing a fresh fill from the
            // port on the next pass.
            bool isFirstRead = false;

            try
            {
                do
                {
                    // Refills when the buffer is empty or the last scan found no '\n'; otherwise a
                    // line left over from an earlier fill is served without touching the port.
                    if ((ReadBuffer.Count == 0) || isFirstRead)
                    {
                        isFirstRead = false;

                        // 空の時はスレッド内のイベント待ち
                        if (XonXoff)
                        {
                            // スレッドに入る前に送信を済ませる
                            SendXon(this.CommObject);
                        }

                        // Waits only when the port has nothing pending. WaitOne(-1) waits forever,
                        // while a positive timeout in milliseconds that expires raises
                        // TimeoutException.
                        if ((CommObject.BytesToRead == 0) && !m_readStringEvent.WaitOne(timeout))
                        {
                            throw new TimeoutException();
                        }
                        int bytesToRead = CommObject.BytesToRead;

                        // At most 128 bytes per fill; the rest stays in the port for the next
                        // round.
                        bytesToRead = Math.Min(MAX_LENGTH, bytesToRead);

                        // 受信データをバッファに取り込む
                        while (bytesToRead > 0)
                        {
                            bytesToRead--;

                            int data = CommObject.ReadByte();
                            ReadBuffer.Add(data);
                        }
                    }

                    if (m_cancel)
                    {
                        // Checked after the wait because the Cancel setter wakes that wait through
                        // the event.
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_USERABORT);
                    }

                    int LineCount = 0;
                    bool isWhiteLine = false;
                    // Scans from the start up to the first '\n'; a Ctrl-Z anywhere in that range
                    // sets EndCode.
                    foreach (int inValue in ReadBuffer)
                    {
                        LineCount++;
                        if ((byte)inValue == 0x1a)
                        {
                            this.EndCode = true;
                        }
                        if ((byte)inValue == (byte)'\n')
                        {
                            isWhiteLine = true;
                            break;
                        }
                        // A 129th byte that is not '\n' is a format error, so a line can hold at
                        // most 128 bytes before its '\n'.
                        if (LineCount > MAX_LENGTH)
                        {
                            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                        }
                    }

                    if (isWhiteLine)
                    {
                        // Copies the line, terminator included, so the returned string ends with
                        // the '\n'.
                        byte[] buffer = new byte[LineCount];
                        for (int i = 0; i < LineCount; i++)
                        {
                            buffer[i] = (byte)ReadBuffer[i];
                        }
                        string readString = ByteArrayToString(buffer, LineCount);
                        // Removes only this line; the bytes of following lines stay for the next
                        // call.
                        ReadBuffer.RemoveRange(0, LineCount);

                        isLoop = false;
                        return readString;
                    }
                    else
                    {
                        isFirstRead = true;
                    }

                } while (isLoop);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the port is reported as an import connection
                // error.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_IMPORTCOMMECTION);
            }

            return string.Empty;
        }

        /// <summary>
        /// ファイル読み込み動作
        /// </summary>
        private string ReadLineForFile()
        {
            if (this.Stream != null)
            {
                byte[] buffer = new byte[MAX_LENGTH];
                int val = 0;
                int LineCount = 0;
                // Reads byte by byte until '\n' or end of file; the terminator is kept in the
                // returned text.
                while ((val = this.Stream.ReadByte()) != -1)
                {
                    buffer[LineCount++] = (byte)val;
                    // This check runs before the '\n' test, so storing a 128th byte fails even
                    // when it is the newline: file lines are limited to 127 bytes including the
                    // terminator.
                    if (LineCount >= MAX_LENGTH)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    if ((byte)val == '\n')
                    {
                        break;
                    }
                }
                // At end of file the bytes read so far are returned, and an empty string once
                // nothing is left.
                return ByteArrayToString(buffer, LineCount);
            }
            return string.Empty;
        }

       

        /// <summary>
        /// 送信処理
        /// </summary>
        public void WriteLine(string value)
        {
            // Null or empty strings send nothing, and no newline is added, so any terminator must
            // already be in value.
            if (!string.IsNullOrEmpty(value))
            {
                byte[] writeValue;
                int count = 0;
                if (Type != StreamType.Serial)
                {
                    if (this.Stream != null)
                    {
                        // Conversion throws RXL_ERR_PointName before anything is written when the
                        // text fails the Shift JIS check.
                        StringToByteArray(value, out writeValue, out count);
                        this.Stream.Write(writeValue, 0, count);
                    }
                }
                else
                {
                    if (null != this.CommObject)
                    {
                        StringToByteArray(value, out writeValue, out count);
                        this.CommObject.Write(writeValue, 0, writeValue.Length);
                    }
                }
            }
        }

        /// <summary>
        /// クローズ処理
        /// </summary>
        public void Close()
        {
            // File streams are closed; a serial close only detaches from the port and releases the
            // events, and does not close the port itself.
            if (Type != StreamType.Serial)
            {
                if (this.Stream != null)
                {
                    this.Stream.Close();
                }
            }
            else
            {
                if (null != this.CommObject)
                {
                    // Removing a newly created delegate works because delegates for the same
                    // method and target compare equal.
                    this.CommObject.DataReceived -= new Communications.SerialDataReceivedEventHandler(DataStream_DataReceived);
                    this.CommObject = null;
                }
                // 読み込みイベントハンドルを破棄
                if (null != this.m_readStringEvent)
                {
                    this.m_readStringEvent.Close();
                    // Nulling the events makes the Cancel setter and the receive handler skip them
                    // afterwards.
                    this.m_readStringEvent = null;
                }
                // 送信イベントハンドルを破棄
                if (null != this.m_sendStringEvent)
                {
                    this.m_sendStringEvent.Close();
                    this.m_sendStringEvent = null;
                }
                // 読み込みバッファを破棄
                this.ReadBuffer.Clear();
            }
        }

        #region 内部過程

        /// <summary>
        /// 受信終了イベント
        /// </summary>
        void DataStream_DataReceived(object sender, Communications.SerialDataReceivedEventArgs e)
        {
            // Runs on the port's receive notification; senders that are not a BaseBluetooth are
            // ignored.
            Communications.BaseBluetooth serialPort = sender as Communications.BaseBluetooth;

            if (null != serialPort)
            {
                if (XonXoff)
                {
                    // Each receive event asks the peer to pause; ReadLineForSerial sends XON
                    // before it next waits, so the peer resumes when more data is needed.
                    SendXoff(serialPort);
                }

                // The reader is signalled only when bytes are actually pending.
                if (serialPort.BytesToRead > 0)
                {
                    if (null != this.m_readStringEvent)
                    {
                        // 受信を通知
                        this.m_readStringEvent.Set();
                    }
                }
            }
        }

        #region 送受信

        /// <summary>
        /// バイト列から文字列に変換
        /// </summary>
        private string ByteArrayToString(byte[] buffer, int count)
        {
            try
            {
                if (null != this.Encoding)
                {
                    return this.Encoding.GetString(buffer, 0, count);
                }
            }
            catch
            {
                // Any decoding error is reported as a format error.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            return string.Empty;
        }

        /// <summary>
        /// 文字列をバイト列に変換
        /// </summary>
        private void StringToByteArray(string value, out byte[] writeValue, out int count)
        {
            writeValue = new byte[1];
            count = 0;

            if (null != this.Encoding)
            {
                writeValue = this.Encoding.GetBytes(value);

                // The bytes are produced before the check, but RXL_ERR_PointName is thrown before
                // they are used when App.InputDataEdit.CheckSHIFTJIS rejects the text.
                if (!CheckSHIFTJIS(value))
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.RXL_ERR_PointName);
                }

                count = this.Encoding.GetByteCount(value);
            }
        }

        /// <summary>
        /// SHIFT-JIS変換チェック
        /// </summary>
        private static bool CheckSHIFTJIS(string checkString)
        {
            String returnString = string.Empty;
            // Only the part before the first CRLF is checked, so the terminator and anything after
            // it are not validated; without a CRLF the whole string is checked.
            int whiteIndex = checkString.IndexOf("\r\n");
            if ((0 <= whiteIndex) && (whiteIndex < checkString.Length))
            {
                returnString = checkString.Substring(0, whiteIndex);
            }
            else
            {
                returnString = checkString;
            }

            return App.InputDataEdit.CheckSHIFTJIS(returnString);
        }

        private static void SendXoff(Communications.BaseBluetooth port)
        {
            SendXOnXOff(port, false);
        }

        private static void SendXon(Communications.BaseBluetooth port)
        {
            SendXOnXOff(port, true);
        }

        /// <summary>
        /// XON/XOFFの送信
        /// </summary>
        private static void SendXOnXOff(Communications.BaseBluetooth port, bool isXOn)
        {
            if (port != null)
            {
                // A single control character, written as a one-element char array.
                char[] code = { isXOn ? XON_CODE : XOFF_CODE };

                try
                {
                    port.Write(code, 0, 1);
                }
                catch (TimeoutException)
                {
                    // A timed-out XON or XOFF is dropped silently, so flow control does not abort
                    // a transfer; other failures become import connection errors.
                    return;
                }
                catch
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_IMPORTCOMMECTION);
                }
            }
        }

        #endregion 送受信

        #endregion 内部過程
    }

    /// <summary>
    /// 例外処理
    /// </summary>
    public class DataExchangeException : Exception
    {
        #region ENUM

        /// <summary>
        /// エラーID
        /// </summary>
        public enum DeExceptionID
        {
            APA_ERR_CKSILLEGAL, // チェックサムエラー
            ERR_USERABORT,      // ユーザー中止
            ERR_FORMAT,         // 書式エラー
            ERR_OVERRANGE,      // 値域外
            ERR_TIMEOUT,        // タイムアウトした
            ERR_DBREGIST,       // データベース登録エラー
            ERR_NODATA,         // データがありません
            ERR_ROADDATAEXIST,  // 道路データが既に存在する場合はエラー
            ERR_PTNAMELENGTH_OVER,  // 点名文字数オーバエラー
            ERR_CODELENGTH_OVER,  // Code文字数オーバーエラー
            RXL_ERR_PointName,  // 利用できない点名を設定されました
            ERR_SERIAL_IMPORTCOMMECTION,     // 通信確立中にImportができなかった
            ERR_SERIAL_EXPORTCOMMECTION,     // 通信確立中にExportができなかった
            ERR_SERIAL_EXPORTTIMEOUT,        // タイムアウトした
            ERR_SERIAL_IMPORTTIMEOUT,        // タイムアウトした
            ERR_SERIAL_END_CODE,             // ENDコードが送られてきた
        }

        #endregion ENUM

        #region フィールド
        private DeExceptionID m_id;					// エラーID
        /// <summary>
        /// Set only through ErrLine; the constructor leaves it at 0.
        /// </summary>
        private int m_errLine;						// 例外が発生した行数
        #endregion フィールド

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ（１）
        /// </summary>
        public DataExchangeException(DeExceptionID id)
        {
            // Only the ID is stored and Message keeps the base Exception default, so callers
            // identify the failure by Id.
            m_id = id;
        }

        #endregion コンストラクタ

        #region プロパティ

        /// <summary>
        /// エラー状態を設定・参照する
        /// </summary>
        public DeExceptionID Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// エラー行を設定・参照する
        /// </summary>
        public int ErrLine
        {
            get { return m_errLine; }
            set { m_errLine = value; }
        }

        #endregion プロパティ
    }

    /// <summary>
    /// エラー情報クラス
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// 読込行数List
        /// </summary>
        public List<Context.ErrorInfo> List { get; set; }
    }

    #endregion その他
}
