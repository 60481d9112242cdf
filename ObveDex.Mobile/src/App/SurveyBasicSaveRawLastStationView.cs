/*
 * Builds the screen that reuses the last usable station for the current setup. OnInitialzeView
 * shows that station's backsight name, instrument name and instrument height as read-only. DoWork
 * has BasicMsrInputRawLastStationTool look the station up again, apply its backsight angle and
 * copy it into the current station.
 */
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
  public class SurveyBasicSaveRawLastStationView : BaseSurveyBasicSaveRawStationView
  {
    public SurveyBasicSaveRawLastStationView(DataCenter dataCenter, TSRawData tsRawData)
      : base(dataCenter, tsRawData)
    {
      this.ViewTitle = Properties.Resources.ViewTitle_LastStation;
    }


    /// <summary>
    /// The tool searches for the last station again rather than using the one shown.
    /// </summary>
    public bool DoWork(TSRawData tsRawData, TSControl tsControl)
    {
      return BasicMsrInputRawLastStationTool.SetupLastStation(this.DataCenter, tsControl, tsRawData);
    }

    public override void OnInitialzeView()
    {
      Station lastStation = SurveyBasicRecordFlow.GetLastStation(this.DataCenter);
      if (lastStation != null)
      {
        // When no station is found, the fields stay editable and keep their values.
        this.ViewBSName.Item = lastStation.BackSightName;
        this.ViewInstName.Item = lastStation.InstrumentName;
        this.ViewHeightInst.Item = lastStation.InstrumentHeight;
        this.ViewBSName.ReadOnly = true;
        this.ViewInstName.ReadOnly = true;
        this.ViewHeightInst.ReadOnly = true;
      }
    }
  }

  internal class BasicMsrInputRawLastStationTool
  {
    public static bool SetupLastStation(DataCenter dataCenter, TSControl tsControl, TSRawData tsRawData)
    {
      var lastStation = SurveyBasicRecordFlow.GetLastStation(dataCenter);
      // Returns false when the data center, observation or last station is missing.
      if (dataCenter != null && tsRawData != null && tsRawData != null && lastStation != null)
      {
        SetHangle(tsControl, tsRawData, lastStation);

        // The copy replaces the current station's data. A Local-way station is copied but not
        // marked as set up.
        dataCenter.CurrentStation.Copy(lastStation);
        if (lastStation.SetupWay != SetupWay.Local)
        {
          dataCenter.CurrentStation.SetSetupDone(true);
        }

        return true;
      }
      return false;
    }

    private static bool SetHangle(TSControl tsControl, TSRawData tsRawData, Station lastStation)
    {
      if (tsControl != null && tsRawData != null && lastStation != null)
      {
        var iof = new DebugPrmIO();
        iof.Read();

        // Only DebugWay.Release applies the angle. The observation gets the normalized backsight
        // angle with its vertical angle kept, and the instrument gets the backsight angle as
        // stored. Any other value changes nothing yet still returns true.
        switch (iof.StationSetupWay)
        {
          case DebugWay.Release:
            var ha = lastStation.BackSightAngle;
            ha = ha.Normalization();
            tsRawData.SetAngle(ha, tsRawData.VerticalAngle);

            tsControl.SetHAngle(lastStation.BackSightAngle);
            break;
        }
        return true;
      }
      return false;
    }
  }
}
