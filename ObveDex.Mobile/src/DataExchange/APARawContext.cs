/*
 * Exports APA raw data in two phases. A chain of states, starting with APARawState, is run by
 * calling ExportExecute with this context until a state returns null. Each call appends its lines
 * to one list, and cancellation is checked between states. The collected lines are then written to
 * a file or serial stream by the base-class helpers, with progress rising from 10 to 99 in equal
 * steps per line.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    internal class APARawContext : Context
    {
        private const int RESPONSE_TIMEOUT = 1000;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public APARawContext()
        {
            Initialize();
        }

        /// <summary>
        /// エクスポートする
        /// </summary>
        /// <param name="param">条件パラメータ</param>
        /// <param name="stream">データストリーム</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            if (param != null && stream != null)
            {
                StateMessage = Resources.DataExchangeMessage_ExportCreateData;
                ProgressReport(0, 10);

                List<String> outputList = new List<String>();
                State state = new APARawState();
                while (state != null)
                {
                    List<String> list;
                    state = state.ExportExecute(this, param, out list);
                    outputList.AddRange(list);

                    CheckCancel();
                }

                ProgressReport(10, 99);
                double progressBeginPos = 10;
                double countPos;
                if (outputList.Count == 0)
                {
                    countPos = 99;
                }
                else
                {
                    // Each written line advances progress by an equal share of the 89 points left;
                    // for example 178 lines give 89 / 178 = 0.5 per line.
                    countPos = (99 - progressBeginPos) / outputList.Count;
                }

                // Stream types other than File and Serial leave the collected lines unwritten.
                switch (stream.Type)
                {
                    case StreamType.File:
                        ExportFileMain(stream, outputList, progressBeginPos, countPos);
                        break;
                    case StreamType.Serial:
                        ExportSerialMain(stream, outputList, progressBeginPos, countPos, RESPONSE_TIMEOUT);
                        break;
                }
            }
        }
    }
}
