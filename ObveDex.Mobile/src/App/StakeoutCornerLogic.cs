using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// コーナー計算のロジッククラス
	/// </summary>
	public class StakeoutCornerLogic : BaseReferncePositionData
	{
		/// <summary>
		/// コーナータイプ
		/// </summary>
		public enum CornerStyle
		{
			/// <summary>
			/// 直線
			/// </summary>
			Line,
			/// <summary>
			/// 曲線
			/// </summary>
			Curve
		}

		/// <summary>
		/// ポイント定義方法
		/// </summary>
		public enum PointNumDefinition
		{
			/// <summary>
			/// ３点定義
			/// </summary>
			Point3Definition,
			/// <summary>
			/// ４点定義
			/// </summary>
			Point4Definition
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter">データセンタ</param>
		public StakeoutCornerLogic(DataCenter dataCenter)
		{
			// The shared DataCenter is kept so that drawing can reach the current station.
			this.DataCenter = dataCenter;

			// Every coordinate and raw-data slot starts as an empty object, not null, so Clear can
			// call Empty on them straight away.
			this.CoordP1 = new SurveyCoordinate();
			this.CoordP2 = new SurveyCoordinate();
			this.CoordP3 = new SurveyCoordinate();
			this.CoordP4 = new SurveyCoordinate();
			this.CoordPT = new SurveyCoordinate();
			this.RawDataP1 = new BaseRawData();
			this.RawDataP2 = new BaseRawData();
			this.RawDataP3 = new BaseRawData();
			this.RawDataP4 = new BaseRawData();
			this.RawDataPT = new BaseRawData();

			// The layout settings are loaded from stored preferences each time an instance is
			// built. Keys that were never stored fall back to their defaults.
			StakeoutCornerPrmIO io = new StakeoutCornerPrmIO();
			io.Read();

			this.CornerType = io.CornerType;
			this.LineStyle = io.LineStyle;
			this.PointDistance1 = io.PointDistance1;
			this.PointDistance2 = io.PointDistance2;
			this.CutOffLength = io.CutOffLength;
			this.PerpendicularLength = io.PerpendicularLength;
			this.CurveStyle = io.CurveStyle;
			this.DivisionWay = io.DivisionWay;
			this.Radius = io.Radius;
            this.PointDefinition = io.PointDefinition;
            this.CircleDivisionNum = io.CircleDivisionNum;
            this.CircleDivisionPitch = io.CircleDivisionPitch;
        }

		/// <summary>
		/// P1（設計値）
		/// </summary>
		public SurveyCoordinate CoordP1
		{
			get;
			set;
		}

		/// <summary>
		/// P2（設計値）
		/// </summary>
		public SurveyCoordinate CoordP2
		{
			get;
			set;
		}

		/// <summary>
		/// P3（設計値）
		/// </summary>
		public SurveyCoordinate CoordP3
		{
			get;
			set;
		}

		/// <summary>
		/// P4（設計値）
		/// </summary>
		public SurveyCoordinate CoordP4
		{
			get;
			set;
		}

		/// <summary>
		/// P1の観測RawData
		/// </summary>
		public BaseRawData RawDataP1
		{
			get;
			set;
		}

		/// <summary>
		/// P2の観測RawData
		/// </summary>
		public BaseRawData RawDataP2
		{
			get;
			set;
		}

		/// <summary>
		/// P3の観測RawData
		/// </summary>
		public BaseRawData RawDataP3
		{
			get;
			set;
		}

        /// <summary>
        /// P4の観測RawData
        /// </summary>
        public BaseRawData RawDataP4
        {
            get;
            set;
        }

        /// <summary>
        /// コーナータイプ
        /// </summary>
        public CornerStyle CornerType
		{
			get;
			set;
		}

		/// <summary>
		/// 直線の場合のラインの表示タイプ
		/// </summary>
		public Common.Calculation.CornerCutOffLineType LineStyle
		{
			get;
			set;
		}

		/// <summary>
		/// 角近似点１間距離
		/// </summary>
		public Common.Distance PointDistance1
		{
			get;
			set;
		}

		/// <summary>
		/// 角近似点２間距離
		/// </summary>
		public Common.Distance PointDistance2
		{
			get;
			set;
		}

		/// <summary>
		/// コーナーカットオフ長
		/// </summary>
		public Common.Distance CutOffLength
		{
			get;
			set;
		}

		/// <summary>
		/// 近似点垂直間距離
		/// </summary>
		public Common.Distance PerpendicularLength
		{
			get;
			set;
		}

		/// <summary>
		/// 曲線の場合の表示タイプ
		/// </summary>
		public Common.Calculation.CornerCutOffCurveType CurveStyle
		{
			get;
			set;
		}

		/// <summary>
		/// 間隔数・間隔
		/// </summary>
		public BaseStakeoutDivisionLogic.Division_Way DivisionWay
		{
			get;
			set;
		}

		/// <summary>
		/// 半径
		/// </summary>
		public Common.Distance Radius
		{
			get;
			set;
		}

        /// <summary>
        /// 円周の分割数
        /// </summary>
        public int CircleDivisionNum
        {
            get;
            set;
        }

		/// <summary>
		/// 円周の分割間隔
		/// </summary>
		public Common.Distance CircleDivisionPitch
		{
			get;
			set;
		}

        /// <summary>
        /// 定義方法
        /// </summary>
        public PointNumDefinition PointDefinition
        {
            get;
            set;
        }

		/// <summary>
		/// ステークデータ
		/// </summary>
		public List<StakeoutInfo> StakeoutInfos
		{
			// There is no initial value here, so this stays null until it is assigned.
			get;
			set;
		}
        /// <summary>
        /// This resets only the coordinates and observations. The layout settings and StakeoutInfos
        /// keep their values.
        /// </summary>
        public override void Clear()
		{
			this.CoordP1.Empty();
			this.CoordP2.Empty();
			this.CoordP3.Empty();
			this.CoordP4.Empty();
			this.CoordPT.Empty();
			// The result is assigned back, because RawDataTool.Empty returns the object to keep.
			this.RawDataP1 = Common.RawDataTool.Empty(this.RawDataP1);
			this.RawDataP2 = Common.RawDataTool.Empty(this.RawDataP2);
			this.RawDataP3 = Common.RawDataTool.Empty(this.RawDataP3);
			this.RawDataP4 = Common.RawDataTool.Empty(this.RawDataP4);
			this.RawDataPT = Common.RawDataTool.Empty(this.RawDataPT);
		}
	}
}
