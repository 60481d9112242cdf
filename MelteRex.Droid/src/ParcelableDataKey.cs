namespace MelteRex.Droid
{
    /// <summary>
    /// The ParcelableData.ID with which a screen tells the screen that started it which screen
    /// returned; negative, so it stands apart from the record IDs that other results carry.
    /// </summary>
    public static class ParcelableDataKey
    {
        public const int Key_XSectionUserDup = -1;
        public const int Key_XSectionUserMeasureTSFragment = -2;
        public const int Key_XSectionUserMeasureGNSSFragment = -3;
    }
}
