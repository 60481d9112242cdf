/*
 * Drives the 3D screen that measures the second cylinder edge and passes all three stored
 * observations to the shared cylinder calculation, so its results are marked CylinderDetail.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
  public class BasicMeasureCylinderOffsetMeasure2View : BaseMeasureTSView
  {
    public BasicMeasureCylinderOffsetMeasure2View(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
      : base(dataCenter, tsControl, targetSet)
    {
      this.ViewTitle = Properties.Resources.CommonTitle_MeasureOffset;
      this.TitleMessage.TextMain = BaseMeasure.MeasureMessage(Properties.Resources.BasicMeasureOffsetTargetPointMessage_CylinderEdge2);
      this.PointName.StackPath = StackTool.GetStackPath(dataCenter, "BasicMeasure\\PointName");
    }

    public override Dimention Dimention
    {
      get { return Dimention.Dimention_3D; }
    }

		/// <summary>
		/// Same rule as the first-edge screen: RecordRaw until the current station is set up, then
		/// SaveCoord.
		/// </summary>
		public SurveyBasicRecordFlow.NextPage RecordModule()
		{
			if (!DataCenter.CurrentStation.SetupDone)
			{
				return SurveyBasicRecordFlow.NextPage.RecordRaw;
			}
			return SurveyBasicRecordFlow.NextPage.SaveCoord;
		}

    public TSRawData CalcOffsetAngle(BasicMeasureOffsetLogic data)
    {
      var tsRawData = new TSRawData();
      // Unlike the first-edge screen, this passes TSRawData3. A null TSRawData3 would still
      // compute, but as CylinderNormal. Failure shows a warning and returns null.
      if (BasicMeasureCylinderOffsetMeasure1View.CalcOffsetAngleMain(this.Station,
        data.TSRawData1, data.TSRawData2, data.TSRawData3, data.OffsetSD, ref tsRawData))
      {
        var pointName = string.Empty;
        if (SurveyBasicMeasureView.GetDefualtMeasurePointName(this.DataCenter, this.Station, ref pointName))
        {
          tsRawData.PointName = pointName;
        }
        return tsRawData;
      }

      MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
      return null;
    }
  }
}
