/*
 * Exports a job as text records. A chain of states starting from SDRRawState builds every line in
 * memory first. The stream then receives a start record, those lines and an end record. Progress
 * runs from 0 to 30 while the lines are built and from 30 to 99 while they are written.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.DataExchange
{
    class SDRRawContext : Context
    {

        # region Constants
        private const string CTRL_Z = "\u001A";
        private const string SDR_START_REC = "\u0002\r\n";

        private const string SDR_END_REC = "\u0003" + "0000" + "\r\n";
        # endregion

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="param"/><param name="stream"/>
        public override void Export(
            DataExchangeParam param, DataStream stream)
        {
            // With a null parameter or stream nothing is written, not even the start and end
            // records.
            if (param != null && stream != null)
            {
                StateMessage =
                    App.Properties.Resources.DataExchangeMessage_ExportCreateData;
                ProgressReport(0.0, 30.0);

                List<string> stringList = new List<string>();
                State state = new SDRRawState();
                // Each ExportExecute returns the next state and its lines, and null ends the
                // chain. CheckCancel runs after every step, so a cancel can stop the export
                // between states.
                while (state != null)
                {
                    List<string> tmpStringList;
                    state = state.ExportExecute(this, param, out tmpStringList);
                    stringList.AddRange(tmpStringList);
                    CheckCancel();
                }

                this.WriteStartCode(stream);

                ProgressReport(30.0, 99.0);
                double mainID = 30.0;
                // Spreads 69 progress points over the lines: with 69 lines each line adds 1.0.
                // With no lines the step is never used.
                double mainStep = (stringList.Count == 0) ?
                    99.0 : (99.0 - mainID) / stringList.Count;
                this.ExportFileMain(stream, stringList, mainID, mainStep);

                this.WriteEndCode(stream);
            }
        }

        public void WriteEndCode(DataStream stream)
        {
            stream.WriteLine(SDR_END_REC);
            if (stream.Type == StreamType.Serial)
            {
                stream.WriteLine(CTRL_Z);
            }
        }
        private void WriteStartCode(DataStream stream)
        {
            stream.WriteLine(SDR_START_REC);
        }

    }
}
