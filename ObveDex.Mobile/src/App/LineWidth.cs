namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Width of a drawn line: Regular draws 4, any other value 8 (CadDraw.DrawLine).
    /// </summary>
    public enum LineWidth
    {
        Regular = 0,
    }
}
