namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Part of the earthwork a composed point belongs to (stored as ComponentType). Schema 2.0 tells
    /// fill and cut apart; later schemas write the plain names.
    /// </summary>
    public enum ComponentType
    {
        Undefined,
        Roadbed,
        RoadbedFill,
        RoadbedCut,
        Slope,
        SlopeFill,
        SlopeCut,
        Berm,
        BermFill,
        BermCut,
        Other,
    }
}
