namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Dimension of a calculation or a stored setting. Logged as 0 = 2D, 1 = 3D (LogAttribute).
    /// </summary>
    public enum Dimention
    {
        Dimention_2D = 0,
        Dimention_3D = 1,
        Three = Dimention_3D,
        Three_Dimentiaon = Dimention_3D,
    }
}
