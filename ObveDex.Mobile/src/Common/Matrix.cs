/*
 * Matrix stores a dense two-dimensional double array and offers addition, subtraction, matrix and
 * scalar products, transpose, identity and inversion. Inverse copies its input, factors the copy
 * with ludcmp and solves against the identity with lubksb. It then refines the answer for up to
 * five passes by solving for the residual and subtracting it, stopping early when mtxjdg reports
 * convergence. The pivot index array filled by ludcmp is read by lubksb, so both must work from
 * the same decomposition. Non-square inputs to Inverse and UnitMatrix throw ArgumentException.
 */
using System;

namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// 行列
	/// </summary>
	public class Matrix
	{
		// --- 計算関連の定数
		private const double TINY = 1.0E-20;
		/// <summary>
		/// Double-precision machine epsilon; mtxjdg treats a refinement step as converged once
		/// every correction entry is within it.
		/// </summary>
		private const double MAC_EPS = 2.220446049250313E-16;

		private const int PARAM_ERROR = -1;

		// --- 行列の情報
		private double[,] m_matrix;
		// ------------
		private int m_Col;
		/// <summary>
		/// Col holds the first array dimension and Row the second, so Col counts rows and Row
		/// counts columns.
		/// </summary>
		private int m_Row;

		/// <summary>
		///  行列の行数を取得します
		/// </summary>
		public int Col
		{
			get { return m_Col; }
		}

		/// <summary>
		///  行列の列数を取得します
		/// </summary>
		public int Row
		{
			get { return m_Row; }
		}

		/// <summary>
		/// 行列のサイズ
		/// </summary>
		/// <param name="ColN">列</param>
		/// <param name="RowN">行</param>
		/// <returns>行列のサイズ</returns>
		public double this[int ColN, int RowN]
		{
			get
			{
				if (ColN > m_Col || RowN > m_Row) throw new IndexOutOfRangeException();
				return m_matrix[ColN, RowN];
			}
			set
			{
				if (ColN > m_Col || RowN > m_Row) throw new IndexOutOfRangeException();
				m_matrix[ColN, RowN] = value;
			}
		}

		/// <summary>
		///  行列の代入（double型）
		/// </summary>
		/// <param name="matrixD">double型行列</param>
		public Matrix(double[,] matrixD)
		{
			m_matrix = new double[matrixD.GetLength(0), matrixD.GetLength(1)];
			for (int i = 0; i < matrixD.GetLength(0); i++)
			{
				for (int j = 0; j < matrixD.GetLength(1); j++)
				{
					m_matrix[i, j] = matrixD[i, j];
				}
			}
			m_Col = matrixD.GetLength(0);
			m_Row = matrixD.GetLength(1);
		}

		/// <summary>
		/// 行列の代入（Matrix型に対応
		/// </summary>
		/// <param name="matrixD">Matrix型行列</param>
		public Matrix(Matrix matrixD)
		{
			m_matrix = new double[matrixD.Col, matrixD.Row];
			for (int i = 0; i < matrixD.Col; i++)
			{
				for (int j = 0; j < matrixD.Row; j++)
				{
					m_matrix[i, j] = matrixD[i, j];
				}
			}
			m_Col = matrixD.Col;
			m_Row = matrixD.Row;
		}

		/// <summary>
		/// 正方行列の作成
		/// </summary>
		/// <param name="N"></param>
		public Matrix(int N)
		{
			m_matrix = new double[N, N];
			for (int i = 0; i < N; i++)
			{
				for (int j = 0; j < N; j++)
				{
					m_matrix[i, j] = 0;
				}
			}
			m_Col = m_Row = N;
		}

		/// <summary>
		/// 長方行列の作成
		/// </summary>
		/// <param name="N"></param>
		public Matrix(int ColN, int RowN)
		{
			m_matrix = new double[ColN, RowN];
			for (int i = 0; i < ColN; i++)
			{
				for (int j = 0; j < RowN; j++)
				{
					m_matrix[i, j] = 0;
				}
			}
			m_Col = ColN;
			m_Row = RowN;
		}

		/// <summary>
		/// 列行列の作成
		/// </summary>
		/// <param name="N"></param>
		public Matrix(double[] A)
		{
			int ColN = A.Length;
			m_matrix = new double[ColN, 1];
			for (int i = 0; i < ColN; i++)
			{
				m_matrix[i, 0] = A[i];
			}
			m_Col = ColN;
			m_Row = 1;
		}

		/// <summary>
		/// 行列の乗法の作成
		/// </summary>
		/// <param name="A">掲け元行列</param>
		/// <param name="B">掲け先行列</param>
		/// <returns>積の行列</returns>
		public static Matrix operator *(Matrix A, Matrix B)
		{
			// Needs A.Row == B.Col and gives an A.Col × B.Row result, so a 2×3 times a 3×1 gives a
			// 2×1. Zero factors are skipped, which leaves each sum unchanged.
			Matrix MatrixAns = new Matrix(A.Col, B.Row);
			if (A.Row != B.Col)
			{
				throw new ArgumentException();
			}

			for (int i = 0; i < A.Col; i++)
			{
				for (int j = 0; j < B.Row; j++)
				{
					MatrixAns[i, j] = 0;
					for (int k = 0; k < A.Row; k++)
					{
						if (A[i, k] != 0 && B[k, j] != 0)
							MatrixAns[i, j] += A[i, k] * B[k, j];
					}
				}
			}
			return MatrixAns;
		}

		/// <summary>
		/// 行列の加法の作成
		/// </summary>
		/// <param name="A">行列A</param>
		/// <param name="B">行列B</param>
		/// <returns>和の行列</returns>
		public static Matrix operator +(Matrix A, Matrix B)
		{
			if (A.Col != B.Col || A.Row != B.Row)
			{
				throw new ArgumentException();
			}

			Matrix MatrixAns = new Matrix(A.Col, B.Row);

			for (int i = 0; i < A.Col; i++)
			{
				for (int j = 0; j < A.Row; j++)
				{
					MatrixAns[i, j] = A[i, j] + B[i, j];
				}
			}
			return MatrixAns;
		}

		/// <summary>
		/// 行列の減算の作成
		/// </summary>
		/// <param name="A">行列A</param>
		/// <param name="B">行列B</param>
		/// <returns>差の行列</returns>
		public static Matrix operator -(Matrix A, Matrix B)
		{
			if (A.Col != B.Col || A.Row != B.Row)
			{
				throw new ArgumentException();
			}

			Matrix MatrixAns = new Matrix(A.Col, A.Row);

			for (int i = 0; i < A.Col; i++)
			{
				for (int j = 0; j < A.Row; j++)
				{
					MatrixAns[i, j] = A[i, j] - B[i, j];
				}
			}
			return MatrixAns;
		}

		/// <summary>
		/// 行列の転置の作成
		/// </summary>
		/// <param name="A">行列A</param>
		/// <returns>転置の行列</returns>
		public static Matrix Transport(Matrix A)
		{
			Matrix MatrixAns = new Matrix(A.Row, A.Col);

			for (int i = 0; i < A.Col; i++)
			{
				for (int j = 0; j < A.Row; j++)
				{
					MatrixAns[j, i] = A[i, j];
				}
			}
			return MatrixAns;
		}

		/// <summary>
		///	単位行列の生成
		/// </summary>
		/// <param name="A">行列A</param>
		/// <returns>単位行列の行列</returns>
		public static Matrix UnitMatrix(Matrix A)
		{
			int Col = A.Col;
			int Row = A.Row;
			if (Col != Row)
			{
				throw new ArgumentException();
			}
			else
				return UnitMatrix(Col);
		}

		/// <summary>
		///	単位行列の生成
		/// </summary>
		/// <param name="n">次数</param>
		/// <returns>単位行列の行列</returns>
		public static Matrix UnitMatrix(int n)
		{
			Matrix MatrixAns = new Matrix(n, n);

			for (int i = 0; i < n; i++)
			{
				for (int j = 0; j < n; j++)
				{
					MatrixAns[i, j] = i == j ? 1 : 0;
				}
			}
			return MatrixAns;
		}

		/// <summary>
		///	スカラ積の演算子
		/// </summary>
		/// <param name="A">行列A</param>
		/// <param name="k">乗数</param>
		/// <returns>積の行列</returns>
		public static Matrix operator *(Matrix A, double k)
		{
			Matrix MatrixAns = new Matrix(A.Col, A.Row);

			for (int i = 0; i < A.Col; i++)
			{
				for (int j = 0; j < A.Row; j++)
				{
					MatrixAns[i, j] = k * A[i, j];
				}
			}
			return MatrixAns;
		}

		/// <summary>
		///	正方行列の逆行列
		/// </summary>
		/// <param name="A">行列A</param>
		/// <returns>逆行列</returns>
		public static Matrix Inverse(Matrix A)
		{
			int Col = A.Col;
			int Row = A.Row;
			if (Col != Row)
			{
				throw new ArgumentException();
			}
			int N = Col;
			// index records the row chosen as pivot for each column; ludcmp fills it and lubksb
			// replays the same swaps.
			int[] index = new int[N];

			double d = 1;

			// Decomposition runs on this copy, so A stays the caller's original matrix for the
			// residual below.
			Matrix LU = new Matrix(A);
			Matrix E = new Matrix(N);

			E = UnitMatrix(N);
			// Rs starts as the identity; lubksb overwrites it in place with the solved columns,
			// giving the first estimate of the inverse.
			Matrix Rs = new Matrix(E);

			// LU分解
			LU = ludcmp(LU, index, d);

			// もし最初に失敗した場合の処理
			if ((Distance)LU[0, 0] == Distance.DataEmpty)
			{
				// A zero row makes ludcmp fill the copy with Distance's empty marker; that filled
				// matrix is returned in place of an inverse.
				return LU;
			}

			lubksb(LU, Rs, index);

			// 最大5回反復計算
			for (int i = 0; i < 5; i++)
			{
				Matrix b = new Matrix(N);
				// Each pass forms the residual A·Rs − I, solves LU·x = residual for the error in
				// Rs, and subtracts it; for an exact inverse the residual is zero and Rs stays
				// unchanged.
				b = A * Rs;
				b = b - E;
				lubksb(LU, b, index);
				Rs = Rs - b;

				//'もし収束したら、ループから抜ける
				if (mtxjdg(b))
				{
					// Stops once every entry of the correction is within machine epsilon;
					// otherwise the loop ends after five passes.
					break;
				}
			}

			// Assigning A only rebinds the local parameter; the caller's matrix is untouched.
			A = LU;
			E = Rs;
			return E;
		}

		/// <summary>
		/// ＬＵ分解
		/// </summary>
		/// <param name="A">行列Ａ</param>
		/// <param name="index"></param>
		/// <param name="d"></param>
		/// <returns>LU分解結果</returns>

		static private Matrix ludcmp(Matrix A, int[] index, double d)
		{
			// Crout-style decomposition with scaled partial pivoting, done in place on A.
			// Afterwards the strict lower part holds L with an implied unit diagonal and the upper
			// part holds U, and a copy is returned.
			int N = A.Col;
			int Col = A.Col;
			int Row = A.Row;

			// 長方行列のチェックー
			if (Col != Row)
			{
				throw new ArgumentException();
			}
			Matrix LU = new Matrix(N, N);
			int I = 0;
			double big, tmp1, tmp2, dum;
			double[] vv = new double[N];

			d = 1;

			// 行列の正規化
			for (int i = 0; i < N; i++)
			{
				// vv holds 1 / (largest absolute entry) for each row, so pivots are compared
				// relative to their row's scale: row [2, −8] gives 0.125.
				big = 0;
				for (int j = 0; j < N; j++)
				{
					tmp1 = Math.Abs(A[i, j]);
					if (tmp1 > big) big = tmp1;
				}
				// 行列Ａに異常値の場合の強制終了処理
				if (big == 0)
				{
					// An all-zero row leaves no usable pivot; the whole of A is overwritten with
					// the empty marker, which Inverse tests at [0, 0].
					for (int x = 0; x < N; x++)
					{
						for (int q = 0; q < N; q++)
						{
							A[x, q] = (double)Distance.DataEmpty;
						}
					}
					return A;
				}
				else
					vv[i] = 1.0 / big;

			}

			for (int j = 0; j < N; j++)
			{
				// 上三角生成
				for (int i = 0; i < j; i++)
				{
					// For rows above the diagonal: U[i, j] = a[i, j] − Σ L[i, k]·U[k, j] over k <
					// i.
					tmp1 = A[i, j];
					for (int k = 0; k < i; k++)
					{
						tmp1 = tmp1 - A[i, k] * A[k, j];
					}
					A[i, j] = tmp1;
				}

				// 下三角生成
				big = 0;
				for (int i = j; i < N; i++)
				{
					// From the diagonal down the same sum is subtracted, and the row with the
					// largest scaled result becomes the pivot; because of >=, ties go to the later
					// row.
					tmp2 = A[i, j];
					for (int k = 0; k < j; k++)
					{
						tmp2 = tmp2 - A[i, k] * A[k, j];
						A[i, j] = tmp2;
					}

					dum = vv[i] * Math.Abs(tmp2);
					if (dum >= big)
					{
						big = dum;
						I = i;
					}
				}
				if (j != I)
				{
					// 行交換
					for (int k = 0; k < N; k++)
					{
						// Whole rows are swapped, including L entries already computed; vv[I]
						// takes vv[j] only, because rows at or above j are not scanned again.
						dum = A[I, k];
						A[I, k] = A[j, k];
						A[j, k] = dum;
					}
					d = -d;
					vv[I] = vv[j];
				}

				index[j] = I;

				if (A[j, j] == 0)
				{
					// A zero pivot is replaced by TINY so the division below proceeds; a singular
					// matrix then yields very large entries instead of an exception.
					A[j, j] = TINY;
				}


				if (j != N)
				{
					dum = 1.0 / (A[j, j]);
					for (int i = j + 1; i < N; i++)
					{
						A[i, j] = A[i, j] * dum;
					}
				}
			}

			for (int i = 0; i < N; i++)
			{
				for (int j = 0; j < N; j++)
				{
					LU[i, j] = A[i, j];
				}
			}
			return LU;
		}

		/// <summary>
		/// 前進・後退代入
		/// </summary>
		/// <param name="A">行列Ａ</param>
		/// <param name="B">行列Ｂ</param>
		/// <param name="index"></param>
		static private void lubksb(Matrix A, Matrix B, int[] index)
		{
			// 長方行列（正方行列じゃない）の場合
			if (A.Col != A.Row)
			{
				throw new ArgumentException();
			}

			// Solves A·x = b in place for each column of B, using the LU factors and pivot order
			// from ludcmp; it runs over N columns, so B must be at least N×N.
			int N1 = A.Col;
			int i;
			int ii = 0;
			int j, k, N2;
			double Summ = 0;

			for (k = 0; k < N1; k++)
			{
				i = 0;
				ii = 0;
				while (i < N1)
				{
					// Forward substitution applies the pivot swap recorded for step i as it goes;
					// ii is one past the first nonzero entry, so leading zeros skip the inner sum.
					N2 = index[i];
					Summ = B[N2, k];
					B[N2, k] = B[i, k];
					if (ii != 0)
					{
						for (j = ii - 1; j <= (i - 1); j++)
						{
							Summ = Summ - A[i, j] * B[j, k];
						}
					}
					else if (Summ != 0)
					{
						ii = i + 1;
					}
					B[i, k] = Summ;
					++i;
				}

				// Back substitution runs from the last row upward and divides by U's diagonal.
				for (i = N1 - 1; i >= 0; --i)
				{
					Summ = B[i, k];
					for (j = i + 1; j < N1; ++j)
					{
						Summ = Summ - A[i, j] * B[j, k];
					}
					B[i, k] = (Summ / A[i, i]);
				}
			}
		}

		/// <summary>
		/// 収束判定
		/// </summary>
		/// <param name="R">行列Ｒ</param>
		/// <returns>True&False</returns>
		static private bool mtxjdg(Matrix R)
		{
			// True only if every entry of the N×N block has magnitude at most MAC_EPS; R.Col is
			// used for both dimensions.
			int N = R.Col;
			for (int i = 0; i < N; i++)
			{
				for (int j = 0; j < N; j++)
				{
					if (Math.Abs(R[i, j]) > MAC_EPS)
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
