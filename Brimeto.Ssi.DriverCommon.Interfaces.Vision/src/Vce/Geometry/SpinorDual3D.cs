/*
 * Holds a vector part f, g, h plus a trivector: the mixed-grade value produced when a spinor
 * multiplies a vector. Spinor3D & Vector3D creates it, and its & with a Spinor3D completes the
 * RotateCCW sandwich, whose Vector part is the rotated vector. X, Y and Z expose the vector part
 * to Vector3D's static helpers.
 */
using System;
using Brimeto.Geodetic.Math;

namespace Brimeto.Vce.Geometry
{
    public class SpinorDual3D: IVector3D
    {
        public double f;

        public double g;

        public double h;

        public double triVector;

        public SpinorDual3D(double f, double g, double h, double triVector)
        {
            this.f = f;
            this.g = g;
            this.h = h;
            this.triVector = triVector;
        }

        /// <summary>
        /// Uses the first three entries of values, the same array shape that Vector3D.OuterProduct
        /// returns.
        /// </summary>
        public SpinorDual3D(double[] values, double triVector) : this(values[0], values[1], values[2], triVector){}

        public double TriVector
        {
            get { return triVector; }
        }

        public Vector3D Vector
        {
            get {return new Vector3D(f, g, h);}
        }

        public override bool Equals(object comparison)
        {
            var test = (comparison as SpinorDual3D);
            // Any object that is not a SpinorDual3D, including null, is unequal. The vector part
            // and the trivector are compared within DoubleComparer tolerance rather than exactly.
            return (test != null) && Vector3D.Equals(this, (IVector3D)comparison) && DoubleComparer.Equals(triVector, ((SpinorDual3D)comparison).triVector, DoubleComparer.SignificantDigits._13, 1e-12);
        }

        public override int GetHashCode()
        {
            return this.f.GetHashCode() + this.g.GetHashCode() + this.h.GetHashCode() + this.triVector.GetHashCode() ;
        }

        public static SpinorDual3D operator &(SpinorDual3D lhs, Spinor3D rhs)
        {
            var v = Vector3D.OuterProduct(lhs, rhs);
            // Vector part v·s − t·b plus OuterProduct(v, b), and trivector t·s + v·b. This matches
            // Spinor3D & SpinorDual3D, except that the operands of the outer-product term are
            // swapped.
            return new SpinorDual3D(lhs.f * rhs.Scalar - lhs.TriVector * rhs.f + v[0],
                                    lhs.g * rhs.Scalar - lhs.TriVector * rhs.g + v[1],
                                    lhs.h * rhs.Scalar - lhs.TriVector * rhs.h + v[2],
                                    lhs.TriVector * rhs.Scalar + Vector3D.InnerProduct(lhs, rhs));
        }

        public override string ToString()
        {
            return string.Format("{0}, TriVector:{1}", Vector, TriVector);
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
    }
}
