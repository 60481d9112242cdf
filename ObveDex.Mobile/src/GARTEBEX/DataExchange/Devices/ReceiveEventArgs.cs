/*
 * Carries the BTCommand type reported by BTCommon's progress and completion events.
 */
using System;

namespace GARTEBEX.DataExchange.Devices
{
    public class ReceiveEventArgs : EventArgs
    {
        public ReceiveEventArgs(BTCommand.Type type)
        {
            this.Type = type;
        }

        /**
        * 受信要求イベント
        * Param:	Type	受信イベント種別
        * Return:	なし
        **/
        public BTCommand.Type Type { get; private set; }        // 大文字
    }
}
