// Stand-in for the Brimeto SDK's total-station target, calibration, service-info, correction and accuracy
// interfaces that Brimeto.Ssi.Interfaces.TotalStation names and lacks; compiled into its assembly.
// Written from their callers and from the Brimeto.Ssi.DriverCommon.Interfaces.TotalStation classes that implement them.
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    public interface IPrismTarget : ITarget
    {
    }

    public interface IPrismFinelockTarget : IPrismTarget
    {
    }

    public interface IPrismFinelockLongRangeTarget : IPrismTarget
    {
    }

    public interface IPrismLongRangeTarget : IPrismTarget
    {
    }

    public interface ICateye360DegreeTarget : IPrismWithSizeTarget
    {
    }

    public interface ICateyeStickerTarget : IPrismWithSizeTarget
    {
    }

    public interface IReflectiveFoilStickerTarget : IPrismWithSizeTarget
    {
    }

    public interface IBrimeto360PassiveTarget : IPrismAdvancedTarget
    {
    }

    public interface IBrimetoMultiTrackPassiveTarget : IPrismAdvancedTarget
    {
    }

    public interface IBrimetoActiveTrack360Target : IPrismIdTarget
    {
    }

    public interface IBrimetoMultiTrackMachineControlTarget : IPrismIdTarget
    {
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.Corrections
{
    /// <summary>A collimation error: the horizontal and vertical offsets of the line of sight.</summary>
    public interface ICollimationError
    {
        double HorizontalAngle { get; }

        double VerticalAngle { get; }
    }

    public interface IOpticalCollimationError : ICollimationError
    {
    }

    public interface ITrackerCollimationError : ICollimationError
    {
    }

    public interface IGreenHighPowerLaserCollimationError : ICollimationError
    {
    }

    public interface ITrunnionAxisError
    {
        double Angle { get; }
    }

    public interface ITiltOffset
    {
        double Trunnion { get; }

        double Sighting { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.InstrumentAccuracies
{
    public interface IInstrumentAccuracyTotalStation
    {
        double HorizontalAngleAccuracy { get; }

        double VerticalAngleAccuracy { get; }

        double EDMAccuracyAdditionConstant { get; }

        double EDMAccuracyScaleFactor { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.Calibration
{
    using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

    public interface ICalibrationRequirementSlopeDistance : ICalibrationRequirement
    {
        double SlopeDistanceMin { get; }

        double SlopeDistanceMax { get; }
    }

    public interface ICalibrationRequirementVerticalAngle : ICalibrationRequirement
    {
        double VerticalAngleMin { get; }

        double VerticalAngleMax { get; }
    }

    public interface ICalibrationResultCollimationError : ICalibrationResult, ICollimationError
    {
    }

    public interface ICalibrationResultGreenHighPowerLaserCollimationError : ICalibrationResult, ICollimationError
    {
    }

    public interface ICalibrationResultTrunnionAxisError : ICalibrationResult, ITrunnionAxisError
    {
    }

    public interface ICalibrationResultAutoFocusOffset : ICalibrationResult
    {
        double OffsetFace1 { get; }

        double OffsetFace2 { get; }
    }

    /// <summary>The trunnion axis error calibration, run after the collimation error calibration.</summary>
    public abstract class TrunnionAxisErrorCalibration : CalibrationContainer
    {
        public override CalibrationType Type => CalibrationTypeTotalStation.TrunnionAxisError;
    }

    /// <summary>The calibration of the laser's focus.</summary>
    public abstract class LaserFocusCalibration : CalibrationContainer
    {
        public override CalibrationType Type => CalibrationTypeTotalStation.LaserFocus;
    }
}

namespace Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo
{
    using System;
    using Brimeto.Ssi.Interfaces.ServiceInfo;

    /// <summary>Whether the laser needs service.</summary>
    public interface ILaserNeedsServiceInfo : IServiceInfo<bool>
    {
    }

    /// <summary>How long the laser has run at low power.</summary>
    public interface ILaserLowPowerRuntimeInfo : IServiceInfo<TimeSpan>
    {
    }

    /// <summary>How long the laser has run at high power.</summary>
    public interface ILaserHighPowerRuntimeInfo : IServiceInfo<TimeSpan>
    {
    }
}
