namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Limits of the station set-up: a resection takes ResectionMin to ResectionMax known points.
    /// </summary>
    public static class StationProc
    {
        public const int ResectionMin = 2;
        public const int ResectionMax = 10;
    }
}
