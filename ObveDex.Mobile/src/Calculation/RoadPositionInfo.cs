/*
 * Holds one computed road position: distance travelled, offset distance, centre-line and offset
 * coordinates, and two tangent angles. Every field starts at the Distance.DataEmpty or
 * Angle.DataEmpty marker, so a default instance holds no data until set. The constructor and both
 * angle setters pass angles through Angle.Normalization.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Calculation
{
	/// <summary>
	/// 走行位置情報
	/// </summary>
	public class RoadPositionInfo
	{
		#region フィールド

		private Distance cumulativeDistField = Distance.DataEmpty;

		private Distance offsetDistField = Distance.DataEmpty;

		/// <summary>
		/// The centre and offset coordinates get separate Coordinate instances, each built from
		/// three DataEmpty distances.
		/// </summary>
		private Coordinate centerCoordField = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

		private Coordinate offsetCoordField = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

		private Angle tangentLineAngleField = new Angle(Angle.DataEmpty);

		private Angle tangentPureAngleField = new Angle(Angle.DataEmpty);

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 新しいインスタンスを初期化を初期化する。
		/// </summary>
		public RoadPositionInfo()
		{
			// 初期化処理はフィールドに記載
		}

		/// <summary>
		/// 新しいインスタンスを初期化を初期化する。
		/// </summary>
		public RoadPositionInfo(Distance cumulativeDist,
									Distance offsetDist,
									Coordinate centerCoord,
									Coordinate offsetCoord,
									Angle directionAngle)
		{
			this.cumulativeDistField = cumulativeDist;
			this.offsetDistField = offsetDist;
			this.centerCoordField = centerCoord;
			this.offsetCoordField = offsetCoord;
			// Only the tangent-line angle comes from the constructor; it is normalised here just
			// as the TangentLineAngle setter does.
			this.tangentLineAngleField = Angle.Normalization(directionAngle);
			// The pure tangent angle is reset to the empty marker, so it has to be set through
			// TangentPureAngle afterwards if needed.
			this.tangentPureAngleField = new Angle(Angle.DataEmpty);
		}
		#endregion

		#region プロパティ

		/// <summary>
		/// 測点間を走行した離れ
		/// </summary>
		public Distance CumulativeDist
		{
			get { return this.cumulativeDistField; }
			set { this.cumulativeDistField = value; }
		}

		/// <summary>
		/// 測点間を走行した離れ
		/// </summary>
		public Distance OffsetDist
		{
			get { return this.offsetDistField; }
			set { this.offsetDistField = value; }
		}

		/// <summary>
		/// 平行離後の中心線上の座標
		/// </summary>
		public Coordinate CenterCoord
		{
			get { return this.centerCoordField; }
			set { this.centerCoordField = value; }
		}

		/// <summary>
		/// 平行離後の座標
		/// </summary>
		public Coordinate OffsetCoord
		{
			get { return this.offsetCoordField; }
			set { this.offsetCoordField = value; }
		}

		/// <summary>
		/// 線接線角度[rad]
		/// </summary>
		public Angle TangentLineAngle
		{
			get { return tangentLineAngleField; }
			// Normalisation happens on write, so the getter returns the stored value unchanged.
			set { tangentLineAngleField = Angle.Normalization(value); }
		}

		/// <summary>
		/// 接線角度[rad]
		/// </summary>
		public Angle TangentPureAngle
		{
			get { return tangentPureAngleField; }
			set { tangentPureAngleField = Angle.Normalization(value); }
		}

		#endregion
	}
}
