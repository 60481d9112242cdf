namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を生成・保持する。
    /// </summary>
    public class XRadialMeasurePnt
    {
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報を格納する。
        /// </summary>
        private DbXRadialMeasurePnt m_measurePnt;    
    
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XRadialMeasurePnt(){
            // A new instance starts with an empty record of its own. XRadialMeasurePntID is set
            // only when the record is registered in the database.
            m_measurePnt = new DbXRadialMeasurePnt();
        }

        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報のアクセサを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を示す情報。
        /// </value>
        internal DbXRadialMeasurePnt DbXRadialMeasurePnt
        {
            get { return m_measurePnt; }
            set { m_measurePnt = value; }
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XRadialMeasurePntID
        {
            get { return m_measurePnt.XRadialMeasurePntID; }
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのIDを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのID。
        /// </value>
        public int XRadialMeasurePntsID
        {
            get { return m_measurePnt.XRadialMeasurePntsID; }
            // This links the point to its group. It must match
            // XRadialMeasurePnts.XRadialMeasurePntsID.
            set { m_measurePnt.XRadialMeasurePntsID = value; }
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
        /// 中心点から観測点までの距離を設定・取得する。
        /// </summary>
        /// <value>
        /// 中心点から観測点までの距離。
        /// </value>
        public double CLLength
        {
            // The property name is CLLength, but it reads and writes the record's CLOffset field.
            get { return m_measurePnt.CLOffset; }
            set { m_measurePnt.CLOffset = value; }
        }

        /// <summary>
        /// ポールの高さを設定・取得する。
        /// </summary>
        /// <value>
        /// ポールの高さ
        /// </value>
        public double Height
        {
            get { return m_measurePnt.Height; }
            set { m_measurePnt.Height = value; }
        }
        
        /// <summary>
        /// ポールの有無を設定・取得する。
        /// </summary>
        /// <value>
        /// true:観測データあり
        /// false:観測データなし
        /// </value>
        public bool PoleExist
        {
            // When false, the point has no pole observation.
            get { return m_measurePnt.PoleExist; }
            set { m_measurePnt.PoleExist = value; }
        }
        
        /// <summary>
        /// ソートを行わないようにという指示。
        /// </summary>
        /// <value>
        /// 1:ソート
        /// 0:未ソート
        /// </value>
        public bool NoSortFlag
        {
            get { return m_measurePnt.NoSortFlag; }
            set { m_measurePnt.NoSortFlag = value; }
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
            // This is a bit mask, so test the single bits rather than comparing the whole value.
            get { return m_measurePnt.Attributes; }
            set { m_measurePnt.Attributes = value; }
        }

        /// <summary>
        /// 水平方向に付加する
        /// </summary>
        public string Note
        {
            get { return m_measurePnt.Note; }
            set { m_measurePnt.Note = value; }
        }
        
    }
}
