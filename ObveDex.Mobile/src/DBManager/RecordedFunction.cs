using RecordedFunctionT = ObveDex.Mobile.App.SurveyCoordinate.RecordedFunctionT;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Which survey function recorded a coordinate (stored as Coordinate.RecordedFunction). It is
    /// SurveyCoordinate.RecordedFunctionT under the name the database layer uses: each value is taken
    /// from there, so a cast between the two keeps its meaning.
    /// </summary>
    public enum RecordedFunction
    {
        Undefined = (int)RecordedFunctionT.Undefined,
        BasicMeasure = (int)RecordedFunctionT.BasicMeasure,
        FormControl = (int)RecordedFunctionT.FormControl,
        XSecCoordMeasure = (int)RecordedFunctionT.XSecCoordMeasure,
        ExistingMeasure = (int)RecordedFunctionT.ExistingMeasure,
        Stakeout = (int)RecordedFunctionT.Stakeout,
        StakeoutRoad = (int)RecordedFunctionT.StakeoutRoad,
        StationSetup = (int)RecordedFunctionT.StationSetup,
        XRadialMeasure = (int)RecordedFunctionT.XRadialMeasure,
        Other = (int)RecordedFunctionT.Other,
        RemoteRDM = (int)RecordedFunctionT.RemoteRDM,
    }
}
