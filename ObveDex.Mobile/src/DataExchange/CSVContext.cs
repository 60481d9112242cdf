/*
 * Drives CSV import and export through a chain of State objects that begins with CSVCoordState.
 * Import reads lines and passes each to the current state, whose return value becomes the state
 * for the next line. Per-line DataExchangeExceptions are collected as error info rather than
 * stopping the run. Export calls ExportExecute on successive states until one returns null,
 * gathers their lines, then writes them with progress reporting.
 */
namespace ObveDex.Mobile.DataExchange
{
    using System;
    using System.Collections.Generic;
    using ObveDex.Mobile.App.Properties;

    // class CSVContext ---------------------------------------------------------
    internal class CSVContext : Context
    {
        // constants ------------------------------------------------------------
        private const int TIMEOUT = 3000;

        // property -------------------------------------------------------------
        private State m_State
        {
            // Current import state; set to CSVCoordState by the constructor and replaced by each
            // ImportExecute result, so it must not be reused across imports without resetting.
            get;
            set;
        }

        // method ---------------------------------------------------------------
        #region "public CSVContext()"
        public CSVContext()
        {
            m_State = new CSVCoordState();
            Initialize();
        }
        #endregion

        #region "public override void Import(DataExchangeParam param, DataStream stream)"
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            if ((param != null) && (stream != null))
            {
                this.FileSize = stream.FileSize;

                string stringLine = string.Empty;
                string nextStringLine = string.Empty;
                try
                {
                    // The property is copied to a local because it cannot be passed by ref. The
                    // updated list is stored back only when ImportCVS returns normally.
                    List<ErrorInfo> errorInfoList = this.ErrorInfoList;
                    ImportCVS(param, stream, ref errorInfoList, ref stringLine, ref nextStringLine);
                    this.ErrorInfoList = errorInfoList;
                }
                catch (DataExchangeException dataEx)
                {
                    // The serial end code is the normal way a serial import finishes, so it is
                    // swallowed here; every other data exchange error propagates.
                    if (dataEx.Id != DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
                    {
                        throw dataEx;
                    }
                }
                catch (System.TimeoutException timeEx)
                {
                    // On a serial stream a read timeout means the sender has stopped, which ends
                    // the import quietly; other stream types rethrow it.
                    if (stream.Type != StreamType.Serial)
                    {
                        throw timeEx;
                    }
                }
            }
        }
        #endregion

        #region "private void ImportCVS(DataExchangeParam param, DataStream stream, ref List<ErrorInfo> errorInfoList, ref string stringLine, ref string nextStringLine)"
        /// <summary>
        /// The first line is read without a timeout and later lines with TIMEOUT. An empty line
        /// ends the loop.
        /// </summary>
        private void ImportCVS(DataExchangeParam param, DataStream stream, ref List<ErrorInfo> errorInfoList, ref string stringLine, ref string nextStringLine)
        {
            // --- File Processing ---
            nextStringLine = Stream_ReadLine(stream);
            while (nextStringLine != string.Empty)
            {
                try
                {
                    // --- Processing Each Data ---
                    m_State = m_State.ImportExecute(this, param, nextStringLine);

                    // The end code exception is raised inside the try; the per-line handler passes
                    // it on, so it ends the import.
                    if (stream.EndCode)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE);
                    }
                }
                catch (DataExchangeException dataEx)
                {
                    if (dataEx.Id == DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE)
                    {
                        throw;
                    }

                    // m_State is still the state from before the failing call, because the
                    // assignment did not happen, so it names the point of the rejected line.
                    string name = m_State.GetPointName(nextStringLine, param);
                    AddErrorInfoList(name, dataEx, ref errorInfoList);
                }

                ImportProgressReport(stream, ref stringLine, ref nextStringLine);

                if (m_State != null)
                {
                    nextStringLine = StreamReadLine(stream, TIMEOUT);
                }
            }
        }
        #endregion

        #region "public override void Export(DataExchangeParam param, DataStream stream)"
        /// <summary>
        /// Creating data fills progress 0–10 and writing fills 10–99. Each ExportExecute returns
        /// the next state, and null ends collection.
        /// </summary>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            if ((param != null) && (stream != null))
            {
                this.StateMessage = Resources.DataExchangeMessage_ExportCreateData;
                ProgressReport(0, 10);

                // [----------][----------]
                List<string> stringList = new List<string>();
                State state = new CSVCoordState();
                while (state != null)
                {
                    List<string> retList;

                    state = state.ExportExecute(this, param, out retList);
                    stringList.AddRange(retList);

                    CheckCancel();
                }

                // [##########--------------------]
                ProgressReport(10, 99);

                // [##########------------------][-]
                double fromPos = 10;
                // Share of the gauge per written line; for example, 178 lines give (99−10)/178 =
                // 0.5. With no lines the 99 guards the division.
                double gagePerYield = stringList.Count != 0 ? (99 - fromPos) / stringList.Count : 99;
                ExportFileMain(stream, stringList, fromPos, gagePerYield);
            }
        }
        #endregion
    }
}
