using System;

namespace Brimeto.Geodetic.Math
{
    /// <summary>
    /// A dense double-array implementation of Matrix. Its dimensions are fixed at construction and
    /// are at least 1×1.
    /// </summary>
    public class RectangularMatrix : Matrix
    {
        private double[,] m;

        /// <summary>
        /// Leaves the storage null. Rows, Columns and element access throw until a derived class
        /// provides the storage.
        /// </summary>
        protected RectangularMatrix()
        {
            m = null;
        }

        /// <summary>
        /// Zero or negative sizes are rejected, so every public instance has at least one element.
        /// </summary>
        public RectangularMatrix(int rows, int columns)
        {
            // rows + columns(1..*)
            if ((rows < 1) || (columns < 1))
            {
                throw new System.ArgumentException();
            }

            // Create the matrix storage.
            m = new double[rows, columns];

            // Initially the matrix contains NaNs everywhere.
            // In other words, there is no data in this matrix.
            SetAllElementsTo(double.NaN);
        }

        /// <summary>
        /// if the number of rows or columns in the from matrix is less than 1, an exception is thrown.
        /// 
        /// Thread safety: if 'from' may be accessed or modified on multiple threads, the caller must
        /// surround the constructor call with reader and writer locks, respectively.  Assuming there is no reference
        /// to the 'from' matrix, the resulting matrix is thread-safe.
        /// 
        /// </summary>
        static public RectangularMatrix Copy(Matrix from)
        {
            // Checked here so that a badly sized source fails before any allocation.
            if ((from.Rows < 1) || (from.Columns < 1))
            {
                throw new System.ArgumentException();
            }

            System.Int32 rows = from.Rows;
            System.Int32 columns = from.Columns;
            RectangularMatrix rxc = new RectangularMatrix(from.Rows, from.Columns);
            for (System.Int32 r = 0; r < rows; r++)
            {
                for (System.Int32 c = 0; c < columns; c++)
                {
                    rxc[r, c] = from.Get(r, c);
                }
            }
            return rxc;
        }

        /// <summary>
        /// gets the number of rows in the Matrix for the Matrix object.
        /// 
        /// Thread safety: No locking required
        /// </summary>
        public override int Rows
        {
            get { return m.GetLength(0); }
        }

        /// <summary>
        /// gets the number of Columns for the Matrix object.
        /// 
        /// Thread safety: no locking requied
        /// </summary>
        public override int Columns
        {
            get { return m.GetLength(1); }
        }


        /// <summary>
        /// gets the value of the Matrix at the row/column specified.
        /// 
        /// Thread safety: no locking required
        /// </summary>
        public override double Get(int row, int column)
        {
            // Goes through the indexer so that out-of-range access throws IndexOutOfRangeException
            // consistently.
            return this[row, column];
        }

        /// <summary>
        /// provides access to the values collection within the Matrix for reading and writing
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                // Only if the row and column are not in the rows and columns of the matrix.
                if (row < 0 || row >= Rows || column < 0 || column >= Columns)
                {
                    throw new System.IndexOutOfRangeException();
                }

                // Return the value.
                return m[row, column];
            }
            set
            {
                // Only if the row and column are not in the rows and columns of the matrix.
                if (row < 0 || row >= Rows || column < 0 || column >= Columns)
                {
                    throw new System.IndexOutOfRangeException();
                }
                m[row, column] = value;
            }
        }

        /// <summary>
        /// Sets every element through the bounds-checked indexer. The constructor uses it to fill
        /// new storage with NaN.
        /// </summary>
        public void SetAllElementsTo(double d)
        {
            for (int i = 0; i < Rows; i++)
            {
                for (int j = 0; j < Columns; j++)
                {
                    this[i, j] = d;
                }
            }
        }

        /// <summary>
        /// Returns an independent deep copy whose storage is not shared with this matrix.
        /// </summary>
        public override object Clone()
        {
            return Copy(this);
        }
    }
}
