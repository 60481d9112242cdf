/*
 * Exports field book data by running a chain of states that starts at SIMACrossRawState. Each
 * state returns its output lines and the next state, and the loop ends when a state returns null.
 * The collected lines are then passed, in order, to ExportFileMain along with progress positions.
 * Progress runs from 0 to 10 percent while the data is built and from 10 to 99 percent while it is
 * written, and cancellation is checked after every state. Import is not supported and throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 野帳を出力する機能　コンテキストクラス
    /// </summary>
    class SIMACrossRawContext : Context
    {
        //--------------------------
        // 定数
        //--------------------------

        // 応答受信のタイムアウト時間の初期値（ミリ秒）
        const int RESPONSE_TIMEOUT = 1000;

        //--------------------------
        // コンストラクタ
        //--------------------------

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SIMACrossRawContext()
        {
            // Initialize is called from the constructor, so an instance is set up before Export is
            // called.
            Initialize();
        }

        //--------------------------
        // メソッド
        //--------------------------

        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="param">機能条件格納構造体</param>
        /// <param name="stream">入力ストリーム（二次元目にセミコロンで区切った要素を格納した多次元可変長配列）</param>
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            // コンテキストは使用しない(つかえない)
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="param">機能条件格納構造体</param>
        /// <param name="stream">出力ストリーム（コールバックメソッド内では、二次元目にセミコロンで区切った要素を格納した多次元可変長配列を返却すること）</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // If either argument is null, Export returns without reporting progress or writing
            // anything.
            if (param != null && stream != null)
            {
                // 進捗表示を０%にリセットして、エクスポートするデータ作成開始を表示する
                this.StateMessage = Resources.DataExchangeMessage_ExportCreateData;
                // The data-building phase is reported within the 0 to 10 percent band.
                this.ProgressReport(0.0d, 10.0d);

                // フェーズ終了後に完了するステート実行結果を格納
                List<string> newResult = new List<string>();
                State nextState = new SIMACrossRawState();
                // Each ExportExecute call returns the next state to run. A null return ends the
                // chain.
                while (nextState != null)
                {
                    // ステートからの実行結果を取得する
                    List<string> curState;
                    nextState = nextState.ExportExecute(this, param, out curState);

                    // Lines are appended in the order the states run, which is the order in which
                    // they are written to the file.
                    newResult.AddRange(curState);

                    // キャンセル処理チェック
                    this.CheckCancel();
                }

                // 10%～99%で進捗表示して、エクスポートファイルに出力する
                this.ProgressReport(10.0d, 99.0d);

                double startPos = 10.0d;
                // Each output line gets an equal share of the 89 percent between 10 and 99. For
                // example, 178 lines gives (99 - 10) / 178 = 0.5 percent per line. With no lines,
                // onePos is 99, but no line uses it.
                double onePos = (newResult.Count > 0) ? ((99.0d - startPos) / newResult.Count) : (99.0d);

                // 結果を主データ用のCSVファイルに出力
                ExportFileMain(stream, newResult, startPos, onePos);
            }
        }
    }
}
