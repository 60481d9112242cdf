namespace GARTEBEX.DataExchange.Models
{
    /// <summary>
    /// Error body that the web services send back with a failed request.
    /// </summary>
    public class ErrorInfo
    {
        public string errorid { get; set; }
        public string message { get; set; }
    }
}
