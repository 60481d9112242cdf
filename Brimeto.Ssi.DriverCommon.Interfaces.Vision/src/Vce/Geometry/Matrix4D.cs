using System;

namespace Brimeto.Vce.Geometry
{
  ///<summary>
  /// This class represents 4-D matrixes, which can be used to represent projective transforms.
  /// The matrix is stored in row-major order; that is, element 3 and 4 of the last row of this
  /// matrix are stored in o and p respectively.
  ///</summary>
  public class Matrix4D
  {
    /// <summary>
    /// Enumerates the different types of transforms.
    /// Normal: The transform element.
    /// Inverse: The inverse of the transform element.
    /// ForwardFC: The forwards transform of the lowest equivalent polar FC transformation.
    /// ReverseFC: The reverse of the lowest equivalent polar FC transformation.
    /// </summary>
    public enum TransformType
    {
      Normal,
      Inverse,
      ForwardFC,
      ReverseFC
    }


    /// <summary>
    /// Constructs a new Matrix4D instance initialized to identity.
    /// </summary>
    public Matrix4D()
    {
      // The other twelve elements keep the default of 0.0, which gives the identity matrix.
      a=f=k=p=1.0;
    }

    /// <summary>
    /// Constructs a new Matrix4D instance as a copy of another matrix.
    /// </summary>
    /// <param name="a">the matrix to copy</param>
    public Matrix4D(Matrix4D a)
    {
      this.a=a.a;
      b=a.b;
      c=a.c;
      d=a.d;

      e=a.e;
      f=a.f;
      g=a.g;
      h=a.h;

      i=a.i;
      j=a.j;
      k=a.k;
      l=a.l;

      m=a.m;
      n=a.n;
      o=a.o;
      p=a.p;
    }

    /// <summary>
    /// This class represents shift and rotate transformation matrixes.
    /// </summary>
    /// <param name="type">Specifies which type of transform will be stored in the
    /// Matrix4D. Legal values are Normal, Inverse, and ReverseFC.</param>
    /// <param name="rotationAtoB">Shift and rotation specification of a normal or inverse
    /// transform between the original FC and the transformed FC derived from this matrix.</param>
    /// <param name="shiftAtoB">Translation shift of a normal or inverse transform between the
    /// original FC and the transformed FC derived from this matrix.</param>
    public Matrix4D(TransformType type, BiVector3D rotationAtoB, Vector3D shiftAtoB):
        this(type, 1.0, rotationAtoB, shiftAtoB)
    {
    }

    /// <summary>
    /// This class represents proper transformation matrices.
    /// </summary>
    /// <param name="type">Specifies which type of transform will be stored in the
    /// Matrix4D. Legal values are Normal, Inverse, and ReverseFC.</param>
    /// <param name="scaleAtoB">Scale of a normal or inverse transform between the original FC and
    /// the transformed FC derived from this matrix.</param>
    /// <param name="rotationAtoB">Shift and rotation specification of a normal or inverse
    /// transform between the original FC and the transformed FC derived from this matrix.</param>
    /// <param name="shiftAtoB">Translation shift of a normal or inverse transform between the
    /// original FC and the transformed FC derived from this matrix.</param>
    public Matrix4D(TransformType type, double scaleAtoB, BiVector3D rotationAtoB,
      Vector3D shiftAtoB):
      this(type, scaleAtoB, rotationAtoB.GetRotation(), shiftAtoB)
    {
    }

    /// <summary>
    /// This class represents proper transformation matrixes.
    /// </summary>
    /// <param name="type">Specifies which type of transform will be stored in
    /// the Matrix4D. Legal values are Normal, Inverse, and ReverseFC.</param>
    /// <param name="scaleAtoB">Scale of a normal or inverse transform between the original FC
    /// and the transformed FC derived from this matrix.</param>
    /// <param name="spinor">Rotation of a normal or inverse transform between the original FC and
    /// the transformed FC derived from this matrix.</param>
    /// <param name="shiftAtoB">Translation shift of a normal or inverse transform between the
    /// original FC and the transformed FC derived from this matrix.</param>
    public Matrix4D(TransformType type, double scaleAtoB, Spinor3D spinor,
      Vector3D shiftAtoB)
    {
        // Normal and ReverseFC use MatrixCCW with the scale as given. Inverse and ForwardFC use
        // MatrixCW and the reciprocal scale. A scale of zero gives infinite elements here.
        double[,] r;

        if (type == TransformType.Normal || type == TransformType.ReverseFC)
        {
            r = spinor.MatrixCCW;
        }
        else
        {
            // Compute the inverse
            r = spinor.MatrixCW;
            scaleAtoB = 1.0 / scaleAtoB;
        }

        // The upper 3×3 holds r transposed and scaled (a = r[0,0], b = r[1,0]), because vectors
        // are multiplied as rows. TransformVector therefore yields scale * r * v + shift.
        a = scaleAtoB * r[0, 0];
        b = scaleAtoB * r[1, 0];
        c = scaleAtoB * r[2, 0];
        // The last column stays 0,0,0,1, so the matrix remains affine and TransformVector can
        // ignore d, h, l and p.
        d = 0.0;

        e = scaleAtoB * r[0, 1];
        f = scaleAtoB * r[1, 1];
        g = scaleAtoB * r[2, 1];
        h = 0.0;

        i = scaleAtoB * r[0, 2];
        j = scaleAtoB * r[1, 2];
        k = scaleAtoB * r[2, 2];
        l = 0.0;

        if (type == TransformType.Normal || type == TransformType.ReverseFC)
        {
            m = shiftAtoB.X;
            n = shiftAtoB.Y;
            o = shiftAtoB.Z;
        }
        else
        {
            // The inverse shift is the original shift passed through the inverted scale and
            // rotation, then negated, so the shift is undone before the rotation and scale. For
            // example, with r the identity, scale 2 and shift (4,0,0), the inverse has a = 0.5 and
            // m = -2, and TransformVector maps (4,0,0) to (0,0,0).
            m = -scaleAtoB * (r[0, 0] * shiftAtoB.X + r[0, 1] * shiftAtoB.Y + r[0, 2] * shiftAtoB.Z);
            n = -scaleAtoB * (r[1, 0] * shiftAtoB.X + r[1, 1] * shiftAtoB.Y + r[1, 2] * shiftAtoB.Z);
            o = -scaleAtoB * (r[2, 0] * shiftAtoB.X + r[2, 1] * shiftAtoB.Y + r[2, 2] * shiftAtoB.Z);
        }

        p = 1.0;
    }

    /// <summary>
    /// This method performs matrix multiplication.
    /// </summary>
    /// <param name="a">multiplier matrix</param>
    /// <param name="b">multiplicand matrix</param>
    /// <returns>(a x b)</returns>
    public static Matrix4D Multiply(Matrix4D a, Matrix4D b)
    {
      Matrix4D matProd = new Matrix4D();

      // This is the row-vector convention: v * (a x b) applies a first, then b. The fields of the
      // identity matrix made above are all overwritten.
      matProd.a=a.a*b.a + a.b*b.e + a.c*b.i + a.d*b.m;
      matProd.b=a.a*b.b + a.b*b.f + a.c*b.j + a.d*b.n;
      matProd.c=a.a*b.c + a.b*b.g + a.c*b.k + a.d*b.o;
      matProd.d=a.a*b.d + a.b*b.h + a.c*b.l + a.d*b.p;

      matProd.e=a.e*b.a + a.f*b.e + a.g*b.i + a.h*b.m;
      matProd.f=a.e*b.b + a.f*b.f + a.g*b.j + a.h*b.n;
      matProd.g=a.e*b.c + a.f*b.g + a.g*b.k + a.h*b.o;
      matProd.h=a.e*b.d + a.f*b.h + a.g*b.l + a.h*b.p;

      matProd.i=a.i*b.a + a.j*b.e + a.k*b.i + a.l*b.m;
      matProd.j=a.i*b.b + a.j*b.f + a.k*b.j + a.l*b.n;
      matProd.k=a.i*b.c + a.j*b.g + a.k*b.k + a.l*b.o;
      matProd.l=a.i*b.d + a.j*b.h + a.k*b.l + a.l*b.p;

      matProd.m=a.m*b.a + a.n*b.e + a.o*b.i + a.p*b.m;
      matProd.n=a.m*b.b + a.n*b.f + a.o*b.j + a.p*b.n;
      matProd.o=a.m*b.c + a.n*b.g + a.o*b.k + a.p*b.o;
      matProd.p=a.m*b.d + a.n*b.h + a.o*b.l + a.p*b.p;

      return matProd;
    }

    /// <summary>
    /// This method sets the shift in the x direction.
    /// </summary>
    public double TranslateX
    {
      set
      {
        // This is write-only. It replaces the x shift without touching the rotation or scale part,
        // so it is not composed with any existing shift.
        m=value;
      }
    }

    /// <summary>
    /// This method sets the shift in the y direction.
    /// </summary>
    public double TranslateY
    {
      set
      {
        n=value;
      }
    }

    /// <summary>
    /// This method sets the shift in the z direction.
    /// </summary>
    public double TranslateZ
    {
      set
      {
        o=value;
      }
    }

    /// <summary>
    /// This method performs vector transformation.
    /// </summary>
    /// <param name="vector">the input vector</param>
    /// <returns>output vector</returns>
    public Vector3D TransformVector(Vector3D vector)
    {
      // The point is treated as a row vector with w = 1, and the translation comes from the last
      // row (m, n, o). No projective divide by p is done.
      Vector3D outVect = new Vector3D(
        vector.X*a + vector.Y*e + vector.Z*i + m,
        vector.X*b + vector.Y*f + vector.Z*j + n,
        vector.X*c + vector.Y*g + vector.Z*k + o);

      return outVect;
    }

    public static bool operator==(Matrix4D lhs, Matrix4D rhs)
    {
      // This catches two nulls and same-instance comparison. The casts to object below keep the
      // null checks from calling this operator again.
      if (System.Object.ReferenceEquals(lhs,rhs)) return true;
 
      if ((System.Object)lhs == null || (System.Object)rhs == null)
      {
          return false;
      }
      // Double.Epsilon is the smallest positive double, so each test passes only when the elements
      // are exactly equal. The one exception is that +0 and -0 match. A NaN element makes Math.Abs
      // return NaN, the comparison is false, and that element never causes inequality.
      if (Math.Abs(lhs.a - rhs.a) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.b - rhs.b) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.c - rhs.c) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.d - rhs.d) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.e - rhs.e) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.f - rhs.f) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.g - rhs.g) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.h - rhs.h) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.i - rhs.i) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.j - rhs.j) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.k - rhs.k) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.l - rhs.l) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.m - rhs.m) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.n - rhs.n) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.o - rhs.o) >= Double.Epsilon) return false;
      if (Math.Abs(lhs.p - rhs.p) >= Double.Epsilon) return false;

      return true;
    }

    public static bool operator!=(Matrix4D lhs, Matrix4D rhs)
    {
        // This is defined through == so the two operators cannot disagree.
        return !(lhs == rhs);
    }

    public static Matrix4D operator *(Matrix4D lhs, Matrix4D rhs)
    {
        return Multiply(lhs, rhs);
    }

    public override bool Equals(object rhs)
    {
        // The GetType comparison means an instance of a derived type never equals a Matrix4D, even
        // when the elements match.
        if(rhs == null || GetType() != rhs.GetType()) return false;

        return this == (Matrix4D)rhs;
    }

    public override int GetHashCode()
    {
        // h, l and p are left out of the hash. Matrices differing only there still compare unequal
        // but share a hash code.
        return a.GetHashCode() ^ b.GetHashCode() ^ c.GetHashCode() ^
            d.GetHashCode() ^ e.GetHashCode() ^ f.GetHashCode() ^
            g.GetHashCode() ^ i.GetHashCode() ^ j.GetHashCode() ^
            k.GetHashCode() ^ m.GetHashCode() ^ n.GetHashCode() ^
            o.GetHashCode();
    }

    // Matrix elements are assumed to be stored in row-major order.
    private double a, b, c, d;
    /// <summary>
    /// Row-major order means the rows are (a b c d), (e f g h), (i j k l) and (m n o p). The
    /// translation sits in the last row, m n o.
    /// </summary>
    private double e, f, g, h;
    private double i, j, k, l;
    private double m, n, o, p;
  }
}
