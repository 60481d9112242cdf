/*
 * Exports coordinates in SDR format; the import step does nothing. Export builds all lines in
 * memory. Each SDRCoordState step adds its lines, followed by a coordinate record block from a
 * fresh SDRCoordState. The stream then receives the start record, the lines and the end record, in
 * that order. Serial streams get the end record twice, and each one is followed by Ctrl-Z.
 * Progress moves from 5 to 10 while lines are collected and from 10 to 99 while they are written.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SDR座標(インポート／エクスポート)クラス
    /// </summary>
    class SDRCoordContext : Context
    {

        #region 定数定義
        /// <summary>タイムアウト</summary>
        private const int TIMEOUT = 3000; // 3秒

        /// コントロールZ
        private const string CTRL_Z = "\u001A";

        /// <summary>SDRスタートレコード</summary>
        /// <remarks>
        /// 0102～0106の完全データの伝送機能の削除に伴い、固定値とする。
        /// </remarks>
        private const string SDR_START_REC = "\u0002\r\n";

        /// <summary>SDRエンドレコード</summary>
        /// <remarks>
        /// ファイル終了レコード
        /// </remarks>
        private const string SDR_END_REC = "\u00030000\r\n";
        #endregion

        /// <summary>
        /// SDR座標(インポート／エクスポート)コンストラクタ
        /// </summary>
        public SDRCoordContext()
        {
            m_State = new SDRCoordState();
            this.Initialize();
        }

        /// <summary>インポート／エクスポート</summary>
        private State m_State
        {
            get;
            set;
        }

        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="param">インポート／エクスポートパラメータ</param>
        /// <param name="stream">DataStream</param>
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            // 本機能はインポートに対応しない
        }

        /// <summary>
        /// エクスポートファイル作成処理メイン     
        /// </summary>
        /// <param name="param">インポート／エクスポートパラメータ</param>
        /// <param name="stream">DataStream</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // A null parameter or stream makes the export return without writing anything.
            if (param != null && stream != null)
            {
                List<string> stringList = new List<string>();

                // インポート／エクスポートメソッドの呼び出し1回目
                State state = new SDRCoordState();
                ProgressReport(5, 10);

                // インポート／エクスポートメソッドの呼び出し繰り返し
                while (state != null)
                {
                    List<string> tmpStringList;
                    // Each step returns the next state, or null when the chain ends.
                    state = state.ExportExecute(this, param, out tmpStringList);
                    stringList.AddRange(tmpStringList);
                    CheckCancel();


                    SDRCoordState coordState = new SDRCoordState();
                    // This runs on every pass of the loop, so a coordinate block follows the lines
                    // of each step. When the coordinate query returns null it throws ERR_NODATA,
                    // and that happens before anything has been written to the stream.
                    coordState.CreateCoordListString(param, out tmpStringList);
                    stringList.AddRange(tmpStringList);
                    CheckCancel(); 
                }

                // 開始コードの出力
                WriteStartCode(stream);

                // ファイル出力処理
                ProgressReport(10, 99);
                double startPersent = 10;
                double stepPersentage = 99 - startPersent;
                if (stringList.Count != 0)
                {
                    // 89 points over, for example, 178 lines gives 0.5 per line. An empty list
                    // keeps 89 and so avoids a division by zero.
                    stepPersentage = stepPersentage / stringList.Count;
                }
                ExportFileMain(stream, stringList, startPersent, stepPersentage);

                // 終了コードの出力
                WriteEndCode(stream);

                // 「シリアルポート」の場合、終了コードを2回送信する
                if (stream.Type == StreamType.Serial)
                {
                    // The second end record also carries its own Ctrl-Z, because WriteEndCode adds
                    // one for serial streams.
                    WriteEndCode(stream);
                }
            }
        }

        /// <summary>
        /// 終了記録作成処理
        /// </summary>
        /// <param name="stream">DataStream</param>
        /// <remarks>
        /// 終了記録を出力する。<br></br>
        /// 出力先がシリアルポートデバイスの場合のみ、コントロールZも出力する。<br></br>
        /// </remarks>
        public void WriteEndCode(DataStream stream)
        {
            stream.WriteLine(SDR_END_REC);
            // Ctrl-Z follows the end record only on serial targets.
            if (stream.Type == StreamType.Serial)
            {
                stream.WriteLine(CTRL_Z);
            }
        }

        /// <summary>
        /// SDRスタートレコード書き出し処理
        /// </summary>
        /// <param name="stream">DataStream</param>
        private void WriteStartCode(DataStream stream)
        {
            // The start record is a fixed constant and is written ahead of every data line.
            stream.WriteLine(SDR_START_REC);
        }

    }
}
