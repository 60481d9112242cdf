namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Instrument class of a station (stored as EquipmentType).
    /// </summary>
    public enum EquipmentType
    {
        Undefined,
        None,
        Class1,
        Class2,
        Class3,
        Class4,
        RTK_GNSS,
    }
}
