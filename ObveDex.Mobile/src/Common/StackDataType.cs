namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Kind of text a stack (input history) holds: plain text, a point name or a number.
    /// </summary>
    public enum StackDataType
    {
        Nomal = 0,
        PointName,
        Number,
        Auto,
        POINT_NAME = PointName,
    }
}
