/*
 * Writes RDM observation log records for a RemoteData session. The first call on an instance also
 * writes a header holding the observation method, which is the RemoteWay value. Every call then
 * logs the result, its point names and the memo, together with the raw data of the point whose
 * name matches the end coordinate.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyRemoteLogTool
    {
        #region observation log

        private bool m_LogFlag;

        public void RemoteObserveLog(RemoteData data, string memo)
        {
            LogRecord logRecord = new LogRecord(data.DataCenter.LogWriter, data.DataCenter.CurrentStation);

            if (!m_LogFlag)
            {
                logRecord.LogStart(TagNo.SvyRDMCalc);
                logRecord.LogOutAtrb(AtrNo.SvRmt_RObsMethod, (int)data.RemoteWay);
                logRecord.LogEnd();
                m_LogFlag = true;
            }

            // If no point matches, an empty raw record is logged.
            BaseRawData rawData = new BaseRawData();
            foreach (PointData d in data.ListPoint)
            {
                if (d.SurveyCoordinate.PointName == data.EndCoordinate.PointName)
                {
                    rawData = RawDataTool.GetNewInstance(d.RawData);
                    break;
                }
            }

            logRecord.LogChildObsRDM(rawData, data.RdmResult.StartPointName, data.RdmResult.EndPointName, data.RdmResult, memo,data.DataCenter);
        }
        #endregion
    }
}
