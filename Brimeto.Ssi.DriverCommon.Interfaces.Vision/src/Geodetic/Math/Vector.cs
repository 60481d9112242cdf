using System;

namespace Brimeto.Geodetic.Math
{
    /// <summary>
    /// Vector class based on a <see cref="RectangularMatrix"/>.
    /// </summary>
    public class Vector : RectangularMatrix
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        protected Vector()
        {
        }

        /// <summary>
        /// Constructor for an emtpy vector.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        public Vector(int dimension) : base(dimension, 1)
        {
        }


        /// <summary>
        /// Create a vector based on an array of doubles.
        /// </summary>
        /// <param name="d">Array of doubles</param>
        public Vector(double[] d) : base(d.Length, 1)
        {
            // The vector is a single-column matrix, so element i is stored at row i, column 0; a
            // null array throws before this loop is reached, and an empty array gives dimension
            // zero.
            for (int i = 0; i < d.Length; i++)
            {
                this[i] = d[i];
            }
        }

        /// <summary>
        /// Clone this vector.
        /// </summary>
        /// <returns>The cloned vector.</returns>
        public override object Clone()
        {
            Vector m = new Vector(Dimension);
            // Elements are copied one by one, so the clone shares no storage with this vector and
            // later writes to either side stay separate.
            for (int i = 0; i < Dimension; i++)
                m[i] = this[i];

            return m;
        }
        /// <summary>
        /// Accessor for a value at a certain row.
        /// </summary>
        public double this[int row]
        {
            get
            {
                return this[row, 0];
            }
            set
            {
                this[row, 0] = value;
            }
        }

        /// <summary>
        /// The dimension of the vector, which is the number of rows.
        /// </summary>
        public int Dimension { get { return Rows; } }

        /// <summary>
        /// Subtraction operator for vectors.
        /// </summary>
        /// <param name="v1">Vector to subtract from</param>
        /// <param name="v2">Vector to subtract with</param>
        public static Vector operator -(Vector v1, Vector v2)
        {
            // Subtraction is built from scalar multiplication and addition, so the dimension
            // checks are those of the matrix addition; for example (3, 5) - (1, 2) is (3, 5) +
            // (-1, -2) = (1, 3).
            return v1 + -1.0 * v2;
        }

        /// <summary>
        /// Dot product of two vectors.
        /// </summary>
        /// <param name="v1">Vector to project upon</param>
        /// <param name="v2">Vector to project</param>
        /// <returns>Dot product</returns>
        public static double operator *(Vector v1, Vector v2)
        {
            // The 1 x n by n x 1 product is a 1 x 1 matrix whose only entry is the dot product;
            // for example (1, 2) with (3, 4) gives 1*3 + 2*4 = 11.
            return (double)(v1.Transposed * (Matrix)v2).Get(0, 0);
        }

        /// <summary>
        /// Kronecker matrix product of two vectors.
        /// </summary>
        /// <param name="v1">Vector 1 of the Kronecker product</param>
        /// <param name="v2">Vector 2 of the Kronecker product</param>
        /// <returns>Product vector</returns>
        public static Matrix operator %(Vector v1, Vector v2)
        {
            // An n x 1 column times a 1 x m row gives an n x m matrix; vectors of dimension 2 and
            // 3 give a 2 x 3 result.
            return v1 * v2.Transposed;
        }

        /// <summary>
        /// Vector * scalar operator.
        /// </summary>
        /// <param name="d">Scalar</param>
        /// <param name="v">Vector</param>
        /// <returns>Product vector</returns>
        public static Vector operator *(double d, Vector v)
        {
            return v * d;
        }

        /// <summary>
        /// Vector * scalar operator.
        /// </summary>
        public static Vector operator *(Vector v, double d)
        {
            return ToVector((Matrix)v * d);
        }

        /// <summary>
        /// Sum of two vectors of the same dimension.
        /// </summary>
        public static Vector operator +(Vector v1, Vector v2)
        {
            return ToVector((Matrix)v1 + v2);
        }

        /// <summary>
        /// Copies the single-column matrix that a matrix operation gives into a new Vector.
        /// </summary>
        private static Vector ToVector(Matrix m)
        {
            Vector v = new Vector(m.Rows);
            for (int i = 0; i < m.Rows; i++)
            {
                v[i] = m.Get(i, 0);
            }
            return v;
        }

        /// <summary>
        /// Matrix * vector operator.
        /// </summary>
        /// <param name="m">Matrix</param>
        /// <param name="v">Vector</param>
        /// <returns>Product vector</returns>
        public static Vector operator *(Matrix m, Vector v)
        {
            // The product is computed as a general matrix and then copied into a new Vector, so
            // the result always has the Vector type and its row count is that of m.
            Matrix mm = m * (Matrix)v;
            Vector mv = new Vector(mm.Rows);
            for (int i = 0; i < mm.Rows; i++)
            {
                mv[i] = mm.Get(i, 0);
            }
            return mv;
        }
    }
}
