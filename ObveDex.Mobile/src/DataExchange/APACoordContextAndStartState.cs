/*
 * Reads and writes coordinate data in the APA line format, whose header is an A block, by moving
 * through a chain of state objects. APACoordContext.Import passes each line to the current state,
 * and that state returns the state for the next line. Along the way Import collects errors it can
 * recover from, reports progress and, on serial links, answers each processed line with ACK or NCK
 * before reading the next one. Export runs a fresh start state through ExportExecute until a call
 * returns null. It collects every line first and only then writes them to a file or serial stream.
 * APACoordStartState handles the header: on import it checks the version and checksum, on export
 * it writes the header, and in both cases it hands over to APACoordState.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// Drives APA import and export. m_State holds the import position from one line to the next
    /// and starts at the header state.
    /// </summary>
    class APACoordContext : Context
    {
        #region Constant

        /// <summary>
        /// タイムアウト値
        /// </summary>
        private const int TIMEOUT = 15000;

        /// <summary>
        /// 受信待ち時間
        /// </summary>
        private const int RESPONSE_TIMEOUT = 1000;

        #endregion

        #region Constructor
        public APACoordContext()
        {
            // Import starts in the header state, so lines that come before an A or G block are
            // skipped by APACoordStartState.
            this.m_State = new APACoordStartState();
            Initialize();
        }
        #endregion

        #region Properties/Variables
        private State m_State { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stream"></param>
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            if (param == null || stream == null)
            {
                // 終了
                return;
            }

            FileSize = stream.FileSize;

            string stringLine = string.Empty;
            string nextStringLine = string.Empty;
            // The first line is read with Stream_ReadLine and later lines with StreamReadLine and
            // TIMEOUT. An empty string ends the loop below, so an empty stream imports nothing.
            nextStringLine = Stream_ReadLine(stream);

            while (nextStringLine != string.Empty)
            {
                try
                {
                    // The property is copied to a local because a property cannot be passed by
                    // ref, and the local is assigned back after the call.
                    var errorInfoList = ErrorInfoList;
                    InportAPA(param, stream, ref errorInfoList, ref stringLine, ref nextStringLine);
                    ErrorInfoList = errorInfoList;
                }
                catch (DataExchangeException e)
                {
                    // An ERR_SERIAL_END_CODE exception is swallowed and the loop condition is
                    // checked again. Every other DataExchangeException that reaches this point
                    // leaves Import, for example ERR_FORMAT for an over-long line.
                    if (e.Id != DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
                    {
                        throw e;
                    }
                }
                catch (TimeoutException e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// APAフォーマットからデータを入力
        /// </summary>
        private void InportAPA(DataExchangeParam param, DataStream stream, ref List<ErrorInfo> errorInfoList, ref string stringLine, ref string nextStringLine)
        {
            // isErr is set only for a checksum error on a stream that is not a file, and it makes
            // this line's reply NCK instead of ACK.
            bool isErr = false;

            // Lines of 128 characters or more are rejected before any state sees them; a
            // 127-character line passes. This throw sits outside the try below, so the error is
            // not logged and it ends Import.
            if (nextStringLine.ToCharArray().Length >= 128)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            try
            {
                // The current state parses the line and returns the state for the next line. If it
                // throws, m_State keeps its old value.
                this.m_State = this.m_State.ImportExecute(this, param, nextStringLine);
            }
            catch (DataExchangeException e)
            {
                // A checksum error is the only case given its own handling; every other error goes
                // straight to logging.
                if (e.Id == DataExchangeException.DeExceptionID.APA_ERR_CKSILLEGAL)
                {
                    if (stream.Type == StreamType.File)
                    {
                        // ファイル入出力の場合は、CHKサムエラーであっても読み続ける。
                        this.State = new APACoordState();
                    }
                    else
                    {
                        // シリアル通信入力の場合は、NCKを返して読み続ける。
                        isErr = true;
                    }
                }

                // ログ出力をする
                string pointname = this.m_State.GetPointName(nextStringLine, param);
                // The point name is read through the state that failed, because m_State was not
                // replaced. If AddErrorInfoList returns false the error is rethrown and ends
                // Import; otherwise reading continues.
                if (!this.AddErrorInfoList(pointname, e, ref errorInfoList))
                {
                    throw e;
                }
            }

            // 進捗状況を報告する
            this.ImportProgressReport(stream, ref stringLine, ref nextStringLine);

            // ACK、NCKを返す
            if (stream.Type == StreamType.Serial)
            {
                // The reply is sent after progress is reported and before the next read, so each
                // processed line gets exactly one reply.
                if (isErr)
                {
                    this.Stream_WriteLine(stream, NCKCode);
                }
                else
                {
                    this.Stream_WriteLine(stream, ACKCode);
                }
            }

            // 1行読み込み
            if (this.m_State != null)
            {
                // TIMEOUT (15000) limits the wait for each further line. When m_State is null no
                // read happens and nextStringLine keeps its value.
                nextStringLine = this.StreamReadLine(stream, TIMEOUT);
            }
        }

        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stream"></param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            if (param == null || stream == null)
            {
                return;
            }

            StateMessage = App.Properties.Resources.DataExchangeMessage_ExportCreateData;
            // The 0 to 10 range covers building the lines; writing them uses 10 to 99.
            this.ProgressReport(0, 10);

            var stringList = new List<string>();

            // Export builds its own start state and leaves m_State untouched.
            var state = (State)new APACoordStartState();
            // Each state adds its lines and returns the next state, and the last one returns null.
            // CheckCancel runs between states, so a cancel can stop the export before anything is
            // written.
            while (state != null)
            {
                List<string> list;
                state = state.ExportExecute(this, param, out list);
                stringList.AddRange(list);
                this.CheckCancel();
            }

            this.ProgressReport(10, 99);

            var fromProgress = 10.0;
            // Writing spreads 89 progress points over the lines: 178 lines give 0.5 each. With no
            // lines the step is 99 instead of a division by zero.
            var onePitchProgress = stringList.Count != 0 ? (99 - fromProgress) / stringList.Count : 99;
            // Only file and serial streams are written; any other stream type produces no output.
            switch (stream.Type)
            {
                case StreamType.File:
                    this.ExportFileMain(stream, stringList, fromProgress, onePitchProgress);
                    break;
                case StreamType.Serial:
                    // The serial writer is also given RESPONSE_TIMEOUT (1000).
                    this.ExportSerialMain(stream, stringList, fromProgress, onePitchProgress, RESPONSE_TIMEOUT);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
    /// <summary>
    /// Header state: on import it waits for the first A or G block, and on export it writes the A
    /// block and then moves on to APACoordState.
    /// </summary>
    class APACoordStartState : State
    {
        #region Constructor
        public APACoordStartState()
        {
            Type = StateType.APA_START;
        }
        #endregion

        #region Methods
        /// <summary>
        /// 入力処理
        /// </summary>
        /// <param name="context"></param>
        /// <param name="strLine"></param>
        /// <returns></returns>
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // A null context or param is reported as a format error.
            if (context == null || param == null)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            // RESTR_APA_BLOCK only identifies the block letter. A line it does not match keeps the
            // machine in this state, so lines before the header are ignored.
            var match = new Regex(RESTR_APA_BLOCK).Match(strLine);
            if (!match.Success)
            {
                return this;
            }
            else if (match.Groups["block"].Value == "A")
            {
                return InportExecute_BlockA(strLine);
            }
            else if (match.Groups["block"].Value == "G")
            {
                // A G block with no A header before it is accepted: a new APACoordState processes
                // this same line so the line is not lost, and its result becomes the next state.
                var nextState = new APACoordState();
                return nextState.ImportExecute(context, param, strLine);
            }

            // 想定外のフォーマットエラー
            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
        }

        /// <summary>
        /// 入力処理_Aブロック部
        /// </summary>
        /// <param name="strLine"></param>
        /// <returns></returns>
        private static State InportExecute_BlockA(string strLine)
        {
            // The first alternative matches the long header A,ver,name,soft_ver,[cks,] and the
            // second matches the short header A,ver,[cks,]. ver must be two digits with a non-zero
            // second digit, so 01 and 02 match but 10 does not.
            var match = new Regex(
                "^(?:\\s*(?<block>A)\\s*,\\s*(?<ver>[0-9][1-9])\\s*,\\s*(?<name>[^,]*)\\s*,\\s*(?<soft_ver>[0-9.]*)\\s*,(\\s*(?<cks>.[^,]{0,1})\\s*,)?)" +
                "|^(?:\\s*(?<block>A)\\s*,\\s*(?<ver>[0-9][1-9])\\s*,(\\s*(?<cks>.[^,]{0,1}),)?)")
                .Match(strLine);

            // Any other version, or a line that matches neither alternative, falls through to
            // ERR_FORMAT.
            if (match.Success)
            {
                // バージョンを取得
                if (match.Groups["ver"].Value == "01")
                {
                    // Version 01 has no name, so its checksum covers only A,01, rebuilt from the
                    // trimmed fields.
                    var ver = match.Groups["ver"].Value;
                    var cks = match.Groups["cks"].Value;

                    ver = ver.Trim();
                    cks = cks.Trim();

                    if (!CheckBcc("A," + ver + ",", cks))
                    {
                        // チェックサムが不正
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.APA_ERR_CKSILLEGAL);
                    }

                    return new APACoordState();
                }
                else if (match.Groups["ver"].Value == "02")
                {
                    var ver = match.Groups["ver"].Value;
                    var soft_ver = match.Groups["soft_ver"].Value;
                    var name = match.Groups["name"].Value;
                    var cks = match.Groups["cks"].Value;

                    // The version 02 checksum also covers name and soft_ver as captured. name
                    // keeps any spaces before its closing comma because [^,]* captures them.
                    if (!CheckBcc("A," + ver + "," + name + "," + soft_ver + ",", cks))
                    {
                        // チェックサムが不正
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.APA_ERR_CKSILLEGAL);
                    }

                    return new APACoordState();
                }
            }

            // 想定外のフォーマットエラー
            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
        }

        /// <summary>
        /// チェックサムを検証する
        /// </summary>
        /// <param name="block"></param>
        /// <param name="cks"></param>
        /// <returns></returns>
        private static bool CheckBcc(string block, string cks)
        {
            // The block is summed as Shift_JIS bytes, so every byte of a multi-byte name counts.
            var bytes = Encoding.GetEncoding("shift_jis").GetBytes(block);

            // ACK、NCKはチェック不要
            if (bytes[0] == 6 || bytes[0] == 21)
            {
                // Bytes 6 and 21 are the ASCII ACK and NAK control codes, and a block that starts
                // with either one needs no checksum.
                return true;
            }

            // A header with no checksum fails this check and is reported as APA_ERR_CKSILLEGAL.
            if (cks == "")
            {
                return false;
            }

            byte sum = 0;
            byte expected = (byte)cks[0];
            for (var i = 0; i < bytes.Length; i++)
            {
                // The byte sum wraps modulo 256 as it grows.
                sum += bytes[i];
            }
            // Folding the sum into 32..95 gives a printable character, and only the first
            // character of cks is compared with it. Example: A,01, sums to 65+44+48+49+44 = 250,
            // 250 % 64 = 58, and 58 + 32 = 90, so the expected character is Z.
            sum = (byte)(sum % 64 + 32);

            return expected == sum;
        }

        /// <summary>
        /// 出力処理
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();
            
            if (context == null || param == null)
            {
                // Null input gives no lines and a null state, which ends the context's export
                // loop.
                return null;
            }

            string str = string.Empty;
            // DspCode chooses the header: when it is off, the short version 01 form is written;
            // when it is on, version 02 is written with the software name and version.
            if (!param.Settings.DspCode)
            {
                str = "A,01,";

                str = AddEnd(str);

                // "A****"を登録
                stringList.Add(str);

                // 次の状態へ
                return new APACoordState();
            }
            else
            {
                str = string.Format("A,02,{0:s},{1:s},", param.Const.SoftName, param.Const.SoftVersion);

                str = AddEnd(str);

                // "A****"を登録
                stringList.Add(str);

                // Both branches go on to APACoordState for the coordinate blocks.
                return new APACoordState();
            }
        }
        #endregion
    }

}
