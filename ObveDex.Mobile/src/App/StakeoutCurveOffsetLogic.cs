using Android.Content;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// -	はじめに
	/// 	緩和曲線は、考えてはいけない。
	/// 	簡易な心
	/// 	シンプル・イズ・ベスト
	/// 
	/// -	仕様
	/// [1]	座標
	/// 	名称：
	/// 	出力：(なし)
	/// 		前計算
	/// 		タイトル： カーブ
	/// 			半径				： Value
	/// 			開始角			：　Value
	/// 			終点角			：　Value
	/// 			弧長（半径/終点角）：　Value
	/// [2] オフセット
	/// 	任意ポイント １０
	/// 	NEW
	/// 	名称：NO ＋ NEW－BASE
	/// 		点間座標
	/// 	NEW
	/// 	BL
	/// 	（なし）
	/// 
	/// [3] オフセット詳細
	/// 	Now				：	点名
	/// 	始点			：　Value
	/// 	終点			：　Value
	/// 	オフセット		：　Value
	/// 	逆算点コード		：　Value
	/// 	逆算点ＮＯ		：　Value
	/// 	地盤面オフセット	：	Value
	/// 	高さ（地盤面）	：	Value
	/// 	高さ（逆算点）	：	Value
	/// </summary>
	public class StakeoutCurveOffsetLogic : BaseStakeoutOffsetLogic
	{
		/// <summary>
		/// Starts from the last saved curve settings, or the defaults when nothing is saved yet.
		/// </summary>
		public StakeoutCurveOffsetLogic(DataCenter dataCenter) : base(dataCenter)
		{
			DataType = Data_Type.Curve;
			StakeoutCurveOffsetPrmIO prmIO = new StakeoutCurveOffsetPrmIO();
			prmIO.Read();
			CurvePrmWay = prmIO.CurvePrmWay;
			Radius = prmIO.Radius;
			HA1 = prmIO.HA1;
			HA2 = prmIO.HA2;
			// The stored value is named CurveLength but is loaded as ArcLength.
			ArcLength = prmIO.CurveLength;
		}

		#region プロパティ

		/// <summary>
		/// Null until a result is set; the constructor never sets it.
		/// </summary>
		public Mobile.Common.Calculation.CurveOffsetResult CurveOffsetResult { get; set; }

		public CurvePrmWay CurvePrmWay { get; set; }

		public Mobile.Common.Distance Radius { get; set; }

		public Mobile.Common.Angle HA1 { get; set; }

		public Mobile.Common.Angle HA2 { get; set; }

		public Mobile.Common.Distance ArcLength { get; set; }


		#endregion

	}
}
