using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Splits a polygon into triangles (三斜) and gives the diagonals (対角) that do it. The
    /// vertices are set one by one with their numbers in outline order; AutoSansy cuts off one
    /// ear after another, each cut adding the diagonal between the ear's neighbours, until one
    /// triangle is left, so an outline of n points gives n - 3 diagonals.
    /// </summary>
    public class CalcAutoSansya
    {
        public enum SansyaStatus
        {
            CompleteSucces = 0,
            /// <summary>Fewer than three points were set.</summary>
            PointShortage = 1,
            /// <summary>No ear was found: the outline crosses itself or folds back.</summary>
            NotDivided = 2,
        }

        private readonly List<long> m_Numbers = new List<long>();
        private readonly List<double> m_N = new List<double>();
        private readonly List<double> m_E = new List<double>();
        private readonly List<long[]> m_Taikaku = new List<long[]>();

        public void AutoSansyaInit()
        {
            m_Numbers.Clear();
            m_N.Clear();
            m_E.Clear();
            m_Taikaku.Clear();
        }

        /// <summary>Adds the next vertex of the outline. The height is not used for the split.</summary>
        public void HenkaTenSet(long number, double n, double e, double z)
        {
            m_Numbers.Add(number);
            m_N.Add(n);
            m_E.Add(e);
        }

        public SansyaStatus AutoSansy()
        {
            m_Taikaku.Clear();
            if (m_Numbers.Count < 3)
            {
                return SansyaStatus.PointShortage;
            }

            // Orientation of the outline: the sign of its doubled area.
            double area = 0;
            for (int i = 0; i < m_Numbers.Count; i++)
            {
                int j = (i + 1) % m_Numbers.Count;
                area += m_N[i] * m_E[j] - m_N[j] * m_E[i];
            }
            int orientation = area > 0 ? 1 : -1;

            var rest = new List<int>();
            for (int i = 0; i < m_Numbers.Count; i++)
            {
                rest.Add(i);
            }
            while (rest.Count > 3)
            {
                int ear = FindEar(rest, orientation, false);
                if (ear < 0)
                {
                    // A point on a straight piece of the outline is cut off only when no real
                    // ear is left.
                    ear = FindEar(rest, orientation, true);
                }
                if (ear < 0)
                {
                    m_Taikaku.Clear();
                    return SansyaStatus.NotDivided;
                }
                int prev = rest[(ear + rest.Count - 1) % rest.Count];
                int next = rest[(ear + 1) % rest.Count];
                m_Taikaku.Add(new long[] { m_Numbers[prev], m_Numbers[next] });
                rest.RemoveAt(ear);
            }
            return SansyaStatus.CompleteSucces;
        }

        /// <summary>Number of diagonals found by AutoSansy.</summary>
        public int GetAutoTaikakuCnt()
        {
            return m_Taikaku.Count;
        }

        /// <summary>The vertex numbers of the diagonal at index.</summary>
        public void GetAutoTaikakuCnt(int index, ref long ten1, ref long ten2)
        {
            ten1 = m_Taikaku[index][0];
            ten2 = m_Taikaku[index][1];
        }

        private int FindEar(List<int> rest, int orientation, bool allowStraight)
        {
            for (int k = 0; k < rest.Count; k++)
            {
                int a = rest[(k + rest.Count - 1) % rest.Count], b = rest[k], c = rest[(k + 1) % rest.Count];
                int turn = Side(a, b, c);
                if (allowStraight ? turn == -orientation : turn != orientation)
                {
                    continue;
                }
                bool empty = true;
                foreach (int p in rest)
                {
                    if (p == a || p == b || p == c)
                    {
                        continue;
                    }
                    // A point inside the triangle or on one of its sides blocks the cut.
                    if (Side(a, b, p) != -orientation && Side(b, c, p) != -orientation && Side(c, a, p) != -orientation)
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                {
                    return k;
                }
            }
            return -1;
        }

        private int Side(int a, int b, int p)
        {
            double cross = (m_N[b] - m_N[a]) * (m_E[p] - m_E[a]) - (m_E[b] - m_E[a]) * (m_N[p] - m_N[a]);
            return System.Math.Abs(cross) < 1e-10 ? 0 : System.Math.Sign(cross);
        }
    }
}
