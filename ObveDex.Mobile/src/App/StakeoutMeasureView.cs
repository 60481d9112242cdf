/*
 * Screen logic for accepting a total-station stakeout measurement, plus static acceptance checks
 * that the GNSS view also uses. DoWork converts the latest raw reading to a target coordinate
 * through CalcSurveyCoordinate. CheckMsrOK then measures the horizontal and height distance from
 * the design point and hands them to CheckXYZ or CheckXY. Those compare the distances with the
 * tolerances in StakeoutPrmIO and may ask the user. The coordinate and raw data are written into
 * the StakeoutLogic from the second constructor only when the check returns true.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// TS杭打ち測定View側 
    /// </summary>
    public class StakeoutMeasureView : BaseStakeoutMeasureTSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public StakeoutMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
 
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public StakeoutMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, StakeoutLogic stakeoutData)
            : base(dataCenter, tsControl, targetSet)
        {
            // Data is assigned only here, and DoWork records accepted results into it.
            Data = stakeoutData;
        }
        
        /// <summary>
        /// 杭打ち
        /// </summary>
        private StakeoutLogic Data { get; set; }
        

        /// <summary>
        /// 測定座標
        /// </summary>
        /// <param name="coord"></param>
        public void SetCoordinate(SurveyCoordinate coord)
        {
            // A null point is ignored, so the previous target and title stay in place.
            if (coord != null)
            {
                CoordStakeout = coord;
                TitleMessage.TextMain = BaseMeasure.MeasureMessage(coord.PointName);
            }
        }
        
        
        /// <summary>
        /// 打点取得処理
        /// </summary>
        /// <remarks>
        /// 画面からの打点処理
        /// </remarks>
        /// <returns>true:ok, false:ng</returns>
        public async Task<bool> DoWork()
        {
            TSRawData tsRawData = new TSRawData(TSRawDataMeasured);

            // This local holds the measured target coordinate, which is compared below with the
            // design point CoordStakeout.Coordinate.
            Coordinate coordStakeout = default(Coordinate);
            if (CalcSurveyCoordinate(DataCenter, tsRawData, ref coordStakeout))
            {
                var surveyCoordinate = DataCenter.CurrentStation.InstrumentCoordinate;
                // The height check is requested only when the instrument station has a Z value.
                bool mode = surveyCoordinate.Z.HasValue ? true : false;

                if (await CheckMsrOK(CoordStakeout.Coordinate, coordStakeout, mode, true, StakeoutPrmIO))
                {
                    Data.StakeoutInfo.MeasureCoordinate = new SurveyCoordinate(coordStakeout);
                    // The raw data object itself is stored, not a copy.
                    Data.StakeoutInfo.RawData = tsRawData;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 設計座標計算
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="rawData">測定値</param>
        /// <param name="coordinate">設計座標</param>
        /// <returns>true:ok, false:ng</returns>
        internal static bool CalcSurveyCoordinate(DataCenter dataCenter, BaseRawData rawData, ref Coordinate coordinate)
        {
            // Returns false and leaves coordinate untouched when the data center, its current
            // station or the raw data is missing.
            if (dataCenter != null && dataCenter.CurrentStation != null && rawData != null)
            {
                coordinate = dataCenter.GetTargetCoordinate(rawData, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 測定結果の予実ずれチェック
        /// </summary>
        /// <param name="targetPt">観測座標</param>
        /// <param name="coordSrv">測定座標</param>
        /// <param name="mode">鉛直の設計条件の有無（TSはZ条件あり）</param>
        /// <param name="message">メッセージ確認するかどうか</param>
        /// <param name="stakeoutPrm">杭打ち設定情報</param>
        /// <returns>true=測定値採用、false=破棄</returns>
        internal static async Task<bool> CheckMsrOK(Coordinate targetPt, Coordinate coordSrv, bool mode, bool message, StakeoutPrmIO stakeoutPrm)
        {
            // offset carries deviations, not a position. N holds the rounded horizontal distance,
            // E is DataEmpty, and Z holds the rounded absolute height difference. Example: design
            // (100, 200, 10) and measured (100.03, 200.04, 9.98) give N 0.05 and Z 0.02 before
            // RoundCalc rounding.
            Coordinate offset = default(Coordinate);

            // 計算厳密値の取得
            Distance horizontalDistance = targetPt.CalcHorizontalDistance(coordSrv);
            
            offset.N = RoundCalc.Round(horizontalDistance);
            offset.E = Distance.DataEmpty;
            if (mode)
            {
                if (targetPt.Z.HasValue && coordSrv.Z.HasValue)
                {
                    offset.Z = targetPt.Z - coordSrv.Z;
                    offset.Z = (Distance)Math.Abs((double)offset.Z);
                    offset.Z = RoundCalc.Round(offset.Z);
                }
                else
                {
                    // Without Z on both points the height cannot be compared, so only the
                    // horizontal check runs.
                    mode = false;
                }

            }

            if (mode)
            {
                return await CheckXYZ(offset, message, stakeoutPrm);
            }
            else
            {
                return await CheckXY(offset, message, stakeoutPrm);
            }
        }

        /// <summary>
        /// 3次元チェック（TS）
        /// </summary>
        /// <param name="diffPos">オフセット</param>
        /// <param name="message">メッセージ確認するかどうか</param>
        /// <param name="stakeoutPrm">杭打ち設定情報</param>
        /// <returns>true=許容、false=不許容</returns>
        private static async Task<bool> CheckXYZ(Coordinate diffPos, bool message, StakeoutPrmIO stakeoutPrm)
        {
            // XY、Z を判定に使う時
            if (stakeoutPrm.ToleranceXY != 0 && stakeoutPrm.ToleranceXY != Distance.DataEmpty)
            {
                // The XY tolerance is in use here because it is non-zero and not DataEmpty. Inside
                // it, a ToleranceZ of 0 or a height within ToleranceZ accepts. A height over
                // ToleranceZ asks the user when message is true and rejects otherwise.
                if (diffPos.N <= stakeoutPrm.ToleranceXY)
                {
                    // 　XYのみチェック
                    if (stakeoutPrm.ToleranceZ == 0)
                    {
                        return true;
                    }
                    else if (diffPos.Z <= stakeoutPrm.ToleranceZ)
                    {
                        return true;
                    }
                    else if (message)
                    {
                        if (await MesBox.ShowQuestionAsync(Properties.Resources.StakeoutMessage_ToleranceZOver))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Z値が範囲内でもXYが範囲を外れた場合は、警告
                    if (diffPos.Z <= stakeoutPrm.ToleranceZ || stakeoutPrm.ToleranceZ == 0)
                    {
                        // The horizontal distance is out of tolerance but the height is within it,
                        // or ToleranceZ is 0. The XY-over prompt decides when message is true;
                        // otherwise the measurement is rejected.
                        if (message)
                        {
                            if (await MesBox.ShowQuestionAsync(Properties.Resources.StakeoutMessage_ToleranceXYOver))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Both horizontal distance and height are out of tolerance. This prompt is
                    // shown whether or not message is true, and the answer decides the result.
                    if (await MesBox.ShowQuestionAsync(Properties.Resources.StakeoutMessage_ToleranceXYZOver))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Zのみを判定に使う時
            else if (stakeoutPrm.ToleranceZ != 0 && stakeoutPrm.ToleranceZ != Distance.DataEmpty)
            {
                // ToleranceXY is 0 or DataEmpty here, so only the height is judged. With
                // ToleranceZ 0.03, a Z of 0.02 accepts at once, while 0.05 asks the user or
                // rejects.
                if (diffPos.Z <= stakeoutPrm.ToleranceZ)
                {
                    return true;
                }
                else if (message)
                {
                    if (await MesBox.ShowQuestionAsync(Properties.Resources.StakeoutMessage_ToleranceZOver))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            // 判定に使わないとき
            else
            {
                // Neither tolerance is set, so every measurement is accepted.
                return true;
            }
        }

        /// <summary>
        /// 2次元チェック（TS)
        /// </summary>
        /// <param name="diffPos">オフセット</param>
        /// <param name="message">メッセージ確認するかどうか</param>
        /// <param name="stakeoutPrm">杭打ち設定情報</param>
        /// <returns>true=許容、false=不許容</returns>
        private static async Task<bool> CheckXY(Coordinate diffPos, bool message, StakeoutPrmIO stakeoutPrm)
        {
            // A ToleranceXY of 0 or DataEmpty turns the check off. Example: tolerance 0.05 with N
            // 0.07 shows the XY-over prompt when message is true and returns the user's answer;
            // without message it rejects.
            if ((stakeoutPrm.ToleranceXY == 0 || stakeoutPrm.ToleranceXY == Distance.DataEmpty))
            {
                return true;
            }
            else if (diffPos.N <= stakeoutPrm.ToleranceXY)
            {
                return true;
            }
            else if (message)
            {
                if (await MesBox.ShowQuestionAsync(Properties.Resources.StakeoutMessage_ToleranceXYOver))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
