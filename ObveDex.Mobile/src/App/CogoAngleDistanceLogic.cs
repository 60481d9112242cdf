/*
 * Holds the inputs, offsets and results of the angle–distance coordinate screen, and does no
 * calculation itself. The constructor creates every result and coordinate object before calling
 * Clear, because Clear resets the coordinates through their Empty method rather than replacing
 * them. Clear resets the results, the coordinates and the four offsets to empty. ClearCoordinate
 * resets only the results and coordinates, so the offsets survive. Neither one touches AngleWay or
 * DataCenter. AngleDistResult_dHa carries the dH-A results and starts with every field empty.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
	//------------------------------------------------------------------------------------------------
	///<summary>
	///角度-距離の画面ロジッククラス
	///</summary>
	//------------------------------------------------------------------------------------------------
	public class CogoAngleDistanceLogic
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///コンストラクタ
		///</summary>
		//------------------------------------------------------------------------------------------------
		public CogoAngleDistanceLogic(DataCenter dataCenter)
		{
			this.DataCenter = dataCenter;
			// HA is the starting angle mode; neither Clear nor ClearCoordinate changes it, so a
			// mode chosen later is kept across clears.
			this.AngleWay = AngleWay.HA;
			// The coordinate objects created below must exist before Clear runs, since Clear calls
			// Empty on each of them.
			this.AngleDistResult_dHa = new AngleDistResult_dHa();
			this.AngleDistResult_Ha = new RdmResult();
			this.CoordP1 = new SurveyCoordinate();
			this.CoordP2 = new SurveyCoordinate();
			this.CoordP3 = new SurveyCoordinate();
			this.CoordCalc = new SurveyCoordinate();
			// The Clear call below overwrites these defaults with DataEmpty; it also sets
			// OffsetdHA and OffsetdHeight, which are not assigned here.
			this.OffsetHA = default(Angle);
			this.OffsetLength = default(Distance);

			this.Clear();
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：データセンター
		///</summary>
		//------------------------------------------------------------------------------------------------
		public DataCenter DataCenter { get; private set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：角度の単位
		///</summary>
		//------------------------------------------------------------------------------------------------
		public AngleWay AngleWay { get; set; }		//角度単位 H-A/dH-A 切替用

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：角度 dH-A再計算結果
		///</summary>
		//------------------------------------------------------------------------------------------------
		public AngleDistResult_dHa AngleDistResult_dHa { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：角度 H-A再結果
		///</summary>
		//------------------------------------------------------------------------------------------------
		public RdmResult AngleDistResult_Ha { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：基点P1
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SurveyCoordinate CoordP1 { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：辺P2
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SurveyCoordinate CoordP2 { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：補正値POP
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SurveyCoordinate CoordP3 { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：補正値計算後座標
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SurveyCoordinate CoordCalc { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：ポップ HA offset値
		///</summary>
		//------------------------------------------------------------------------------------------------
		public Angle OffsetHA { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///内部データ：ポップ dHA offset値
		///</summary>
		//------------------------------------------------------------------------------------------------
		public Angle OffsetdHA { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：ポップ 傾斜距離 offset値
		///</summary>
		//------------------------------------------------------------------------------------------------
		public Distance OffsetLength { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///外部データ：ポップ 高低差 offset値
		///</summary>
		//------------------------------------------------------------------------------------------------
		public Distance OffsetdHeight { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///全データをクリアする。
		///</summary>
		//------------------------------------------------------------------------------------------------
		public void Clear()
		{
			// The result objects are replaced with fresh instances, so a reference taken earlier
			// keeps its old values.
			this.AngleDistResult_dHa = new AngleDistResult_dHa();
			this.AngleDistResult_Ha = new RdmResult();
			this.CoordP1.Empty();
			this.CoordP2.Empty();
			this.CoordP3.Empty();
			this.CoordCalc.Empty();
			// DataEmpty marks an offset as not given, which stays distinct from a real offset of
			// zero.
			this.OffsetHA = Angle.DataEmpty;
			this.OffsetdHA = Angle.DataEmpty;
			this.OffsetLength = Distance.DataEmpty;
			this.OffsetdHeight = Distance.DataEmpty;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///計算データをクリアする。
		///</summary>
		//------------------------------------------------------------------------------------------------
		public void ClearCoordinate()
		{
			// Same as Clear except that OffsetHA, OffsetdHA, OffsetLength and OffsetdHeight are
			// kept, so new points can be calculated with the existing offsets.
			this.AngleDistResult_dHa = new AngleDistResult_dHa();
			this.AngleDistResult_Ha = new RdmResult();
			this.CoordP1.Empty();
			this.CoordP2.Empty();
			this.CoordP3.Empty();
			this.CoordCalc.Empty();
		}
	}

	//------------------------------------------------------------------------------------------------
	///<summary>
	///角度-距離 dH-A計算データ
	///</summary>
	//------------------------------------------------------------------------------------------------
	public class AngleDistResult_dHa
	{
		/// <summary>
		/// Public fields that start at DataEmpty, so an uncalculated dHa can be told apart from a
		/// real angle of zero.
		/// </summary>
		public Angle dHa;            //計算結果dHa
		/// <summary>
		/// The two horizontal distances, from P1 to P2 and from P1 to P3, stay empty until
		/// calculated.
		/// </summary>
		public Distance HdP1ToP2;       //計算結果P1～P2間の水平距離
		public Distance HdP1ToP3;       //計算結果P1～P3間の水平距離

		public AngleDistResult_dHa()
		{
			dHa = Angle.DataEmpty;
			HdP1ToP2 = Distance.DataEmpty;
			HdP1ToP3 = Distance.DataEmpty;
		}
	}
}
