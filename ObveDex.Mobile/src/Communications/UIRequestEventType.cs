namespace ObveDex.Mobile.Communications
{
    /// <summary>画面への要求イベント種別 (UIRequestEventArgs carries it; no request is raised yet).</summary>
    public enum UIRequestEventType
    {
    }
}
