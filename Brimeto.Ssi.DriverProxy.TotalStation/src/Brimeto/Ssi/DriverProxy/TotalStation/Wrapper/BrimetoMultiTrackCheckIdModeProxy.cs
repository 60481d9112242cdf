/*
 * Two multi-track check-ID modes, pinned to the integers 0 and 1.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum BrimetoMultiTrackCheckIdModeProxy
    {
        TMTCIM_Active = 0,
        TMTCIM_SemiActive = 1
    }
}
