/*
 * Carries a SerialData kind for data-received handlers, set once through the constructor because
 * EventType is get-only.
 */
using System;
using System.IO.Ports;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    ///     受信処理開始を含む変更したイベント
    /// </summary>
    public class SerialDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// 処理開始イベント
        /// </summary>
        public SerialData EventType { get; }

        /// <summary>
        /// Without an argument, EventType keeps the enum's default value.
        /// </summary>
        public SerialDataReceivedEventArgs()
        {
        }

        public SerialDataReceivedEventArgs(SerialData eventType)
        {
            EventType = eventType;
        }
    }
}
