/*
 * Holds one entry of the combined width-survey list, carrying either a measured point or a tape
 * offset. AllDataType and PntID both check XMeasurePnt first, so an entry with both set acts as a
 * point. XSecWidthEditParts builds these entries with exactly one of the two filled.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 幅測量結果データ
    /// </summary>
    public class XSecAllData
    {
        /// <summary>
        /// 計測点データ
        /// </summary>
        public XMeasurePnt XMeasurePnt { get; set; }

        /// <summary>
        /// テープオフセットデータ
        /// </summary>
        public XMeasureTapeOffset XMeasureTapeOffset { get; set; }

        /// <summary>
        /// データ種別
        /// </summary>
        public AllDataType AllDataType
        {
            get
            {
                if (XMeasurePnt != null)
                {
                    return AllDataType.XMeasurePnt;
                }
                // Reached whenever XMeasurePnt is null, including when XMeasureTapeOffset is null
                // too.
                return AllDataType.XMeasureTapeOffset;
            }
        }

        /// <summary>
        /// データID
        /// </summary>
        public int PntID
        {
            get
            {
                if (XMeasurePnt != null)
                {
                    return XMeasurePnt.XMeasurePntID;
                }
                else if (XMeasureTapeOffset != null)
                {
                    return XMeasureTapeOffset.XSTapeOffsetID;
                }
                // Neither object is set, so 0 is returned as the ID.
                return 0;
            }
        }
    }
}
