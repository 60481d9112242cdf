/*
 * Drives the SIMA cross-section result export. Export runs a chain of State objects starting with
 * SIMACrossResultState, gathers every row they return, then hands all rows to ExportFileMain for
 * the stream. Progress covers 0 to 10 percent while rows are built and 10 to 99 percent while they
 * are written. Import is not supported and throws.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA断面計算結果データ処理コンテキスト
    /// </summary>
    class SIMACrossResultContext : Context
    {
        private const int RESPONSE_TIMEOUT = 1000;      // レスポンスタイムアウト

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SIMACrossResultContext():base()
        {
            Initialize();
        }

        #endregion

        #region DataExchangeライブラリ内部メソッド

        /// <summary>
        /// ファイルインポート
        /// </summary>
        /// <param name="param">データ交換パラメータ</param>
        /// <param name="stream">ファイル入出力ストリーム</param>
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            // 本状態ではファイルのインポートはサポートしない。
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// ファイルエクスポート
        /// </summary>
        /// <param name="param">データ交換パラメータ</param>
        /// <param name="stream">ファイル入出力ストリーム</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            if (param != null && stream != null)
            {
                this.StateMessage = ObveDex.Mobile.App.Properties.Resources.DataExchangeMessage_ExportCreateData;
                this.ProgressReport(0d, 10d);

                // 文字列リスト
                List<string> stringList = new List<string>();

                // データ出力処理状態、データ出力処理状態の処理結果の文字列リスト
                State state = new SIMACrossResultState();

                // Each ExportExecute returns the next state. SIMACrossResultState returns null, so
                // the loop runs once, and CheckCancel is polled after each state.
                while (state != null)
                {
                    List<string> output;

                    state = state.ExportExecute(this, param, out output);

                    stringList.AddRange(output);

                    this.CheckCancel();
                }

                this.ProgressReport(10d, 99d);

                // 進捗率の割合確認
                double prevRate = 10d;                                                                      // これまでの処理の進捗(%)
                // This is the progress share per row. With 178 rows it is (99 − 10) / 178 = 0.5
                // percent each; an empty list uses 99 instead of dividing by zero.
                double ratioRate = (stringList.Count == 0) ? 99d : (99d - prevRate) / stringList.Count;     // 進捗率の割合

                ExportFileMain(stream, stringList, prevRate, ratioRate);
            }
        }

        #endregion
    }
}
