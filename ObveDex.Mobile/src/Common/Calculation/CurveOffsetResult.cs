/*
 * Holds the result of a curve-based coordinate calculation: three curve points, the radius, the
 * arc length, two horizontal angles, an azimuth, an interior angle and a flag for height
 * calculation, on top of the offset values inherited from LineOffsetResult. Each constructor runs
 * Clear first, so the DataEmpty sentinel marks values that were not supplied, and then fills in
 * what it is given. Setters are private, so after construction the curve values change only
 * through SetCurvePrm or Copy; CalcZ alone can be set from outside. Coordinate is a value type, as
 * its use as a default parameter value shows, so assigning a coordinate stores a copy.
 */
namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// （座標計算関連）丸ノ内展開法（放射法）で取得した座標計算結果を格納するクラス
    /// </summary>
    public class CurveOffsetResult : LineOffsetResult
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal CurveOffsetResult()
        {
            Clear();
        }

        /// <summary>
        /// 状態クリア
        /// </summary>
        private void Clear()
        {
            // Resets the three points to all-DataEmpty coordinates and the radius, arc length and
            // both horizontal angles to DataEmpty. AzuimuthToP1 and IA are not touched here, so
            // after the parameterless constructor they keep their type defaults.
            CoordP0 = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            CoordP1 = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            CoordP2 = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);

            Radius = Distance.DataEmpty;

            ArcLength = Distance.DataEmpty;

            HA1 = Angle.DataEmpty;

            HA2 = Angle.DataEmpty;

            CalcZ = false;

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="po"></param>
        /// <param name="azop1"></param>
        /// <param name="radius"></param>
        /// <param name="ia"></param>
        /// <param name="len"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="ha1"></param>
        /// <param name="ha2"></param>
        /// <param name="bCalcZ"></param>
        public CurveOffsetResult(Coordinate po, Angle azop1, double radius, Angle ia, double len, Coordinate pt1, Coordinate pt2, Angle ha1, Angle ha2, bool bCalcZ)
        {
            // The arguments are stored as given, with no check that the points, radius, arc length
            // and angles agree with each other.
            Clear();
            CoordP0 = po;
            CoordP1 = pt1;
            CoordP2 = pt2;
            AzuimuthToP1 = azop1;
            Radius = radius;
            IA = ia;
            ArcLength = len;
            HA1 = ha1;
            HA2 = ha2;
            CalcZ = bCalcZ;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="input"></param>
        public CurveOffsetResult(CurveOffsetResult input)
        {
            Clear();
            Copy(input);
        }

        /// <summary>
        /// 	（座標計算関連）カーブの中央の上に座標を取得・設定します。 
        /// </summary>
        public Coordinate CoordP0 { get; private set; }

        /// <summary>
        /// 	（座標計算関連）カーブの始めの上に座標を取得・設定します。 
        /// </summary>
        public Coordinate CoordP1 { get; private set; }

        /// <summary>
        /// 	（座標計算関連）カーブの終わりの上に座標を取得します． 
        /// </summary>
        public Coordinate CoordP2 { get; private set; }

        /// <summary>
        /// 	（座標計算関連）カーブの半径を取得・設定します。 
        /// </summary>
        public double Radius { get; private set; }

        /// <summary>
        /// カーブの長さを取得・設定します。 
        /// </summary>
        public double ArcLength { get; private set; }

        /// <summary>
        /// 始めの水平角を取得・設定します。 
        /// </summary>
        public Angle HA1 { get; private set; }

        /// <summary>
        /// 終わりの水平角を取得・設定します。 
        /// </summary>
        public Angle HA2 { get; private set; }

        /// <summary>
        /// カーブの始めのと中央の方位角を取得・設定します。 
        /// </summary>
        public Angle AzuimuthToP1 { get; private set; }

        /// <summary>
        /// カーブの内角を取得・設定します。 
        /// </summary>
        public Angle IA { get; private set; }

        /// <summary>
        /// Z計算要するかどうかを取得・設定します。 
        /// </summary>
        public bool CalcZ { get; set; }

        /// <summary>
        /// カーブのパラメーター値を取得します。 
        /// </summary>
        /// <param name="coordP0"></param>
        /// <param name="coordP2"></param>
        /// <param name="radius"></param>
        /// <param name="arcLen"></param>
        /// <param name="ha1"></param>
        /// <param name="ha2"></param>
        /// <param name="coordPt"></param>
        public void SetCurvePrm(Coordinate coordP0, Coordinate coordP2, double radius, double arcLen, Angle ha1, Angle ha2, Coordinate coordPt = new Coordinate())
        {
            // Updates only P0, P2, the radius, the arc length, both angles and the inherited
            // CoordPt; CoordP1, AzuimuthToP1, IA and CalcZ keep their previous values. When
            // coordPt is omitted it receives a default-constructed Coordinate, not DataEmpty
            // values.
            CoordP0 = coordP0;
            Radius = radius;
            ArcLength = arcLen;
            HA1 = ha1;
            HA2 = ha2;
            CoordP2 = coordP2;
            this.CoordPt = coordPt;
        }


        /// <summary>
        /// 指定された実行時計算結果に自オブジェクトを更新します。
        /// </summary>
        /// <param name="input">実行時計算結果</param>
        public void Copy(CurveOffsetResult input)
        {
            // Copies field by field. Because Coordinate is a value type, the copied points do not
            // follow later changes to input. A property added to this class or its base must also
            // be added here, or copies will keep their old value for it.
            CoordP0 = input.CoordP0;
            CoordP1 = input.CoordP1;
            CoordP2 = input.CoordP2;
            AzuimuthToP1 = input.AzuimuthToP1;
            Radius = input.Radius;
            IA = input.IA;
            ArcLength = input.ArcLength;
            HA1 = input.HA1;
            HA2 = input.HA2;
            CalcZ = input.CalcZ;

            // These five values come from LineOffsetResult, so Copy carries the inherited offset
            // data along with the curve data.
            CoordPt = input.CoordPt;
            CoordCalc = input.CoordCalc;
            OffsetLength = input.OffsetLength;
            OffsetWidth = input.OffsetWidth;
            OffsetHeight = input.OffsetHeight;
        }
    }
}
