namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Order of a coordinate list sort: New first (ascending) or Old first.
    /// </summary>
    public enum Sort_Order
    {
        New = 0,
        Old = 1,
        Ascending = New,
    }
}
