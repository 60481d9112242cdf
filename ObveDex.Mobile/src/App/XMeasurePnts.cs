namespace ObveDex.Mobile.App
{
    using System;
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言
    using ObveDex.Mobile.Common;             // Common クラスの using 宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを保持する。
    /// </summary>
    public class XMeasurePnts
    {
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを保持する。
        /// </summary>
        private DbXMeasurePnts m_xmeasurePnts;
        
        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループのアクセサを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループ。
        /// </value>
        internal DbXMeasurePnts DbXMeasurePnts
        {
            get { return m_xmeasurePnts; }
            set { m_xmeasurePnts = value; }
        }
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMeasurePnts()
        {
            // A new group starts with an empty record of its own. XMeasurePntsID is set only when
            // the record is registered in the database.
            m_xmeasurePnts = new DbXMeasurePnts();
        }
        
        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点のグループを一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XMeasurePntsID
        {
            // This is read-only. Points link to the group by copying this value into their
            // XMeasurePntsID.
            get { return m_xmeasurePnts.XMeasurePntsID; }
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
        /// ユーザ入力タイプを示すフラグを設定・取得する。
        /// </summary>
        /// <value>
        /// 自動タイプ(0：手入力、1：結果、2：差分)
        /// </value>
        public int HeightType
        {
            // This selects which height is used: 0 manual input, 1 result, 2 difference.
            get { return m_xmeasurePnts.HeightType; }
            set { m_xmeasurePnts.HeightType = value; }
        }
        
        /// <summary>
        /// TypingValueを格納。
        /// </summary>
        public Distance HeightInput
        {
            get { return m_xmeasurePnts.HeightInput; }
            set { m_xmeasurePnts.HeightInput = value; }
        }
        
        /// <summary>
        /// ユーザが入力した鉛直位置の計画値を設定・取得する。
        /// </summary>
        /// <value>
        /// ユーザが入力した鉛直位置の計画値。
        /// </value>
        public Distance HeightRef
        {
            get { return m_xmeasurePnts.HeightRef; }
            set { m_xmeasurePnts.HeightRef = value; }
        }
       
        /// <summary>
        /// 鉛直位置の計測値と計画値の差を設定・取得する。
        /// </summary>
        /// <value>
        /// 鉛直位置の計測値と計画値の差。
        /// </value>
        public Distance HeightBuff
        {
            get { return m_xmeasurePnts.HeightBuff; }
            set { m_xmeasurePnts.HeightBuff = value; }
        }
        
        /// <summary>
        /// 計測終了を示すフラグを設定・取得する。
        /// </summary>
        /// <value>
        /// 中心座標 0 = 計測中、1 = 計測終了
        /// </value>
        public bool SurveyDone
        {
            // This is a bool, so the listed values 0 and 1 map to false and true.
            get { return m_xmeasurePnts.SurveyDone; }
            set { m_xmeasurePnts.SurveyDone = value; }
        }
        
        /// <summary>
        /// ユーザが入力した測量機器名称を設定・取得する。
        /// </summary>
        /// <value>
        /// ユーザが入力した測量機器名称。
        /// </value>
        public string MachineName
        {
            get { return m_xmeasurePnts.MachineName; }
            set { m_xmeasurePnts.MachineName = value; }
        }
        
        /// <summary>
        /// ユーザが入力した測量機器の機械番号を設定・取得する。
        /// </summary>
        /// <value>
        /// ユーザが入力した測量機器の機械番号。
        /// </value>
        public string SerialNO
        {
            get { return m_xmeasurePnts.SerialNO; }
            set { m_xmeasurePnts.SerialNO = value; }
        }

        /// <summary>
        /// ユーザが入力した測量実施者名を設定・取得する。
        /// </summary>
        /// <value>
        /// ユーザが入力した測量実施者名。
        /// </value>
        public string Observer
        {
            get { return m_xmeasurePnts.Observer; }
            set { m_xmeasurePnts.Observer = value; }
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
        /// 中心座標の偏心距離を設定・取得する。
        /// </summary>
        /// <value>
        /// 偏心距離。
        /// </value>
        public Distance EccentricDist
        {
            get { return m_xmeasurePnts.EccentricDist; }
            set { m_xmeasurePnts.EccentricDist = value; }
        }
       
        /// <summary>
        /// コリドーを配置する幅を設定・取得する。
        /// </summary>
        /// <value>
        /// コリドーを配置する幅
        /// </value>
        public Distance Width
        {
            get { return m_xmeasurePnts.Width; }
            set { m_xmeasurePnts.Width = value; }
        }
        
        /// <summary>
        /// コリドーの開きのタイプを設定・取得する。
        /// </summary>
        /// <value>
        /// 開きのタイプ。(0：コーナー、1：ラジアル、2：ポールオフセット、3：ラジアルオフセット)
        /// </value>
        public int WidthType
        {
            // 0 is corner, 1 radial, 2 pole offset, and 3 radial offset.
            get { return m_xmeasurePnts.WidthType; }
            set { m_xmeasurePnts.WidthType = value; }
        }
        
        /// <summary>
        /// TypingValueを格納。
        /// </summary>
        public Distance WidthInput
        {
            get { return m_xmeasurePnts.WidthInput; }
            set { m_xmeasurePnts.WidthInput = value; }
        }
        
        /// <summary>
        /// TypingValueを格納。
        /// </summary>
        public Distance WidthBuff
        {
            get { return m_xmeasurePnts.WidthBuff; }
            set { m_xmeasurePnts.WidthBuff = value; }
        }
        
        /// <summary>
        /// 天気を設定・取得する。
        /// </summary>
        /// <value>
        /// 1(0x1)：晴　2(0x2)：曇り　16(0x10)：雨　1024(0x400)：雪　2048(0x800)：夜間　上記以外：null
        /// </value>
        public WeatherCode? WeatherCode
        {
            // These are single-bit codes. Any value outside the listed ones is stored as null.
            get { return m_xmeasurePnts.WeatherCode; }
            set { m_xmeasurePnts.WeatherCode = value; }
        }

        /// <summary>
        /// 風力を設定・取得する。
        /// </summary>
        /// <value>
        /// 風力　0～6　（0=無風　6=強風）　
        /// </value>
        public WindScale? WindScale
        {
            // Null means no wind value was recorded. When set, it runs from 0 to 6.
            get { return m_xmeasurePnts.WindScale; }
            set { m_xmeasurePnts.WindScale = value; }
        }

        /// <summary>
        /// レコードが生成された日付を設定・取得する。
        /// </summary>
        /// <value>
        /// レコードが生成された日付
        /// </value>
        public DateTime CreateDate
        {
            get { return m_xmeasurePnts.CreateDate; }
            set { m_xmeasurePnts.CreateDate = value; }
        }        
    }
}
