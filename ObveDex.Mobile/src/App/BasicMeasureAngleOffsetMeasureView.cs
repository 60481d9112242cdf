/*
 * Turns two total-station observations into one angle-offset observation and picks the next
 * recording step. CalcOffsetRawData passes the reference observation (TSRawData1) and the second
 * observation (TSRawData2) of a BasicMeasureOffsetLogic to CalcOffsetAngleMain. That method runs
 * CalcOffsetTS.CalcAngle and stores the reference reading in the result's offset fields.
 * SetMeasuredData loads the reference observation into the view, and RecordModule chooses raw-data
 * recording or coordinate saving from the station's setup state.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BasicMeasureAngleOffsetMeasureView : BaseMeasureTSView
    {
        public BasicMeasureAngleOffsetMeasureView(DataCenter dataCenter, Communications.TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            ViewTitle = Resources.CommonTitle_MeasureOffset;

            TitleMessage.TextMain = BaseMeasure.MeasureMessage(Properties.Resources.BasicMeasureOffsetTargetPointMessage_AngleOffset);
            PointName.StackPath = StackTool.GetStackPath(dataCenter, @"BasicMeasure\PointName");
        }

        public override Dimention Dimention
        {
            get { return Dimention.Dimention_3D; }
        }

        public SurveyBasicRecordFlow.NextPage RecordModule()
        {
            // 後視未設定の場合、生データ記録へ
            if (!DataCenter.CurrentStation.SetupDone)
            {
                return SurveyBasicRecordFlow.NextPage.RecordRaw;
            }

            // 座標保存へ
            return SurveyBasicRecordFlow.NextPage.SaveCoord;
        }

        /// <summary>
        /// 計算データを設定する
        /// </summary>
        /// <param name="data">計算データ</param>
        public void SetMeasuredData(BasicMeasureOffsetLogic data)
        {
            // Only TSRawData1 is loaded here. OnAngleChanged must follow the assignment so it
            // works on the new data.
            this.TSRawData = new TSRawData(data.TSRawData1);

            OnAngleChanged();
        }

        /// <summary>
        /// 角度オフセット算出
        /// </summary>
        /// <param name="data">計算データ</param>
        /// <returns>算出データ</returns>
        public TSRawData CalcOffsetRawData(BasicMeasureOffsetLogic data)
        {
            var rawData = new TSRawData();

            // rawData is filled through Copy inside CalcOffsetAngleMain rather than replaced, so
            // the instance created above is the one returned.
            if (CalcOffsetAngleMain(Station, data.TSRawData1, data.TSRawData2, ref rawData))
            {
                string message = string.Empty;
                // The default point name is applied only when GetDefualtMeasurePointName returns
                // true; otherwise rawData keeps the name the calculation left.
                if (SurveyBasicMeasureView.GetDefualtMeasurePointName(DataCenter, Station, ref message))
                {
                    rawData.PointName = message;
                }

                return rawData;
            }
            else
            {
                // On failure the user is warned and null is returned, so callers must check the
                // result for null.
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
            }

            return null;
        }

        private static bool CalcOffsetAngleMain(Station station, TSRawData tsRawDataRef, TSRawData tsRawDataMsr, ref TSRawData tsRawDataCalc)
        {
            // Any null input returns false without running the calculation, and tsRawDataCalc is
            // left as it was.
            if (station != null && tsRawDataRef != null && tsRawDataMsr != null)
            {
                TSRawData rawData = null;
                var calcTS = new CalcOffsetTS();
                if (calcTS.CalcAngle(station, tsRawDataRef, tsRawDataMsr))
                {
                    rawData = calcTS.TSRawData;
                }

                if (rawData != null)
                {
                    // The offset block records the type as Angle and keeps the reference reading's
                    // slope distance, angles and target height next to the computed observation.
                    rawData.Offset.OffsetType = (int)BasicMeasureOffsetLogic.OffsetType.Angle;
                    rawData.Offset.AngleSD = tsRawDataRef.SlopeDistance;
                    rawData.Offset.AngleHA = tsRawDataRef.HorizontalAngle;
                    rawData.Offset.AngleVA = tsRawDataRef.VerticalAngle;
                    rawData.Offset.AngleTH = tsRawDataRef.TargetHeight;

                    // Copy writes into the caller's instance, so the caller's reference stays
                    // valid.
                    tsRawDataCalc.Copy(rawData);
                    return true;
                }
            }

            return false;
        }
    }
}
