/*
 * Converts between UTC and local time by adding or subtracting the current local offset.
 */
using System;

namespace ObveDex.Mobile.App
{
    public static class DateTimeExtensions
    {
        public static DateTime ToLocalTimeX(this DateTime dateTime)
        {
            return dateTime.Add(DateTimeExtensions.LocalTimeOffset());
        }

        public static DateTime ToUtcTimeX(this DateTime dateTime)
        {
            return dateTime.Add(-DateTimeExtensions.LocalTimeOffset());
        }

        public static TimeSpan LocalTimeOffset()
        {
            TimeZoneInfo localEpoch = TimeZoneInfo.Local;
            // Adds one hour when daylight saving applies now, whatever date the converted value
            // holds.
            return localEpoch.BaseUtcOffset.Add(TimeSpan.FromHours(localEpoch.IsDaylightSavingTime(DateTime.Now) ? 1 : 0));
        }
    }
}
