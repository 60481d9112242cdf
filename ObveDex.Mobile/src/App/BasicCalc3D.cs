using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Area and outline checks on coordinates in N, E (and Z).
    /// </summary>
    public static class BasicCalc3D
    {
        /// <summary>
        /// Sloped area of the triangle of the first three coordinates: half the length of the
        /// cross product of its two sides from the first point.
        /// </summary>
        public static double GetTriangleArea3D(Coordinate[] triangle)
        {
            double n1 = triangle[1].N - triangle[0].N, e1 = triangle[1].E - triangle[0].E, z1 = triangle[1].Z - triangle[0].Z;
            double n2 = triangle[2].N - triangle[0].N, e2 = triangle[2].E - triangle[0].E, z2 = triangle[2].Z - triangle[0].Z;
            double cn = e1 * z2 - z1 * e2;
            double ce = z1 * n2 - n1 * z2;
            double cz = n1 * e2 - e1 * n2;
            return System.Math.Sqrt(cn * cn + ce * ce + cz * cz) / 2.0;
        }

        /// <summary>
        /// True if two edges of the closed outline through the points cross or touch, other than
        /// neighbouring edges at their shared point.
        /// </summary>
        public static bool HaveACrossPnt(Coordinate[] points)
        {
            int count = points.Length;
            for (int i = 0; i < count; i++)
            {
                for (int j = i + 1; j < count; j++)
                {
                    // Neighbouring edges share a point; the last edge closes on the first.
                    if (j == i + 1 || (i == 0 && j == count - 1))
                    {
                        continue;
                    }
                    if (Cross(points[i], points[(i + 1) % count], points[j], points[(j + 1) % count]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool Cross(Coordinate a, Coordinate b, Coordinate c, Coordinate d)
        {
            int d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
            if (d1 * d2 < 0 && d3 * d4 < 0)
            {
                return true;
            }
            return (d1 == 0 && Within(c, d, a)) || (d2 == 0 && Within(c, d, b))
                || (d3 == 0 && Within(a, b, c)) || (d4 == 0 && Within(a, b, d));
        }

        /// <summary>Side of p against the line a-b: 1, -1, or 0 on the line.</summary>
        private static int Side(Coordinate a, Coordinate b, Coordinate p)
        {
            double cross = (b.N - a.N) * (p.E - a.E) - (b.E - a.E) * (p.N - a.N);
            return System.Math.Abs(cross) < 1e-10 ? 0 : System.Math.Sign(cross);
        }

        /// <summary>True if p, on the line a-b, lies within the segment.</summary>
        private static bool Within(Coordinate a, Coordinate b, Coordinate p)
        {
            return System.Math.Min(a.N, b.N) <= p.N && p.N <= System.Math.Max(a.N, b.N)
                && System.Math.Min(a.E, b.E) <= p.E && p.E <= System.Math.Max(a.E, b.E);
        }
    }
}
