/*
 * Holds one RTK reference point in both plane form (X, Y) and geographic form (latitude,
 * longitude). The full constructor fills it once, and it is read-only afterwards. Whichever pair
 * the caller supplies is stored directly, and the other pair is derived through the
 * CoordinateManager singleton. A geoid height is then looked up from the resulting latitude and
 * longitude.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.Communications
{
	/// <summary>
	/// RTK基準情報座標管理
	/// </summary>
	public class RTKBaseCoordinate
	{
        /// <summary>
        /// 座標入力種別
        /// </summary>
		public CoordInputType InputType { get; private set; }
		/// <summary>
		/// 高さ
		/// </summary>
		public double Height	{ get; private set; }
		/// <summary>
		/// ジオイド高
		/// </summary>
		public double GeoidHeight { get; private set; }
		/// <summary>
		/// 緯度
		/// </summary>
		public double Latitude { get; private set; }
		/// <summary>
		/// 経度
		/// </summary>
		public double Longitude { get; private set; }
		/// <summary>
		/// X平面直角座標
		/// </summary>
		public Distance X { get; private set; }
		/// <summary>
		/// Y平面直角座標
		/// </summary>
		public Distance Y { get; private set; }
		/// <summary>
		/// 参照點名
		/// </summary>
		public string PointName { get; private set; }
        /// <summary>
        /// 座標ID
        /// </summary>
        public int CoordID { get; private set; }
        /// <summary>
        /// データソース
        /// </summary>
        public SurveyCoordinate.DataSourceT DataSource
        {
            get;
            private set;
        }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RTKBaseCoordinate() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="coordID">参照先ID</param>
        /// <param name="dataSource">データソース</param>
        /// <param name="val1">座標１</param>
        /// <param name="val2">座標２</param>
        /// <param name="height">高さ</param>
        /// <param name="type">入力座標タイプ</param>
        /// <param name="pointName">参照點名</param>
        public RTKBaseCoordinate(int coordID, SurveyCoordinate.DataSourceT dataSource, double val1, double val2, double height, CoordInputType type, string pointName, string geoidPath, int coordinateSystemNo = 0)
        {
            CoordID = coordID;
            DataSource = dataSource;

            CoordinateManager mgr = CoordinateManager.GetInstance();

            // 未使用
            double? mapScale, convergenceAngle;
            // Scale and convergence are passed in as null, and whatever the conversions return in
            // them is ignored.
            mapScale = null;
            convergenceAngle = null;
            // テンポラリ
            double tempLat, tempLon;

            // A type other than these two sets neither pair, leaving all four coordinates at their
            // defaults.
            switch (type)
			{
				// Here val1 and val2 are X and Y. If the XY-to-BL conversion fails, Latitude and
				// Longitude stay 0, and those zeros then feed the geoid lookup below.
				case CoordInputType.Coordinate:
					// XY計算
					X = val1;
					Y = val2;
						if (mgr.Examination_XYtoBL(coordinateSystemNo, val1, val2, out tempLat, out tempLon, ref mapScale, ref convergenceAngle))
                    {
                        Latitude = tempLat;
                        Longitude = tempLon;
                    }
					break;
				case CoordInputType.LatiLong:
					// BL計算
					Latitude = val1;
					Longitude = val2;
					// Here val1 and val2 are latitude and longitude, and the out variables named
					// tempLat and tempLon receive X and Y. If the conversion fails, X and Y keep
					// their defaults.
					if (mgr.Examination_BLtoXY(coordinateSystemNo, val1, val2, out tempLat, out tempLon, ref mapScale, ref convergenceAngle))
					{
						X = tempLat;
						Y = tempLon;
					}
					break;
			}
			Height = height;

            // ジオイド高情報も作成
            double geoid;
            // GeoidHeight stays 0 unless a geoid path is given and the lookup succeeds. The lookup
            // uses Latitude and Longitude as set above, including values derived from X and Y.
            GeoidHeight = 0;
            if (!string.IsNullOrEmpty(geoidPath) && mgr.GetGeoidHeight(Latitude, Longitude, out geoid, geoidPath))
            {
                GeoidHeight = geoid;
            }

			PointName = pointName;
			InputType = type;

		}
	}
}
