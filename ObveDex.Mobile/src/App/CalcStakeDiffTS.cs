/*
 * Turns a total-station measurement into the offsets to a stakeout point, taken along and across
 * the line from the measured point toward the instrument. Calc passes the three coordinates to the
 * static Normal routine and copies its two out values into Width and Length, which keep their
 * values until the next Calc.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// TS間の奥行、幅　計算クラス
    /// </summary>
    internal class CalcStakeDiffTS
    {
        /// <summary>
        /// 幅
        /// </summary>
        public Distance Width { get; set; }
        /// <summary>
        /// 奥行き
        /// </summary>
        public Distance Length { get; set; }

        public CalcStakeDiffTS()
        {
            
        }

        /// <summary>
        /// 幅・奥行計算 UI->Centerは、プロパティを参照
        /// </summary>
        /// <param name="coordMeasure">観測座標</param>
        /// <param name="coordInst">観測点座標</param>
        /// <param name="coordStakeout">杭打ち座標</param>
        public void Calc(Coordinate coordMeasure, Coordinate coordInst, Coordinate coordStakeout)
        {
            // Both results come from the same call and are published together.
            Normal(coordMeasure, coordInst, coordStakeout, out Distance width, out Distance length);
            Width = width;
            Length = length;
        }

        /// <summary>
        /// 正規化対応
        /// Adpaterとの兼ね合いで、正規化を戻り値にできない為、引数を経由して計算結果を返す。
        /// </summary>
        /// <param name="coordMeasure">観測座標</param>
        /// <param name="coordInst">観測点座標</param>
        /// <param name="coordStakeout">杭打ち座標</param>
        private static void Normal(Coordinate coordMeasure, Coordinate coordInst, Coordinate coordStakeout, out Distance width, out Distance length)
        {
            var InstN = (double)coordInst.N;
            var InstE = (double)coordInst.E;

            var DesignN = (double)coordStakeout.N;
            var DesignE = (double)coordStakeout.E;

            var MeasureN = (double)coordMeasure.N;
            var MeasureE = (double)coordMeasure.E;

            // (Dn, De) runs from the measured point to the design point, and (Dni, Dei) runs from
            // the measured point to the instrument.
            var Dn = DesignN - MeasureN;
            var De = DesignE - MeasureE;

            var Dni = InstN - MeasureN;
            var Dei = InstE - MeasureE;

            var n = Math.Sqrt(Dni * Dni + Dei * Dei);

            // n is the horizontal distance from the measured point to the instrument. When the two
            // coincide there is no direction to project on, so both results are DataEmpty and the
            // division below is never reached with zero.
            if (n == 0.0)
            {
                width = Distance.DataEmpty;
                length = Distance.DataEmpty;
                return;
            }

            // Width is the negated 2D cross product divided by n, which is the design offset
            // across the instrument line. Example: instrument (N0, E0), measured (10, 0), design
            // (8, 1) give Dn -2, De 1, Dni -10, Dei 0 and n 10, so width = -(0 - (-10)) / 10 = -1.
            width = (Distance)((Dn * Dei) - (De * Dni));
            width = -width / (Distance)n;

            // Length is the dot product divided by n, the offset along the line and positive
            // toward the instrument; in the example above it is (0 + 20) / 10 = 2.
            length = (Distance)((De * Dei) + (Dn * Dni));
            length = length / (Distance)n;
        }
    }
}
