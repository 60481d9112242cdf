namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Which end of a line an offset is measured from.
    /// </summary>
    public enum ReferencePositionType
    {
        StartPoint,
        EndPoint,
    }
}
