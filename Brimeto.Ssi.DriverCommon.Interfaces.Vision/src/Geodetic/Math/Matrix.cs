using System;


namespace Brimeto.Geodetic.Math
{
   
    /// <summary>
    /// Represents a Matrix object. A Matrix is a rectangular series of elements in Rows and Columns. It currently is only implemented for doubles
    /// Matrices are used for mathematical computations, typically using least squares approximations to fit a complex set of measurment data
    /// with perfect measurement mathematical formula.
    /// 
    /// Thread safety: matrix locking is left up to the user. Because matrices are usually intermediate calculations for a
    /// larger goal, understanding the thread safety between different aspects of the calculations (for instance, if matrix
    /// A is being read on the multiple threads, the mutex needed could change depending on whether matrix A is going to be 
    /// modified on queued events on those threads)
    /// 
    /// </summary>
    public abstract class Matrix
    {
        /// <summary>
        /// Indicates the number of Rows in the Matrix
        /// </summary>
        public abstract int Rows { get; }

        /// <summary>
        /// Indicates the number of Columns in the Matrix
        /// </summary>
        public abstract int Columns { get; }

        /// <summary>
        /// Gets the matrix number value at the specified index position.
        /// </summary>
        /// <param name="row">The row coordinate.</param>
        /// <param name="column">The column element.</param>
        /// <returns></returns>
        public abstract double Get(int row, int column);





        /// <summary>
        /// utility for multiplying two matrices and returning the result. The dimensions of the first matrix must be the same
        /// as the number of rows of the second matrix.
        /// </summary>
        public static Matrix operator *(Matrix m1, Matrix m2)
        {
            // Inner dimensions must agree: an r×n matrix times an n×c matrix gives an r×c result.
            if (m1.Columns != m2.Rows)
            {
                throw new System.ArgumentException();
            }

            System.Int32 rows = m1.Rows;
            System.Int32 columns = m2.Columns;
            // A new matrix starts filled with NaN, so each cell has to be zeroed before it is
            // accumulated.
            RectangularMatrix mx = new RectangularMatrix(rows, columns);
            for (System.Int32 ro = 0; ro < rows; ro++)
            {
                for (System.Int32 c = 0; c < columns; c++)
                {
                    mx[ro, c] = 0;
                    for (System.Int32 s = 0; s < m1.Columns; s++)
                    {
                        // Accumulates the dot product of row ro of m1 and column c of m2. A NaN
                        // element in either input spreads into the cell.
                        mx[ro, c] = mx[ro, c] + (m1.Get(ro, s) * m2.Get(s, c));
                    }
                }
            }
            return mx;
        }

        /// <summary>
        /// utility for adding two matrices and returning the result, which is a matrix with
        /// the rows and columns of each matrix added element by element.
        /// </summary>
        public static Matrix operator +(Matrix m1, Matrix m2)
        {
            // Both operands must have exactly the same shape. The result is a new matrix, so
            // neither operand is modified.
            if ((m1.Rows != m2.Rows) || (m1.Columns != m2.Columns))
            {
                throw new System.ArgumentException();
            }
            // Copying m1 first means only m2 has to be added element by element.
            RectangularMatrix mx = RectangularMatrix.Copy(m1);
            for (int r = 0; r < m1.Rows; r++)
            {
                for (int c = 0; c < m1.Columns; c++)
                {
                    mx[r, c] = mx[r, c] + m2.Get(r, c);
                }
            }
            return mx;
        }

        /// <summary>
        /// utility for subtracting one matrix from another, which is added up as product with minus 1.
        /// </summary>
        public static Matrix operator -(Matrix m1, Matrix m2)
        {
            // Subtraction is built on the scalar and addition operators, so it raises the same
            // shape exception as addition.
            return m1 + (-1 * m2);
        }

        /// <summary>
        /// utility for multiply a matrix by a scalar and returning the result, which is a matrix with 
        /// all elements multiplied by the scalar
        /// </summary>
        public static Matrix operator *(Matrix m, double d)
        {
            // Scaling works on a copy, so the matrix passed in stays unchanged.
            RectangularMatrix mx = RectangularMatrix.Copy(m);
            for (System.Int32 r = 0; r < m.Rows; r++)
            {
                for (System.Int32 c = 0; c < m.Columns; c++)
                {
                    mx[r, c] = mx[r, c] * d;
                }
            }
            return mx;
        }

        /// <summary>
        /// utility for multiply a matrix by a scalar and returning the result, which is a matrix with 
        /// all elements multiplied by the scalar.
        /// </summary>
        public static Matrix operator *(double d, Matrix m)
        {
            // Scalar multiplication commutes, so this operator reuses the matrix-first form.
            return m * d;
        }

        /// <summary>
        /// gets the transposed version of this Matrix Object. Transposition is row to column and column to row.
        /// 
        /// Thread safety: No locking required
        /// </summary>
        public Matrix Transposed
        {
            get
            {
                // The result swaps the dimensions: a 2×3 matrix gives a 3×2 matrix. It is built
                // fresh on every access.
                RectangularMatrix rxc = new RectangularMatrix(Columns, Rows);
                for (System.Int32 r = 0; r < Rows; r++)
                {
                    for (System.Int32 c = 0; c < Columns; c++)
                    {
                        rxc[c, r] = Get(r, c);
                    }
                }
                return rxc;
            }
        }





        /// <summary>
        /// object.Clone() returns a duplicate of the existing object.
        /// </summary>
        /// <returns></returns>
        public abstract object Clone();
    } //Matrix class
} // namespace
