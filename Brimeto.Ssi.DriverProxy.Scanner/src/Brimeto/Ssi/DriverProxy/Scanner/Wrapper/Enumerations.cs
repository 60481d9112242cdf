/*
 * Declares three enumerations for scan presets, resolution types and scan state, each numbered
 * explicitly from zero so every member keeps a fixed integer value.
 */
using Brimeto.Ssi.DriverCommon.Core;
using Brimeto.Ssi.DriverProxy.Common;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper
{
    public enum PresetTypeProxy
    {
        PresetType_Coarse = 0,
        PresetType_Standard = 1,
        PresetType_Fine = 2,
        PresetType_SuperFine = 3
    }

    /// <summary>
    /// Values run 0 to 6 with no gaps; casting any other integer here still compiles but matches no
    /// named member.
    /// </summary>
    public enum ResolutionTypeProxy
    {
        ResolutionType_Angular = 0,
        ResolutionType_Spatial = 1,
        ResolutionType_PresetAngles = 2,
        ResolutionType_PresetSpatials = 3,
        ResolutionType_TimeBased = 4,
        ResolutionType_Speed = 5,
        ResolutionType_PresetSpeed = 6
    }

    public enum ScanStateProxy
    {
        ScanState_Idle = 0,
        ScanState_Starting = 1,
        ScanState_Running = 2,
        ScanState_Suspending = 3,
        ScanState_Suspended = 4,
        ScanState_Resuming = 5,
        ScanState_Stopping = 6
    }
}
