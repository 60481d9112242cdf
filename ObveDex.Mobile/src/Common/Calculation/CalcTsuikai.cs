/*
 * Turns a grid of angle observations into per-pair sums and differences, and their spreads per
 * direction. Rows are observations, paired as 0-1, 2-3 and so on, and columns are directions with
 * column 0 as the reference. CalcTsuikaiH_Radian first converts each Angle to an integer count of
 * tenths of an arc second through GetSecondAngleWithResolution, optionally snapping it to 5 or 10
 * second steps, then hands the grid to CalcTsuikaiH. CalcTsuikaiH turns every direction into its
 * offset from the reference in the same row and wraps it into 0 to 360 degrees. It lifts
 * directions that straddle 0/360 so their values are contiguous, then re-expresses each value
 * relative to the whole-minute floor of that direction's minimum before pairing rows.
 */
using System;

using CalcDef = ObveDex.Mobile.App.SurveyCalcSetIO_Item.Calc_Definition;

namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// 誘会差計算処理クラス
    /// </summary>
    public class CalcTsuikai
    {
        /// <summary>
        /// One arc second in radians (π/648000); dividing a radian Angle by it gives arc seconds.
        /// </summary>
        private const double OneSecond = (1d / 3600) / 180 * Math.PI; // 1秒角1秒をラジアンへ変換した単位

        /// <summary>
        /// ラジアン値を度分秒に変換し、度分秒を度分秒5刻み、10刻みのを置き換えした値に変換する
        /// </summary>
        /// <param name="angleArray">観測値配列</param>
        /// <param name="DMSResolution">度分秒表秒位制度</param>
        /// <param name="result">誘会差計算結果</param>
        /// <returns></returns>
        public static TsuikaiStatus CalcTsuikaiH_Radian(Angle[,] angleArray, int DMSResolution, out TsuikaiHResult result)
        {
            // An out parameter must be assigned on every path; the call at the end replaces this
            // value.
            result = default(TsuikaiHResult);

            // Same shape as the input; cells whose Angle has no value stay null, so CalcTsuikaiH
            // treats them as missing.
            int?[,] calcAngleArray = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];

            for (int i = 0; i < angleArray.GetLength(0); i++)
            {
                for (int k = 0; k < angleArray.GetLength(1); k++)
                {
                    calcAngleArray[i, k] = null;
                    if (angleArray[i, k].HasValue)
                        calcAngleArray[i, k] = GetSecondAngleWithResolution(angleArray[i, k], DMSResolution);
                }
            }

            return CalcTsuikaiH(calcAngleArray, out result);
        }

        /// <summary>
        /// ラジアン値を度分秒に変換し、度分秒を度分秒5刻み、10刻みのを置き換えした値に変換する
        /// </summary>
        /// <param name="radianAngle">ラジアン単位の角度値</param>
        /// <param name="DMSResolution">度分秒表示制度</param>
        /// <returns></returns>
        public static int GetSecondAngleWithResolution(Angle radianAngle, int DMSResolution)
        {
            // Converts to tenths of an arc second: the rounded angle divided by OneSecond gives
            // seconds, times 10, then rounded to an integer through decimal, where Math.Round's
            // default breaks ties to the even value. For example 12.34 seconds becomes 123.4 and
            // then 123.
            int secondAngle = (int)Math.Round((decimal)((double)(radianAngle.Round(AngleUnit.DMS, 0.5) / (Angle)OneSecond) * 10), 0);
            int retSecondAngle = 0;

            // S and Normal keep full 0.1 second precision; any other value is treated as a
            // snapping step, 5 for S5 and 10 for everything else.
            if (DMSResolution == (int)CalcDef.ResolutionParam.S || DMSResolution == (int)CalcDef.ResolutionParam.Normal)
                retSecondAngle = secondAngle;
            else
            {
                int resolution = (DMSResolution == (int)CalcDef.ResolutionParam.S5) ? 5 : 10;

                // 0.1秒単位から秒単位に変換する
                secondAngle = secondAngle / 10;

                // Rounds half up to the nearest multiple of the step, since the threshold
                // (resolution + 1) / 2 is 3 for a step of 5 and 5 for a step of 10. With step 5,
                // 127 s has remainder 2 and becomes 125, while 128 s has remainder 3 and becomes
                // 130; with step 10, 125 s becomes 130.
                int remainSecondDegree = secondAngle % resolution;
                retSecondAngle =
                    remainSecondDegree >= (resolution + 1) / 2 ? secondAngle + (resolution - remainSecondDegree) : secondAngle - remainSecondDegree;

                // Back to tenths of a second so both branches return the same unit; the tenths
                // dropped by the integer division are not used, e.g. 1278 (127.8 s) with step 5
                // gives 1250.
                retSecondAngle = retSecondAngle * 10;
            }
            return retSecondAngle;
        }

        /// <summary>
        /// 誘会差の計算
        /// </summary>
        /// <param name="angleArray">観測値配列</param>
        /// <param name="result">誘会差計算結果</param>
        /// <returns>計算処理結果</returns>
        public static TsuikaiStatus CalcTsuikaiH(int?[,] angleArray, out TsuikaiHResult result)
        {
            // Input cells are integer tenths of an arc second. The per-direction arrays have
            // GetLength(1) - 1 columns, so at least one column is required.
            result = default(TsuikaiHResult);

            // 計算結果の情報を初期化

            result.SrcAngle = new  int?[angleArray.GetLength(0), angleArray.GetLength(1)];
            // Pair counts use integer division, so with an odd number of rows the last row belongs
            // to no pair.
            result.Baikaku = new int?[angleArray.GetLength(0) / 2, angleArray.GetLength(1) - 1]; //観測対倍角 = (1対観測値 + 2対観測値)/2
            result.Kakusa = new int?[angleArray.GetLength(0) / 2, angleArray.GetLength(1) - 1]; //観測対角差 = (1対観測値 - 2対観測値)
            result.BaikatuSa = new int?[angleArray.GetLength(1) - 1]; //倍角差
            result.KansokuSa = new int?[angleArray.GetLength(1) - 1]; //観測角差

            for ( int i= 0; i < angleArray.GetLength(0) / 2; i++)
            {
                for ( int j = 0; j < angleArray.GetLength(1) - 1; j++)
                { 
                    result.Baikaku[i,j] = null;
                    result.Kakusa[i,j] = null;
                    if (i == 0) 
                    { 
                        result.BaikatuSa[j] = null;
                        result.KansokuSa[j] = null;
                    }
                }
            }

            // 1. 観測値配列（秒単位）の0, 180度の符号を考慮して変換する（0, 180度の場合は "観測値 - 0回目の観測値" が負となる値をとる場合があるため（対観測方向角）。）

            // 度分秒からラジアンへの変換を計算するのは大変なので、ここでは行わず、結果をそのまま保持しておく

            // 計算過程表示用のデータを格納する配列
            int?[,] div10AngleArray1 = new int?[angleArray.GetLength(0), angleArray.GetLength(1)]; //観測値の度
            int?[,] div10AngleArray2 = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];  //観測値の分
            int?[,] div10AngleArray3 = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];  //観測値の秒（0.1秒単位）
            int?[,] div10AngleArray4 = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];   //(観測値 - 規定の1対観測値(0回目の観測値))

            // 変数を初期化
            for (int i = 0; i < angleArray.GetLength(0); i++)
            {
                for (int j = 0; j < angleArray.GetLength(1); j++)
                {
                    div10AngleArray1[i, j] = null;
                    div10AngleArray2[i, j] = null;
                    div10AngleArray3[i, j] = null;
                    div10AngleArray4[i, j] = null;
                }
            }

            // Column 0 becomes 0 wherever it has a value; other columns become their difference
            // from column 0 of the same row, so a missing reference leaves the whole row null.
            for (int i = 0; i < angleArray.GetLength(0); i++)
            {
                for (int j = 0; j < angleArray.GetLength(1); j++)
                {

                    if (j == 0) // 1方向目
                    {
                        if (angleArray[i, j].HasValue)
                            div10AngleArray4[i, j] = 0;
                    }
                    // 2方向目以降
                    else
                    {
                        // 12960000 is 360 degrees in tenths of a second, so a negative difference
                        // such as -100 becomes 12959900 (359°59'50").
                        if (angleArray[i, j].HasValue && angleArray[i, 0].HasValue)
                        {
                            // 補正前の生値
                            div10AngleArray4[i, j] = angleArray[i, j] - angleArray[i, 0];

                            // 負値の場合は360度を加算して0～360度の範囲に補正する
                            if (div10AngleArray4[i, j] < 0)
                                div10AngleArray4[i, j] = div10AngleArray4[i, j] + 12960000;
                        }
                    }

                    // Splits the reduced value into degrees (36000 tenths per degree), minutes
                    // (600 per minute) and tenths of seconds within the minute. For example
                    // 1234567 gives 34 degrees, 17 minutes and 367, i.e. 36.7 seconds.
                    if (div10AngleArray4[i, j].HasValue)
                    {
                        // 度(分秒を除いた度数値)
                        div10AngleArray1[i, j] = div10AngleArray4[i, j] / 36000;

                        // 分(分)
                        div10AngleArray2[i, j] = (div10AngleArray4[i, j] - div10AngleArray1[i, j] * 60 * 60 * 10) / 600;

                        // 秒(秒)
                        div10AngleArray3[i, j] = div10AngleArray4[i, j] % 600;
                    }
                }
            }

            // 3. 規定の観測値を0°して変換する
            // 計算過程表示用のデータを格納する配列
            int?[,] div10AngleArray1Ex = new int?[angleArray.GetLength(0), angleArray.GetLength(1)]; //方向ごとの最小値の度
            int?[,] div10AngleArray2Ex = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];  //方向ごとの最小値の分
            int?[,] div10AngleArray3Ex = new int?[angleArray.GetLength(0), angleArray.GetLength(1)];  //規定の観測値を0°とした観測値（0.1秒単位）

            // 変数を初期化
            for (int i = 0; i < angleArray.GetLength(0); i++)
            {
                for (int j = 0; j < angleArray.GetLength(1); j++)
                {
                    div10AngleArray1Ex[i, j] = null;
                    div10AngleArray2Ex[i, j] = null;
                    div10AngleArray3Ex[i, j] = null;
                }
            }

            // 方向ごとの観測値の最小値・最大値
            int?[] min1cyclecAngleArray1 = new int?[angleArray.GetLength(1) - 1];
            int?[] max1cyclecAngleArray1 = new int?[angleArray.GetLength(1) - 1];

            for (int i = 0; i < angleArray.GetLength(1) - 1; i++)
            {
                // 初期化
                min1cyclecAngleArray1[i] = null;
                max1cyclecAngleArray1[i] = null;
            }

            // For each non-reference direction (column i + 1), the first row with a value seeds
            // both min and max, then the later rows widen them; a direction with no values keeps
            // both null.
            for (int i = 0; i < angleArray.GetLength(1) - 1; i++)
            {
                // 1倍角の行単位（方向ごと）の最小値を取得
                for (int j = 0; j < angleArray.GetLength(0); j++)
                {
                    if (div10AngleArray4[j, i + 1].HasValue)
                    {
                        min1cyclecAngleArray1[i] = div10AngleArray4[j, i + 1];
                        max1cyclecAngleArray1[i] = div10AngleArray4[j, i + 1];
                        break;
                    }
                }

                // Starting at row 1 is enough: rows before the seed are null, and comparing the
                // seed row with itself changes nothing.
                for (int j = 1; j < angleArray.GetLength(0); j++)
                {
                    // 1倍角の最小値を更新
                    if (div10AngleArray4[j, i + 1].HasValue && min1cyclecAngleArray1[i] > div10AngleArray4[j, i + 1])
                    {
                        min1cyclecAngleArray1[i] = div10AngleArray4[j, i + 1];
                    }
                    //最大値を更新
                    if (div10AngleArray4[j, i + 1].HasValue && max1cyclecAngleArray1[i] < div10AngleArray4[j, i + 1])
                    {
                        max1cyclecAngleArray1[i] = div10AngleArray4[j, i + 1];
                    }
                }
            }

            // 方向ごとの最大値と最小値の差が180度を超える場合は、180度未満の値に360度を加算する

            for (int i = 0; i < angleArray.GetLength(1) - 1; i++)
            {
                // 0°と360°の境界をまたぐ値を連続させる（0°360°の影響回避）
                if (max1cyclecAngleArray1[i].HasValue && min1cyclecAngleArray1[i].HasValue && Math.Abs(max1cyclecAngleArray1[i].Value - min1cyclecAngleArray1[i].Value) > 6480000)
                {
                    // The minimum is rebuilt because lifting changes which value is smallest;
                    // while it is null, the lifted comparison min <= value is false, so the
                    // negation takes the first value found.
                    min1cyclecAngleArray1[i] = null;
                    for (int j = 0; j < angleArray.GetLength(0); j++)
                    {
                        // Values under 180 degrees (6480000 tenths) get 360 degrees added, with
                        // the degree component kept in step; minutes and seconds are unaffected.
                        // E.g. 359°59'50" and 0°00'10" differ by more than 180°, so the second
                        // becomes 360°00'10" and the minimum becomes 359°59'50". Null cells fail
                        // the comparison and are skipped.
                        if (div10AngleArray4[j, i + 1] < 6480000)      //for=〔i+1〕:列
                        {
                            div10AngleArray4[j, i + 1] += 12960000;    //for=〔j〕:行
                            div10AngleArray1[j, i + 1] += 360;
                        }
                        if (div10AngleArray4[j, i + 1].HasValue && !(min1cyclecAngleArray1[i] <= div10AngleArray4[j, i + 1]))
                            min1cyclecAngleArray1[i] = div10AngleArray4[j, i + 1];
                    }
                }
            }

            // Expresses each value relative to its direction's minimum truncated to whole minutes:
            // degree and minute differences are scaled back to tenths and the value's own seconds
            // added. E.g. minimum 45°12'30" and value 45°13'05.5" give 0*36000 + 1*600 + 55 = 655,
            // i.e. 65.5 seconds.
            for (int i = 0; i < angleArray.GetLength(0); i++)
            {
                for (int j = 0; j < angleArray.GetLength(1); j++)
                {
                    if (j == 0) // 1方向目
                    {
                        if (div10AngleArray4[i, j].HasValue)
                        {
                            div10AngleArray1Ex[i, j] = 0;
                            div10AngleArray2Ex[i, j] = 0;
                            div10AngleArray3Ex[i, j] = 0;
                        }
                    }
                    // 2方向目以降
                    else
                    {
                        // The minimum is taken after the 360° lift, so for wrapped directions it
                        // refers to the lifted values.
                        if (div10AngleArray4[i, j].HasValue && min1cyclecAngleArray1[j - 1].HasValue)
                        {
                            div10AngleArray1Ex[i, j] = min1cyclecAngleArray1[j - 1] / 36000;
                            div10AngleArray2Ex[i, j] = (min1cyclecAngleArray1[j - 1] - div10AngleArray1Ex[i, j] * 36000) / 600;
                            div10AngleArray3Ex[i, j] = (div10AngleArray1[i, j] - div10AngleArray1Ex[i, j]) * 3600 * 10 + (div10AngleArray2[i, j] - div10AngleArray2Ex[i, j]) * 60 * 10 + div10AngleArray3[i, j];
                        }
                    }
                }
            }

            // With a single row there is nothing to pair; the result then holds only the
            // null-filled arrays allocated at the start, not the reduced values.
            if (angleArray.GetLength(0) == 1)
            {
                // 対回数が1回の場合は、2回以上の計算ができないので、吸収対角差等の計算はしない
                return TsuikaiStatus.General;
            }

            // 4. 対観測する対　対回数1回目＋対回数２目＝倍観測結果(1/2の角度値)、対回数1回目−対回数２目＝倍観測結果(1/2の角度値)
            // 観測値の角度から次のことを計算する 対観測を行った時、対衦番号が連続する対のこと　例）0対-1対, 2対-3対・・・
            // 倍観測結果＝ (対観測の対の角度を加算した角度値)/ 2
            // 観測結果＝対角差

            int?[,] baikaku = new int?[angleArray.GetLength(0) / 2, angleArray.GetLength(1) - 1];
            int?[,] arraysa = new int?[angleArray.GetLength(0) / 2, angleArray.GetLength(1) - 1];
            int?[,] allBaikaku = new int?[angleArray.GetLength(0) / 2, angleArray.GetLength(1) - 1];

            int?[] baikaku_max = new int?[angleArray.GetLength(1) - 1];
            int?[] arraysa_max = new int?[angleArray.GetLength(1) - 1];

            // 変数初期化
            for (int i = 0; i < angleArray.GetLength(0) / 2; i++)
            {
                for (int j = 0; j < angleArray.GetLength(1) - 1; j++)
                {
                    baikaku[i, j] = null;
                    arraysa[i, j] = null;
                    allBaikaku[i, j] = null;
                    baikaku_max[j] = null;
                    arraysa_max[j] = null;
                }
            }

            // Pairs rows 2i and 2i+1 per direction: baikaku is the sum of their minute-floor
            // values, arraysa is the first minus the second. Both stay null unless both rows have
            // values; e.g. 655 and 649 give 1304 and 6.
            for (int i = 0; i < angleArray.GetLength(0) / 2; i++)
            {
                for (int j = 0; j < angleArray.GetLength(1) - 1; j++)
                {
                    if (div10AngleArray3Ex[i * 2, j + 1].HasValue && div10AngleArray3Ex[i * 2 + 1, j + 1].HasValue)
                    {
                        baikaku[i, j] = div10AngleArray3Ex[i * 2, j + 1] + div10AngleArray3Ex[i * 2 + 1, j + 1];
                        arraysa[i, j] = div10AngleArray3Ex[i * 2, j + 1] - div10AngleArray3Ex[i * 2 + 1, j + 1];
                    }
                }
            }

            // 5. 方向ごとに倍角の最大値と最小値の差（倍角差）、対角差の最大値と最小値の差（観測差）を求める
 
            // 倍角の最大値・最小値
            // 対角差の最大値・最小値
            int?[] baikaku_abs_max = new int?[angleArray.GetLength(1) - 1];
            int?[] baikaku_abs_min = new int?[angleArray.GetLength(1) - 1];
            int?[] arraysa_abs_max = new int?[angleArray.GetLength(1) - 1];
            int?[] arraysa_abs_min = new int?[angleArray.GetLength(1) - 1];
            for (int i = 0; i < angleArray.GetLength(1) - 1; i++)
            {
                baikaku_abs_max[i] = null;
                baikaku_abs_min[i] = null;
                arraysa_abs_max[i] = null;
                arraysa_abs_min[i] = null;
            }

            // Counts the pairs that produced a sum in each direction, because a spread needs at
            // least two.
            int[] HasValueCounts = new int[angleArray.GetLength(1) - 1];
            for (int i = 0; i < angleArray.GetLength(1) - 1; i++)
            {
                for (int j = 0; j < angleArray.GetLength(0) / 2; j++)
                {
                    if (baikaku[j, i].HasValue)
                        HasValueCounts[i]++;
                }
            }

            for (int j = 0; j < angleArray.GetLength(1) - 1; j++)
            {

                // With fewer than two pairs, the spreads stay null rather than reporting zero.
                if (HasValueCounts[j] == 0 || HasValueCounts[j] == 1)
                {
                    baikaku_max[j] = null;
                    arraysa_max[j] = null;
                    continue;
                }

                // Seeds max and min from the first complete pair; arraysa is set whenever baikaku
                // is, so both seeds are non-null here.
                for (int step = 0; step < angleArray.GetLength(0) / 2; step++)
                {
                    if (baikaku[step, j].HasValue)
                    {
                        baikaku_abs_max[j] = baikaku[step, j];
                        baikaku_abs_min[j] = baikaku[step, j];

                        arraysa_abs_max[j] = arraysa[step, j];
                        arraysa_abs_min[j] = arraysa[step, j];

                        break;
                    }
                }

                for (int step = 0; step < angleArray.GetLength(0) / 2; step++)
                {
                    if (baikaku[step, j].HasValue)
                    {

                        if (baikaku[step, j] > baikaku_abs_max[j])
                        {
                            baikaku_abs_max[j] = baikaku[step, j];
                        }

                        if (baikaku[step, j] < baikaku_abs_min[j])
                        {
                            baikaku_abs_min[j] = baikaku[step, j];
                        }

                        if (arraysa[step, j] > arraysa_abs_max[j])
                        {
                            arraysa_abs_max[j] = arraysa[step, j];
                        }

                        if (arraysa[step, j] < arraysa_abs_min[j])
                        {
                            arraysa_abs_min[j] = arraysa[step, j];
                        }
                    }

                }

                // Spreads of the sums and of the differences, in tenths of a second; e.g. sums
                // 1304, 1310 and 1298 give 1310 - 1298 = 12.
                baikaku_max[j] = baikaku_abs_max[j] - baikaku_abs_min[j];

                arraysa_max[j] = arraysa_abs_max[j] - arraysa_abs_min[j];
            }

            // SrcAngle receives the reference-reduced values, including any 360° lift.
            result.SrcAngle = div10AngleArray4;
            result.Baikaku = baikaku;
            result.Kakusa = arraysa;
            result.BaikatuSa = baikaku_max;  //倍角差
            result.KansokuSa = arraysa_max;  //観測角差
            return TsuikaiStatus.General;
        }

        /// <summary>
        /// 誘会差計算
        /// </summary>
        public static void TestProgram()
        {

        }
    }
}
