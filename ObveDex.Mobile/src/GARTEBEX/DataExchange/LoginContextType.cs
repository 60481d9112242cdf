namespace GARTEBEX.DataExchange
{
    /// <summary>
    /// Service a login context belongs to: TCC is the cloud file service, TC the Connect service.
    /// </summary>
    public enum LoginContextType
    {
        None,
        TC,
        TCC
    }
}
