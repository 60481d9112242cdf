/*
 * Holds a Cartesian vector f, g, h and supplies the arithmetic the spinor types build on. The
 * static helpers take any IVector3D, so Spinor3D and SpinorDual3D reuse them on their f, g, h
 * parts. OuterProduct returns the cross product in reversed order, v2 × v1, and the & operators
 * combine it with dot products into Spinor3D or SpinorDual3D results. NaN components mark a vector
 * invalid: Direction produces them for a zero vector, and the * dot product drops to two
 * dimensions when any are present.
 */
using System;
using Brimeto.Geodetic.Math;

namespace Brimeto.Vce.Geometry
{
    public partial struct Vector3D: IVector3D
    {
        public double f;

        public double g;

        public double h;

        /// <summary>
        /// Reads only the first three entries, so an array shorter than three throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Vector3D(double[] values): this(values[0], values[1], values[2]) {}

        public Vector3D(double f, double g, double h)
        {
            this.f = f;
            this.g = g;
            this.h = h;
        }

        public double X
        {
            get { return f; }
        }

        public double Y
        {
            get { return g; }
        }

        public double Z
        {
            get { return h; }
        }

        public bool IsValid
        {
            get { return Vector3D.Valid(this); }
        }

        /// <summary>
        /// Right-handed vector1 × vector2, the opposite order from OuterProduct.
        /// </summary>
        public static Vector3D CrossProduct(ref Vector3D vector1, ref Vector3D vector2)
        {
            return new Vector3D(vector1.g * vector2.h - vector1.h * vector2.g,
                                vector1.h * vector2.f - vector1.f * vector2.h,
                                vector1.f * vector2.g - vector1.g * vector2.f);
        }

        public static double DotProduct(ref Vector3D vector1, ref Vector3D vector2)
        {
            return vector1.f * vector2.f + vector1.g * vector2.g + vector1.h * vector2.h;
        }

        /// <summary>
        /// Only NaN counts as a missing component; an infinite component still passes.
        /// </summary>
        public bool Is3D
        {
            get
            {
                return (!double.IsNaN(f) && !double.IsNaN(g) && !double.IsNaN(h));
            }
        }

        /// <summary>
        /// Copies the components into a Geodetic Math Vector, which the % operator relies on.
        /// </summary>
        public Brimeto.Geodetic.Math.Vector Vector
        {
            get
            {
                return new Brimeto.Geodetic.Math.Vector(new double[]{f, g, h});
            }
        }

        public double Magnitude
        {
            get { return GetMagnitude(this); }
        }

        public Vector3D Direction
        {
            get { return new Vector3D(GetDirection(this)); }
        }

        /// <summary>
        /// The same three numbers read as bivector components, the form AngleBetween normalises
        /// into its result.
        /// </summary>
        public BiVector3D Dual
        {
            get { return new BiVector3D(f, g, h); }
        }

        public static Vector3D operator -(Vector3D vector)
        {
            return new Vector3D(-vector.f, -vector.g, -vector.h);
        }

        public static Vector3D operator -(Vector3D lhs, Vector3D rhs)
        {
            return new Vector3D(lhs.f - rhs.f, lhs.g - rhs.g, lhs.h - rhs.h);
        }

        public static Vector3D operator +(Vector3D lhs, Vector3D rhs)
        {
            return new Vector3D(lhs.f + rhs.f, lhs.g + rhs.g, lhs.h + rhs.h);
        }

        public static double operator *(Vector3D lhs, Vector3D rhs)
        {
            // When either side has a NaN component, only f and g are multiplied. For example,
            // (1,2,NaN)·(3,4,5) = 3 + 8 = 11 instead of NaN.
            if (!lhs.Is3D || !rhs.Is3D)
                return lhs.f * rhs.f + lhs.g * rhs.g;
            return DotProduct(ref lhs, ref rhs);
        }

        public static Vector3D operator ^(Vector3D lhs, Vector3D rhs)
        {
            return CrossProduct(ref lhs, ref rhs);
        }

        public static Matrix operator %(Vector3D lhs, Vector3D rhs)
        {
            // Delegates to the % operator of the Geodetic Math Vector type.
            return lhs.Vector % rhs.Vector;
        }

        public static Vector3D operator *(double lhs, Vector3D rhs)
        {
            return new Vector3D(lhs * rhs.f, lhs * rhs.g, lhs * rhs.h);
        }

        public static Vector3D operator *(Vector3D lhs, double rhs)
        {
            return new Vector3D(lhs.f * rhs, lhs.g * rhs, lhs.h * rhs);
        }

        public static Vector3D operator /(Vector3D vector, double scalar)
        {
            // No need to check for scalar == 0 because we'll get an NaN or Inf anyway.
            var temp = 1.0 / scalar;
            // Multiplies by one reciprocal instead of dividing each component.
            return new Vector3D(vector.f * temp,
                                vector.g * temp,
                                vector.h * temp);
        }

        public static Spinor3D operator &(Vector3D lhs, Vector3D rhs)
        {
            // The scalar is the dot product, including its 2D fallback, and the bivector is
            // OuterProduct(rhs, lhs) = lhs × rhs. For example, (1,0,0) & (0,1,0) gives scalar 0
            // and bivector (0,0,1).
            return new Spinor3D(lhs * rhs,
                                Vector3D.OuterProduct(rhs, lhs));
        }

        public static SpinorDual3D operator &(Vector3D lhs, BiVector3D rhs)
        {
            // Vector part OuterProduct(lhs, rhs) = rhs × lhs, and trivector lhs · rhs.
            return new SpinorDual3D(Vector3D.OuterProduct(lhs, rhs),
                                    Vector3D.InnerProduct(lhs, rhs));
        }

        public static SpinorDual3D operator &(Vector3D lhs, Spinor3D rhs)
        {
            var v = Vector3D.OuterProduct(lhs, rhs);
            // Vector part s·v plus OuterProduct(v, b), and v · b as the trivector.
            return new SpinorDual3D(lhs.f * rhs.scalar + v[0],
                                    lhs.g * rhs.scalar + v[1],
                                    lhs.h * rhs.scalar + v[2],
                                    Vector3D.InnerProduct(lhs, rhs));
        }

        public override bool Equals(object comparison)
        {
            // Tolerant componentwise comparison through the static Equals below.
            return (comparison is Vector3D) && Vector3D.Equals(this, (Vector3D)comparison);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + this.f.GetHashCode() + this.g.GetHashCode() + this.h.GetHashCode();
        }

        public static BiVector3D AngleBetween(Vector3D fromVec, Vector3D intoVec)
        {
            // Both inputs are normalised first, so a zero-length input gives NaN components that
            // carry through to a NaN result.
            var n = fromVec.Direction;
            var v = intoVec.Direction;

            var dotProduct = n * v;
            var crossProduct = n ^ v;

            var magnitudeOfCrossProduct = crossProduct.Magnitude;

            // If the cross product is 0, the aren't independent so the angle is 0 or PI.
            // Check for cross product zero first.
            if ( Math.Abs( magnitudeOfCrossProduct ) < 2.220446049250313e-16)
            {
                if (Math.Abs(dotProduct - 1.0) < 2.220446049250313e-16)
                { 
                    return BiVector3D.Zero;
                }
                // Opposite directions: any axis perpendicular to n gives the rotation of PI.
                var basis = (Math.Abs(n.f) <= Math.Abs(n.g) && Math.Abs(n.f) <= Math.Abs(n.h))
                    ? new Vector3D(1.0, 0.0, 0.0)
                    : (Math.Abs(n.g) <= Math.Abs(n.h) ? new Vector3D(0.0, 1.0, 0.0) : new Vector3D(0.0, 0.0, 1.0));
                // Crossing n with the axis on which n has its smallest absolute component keeps
                // the product well away from zero. For example, n = (1,0,0) picks (0,1,0) and
                // gives the axis (0,0,1).
                crossProduct = n ^ basis;
            }

            // In the opposite-direction case magnitudeOfCrossProduct still holds its near-zero
            // value, so Atan2 with a dot near −1 returns about π. As another example, (1,0,0) into
            // (0,1,0) gives π/2 about (0,0,1).
            var angle = Math.Atan2(magnitudeOfCrossProduct, dotProduct);
	        var dual = crossProduct.Dual;
	        var direction = dual.Direction;    
	        // The result bivector has a length equal to the angle, ready for the half-angle
	        // Spinor3D constructor.
	        return (angle * direction);
        }

        public override string ToString()
        {
            return string.Format("Vector:{0}, {1}, {2}", f, g, h);
        }

        public static bool Valid(IVector3D vector)
        {
            return (!double.IsNaN(vector.X) && !double.IsNaN(vector.Y) && !double.IsNaN(vector.Z));
        }

        public static bool Equals(IVector3D vec1, IVector3D vec2)
        {
            // All three components must pass, and the first mismatch short-circuits the rest.
            return (DoubleComparer.Equals(vec1.X, vec2.X, DoubleComparer.SignificantDigits._13, 1e-12) && DoubleComparer.Equals(vec1.Y, vec2.Y, DoubleComparer.SignificantDigits._13, 1e-12) && DoubleComparer.Equals(vec1.Z, vec2.Z, DoubleComparer.SignificantDigits._13, 1e-12));
        }

        public static Vector3D Zero
        {
            get { return new Vector3D(0.0, 0.0, 0.0); }
        }

        public static Vector3D Invalid
        {
            get { return new Vector3D(double.NaN, double.NaN, double.NaN); }
        }

        public static double InnerProduct(IVector3D vector1, IVector3D vector2)
        {
            return vector1.X * vector2.X + vector1.Y * vector2.Y + vector1.Z * vector2.Z;
        }

        public static double[] OuterProduct(IVector3D vector1, IVector3D vector2)
        {
            // Reversed cross product v2 × v1; for example, OuterProduct((1,0,0),(0,1,0)) =
            // (0,0,−1). The spinor products depend on this order for their signs.
            return new double[]
			{
                vector1.Z*vector2.Y-vector1.Y*vector2.Z,
				vector1.X*vector2.Z-vector1.Z*vector2.X,
				vector1.Y*vector2.X-vector1.X*vector2.Y
			};
        }

        public static double GetMagnitude(IVector3D vector)
        {
            return Math.Sqrt(InnerProduct(vector, vector));
        }

        public static double[] GetDirection(IVector3D vector)
        {
            var magnitude = GetMagnitude(vector);
            // A length not above double.Epsilon, including zero, gives all-NaN components, so the
            // result fails Valid. NaN input also ends up there, since NaN > Epsilon is false.
            if (magnitude > double.Epsilon)
            {
                var factor = 1.0 / magnitude;
                return new double[] { factor * vector.X, factor * vector.Y, factor * vector.Z };
            }

            return new double[] { double.NaN, double.NaN, double.NaN };
        }
    }
}
