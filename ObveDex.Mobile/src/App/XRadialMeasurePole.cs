namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を生成・保持する。
    /// </summary>
    public class XRadialMeasurePole
    {
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を格納する。
        /// </summary>
        private DbXRadialMeasurePole m_xmeasurePole;
    
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XRadialMeasurePole(){
            // A new instance starts with an empty record of its own. XRadialMeasurePoleID is set
            // only when the record is registered in the database.
            m_xmeasurePole = new DbXRadialMeasurePole();
        }

        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値のアクセサを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値。
        /// </value>
        internal DbXRadialMeasurePole DbXRadialMeasurePole
        {
            get { return m_xmeasurePole; }
            set { m_xmeasurePole = value; }
        }
       
        /// <summary>
        /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XRadialMeasurePoleID
        {
            get { return m_xmeasurePole.XRadialMeasurePoleID; }
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのIDを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのID
        /// </value>
        public int XRadialMeasurePntID
        {
            get { return m_xmeasurePole.XRadialMeasurePntID; }
            // This links the pole to its radial point, XRadialMeasurePnt.
            set { m_xmeasurePole.XRadialMeasurePntID = value; }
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
            get { return m_xmeasurePole.TSRawID; }
            set { m_xmeasurePole.TSRawID = value; }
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
            get { return m_xmeasurePole.GPSRawID; }
            set { m_xmeasurePole.GPSRawID = value; }
        }

        /// <summary>
        /// コリドーを作成する幅を設定・取得する。
        /// </summary>
        /// <value>
        /// コリドーを作成する幅。
        /// </value>
        public double OffsetW
        {
            get { return m_xmeasurePole.OffsetW; }
            set { m_xmeasurePole.OffsetW = value; }
        }
        
        /// <summary>
        /// コリドーを作成する高さの調整値を設定・取得する。
        /// </summary>
        /// <value>
        /// コリドーを作成する高さの調整値
        /// </value>
        public double OffsetH
        {
            get { return m_xmeasurePole.OffsetH; }
            set { m_xmeasurePole.OffsetH = value; }
        }
       
        /// <summary>
        /// 中心座標からの距離.Left:右手系で生成したデータが進行方向から見て左方向への距離。
        /// </summary>
        /// <value>
        /// 中心座標からの距離.Left
        /// </value>
        public double CLLength
        {
            // The property name is CLLength, but it reads and writes the record's CLOffset field.
            get { return m_xmeasurePole.CLOffset; }
            set { m_xmeasurePole.CLOffset = value; }
        }

        /// <summary>
        /// 中心点からのポール中心点までのプリズムコンスタント?
        /// </summary>
        /// <value>
        /// 中心点からのポール中心点までのプリズムコンスタント?
        /// </value>
        public double Height
        {
            get { return m_xmeasurePole.Height; }
            set { m_xmeasurePole.Height = value; }
        }

        /// <summary>
        /// 属性値を明示する。<br/>
        /// 0(0x0) : なし<br/>
        /// 1(0x1) : CR<br/>
        /// 2(0x2) : 不明<br/>
        /// 4(0x4) : 4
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
            get { return m_xmeasurePole.Attributes; }
            set { m_xmeasurePole.Attributes = value; }
        }
    }
}
