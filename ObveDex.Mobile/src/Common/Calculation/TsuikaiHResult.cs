namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Result of the horizontal angle check, in tenths of a second: the readings reduced to the
    /// reference direction, the double angles and angle differences of each pair of sets, and
    /// the spread of both over all pairs for each direction. An empty cell is null.
    /// </summary>
    public struct TsuikaiHResult
    {
        public int?[,] SrcAngle;
        public int?[,] Baikaku;
        public int?[,] Kakusa;
        public int?[] BaikatuSa;
        public int?[] KansokuSa;
    }
}
