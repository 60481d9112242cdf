/*
 * Exports Bellerio raw data by running a chain of states that produce output lines, then writing
 * every collected line to the stream. Starting from a BellerioRawState, each ExportExecute call
 * returns the next state or null, and its lines are appended in order, with CheckCancel between
 * steps. Progress moves from 0 to 30 while lines are gathered and from 30 to 99 while they are
 * written. Serial targets also get an end code after the body.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// Bellerio Raw (エクスポート)クラス
    /// </summary>
    class BellerioRawContext : Context
    {
        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="param">インポート／エクスポートパラメータ</param>
        /// <param name="stream">DataStream</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // A null parameter or stream makes the export return without doing anything and
            // without raising an error.
            if (param != null && stream != null)
            {
                this.StateMessage = Resources.DataExchangeMessage_ExportCreateData;

                // ファイル作成処理
                ProgressReport(0, 30);

                // 出力データ作成
                List<string> stringList = new List<string>();

                // インポート／エクスポートメソッドの呼び出し1回目
                State state = new BellerioRawState();

                // インポート／エクスポートメソッドの呼び出し繰り返し
                while (state != null)
                {
                    List<string> tmpStringList;
                    // The loop ends when a state returns null as its successor. The lines from
                    // each step are appended behind those of the step before it.
                    state = state.ExportExecute(this, param, out tmpStringList);
                    stringList.AddRange(tmpStringList);
                    CheckCancel();
                }

                // ファイル出力処理
                ProgressReport(30, 99);
                double startPersent = 30;
                double stepPersentage = 99 - startPersent;
                if (stringList.Count != 0)
                {
                    // The 69 writing points are spread evenly over the lines, so 23 lines advance
                    // progress by 3 each. An empty list keeps the whole 69 and so avoids a
                    // division by zero.
                    stepPersentage = stepPersentage / stringList.Count;
                }
                
                ExportFileMain(stream, stringList, startPersent, stepPersentage);

                // Only serial streams receive the end code from the base Context.
                if (stream.Type == StreamType.Serial)
                    Context.WriteEndCode(stream);
            }
        }
    }
}
