namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// 接続イベント種別. The links raise Connected, Disconected and ConnectionLost; the screens
    /// name a dropped or failed link in their own words, which stand for ConnectionLost, so the
    /// reconnect prompt that waits for Unexpected sees every one of them.
    /// </summary>
    public enum ConnectionEventType
    {
        Unknown = -1,
        Connected,
        Disconected,
        ConnectionLost,
        GNSSInitFailed,
        Searching,
        Cancelled,
        Result,
        Om30EmergencyStop,
        Disconnected = Disconected,
        Unexpected = ConnectionLost,
        CommunicatonError = ConnectionLost,
        ConnectionError = ConnectionLost,
        ConnFailed_NoReason = ConnectionLost,
        ErrorOccurred = ConnectionLost,
        NmeaDisconnected = ConnectionLost,
        Request = ConnectionLost,
    }
}
