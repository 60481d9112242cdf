/*
 * Wraps a DbXMeasureTapeOffset record: the constructor creates an empty one, and each public
 * property reads or writes the matching field on it. XMeasurePntID ties one tape offset width and
 * height to a centre point. Replacing the record through the internal property makes every
 * property act on the new record from then on.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言

    /// <summary>
    /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を生成・保持する。
    /// </summary>
    public class XMeasureTapeOffset
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMeasureTapeOffset()
        {
            // Creating the record here keeps every property usable before any stored record is
            // assigned.
            this.DbXMeasureTapeOffset = new DbXMeasureTapeOffset();
        }

        /// <summary>
        /// データベースに格納されているXGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を格納する。
        /// </summary>
        internal DbXMeasureTapeOffset DbXMeasureTapeOffset
        {
            // The setter accepts null, after which every public property throws a
            // NullReferenceException on access.
            get;
            set;
        }

        /// <summary>
        /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を一意に識別するためのIDを取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＳ型テキストに出力される単一のテープオフセット値を一意に識別するためのID。
        /// データベースに登録された時点で自動的に割り振られる。
        /// </value>
        public int XSTapeOffsetID
        {
            get { return DbXMeasureTapeOffset.XSTapeOffsetID; }
        }

        /// <summary>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのIDを設定・取得する。
        /// </summary>
        /// <value>
        /// XGライブ計測データのうち、ＸＭ型テキストに出力される単一の中心点を一意に識別するためのID
        /// </value>
        public int XMeasurePntID
        {
            // The centre-point ID is stored as given, with no check that such a point exists.
            get { return DbXMeasureTapeOffset.XMeasurePntID; }
            set { DbXMeasureTapeOffset.XMeasurePntID = value; }
        }

        /// <summary>
        /// テープオフセットの幅を設定・取得する。
        /// </summary>
        /// <value>
        /// テープオフセットの幅
        /// </value>
        public double OffsetW
        {
            get { return DbXMeasureTapeOffset.OffsetW; }
            set { DbXMeasureTapeOffset.OffsetW = value; }
        }

        /// <summary>
        /// テープオフセットの高さを設定・取得する。
        /// </summary>
        /// <value>
        /// テープオフセットの高さ
        /// </value>
        public double OffsetH
        {
            get { return DbXMeasureTapeOffset.OffsetH; }
            set { DbXMeasureTapeOffset.OffsetH = value; }
        }
    }
}
