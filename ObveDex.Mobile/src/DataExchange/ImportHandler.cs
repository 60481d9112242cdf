/*
 * Runs an import in two stages. The constructor picks a format-specific Context from the chosen
 * ImportFormat and opens a read-only DataStream, and Import then hands the stream and the
 * parameters to that context. Import, SetCancelFlag and the cleanup step all share the context and
 * the stream. The finally block closes the stream and sets it to null, so a handler can import
 * only once. DataExchangeException codes become plain exceptions that carry localized messages,
 * except user abort, which keeps its DataExchangeException type. A run that reads zero lines is
 * reported as having no data.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// インポート画面で指定されたフォーマットのコンテキストを作成して、インポート開始処理
    /// </summary>
    public class ImportHandler
    {
        public ImportHandler(StreamType streamType, string path, ImportFormat format, BaseBluetooth commObject, string zmodemPortName)
        {
            // The format is kept so that Import can copy it into the parameters.
            this.ImportFormat = format;
            // The context is created before the stream is opened. For formats that
            // InitializeContext does not map, Context stays null.
            InitializeContext(format);
            InitializeStream(streamType, path, format, commObject);
        }

        /// <summary>
        /// Get and Set ImportFormat
        /// </summary>
        private ImportFormat ImportFormat { get; set; }

        /// <summary>
        /// Initialize for DataStream
        /// インポート指定データストリームを初期化する。
        /// </summary>
        /// <param name="streamType"></param>
        /// <param name="path"></param>
        /// <param name="format"></param>
        /// <param name="commObject"></param>
        private void InitializeStream(StreamType streamType, string path, ImportFormat format, BaseBluetooth commObject)
        {
            try
            {
                // A missing file or an unavailable connection makes this throw. The catch below
                // replaces that error with a localized message chosen by stream type.
                Stream = new DataStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, streamType, commObject);
                // XON/XOFF flow control is turned off for remote files and for CSV coordinate
                // imports. Other non-file streams lose it only when a Bluetooth object was
                // supplied. Local files are left as opened.
                if (Stream != null && (Stream.Type != StreamType.File))
                {
                    if (Stream.Type == StreamType.RemoteFile)
                    {
                        Stream.XonXoff = false;
                    }
                    else if (format == ImportFormat.CSV_Coord)
                    {
                        Stream.XonXoff = false;
                    }
                    else
                    {
                        if (commObject != null)
                            Stream.XonXoff = false;
                    }
                }
            }
            catch
            {
                // The caught exception is dropped. Serial and remote-file sources get the
                // connection message, and every other type gets the generic import-failed message.
                if (streamType == StreamType.Serial || streamType == StreamType.RemoteFile)
                {
                    throw new Exception(Resources.DataExchangeMessage_SerialImportConnection);
                }
                else
                {
                    throw new Exception(Resources.DataExchangeMessage_ImportFaild);
                }
            }
        }

        /// <summary>
        /// Initialize for Context
        /// ファイルフォーマットを指定し、それぞれのコンテキストを初期化する。
        /// </summary>
        /// <param name="format"></param>
        private void InitializeContext(ImportFormat format)
        {
            switch (format)
            {
                // Both CSV variants map to the same CSVContext.
                case ImportFormat.CSV_Coord:
                case ImportFormat.CSV_CoordGNSSControl:
                    this.Context = new CSVContext();
                    break;
                case ImportFormat.SIMA_Coord:
                    this.Context = new SIMACoordContext();
                    break;
                case ImportFormat.SIMA_Road:
                    this.Context = new SIMARoadContext();
                    break;
                case ImportFormat.APA_Coord:
                    this.Context = new APACoordContext();
                    break;
                // GTFormControl, RXL_Road and any unlisted format assign no context, so Context
                // stays null and the callback assignment in Import would throw.
                case ImportFormat.GTFormControl:
                case ImportFormat.RXL_Road:
                    break;
                default:
                    break;
            }
        }

        public Context Context { get; private set; }

        private DataStream Stream { get; set; }

        /// <summary>
        /// インポート開始処理
        /// インポート開始処理を行う
        /// </summary>
        /// <param name="param">インポートパラメータ</param>
        /// <param name="progressReportCallback">ProgressBarを更新するデリゲートメソッド</param>
        /// <param name="timerEnableCallback">タイマーを有効・無効にするデリゲートメソッド</param>
        /// <param name="errorInfoList">エラー情報リスト</param>
        /// <exception cref="NullReferenceException"></exception>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="DataExchangeException"></exception>
        public void Import(DataExchangeParam param, ProgressReportDelegate progressReportCallback, ProgressTimerEnableDelegate timerEnableCallback, ref List<Context.ErrorInfo> errorInfoList)
        {
            try
            {
                // シリアル、RemoteFileの場合は、OverwriteAllをTrueに設定し直し、シリアルの場合は入力バッファのクリア
                if (Stream.Type == StreamType.Serial || Stream.Type == StreamType.RemoteFile)
                {
                    // Serial and remote-file imports force overwrite-all. This writes into the
                    // settings object the caller passed in.
                    param.Settings.OverWriteAll = true;

                    if (Stream.Type == StreamType.Serial)
                    {
                        // Clearing the serial input buffer first drops bytes that arrived before
                        // the import started, so they are not read as data.
                        Stream.CommObject.DiscardInBuffer();
                    }
                }
                param.ImportFormat = this.ImportFormat;

                // The callbacks are attached before Import so that the context can report progress
                // and switch the timer during the run.
                this.Context.ProgressReportCallback = progressReportCallback;
                this.Context.TimerEnableCallback = timerEnableCallback;
                this.Context.Import(param, Stream);

                // ErrorInfoListが存在する場合保存する。
                if (this.Context.ErrorInfoList != null)
                {
                    // The caller's reference is replaced with a fresh list only when the context
                    // collected errors. Otherwise the caller's list is left as it was, which may
                    // be null.
                    errorInfoList = new List<Context.ErrorInfo>();
                    errorInfoList.AddRange(this.Context.ErrorInfoList);
                }

                // 取込データ無し
                if (this.Context.ReadLine == 0)
                {
                    // ReadLine at zero means nothing was read from the source. The ERR_NODATA
                    // thrown here is caught just below and turned into the no-data message.
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }
            }
            catch (DataExchangeException exception)
            {
                // Every DataExchangeException, including the ERR_NODATA thrown above, leaves
                // through this handler.
                DataExchangeExceptionModule(param, exception, ref errorInfoList);
            }
            catch (System.Xml.XmlException exception)
            {
                // An XML parse error is rethrown as a plain Exception that keeps only its message.
                throw new Exception(exception.Message);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // This runs on success and on every error path. Afterwards Stream is null, so a
                // second Import call fails when it reads Stream.Type.
                FinallyModule();
            }
        }

        /// <summary>
        /// DataExchangeExceptionからエラーメッセージを作成し、例外を送出する
        /// </summary>
        /// <param name="param">インポートパラメータ</param>
        /// <param name="exception">DataExchangeException</param>
        /// <param name="errorInfoList">エラー情報リスト</param>
        private void DataExchangeExceptionModule(DataExchangeParam param, DataExchangeException exception, ref List<Context.ErrorInfo> errorInfoList)
        {
            // ユーザー中断の場合
            if (exception.Id == DataExchangeException.DeExceptionID.ERR_USERABORT)
            {
                // エラー情報クリア
                errorInfoList.Clear();

                // User abort clears the collected errors and is thrown again as a
                // DataExchangeException, so callers can tell cancellation apart from failure. The
                // Clear call needs errorInfoList to be non-null.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_USERABORT);
            }

            string errMsg = null;
            switch (exception.Id)
            {
                case DataExchangeException.DeExceptionID.ERR_FORMAT:
                    errMsg = string.Format(Resources.DataExchangeMessage_Format, Context.ReadLine+1);
                    break;

                case DataExchangeException.DeExceptionID.ERR_OVERRANGE:
                    // The limits are fixed at ±9999999.999 in Distance's base unit. They are
                    // converted only when the display unit is international or US survey feet, and
                    // otherwise shown unchanged.
                    Distance minMinRange = -9999999.999;
                    Distance maxMinRange = 9999999.999;
                    double minFeet;
                    double maxFeet;
                    switch (ConstantData.DistanceUnit)
                    {
                        case DistanceUnit.IFeet:
                            {
                                minFeet = minMinRange.ToIFeet();
                                maxFeet = maxMinRange.ToIFeet();
                                break;
                            }
                        case DistanceUnit.UFeet:
                            {
                                minFeet = minMinRange.ToUFeet();
                                maxFeet = maxMinRange.ToUFeet();
                                break;
                            }
                        default:
                            minFeet = (double)minMinRange;
                            maxFeet = (double)maxMinRange;
                            break;
                    }
                    // The range message takes the lower limit, the upper limit and the ErrLine
                    // carried by the exception.
                    errMsg = string.Format(Resources.DataExchangeMessage_RangeOver, minFeet, maxFeet, exception.ErrLine);
                    break;

                case DataExchangeException.DeExceptionID.ERR_NODATA:
                    errMsg = Resources.DataExchangeMessage_ImportNoData;
                    break;

                case DataExchangeException.DeExceptionID.ERR_ROADDATAEXIST:
                    errMsg = Resources.DataExchangeMessage_RoadDataExist;
                    break;

                case DataExchangeException.DeExceptionID.ERR_PTNAMELENGTH_OVER:
                    errMsg = Resources.DataExchangeMessage_PTNameLengthOver;
                    break;

				case DataExchangeException.DeExceptionID.ERR_CODELENGTH_OVER:
					errMsg = Resources.DataExchangeMessage_CodeLengthOver;
					break;

                case DataExchangeException.DeExceptionID.ERR_SERIAL_IMPORTCOMMECTION:
                    errMsg = Resources.DataExchangeMessage_SerialImportConnection;
                    break;

                case DataExchangeException.DeExceptionID.ERR_SERIAL_IMPORTTIMEOUT:
                    // The timeout message includes the ErrLine carried by the exception.
                    errMsg = string.Format(Resources.DataExchangeMessage_SerialImportTimeout, exception.ErrLine);
                    break;

                default:
                    // Unmapped codes fall back to the exception's own message.
                    errMsg = exception.Message;
                    break;
            }

            // errMsg can be null here only if a resource or the exception message is null. In that
            // case the format message is used without a line argument.
            if (errMsg == null)
                errMsg = Resources.DataExchangeMessage_Format;
            // This method always throws, so Import never continues past the call.
            throw new Exception(errMsg);
        }

        /// <summary>
        /// FinallyModule
        /// 最後に行うコードをまとめたモジュール
        /// </summary>
        private void FinallyModule()
        {
            if (Stream != null)
            {
                // Serial input is discarded again before closing, so bytes left over from this
                // session do not stay in the buffer.
                if (Stream.Type == StreamType.Serial)
                    Stream.CommObject.DiscardInBuffer();
                Stream.Close();
                // Clearing the reference is what lets SetCancelFlag and repeated cleanup pass over
                // an already closed stream.
                Stream = null;
            }
        }

        /// <summary>
        /// キャンセルフラグの設定
        /// </summary>
        public void SetCancelFlag()
        {
            // Context may be null for unmapped formats, and Stream is null after cleanup, so each
            // is checked before its cancel flag is set.
            if (this.Context != null)
            {
                this.Context.Cancel = true;
            }
            if (this.Stream != null)
            {
                this.Stream.Cancel = true;
            }
        }
    }
}
