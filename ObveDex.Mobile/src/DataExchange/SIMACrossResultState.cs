/*
 * Builds the rows of a SIMA cross-section result export from computed widths rather than raw
 * observations. It writes the shared G00/Z00 headers and an I00 job row. For each section it then
 * writes an I01 row with name, cumulative distance and left/right center heights, followed by one
 * I02 row per point that XSecWidthCalc computes. It closes with I99 and G99. It returns no next
 * state, so it runs once, and import throws.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA断面結果データ
    /// </summary>
    class SIMACrossResultState : State
    {
        #region コンストラクタ

        public SIMACrossResultState()
            : base()
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// インポート実行
        /// </summary>
        public override State ImportExecute(Context context, DataExchangeParam param,
            string strLine)
        {
            // 本状態ではファイルのインポートはサポートしない。
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// エクスポート実行
        /// </summary>
        public override State ExportExecute(Context context, DataExchangeParam param,
           out List<string> stringList)
        {
            // The out list is assigned before the guard, so a missing context, param, data center
            // or connection yields an empty list.
            stringList = new List<string>();

            if (context != null &&
                param != null &&
                param.DataCenter != null &&
                param.DataCenter.DBConnection != null)
            {
                // DB接続すする
                DBConnection connection = param.DataCenter.DBConnection;

                // 作成するファイルの文字列リストを作る
                stringList = new List<string>();

                SIMACrossRoadResultState.AddG00(param, ref stringList);     // G00文編集

                SIMACrossRoadResultState.AddZ00(ref stringList);            // Z00文編集

                // 工事名追加
                int i00No = 1;  // 追加する測点数

                // The I00 number is always 1. The name comes from the alignment for the current
                // horizontal ID, or from the job name when no alignment exists.
                DbAlignment alignment = DbAlignment.SearchDB(param.DataCenter.DBConnection, param.DataCenter.Horizontal.HorizontalID);

                AddI00(param.DataCenter, alignment, i00No, ref stringList);        // I00文編集

                // 断面リストを作る
                List<DbXMeasurePnts> xmeasurePntsList = DbXMeasurePnts.GetXMeasurePntsListFromDB(connection);
                // A null section list aborts with ERR_NODATA, while an empty one yields only
                // headers, I00 and the trailer.
                if (xmeasurePntsList == null)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }

                // 断面単位で処理
                foreach (DbXMeasurePnts xmeasurePnts in xmeasurePntsList)
                {
                    AddI01(connection, xmeasurePnts, ref stringList);       // I01文編集

                    List<XMsrResult> xmsrResultList = null;

                    // New calculator and control objects are built for every section from the same
                    // DataCenter.
                    XSecWidthCalc calcXSecWidth = new XSecWidthCalc(param.DataCenter);

                    XMeasureControl xmeasureControl = new XMeasureControl(param.DataCenter);

                    XMeasurePnts data = xmeasureControl.SearchDBXMeasurePnts(xmeasurePnts.XMeasurePntsID);

                    if (data != null)
                    {
                        xmsrResultList = calcXSecWidth.CalcXSec(data);
                    }

                    // When the section cannot be loaded or the calculation returns null, only the
                    // section's I01 row is written.
                    if (xmsrResultList != null)
                    {
                        foreach (XMsrResult xmsrResult in xmsrResultList)
                        {
                            AddI02(xmsrResult, ref stringList);       // I02文編集

                        }
                    }
                }

                // I99文ダーミー追加
                stringList.Add(AddCRLF("I99"));

                // G99文ダーミー追加
                stringList.Add(AddCRLF("G99"));
            }

            // Returning null ends the context's state loop after this single pass.
            return null;
        }

        /// <summary>
        /// I00文作成
        /// </summary>
        private static void AddI00(DataCenter dataCenter, DbAlignment alignment, int index, ref List<string> stringList)
        {
            string jobName = string.Empty;

            // The alignment name is preferred; without an alignment, the job name from JobInfo is
            // used.
            if (alignment != null)
            {   // アライメント名を格納
                jobName = alignment.Name;
            }
            else
            {   // 作業名を格納
                jobName = dataCenter.JobInfo.JobName;
            }

            // 工事名をセットする

            string wkData = string.Format(AddCRLF("I00,{0:d},{1:s}"), index, jobName);

            // リストに文を追加する
            stringList.Add(wkData);
        }

        /// <summary>
        /// I01文作成
        /// </summary>
        private static void AddI01(DBConnection dbConnection, DbXMeasurePnts xmeasurePnts,
            ref List<string> stringList)
        {
            // The left height uses mode true; the right uses mode false, which adds the center
            // stake length when one is set (see SIMACrossTool.GetCenterHeight).
            Distance heightCenterLeft = SIMACrossTool.GetCenterHeight(dbConnection, xmeasurePnts, true);

            Distance heightCenterRight = SIMACrossTool.GetCenterHeight(dbConnection, xmeasurePnts, false);

            string wkData = string.Format(AddCRLF("I01,{0:2},{1:s},{2:s},{3:s}"), xmeasurePnts.Name,
                ToStringOutput(xmeasurePnts.CumulativeDist),
                ToStringOutput(heightCenterLeft),
                ToStringOutput(heightCenterRight));

            stringList.Add(wkData);
        }

        /// <summary>
        /// I02文作成
        /// </summary>
        private static void AddI02(XMsrResult result, ref List<string> stringList)
        {
            // 幅成分用フォーマット
            string wkData = string.Format(AddCRLF("I02,{0:s},{1:s},{2:s}"), result.PointName,
                ToStringCoordOutput(result.Length),
                ToStringCoordOutput(result.Height));

            // Each I02 row holds the point name plus its computed length and height. Both numbers
            // go through ToStringCoordOutput rather than the ToStringOutput used for the other
            // rows.
            stringList.Add(wkData);
        }
        #endregion
    }
}
