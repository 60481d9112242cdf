/*
 * Saves and loads the corner stakeout settings as named values under one key, App\StakeoutCorner.
 * Read fills each of the twelve properties from Common.RegistryMgr, passing the matching
 * DefaultValue entry with each name, and Write stores each property back under the same name with
 * the same default. StakeoutCornerLogic's constructor creates an instance, calls Read and copies
 * every property into itself, so Read must run before the properties are used; until then they
 * hold their type defaults, not the DefaultValue entries. The value names are shared by Read and
 * Write through private constants, which keeps a written value readable by the next Read.
 */
namespace ObveDex.Mobile.App
{
	/// <summary>
	/// コーナー計算設定クラス
	/// </summary>
	class StakeoutCornerPrmIO
	{
		/// <summary>
		/// Values handed to RegistryMgr alongside each setting name; e.g. with these entries a
		/// first run gives a straight-line corner, the point-distance line style, 2.0 for every
		/// distance and the radius, 4 circle divisions, a 0.60 pitch and the three-point
		/// definition.
		/// </summary>
		private class DefaultValue
		{
			internal static readonly StakeoutCornerLogic.CornerStyle CornerType = StakeoutCornerLogic.CornerStyle.Line;
			/// <summary>
			/// Kept equal to the entry Read passes for LineStyle, since Read and Write both take
			/// their defaults from here.
			/// </summary>
			internal static readonly Common.Calculation.CornerCutOffLineType LineStyle = Common.Calculation.CornerCutOffLineType.PointDistance;
			internal static readonly Common.Distance PointDistance1 = (Common.Distance)2.0;
			internal static readonly Common.Distance PointDistance2 = (Common.Distance)2.0;
			internal static readonly Common.Distance CutOffLength = (Common.Distance)2.0;
			internal static readonly Common.Distance PerpendicularLength = (Common.Distance)2.0;
			internal static readonly Common.Calculation.CornerCutOffCurveType CurveStyle = Common.Calculation.CornerCutOffCurveType.CutOffLength;
			internal static readonly BaseStakeoutDivisionLogic.Division_Way DivisionWay = BaseStakeoutDivisionLogic.Division_Way.Division;
			internal static readonly Common.Distance Radius = (Common.Distance)2.0;
            /// <summary>
            /// Both the division count and the pitch have entries, so each DivisionWay choice has a
            /// starting value.
            /// </summary>
            internal static readonly int CircleDivisionNum = 4;
			internal static readonly Common.Distance CircleDivisionPitch = (Common.Distance)0.60;
			/// <summary>
			/// Three-point definition by default, which selects the P1–P3 and P2–P3 guide lines in
			/// the map view.
			/// </summary>
			internal static readonly StakeoutCornerLogic.PointNumDefinition PointDefinition = StakeoutCornerLogic.PointNumDefinition.Point3Definition;
		}

		#region パブリック プロパティ

		#region パブリック プロパティ

		/// <summary>
		/// コーナータイプ
		/// </summary>
		public StakeoutCornerLogic.CornerStyle CornerType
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
		/// 分割間隔・間隔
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
            // Stored as a plain int; neither Read nor Write checks its range, so a zero or
            // negative count passes through unchanged.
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
        public StakeoutCornerLogic.PointNumDefinition PointDefinition
        {
            // Its value decides in the map view whether three or four defining points are drawn.
            get;
            set;
        }

		#endregion パブリック プロパティ

		#region プライベート フィールド

		/// <summary>
		/// PointRegistryManager　識別番号　コーナータイプ
		/// </summary>
		private const string RegCornerType = "CornerType";

		/// <summary>
		/// PointRegistryManager　識別番号　直線タイプ
		/// </summary>
		private const string RegLineStyle = "LineStyle";

		/// <summary>
		/// PointRegistryManager　識別番号　角近似点１・２間距離
		/// </summary>
		private const string RegPointDistance1 = "PointDistance1";

		/// <summary>
		/// PointRegistryManager　識別番号　角近似点１・２間距離
		/// </summary>
		private const string RegPointDistance2 = "PointDistance2";

		/// <summary>
		/// PointRegistryManager　識別番号　コーナーカットオフ距離
		/// </summary>
		private const string RegCutOffLength = "CutOffLength";

		/// <summary>
		/// PointRegistryManager　識別番号　近似点垂直間距離
		/// </summary>
		private const string RegPerpendicularLength = "PerpendicularLength";

		/// <summary>
		/// PointRegistryManager　識別番号　曲線タイプ
		/// </summary>
		private const string RegCurveStyle = "CurveStyle";

		/// <summary>
		/// PointRegistryManager　識別番号　分割間隔・間隔
		/// </summary>
		private const string RegDivisionWay = "DivisionWay";

		/// <summary>
		/// PointRegistryManager　識別番号　半径
		/// </summary>
		private const string RegRadius = "Radius";

		/// <summary>
		/// PointRegistryManager 識別番号 円周の分割数
		/// </summary>
		private const string RegCircleDivisionNum = "CircleDivisionNum";

		/// <summary>
		/// PointRegistryManager　識別番号　円周の分割間隔
		/// </summary>
		private const string RegCircleDivisionPitch = "CircleDivisionPitch";

        /// <summary>
        /// 点番号方法
        /// </summary>
        private const string RegPointDefinition = "PointDefinition";

		#endregion プライベート フィールド

		#endregion パブリック プロパティ

		#region パブリック プロパティー

		/// <summary>
		/// regkeyNameを取得する
		/// </summary>
		private static string RegKeyName
		{
			// All twelve values live under this one key; changing it leaves values stored under
			// the old key unread.
			get { return "App\\StakeoutCorner"; }
		}

		#endregion パブリック プロパティー

		#region パブリック メソッド

		/// <summary>
		/// PointRegistryManagerから取得
		/// </summary>
		public void Read()
		{
			// Each property is read independently under its own name with its own default, so
			// their order does not matter.
			this.CornerType = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegCornerType, DefaultValue.CornerType);
			this.LineStyle = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegLineStyle, DefaultValue.LineStyle);
			this.PointDistance1 = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDistance1, DefaultValue.PointDistance1);
			this.PointDistance2 = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDistance2, DefaultValue.PointDistance2);
			this.CutOffLength = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegCutOffLength, DefaultValue.CutOffLength);
			this.PerpendicularLength = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegPerpendicularLength, DefaultValue.PerpendicularLength);
			this.CurveStyle = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegCurveStyle, DefaultValue.CurveStyle);
			this.DivisionWay = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegDivisionWay, DefaultValue.DivisionWay);
			this.Radius = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegRadius, DefaultValue.Radius);
            // The only setting held as an int rather than a Distance or enum, so its default entry
            // is an int as well.
            this.CircleDivisionNum = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegCircleDivisionNum, DefaultValue.CircleDivisionNum);
			this.CircleDivisionPitch = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegCircleDivisionPitch, DefaultValue.CircleDivisionPitch);
            // Read last, but no other line depends on it, so reordering these reads has no effect.
            this.PointDefinition = Common.RegistryMgr.GetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDefinition, DefaultValue.PointDefinition);
		}

		/// <summary>
		/// PointRegistryManagerに追加
		/// </summary>
		public void Write()
		{
            // Each call pairs the property's current value with the same name Read uses, so Read
            // gets this value back on the next load.
            Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegCornerType, this.CornerType, DefaultValue.CornerType);
            Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegLineStyle, this.LineStyle, DefaultValue.LineStyle);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDistance1, this.PointDistance1, DefaultValue.PointDistance1);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDistance2, this.PointDistance2, DefaultValue.PointDistance2);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegCutOffLength, this.CutOffLength, DefaultValue.CutOffLength);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegPerpendicularLength, this.PerpendicularLength, DefaultValue.PerpendicularLength);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegCurveStyle, this.CurveStyle, DefaultValue.CurveStyle);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegDivisionWay, this.DivisionWay, DefaultValue.DivisionWay);
			Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegRadius, this.Radius, DefaultValue.Radius);
            // Uses the same value name as Read; renaming RegCircleDivisionNum in only one place
            // would make the count fall back to its default.
            Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegCircleDivisionNum, this.CircleDivisionNum, DefaultValue.CircleDivisionNum);
            Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegCircleDivisionPitch, this.CircleDivisionPitch, DefaultValue.CircleDivisionPitch);
            // Each of the twelve properties is written, matching the twelve reads in Read.
            Common.RegistryMgr.SetValue(StakeoutCornerPrmIO.RegKeyName, RegPointDefinition, this.PointDefinition, DefaultValue.PointDefinition);
		}

		#endregion パブリック メソッド
	}
}
