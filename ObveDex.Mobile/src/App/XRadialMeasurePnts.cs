namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言
    using ObveDex.Mobile.Common;             // Common クラスの using 宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを保持する。
    /// </summary>
    public class XRadialMeasurePnts
    {
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを保持する。
        /// </summary>
        private DbXRadialMeasurePnts m_xmeasurePnts;
        
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループのアクセサを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループ。
        /// </value>
        internal DbXRadialMeasurePnts DbXRadialMeasurePnts
        {
            get { return m_xmeasurePnts; }
            set { m_xmeasurePnts = value; }
        }
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XRadialMeasurePnts()
        {
            // A new group starts with an empty record of its own. XRadialMeasurePntsID is set only
            // when the record is registered in the database.
            m_xmeasurePnts = new DbXRadialMeasurePnts();
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XRadialMeasurePntsID
        {
            get { return m_xmeasurePnts.XRadialMeasurePntsID; }
        }
        
        /// <summary>
        /// 集計結果毎のファイル名称を設定・取得する。
        /// </summary>
        /// <value>
        /// 集計結果毎のファイル名称。
        /// </value>
        public string Name
        {
            get { return m_xmeasurePnts.Name; }
            set { m_xmeasurePnts.Name = value; }
        }
        
        /// <summary>
        /// 鉛直位置をユーザが入力した値を設定・取得する。
        /// </summary>
        /// <value>
        /// 鉛直位置をユーザが入力した値。
        /// </value>
        public double HeightCenter
        {
            get { return m_xmeasurePnts.HeightCenter; }
            set { m_xmeasurePnts.HeightCenter = value; }
        }
        
        /// <summary>
        /// 中心座標のスタック距離を設定・取得する。
        /// </summary>
        /// <value>
        /// 設計距離。
        /// </value>
        public Distance CumulativeDist
        {
            get { return m_xmeasurePnts.CumulativeDist; }
            set { m_xmeasurePnts.CumulativeDist = value; }
        }

        /// <summary>
        /// 属性値を明示する。
        /// </summary>
        /// <value>
        /// 0(0x0) : なし
        /// 1(0x1) : CR
        /// 2(0x2) : 不明
        /// 4(0x4) : 4
        /// </value>
        public int Attributes
        {
            // This is a bit mask with the same meaning as the point and pole Attributes.
            get { return m_xmeasurePnts.Attributes; }
            set { m_xmeasurePnts.Attributes = value; }
        }
        
        /// <summary>
        /// 水平方向に付加する
        /// </summary>
        public string Note
        {
            get { return m_xmeasurePnts.Note; }
            set { m_xmeasurePnts.Note = value; }
        }

        /// <summary>
        /// This links the group to an alignment ID, and is stored on the group record.
        /// </summary>
        public int AlignmentID { get { return m_xmeasurePnts.AlignmentID; } set { m_xmeasurePnts.AlignmentID = value; } }
    }
}
