/*
 * Drives the 3D total-station screen that measures the first edge point of a cylinder offset and
 * computes the offset result. The constructor picks the on-screen prompt from the offset type.
 * RecordModule picks the next recording page from the station setup state. CalcOffsetAngle feeds
 * the first two stored observations into CalcOffsetAngleMain. The second-edge screen shares
 * CalcOffsetAngleMain and adds a third observation, and whether that third one is present decides
 * the offset type written into the result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
  public class BasicMeasureCylinderOffsetMeasure1View : BaseMeasureTSView
  {
    public BasicMeasureCylinderOffsetMeasure1View(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet,
      BasicMeasureOffsetLogic.OffsetType type) 
      : base(dataCenter, tsControl, targetSet)
    {
      this.ViewTitle = Properties.Resources.CommonTitle_MeasureOffset;
      var msg = string.Empty;
      // Any type other than the two cylinder kinds leaves msg empty, so the prompt is built from
      // an empty string.
      switch (type)
      {
        case BasicMeasureOffsetLogic.OffsetType.CylinderNormal:
          msg = Properties.Resources.BasicMeasureOffsetTargetPointMessage_CylinderEdge;
          break;
        case BasicMeasureOffsetLogic.OffsetType.CylinderDetail:
          msg = Properties.Resources.BasicMeasureOffsetTargetPointMessage_CylinderEdge1;
          break;
      }
      this.TitleMessage.TextMain = BasicMeasureCylinderOffsetMeasure1View.MeasureMessage(msg);
      this.PointName.StackPath = StackTool.GetStackPath(dataCenter, "BasicMeasure\\PointName");
    }


    public override Dimention Dimention
    {
      get { return Dimention.Dimention_3D; }
    }

    /// <summary>
    /// Returns RecordRaw while the current station is not set up and SaveCoord once it is.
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
      // Passing null as the third observation makes the result CylinderNormal. The default point
      // name replaces the computed one only when the lookup succeeds. On failure the user sees a
      // warning and the caller gets null.
      if (CalcOffsetAngleMain(this.Station, data.TSRawData1, data.TSRawData2, null, data.OffsetSD, ref tsRawData))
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

    /// <summary>
    /// Returns false, leaving tsRawDataCalc untouched, when the station or either of the first two
    /// observations is null, or when CalcCylinder fails. On success the result is copied into the
    /// caller's existing object, so tsRawDataCalc must not be null.
    /// </summary>
    internal static bool CalcOffsetAngleMain(Station station,
      TSRawData tsRawDataRef, TSRawData tsRawData2, TSRawData tsRawData3, Distance offsetSD,
      ref TSRawData tsRawDataCalc)
    {
      if (station != null && tsRawDataRef != null && tsRawData2 != null)
      {
        TSRawData tempTSRawData = null;
        var calc = new CalcOffsetTS();
        if (calc.CalcCylinder(station, tsRawDataRef, tsRawData2, tsRawData3, offsetSD))
        {
          tempTSRawData = calc.TSRawData;
        }

        if (tempTSRawData != null)
        {
          // Keeps the raw inputs on the Offset record: the reference observation's distance,
          // angles and target height, the second observation's angles, and calc.Radian.
          // CircleAddSD is fixed at zero.
          tempTSRawData.Offset.CircleSD = tsRawDataRef.SlopeDistance;
          tempTSRawData.Offset.CircleHA = tsRawDataRef.HorizontalAngle;
          tempTSRawData.Offset.CircleVA = tsRawDataRef.VerticalAngle;
          tempTSRawData.Offset.CircleTH = tsRawDataRef.TargetHeight;
          tempTSRawData.Offset.CircleAddSD = 0.0;
          tempTSRawData.Offset.CircleHA1 = tsRawData2.HorizontalAngle;
          tempTSRawData.Offset.CircleVA1 = tsRawData2.VerticalAngle;
          tempTSRawData.Offset.CircleRadian = calc.Radian;
          // Example: with only two observations the type is CylinderNormal and the third angle
          // pair is Angle.DataEmpty. With three, the type is CylinderDetail and the pair holds the
          // third observation's HA and VA.
          if (tsRawData3 == null)
          {
            tempTSRawData.Offset.OffsetType = (int)BasicMeasureOffsetLogic.OffsetType.CylinderNormal;
            tempTSRawData.Offset.CircleHA2 = Angle.DataEmpty;
            tempTSRawData.Offset.CircleVA2 = Angle.DataEmpty;
          }
          else
          {
            tempTSRawData.Offset.OffsetType = (int)BasicMeasureOffsetLogic.OffsetType.CylinderDetail;
            tempTSRawData.Offset.CircleHA2 = tsRawData3.HorizontalAngle;
            tempTSRawData.Offset.CircleVA2 = tsRawData3.VerticalAngle;
          }

          tsRawDataCalc.Copy(tempTSRawData);
          return true;
        }
      }
      return false;
    }
  }
}
