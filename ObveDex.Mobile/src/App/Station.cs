/*
 * Holds the state of one instrument setup (station coordinate, instrument height, back-sight name
 * and direction angle, setup flags and descriptive fields) and turns observations into plane
 * coordinates. Total-station readings go through RawData to get horizontal and vertical distances,
 * which are then turned by the horizontal angle and added to the instrument position. GNSS
 * readings are converted from latitude and longitude to the plane system through
 * CoordinateManager, with an optional geoid height. The correction switches are not kept in this
 * object but read from and written to RawData, and the azimuth zone is written to the static
 * BasicCalc2D.AzZone. So the constructor, which loads these from the parameter files, and
 * ReadCorrection, which takes them from job information, change settings used beyond this
 * instance.
 */
using System;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Communications;


namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 機械点に関する情報を取扱う
	/// </summary>
	public class Station
	{
		#region member
		// 基準となる機械点のID
		private int m_refInstCoordID;
		public int RefInstCoordID
		{
			get { return m_refInstCoordID; }
			set { m_refInstCoordID = value; }
		}

		// 設置方法
		private SetupWay m_setupWay;
		public SetupWay SetupWay
		{
			get { return m_setupWay; }
			set { m_setupWay = value; }
		}

		// 機械種別
		private EquipmentType m_equipmentType;
		public EquipmentType EquipmentType
		{
			get { return m_equipmentType; }
			set { m_equipmentType = value; }
		}

		// 設置日時
		private DateTime m_setupDate;
		public DateTime SetupDate
		{
			get { return m_setupDate; }
			set { m_setupDate = value; }
		}

		// 属性情報
		private string m_note;
		public string Note
		{
			get { return m_note; }
			set { m_note = value; }
		}

		private bool m_OverRange;
		public bool OverRange
		{
			get { return m_OverRange; }
			set { m_OverRange = value; }
		}

		// 管理点を使用：BM/CLもローカルを使用するか
		private bool m_IsUseControlAndBMPoint;
		/// <summary>
		/// The setter is private; other code changes this flag through SetIsUseControlAndBMPoint.
		/// </summary>
		public bool IsUseControlAndBMPoint
		{
			get { return  m_IsUseControlAndBMPoint; }
			private set { m_IsUseControlAndBMPoint = value; }
		} 
		#endregion

		#region プロパティ
		// 器械高は水平距離を計算するときに使用
		// 器械高
		private Distance m_InstrumentHeight = Distance.DataEmpty;
		/// <summary>
		/// Read-only from outside: apart from Copy and ClearSetup, SetInstrumentHeight is the only
		/// writer. The value enters the target elevation in GetTargetCoordinate.
		/// </summary>
		public Distance InstrumentHeight
		{
			get { return m_InstrumentHeight; }
		}

		// 器械名
		private string m_InstrumentName = string.Empty;
		public string InstrumentName
		{
			get { return m_InstrumentName; }
		}
		// 機械点座標
		private Coordinate m_InstrumentCoordinate;
		public Coordinate InstrumentCoordinate
		{
			get { return m_InstrumentCoordinate; }
		}
		// 後視名
		private string m_BackSightName = string.Empty;
		public string BackSightName
		{
			get { return m_BackSightName; }
		}
		// 後視方向角
		private Angle m_BackSightAngle = Angle.DataEmpty;
		public Angle BackSightAngle
		{
			get { return m_BackSightAngle; }
		}

		// デルタF1F2
		private Angle m_DeltaF1F2 = Angle.DataEmpty;
		public Angle DeltaF1F2
		{
			get { return m_DeltaF1F2; }
		}

		// 機械点設置済みか
		private bool m_SetupDone;
		public bool SetupDone
		{
			get { return m_SetupDone; }
		}

        /// <summary>
        /// 未設置状態
        /// ・設置済みではない
        /// ・機械点ＩＤまたは後視方向角が未設定
        /// </summary>
        public bool IsPureNotSetupDone
        {
            // True only when the setup is not done and either the station ID is 0 or no back-sight
            // angle is set. A station that has both an ID and a back-sight angle but no completed
            // setup gives false.
            get
            {
                if (SetupDone == false)
                {
                    if (StationID == 0 ||
                        BackSightAngle == ObveDex.Mobile.Common.Angle.DataEmpty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 機械点ＩＤ
        /// </summary>
        private int m_StationID;
        public int StationID
        {
            get
            {
                return m_StationID;
            }
            set
            {
                m_StationID = value;
            }
        }


        // 補正
        // 曲率透過の補正計算
        public bool CorrectionCurvatureRefraction 
        {
            // These correction properties hold no state in this object; each get and set goes
            // straight to RawData.
            get { return RawData.CorrectionCurvatureRefraction; }
            set { RawData.CorrectionCurvatureRefraction = value; }
        }
        // 投影補正計算
        public bool CorrectionProjection 
        {
            get { return RawData.CorrectionProjection; }
            set { RawData.CorrectionProjection = value; }
        }
        // スケール補正
        public bool CorrectionScale
        {
            get { return RawData.CorrectionScale; }
            set { RawData.CorrectionScale = value; }
        }
        // スケールファクタ
        public double MapScale
        {
            get { return RawData.ScaleFactor; }
            set { RawData.ScaleFactor = value; }
        }
        // 曲率・透過の補正計算（近似値）度毎の小数点
        public double CurvatureRefractionParameter 
        {
            // Stored in RawData as a Distance and converted to and from double at this property.
            get { return (double)RawData.CurvatureRefractionParameter; }
            set { RawData.CurvatureRefractionParameter = (Distance)value; }
        }
		#endregion

        /// <summary>
        /// Reads the correction and azimuth parameter files on every construction, so creating a
        /// Station overwrites the RawData corrections and BasicCalc2D.AzZone with the saved values.
        /// </summary>
        public Station()
		{
			m_InstrumentCoordinate.N = Distance.DataEmpty;
			m_InstrumentCoordinate.E = Distance.DataEmpty;
			m_InstrumentCoordinate.Z = Distance.DataEmpty;
			// 外部の補正を取得
			CorrectionPrmIO prmIO = new CorrectionPrmIO();
			prmIO.Read();

			CorrectionCurvatureRefraction = prmIO.CorrectionCurvatureRefraction;
			CorrectionProjection = prmIO.CorrectionProjection;
			CorrectionScale = prmIO.CorrectionScale;
			CurvatureRefractionParameter = (double)prmIO.CurvatureRefractionParameter;
			MapScale = prmIO.ScaleFactor;

			// 方位区分
			CoordinatePrmIO coordinatePrmIO = new CoordinatePrmIO();
			coordinatePrmIO.Read();
            // A north azimuth selects the 0–360 zone and any other setting selects the 360PLUS
            // zone. The value is static, so it also affects later BasicCalc2D calculations
            // elsewhere.
            BasicCalc2D.AzZone = (coordinatePrmIO.Azimuth == CoordinatePrmIO.AzimuthDirection.North) ? BasicCalc2D.Az_Zone.AzZone_360 : BasicCalc2D.Az_Zone.AzZone_360PLUS;

		
			// SetSetupDone(false) replaces the instrument coordinate with (0, 0, 0), so a new
			// Station ends with zero coordinates rather than the empty values assigned above.
			SetSetupDone(false);
			m_refInstCoordID = 0;
			m_setupWay = SetupWay.Undefined;
			m_equipmentType = EquipmentType.None;
			m_setupDate = DateTime.MinValue;
			m_note = string.Empty;
            m_IsUseControlAndBMPoint = false;
		}

		// コピーコンストラクタ
		public Station(Station input)
		{
			// Does not run the default constructor, so no parameter files are read; all values
			// come from input, which must not be null.
			Copy(input);
		}

		// instance-member 
        /// <summary>
        /// 機械点を消去する
        /// </summary>
		public void ClearSetup()
		{
			// Resets the setup and descriptive fields but leaves DeltaF1F2 and the RawData
			// correction settings as they are. The SetSetupDone(false) call below again leaves the
			// coordinate at zeros.
			m_InstrumentCoordinate.N	= Distance.DataEmpty;
			m_InstrumentCoordinate.E	= Distance.DataEmpty;
			m_InstrumentCoordinate.Z	= Distance.DataEmpty;

			m_BackSightAngle	= Angle.DataEmpty;
			m_BackSightName		= string.Empty;

			m_InstrumentHeight = Distance.DataEmpty;
			m_InstrumentName = string.Empty;
			SetSetupDone(false);

			m_StationID = 0;
			m_refInstCoordID = 0;
			m_setupWay = SetupWay.Undefined;
			m_equipmentType = EquipmentType.None;
			m_setupDate = DateTime.MinValue;
			m_note = string.Empty;
			m_OverRange = false;
            m_IsUseControlAndBMPoint = false;
		}

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="input"></param>
		public void Copy(Station input)
		{
			// 初期化
			m_BackSightAngle	= input.BackSightAngle;
			m_BackSightName		= input.BackSightName;
			m_InstrumentCoordinate = input.InstrumentCoordinate;
			m_InstrumentHeight	= input.InstrumentHeight;
			m_InstrumentName	= input.InstrumentName;
			m_SetupDone		= input.SetupDone;
            m_StationID = input.StationID;
			m_DeltaF1F2			= input.DeltaF1F2;

			// 補正
			this.CorrectionCurvatureRefraction = input.CorrectionCurvatureRefraction;
			this.CorrectionProjection = input.CorrectionProjection;
			this.CorrectionScale = input.CorrectionScale;
			this.CurvatureRefractionParameter = input.CurvatureRefractionParameter;
			this.MapScale = input.MapScale;

			// 機械点の設置情報
			m_refInstCoordID =input.RefInstCoordID;      	
			m_setupWay= input.SetupWay;                    		
			m_equipmentType = input.EquipmentType;      	
			m_setupDate = input.SetupDate;                		
			m_note = input.Note;                          		
			m_OverRange = input.OverRange;                  		
            IsUseControlAndBMPoint = input.IsUseControlAndBMPoint;
		}
        /// <summary>
        /// オールセット計測方法取得・水平距離を返す
        /// </summary>
        /// <param name="tsr"></param>
        /// <returns></returns>
        public Distance GetTargetHorizontalDistance(TSRawData tsr)
        {
            // Horizontal distance from the slope distance and vertical angle, with the target
            // height and the station elevation also passed to RawData.
            return
                RawData.CalcHorizontalDistance(
                    tsr.SlopeDistance,
				    tsr.VerticalAngle,
				    tsr.TargetHeight,
				    m_InstrumentCoordinate.Z);
        }
        public void ReadCorrection(ObveDex.Mobile.DBManager.JobInfo info)
        {
            CorrectionCurvatureRefraction = info.UseCRCorrection;
            CorrectionProjection = info.UseProjectionCorrection;
            CurvatureRefractionParameter = info.CRConst;
            // Scale correction is switched on whenever the job's map scale is not exactly 1.0:
            // 0.9999 turns it on and 1.0 turns it off.
            CorrectionScale =  ((info.MapScale == 1.0) ? 0 : 1) != 0 ;
            MapScale = info.MapScale;

            // 方位区分
            BasicCalc2D.AzZone = (info.AzimuthNorth ? BasicCalc2D.Az_Zone.AzZone_360 : BasicCalc2D.Az_Zone.AzZone_360PLUS);
        }

        /// <summary>
        /// オールセット計測方法取得・水平距離を返す,補正を抜きの補正
        /// </summary>
        /// <param name="tsr"></param>
        /// <returns></returns>
        public Distance GetTargetHorizontalDistanceEx(TSRawData tsr)
        {
            // Uses only the slope distance and vertical angle, with no target height or elevation.
            return 
                RawData.CalcHorizontalDistanceWithoutCorr(
                    tsr.SlopeDistance,
                    tsr.VerticalAngle);
        }
        /// <summary>
        /// オールセット計測方法取得・垂直距離を返す
        /// </summary>
        /// <param name="tsr"></param>
        /// <returns></returns>
        public Distance GetTargetVerticalDistance(TSRawData tsr)
        {
            // A horizontal distance recorded by the instrument is used together with the slope
            // distance and vertical angle. Without one, the vertical distance comes from the slope
            // distance and vertical angle alone.
            Distance HD = tsr.HorizontalDistanceRaw;
            if (HD != Distance.DataEmpty)
            {
                return
                    RawData.CalcVerticalDistanceEx(
                        tsr.SlopeDistance,
                        tsr.VerticalAngle,
                        HD);
            }
            else
            {
                return
                    RawData.CalcVerticalDistance(
                        tsr.SlopeDistance,
                        tsr.VerticalAngle);
            }
        }
        /// <summary>
        /// オールセット計測方法取得・ターゲット座標を返す
        /// </summary>
        /// <param name="tsr"></param>
        /// <returns></returns>
        public Coordinate GetTargetCoordinate(TSRawData tsr)
        {
            Distance hd;
            Distance vd;
            // When the instrument reported its own horizontal distance, it goes through
            // SetCorrHorizontalDistance, with the station elevation supplied only after a
            // completed setup. Otherwise the distance is derived from the slope reading.
            if (tsr.HorizontalDistanceRaw != Distance.DataEmpty)
            {
                Distance z = (SetupDone ? InstrumentCoordinate.Z : Distance.DataEmpty);
                hd =
                    RawData.SetCorrHorizontalDistance(
                        tsr.HorizontalDistanceRaw,
                        tsr.SlopeDistance,
                        tsr.VerticalAngle,
                        z);
            }
            else
            {
                hd = GetTargetHorizontalDistance(tsr);
            }
            vd = GetTargetVerticalDistance(tsr);
            return GetTargetCoordinate(tsr, hd, vd);
        }
        private Coordinate GetTargetCoordinate(TSRawData tsr, Distance hd, Distance vd)
        {
            Angle HA = tsr.HorizontalAngle;

            // For vertical angles above π, the horizontal angle is turned by 180° and normalized
            // before TurnHAngle converts it to the angle used for coordinates.
            if ((double)tsr.VerticalAngle > Math.PI)
            {
                HA += (Angle)Math.PI; // 180度加算して
                HA.Normalization();
            }			// （2011.06.07座標計算と逆の向きになる為）
            HA = BasicCalc2D.TurnHAngle(HA);	// 座標値の水平角に直す。

            Coordinate input = default(Coordinate);
            // Base point: the instrument's N and E, with elevation equal to station Z + instrument
            // height - target height. The measured vertical distance is added to this below.
            Coordinate coord = new Coordinate((double)m_InstrumentCoordinate.N, (double)m_InstrumentCoordinate.E, (double)(m_InstrumentCoordinate.Z + m_InstrumentHeight - tsr.TargetHeight));
            // With no slope distance, the delta keeps its default value and no rotation is
            // applied.
            if (tsr.SlopeDistance != Distance.DataEmpty)
            {
                // Example: turned angle 0, hd 50, vd 2, station (100, 200, 10), instrument height
                // 1.5 and target height 1.2 give N = 100 + 50 = 150, E = 200 and Z = 10 + 1.5 -
                // 1.2 + 2 = 12.3.
                input.N = (Distance)Math.Cos((double)HA) * hd;
                input.E = (Distance)Math.Sin((double)HA) * hd;
                // The delta Z is left empty unless the station elevation, the instrument height
                // and the target height are all present.
                if (m_InstrumentCoordinate.Z == Distance.DataEmpty || tsr.TargetHeight == Distance.DataEmpty ||
                    m_InstrumentHeight == Distance.DataEmpty || tsr.TargetHeight == Distance.DataEmpty)
                {
                    input.Z = Distance.DataEmpty;
                }
                else
                {
                    input.Z = vd;
                }
            }

            return input + coord;
        }


        /// <summary>
        /// Needs latitude, longitude and ellipsoid height. If any of them is missing, all three
        /// result components come back empty.
        /// </summary>
        public Coordinate GetTargetCoordinate(int coordinateSystemNo, GNSSRawData gnssRawData, string geoidPath)
        {
            if (!gnssRawData.PositionGroundLatitude.HasValue ||
                !gnssRawData.PositionGroundLongitude.HasValue ||
                !gnssRawData.PositionGroundWgsHgt.HasValue)
            {
                return new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
            }

            var cm = CoordinateManager.GetInstance();
            double n;
            double e;

            double? x = null;
            double? y = null;

            if (cm.Examination_BLtoXY(
                coordinateSystemNo,
                (double)gnssRawData.PositionGroundLatitude,
                (double)gnssRawData.PositionGroundLongitude,
                out n,
                out e,
                ref x,
                ref y))
            {
                //ジオイドが非表示なら普通に標高取得
                if (string.IsNullOrEmpty(geoidPath))
                {
                    return new Coordinate(n, e, (double)gnssRawData.PositionGroundWgsHgt);
                }
                
                double geoid;

                if (!cm.GetGeoidHeight(
                        (double)gnssRawData.PositionGroundLatitude,
                        (double)gnssRawData.PositionGroundLongitude,
                        out geoid,
                        geoidPath))
                {
                    // When the geoid lookup fails, the height is left empty rather than
                    // reporting the ellipsoid height as elevation.
                    return new Coordinate(n, e, (double)Distance.DataEmpty);
                }
                // Elevation is the ellipsoid height minus the geoid height: 45.0 - 36.5 = 8.5.
                return new Coordinate(n, e, (double)(gnssRawData.PositionGroundWgsHgt - (Distance)geoid));
            }

            // A failed plane conversion returns the same empty-valued coordinate used for
            // missing input.
            return new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
        }

        /// <summary>
        /// Builds a GNSSRawData from a plane coordinate, going the opposite way: latitude and
        /// longitude come from the plane system, and height = elevation + antenna height, plus the
        /// geoid height when a geoid path is given. If the conversion fails, the new object is
        /// returned without a coordinate set.
        /// </summary>
        public static GNSSRawData GetGNSSRawData(int coordinateSystemNo, Coordinate debugCoord, Distance antennaTotalHeight, string geoidPath)
        {
            CoordinateManager cm = CoordinateManager.GetInstance();
            GNSSRawData gnssRawData = new GNSSRawData();
            double? x = null; 
            double? y = null;
            double lat;
            double lon;
            if (cm.Examination_XYtoBL(
                coordinateSystemNo,
                (double)debugCoord.N,
                (double)debugCoord.E,
                out lat,
                out lon,
                ref x,
                ref y))
            {
                //ジオイドが非表示なら普通に標高取得
                if (string.IsNullOrEmpty(geoidPath))
                {
                    gnssRawData.SetCoordinate((Angle)lat, (Angle)lon, debugCoord.Z + antennaTotalHeight);
                }
                else
                {
                    double geoid;
                    if (!cm.GetGeoidHeight(lat, lon, out geoid, geoidPath))
                    {
                        // A failed geoid lookup counts as zero, so the height becomes just the
                        // elevation plus the antenna height.
                        geoid = 0;
                    }
                    // Example: elevation 8.5, geoid 36.5 and antenna height 1.8 give 46.8.
                    gnssRawData.SetCoordinate((Angle)lat, (Angle)lon, debugCoord.Z + (Distance)geoid + antennaTotalHeight);
                }
            }
            return gnssRawData;
        }

		// set-method
		/// <summary>
		/// 器械名を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetInstrumentName(string Input)
		{
			m_InstrumentName = Input;
		}

		/// <summary>
		/// 機械点座標を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetInstrumentCoordinate(Coordinate Input)
		{
			m_InstrumentCoordinate = Input;
		}

		/// <summary>
		/// 器械高を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetInstrumentHeight(Distance Input)
		{
			m_InstrumentHeight = Input;
		}

		/// <summary>
		/// 後視名を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetBackSightName(string Input)
		{
			m_BackSightName = Input;
		}

		/// <summary>
		/// 後視方向角を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetBackSightAngle(Angle Input)
		{
			m_BackSightAngle = Input;
		}

		/// <summary>
		/// デルタF1F2を代入する。
		/// </summary>
		/// <param name="Input"></param>
		public void SetDeltaF1F2(Angle Input)
		{
			m_DeltaF1F2 = Input;
		}


		/// <summary>
		/// 機械点セットアップが成功させたかどうかのフラグ
		/// </summary>
		/// <param name="Input"></param>
		public void SetSetupDone(bool Input)
		{
			// Clearing the flag also resets the instrument coordinate to (0, 0, 0); setting it to
			// true leaves the coordinate unchanged.
			m_SetupDone = Input;
			if (Input == false)
			{
				m_InstrumentCoordinate = new Coordinate(0.0, 0.0, 0.0);
			}
		}

		/// <summary>
		/// 機械種別
		/// </summary>
		/// <param name="Input"></param>
		public void SetEquipmentType(EquipmentType Input)
		{
			m_equipmentType = Input;
		}
        /// <summary>
        /// BM/CLにローカルの数値を使うか
        /// </summary>
        /// <param name="input"></param>
        public void SetIsUseControlAndBMPoint(bool input)
        {
            // Goes through the private setter of IsUseControlAndBMPoint.
            this.IsUseControlAndBMPoint = input;
        }
        

		/// <summary>
		/// 天頂観測定数Ｋ値取得
		/// </summary>
		private double GetZenithVA(TSRawData tsr)
		{
			// Delegates to RawData with the observation's vertical angle.
			return RawData.CalcZenithVA(tsr.VerticalAngle);
		}
	}
}
