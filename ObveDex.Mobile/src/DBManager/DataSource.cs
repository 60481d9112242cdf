using DataSourceT = ObveDex.Mobile.App.SurveyCoordinate.DataSourceT;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Where a coordinate came from (stored as Coordinate.DataSource). It is SurveyCoordinate.DataSourceT
    /// under the name the database layer uses: each value is taken from there, so a cast between the two
    /// keeps its meaning.
    /// </summary>
    public enum DataSource
    {
        Undefined = (int)DataSourceT.Undefined,
        ManuallyInput = (int)DataSourceT.ManuallyInput,
        Upload = (int)DataSourceT.Upload,
        Design = (int)DataSourceT.Design,
        AutomaticallyInput = (int)DataSourceT.AutomaticallyInput,
        Measure = (int)DataSourceT.Measure,
        Resection = (int)DataSourceT.Resection,
        Gnss = (int)DataSourceT.Gnss,
        GnssAlonePositioning = (int)DataSourceT.GnssAlonePositioning,
        GnssTransCoord = (int)DataSourceT.GnssTransCoord,
        StakeoutGPS = (int)DataSourceT.StakeoutGPS,
        StakeoutTS = (int)DataSourceT.StakeoutTS,
        Tp2ndStaCalc = (int)DataSourceT.Tp2ndStaCalc,
    }
}
