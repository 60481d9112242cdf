/*
 * Twenty-two target types with explicit codes 0 to 21; since every value is spelled out, inserting
 * or reordering a member never shifts another member's integer.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    public enum TargetTypeProxy
    {
        /// <summary>
        /// Zero, the value an uninitialised field of this type holds, is TT_DirectReflex.
        /// </summary>
        TT_DirectReflex = 0,
        TT_DirectReflexHighPowerLaser = 1,
        TT_DirectReflexAdvanced = 2,
        TT_Prism = 3,
        TT_PrismId = 4,
        TT_PrismAdvanced = 5,
        TT_Brimeto360 = 6,
        TT_Brimeto360Passive = 7,
        TT_BrimetoMultiTrack = 8,
        TT_BrimetoMultiTrackPassive = 9,
        TT_BrimetoMultiTrackMachineControl = 10,
        TT_PrismFinelock = 11,
        TT_PrismFinelockLongRange = 12,
        TT_PrismLongRange = 13,
        TT_GreenHighPowerLaser = 14,
        TT_BrimetoActiveTrack360 = 15,
        TT_PrismWithSize = 16,
        TT_ReflectiveFoilSticker = 17,
        TT_CateyeSticker = 18,
        TT_Prism360Degree = 19,
        TT_Cateye360Degree = 20,
        TT_LaserPointerAdvanced = 21
    }
}
