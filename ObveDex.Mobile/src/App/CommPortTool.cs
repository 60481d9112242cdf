/*
 * AutoConnect returns true for any controller, so callers that check it always go on.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    class CommPortTool
    {
        public static bool AutoConnect(TSControl tsControl)
        {
            return true;
        }
    }
}
