/*
 * Holds a scalar plus a three-part bivector and uses them as a rotation operator. The constructor
 * that takes a bivector angle exponentiates half of it, and GetAngle reverses that through
 * Logarithm. The & operators form products with vectors, bivectors, spinors and dual spinors.
 * RotateCCW chains two of these products, reverse & vector and then & this, and reads back the
 * vector part. The bivector part is exposed as X, Y and Z, so the static helpers of Vector3D
 * compute dot products, outer products and magnitude on it. A NaN in any component makes the
 * spinor invalid, and the matrix and rotation then fall back to identity.
 */
using System;
using Brimeto.Geodetic.Math;

namespace Brimeto.Vce.Geometry
{
    public struct Spinor3D: IVector3D
    {
        public double scalar;

        /// <summary>
        /// f, g and h are the bivector components, and X, Y and Z read them back for the IVector3D
        /// helpers.
        /// </summary>
        public double f;

        public double g;

        public double h;

        public Spinor3D(Spinor3D spinor) : this(spinor.scalar, spinor.f, spinor.g, spinor.h) { }

        public Spinor3D(double scalar, double f, double g, double h)
        {
            this.scalar = scalar;
            this.f = f;
            this.g = g;
            this.h = h;
        }

        /// <summary>
        /// Takes the bivector part from the first three entries of values, so an array shorter than
        /// three throws IndexOutOfRangeException.
        /// </summary>
        public Spinor3D(double scalar, double[] values): this(scalar, values[0], values[1], values[2]){}

        /// <summary>
        /// Exponentiates half of the bivector angle. For example, bivector (0, 0, π) gives
        /// Exponential of (0, 0, π/2), which is (cos π/2, 1·(0,0,1)) ≈ (0, 0, 0, 1).
        /// </summary>
        public Spinor3D(BiVector3D biVector): this(Exponential(0.5 * biVector)){}

        public Spinor3D(double scalar, BiVector3D biVector): this(scalar, biVector.f, biVector.g, biVector.h){}

        public double Scalar
        {
            get { return scalar; }
            set { scalar = value;}
        }

        public BiVector3D BiVector
        {
            get { return new BiVector3D(f, g, h); }
        }

        /// <summary>
        /// Invalid when the scalar or any bivector component is NaN; infinite values still count as
        /// valid.
        /// </summary>
        public bool IsValid
        {
            get { return (!double.IsNaN(scalar) && Vector3D.Valid(this)); }
        }

        /// <summary>
        /// Negates only the bivector part; for a unit spinor this is its inverse, which RotateCCW
        /// and MatrixCCW rely on.
        /// </summary>
        public Spinor3D Reverse
        {
            get { return new Spinor3D(scalar, -f, -g, -h); }
        }

        public double[,] MatrixCCW
        {
            get { return Reverse.MatrixCW; }
        }

        public double[,] MatrixCW
        {
            get
            {
                var returnMatrix = new double[3,3];

                if (IsValid)
                {
                    // These are the quaternion-style matrix terms. They are not divided by the
                    // squared magnitude, so only a unit spinor yields a pure rotation; for
                    // example, (0,0,0,1) gives diag(−1, −1, 1).
                    var scr = scalar * scalar;

                    var sfr = scalar * f;
                    var sgr = scalar * g;
                    var shr = scalar * h;

                    var s1 = f * f;
                    var f2 = g * g;
                    var fg = f * g;

                    var fh = f * h;

                    var gh = g * h;

                    var s3 = h * h;

                    returnMatrix[0, 0] = scr + s1 - f2 - s3;
                    returnMatrix[0, 1] = 2.0 * (fg + shr);
                    returnMatrix[0, 2] = 2.0 * (fh - sgr);

                    returnMatrix[1, 0] = 2.0 * (fg - shr);
                    returnMatrix[1, 1] = scr - s1 + f2 - s3;
                    returnMatrix[1, 2] = 2.0 * (gh + sfr);

                    returnMatrix[2, 0] = 2.0 * (fh + sgr);
                    returnMatrix[2, 1] = 2.0 * (gh - sfr);
                    returnMatrix[2, 2] = scr - s1 - f2 + s3;
                }
                else
                {
                    // An invalid spinor maps to the identity matrix, so callers get no rotation
                    // rather than NaN entries.
                    returnMatrix[0, 0] = 1.0;
                    returnMatrix[0, 1] = 0.0;
                    returnMatrix[0, 2] = 0.0;

                    returnMatrix[1, 0] = 0.0;
                    returnMatrix[1, 1] = 1.0;
                    returnMatrix[1, 2] = 0.0;

                    returnMatrix[2, 0] = 0.0;
                    returnMatrix[2, 1] = 0.0;
                    returnMatrix[2, 2] = 1.0;
                }

                return returnMatrix;
            }
        }

        public double X { 
            get { return f; }
            private set { f = value; }
        }
        public double Y { 
            get { return g; }
            private set { g = value; }
        }
        public double Z { get { return h; }
            private set { h = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + this.scalar.GetHashCode() + this.f.GetHashCode() + this.g.GetHashCode() + this.h.GetHashCode();
        }

        public double Magnitude
        {
            // Euclidean norm over all four components; f, g and h are read through the IVector3D
            // inner product.
            get { return Math.Sqrt(scalar * scalar + Vector3D.InnerProduct(this, this)); }
        }

        public static Spinor3D operator *(Spinor3D lhs, double rhs)
        {
            return new Spinor3D(lhs.scalar * rhs, lhs.BiVector * rhs);
        }

        public static Spinor3D operator *(double lhs, Spinor3D rhs)
        {
            return new Spinor3D(rhs.scalar * lhs, rhs.BiVector * lhs);
        }

        /// <summary>
        /// The product with a vector gives vector plus trivector grades: s·v plus the outer-product
        /// term as the vector part, and the dot of the bivector part with v as the trivector.
        /// </summary>
        public static SpinorDual3D operator &(Spinor3D lhs, Vector3D rhs)
        {
            var p = Vector3D.OuterProduct(lhs, rhs);
            return new SpinorDual3D(lhs.Scalar * rhs.f + p[0],
                                    lhs.Scalar * rhs.g + p[1],
                                    lhs.Scalar * rhs.h + p[2],
                                    Vector3D.InnerProduct(lhs, rhs));
        }

        public static Spinor3D operator &(Spinor3D lhs, BiVector3D rhs)
        {
            // The bivectors contribute a negated dot product to the scalar. OuterProduct(lhs, rhs)
            // equals rhs × lhs, which is the negated cross product of the two bivector parts.
            var vec = Vector3D.OuterProduct(lhs, rhs);
            return new Spinor3D(-Vector3D.InnerProduct(lhs, rhs),
                                lhs.Scalar * rhs.f + vec[0],
                                lhs.Scalar * rhs.g + vec[1],
                                lhs.Scalar * rhs.h + vec[2]);
        }

        public static Spinor3D operator &(Spinor3D lhs, Spinor3D rhs)
        {
            // Full spinor product: scalar s1·s2 − b1·b2, and bivector s1·b2 + s2·b1 − b1×b2. For
            // example, (0,0,0,1) & (0,0,0,1) gives scalar −1 and a zero bivector.
            var vec = Vector3D.OuterProduct(lhs, rhs);
            return new Spinor3D(lhs.Scalar * rhs.Scalar - Vector3D.InnerProduct(lhs, rhs),
                                lhs.Scalar * rhs.f + lhs.f * rhs.Scalar + vec[0],
                                lhs.Scalar * rhs.g + lhs.g * rhs.Scalar + vec[1],
                                lhs.Scalar * rhs.h + lhs.h * rhs.Scalar + vec[2]);
        }

        public static SpinorDual3D operator &(Spinor3D lhs, SpinorDual3D rhs)
        {
            // The rhs trivector times the lhs bivector is subtracted from the vector part, while
            // the dot of the lhs bivector with the rhs vector part adds to the trivector.
            var vec = Vector3D.OuterProduct(lhs, rhs);
            return new SpinorDual3D(lhs.Scalar * rhs.f - lhs.f * rhs.TriVector + vec[0],
                                    lhs.Scalar * rhs.g - lhs.g * rhs.TriVector + vec[1],
                                    lhs.Scalar * rhs.h - lhs.h * rhs.TriVector + vec[2],
                                    lhs.Scalar * rhs.TriVector + Vector3D.InnerProduct(lhs, rhs));
        }

        public static Spinor3D operator +(Spinor3D lhs, Spinor3D rhs)
        {
            return new Spinor3D(lhs.Scalar + rhs.Scalar, lhs.f + rhs.f, lhs.g + rhs.g, lhs.h + rhs.h);
        }
        public static Spinor3D operator -(Spinor3D lhs, Spinor3D rhs)
        {
            return new Spinor3D(lhs.Scalar - rhs.Scalar, lhs.f - rhs.f, lhs.g - rhs.g, lhs.h - rhs.h);
        }
        public static Spinor3D operator -(Spinor3D rhs)
        {
            return new Spinor3D(-rhs.scalar, -rhs.f, -rhs.g, -rhs.h);
        }

        /// <summary>
        /// Doubling the logarithm's bivector undoes the half-angle constructor. For example,
        /// (0,0,0,1) has log bivector (0,0,π/2), so the angle is (0,0,π).
        /// </summary>
        public BiVector3D GetAngle()
        {
            return 2.0 * this.Logarithm().BiVector;
        }

        public static Spinor3D Exponential(BiVector3D biVector)
        {
            var magnitude = biVector.Magnitude;
            // Below this tiny magnitude no axis can be normalised, so the identity spinor is
            // returned instead of dividing by the magnitude.
            if (magnitude < 2.2250738e-308)
                return new Spinor3D(1.0, BiVector3D.Zero);
            // The scalar is cos|B| and the bivector is sin|B| along the unit direction of B, so
            // the result has unit magnitude for any finite B.
            return new Spinor3D(Math.Cos(magnitude), (1.0 / magnitude) * Math.Sin(magnitude) * biVector);
        }

        public Spinor3D Logarithm()
        {
            // magnitude holds the bivector part itself, and magnitudeTemp, the square root of its
            // negated self product, serves as that part's length below.
            var magnitude = BiVector;
            double magnitudeTemp;
            magnitudeTemp = Math.Sqrt(-magnitude * magnitude);
            // With a near-zero bivector part, a negative scalar has no single axis to take the log
            // about, so it yields a NaN spinor; otherwise the identity spinor is returned.
            if (magnitudeTemp < 2.2250738e-15)
            {
                if (scalar < 0.0)
                    return new Spinor3D(double.NaN, BiVector3D.Invalid);
                return new Spinor3D(1.0, BiVector3D.Zero);
            }

            // Atan2 uses the sign of the scalar to keep theta in [0, π]. For example, (0,0,0,1)
            // has length 1, so theta is π/2, the bivector is (0,0,π/2) and the scalar is ln 1 = 0.
            double theta = Math.Atan2(magnitudeTemp, Scalar);
            return new Spinor3D(Math.Log(Magnitude), magnitude * (theta / magnitudeTemp));
        }

        public override string ToString()
        {
            return string.Format("Scalar:{0} {1}", scalar, BiVector);
        }

        public Vector3D RotateCCW(Vector3D vector)
        {
            // Spinor & Vector gives a dual spinor, and & this brings it back to a vector part plus
            // a trivector, which .Vector drops; an invalid spinor leaves the input vector
            // unchanged.
            if(IsValid)
                return ((this.Reverse & vector) & this).Vector;
            return vector;
        }
    }
}
