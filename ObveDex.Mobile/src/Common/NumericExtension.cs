namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Turns a plain number into an angle (radians) or a distance (metres).
    /// </summary>
    public static class NumericExtension
    {
        public static Angle ToAngle(this double value)
        {
            return new Angle(value);
        }

        public static Angle ToAngle(this int value)
        {
            return new Angle(value);
        }

        public static Distance ToDistance(this double value)
        {
            return new Distance(value);
        }
    }
}
