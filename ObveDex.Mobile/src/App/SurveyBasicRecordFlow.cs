/*
 * Decides how a basic survey measurement is recorded. It works out whether an observation is saved
 * as coordinates or raw data, whether the current station has StationID 0, whether a job is open,
 * and which earlier station can be reused. GetLastStation scans the stored stations from the end
 * of the list. It skips stations that ClearUnUseStation reports and stations whose raw data is
 * linked to XMeasure points, then returns a fresh database copy of the first match.
 */
using System;
using System.Threading.Tasks;

using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
  public class SurveyBasicRecordFlow
  {
		public enum RecordDataType
		{
			None,
			Coordinate,
			Raw,
		}

    /// <summary>
    /// Many names are aliases sharing a value, so they cannot be separate case labels. A name
    /// without an initializer takes the previous value plus one: ManualMeasure follows TeigiKent
    /// (3) and so equals 4, the same as SubMenu.
    /// </summary>
    public enum NextPage
    {
			None,
			JobSelect,
    	SaveCoord,
    	RecordRaw,
			SubMenu,
			Header_Nont,
			CoordinateInput = SaveCoord,
			TeigiKent = RecordRaw,
			// Names the Android screens use.
			ManualMeasure,
			UseSaveData = SaveCoord,
			Code = SaveCoord,
			ModuleCoordinate = SaveCoord,
			RecordType = RecordRaw,
			Raw = RecordRaw,
			ModuleRawData = RecordRaw,
			DataSaveMethods = Header_Nont,
    }
		
		
		public SurveyBasicRecordFlow(DataCenter dataCenter)
    {
      this.DataCenter = dataCenter;
    }

		private DataCenter DataCenter
		{
			get;
			set;
		}

		public RecordDataType IsSaveCoordinate(TSRawData tsRawData)
		{
			if ((tsRawData != null) && (this.DataCenter != null))
			{
				var station = this.DataCenter.CurrentStation;
				return IsSaveCoordinate(tsRawData, station);
			}
			return RecordDataType.None;
		}

		/// <summary>
		/// Returns Coordinate only when the observation has a slope distance and the station is not
		/// set up the Local way. An angle-only observation or a Local station gives Raw, and a null
		/// argument gives None.
		/// </summary>
		private static RecordDataType IsSaveCoordinate(TSRawData tsRawData, Station station)
		{
			if ((tsRawData != null) && (station != null))
			{
				if (tsRawData.SlopeDistance != Distance.DataEmpty)
				{
					if (station.SetupWay != SetupWay.Local)
					{
						return RecordDataType.Coordinate;
					}
					return RecordDataType.Raw;
				}
				return RecordDataType.Raw;
			}
			return RecordDataType.None;
		}

    public bool IsNotSetupStation()
    {
      return IsNotSetupStationMain(this.DataCenter);
    }

    /// <summary>
    /// True only for an existing current station whose StationID is 0. A null data center or
    /// station gives false.
    /// </summary>
    private static bool IsNotSetupStationMain(DataCenter dataCenter)
    {
      return ((dataCenter != null) && (dataCenter.CurrentStation != null) && (dataCenter.CurrentStation.StationID == 0)
        );
    }

    /// <summary>
    /// Tri-state result: true when a job is already open, null when the user agrees to the
    /// select-job question, false when they decline.
    /// </summary>
    public async Task<bool?> CheckSelected_JobInfo()
    {
      var jobCheck = new JobRoadCheck(DataCenter);
      if (jobCheck.IsOpenJob)
      {
        return true;
      }
      else
      {
        if (await jobCheck.ShowQuestion_SelectJob())
        {
          return null;
        }
        return false;
      }
    }

    #region Link to Xmeasure
    internal static Station GetLastStation(DataCenter dataCenter)
    {
      if (dataCenter == null)
      {
        return null;
      }
      var stations = DbStation.GetStationListFromDB(dataCenter.DBConnection);
      if (stations != null)
      {
        // Reversing the list makes the scan start from its last entry.
        stations.Reverse();
        foreach (var station in stations)
        {
          // ClearUnUseStation is called with false, and a true result skips this station.
          var detailInfo = BasicMeasureControl.ClearUnUseStation(dataCenter, station, false);
          if (detailInfo)
          {
            continue;
          }

          // A named station is returned unless XMeasure created it. An unnamed one is returned
          // only when its database copy was set up by BaseXYZ.
          var stName = GetStationName(dataCenter, station);
          if (stName != string.Empty)
          {
            if (IsCreatedByXMeasure(dataCenter, station, stName))
            {
              continue;
            }
            return StationControl.SearchDB(dataCenter, station.StationID);
          }
          else 
          {
            var stationX = StationControl.SearchDB(dataCenter, station.StationID);
            if (stationX != null && stationX.SetupWay == SetupWay.BaseXYZ)
            {
              return stationX;
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Takes the name from the point-name table via StnPointID. Without a point ID, a saved BaseXYZ
    /// station is named "1". Any other case, including a failed lookup, gives an empty string.
    /// </summary>
    private static string GetStationName(DataCenter dataCenter, DbStation station)
    {
      if (dataCenter != null && station != null)
      {
        if (station.StnPointID != null && station.StnPointID != 0)
        {
          var stName = DbPointNameControl.SearchDB(dataCenter.DBConnection, (int)station.StnPointID);
          if (stName != null && (false == string.IsNullOrEmpty(stName.PointName)))
          {
            return stName.PointName;
          }
        }
        else if (station.StationID != 0)
        {
          if (station.SetupWay == SetupWay.BaseXYZ)
          {
            return "1";
          }
        }
      }
      return string.Empty;
    }

    private static bool IsCreatedByXMeasure(DataCenter dataCenter, DbStation station, string stName)
    {
      if (dataCenter != null && station != null)
      {
        // Only local-coordinate stations with a name are checked, and only their first raw record.
        // The loop breaks after one pass and returns true if that record has an XMeasure point. A
        // null search result counts as no records.
        if (station.LocalCoordSys && stName != string.Empty)
        {
          foreach (var ditem in DbTSRawData.SearchDbByStationID(dataCenter.DBConnection, station.StationID) ?? new System.Collections.Generic.List<DbTSRawData>())
          {
            if (DbXMeasurePnt.SearchDbByTSRawID(dataCenter.DBConnection, ditem.TSRawID) != null)
            {
              return true;
            }
            break;
          }
        }
      }
      return false;
    }
    #endregion
  }
}
