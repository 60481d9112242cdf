namespace GARTEBEX.DataExchange.WebClient
{
    /// <summary>
    /// static connection strings to allow quick switch of dev / stage 
    /// services without changing dozens of classes.
    /// </summary>
    internal static class DevStageConstants
    {
        /// <summary>
        /// Passed to the identity client created for every Connect login.
        /// </summary>
        public readonly static string BrimetoIdentityConsumerKey = "YOUR_CONSUMER_KEY";
        public readonly static string BrimetoIdentityConsumerSecret = "YOUR_CONSUMER_SECRET";
        public readonly static string BrimetoIdentityUrlBase = "https://identity-stg.brimeto.com";
        /// <summary>
        /// Not readonly. Default Connect API root, used when no region is set and for the region
        /// list.
        /// </summary>
        public static string ConnectUrlBase = "https://app.stage.connect.brimeto.com/tc/api/2.0";
        public readonly static string TCCUrlBase = "https://www.myconnectedsite.com/tcc";
    }
}
