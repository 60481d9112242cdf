namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を生成・保持する。
    /// </summary>
    public class XMeasurePnt
    {
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を格納する。
        /// </summary>
        private DbXMeasurePnt m_measurePnt;    
    
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMeasurePnt(){
            // A new instance starts with an empty record of its own. XMeasurePntID gets its value
            // only once the record has been registered in the database.
            m_measurePnt = new DbXMeasurePnt();
        }

        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報のアクセサを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報。
        /// </value>
        internal DbXMeasurePnt DbXMeasurePnt
        {
            // The setter swaps the whole record, so every property afterwards reads from and
            // writes to the new record.
            get { return m_measurePnt; }
            set { m_measurePnt = value; }
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XMeasurePntID
        {
            // This is read-only because the ID is assigned when the record is registered in the
            // database.
            get { return m_measurePnt.XMeasurePntID; }
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのIDを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのID。
        /// </value>
        public int XMeasurePntsID
        {
            // This ties the point to its group, XMeasurePnts. It must match that group's
            // XMeasurePntsID for the point to belong to it.
            get { return m_measurePnt.XMeasurePntsID; }
            set { m_measurePnt.XMeasurePntsID = value; }
        }
        
        /// <summary>
        /// 水平・鉛直対に対する親IDを設定・取得する。
        /// </summary>
        /// <value>
        /// 水平・鉛直対に対する親ID。
        /// </value>
        public int? ParentID
        {
            // A null value means there is no parent in the horizontal/vertical pair.
            get { return m_measurePnt.ParentID; }
            set { m_measurePnt.ParentID = value; }
        }

        /// <summary>
        /// 計測データの測量生データIDを設定・取得する。
        /// </summary>
        /// <remarks>
        /// nullable : true
        /// </remarks>
        /// <value>
        /// 計測データの測量生データID
        /// </value>
        public int? TSRawID
        {
            get { return m_measurePnt.TSRawID; }
            set { m_measurePnt.TSRawID = value; }
        }
        
        /// <summary>
        /// 計測データのGPS測量生データIDを設定・取得する。
        /// </summary>
        /// <remarks>
        /// nullable : true
        /// </remarks>
        /// <value>
        /// 計測データのGPS測量生データID
        /// </value>
        public int? GPSRawID
        {
            get { return m_measurePnt.GPSRawID; }
            set { m_measurePnt.GPSRawID = value; }
        }
       
        /// <summary>
        /// 中心点のスタック距離を設定・取得する。
        /// </summary>
        /// <value>
        /// 中心点のスタック距離
        /// </value>
        public double StakeLen
        {
            get { return m_measurePnt.StakeLen; }
            set { m_measurePnt.StakeLen = value; }
        }
        
        /// <summary>
        /// 設計座標値に対する計測状態を示すマスクデータを設定・取得する。
        /// </summary>
        /// <value>
        /// bit0:カーブ外のデータ
        /// bit1:丁張設置結果
        /// bit2:舗装厚さ測定結果
        /// bit3:出来形測量
        /// bit4:管理クライアント配信データ(直線部と同じ状態を送信)
        /// bit5:管理クライアント配信データ(カーブ外と同じ状態を送信)
        /// bit6:丁張管理表配信データ(直線部と同じ状態を送信)
        /// bit7:丁張管理表配信データ(直線部と同じ状態を送信)
        /// </value>
        public int MsrState
        {
            // This is a bit mask, so test or set single bits rather than comparing the whole
            // value.
            get { return m_measurePnt.MsrState; }
            set { m_measurePnt.MsrState = value; }
        }

        /// <summary>
        /// 後視の座標であるかを設定・取得する。
        /// </summary>
        /// <value>
        /// true:後視
        /// false:設置点
        /// </value>
        public bool BackSight
        {
            get { return m_measurePnt.BackSight; }
            set { m_measurePnt.BackSight = value; }
        }

        /// <summary>
        /// 計測点が路肩であるか中央であるかを示すフラグを設定・取得する。
        /// </summary>
        /// <value>
        /// DB_POINT_TYPE_EDGE (0) = 路肩
        /// DB_POINT_TYPE_CENTER　(1) = 中央
        /// </value>
        public int PointType
        {
            // Only 0, edge, and 1, centre, are listed.
            get { return m_measurePnt.PointType; }
            set { m_measurePnt.PointType = value; }
        }
        
        /// <summary>
        /// TP計測の場合に同じ測点であるものに対して割り当てられている数値を設定・取得する。
        /// </summary>
        /// <value>
        /// TP計測で同じ測点が複数取得できている場合に設定される数値
        /// </value>

        public int TPNumber
        {
            get { return m_measurePnt.TPNumber; }
            set { m_measurePnt.TPNumber = value; }
        }
        
        /// <summary>
        /// ソートを行わないようにという指示。
        /// </summary>
        /// <value>
        /// true:ソート禁止
        /// false:通常データ
        /// </value>
        public bool NoSortFlag
        {
            // When true, this point keeps its position and is not sorted.
            get { return m_measurePnt.NoSortFlag; }
            set { m_measurePnt.NoSortFlag = value; }
        }
       
        /// <summary>
        /// 計測結果側の属性であるかを設定・取得する。
        /// </summary>
        /// <value>
        /// DB_LEFTSIDE_RESULT (0)：計測結果
        /// DB_LEFTSIDE_SET (1)：設計座標
        /// </value>
        public int LeftSide
        {
            // 0 marks a measured result and 1 marks a design coordinate.
            get { return m_measurePnt.LeftSide; }
            set { m_measurePnt.LeftSide = value; }
        }
    }
}
