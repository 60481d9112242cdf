/*
 * Keeps surveyed points and total-station observations as mutable data objects, with
 * Distance.DataEmpty and Angle.DataEmpty marking values that are not set. SurveyCoordinate holds
 * N, E and Z plus name, code, a bit-flag point type, a data source and the recording function;
 * each of its constructors first calls Empty so unset members start blank, then fills in what it
 * was given. TSRawData builds on BaseRawData's identity fields and adds angles, distances,
 * weather, prism and offset values, mostly written through its Set methods rather than through
 * property setters. Its Copy runs CopyMain for the main values and SetDataF1F2 for up to two
 * nested observations, and CalcTSRawData derives an observation from station and target
 * coordinates.
 */
using System;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標クラス
    /// 座標情報を格納するクラス
    /// </summary>
    public class SurveyCoordinate
    {                               // SMV002 ADD Start
        /// <summary>
		/// データソース定義
		/// </summary>
		public enum DataSourceT
        {
            /// <summary>
            /// Each member has an explicit number, so reordering the members leaves their values
            /// unchanged; Empty resets DataSource to Undefined (0).
            /// </summary>
            Undefined               = 0,
            ManuallyInput           = 1,
            Upload                  = 2,
            Design                  = 3,
            AutomaticallyInput      = 4,
            Measure                 = 5,
            Resection               = 6,
            Gnss                    = 7,    // GNSS観測
            GnssAlonePositioning    = 8,    // GNSS単点測位
            GnssTransCoord          = 9,    // GNSS座標系変換
            StakeoutGPS             = 10,
            StakeoutTS              = 11,
            Tp2ndStaCalc            = 12
        }

        /// <summary>
        /// ポイント種別定義
        /// </summary>
        public static class PointType
        {
            /// <summary>
            /// Each kind is a distinct power of two, so kinds combine with bitwise OR in the int
            /// Type field and are tested with AND. For example, ControlPoint | CalculatedPoint is 1
            /// + 256 = 257, and (257 &amp; CalculatedPoint) != 0 holds. Undefined is 0, the value
            /// Empty sets, and carries no bit.
            /// </summary>
            public const int Undefined          = 0;
            public const int ControlPoint       = 1;
            public const int BenchMarkPoint     = 2;
            public const int ElementPoint       = 4;
            public const int IntersectionPoint  = 8;
            public const int IntermediatePoint  = 16;
            public const int MeasurePoint       = 32;
            public const int StakeoutPoint      = 64;
            public const int InvisiblePoint     = 128;
            /// <summary>
            /// The shifts continue the doubling sequence: 1 &lt;&lt; 8 is 256 and 1 &lt;&lt; 12 is
            /// 4096.
            /// </summary>
            public const int CalculatedPoint    = (1 << 8);
            public const int XSecCoordMsrPoint  = (1 << 9);
            public const int XRadialMsrPoint    = (1 << 10);
            public const int XSectionRefPoint   = (1 << 11);
            public const int XSecRawMsrRefPoint = (1 << 12);
        }

        /// <summary>
        /// Type of a coordinate made from an observation: a control-point observation stays a
        /// control point, any other one is a measured point.
        /// </summary>
        public static class CoordinateType
        {
            /// <summary>
            /// Both are PointType bits under other names, so Normal is 1 and TailMark is 32. In
            /// Type they test the same as ControlPoint and MeasurePoint.
            /// </summary>
            public const int Normal = PointType.ControlPoint;
            public const int TailMark = PointType.MeasurePoint;
        }

        /// <summary>
        /// Marks in Type beside the point kinds, on a bit no kind uses (8192 is the GNSS control-point bit).
        /// </summary>
        public static class CoordAttributes
        {
            /// <summary>
            /// 1 &lt;&lt; 16 is 65536, above XSecRawMsrRefPoint (4096). Setting it with Type |
            /// CoordTypeUncalcBeforeAxisPerp therefore leaves the point-kind bits intact, and Type
            /// &amp; ~CoordTypeUncalcBeforeAxisPerp clears it again.
            /// </summary>
            public const int CoordTypeUncalcBeforeAxisPerp = (1 << 16);
        }

		/// <summary>
		/// 観測機能定義
		/// </summary>
		public enum RecordedFunctionT
		{
			/// <summary>
			/// These members have no explicit numbers, so Undefined is 0 and each following member
			/// is one more (StationSetup is 7, RemoteRDM is 10). Inserting a member shifts every
			/// value after it.
			/// </summary>
			Undefined,
			BasicMeasure,
			FormControl,
			XSecCoordMeasure,
			ExistingMeasure,
			Stakeout,
			StakeoutRoad,
			StationSetup,	//#SMV002
			XRadialMeasure,
			Other,
            RemoteRDM,
            /// <summary>
            /// UnKnown is a second name for Undefined: both are 0, so a test against either matches
            /// the same values.
            /// </summary>
            UnKnown = Undefined,
		}
        // SMV002 ADD End

        #region フィールド

        private string m_Class;
        /// <summary>
        /// Read and written through Coordinate. Empty sets its N, E and Z to Distance.DataEmpty,
        /// and IsEmpty, IsExist2D and IsExist3D test for that marker.
        /// </summary>
        private Coordinate m_Coordinate;
        private string m_Note;
        private string m_PointCode;
        private string m_PointName;

        /// <summary>
        /// Holds PointType bits and can also carry CoordAttributes flags OR-ed in; it is exposed as
        /// Type.
        /// </summary>
        private int m_PointType;
        /// <summary>
        /// Empty resets it to DateTime.MinValue.
        /// </summary>
        private DateTime m_DataTime;
        private int m_coordID;
        private DataSourceT m_DataSource;

        /// <summary>
        /// Written only through RecordedFunction or Copy; IsPointNameTypeEqu compares it together
        /// with the point name.
        /// </summary>
        private RecordedFunctionT m_RecordedFunction;      // SMV002 ADD

        #endregion

        #region プロパティ

        /// <summary>
        /// クラス
        /// </summary>
        public string Class
        {
            get { return m_Class; }
            set { m_Class = value; }
        }

        /// <summary>
        /// 座標値
        /// </summary>
        public Coordinate Coordinate
        {
            get { return m_Coordinate; }
            set { m_Coordinate = value; }
        }

        /// <summary>
        /// 備考
        /// </summary>
        public string Note
        {
            get { return m_Note; }
            set { m_Note = value; }
        }
                
        /// <summary>
        /// ポイントコード
        /// </summary>
        public string PointCode
        {
            get { return m_PointCode; }
            set { m_PointCode = value; }
        }

        /// <summary>
        /// ポイント名称
        /// </summary>
        public string PointName
        {
            get { return m_PointName; }
            set { m_PointName = value; }
        }

        /// <summary>
        /// 点種別
        /// </summary>
        public int Type
        {
            // Type is a bit set rather than a single kind, so test it with a mask such as (Type &
            // PointType.MeasurePoint) != 0, since a point can carry several bits at once.
            get { return m_PointType; }
            set { m_PointType = value; }
        }

        /// <summary>
        /// 時刻
        /// </summary>
        public DateTime TimeStamp
        {
            get { return m_DataTime; }
            set { m_DataTime = value; }
        }
        
        /// <summary>
        /// 座標ID
        /// </summary>
        public int CoordID
        {
            get { return m_coordID; }
            set { m_coordID = value; }
        }

        /// <summary>
        /// データソース
        /// </summary>
        public DataSourceT DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; }
        }

        // SMV002 ADD Start
        /// <summary>
		/// 観測機能
		/// </summary>
		public RecordedFunctionT RecordedFunction
		{
			get{ return m_RecordedFunction;}
			set{ m_RecordedFunction = value;}
		}
		// SMV002 ADD End

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// 引数無し
        /// </summary>
        public SurveyCoordinate()
        {
            // Empty gives every coordinate axis the DataEmpty marker and blank text, so a new
            // instance reports IsEmpty() as true.
            Empty();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="n">N座標</param>
        /// <param name="e">E座標</param>
        /// <param name="z">Z座標</param>
        public SurveyCoordinate(double n, double e, double z)
        {
            Empty();
            // Empty runs first so the members not passed in (code, class, note, type, source, ID
            // and time) get their blank values before N, E and Z are written.
            m_Coordinate.N = n;
            m_Coordinate.E = e;
            m_Coordinate.Z = z;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="coodinate">座標値</param>
        public SurveyCoordinate(Coordinate coodinate)
        {
            Empty();
            // Only N, E and Z are taken from the argument, written one axis at a time into this
            // instance's own coordinate; every other member keeps the blank value from Empty.
            m_Coordinate.N = coodinate.N;
            m_Coordinate.E = coodinate.E;
            m_Coordinate.Z = coodinate.Z;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="n">N座標</param>
        /// <param name="e">E座標</param>
        /// <param name="z">Z座標</param>
        /// <param name="name">点名称</param>
        public SurveyCoordinate(double n, double e, double z, string name)
        {
            Empty();
            m_Coordinate.N = n;
            m_Coordinate.E = e;
            m_Coordinate.Z = z;
            // The name is stored as given, so a null name stays null instead of taking Empty's
            // string.Empty.
            m_PointName = name;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="n">N座標</param>
        /// <param name="e">E座標</param>
        /// <param name="z">Z座標</param>
        /// <param name="type">点種別</param>
        /// <param name="name">点名称</param>
        /// <param name="code">コード</param>
        public SurveyCoordinate(double n, double e, double z, int type, string name, string code)
        {
            Empty();
            m_Coordinate.N = n;
            m_Coordinate.E = e;
            m_Coordinate.Z = z;
            m_PointName = name;
            m_PointCode = code;
            // type is stored unchanged as the Type bit set, for example PointType.ControlPoint |
            // PointType.CalculatedPoint.
            m_PointType = type;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="input">入力座標</param>
        public SurveyCoordinate(SurveyCoordinate input)
        {
            // Empty runs before Copy, which then overwrites every member it lists. A null input
            // throws NullReferenceException inside Copy.
            Empty();
            Copy(input);
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 公開メソッド
        /// 座標クラスの初期化
        /// </summary>
        public void Empty()
        {
            // Resets the coordinate axes to Distance.DataEmpty, the text members to string.Empty,
            // the numbers to 0, the source to Undefined and the time to DateTime.MinValue.
            m_Coordinate.N = Distance.DataEmpty;
            m_Coordinate.E = Distance.DataEmpty;
            m_Coordinate.Z = Distance.DataEmpty;
            m_Class = string.Empty;
            m_coordID = 0;
            m_DataSource = DataSourceT.Undefined;
            m_Note = string.Empty;
            m_PointCode = string.Empty;
            m_PointName = string.Empty;
            m_DataTime = DateTime.MinValue;
            m_PointType = 0;
        }

        /// <summary>
        /// 座標クラスのコピー
        /// </summary>
        /// <param name="input">コピー元の座標クラス</param>
        public void Copy(SurveyCoordinate input)
        {
            // Copies each member from input through its property. input must not be null, because
            // reading input.Class through a null reference throws NullReferenceException.
            Class = input.Class;
            CoordID = input.CoordID;
            Coordinate = input.Coordinate;
            DataSource = input.DataSource;
            Note = input.Note;
            PointCode = input.PointCode;
            PointName = input.PointName;
            TimeStamp = input.TimeStamp;
            Type = input.Type;                      // SMV002 UPDATE
            RecordedFunction = input.RecordedFunction;  // SMV002 ADD
        }
        /// <summary>
        /// 3次元座標が空かどうか
        /// </summary>
        /// <returns>true:空 false:空でない</returns>
        public bool IsEmpty()
        {
            // Returns true only when all three axes hold DataEmpty. A point with N and E set and Z
            // empty gives IsEmpty() false, IsExist2D() true and IsExist3D() false, so IsEmpty()
            // returning false does not mean the point is complete in 3D.
            if ((m_Coordinate.N == Distance.DataEmpty)
             && (m_Coordinate.E == Distance.DataEmpty)
             && (m_Coordinate.Z == Distance.DataEmpty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 2次元座標が入っているかどうか
        /// </summary>
        /// <returns>true:入っている false:入っていない</returns>
        public bool IsExist2D()
        {
            // Z is not looked at: N = 100, E = 200 with Z = DataEmpty returns true.
            if ((m_Coordinate.N != Distance.DataEmpty)
             && (m_Coordinate.E != Distance.DataEmpty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 3次元座標が入っているかどうか
        /// </summary>
        /// <returns>true:入っている false:入っていない</returns>
        public bool IsExist3D()
        {
            // All three axes must be set; a single DataEmpty axis makes the result false.
            if ((m_Coordinate.N != Distance.DataEmpty)
             && (m_Coordinate.E != Distance.DataEmpty)
             && (m_Coordinate.Z != Distance.DataEmpty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the point has this name and was recorded by this function.
        /// </summary>
        public bool IsPointNameTypeEqu(string pointName, RecordedFunctionT recordedFunction)
        {
            // string == compares ordinally and case-sensitively, so "P1" and "p1" differ, and two
            // null names count as equal.
            return m_PointName == pointName && m_RecordedFunction == recordedFunction;
        }

        /// <summary>
        /// 座標値(N,E,Z)が等しいかどうか
        /// </summary>
        /// <param name="input">入力座標</param>
        /// <returns>true:等しい false:等しくない</returns>
        /// <remarks>station名は比較に含まない</remarks>
        public bool Equals(SurveyCoordinate input)
        {
            // This is an overload taking SurveyCoordinate, not an override of object.Equals, so it
            // runs only when the argument's static type is SurveyCoordinate. It compares the
            // coordinate values alone, and input must not be null.
            return Coordinate.Equals(input.Coordinate);
        }

        /// <summary>
        /// 座標値(N,E)が等しいかどうか
        /// </summary>
        /// <param name="input">入力座標</param>
        /// <returns>true:等しい false:等しくない</returns>
        /// <remarks>station名は比較に含まない</remarks>
        public bool Equals2D(SurveyCoordinate input)
        {
            // Delegates to Coordinate.Equals2D, so Z and every non-coordinate member are ignored.
            return Coordinate.Equals2D(input.Coordinate);
        }

        /// <summary>
        /// 座標値(Z)が等しいかどうか
        /// </summary>
        /// <param name="input">入力座標</param>
        /// <returns>true:等しい false:等しくない</returns>
        /// <remarks>station名は比較に含まない</remarks>
        public bool EqualsZ(SurveyCoordinate input)
        {
            // Compares only Z, through Coordinate.EqualsZ; N and E may differ.
            return Coordinate.EqualsZ(input.Coordinate);
        }

        #endregion

    }



    /// <summary>
    /// 観測機器から取得した生データを保持するクラスの基底クラス
    /// </summary>
    public class BaseRawData
    {
        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseRawData()
        {
            // TimeStamp has a private setter, so it gets its value here and afterwards only
            // through SetTimeStamp.
            TimeStamp = DateTime.MinValue;
            PointCode = string.Empty;
            PointName = string.Empty;

            PointType = 0;
            RawID = 0;

            PointID = 0;
            StationID = 0;
        }
        #endregion

        #region public properties
        /// <summary>
        /// 時刻
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// 生データID
        /// </summary>
        public int RawID { get; set; }
        /// <summary>
        /// ポイントの名称
        /// </summary>
        public string PointName { get; set; }
        /// <summary>
        /// ポイントのコード
        /// </summary>
        public string PointCode { get; set; }
        /// <summary>
        /// 補正観測の座標ID
        /// </summary>
        public int CoordID { get; set; }
        /// <summary>
        /// 観測ポイントを検索する場合に使用します。
        /// </summary>
        public int PointID { get; set; }
        /// <summary>
        /// 観測したセットアップ局のStation Id
        /// </summary>
        public int StationID { get; set; }

        /// <summary>
        /// ポイントの種別
        /// </summary>
        public int PointType { get; set; }
        #endregion

        #region public method
        /// <summary>
        /// タイムスタンプを設定します。
        /// </summary>
        /// <param name="timeStamp"></param>
        public void SetTimeStamp(DateTime timeStamp)
        {
            // The only way a caller can change TimeStamp, because its setter is private; the
            // TSRawData SetData overloads that take a time go through here.
            TimeStamp = timeStamp;
        }

        /// <summary>
        /// Has the same effect as setting PointType directly; TSRawData.CopyMain and Empty use this
        /// form.
        /// </summary>
        public void SetPointType(int input)
        {
            this.PointType = input;
        }
        #endregion
    }

    /// <summary>
    /// トータルステーションから読み取った観測値を保持するクラス
    /// </summary>
    public class TSRawData:BaseRawData 
    {
        /// <summary>
        /// Offset.OffsetType once the offset is written to the log and the observation stands as the base of the far point.
        /// </summary>
        public static class OffsetTypeEnum
        {
            /// <summary>
            /// Cast to int because Offset.OffsetType is an int, so compare Offset.OffsetType ==
            /// FOBS rather than comparing against the enum.
            /// </summary>
            public const int FOBS = (int)BasicMeasureOffsetLogic.OffsetType.FarPointBase;
        }

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TSRawData() : base()
        {

        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="input"></param>
        public TSRawData(TSRawData input):base()
        {
            // base() leaves the identity fields blank, then Copy fills everything from input; a
            // null input runs Empty instead of throwing.
            Copy(input);
        }
        #endregion

        #region public properties
        /// <summary>
        /// 水平角度
        /// </summary>
        public Angle HorizontalAngle
        {
            // Read-only here; SetData, SetAngle, CopyMain and Empty write the backing field.
            get{return m_HorizontalAngle;}
        }

        /// <summary>
        /// 垂直角度
        /// </summary>
        public Angle VerticalAngle
        {
            get{return m_VerticalAngle;}
        }

        /// <summary>
        /// 斜距離
        /// </summary>
        public Distance SlopeDistance
        {
            get{return m_SlopeDistance;}
        }

        /// <summary>
        /// 水平距離
        /// </summary>
        public Distance HorizontalDistanceRaw
        {
            // HorizontalDistanceRaw and HorizontalDistance are always written together, by
            // SetHorizontalDistance.
            get{return m_HorizontalDistanceRaw;}
        }

        /// <summary>
        /// 水平距離
        /// </summary>
        public Distance HorizontalDistance
        {
            get{return m_HorizontalDistance;}
        }

        /// <summary>
        /// 測器高を取得設定する
        /// </summary>
        public Distance TargetHeight
        {
            get{return m_TargetHeight;}
            set{m_TargetHeight = value;}
        }
        /// <summary>
        /// 気温
        /// </summary>
        public Temperature Temperature
        {
            get{return m_Temperature;}
        }

        /// <summary>
        /// 気圧
        /// </summary>
        public Pressure Pressure
        {
            get{return m_Pressure;}
        }

        /// <summary>
        /// PPM
        /// </summary>
        public System.Nullable<double> PPM
        {
            // Nullable: null means no PPM value, which is what Empty sets. The SetData overloads
            // without a ppm argument leave the current value untouched.
            get{return m_PPM;}
            set{m_PPM = value;}
        }

        /// <summary>
        /// プリズム定数
        /// </summary>
        public Distance PrismConst
        {
            get{return m_PrismConst;}
        }

        /// <summary>
        /// プリズム定数の誤差
        /// 最小プリズム補正定数観測時に観測機器から取得します。
        /// 設定していない場合は１ｍｍが返却されます。
        /// また、プリズムモードが２サイドの場合には０が返却されます。
        /// </summary>
        public double PrismConstAccuracy
        {
            get
            {
                // Returns the backing field, which starts at 1.0 and changes only through
                // SetPrismConstAccuracy or CopyMain.
                return m_PrismConstAccuracy;
            }
        }
        /// <summary>
        /// 観測精度
        /// </summary>
        public MeasureAccuracy Accuracy
        {
            get{return m_Accuracy;}
            // The internal setter means code outside this assembly must use SetAccuracy or Copy to
            // change the accuracy.
            internal set{m_Accuracy = value;}
        }

        /// <summary>
        /// 観測ターゲット
        /// </summary>
        public MeasureTarget TargetType
        {
            get{return m_TargetType;}
            // As with Accuracy, code outside this assembly changes the target type through
            // SetTargetType or Copy.
            internal set{m_TargetType = value;}
        }

        /// <summary>
        /// 補正観測値
        /// </summary>
        public OffsetData Offset
        {
            get{return m_Offset;}
            // Only code in the same assembly can replace the OffsetData. Other code can change its
            // fields through the returned reference, which changes the object this instance holds.
            internal set{m_Offset = value;}
        }

        /// <summary>
        /// 水平角、垂直角、斜距離が空かどうか
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only HA, VA and SD are checked, so target height, weather and offset may still
                // hold values when this is true. The failure results of CalcTSRawData leave
                // exactly these three empty.
                if ((HorizontalAngle == Angle.DataEmpty) &&
                    (VerticalAngle == Angle.DataEmpty) &&
                    (SlopeDistance == Distance.DataEmpty))
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// 振動用原データ1
        /// </summary>
        public TSRawData TSRawData1 { get; set; } = null;

        /// <summary>
        /// 振動用原データ2
        /// </summary>
        public TSRawData TSRawData2 { get; set; } = null;


        /// <summary>
        /// 補正前と補正後の水平角の差
        /// 水平角１実測値と水平角２実測値の差
        /// </summary>
        public Angle DeltaF1F2 { get; private set;} = Angle.DataEmpty;
        #endregion

        #region public method
        /// <summary>
        /// 水平角、垂直角、斜距離、測器高をセットする
        /// </summary>
        /// <param name="ha">水平角</param>
        /// <param name="va">垂直角</param>
        /// <param name="sd">斜距離</param>
        /// <param name="ht">測器高</param>
        public void SetData(Angle ha, Angle va, Distance sd, Distance ht)
        {
            // Writes only the four measurement fields; time, weather, PPM and prism constant keep
            // their current values.
            m_HorizontalAngle = ha;
            m_VerticalAngle = va;
            m_SlopeDistance = sd;
            m_TargetHeight = ht;
        }

        /// <summary>
        /// 水平角、垂直角、斜距離、測器高、測定日時をセットする
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="va"></param>
        /// <param name="sd"></param>
        /// <param name="ht"></param>
        /// <param name="time">日付</param>
        public void SetData(Angle ha, Angle va, Distance sd, Distance ht, DateTime time)
        {
            // Same as the four-value SetData, plus the time, which goes through SetTimeStamp
            // because TimeStamp's setter is private.
            m_HorizontalAngle = ha;
            m_VerticalAngle = va;
            m_SlopeDistance = sd;
            m_TargetHeight = ht;
            SetTimeStamp(time);
        }

        /// <summary>
        /// 水平角、垂直角、斜距離、測器高、測定日時、気温、気圧、プリズム定数をセットする
        /// </summary>
        /// <param name="ha">水平角</param>
        /// <param name="va">垂直角</param>
        /// <param name="sd">斜距離</param>
        /// <param name="ht">測器高</param>
        /// <param name="time">測定時刻</param>
        /// <param name="temp">気温</param>
        /// <param name="press">気圧</param>
        /// <param name="prism">プリズム定数</param>
        public void SetData(Angle ha, Angle va, Distance sd, Distance ht, DateTime time, Temperature temp, Pressure press, Distance prism)
        {
            // PPM is not touched here, so an earlier value stays; use the overload with ppm to
            // change it.
            m_HorizontalAngle = ha;
            m_VerticalAngle = va;
            m_SlopeDistance = sd;
            m_TargetHeight = ht;
            SetTimeStamp(time);
            m_Temperature = temp;
            m_Pressure = press;
            m_PrismConst = prism;
        }

        /// <summary>
        /// 水平角、垂直角、斜距離、測器高、測定日時、気温、気圧、PPM、プリズム定数をセットする
        /// </summary>
        /// <param name="ha">水平角</param>
        /// <param name="va">垂直角</param>
        /// <param name="sd">斜距離</param>
        /// <param name="ht">測器高</param>
        /// <param name="time">測定時刻</param>
        /// <param name="temp">気温</param>
        /// <param name="press">気圧</param>
        /// <param name="ppm">PPM</param>
        /// <param name="prism">プリズム定数</param>
        public void SetData(Angle ha, Angle va, Distance sd, Distance ht, DateTime time, Temperature temp, Pressure press, System.Nullable<double> ppm, Distance prism)
        {
            // The full form, used by both CopyMain and Empty, so every measurement field listed is
            // overwritten in one call.
            m_HorizontalAngle = ha;
            m_VerticalAngle = va;
            m_SlopeDistance = sd;
            m_TargetHeight = ht;
            SetTimeStamp(time);
            m_Temperature = temp;
            m_Pressure = press;
            m_PPM = ppm;
            m_PrismConst = prism;
        }

        /// <summary>
        /// 水平角、垂直角を設定する
        /// </summary>
        /// <param name="ha">水平角</param>
        /// <param name="va">垂直角</param>
        public void SetAngle(Angle ha, Angle va)
        {
            // Changes only HA and VA; SD stays as it was.
            m_HorizontalAngle = ha;
            m_VerticalAngle = va;
        }

        /// <summary>
        /// 斜距離を設定する
        /// </summary>
        /// <param name="sd">斜距離</param>
        public void SetSlopeDistance(Distance sd)
        {
            m_SlopeDistance = sd;
        }

        /// <summary>
        /// 水平距離を設定する
        /// </summary>
        /// <param name="hdRaw">補正されていない水平距離</param>
        /// <param name="hd">補正された水平距離</param>
        public void SetHorizontalDistance(Distance hdRaw, Distance hd)
        {
            // Raw and corrected distances are set as a pair; passing DataEmpty for both clears
            // them, as Empty does.
            m_HorizontalDistanceRaw = hdRaw;
            m_HorizontalDistance = hd;
        }

        /// <summary>
        /// 測器高を設定する
        /// </summary>
        /// <param name="ht">測器高</param>
        public void SetTargetHeight(Distance ht)
        {
            m_TargetHeight = ht;
        }

        public void SetTemperature(Temperature input)
        {
            m_Temperature = input;
        }

        public void SetPressure(Pressure input)
        {
            m_Pressure = input;
        }

        /// <summary>
        /// PPM値を設定する
        /// </summary>
        /// <param name="input">ppm値</param>
        public void SetPPM(System.Nullable<double> input)
        {
            this.m_PPM = input;
        }

        /// <summary>
        /// 補正前と補正後の水平角の差をセットする
        /// </summary>
        /// <param name="input"></param>
        public void SetDeltaF1F2(Angle input)
        {
            // DeltaF1F2 has a private setter, so this method, CopyMain and Empty are its only
            // writers.
            this.DeltaF1F2 = input;
        }

        /// <summary>
        /// 振動用オブジェクトをセットする。
        /// </summary>
        /// <param name="tsRawData1"></param>
        /// <param name="tsRawData2"></param>
        public void SetDataF1F2(TSRawData tsRawData1, TSRawData tsRawData2)
        {
            // Each slot is handled on its own. A non-null source is copied into the existing
            // nested object, or into a new one if the slot is null, and a null source clears the
            // slot. Reusing the existing object means code that already holds TSRawData1 sees the
            // new values.
            if (tsRawData1 != null)
            {
                if (this.TSRawData1 == null)
                {
                    this.TSRawData1 = new TSRawData();
                }
                // CopyMain is used, not Copy, so the nested object's own TSRawData1 and TSRawData2
                // are not copied and the nesting stays one level deep. Its Offset becomes the same
                // OffsetData object as the source's.
                this.TSRawData1.CopyMain(tsRawData1);
            }
            else
            {
                this.TSRawData1 = null;
            }

            if (tsRawData2 != null)
            {
                if (this.TSRawData2 == null)
                {
                    this.TSRawData2 = new TSRawData();
                }
                this.TSRawData2.CopyMain(tsRawData2);
            }
            else
            {
                this.TSRawData2 = null;
            }
        }

        /// <summary>
        /// プリズム定数値をセット
        /// </summary>
        /// <param name="input">プリズム定数</param>
        public void SetPrismConst(Distance input)
        {
            m_PrismConst = input;
        }

        /// <summary>
        /// プリズム定数誤差値をセットする
        /// </summary>
        /// <param name="input">プリズム定数誤差</param>
        public void SetPrismConstAccuracy(double input)
        {
            m_PrismConstAccuracy = input;
        }

        /// <summary>
        /// 観測精度値をセットする
        /// </summary>
        /// <param name="input">入力値</param>
        public void SetAccuracy(MeasureAccuracy input)
        {
            m_Accuracy = input;
        }

        /// <summary>
        /// 観測ターゲット値をセットする
        /// </summary>
        /// <param name="input">入力値</param>
        public void SetTargetType(MeasureTarget input)
        {
            m_TargetType = input;
        }
        #endregion

        #region public void copy
        /// <summary>
        /// 設定置き換え
        /// </summary>
        /// <param name="input">置き換え元</param>
        public void Copy(TSRawData input)
        {
            // 引き数がヌル値ならば、プロパティをEmptyにする
            if (input == null)
            {
                // A null input blanks this instance instead of throwing, so Copy(null) and the
                // copy constructor with null both give an empty observation.
                this.Empty();
                return;
            }
            // ヌル値でない場合は、コピーを実施
            CopyMain(input);
            // Runs after CopyMain, so the nested observations are copied last; source slots that
            // are null clear this instance's slots.
            SetDataF1F2(input.TSRawData1, input.TSRawData2);
        }

        /// <summary>
        /// Copies every field except the nested TSRawData1 and TSRawData2. OffsetData is a class,
        /// so after the copy both instances share one OffsetData, and a change to one's offset
        /// fields shows in the other.
        /// </summary>
        private void CopyMain(TSRawData input)
        {
            SetData(input.HorizontalAngle, input.VerticalAngle, input.SlopeDistance, input.TargetHeight, input.TimeStamp, input.Temperature, input.Pressure, input.PPM, input.PrismConst);
            SetAccuracy(input.Accuracy);
            SetTargetType(input.TargetType);
            SetPrismConstAccuracy(input.PrismConstAccuracy);
            SetPointType(input.PointType);
            this.CoordID = input.CoordID;
            this.PointID = input.PointID;
            this.PointName = input.PointName;
            this.PointCode = input.PointCode;
            this.StationID = input.StationID;
            this.RawID = input.RawID;
            this.Offset = input.Offset;
            // DeltaF1F2 is copied here rather than in SetDataF1F2, so each nested copy also
            // carries its own difference value.
            this.DeltaF1F2 = input.DeltaF1F2;
            this.SetHorizontalDistance(input.HorizontalDistanceRaw, input.HorizontalDistance);
        }
        #endregion
        #region public method
        /// <summary>
        /// 空値を設定する
        /// </summary>
        public void Empty()
        {
            // new DateTime() is the same value as DateTime.MinValue, which the base constructor
            // also sets.
            var timeStamp = new DateTime();

            // PPM is set to null here, the "no value" state of the nullable.
            SetData(Angle.DataEmpty, Angle.DataEmpty, Distance.DataEmpty, Distance.DataEmpty, timeStamp, Temperature.DataEmpty, Pressure.DataEmpty, null, Distance.DataEmpty);
            // Normal and Prism are the defaults for an emptied observation; these fields take no
            // DataEmpty marker.
            this.Accuracy = MeasureAccuracy.Normal;
            this.TargetType = MeasureTarget.Prism;
            this.SetPointType(0);
            this.CoordID = 0;
            this.PointID = 0;
            this.PointName = string.Empty;
            this.PointCode = string.Empty;
            this.StationID = 0;
            this.RawID = 0;
            this.DeltaF1F2 = Angle.DataEmpty;
            this.SetHorizontalDistance(Distance.DataEmpty, Distance.DataEmpty);
            // Nested observations are emptied in place, not set to null, so TSRawData1 and
            // TSRawData2 stay non-null if they were before. Each nested Empty also empties its own
            // slots, stopping at a null slot.
            if (this.TSRawData1 != null)
            {
                this.TSRawData1.Empty();
            }

            if (this.TSRawData2 != null)
            {
                this.TSRawData2.Empty();
            }
        }
        #endregion

        #region public static method
        /// <summary>
        /// 器械点座標と視準点座標から観測値を算出する
        /// </summary>
        /// <param name="station"></param>
        /// <param name="hi"></param>
        /// <param name="target"></param>
        /// <param name="ht"></param>
        /// <param name="bs">true:後視　ha=0で返す</param>
        /// <returns></returns>
        public static TSRawData CalcTSRawData(Coordinate station, Distance hi, Coordinate target, Distance ht, bool bs)
        {
            // A new TSRawData starts with HA, VA, SD, target height and weather at their DataEmpty
            // field values. Only the station's N and E are checked before the calculation; a
            // station with Z empty still proceeds.
            var typRet = new TSRawData();

            // Ｙ，Ｘ座標値が存在しているかどうかを判定する
            if (IsExist2D(station) != true)
            {
                // 水平角度、垂直角度、斜距離に空値が入っている計測値を返却する
                typRet.SetAngle(Angle.DataEmpty, Angle.DataEmpty);
                // For a station without N or E, SetData is never called, so the result also has no
                // target height and a TimeStamp of DateTime.MinValue.
                typRet.SetSlopeDistance(Distance.DataEmpty);
                return typRet;
            }

            // Overwritten by the out argument of CalcRawDataFromCoord below, which takes the
            // target before the station and ht before hi.
            var typRawData = new ObveDex.Mobile.Common.Calculation.RawDataInfoHaVaSdHt();

            // 計測値を求める
            if (ObveDex.Mobile.Common.Calculation.MeasureOffset.CalcRawDataFromCoord(target, station, ht, hi, out typRawData) == ObveDex.Mobile.Common.Calculation.MeasureOffsetStatus.General)
            {
                // 符号反転問題等の対象ではない場合
                //後視  ha=0 で返却
                if (bs)
                {
                    // With bs true only HA is set to zero, while VA and SD keep their computed
                    // values; a computed HA of 45° comes back as 0.
                    typRawData.Ha = 0;
                }

                // 計測値を返却する
                typRet.SetData(typRawData.Ha, typRawData.Va, typRawData.Sd, ht, DateTime.UtcNow);
                // The time is DateTime.UtcNow at the moment of calculation. Temperature, pressure,
                // PPM and prism constant stay at their empty defaults.
                return typRet;
            }
            else
            {
                // 計算失敗なら、水平角度、垂直角度、斜距離に空値が入っている計測値を返却する
                typRet.SetAngle(Angle.DataEmpty, Angle.DataEmpty);
                // Any status other than MeasureOffsetStatus.General counts as failure and returns
                // an observation whose IsEmpty is true.
                typRet.SetSlopeDistance(Distance.DataEmpty);
                return typRet;
            };
        }

        /// <summary>
        /// 3次元座標が入っているかどうか
        /// </summary>
        /// <returns>true:入っている false:入っていない</returns>
        static bool IsExist(Coordinate input)
        {
            // Like IsExist2D but also requires Z; a coordinate with any DataEmpty axis returns
            // false.
            if ((input.N != Distance.DataEmpty) &&
                (input.E != Distance.DataEmpty) &&
                (input.Z != Distance.DataEmpty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 2次元座標が入っているかどうか
        /// </summary>
        /// <returns>true:入っている false:入っていない</returns>
        static bool IsExist2D(Coordinate input)
        {
            // Gates the calculation in CalcTSRawData; Z is ignored.
            if ((input.N != Distance.DataEmpty) &&
                (input.E != Distance.DataEmpty))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region field

        /// <summary>
        /// These two fields have no initializer and the parameterless constructor does not call
        /// Empty, so they hold their type's default value until Empty, SetAccuracy, SetTargetType
        /// or a copy assigns them.
        /// </summary>
        private MeasureAccuracy m_Accuracy;
        private MeasureTarget m_TargetType;
        private Angle m_HorizontalAngle = Angle.DataEmpty;
        private Angle m_VerticalAngle = Angle.DataEmpty;
        private Distance m_SlopeDistance = Distance.DataEmpty;
        private Distance m_HorizontalDistanceRaw = Distance.DataEmpty;
        private Distance m_HorizontalDistance = Distance.DataEmpty;

        private Distance m_TargetHeight = Distance.DataEmpty;
        private Temperature m_Temperature = Temperature.DataEmpty;
        private Pressure m_Pressure = Pressure.DataEmpty;
        /// <summary>
        /// Null until a SetData overload with ppm, SetPPM or the PPM setter gives it a value.
        /// </summary>
        private System.Nullable<double> m_PPM;
        private Distance m_PrismConst = Distance.DataEmpty;
        /// <summary>
        /// 1.0 is the value PrismConstAccuracy returns while no accuracy has been set.
        /// </summary>
        private double m_PrismConstAccuracy = 1.0;
        /// <summary>
        /// Each instance starts with its own OffsetData, but CopyMain replaces it with the source's
        /// object, after which both instances share it.
        /// </summary>
        private OffsetData m_Offset = new OffsetData();
        #endregion

        #region 放射横断用情報のクラス
        /// <summary>
        /// Holds offset measurements grouped by method (tape, angle-distance, continuous, circle
        /// and pole), with public setters and no checks on the values.
        /// </summary>
        public class OffsetData
        {
            #region プロパティ

            /// <summary>
            /// Starts at 2; compare it with TSRawData.OffsetTypeEnum.FOBS to tell whether the
            /// observation stands as the far-point base.
            /// </summary>
            public int OffsetType{
                get{return m_OffsetType;}
                set{m_OffsetType = value;}
            }
            
            public Distance TapeRightLeft {
                get{return m_TapeRightLeft;}
                set{m_TapeRightLeft = value;}
            }
            
            public Distance TapeFowardBack {
                get{return m_TapeFowardBack;}
                set{m_TapeFowardBack = value;}
            }
            
            public Distance TapeUpDown {
                get{return m_TapeUpDown;}
                set{m_TapeUpDown = value;}
            }
            
            public Distance AngleSD {
                get{return m_AngleSD;}
                set{m_AngleSD = value;}
            }
            
            public Angle AngleHA {
                get{return m_AngleHA;}
                set{m_AngleHA = value;}
            }
            
            public Angle AngleVA {
                get{return m_AngleVA;}
                set{m_AngleVA = value;}
            }
            
            public Distance AngleTH {
                get{return m_AngleTH;}
                set{m_AngleTH = value;}
            }
            
            public Distance TargetP1P2 {
                get{return m_TargetP1P2;}
                set{m_TargetP1P2 = value;}
            }
            
            public Distance TargetP2Pt {
                get{return m_TargetP2Pt;}
                set{m_TargetP2Pt = value;}
            }
            
            public Distance TargetP1P2Calc{
                get{return m_TargetP1P2Calc;}
                set{m_TargetP1P2Calc = value;}
            }

            public Distance HorizontalDstn{
                get{return m_HorizontalDstn;}
                set{m_HorizontalDstn = value;}
            }
            
            public Distance SlopeDstn {
                get{return m_SlopeDstn;}
                set{m_SlopeDstn = value;}
            }
            
            public Distance CircleSD {
                get{return m_CircleSD;}
                set{m_CircleSD = value;}
            }
            
            public Angle CircleHA {
                get{return m_CircleHA;}
                set{m_CircleHA = value;}
            }
            
            public Angle CircleVA {
                get{return m_CircleVA;}
                set{m_CircleVA = value;}
            }
            
            public Distance CircleTH {
                get{return m_CircleTH;}
                set{m_CircleTH = value;}
            }
            
            public Distance CircleAddSD {
                get{return m_CircleAddSD;}
                set{m_CircleAddSD = value;}
            }
            
            public Angle CircleHA1 {
                get{return m_CircleHA1;}
                set{m_CircleHA1 = value;}
            }
            
            public Angle CircleVA1 {
                get{return m_CircleVA1;}
                set{m_CircleVA1 = value;}
            }
            
            public Angle CircleHA2 {
                get{return m_CircleHA2;}
                set{m_CircleHA2 = value;}
            }
            
            public Angle CircleVA2 {
                get{return m_CircleVA2;}
                set{m_CircleVA2 = value;}
            }
            
            public Distance CircleRadian { 
                get; set; }
            #endregion

            #region フィールド
            private int m_OffsetType = 2;
            /// <summary>
            /// The three tape offsets start at 0.0, unlike the angle-distance, continuous, circle
            /// and pole values, which start at DataEmpty.
            /// </summary>
            private Distance m_TapeRightLeft = 0.0;        // 巻尺：右左
            private Distance m_TapeFowardBack = 0.0;       // 巻尺：前後
            private Distance m_TapeUpDown = 0.0;           // 巻尺：上下
            private Distance m_AngleSD = Distance.DataEmpty;              // 角距用：斜距離
            private Angle    m_AngleHA = Angle.DataEmpty;                 // 角距用：水平角
            private Angle    m_AngleVA = Angle.DataEmpty;                 // 角距用：垂直角
            private Distance m_AngleTH = Distance.DataEmpty;              // 角距用：高さ
            private Distance m_TargetP1P2 = Distance.DataEmpty;           // 連続オフセット：Ｐ１Ｐ２距離
            private Distance m_TargetP2Pt = Distance.DataEmpty;           // 連続オフセット：Ｐ２Ｐｔ距離
            private Distance m_TargetP1P2Calc = Distance.DataEmpty;       // 計算値：Ｐ１Ｐ２距離
            private Distance m_HorizontalDstn = Distance.DataEmpty;       // 連続オフセット：水平距離
            private Distance m_SlopeDstn = Distance.DataEmpty;            // 連続オフセット：斜距離
            private Distance m_CircleSD = Distance.DataEmpty;             // 円周オフセット：同心円距離
            private Angle m_CircleHA = Angle.DataEmpty;                   // 円周オフセット：水平角
            private Angle m_CircleVA = Angle.DataEmpty;                   // 円周オフセット：垂直角
            private Distance m_CircleTH = Distance.DataEmpty;             // 円周オフセット：高さ
            private Distance m_CircleAddSD = Distance.DataEmpty;          // 円周オフセット：加算斜距離
            private Angle    m_CircleHA1 = Angle.DataEmpty;               // ポール打設：水平角１
            private Angle    m_CircleVA1 = Angle.DataEmpty;               // ポール打設：垂直角１
            private Angle    m_CircleHA2 = Angle.DataEmpty;               // ポール打設：水平角２
            private Angle    m_CircleVA2 = Angle.DataEmpty;               // ポール打設：垂直角２
            private Distance m_CircleRadian = Distance.DataEmpty;         // ポール打設：円周半径
            #endregion
        }

        #endregion
    }
}
