/*
 * Shows a computed coordinate read-only and saves it as a point. Initialize computes the
 * coordinate from the raw observation through BasicMsrRecordCoordTool and fills the name and three
 * coordinate fields. It must succeed before DoWork or BasicMsrAddToDB, which use the tool it
 * creates. Saving validates the coordinate, checks for point-name clashes with stored points and
 * then with the current station's instrument name, and adds the point either as new or as an
 * overwrite. When the station is not set up, BasicMsrAddToDB stores new raw data instead of a
 * coordinate.
 */
using System.Threading.Tasks;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
  public class SurveyBasicSaveCoordDataView : BaseCoordInputView
  {
    public SurveyBasicSaveCoordDataView(DataCenter dataCenter) : base(dataCenter)
    {
      this.ViewTitle = Properties.Resources.ViewTitle_SaveCoord;
      this.ViewCoordN.ReadOnly = true;
      this.ViewCoordE.ReadOnly = true;
      this.ViewCoordZ.ReadOnly = true;
      this.LayoutType = LayoutType.Normal;
    }

    private BasicMsrRecordCoordTool BasicMsrRecord
    {
      set;
      get;
    }

    /// <summary>
    /// Returns false when rawData is null, leaving the fields and BasicMsrRecord as they were.
    /// </summary>
    public bool Initialize(BaseRawData rawData)
    {
      if (rawData != null)
      {
        var resource = new CoordinateResources();
        this.BasicMsrRecord = new BasicMsrRecordCoordTool(this.DataCenter);
        this.BasicMsrRecord.CalcCoordinate(rawData);
        this.ViewPointName.Item = BasicMsrRecord.Coord.PointName;
        // CoordinateResources decides which coordinate components go into the first, second and
        // third fields.
        this.ViewCoordN.Item = resource.GetCoordinateFirst(BasicMsrRecord.Coord);
        this.ViewCoordE.Item = resource.GetCoordinateSecond(BasicMsrRecord.Coord);
        this.ViewCoordZ.Item = resource.GetCoordinateThird(BasicMsrRecord.Coord);
        return true;
      }
      return false;
    }

    public async Task<bool> DoWork()
    {
      var coordinate = this.BasicMsrRecord.GetCoordinate(this.ViewPointName.Item,
        this.ViewPointCode.Item, this.ViewNote.Item);
      // Reads the fields as edited, so the name, code and note typed by the user go into the saved
      // point.
      if (CheckInputCoordData(coordinate.Coordinate))
      {
        var overWriteData = await CheckSameNameOverWriteEx(this.DataCenter, coordinate);
        // The clash result picks the save mode: an existing name cancels, OverWrite saves with the
        // overwrite flag set, and a unique name saves as new. Any other result returns false.
        switch (overWriteData.Result)
        {
          case PointNameStatus.ExsitSamePointName:
            return false;
          case PointNameStatus.OverWrite:
            return this.BasicMsrRecord.AddToDB(overWriteData.Coordinate, this.ViewNote.Item, true);
          case PointNameStatus.UniquePointName:
            return this.BasicMsrRecord.AddToDB(overWriteData.Coordinate, this.ViewNote.Item, false);
        }
      }
      return false;
    }

    /// <summary>
    /// Hides the base member with new. The instrument-name check runs only after the base check
    /// found the name unique, so an OverWrite result passes through unchanged. Null arguments give
    /// null.
    /// </summary>
    new private static async Task<AsyncData> CheckSameNameOverWriteEx(
      DataCenter dataCenter, SurveyCoordinate coordinate)
    {
      if (dataCenter != null && coordinate != null)
      {
        var data = await CheckSameNameOverWrite(dataCenter, coordinate);
        if (data.Result == PointNameStatus.UniquePointName)
        {
          data.Result = CheckSameNameOverWriteStation(dataCenter, coordinate);
        }

        return data;
      }
      return null;
    }
    
    /// <summary>
    /// A point may not share the current station's instrument name: that case warns and returns
    /// ExsitSamePointName. Otherwise it returns UniquePointName, and it never returns OverWrite.
    /// </summary>
    public static PointNameStatus CheckSameNameOverWriteStation(DataCenter dataCenter, SurveyCoordinate coordinate)
    {
      if (dataCenter != null && coordinate != null)
      {
        if (dataCenter.CurrentStation.InstrumentName == coordinate.PointName)
        {
          MesBox.ShowWarning(Properties.Resources.DataOperationMessage_FailRecordSameName);
          return PointNameStatus.ExsitSamePointName;
        }
      }
      return BaseCoordInputView.PointNameStatus.UniquePointName;
    }

    /// <summary>
    /// Wraps a bare name in a coordinate and maps the status to a bool: true for UniquePointName or
    /// OverWrite.
    /// </summary>
    private static bool CheckSameNameOverWriteStation(DataCenter instance, string pointName)
    {
      SurveyCoordinate coordinate = new SurveyCoordinate();
      coordinate.PointName = pointName;
      switch (CheckSameNameOverWriteStation(instance, coordinate))
      {
        case BaseCoordInputView.PointNameStatus.UniquePointName:
        case BaseCoordInputView.PointNameStatus.OverWrite:
          return true;
      }
      return false;
    }

    public async Task<bool> BasicMsrAddToDB()
    {
			// Without a station setup, the point is saved as new raw data with an empty note after
			// only the instrument-name check, and the coordinate path below is skipped.
			if (!ReferencePotionRecordTool.CheckStationSetup(this.DataCenter))
			{
        return (CheckSameNameOverWriteStation(this.DataCenter, this.ViewPointName.Item) &&
          this.BasicMsrRecord.AddToDB_NewRawData(this.ViewPointName.Item, string.Empty));
			}

      // Same flow as DoWork, but with an empty code and note.
      var coordinate = this.BasicMsrRecord.GetCoordinate(this.ViewPointName.Item, string.Empty, string.Empty);
      if (CheckInputCoordData(coordinate.Coordinate))
      {
        var overWriteData = await CheckSameNameOverWriteEx(this.DataCenter, coordinate);
        switch (overWriteData.Result)
        {
          case PointNameStatus.ExsitSamePointName:
            return false;
          case PointNameStatus.OverWrite:
            return this.BasicMsrRecord.AddToDB(overWriteData.Coordinate, string.Empty, true);
          case PointNameStatus.UniquePointName:
            return this.BasicMsrRecord.AddToDB(overWriteData.Coordinate, string.Empty, false);
        }
      }
      return false;
    }
  }
}
