/*
 * An SDR coordinate export state built on SDRRawState. Its header override sets IsLoopBreak and
 * IsExsitData and then leaves the header text to the base class. CreateCoordListString turns the
 * filtered coordinate list into one 08KI record line per coordinate, in list order.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SDR座標(インポート／エクスポート)クラス
    /// </summary>
    class SDRCoordState : SDRRawState
    {
        /// <summary>
        /// 作成日ヘッダレコード作成
        /// </summary>
        /// <param name="stringList">出力データ</param>
        /// <param name="reader">XmlReader</param>
        /// <returns></returns>
        protected override int CreateHeaderRecordString(ref List<string> stringList, System.Xml.XmlReader reader)
        {
            // The flags are set before the base header is built, whatever that call returns.
            IsLoopBreak = true;
            IsExsitData = true;

            return base.CreateHeaderRecordString(ref stringList, reader);
        }

        /// <summary>
        /// 座標記録作成処理
        /// </summary>
        /// <param name="param">インポート／エクスポートパラメータ</param>
        /// <param name="stringList">出力データ</param>
        public void CreateCoordListString(DataExchangeParam param, out List<string> stringList)
        {
            stringList = new List<string>();

            // Uses the same coordinate query and export filter as the APA coordinate export.
            List<DbCoordinate> dbCoList = APACoordState.GetCoordinateList(param.DataCenter, param.ExportFilter);

            if (dbCoList != null)
            {
                foreach (DbCoordinate coordinate in dbCoList)
                {
                    string coordString = Create08KIRecordString(coordinate);
                    stringList.Add(coordString);
                }
            }
            else
            {
                // Only a null list counts as no data. An empty list simply produces no records.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }
        }
    }
}
