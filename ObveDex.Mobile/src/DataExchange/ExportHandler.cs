/*
 * Runs one export: the constructor picks a format-specific Context from the ExportFormat and opens
 * a DataStream (file or serial) at the given path, then Export hands the parameters and the stream
 * to that Context. The handler owns the stream, and Export closes and clears it whatever the
 * outcome, so the stream serves a single Export call. Errors during Export are rethrown as plain
 * Exceptions carrying a resource message. A user cancel is the exception: it is rethrown as a
 * DataExchangeException with ERR_USERABORT. Some failures without a stream are swallowed, and a
 * partially written output file is deleted when it exists. SetCancelFlag raises the cancel flag on
 * both the Context and the stream.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.DataExchange
{
    internal class ExportHandler
    {
        /// <summary>
        /// The Context is built before the stream, so the Context is set up even if the stream
        /// cannot be opened. Stream setup failures leave the constructor as plain Exceptions with a
        /// serial or a generic export message.
        /// </summary>
        public ExportHandler(StreamType streamType, string path, ExportFormat format, BaseBluetooth commObject = null)
        {
            this.ExportFormat = format;

            // コンテキスト初期化
            InitializeContext(format);

            // ストリーム初期化
            InitializeStream(streamType, path, format, commObject);
        }

        #region Properties
        /// <summary>
        /// Kept so Export can stamp it into param.ExportFormat, replacing whatever the caller put
        /// there.
        /// </summary>
        private ExportFormat ExportFormat { get; set; }
        #endregion

        /// <summary>
        /// Stays null for formats that InitializeContext does not map to a Context class.
        /// </summary>
        public Context Context { get; private set; }
        /// <summary>
        /// Owned by this handler: created in InitializeStream, closed and set to null in
        /// FinallyModule, and never created for XSections or IntermediatePoint.
        /// </summary>
        private DataStream Stream { get; set; }

        // ********************************
        //　コンテキスト作成メソッド（本体）
        // ********************************
        private void InitializeContext(ExportFormat format)
        {
            // Several formats share one Context class. For example, CSV_Coord and
            // CSV_CrossRoadCoord both get CSVContext, and SDR2x_Raw and SDR33_Raw both get
            // SDRRawContext. The format itself reaches the Context only through
            // param.ExportFormat, which Export sets.
            switch (format)
            {
                case ExportFormat.Bellerio_Raw:              // Bellerio Raw
                    this.Context = new BellerioRawContext();
                    break;
                case ExportFormat.CSV_Coord:
                case ExportFormat.CSV_CrossRoadCoord:     // CSV（座標値）
                    this.Context = new CSVContext();
                    break;
                case ExportFormat.APA_Coord:              // 器機間通信システム（座標値）
                    this.Context = new APACoordContext();
                    break;
                case ExportFormat.SIMA_Coord:             // 情報化施工データ（座標値）
                case ExportFormat.SIMA_CoordXSecMeasure:  // 情報化施工データ（座標値／側線出来形座標）
                    this.Context = new SIMACoordContext();
                    break;
                case ExportFormat.SIMA_Road:              // 情報化施工データ（道路形状）
                    this.Context = new SIMARoadContext();
                    break;
                case ExportFormat.SIMA_CrossRaw:          // 既存点杭心杭測量結果（Raw）
                    this.Context = new SIMACrossRawContext();
                    break;
                case ExportFormat.SIMA_CrossResult:       // 既存点杭心杭測量結果
                    this.Context = new SIMACrossResultContext();
                    break;
                case ExportFormat.SIMA_CrossRoadResult:   // 道路中心線杭測量結果
                    this.Context = new SIMACrossRoadResultContext();
                    break;
                case ExportFormat.SIMA_CrossRoadCoord:    // 道路中心線杭座標
                    this.Context = new SIMACrossRoadCoordContext();
                    break;
                case ExportFormat.APA_Raw:                // 器機間通信システム（Raw）
                    this.Context = new APARawContext();
                    break;
                case ExportFormat.SDR2x_Coord:            // SDR座標値（SDR2x・最終データのみ）
                case ExportFormat.SDR33_Coord:            // SDR座標値（SDR33・全データ）
                    this.Context = new SDRCoordContext();
                    break;
                case ExportFormat.SDR2x_Raw:              // SDR Raw  Version2.x
                case ExportFormat.SDR33_Raw:              // SDR Raw  Version3.3
                    this.Context = new SDRRawContext();
                    break;
                // These formats, like any value not listed in this switch, leave Context null.
                case ExportFormat.APA_Tsuikai:            // APA 追開情報
                case ExportFormat.XSections:              // 横断測量結果
                case ExportFormat.IntermediatePoint:      // 中間杭測量結果
                case ExportFormat.Log_HTML:               // ログファイル
                case ExportFormat.RXL_Road:               // RXL（道路中心線）
                    break;
            }
        }

        // *****************************
        // ストリーム作成メソッド（本体）
        // *****************************
        private void InitializeStream(StreamType streamType, string path, ExportFormat format, BaseBluetooth commObject)
        {
            try
            {
                // Cross-section and intermediate-point results get no DataStream, so Stream stays
                // null for them and Export passes null to the Context.
                if (format != ExportFormat.XSections &&
                    format != ExportFormat.IntermediatePoint)
                {
                    // Requests FileMode.Create with write access, which creates the file or
                    // overwrites an existing one at path.
                    Stream = new DataStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, streamType, commObject);

                    if (Stream != null && Stream.Type == StreamType.Serial)
                    {
                        SetSerialXonXoff(format, commObject);
                    }
                }
            }
            catch
            {
                // Any failure while opening or configuring the stream is replaced by an Exception
                // whose message depends only on the requested stream type, and the original
                // exception is dropped.
                if (streamType == StreamType.Serial)
                {
                    // シリアルストリームの場合
                    throw new Exception(Resources.DataExchangeMessage_SerialExportCommection);
                }
                else
                {
                    throw new Exception(Resources.DataExchangeMessage_ExportFaild);
                }
            }
        }

        // ********************
        // XOnXoff設定メソッド
        // ********************
        private void SetSerialXonXoff(ExportFormat format, BaseBluetooth commObject)
        {
            // Without a comm object, the stream's XonXoff setting is left as DataStream set it.
            if (commObject != null)
            {
                switch (format)
                {
                    case ExportFormat.Bellerio_Raw:              // Bellerio Raw
                    case ExportFormat.CSV_Coord:              // CSV
                    case ExportFormat.APA_Coord:              // 器機間通信システム（座標値）
                        if (Stream != null)
                        {
                            Stream.XonXoff = false;
                        }
                        break;
                    default:
                        if (Stream != null)
                        {
                            Stream.XonXoff = false;
                        }
                        break;
                }
            }
        }

        // **********************
        // コンテキスト実行メソッド
        // **********************
        public void Export(DataExchangeParam param,
                           ProgressReportDelegate progressCallback = null,
                           ProgressTimerEnableDelegate timerEnableCallback = null)
        {
            try
            {
                if (Stream != null)
                {
                    if (Stream.Type == StreamType.Serial) {
                        // Pending serial output from an earlier transfer is discarded before this
                        // export starts writing.
                        Stream.CommObject.DiscardOutBuffer();
                    }
                }

                // Null callbacks are allowed by the parameter defaults and are passed on to the
                // Context as they are.
                Context.ProgressReportCallback = progressCallback;
                Context.TimerEnableCallback = timerEnableCallback;
                param.ExportFormat = ExportFormat;
                // Stream is null here for XSections and IntermediatePoint, and also after an
                // earlier Export on this handler has cleared it.
                Context.Export(param, Stream);
            }
            catch (DataExchangeException eDE)
            {
                // This module always throws, so Export never returns normally after a
                // DataExchangeException.
                DataExchangeExceptionModule(param, eDE);
            }
            catch
            {
                // This module can return without throwing when there is no stream and the path is
                // not .xml, and in that case Export ends normally.
                OtherExceptionModule(param);
            }
            finally
            {
                // Runs after either exception module has thrown, so the stream is closed and
                // cleared in every outcome.
                FinallyModule();
            }
        }

        /// <summary>
        /// Always throws. Example: Context.Export throws ERR_NODATA while writing to a file stream
        /// whose file exists. The stream is closed, the file is deleted, and an Exception with the
        /// ExportNoData resource text is thrown. Output already sent over a serial stream is left
        /// as it is.
        /// </summary>
        private void DataExchangeExceptionModule(DataExchangeParam param, DataExchangeException exception)
        {
            if (Stream != null &&
                Stream.Type == StreamType.File &&
                System.IO.File.Exists(param.FilePath))
            {
                Stream.Close();         // ストリームはnullのままになるため、以下の情報を参照するタイミングがあるかもしれないため、内部でnullにはしていない
                System.IO.File.Delete(param.FilePath);
            }

            // A user abort is rethrown as a new DataExchangeException, so callers can tell a
            // cancel from a failure by exception type. Every other Id becomes a plain Exception
            // with a message.
            if (exception.Id != DataExchangeException.DeExceptionID.ERR_USERABORT)
            {
                string msg = string.Empty;

                switch (exception.Id)
                {
                    case DataExchangeException.DeExceptionID.ERR_NODATA:                         // 保存データなし
                        msg = Resources.DataExchangeMessage_ExportNoData;
                        break;
                    case DataExchangeException.DeExceptionID.ERR_SERIAL_EXPORTTIMEOUT:           // シリアル通信出力時のタイムアウト
                        msg = Resources.DataExchangeMessage_SerialExportTimeout;
                        break;
                    case DataExchangeException.DeExceptionID.ERR_SERIAL_EXPORTCOMMECTION:        // シリアル通信が正常に行われなかったため、出力に失敗しました。
                        msg = Resources.DataExchangeMessage_SerialExportCommection;
                        break;
                    case DataExchangeException.DeExceptionID.RXL_ERR_PointName:                  // 出力する点名に無効な文字(漢字など)が含まれています。
                        msg = Resources.DataExchangeMessage_ExportInvalidString;
                        break;
                    default:
                        // Ids without their own resource text pass the exception's own message
                        // through.
                        msg = exception.Message;
                        break;
                }

                // 以下に抜けます。
                throw new Exception(msg);
            }
            else
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_USERABORT);
            }
        }

        /// <summary>
        /// Handles any exception from Export other than a DataExchangeException. With a file
        /// stream, it closes the stream, deletes an existing file and throws the generic failure.
        /// With a serial stream, it throws the serial message. With no stream, it acts only on
        /// paths with an .xml extension.
        /// </summary>
        private void OtherExceptionModule(DataExchangeParam param)
        {
            if (Stream != null)
            {
                if (Stream.Type == StreamType.File)
                {
                    if (System.IO.File.Exists(param.FilePath))
                    {
                        // Close may itself fail on a half-written stream. That failure is ignored,
                        // and the finally block still deletes the file.
                        try
                        {
                            // ストリームがクローズされていないかもしれない
                            Stream.Close();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            System.IO.File.Delete(param.FilePath);
                        }
                    }

                    // 以下に抜けます。
                    throw new Exception(Resources.DataExchangeMessage_ExportFaild);
                }
                else
                {
                    // 以下に抜けます。
                    throw new Exception(Resources.DataExchangeMessage_SerialExportCommection);
                }
            }
            else
            {
                // ToLower makes the extension check case-insensitive, so OUT.XML also matches. For
                // any other extension, this method returns and Export ends without an error.
                if (System.IO.Path.GetExtension(param.FilePath).ToLower() == ".xml")
                {
                    if (System.IO.File.Exists(param.FilePath))
                        System.IO.File.Delete(param.FilePath);

                    // 以下に抜けます。
                    throw new Exception(Resources.DataExchangeMessage_ExportFaild);
                }
            }
        }

        /// <summary>
        /// Clears Stream after closing it, so later code finds no stream rather than a closed one.
        /// </summary>
        private void FinallyModule()
        {
            if (Stream != null)
            {
                Stream.Close();
                Stream = null;
            }
        }

        // ********************
        // キャンセルフラグ設定メソッド
        // ********************
        public void SetCancelFlag()
        {
            // Each flag is set only on an object that exists. State.CheckCancel turns
            // Context.Cancel into an ERR_USERABORT exception, which Export rethrows as a
            // DataExchangeException.
            if (Context != null)
                Context.Cancel = true;

            if (Stream != null)
                Stream.Cancel = true;
        }
    }
}
