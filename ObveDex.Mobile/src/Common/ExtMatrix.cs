/*
 * Stores a dense matrix of doubles in a two-dimensional array and offers element access,
 * sequential filling, transpose, multiplication and inversion. Each operation builds a new array
 * and wraps it in a new ExtMatrix through the protected constructor, leaving the source matrix
 * unchanged. Invert and Multiply return null when the dimensions do not allow the operation.
 * PushValue writes through a cursor held in PushM and PushN, so successive calls continue where
 * the last one stopped.
 */
using System;
using System.Linq;

namespace ObveDex.Mobile.Common
{
    public class ExtMatrix
    {
        /// <summary>
        /// Invert treats any value with magnitude below 1e-20 as zero, which keeps it from dividing
        /// by such a pivot.
        /// </summary>
        static readonly double ESPL = 1e-20;
        static Func<double, bool> FZERO = x => (x < ESPL) && (x > -ESPL);

        double[,] m_Mtrx = null;
        public int M { get; protected set; }
        public int N { get; protected set; }
        /// <summary>
        /// Row and column of the next cell PushValue fills. The cursor is public so a caller can
        /// reposition or reset it.
        /// </summary>
        public int PushM { get; set; }
        public int PushN { get; set; }

        public ExtMatrix(int m, int n)
        {
            this.M = m;
            this.N = n;
            this.m_Mtrx = new double[m, n];
        }

        /// <summary>
        /// Keeps the given array itself rather than a copy. Transpose, Invert and Multiply pass in
        /// arrays they have just created.
        /// </summary>
        protected ExtMatrix(double[,] mtrx)
        {
            this.M = mtrx.GetLength(0);
            this.N = mtrx.GetLength(1);
            this.m_Mtrx = mtrx;
        }

        public void SetValue(int m, int n, double val)
        {
            m_Mtrx[m, n] = val;
        }

        /// <summary>
        /// Fills cells row by row from the cursor and wraps around. On a 2×3 matrix starting at
        /// (0,0), the values 1,2,3,4 go to (0,0),(0,1),(0,2),(1,0), leaving the cursor at (1,1).
        /// After the sixth cell the cursor returns to (0,0), and later values overwrite earlier
        /// ones.
        /// </summary>
        public void PushValue(params double[] vals)
        {
            foreach (var val in vals)
            {
                m_Mtrx[PushM, PushN] = val;
                PushN++;
                if (PushN > (N - 1)) { PushN = 0; PushM++; if ((PushM) > (M - 1)) { PushM = 0; } }
            }
        }

        public double GetValue(int m, int n)
        {
            return m_Mtrx[m, n];
        }

        public ExtMatrix Transpose()
        {
            var mA = new double[N, M];

            for (int i = 0; i < M; i++)
            {
                for (int j = 0; j < N; j++)
                {
                    mA[j, i] = m_Mtrx[i, j];
                }
            }

            return new ExtMatrix(mA);
        }

        /// <summary>
        /// Inverts with the sweep form of Gauss-Jordan elimination on a copy, without swapping
        /// rows. Each step writes the inverse entries into the pivot column as it is cleared, so no
        /// augmented matrix is needed. For [[2,0],[0,4]] the steps give 1/2 and 1/4 on the
        /// diagonal, and a 1×1 [[4]] becomes [[0.25]].
        /// </summary>
        public ExtMatrix Invert()
        {
            if (M != N) { return null; }

            var mA = CopyMatrix();

            //SWEEP
            {
                double pivot, coeff;
                for (int m = 0; m < N; m++)     // from top line to bottom one
                {
                    pivot = mA[m, m];
                    if (FZERO(pivot))
                    {
                        // A pivot counted as zero leaves 0 on the diagonal, and its row is not
                        // scaled.
                        mA[m, m] = 0.0;
                    }
                    else for (int n = 0; n < N; n++)
                        {
                            mA[m, n] = n != m ? mA[m, n] / pivot : 1 / pivot;
                        }

                    for (int line = 0; line < N; line++) // for mtrx pivot is m, line0 is m
                    {
                        if (line != m)
                        {
                            coeff = mA[line, m];
                            for (int pos = 0; pos < N; pos++)     // for line0 pos is m for mtrx
                            {
                                if (pos != m)
                                {
                                    mA[line, pos] -= mA[m, pos] * coeff;
                                }
                                else
                                {
                                    // Column m of every other row becomes -coeff/pivot, the
                                    // inverse's entry for this step, or 0 when the pivot counted
                                    // as zero.
                                    mA[line, pos] = FZERO(pivot) ? 0.0 : (-coeff / pivot);
                                }
                            }
                        }
                    }
                }
            }

            return new ExtMatrix(mA);
        }

        /// <summary>
        /// Computes the ordinary product this × mtrx. An M×N matrix times an N×P one gives M×P, and
        /// each cell is the sum over k of row m times column n. A mismatch between N and mtrx.M
        /// returns null.
        /// </summary>
        public ExtMatrix Multiply(ExtMatrix mtrx)
        {
            if (N != mtrx.M) { return null; }

            var mA = new double[M, mtrx.N];
            {
                double val;
                for (int m = 0; m < M; m++)
                {
                    for (int n = 0; n < mtrx.N; n++)
                    {
                        val = 0;
                        for (int k = 0; k < N; k++)
                        {
                            val += m_Mtrx[m, k] * mtrx.GetValue(k, n);
                        }
                        mA[m, n] = val;
                    }
                }
            }

            return new ExtMatrix(mA);
        }

        /// <summary>
        /// Returns a new M×N array with the same values, so changes to it do not reach this matrix.
        /// Invert works on such a copy.
        /// </summary>
        public double[,] CopyMatrix()
        {
            var mA = new double[M, N];
            for (int m = 0; m < M; m++)
            {
                for (int n = 0; n < N; n++)
                {
                    mA[m, n] = m_Mtrx[m, n];
                }
            }
            return mA;
        }
    }
}
