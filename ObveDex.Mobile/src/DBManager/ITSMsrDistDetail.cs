namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Marks the records that hold a total-station distance measurement (total-station, backsight
    /// and traverse raw data).
    /// </summary>
    public interface ITSMsrDistDetail
    {
    }
}
