/*
 * Gathers the data the cross-section height screen reads for one survey line: its measured points,
 * the line's stored height settings, all raw observations and all stations. Initialize fills every
 * field and must be called before the data is read. It sets DataCenter first because that setter
 * builds the XMeasureControl the child-point query uses. The height fields are copied into the
 * XMeasurePnts object the caller passed, so the caller sees the refreshed values too.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// クロス幅測量画面(中心高さ)に表示するデータ
    /// </summary>
    internal class XSecCalcDataConst
    {
        private DataCenter m_DataCenter;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecCalcDataConst()
        {
        }
        /// <summary>
        /// データの初期化
        /// </summary>
        /// <param name="xMeasurePnts"></param>
        /// <param name="isFindFWDLPoint"></param>
        public void Initialize(DataCenter dataCenter, XMeasurePnts xMeasurePnts, bool isFindFWDLPoint)
        {
            // Must come before the query below; the DataCenter setter creates the XMeasureControl
            // that the query uses.
            this.DataCenter = dataCenter;
            this.XMeasurePnts = xMeasurePnts;
            ListPnt = this.XMeasureControl.SearchDbByParentID(xMeasurePnts.XMeasurePntsID);

            // 測線情報の更新
            var xmlPnts = DbXMeasurePnts.SearchDB(dataCenter.DBConnection, xMeasurePnts.XMeasurePntsID);
            // When the line has no stored row, the caller's height settings are kept as they are.
            if (null != xmlPnts)
            {
                xMeasurePnts.HeightBuff = xmlPnts.HeightBuff;
                xMeasurePnts.HeightCenter = xmlPnts.HeightCenter;
                xMeasurePnts.HeightInput = xmlPnts.HeightInput;
                xMeasurePnts.HeightRef = xmlPnts.HeightRef;
                xMeasurePnts.HeightType = xmlPnts.HeightType;
            }

            this.IsFindFWDLPoint = isFindFWDLPoint;

            // These two loads take only the DataCenter, not the line ID.
            this.ListTSRawData = RawDataControl.SearchDB(dataCenter);
            this.ListStation = StationControl.SearchDB(dataCenter);
        }
        /// <summary>
        /// DataCenter
        /// </summary>
        public DataCenter DataCenter
        {
            get { return m_DataCenter; }
            private set
            {
                m_DataCenter = value;
                // Every assignment replaces XMeasureControl with one bound to the new DataCenter.
                this.XMeasureControl = new XMeasureControl(value);
            }
        }
        /// <summary>
        /// XMeasureControl
        /// </summary>
        public XMeasureControl XMeasureControl { get; private set; }
        /// <summary>
        /// XMeasurePnts
        /// </summary>
        public XMeasurePnts XMeasurePnts { get; private set; }
        /// <summary>
        /// 測量した基準高
        /// </summary>
        public List<XMeasurePnt> ListPnt { get; set; }
        /// <summary>
        /// バックサイト点検索
        /// </summary>
        public bool IsFindFWDLPoint { get; private set; }
        /// <summary>
        /// 観測生データ
        /// </summary>
        public List<TSRawData> ListTSRawData { get; set; }
        /// <summary>
        /// 器械点リスト
        /// </summary>
        public List<Station> ListStation { get; set; }
    }
}
