namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Error state of an RTK solution.
    /// </summary>
    public enum RTKErrorStatus
    {
        RTKERROR_NONE,
        LINK_DOWN,
        NO_DATA_SYNCED,
        PORT_INT,
        RTK_CMR_Port_Fault,
        TOO_FEW_SATELLITES,
        SATELLITES_LESS_5,
        LOCALSATS_LESS_4,
        ROVER_SATS_LESS_4,
        ROVER_SATS_LESS_1,
        COMMON_SATS_LESS_1,
        INSUFFICIENT_SECON_FRE,
    }
}
