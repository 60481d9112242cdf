/*
 * Exports cross-section radial measurement coordinates as a SIMA coordinate file in a single step;
 * the import step throws. ExportExecute writes the G00, Z00, Z01 and A00 header, then one A01 line
 * per coordinate, then A99 and G99. It returns null, which ends the state chain. The coordinates
 * are limited to those recorded by cross-section radial measurement and are sorted with
 * ComparisonByCoordID.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMAフォーマットの横断面座標インポート・エクスポートクラス
    /// </summary>
    class SIMACrossRoadCoordState : State
    {
        /// <summary>
        /// SIMACrossRoadCoordStateのコンストラクタ
        /// </summary>
        public SIMACrossRoadCoordState()
        {
            // Reports the same state type as the SIMA coordinate states.
            Type = StateType.SIMA_COORD;
        }

        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="context">インポートコンテキスト</param>
        /// <param name="param">インポートパラメータ</param>
        /// <param name="strLine">行文字列</param>
        /// <returns>エクスポート固有の処理を行うステート</returns>
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // インポート機能無し
            throw new Exception("The method or operation is not implemented.");

        }

        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="context">エクスポートコンテキスト</param>
        /// <param name="param">エクスポートパラメータ</param>
        /// <param name="stringList">出力データリスト</param>
        /// <returns>次に行うステート</returns>
        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            // ヘッダー部作成
            stringList = new List<string>();

            // The G00 line carries the fixed code "04" followed by the job name.
            string outputString = string.Format(AddCRLF("G00,{0:s},{1:s}"), "04", param.Job.JobName);
            stringList.Add(outputString);
            stringList.Add(AddCRLF("Z00,/座標/"));
            stringList.Add(AddCRLF("Z01,"));
            stringList.Add(AddCRLF("A00"));

            // This throws ERR_NODATA when there are no points, so the caller never receives a file
            // that has only a header and footer.
            AddA01Loop(param, ref stringList);

            stringList.Add(AddCRLF("A99"));
            stringList.Add(AddCRLF("G99"));

            // 次に行うステートはない
            return null;
        }

        private void AddA01Loop(DataExchangeParam param, ref List<string> stringList)
        {
            // 座標リスト
            List<DbCoordinate> dbCoListDB = SearchDbByRecordedFunction(param);

            // <ダイナミックチェック>
            if (dbCoListDB == null || dbCoListDB.Count == 0)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            // {0,5} right-aligns the sequence number in five characters, so 7 becomes "    7".
            string format01 = AddCRLF("A01,{0,5},{1:s},{2:s},{3:s},{4:s}");

            // 行番号
            int indexNumber = 1;

            foreach (DbCoordinate dbtCoordinate in dbCoListDB)
            {
                string pointName = dbtCoordinate.PointCtrl.PointName;		// 点名

                // X takes the northing, Y the easting and H the elevation.
                Distance X = dbtCoordinate.CoordValue.N;                         // X
                Distance Y = dbtCoordinate.CoordValue.E;                         // Y
                Distance H = dbtCoordinate.CoordValue.Z;                         // H

                string outputString = string.Format(format01, indexNumber, pointName, ToStringCoordOutput(X), ToStringCoordOutput(Y), ToStringCoordOutput(H));

                // バイト数チェック
                int delcount = CheckPacketSize(outputString);
                // delcount is used as the number of characters to cut from the end of the point
                // name before the line is built again. For example, 3 turns "STA-0012A" into
                // "STA-00".
                if (delcount > 0)
                {
                    // 対象文字数削除
                    pointName = pointName.Remove(pointName.Length - delcount, delcount);
                    // 再度ラインの作成
                    outputString = string.Format(format01, indexNumber, pointName, ToStringCoordOutput(X), ToStringCoordOutput(Y), ToStringCoordOutput(H));
                }

                stringList.Add(outputString);

                // Numbering starts at 1 and goes up by one for each coordinate written.
                indexNumber++;
            }
        }

        /// <summary>
        /// DbCoordinateList　座標リストを取得
        /// </summary>
        /// <returns></returns>
        private List<DbCoordinate> SearchDbByRecordedFunction(DataExchangeParam param)
        {
            List<DbCoordinate> dbCoList = new List<DbCoordinate>();

            // 座標リスト
            dbCoList = DbCoordinate.SearchDbByRecordedFunction(param.DataCenter.DBConnection, RecordedFunction.XRadialMeasure);

            // A null result and an empty result both return null, and AddA01Loop turns either one
            // into ERR_NODATA.
            if (dbCoList != null && dbCoList.Count != 0)
            {
                dbCoList.Sort(ComparisonByCoordID);
                return dbCoList;
            }

            return null;
        }
    }
}
