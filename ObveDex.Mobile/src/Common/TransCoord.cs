/*
 * Turns raw N/E/H positions into site coordinates, using known points that pair an observed
 * position (Obs) with a known position (Kwn). SetTransSetting picks one XY method and one H method
 * as integer codes and stores the checked known points. Calculate then sends each point through
 * ConvertXY and ConvertH, which dispatch on those codes. Most methods refit their parameters from
 * the stored points on every call, by least squares over the normal equations (AᵀA)⁻¹AᵀB. Helmert
 * is the exception: it keeps its fitted parameters in the public properties. The instance is a
 * lazily created singleton, and the known-point list is static, so every caller shares one
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.App;
namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 座標変換計算
    /// </summary>
    public class TransCoord
    {
        #region "enum"
        /// <summary>
        /// 各座標の変換方式
        /// </summary>
        public enum ConverType { XYHConvert, XYConvert, HConvert, None, AFFIN = XYHConvert, CULCBASE = HConvert };
        #endregion

        #region "定数"
        // 変換方式
        private const int XY_NOT_CNV     = 0;
        /// <summary>
        /// Codes for m_CnvXY, dispatched by ConvertXY. Any value not listed, including XY_NOT_CNV,
        /// returns the input unchanged.
        /// </summary>
        private const int XY_HELMERT     = 1;
        private const int XY_AFFINE      = 2;
        private const int XY_OMOHOKAN    = 3;
        private const int XY_BILINEAR    = 4;
        private const int XY_PARALLEL    = 5;
        /// <summary>
        /// Codes for m_CnvH, dispatched by ConvertH. As with XY, an unlisted code leaves the height
        /// unchanged.
        /// </summary>
        private const int H_NOT_CNV      = 0;
        private const int H_ONESHIFT     = 1;
        private const int H_AVESHIFT     = 2;
        private const int H_OMOHOKAN     = 3;
        private const int H_BILINEAR     = 4;
        private const int H_SLANTPRE     = 5;
        #endregion

        #region "変数定義"
        // 変換方式
        private int m_CnvXY;
        /// <summary>
        /// Both fields start at 0, so a fresh instance converts nothing until SetTransSetting runs.
        /// </summary>
        private int m_CnvH;
        
        static readonly private double ESPL = 1e-20;
        /// <summary>
        /// Treats any value strictly between -1e-20 and 1e-20 as zero. The distance and pivot tests
        /// below use it to avoid dividing by zero.
        /// </summary>
        static private Func<double, bool> FZERO = (double x) => { return (x < ESPL && x > -ESPL); };
        /// <summary>
        /// Static, so all instances share it. Its contents are replaced whole by SetTransSetting
        /// and never edited in place here.
        /// </summary>
        static private List<KnownCoord> m_KnownCoords = new List<KnownCoord>();
        #endregion

        #region "プロパティ "
        /// <summary>
        /// True once SetTransSetting has stored at least one checked point. ClearTransSetting does
        /// not empty the list, so this stays true after a clear.
        /// </summary>
        public bool IsValidSet { get { return (m_KnownCoords.Count != 0); } }
        /// <summary>
        /// These hold only the Helmert fit written by CalcParameterHelmert, and OffsetZ written by
        /// CalcParamterOneShift. NaN means no fit has been made yet.
        /// </summary>
        public double MoveX { get; private set; } = double.NaN;
        public double MoveY { get; private set; } = double.NaN;
        /// <summary>
        /// CosS and SinS are fitted freely, so each carries the scale factor as well as the angle.
        /// </summary>
        public double CosS { get; private set; } = double.NaN;
        public double SinS { get; private set; } = double.NaN;
        public double Rotation { get; private set; } = double.NaN;
        public double OffsetZ { get; private set; } = double.NaN;
        #endregion

        #region "constructor"
        /// <summary>
        /// Private, so GetInstance is the only way to get an object.
        /// </summary>
        private TransCoord() 
        { 
        }

        /// <summary>
        /// Instanceの取得
        /// </summary>
        /// <returns></returns>
        static private TransCoord m_Instance;
        static public TransCoord GetInstance()
        {
            // The instance is created on the first call; every later call returns that same
            // object.
            if (m_Instance == null)
            {
                m_Instance = new TransCoord();
            }
            return m_Instance;
        }
        #endregion

        #region "public methods"
        /// <summary>
        /// 変換方式をセットする
        /// </summary>
        /// <param name="xyConvert"></param>
        /// <param name="hConvert"></param>
        /// <param name="list">有効な設定済みの既知点リスト</param>
        public bool SetTransSetting(int xyConvert, int hConvert, List<KnownCoord> list)
        {
            // A null or empty list leaves the current codes and points untouched and reports
            // false.
            if (list==null)
            {
                return false;
            }

            if (list.Count==0)
            {
                return false;
            }

            m_CnvXY = xyConvert;
            m_CnvH = hConvert;

            // Only points with Checked set are kept. If none are checked the list becomes empty
            // but the method still returns true, and Calculate then passes points through
            // unchanged.
            m_KnownCoords = list.Where(x => x.Checked).ToList();

            return true;
        }

        /// <summary>
        /// 変換方式をクリアする
        /// </summary>
        public void ClearTransSetting()
        {
            // Resets the method codes and the stored Helmert and one-shift parameters. The
            // known-point list stays in place.
            m_CnvXY = XY_NOT_CNV;
            m_CnvH = H_NOT_CNV;
            MoveX = double.NaN;
            MoveY = double.NaN;
            SinS = double.NaN;
            CosS = double.NaN;
            Rotation = double.NaN;
            OffsetZ = double.NaN;
        }


        /// <summary>
        /// 変換方式による座標計算
        /// </summary>
        /// <param name="ix">変換前の座標値X(N)</param>
        /// <param name="iy">変換前の座標値Y(E)</param>
        /// <param name="ih">変換前の座標値Z(H)</param>
        /// <param name="ox">変換後の座標値X(N)</param>
        /// <param name="oy">変換後の座標値Y(E)</param>
        /// <param name="oh">変換後の座標値Z(H)</param>
        public void Calculate(double ix, double iy, double ih, out double ox, out double oy, out double oh)
        {
            // Outputs default to the inputs, so the early return and any method that cannot fit
            // still yield the original point.
            ox = ix;
            oy = iy;
            oh = ih;
            if (m_KnownCoords.Count==0)
            {
                return;
            }


            // 座標変換
            var result = ConvertXY(ix, iy, ih);
            ox = result[0];
            oy = result[1];

            // The height methods interpolate at the original ix, iy, not at the converted XY from
            // the line above.
            oh = ConvertH(ix, iy, ih);
        }

        /// <summary>
        /// 既知点設定画面でのパラメータチェック
        /// </summary>
        /// <param name="xyIndex">XY座標使用時の変換方式</param>
        /// <param name="pointList">チェック対象の既知点リスト</param>
        /// <returns>チェック結果</returns>
        public bool CheckParameter(int xyIndex, List<KnownCoord> pointList)
        {
            // Only Helmert and Affine have a test here. Every other code is accepted as true.
            bool result = true;

            if (xyIndex == XY_HELMERT)
            {
                result = CheckHelmertParameter(pointList);
            }
            else if (xyIndex == XY_AFFINE)
            {
                result = CheckAffineParameter(pointList);
            }
            return result;
        }

        #endregion


        #region "各変換方式の公開"
        /// <summary>
        /// 平面直角座標軸回転メソッド
        /// 変換した座標を返す
        /// </summary>
        /// <param name="ix">x座標</param>
        /// <param name="iy">y座標</param>
        /// <param name="iz">z座標</param>
        /// <returns></returns>
        public double[] CalcHelmert(double ix, double iy, double iz)
        {
            // Refits from the current points on every call and stores the result in the
            // properties. With no XY points the fit is skipped, the old properties stay, and the
            // input is returned.
            if (!CalcParameterHelmert())
            {
                return new double[] { ix, iy, iz };
            }
            return CalcCoordHelmert(ix, iy, iz);
        }

        /// <summary>
        /// Applies the stored Helmert parameters: N' = MoveX + CosS·N − SinS·E and E' = MoveY +
        /// SinS·N + CosS·E. Z passes through.
        /// </summary>
        public double[] CalcCoordHelmert(double ix, double iy, double iz)
        {
            // 座標に対し変換パラメータを適用して座標変換
            if (double.IsNaN(this.MoveX) || double.IsNaN(this.MoveY) || double.IsNaN(this.SinS) || double.IsNaN(this.CosS))
            {
                // Any unset parameter, for example after ClearTransSetting, means no conversion.
                return new double[] { ix, iy, iz };
            }

            var ox = this.MoveX + this.CosS * ix - this.SinS * iy;
            var oy = this.MoveY + this.SinS * ix + this.CosS * iy;
            return new double[] { ox, oy, iz };
        }

        /// <summary>
        /// 既知点から座標変換パラメータを計算する
        /// </summary>
        /// <returns>計算できた場合はtrue</returns>
        public bool CalcParameterHelmert()
        {
            // クエリーの取得
            var query = GetQueryXY();

            // Each point adds two equations, one for N and one for E, against four unknowns:
            // MoveX, MoveY, CosS and SinS.
            var knownCoordNum = query.Count();
            if (knownCoordNum == 0)
            {
                return false;
            }

            // 配列の設定
            var columns = 4;
            var targetCount = knownCoordNum * 2;
            var coordMatrixA = new ExtMatrix(targetCount, columns);
            var coordMatrixB = new ExtMatrix(targetCount, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                // Rows use observed coordinates and targets use known ones, so the fit maps
                // observed onto known. Example: observed (0,0)→known (10,20) and observed
                // (1,0)→known (11,20) give MoveX 10, MoveY 20, CosS 1, SinS 0 and Rotation 0.
                coordMatrixA.PushValue(new double[] { 1, 0, item.Obs.Coordinate.N, -item.Obs.Coordinate.E });
                coordMatrixA.PushValue(new double[] { 0, 1, item.Obs.Coordinate.E, item.Obs.Coordinate.N });

                coordMatrixB.PushValue(new double[] { item.Kwn.Coordinate.N, item.Kwn.Coordinate.E });
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);
            var transposeMulB = transposeA.Multiply(coordMatrixB);
            // Least-squares solution x = (AᵀA)⁻¹·AᵀB, read out as a 4×1 column in the same order
            // as the columns of A.
            var matrixResult = transposeMulA.Invert().Multiply(transposeMulB);

            // 変換パラメータの取得
            this.MoveX = matrixResult.GetValue(0, 0);
            this.MoveY = matrixResult.GetValue(1, 0);
            this.CosS = matrixResult.GetValue(2, 0);
            this.SinS = matrixResult.GetValue(3, 0);
            // Atan2 of the scaled sine and cosine gives the rotation in radians; the scale cancels
            // out.
            this.Rotation = Math.Atan2(SinS, CosS);

            return true;
        }

        /// <summary>
        /// スウィングオフセットを計算する
        /// </summary>
        /// <returns></returns>
        public bool CalcParamterOneShift()
        {
            // Uses the first H point in list order only. Later points have no effect.
            var query = this.GetQueryH();
            if(query.Count() == 0 )
            {
                return false;
            }

            // Cmp.Z is the known height minus the observed height, so adding it to an observed
            // height moves it onto the known system.
            OffsetZ = query.First().Cmp.Z;

            return true;
        }

        /// <summary>
        /// スウィングオフセットを計算する
        /// </summary>
        /// <param name="ih"></param>
        /// <returns></returns>
        public double CalcOneShift(double ih)
        {
            // Uses the stored OffsetZ from CalcParamterOneShift. ConvertH does not call this
            // overload; it uses the three-argument one below, which reads the first point
            // directly.
            if (double.IsNaN(this.OffsetZ))
            {
                return ih;
            }

            return this.OffsetZ + ih;
        }
        #endregion
        #region "各変換方式の計算"
        /// <summary>
        /// Evaluates the plane para[0]·x + para[1]·y + para[2], with coefficients in the order
        /// CalcEstimate returns.
        /// </summary>
        static private double CalcAdjPara(double x, double y, double[] para)
        {
            return x * para[0] + y * para[1] + para[2];
        }

        /// <summary>
        /// ドルトリフの脚が10分以下と小さく計算に使用できないために使用しているメソッドです
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="index"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private double[,] ParameterCalcForCheck(double[,] matrix, int index, int row)
        {
            // One in-place Gauss-Jordan sweep on pivot index of a square row×row matrix. Because
            // the same array is changed and returned, a caller can sweep pivot after pivot.
            double value = matrix[index, index];
            double tmp;

            // A near-zero pivot is not divided. It is set to 0 and its row keeps its old values.
            if (FZERO(value))
            {
                matrix[index, index] = 0;

            }
            else
            {
                for (int i = 0; i < row; i++)
                {
                    // The pivot row is scaled by 1/value, and the pivot cell itself becomes
                    // 1/value.
                    matrix[index, i] = i != index ? matrix[index, i] / value : 1 / value;
                }

            }

            for (int i = 0; i < row; i++)
            {
                if (i != index)
                {
                    // Every other row i has the scaled pivot row times its old pivot-column entry
                    // subtracted: a_ij − a_ik·a_kj/a_kk. Its pivot-column entry becomes
                    // −a_ik/a_kk, or 0 if the pivot was near zero.
                    tmp = matrix[i, index];
                    for (int j = 0; j < row; j++)
                    {
                        if (j != index)
                        {

                            matrix[i, j] -= (matrix[index, j] * tmp);
                        }
                        else
                        {

                            matrix[i, j] = FZERO(value) ? 0 : ((double)(-tmp) / value);
                        }
                    }

                }
            }

            return matrix;
        }

        private bool CheckHelmertParameter(List<KnownCoord> pointList)
        {
            // Checks whether the known points spread far enough for a four-parameter fit. The rows
            // here are built from known coordinates.
            var query = pointList.Where(p => p.Use == ConverType.XYConvert || p.Use == ConverType.XYHConvert);
            var knownCoordNum = query.Count();
            if (knownCoordNum == 0)
            {
                return false;
            }

            // 配列の設定
            var columns = 4;
            var targetCount = knownCoordNum * 2;
            var coordMatrixA = new ExtMatrix(targetCount, columns);
            var coordMatrixB = new ExtMatrix(targetCount, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                coordMatrixA.PushValue(new double[] { 1, 0, item.Kwn.Coordinate.N, -item.Kwn.Coordinate.E});
                coordMatrixA.PushValue(new double[] { 0, 1, item.Kwn.Coordinate.E, item.Kwn.Coordinate.N});

                coordMatrixB.PushValue(new double[] { item.Obs.Coordinate.N, item.Obs.Coordinate.E});
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);

            //　確定パラメータをチェックする
            var bExecResult = transposeMulA.CopyMatrix();

            // Sweeping pivots 0 and 1 removes the two shift columns. Cell [2,2] then equals
            // Σ(N²+E²) − (ΣN)²/n − (ΣE)²/n, which is the squared spread of the points about their
            // centroid.
            for (int i = 0; i < columns; i++)
            {
                bExecResult = ParameterCalcForCheck(bExecResult, i, columns);

                // 補正量が小さすぎる場合は計算式に使用できない
                if (i == 1)
                {
                    // A spread under 1 fails. Example: two points 1 apart along N give 1 − 1/2 =
                    // 0.5 and fail; two points 2 apart give 4 − 4/2 = 2 and pass.
                    if (Math.Abs(bExecResult[i + 1, i + 1]) < 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        private bool CheckAffineParameter(List<KnownCoord> pointList)
        {
            // Same test for the six-parameter affine layout, which again uses known coordinates.
            var query = pointList.Where(p => p.Use == ConverType.XYConvert || p.Use == ConverType.XYHConvert);
            var knownCoordNum = query.Count();
            if (knownCoordNum == 0)
            {
                return false;
            }

            // 配列の設定
            var columns = 6;
            var targetCount = knownCoordNum * 2;
            var coordMatrixA = new ExtMatrix(targetCount, columns);
            var coordMatrixB = new ExtMatrix(targetCount, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                coordMatrixA.PushValue(new double[] { 1, 0, item.Kwn.Coordinate.N, -item.Kwn.Coordinate.E, 0, 0});
                coordMatrixA.PushValue(new double[] { 0, 1, 0, 0, item.Kwn.Coordinate.N, item.Kwn.Coordinate.E});

                coordMatrixB.PushValue(new double[] { item.Obs.Coordinate.N, item.Obs.Coordinate.E});
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);

            //　確定パラメータをチェックする
            var bExecResult = transposeMulA.CopyMatrix();

            // After the first sweep only, cells [2,2] and [3,3] hold ΣN² − (ΣN)²/n and ΣE² −
            // (ΣE)²/n, the squared spread in N and in E.
            for (int i = 0; i < columns; i++)
            {
                bExecResult = ParameterCalcForCheck(bExecResult, i, columns);

                // 補正量が小さすぎる場合は計算式に使用できない
                if (i == 0)
                {
                    // Fails only when both spreads are under 1. Example: points (0,0) and (0,2)
                    // have an N spread of 0 but an E spread of 4 − 2 = 2, so they pass.
                    if (Math.Abs(bExecResult[i + 2, i + 2]) < 1 && Math.Abs(bExecResult[i + 3, i + 3]) < 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion



        #region "XY座標の変換メソッド"
        private double[] ConvertXY(double ix, double iy, double iz)
        {
            // A code with no case, including XY_NOT_CNV, returns the input unchanged.
            switch (m_CnvXY)
            {
                case XY_HELMERT:
                    return CalcHelmert(ix, iy, iz);
                case XY_AFFINE:
                    return CalcAffine(ix, iy, iz);
                case XY_OMOHOKAN:
                    return CalcOmoHokanNE(ix, iy, iz);
                case XY_BILINEAR:
                    return CalcBilinearNE(ix, iy, iz);
                case XY_PARALLEL:
                    return CalcParallel(ix, iy, iz);
                default:
                    return new double[] { ix, iy, iz };
            }
        }

        private IEnumerable<KnownCoord> GetQueryXY()
        {
            // Points tagged XYConvert or XYHConvert. The query is lazy, so each Count() or foreach
            // enumerates m_KnownCoords again.
            return m_KnownCoords.Cast<KnownCoord>().Where(known => known.Use == ConverType.XYConvert || known.Use == ConverType.XYHConvert);
        }
        /// <summary>
        /// Six-parameter fit that maps observed onto known: N' = MoveX + a·N − b·E and E' = MoveY +
        /// c·N + d·E. It is refitted on every call, and the parameters are not stored.
        /// </summary>
        private double[] CalcAffine(double ix, double iy, double iz)
        {
            // クエリーの取得
            var query = GetQueryXY();

            var knownCoordNum = query.Count();
            if (knownCoordNum == 0)
            {
                return new double[] { ix, iy, iz };
            }

            // 配列の設定
            var columns = 6;
            var targetCount = knownCoordNum * 2;
            var coordMatrixA = new ExtMatrix(targetCount, columns);
            var coordMatrixB = new ExtMatrix(targetCount, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                // The N row fills only columns 0, 2 and 3, and the E row fills only columns 1, 4
                // and 5, so the N and E halves are solved independently.
                coordMatrixA.PushValue(new double[] { 1, 0, item.Obs.Coordinate.N, -item.Obs.Coordinate.E, 0, 0});
                coordMatrixA.PushValue(new double[] { 0, 1, 0, 0, item.Obs.Coordinate.N, item.Obs.Coordinate.E});

                coordMatrixB.PushValue(new double[] { item.Kwn.Coordinate.N, item.Kwn.Coordinate.E});
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);
            var transposeMulB = transposeA.Multiply(coordMatrixB);
            var matrixResult = transposeMulA.Invert().Multiply(transposeMulB);

            // 変換パラメータの取得
            var m_MoveX = matrixResult.GetValue(0, 0);
            var m_MoveY = matrixResult.GetValue(1, 0);
            var m_XUnitXs = matrixResult.GetValue(2, 0);
            var m_YUnitXs = matrixResult.GetValue(3, 0);
            var m_XUnitYt = matrixResult.GetValue(4, 0);
            var m_YUnitYt = matrixResult.GetValue(5, 0);


            // 座標を変換後の座標に変換
            var ox = m_MoveX + m_XUnitXs * ix - m_YUnitXs * iy;
            var oy = m_MoveY + m_XUnitYt * ix + m_YUnitYt * iy;

            return new double[] { ox, oy, iz };
        }
        
        /// <summary>
        /// Inverse-distance weighted average of the per-point offsets Cmp, measured from observed
        /// positions to (ix, iy). Example: N offsets of 1 and 3 at distances 1 and 3 give weights 1
        /// and 1/3, a total of 2 over a weight sum of 4/3, so the N shift is 1.5.
        /// </summary>
        private double[] CalcOmoHokanNE(double ix, double iy, double iz)
        {
            double distance, sinV, cosV, pow, sumCosV, sumSinV, sumPow;
            double sumV = 0.0;
            double sumW = 0.0;
            double powSum = 0.0;

            // クエリーの取得
            var query = GetQueryXY();

            if (query.Count() == 0)
            {
                return new double[] { ix, iy, iz };
            }

            // 変換先と最近接距離の差分を平均し変換量とする
            foreach (var item in query)
            {
                cosV = item.Obs.Coordinate.N - ix;
                sinV = item.Obs.Coordinate.E - iy;
                distance = Math.Sqrt(Math.Pow(cosV, 2) + Math.Pow(sinV, 2));
                // A known point at the query position itself gets no weight; it is skipped, not
                // used alone.
                if (!FZERO(distance))
                {
                    pow = 1 / distance;

                    // 平均移動量
                    sumCosV = item.Cmp.N * pow;
                    sumSinV = item.Cmp.E * pow;

                    sumV += sumCosV;
                    sumW += sumSinV;
                    powSum += pow;
                }
            }



            // 全ての既知点が変換位置と一致する場合はその補正量を使用する
            if (FZERO(powSum))
            {
                // Reached only when every point was skipped because it sits at the query position.
                // The plain mean offset of all points is then added.
                return new double[] { ix + query.Average(p => (double)p.Cmp.N), iy + query.Average(p => (double)p.Cmp.E), iz };
            }

            // 最近接距離の比率から平均移動量を求める
            double wx = sumV / powSum;
            double wy = sumW / powSum;

            // 変換後の平均座標を求める
            double x = wx + ix;
            double y = wy + iy;

            return new double[] { x, y, iz };
        }
        /// <summary>
        /// Maps (ix, iy) to a 0..1 fraction of the bounding box of observed positions and blends
        /// the four corner corrections. The corners come from a plane fit, so the blend equals the
        /// plane's value at (ix, iy), including outside the box.
        /// </summary>
        private double[] CalcBilinearNE(double ix, double iy, double iz)
        {
            double ix2, iy2, uz;

            // 変換エリアの作成
            var rect = CreateRectNE();
            // No box can be built when there are no XY points or the points do not vary in both N
            // and E; the input is then returned unchanged.
            if (rect == null)
            {
                return new double[] { ix, iy, iz };
            }

            // The fractions fall below 0 or above 1 outside the box. Values there are
            // extrapolated, not clamped.
            ix2 = (ix - rect.ZdtLd[0]) / rect.Size[0];
            iy2 = (iy - rect.ZdtLd[1]) / rect.Size[1];

            // 双一次式で補間式を作り変換座標を算出
            uz = (1 - ix2) * (1 - iy2) * rect.ParaLd[0] + (1 - ix2) * iy2 * rect.ParaRd[0] + ix2 * iy2 * rect.ParaRu[0] + ix2 * (1 - iy2) * rect.ParaLu[0];
            double ox = ix + uz;
            uz = (1 - ix2) * (1 - iy2) * rect.ParaLd[1] + (1 - ix2) * iy2 * rect.ParaRd[1] + ix2 * iy2 * rect.ParaRu[1] + ix2 * (1 - iy2) * rect.ParaLu[1];
            double oy = iy + uz;

            return new double[] { ox, oy, iz };
        }
        /// <summary>
        /// Solves for one constant shift in N and one in E. With columns [1,0] and [0,1] the
        /// least-squares result is simply the mean Cmp.N and mean Cmp.E. Example: N offsets 1 and 3
        /// give MoveX 2.
        /// </summary>
        private double[] CalcParallel(double ix, double iy, double iz)
        {
            // クエリーの取得
            var query = GetQueryXY();

            var knownCoordNum = query.Count();
            if (knownCoordNum == 0)
            {
                return new double[] { ix, iy, iz };
            }

            // 配列の設定
            var columns = 2;
            var targetCount = knownCoordNum * 2;
            var coordMatrixA = new ExtMatrix(targetCount, columns);
            var coordMatrixB = new ExtMatrix(targetCount, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                // All N rows are pushed first and all E rows after, so each row of A lines up with
                // the target pushed beside it.
                coordMatrixA.PushValue(new[] { 1.0, 0});
                coordMatrixB.PushValue(new double[] { item.Cmp.N});
            }
            foreach (var item in query)
            {
                coordMatrixA.PushValue(new[] {0, 1.0});
                coordMatrixB.PushValue(new double[] { item.Cmp.E});
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);
            var matrixX = transposeMulA.Invert();
            var transposeMulB = transposeA.Multiply(coordMatrixB);
            var matrixResult = matrixX.Multiply(transposeMulB);

            // 変換パラメータの取得
            var m_MoveX = matrixResult.GetValue(0, 0);
            var m_MoveY = matrixResult.GetValue(1, 0);

            // 観測値に変換パラメーターを加算した座標を返す
            var ox = m_MoveX + ix;
            var oy = m_MoveY + iy;

            return new double[] { ox, oy, iz };
        }
        #endregion
        #region "H座標の変換メソッド"
        private double ConvertH(double ix, double iy, double ih)
        {
            // A code with no case, including H_NOT_CNV, returns the height unchanged.
            switch (m_CnvH)
            {
                case H_ONESHIFT:
                    return CalcOneShift(ix, iy, ih);
                case H_AVESHIFT:
                    return CalcAveShift(ix, iy, ih);
                case H_OMOHOKAN:
                    return CalcOmoHokanH(ix, iy, ih);
                case H_BILINEAR:
                    return CalcBilinearH(ix, iy, ih);
                case H_SLANTPRE:
                    return CalcSlantPre(ix, iy, ih);
                default:
                    return ih;
            }

        }
        private IEnumerable<KnownCoord> GetQueryH()
        {
            // Points tagged HConvert or XYHConvert. Like GetQueryXY, it re-enumerates the list on
            // each use.
            return m_KnownCoords.Cast<KnownCoord>().Where(known => known.Use == ConverType.HConvert || known.Use == ConverType.XYHConvert);
        }
        
        private double CalcOneShift(double ix, double iy, double ih)
        {
            var query = GetQueryH();
            if (query.Count() == 0)
            {
                return ih;
            }

            // Adds the first H point's Z offset, recomputed from the points on each call rather
            // than read from OffsetZ.
            return query.First().Cmp.Z + ih;
        }
        private double CalcAveShift(double ix, double iy, double ih)
        {
            var query = GetQueryH();
            int count = query.Count();
            if (count == 0)
            {
                return ih;
            }

            // Mean Z offset over the H points. Example: offsets 0.1 and 0.3 add 0.2 to ih.
            double totalZ = 0d;
            foreach (var item in query)
            {
                totalZ += item.Cmp.Z;
            }
            double sumZ = totalZ / count;

            return sumZ + ih;
        }
        private double CalcOmoHokanH(double ix, double iy, double ih)
        {

            // Same inverse-distance weighting as CalcOmoHokanNE, applied to Cmp.Z alone and
            // measured in the N/E plane.
            double distance, sinV, cosV, pow;
            double sumV = 0;
            double powSum = 0;

            // クエリーの取得
            var query = GetQueryH();
            if (query.Count() == 0)
            {
                return ih;
            }

            // 変換先と最近接距離の差分を平均し変換量とする
            foreach (var item in query)
            {
                cosV = item.Obs.Coordinate.N - ix;
                sinV = item.Obs.Coordinate.E - iy;
                distance = Math.Sqrt(Math.Pow(cosV, 2) + Math.Pow(sinV, 2));
                if (!FZERO(distance))
                {
                    pow = 1 / distance;

                    // 平均移動量
                    sumV += item.Cmp.Z * pow;
                    powSum += pow;
                }
            }



            // 全ての既知点が変換位置と一致する場合はその補正量を使用する
            if (FZERO(powSum))
            {
                // Every point coincides with the query position, so the unweighted mean offset is
                // used.
                return query.Average(p => (double)p.Cmp.Z) + ih;
            }

            // 最近接距離の比率から平均移動量を求める
            double sumW = sumV / powSum;

            // 変換後の座標
            return sumW + ih;
        }
        private double CalcBilinearH(double ix, double iy, double ih)
        {
            // The emptiness test here repeats the one inside CreateRectH, but either way ih is
            // returned.
            var query = GetQueryH();
            if (query.Count() == 0)
            {
                return ih;
            }

            double ix2, iy2, uz;
            // 変換エリアの作成
            var rect = CreateRectH();
            if (rect == null)
            {
                return ih;
            }

            // Uses the same normalization and corner weighting as the NE method, with a single Z
            // correction at index 0.
            ix2 = (ix - rect.ZdtLd[0]) / rect.Size[0];
            iy2 = (iy - rect.ZdtLd[1]) / rect.Size[1];

            // 双一次式で補間式を作り変換座標を算出
            uz = (1 - ix2) * (1 - iy2) * rect.ParaLd[0] + (1 - ix2) * iy2 * rect.ParaRd[0] + ix2 * iy2 * rect.ParaRu[0] + ix2 * (1 - iy2) * rect.ParaLu[0];
            return ih + uz;
        }
        /// <summary>
        /// Fits the plane Z offset ≈ A·N + B·E + C over the H points, then adds its value at (ix,
        /// iy) to ih.
        /// </summary>
        private double CalcSlantPre(double ix, double iy, double ih)
        {
            List<double> est = new List<double>();

            var query = GetQueryH();
            if (query.Count() == 0)
            {
                return ih;
            }

            foreach (var item in query)
            {
                // est is filled in query order, which CalcEstimate relies on to pair each value
                // with its point.
                est.Add((double)item.Cmp.Z);

            }

            // 近似式の算出
            double A, B, C;
            var result = CalcEstimate(est, query);
            A = result[0];
            B = result[1];
            C = result[2];

            return ih + ix * A + iy * B + C;
        }
        #endregion

        #region "private method"
        private RectArea CreateRectNE()
        {
            // Builds the box for bilinear XY conversion. Null tells the caller to return the point
            // unchanged.
            var query = GetQueryXY();
            if (query.Count() == 0)
            {
                return null;
            }

            List<double> estN = new List<double>();
            List<double> estE = new List<double>();

            var paraN = new double[3];
            var paraE = new double[3];

            foreach (var item in query)
            {
                estN.Add((double)item.Cmp.N);
                estE.Add((double)item.Cmp.E);
            }
            // Two plane fits: pass 0 fits the N offsets and pass 1 fits the E offsets, both over
            // the same observed positions.
            for (int loop = 0; loop < 2; loop++)
            {
                var para = CalcEstimate(loop==0 ? estN : estE, query);
                if (loop == 0) paraN = para; else paraE = para;
            }

            // Min and max start at the first point so the loop below only widens them. Index 0 is
            // N and index 1 is E.
            var minN = new[] { query.First().Obs.Coordinate.N, query.First().Obs.Coordinate.E };
            var maxN = new[] { query.First().Obs.Coordinate.N, query.First().Obs.Coordinate.E };
             
            // 対象座標のMAX、MINを求める
            foreach (var item in query)
            {
                if (minN[0] > item.Obs.Coordinate.N) minN[0] = item.Obs.Coordinate.N;
                if (maxN[0] < item.Obs.Coordinate.N) maxN[0] = item.Obs.Coordinate.N;
                if (minN[1] > item.Obs.Coordinate.E) minN[1] = item.Obs.Coordinate.E;
                if (maxN[1] < item.Obs.Coordinate.E) maxN[1] = item.Obs.Coordinate.E;
            }

            var rect = new RectArea();
            rect.Size = new[] { Math.Abs(maxN[0] - minN[0]), Math.Abs(maxN[1] - minN[1]) };

            // A zero width in either axis would divide by zero in the normalization. This happens
            // with a single point, or when all points share an N or an E value.
            if ((rect.Size[0]) == 0 || (rect.Size[1] == 0))
            {
                return null;
            }

            // Each corner stores the fitted N correction then the E correction, evaluated at that
            // corner's N/E.
            rect.ParaLd = new[] { CalcAdjPara(minN[0], minN[1], paraN), CalcAdjPara(minN[0], minN[1], paraE) };
            rect.ParaRd = new[] { CalcAdjPara(minN[0], maxN[1], paraN), CalcAdjPara(minN[0], maxN[1], paraE) };
            rect.ParaLu = new[] { CalcAdjPara(maxN[0], minN[1], paraN), CalcAdjPara(maxN[0], minN[1], paraE) };
            rect.ParaRu = new[] { CalcAdjPara(maxN[0], maxN[1], paraN), CalcAdjPara(maxN[0], maxN[1], paraE) };

            // Corner positions as (N, E). Only ZdtLd, the minimum corner, is read when converting.
            rect.ZdtLd = new[] { minN[0], minN[1] };
            rect.ZdtRd = new[] { minN[0], maxN[1] };
            rect.ZdtLu = new[] { maxN[0], minN[1] };
            rect.ZdtRu = new[] { maxN[0], maxN[1] };

            return rect;
        }
        private RectArea CreateRectH()
        {
            // Height version of CreateRectNE: one plane fit to Z offsets, evaluated at the four
            // corners of the observed N/E box.
            var query = GetQueryH();
            if (query.Count() == 0)
            {
                return null;
            }

            List<double> est = new List<double>();
            double[] para = new double[3];

            foreach (var item in query)
            {
                est.Add((double)item.Cmp.Z);
            }

            // The caller checks for an empty query first, so at least one row reaches the fit.
            para = CalcEstimate(est, query);

            var min = new[] { query.First().Obs.Coordinate.N, query.First().Obs.Coordinate.E };
            var max = new[] { query.First().Obs.Coordinate.N, query.First().Obs.Coordinate.E };

            // 対象座標のMAX、MINを求める
            foreach (var item in query)
            {
                if (min[0] > item.Obs.Coordinate.N) min[0] = item.Obs.Coordinate.N;
                if (max[0] < item.Obs.Coordinate.N) max[0] = item.Obs.Coordinate.N;
                if (min[1] > item.Obs.Coordinate.E) min[1] = item.Obs.Coordinate.E;
                if (max[1] < item.Obs.Coordinate.E) max[1] = item.Obs.Coordinate.E;
            }

            var rect = new RectArea();
            rect.Size = new[] { Math.Abs(max[0] - min[0]), Math.Abs(max[1] - min[1]) };

            // Null here makes CalcBilinearH return ih unchanged.
            if ((rect.Size[0]) == 0 || (rect.Size[1] == 0))
            {
                return null;
            }

            rect.ParaLd = new[] { CalcAdjPara(min[0], min[1], para) };
            rect.ParaRd = new[] { CalcAdjPara(min[0], max[1], para) };
            rect.ParaLu = new[] { CalcAdjPara(max[0], min[1], para) };
            rect.ParaRu = new[] { CalcAdjPara(max[0], max[1], para) };

            rect.ZdtLd = new[] { min[0], min[1] };
            rect.ZdtRd = new[] { min[0], max[1] };
            rect.ZdtLu = new[] { max[0], min[1] };
            rect.ZdtRu = new[] { max[0], max[1] };

            return rect;
        }

        /// <summary>
        /// Least-squares plane est ≈ A·N + B·E + C over the observed positions. It returns {A, B,
        /// C} for CalcAdjPara and CalcSlantPre.
        /// </summary>
        private static double[] CalcEstimate(List<double> est, IEnumerable<KnownCoord> query)
        {
            var knownCoordNum = query.Count();

            // 配列の設定
            var columns = 3;
            var coordMatrixA = new ExtMatrix(knownCoordNum, columns);
            var coordMatrixB = new ExtMatrix(knownCoordNum, 1);

            // 観測行列と近似式を作成する
            foreach (var item in query)
            {
                // One row per point: observed N, observed E and 1 for the constant term.
                coordMatrixA.PushValue(new double[] { item.Obs.Coordinate.N, item.Obs.Coordinate.E, 1});
            }
            // est[i] must belong to the i-th point of query. Both callers build est by enumerating
            // that same query in order.
            for (int i = 0; i < knownCoordNum; i++)
            {
                coordMatrixB.PushValue(new[] { est[i] });
            }

            var transposeA = coordMatrixA.Transpose();
            var transposeMulA = transposeA.Multiply(coordMatrixA);
            var transposeMulB = transposeA.Multiply(coordMatrixB);
            // Normal-equation solve, giving a 3×1 column in column order: N coefficient, E
            // coefficient, constant.
            var matrixResult = transposeMulA.Invert().Multiply(transposeMulB);

            // 変換パラメータの取得
            var A = matrixResult.GetValue(0, 0);
            var B = matrixResult.GetValue(1, 0);
            var C = matrixResult.GetValue(2, 0);
            return new[] { A, B, C };
        }
        #endregion


        #region "inner class"
        /// <summary>
        /// 最小二乗法で使用する既知点
        /// </summary>
        public class KnownCoord
        {
            #region property
            public int ID { get; private set; }
            /// <summary>
            /// Obs is the measured position and Kwn the reference position; each fit maps from Obs
            /// toward Kwn.
            /// </summary>
            public SurveyCoordinate Obs { get; set; }
            public SurveyCoordinate Kwn { get; set; }
            /// <summary>
            /// Rebuilt on each read from the current Obs and Kwn, as known minus observed in N, E
            /// and Z.
            /// </summary>
            public Coordinate Cmp            // 算出値と入力値の差
            {
                get
                {
                    return new Coordinate(Kwn.Coordinate.N - Obs.Coordinate.N,
                                          Kwn.Coordinate.E - Obs.Coordinate.E,
                                          Kwn.Coordinate.Z - Obs.Coordinate.Z);
                }
            }
            /// <summary>
            /// Decides which queries include the point: XY, H or both.
            /// </summary>
            public ConverType Use { get; set; }
            public GNSSRawData GNSSRawData { get; set; } = new GNSSRawData();
            /// <summary>
            /// Defaults to true. SetTransSetting keeps only points where it is set.
            /// </summary>
            public bool Checked { get; set; } = true;
            public double SDDiff { get; set; } = double.NaN;
            public double HDiff { get; set; } = double.NaN;
            public double HOffset { get; set; } = double.NaN;
            #endregion

            #region constructor
            /// <summary>
            /// Leaves ID at 0 and Checked at its default of true.
            /// </summary>
            public KnownCoord(SurveyCoordinate obs, SurveyCoordinate kwn, ConverType use) { Obs = obs; Kwn = kwn; Use = use; }
            public KnownCoord(int id, SurveyCoordinate obs, SurveyCoordinate kwn, ConverType use, bool check) { ID = id; Obs = obs; Kwn = kwn; Use = use; Checked = check; }
            #endregion
        }
        /// <summary>
        /// 多項式補正時のエリア用の管理クラス
        /// </summary>
        private class RectArea
        {
            /// <summary>
            /// Width of the box in N and in E. Both must be non-zero for the box to exist.
            /// </summary>
            public double[] Size { get; set; }              // 面積
            /// <summary>
            /// Corner positions as (N, E); only the minimum corner is used as the origin.
            /// </summary>
            public Distance[] ZdtLd { get; set; }              // 測定頂点の左下
            public Distance[] ZdtRd { get; set; }              // 測定頂点の右下
            public Distance[] ZdtLu { get; set; }              // 測定頂点の左上
            public Distance[] ZdtRu { get; set; }              // 測定頂点の右上
            /// <summary>
            /// Corrections at the corners: two values (N, E) for the XY box, one value (Z) for the
            /// height box.
            /// </summary>
            public double[] ParaLd { get; set; }            // 多項式補正量の左下
            public double[] ParaRd { get; set; }            // 多項式補正量の右下
            public double[] ParaLu { get; set; }            // 多項式補正量の左上
            public double[] ParaRu { get; set; }            // 多項式補正量の右上
        }
        #endregion
    }
}
