namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Asks the user during an XML import; the answer is true to go on (see <see cref="MessageType"/>).
    /// </summary>
    public delegate bool MessageDelegate(MessageType messageType);
}
