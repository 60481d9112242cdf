/*
 * Decides, from a backsight horizontal angle and a newly measured one, whether a shot lies on the
 * requested side. CalcDirect picks one of two rules by MsrState: a quarter-turn rule for state 0
 * and a half-turn rule for any other value. The half-turn rule keeps the orientation found on the
 * svFirst shot in m_TSPos, so later calls on the same instance are judged against it; until such a
 * shot is made it stays false.
 */
using ObveDex.Mobile.Common;
using System;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 方向計算するために必要なデータ
    /// </summary>
    internal class CalcXSecDirect
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalcXSecDirect()
        {
            // MsrState 0 sends CalcDirect to the cross-section rule.
            this.MsrState = 0;
            this.AngleHA_BS = 0.0;
            this.ParentID = null;
        }
        /// <summary>
        /// 奇数番目の測定した時の器械位置
        /// </summary>
        public int MsrState { get; set; }
        /// <summary>
        /// BSの方向
        /// </summary>
        public Angle AngleHA_BS { get; set; }
        /// <summary>
        /// 親ID(演算結果の経談点ID)
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// アドレス渡しにするのが面倒なので、フィールド変数で値を保持する
        /// </summary>
        private bool m_TSPos;
        /// <summary>
        /// 方向判定処理(右側に必要なのか左側に必要なのかチェック)
        /// </summary>
        /// <param name="angHA"></param>
        /// <param name="leftSide"></param>
        /// <returns></returns>
        public bool CalcDirect(Angle angHA, bool svFirst, bool leftSide)
        {
            if (0 == MsrState)
            {
                return CalcDirectXSection(AngleHA_BS, angHA, svFirst, leftSide);
            }
            // m_TSPos is passed by ref so the orientation set on the svFirst call survives to the
            // next calls on this instance.
            return CalcDirectOther(AngleHA_BS, angHA, svFirst, leftSide, ref m_TSPos);
        }
        private static bool CalcDirectOther(Angle angHA_BS, Angle angHA, bool svFirst, bool leftSide, ref bool tsPos)
        {
            // Unwraps angHA so its difference from the backsight is within a half turn, e.g. BS
            // 0.5, HA 6.0: 6.0 > 3.64, so HA becomes 6.0 - 6.283 = -0.283 and the difference is
            // -0.783.
            if (0 <= angHA_BS && angHA_BS <= Math.PI)
            {
                if (angHA_BS + Math.PI < angHA)
                {
                    angHA -= 2 * Math.PI;
                }
            }
            else
            {
                if (angHA_BS - Math.PI > angHA)
                {
                    angHA += 2 * Math.PI;
                }
            }

            bool res = 0.0 <= angHA - angHA_BS ? true : false;
            // On the first shot tsPos becomes true exactly when res differs from leftSide.
            if (svFirst)
            {
                if (res)
                {
                    tsPos = leftSide ? false : true;
                }
                else
                {
                    tsPos = leftSide ? true : false;
                }
            }

            // The result is true when res equals tsPos, so the first shot always yields !leftSide
            // and later shots report whether they turn the same way as it.
            if (tsPos)
            {
                return res ? true : false;
            }

            return res ? false : true;
        }
        /// <summary>
        /// 方向判定処理(右側に必要なのか左側に必要なのかチェック)
        /// </summary>
        /// <param name="angHA_BS"></param>
        /// <param name="angHA"></param>
        /// <param name="leftSide"></param>
        /// <returns></returns>
        private static bool CalcDirectXSection(Angle angHA_BS, Angle angHA, bool svFirst, bool leftSide)
        {
            // The first shot returns !leftSide without comparing angles.
            if (svFirst)
            {
                angHA_BS = angHA;
                return leftSide ? false : true;
            }
            // Wraps across zero when one angle is in the first quadrant and the other in the
            // fourth, e.g. BS 0.2, HA 6.1 gives HA -0.183 and a difference of -0.383.
            if (0.0 <= angHA_BS && angHA_BS < Math.PI / 2.0
                && Math.PI * 3.0 / 2.0 < angHA && angHA <= 2 * Math.PI)
            {
                angHA -= 2 * Math.PI;
            }
            if (Math.PI * 3.0 / 2.0 <= angHA_BS && angHA_BS < Math.PI * 2
                && 0.0 <= angHA && angHA < Math.PI / 2)
            {
                angHA += 2 * Math.PI;
            }
            Angle dAngle = angHA - angHA_BS;
            // Right means within a quarter turn of the backsight; leftSide inverts the answer.
            bool dirRight = (-Math.PI / 2.0 < dAngle && dAngle < Math.PI / 2.0) ? true : false;
            return leftSide ? !dirRight : dirRight;
        }
    }
}
