/*
 * Represents a three-component bivector held in public fields f, g and h, exposed read-only as X,
 * Y and Z for IVector3D. Validity, equality, magnitude, direction and the inner and outer products
 * are handed to static helpers on Vector3D, which take this type. The arithmetic operators scale,
 * add and negate each component. The & operators combine a bivector with a vector, a bivector or a
 * spinor into SpinorDual3D or Spinor3D values, and GetRotation builds a Spinor3D through
 * Spinor3D.Exponential.
 */
namespace Brimeto.Vce.Geometry
{
    //! 3d bivector - 3 components that can be read by .X, .Y, .Z
    public partial struct BiVector3D : IVector3D
    {
        public BiVector3D(BiVector3D vector) : this(vector.f, vector.g, vector.h) { }
        public BiVector3D(double[] values) : this(values[0], values[1], values[2]) { }
        public BiVector3D(double f, double g, double h) { this.f = f; this.g = g; this.h = h; }
        public BiVector3D Clone() { return new BiVector3D(f, g, h); }
        public bool IsValid { get { return Vector3D.Valid(this); } }
        public static BiVector3D Zero { get { return new BiVector3D(0, 0, 0); } }
        /// <summary>
        /// NaN components mark the value as unset; IsValid delegates that check to Vector3D.Valid.
        /// </summary>
        public static BiVector3D Invalid { get { return new BiVector3D(double.NaN, double.NaN, double.NaN); } }

        /// <summary>
        /// Negates each component, so (1, 2, 3) becomes the Vector3D (-1, -2, -3).
        /// </summary>
        public Vector3D Dual { get { return new Vector3D(-f, -g, -h); } }

        public override bool Equals(object comparison)
        {
            if(!(comparison is BiVector3D))
                return false;
            return Vector3D.Equals(this, (BiVector3D)comparison);
        }

        public override int GetHashCode() { return base.GetHashCode() + f.GetHashCode() + g.GetHashCode() + h.GetHashCode(); }

        public double Magnitude { get { return Vector3D.GetMagnitude(this); } }
        public BiVector3D Direction { get { return new BiVector3D(Vector3D.GetDirection(this)); } }

        /// <summary>
        /// Halves the bivector before exponentiating, so (0, 0, 2) is passed as (0, 0, 1).
        /// </summary>
        public Spinor3D GetRotation() { return Spinor3D.Exponential(0.5 * this); }

        public static BiVector3D operator *(double lhs, BiVector3D rhs) { return new BiVector3D(lhs * rhs.f, lhs * rhs.g, lhs * rhs.h); }
        public static BiVector3D operator *(BiVector3D lhs, double rhs) { return new BiVector3D(rhs * lhs.f, rhs * lhs.g, rhs * lhs.h); }
        /// <summary>
        /// Computes the reciprocal once and multiplies. A zero scalar gives infinite components, or
        /// NaN where a component is also zero.
        /// </summary>
        public static BiVector3D operator /(BiVector3D vector, double scalar) { double t = 1 / scalar; return new BiVector3D(vector.f * t, vector.g * t, vector.h * t); }

        public static SpinorDual3D operator &(BiVector3D lhs, Vector3D rhs) { return new SpinorDual3D(Vector3D.OuterProduct(lhs, rhs), Vector3D.InnerProduct(lhs, rhs)); }

        public static Spinor3D operator &(BiVector3D lhs, BiVector3D rhs) { return new Spinor3D(-Vector3D.InnerProduct(lhs, rhs), Vector3D.OuterProduct(lhs, rhs)); }

        public static Spinor3D operator &(BiVector3D lhs, Spinor3D rhs)
        {
            double[] bivecpart = Vector3D.OuterProduct(lhs, rhs);
            // The scalar part is the negated inner product. Each bivector component is the lhs
            // component scaled by rhs.Scalar plus the matching outer-product component.
            return new Spinor3D(-Vector3D.InnerProduct(lhs, rhs), lhs.f * rhs.Scalar + bivecpart[0], lhs.g * rhs.Scalar + bivecpart[1], lhs.h * rhs.Scalar + bivecpart[2]);
        }

        /// <summary>
        /// Returns the negated inner product as a plain double, not a spinor.
        /// </summary>
        public static double operator *(BiVector3D lhs, BiVector3D rhs) { return - Vector3D.InnerProduct(lhs, rhs); }

        public static BiVector3D operator ^(BiVector3D lhs, BiVector3D rhs) { return new BiVector3D(Vector3D.OuterProduct(lhs, rhs)); }

        public static BiVector3D operator +(BiVector3D lhs, BiVector3D rhs) { return new BiVector3D(lhs.f + rhs.f, lhs.g + rhs.g, lhs.h + rhs.h); }
        public static BiVector3D operator -(BiVector3D lhs, BiVector3D rhs) { return new BiVector3D(lhs.f - rhs.f, lhs.g - rhs.g, lhs.h - rhs.h); }
        public static BiVector3D operator -(BiVector3D rhs) { return new BiVector3D(-rhs.f, -rhs.g, -rhs.h); }

        public override string ToString()
        {
            return string.Format("BiVector:{0}, {1}, {2}", f, g, h);
        }

        public double f;
        public double g;
        public double h;

        public double X { get { return f; } }
        public double Y { get { return g; } }
        public double Z { get { return h; } }
    }
}
