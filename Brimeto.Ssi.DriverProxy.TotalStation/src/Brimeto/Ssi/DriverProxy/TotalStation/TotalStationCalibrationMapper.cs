/*
 * Extends SsiCalibration with the calibrations specific to total stations. A calibration container
 * proxy whose type is one of eight total-station types is narrowed to its specific proxy interface
 * and wrapped in the matching bridge class. The same eight types are translated to
 * CalibrationTypeTotalStation values. Any other type goes to the base implementations. The two
 * switches list the same cases, so a type added to only one would get a total-station wrapper with
 * the base type mapping, or the reverse.
 */
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

namespace Brimeto.Ssi.DriverProxy.TotalStation {
  using Brimeto.Ssi.DriverProxy.Common.Bridge;

  using Brimeto.Ssi.DriverProxy.Common.Bridge.Features.Calibration;

  using Brimeto.Ssi.DriverProxy.Common.Wrapper;


  using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;

  using Brimeto.Ssi.Interfaces.Calibration;

  using Brimeto.Ssi.Interfaces.TotalStation.Calibration;

  internal class TotalStationCalibrationMapper : SsiCalibration {
    /// <summary>
    /// Kept as its own field because every wrapper built in MapCalibration needs it, besides being
    /// passed to the base.
    /// </summary>
    private readonly ProxySensor proxySensor;

    public TotalStationCalibrationMapper(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy) : base(proxySensor, interfaceProxy) {
      this.proxySensor = proxySensor;
    }

    /// <summary>
    /// Example: a container whose getType returns TrunnionAxisError is narrowed with
    /// getTrunnionAxisErrorCalibration and returned as a TrunnionAxisCalibration.
    /// </summary>
    protected override CalibrationContainer MapCalibration(ICalibrationContainerProxy calibrationContainerProxy) {
      // Each case returns directly, so at most one wrapper is built for each call.
      switch(calibrationContainerProxy.getType()) {
        case CalibrationTypeProxy.AutolockAutomatic: {
          return new AutolockCalibration2(this.proxySensor, IAutolockAutomaticCalibrationProxy.getAutolockAutomaticCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.Autolock: {
          return new AutolockCalibrationBridge(this.proxySensor, IAutolockCalibrationProxy.getAutolockCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.CollimationError: {
          return new CollimationCalibration(this.proxySensor, ICollimationErrorCalibrationProxy.getCollimationErrorCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.TrunnionAxisError: {
          return new TrunnionAxisCalibration(this.proxySensor, ITrunnionAxisErrorCalibrationProxy.getTrunnionAxisErrorCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.CollimationAndTrunnionAxisError: {
          return new CollimationTrunnionCalibration(this.proxySensor, ICollimationAndTrunnionAxisErrorCalibrationProxy.getCollimationAndTrunnionAxisErrorCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.Compensator: {
          return new TiltCompensatorCalibration(this.proxySensor, ITiltCompensatorCalibrationProxy.getTiltCompensatorCalibration(calibrationContainerProxy));
        }

        // GreenLaserCalibration reports no parameters or requirements, so callers can only read
        // steps and run it.
        case CalibrationTypeProxy.GreenHighPowerLaser: {
          return new GreenLaserCalibration(this.proxySensor, IGreenHighPowerLaserCalibrationProxy.getGreenHighPowerLaserCalibration(calibrationContainerProxy));
        }

        case CalibrationTypeProxy.FieldCalibrationAutomatic: {
          return new FieldCalibrationAdapter(this.proxySensor, IFieldCalibrationAutomaticProxy.getFieldCalibrationAutomatic(calibrationContainerProxy));
        }
      }

      // Reached only for types not matched above, so any calibration types the base knows still
      // map.
      return base.MapCalibration(calibrationContainerProxy);
    }

    /// <summary>
    /// Example: CalibrationTypeProxy.Compensator becomes CalibrationTypeTotalStation.Compensator,
    /// which matches the TiltCompensatorCalibration that MapCalibration builds for it.
    /// </summary>
    protected override CalibrationType MapCalibrationType(CalibrationTypeProxy calibrationTypeProxy) {
      switch(calibrationTypeProxy) {
        case CalibrationTypeProxy.AutolockAutomatic: {
          return CalibrationTypeTotalStation.AutolockAutomatic;
        }

        case CalibrationTypeProxy.Autolock: {
          return CalibrationTypeTotalStation.Autolock;
        }

        case CalibrationTypeProxy.CollimationError: {
          return CalibrationTypeTotalStation.CollimationError;
        }

        case CalibrationTypeProxy.TrunnionAxisError: {
          return CalibrationTypeTotalStation.TrunnionAxisError;
        }

        case CalibrationTypeProxy.CollimationAndTrunnionAxisError: {
          return CalibrationTypeTotalStation.CollimationAndTrunnionAxisError;
        }

        case CalibrationTypeProxy.Compensator: {
          return CalibrationTypeTotalStation.Compensator;
        }

        case CalibrationTypeProxy.GreenHighPowerLaser: {
          return CalibrationTypeTotalStation.GreenHighPowerLaser;
        }

        case CalibrationTypeProxy.FieldCalibrationAutomatic: {
          return CalibrationTypeTotalStation.FieldCalibrationAutomatic;
        }
      }

      // Types the switch does not list are left to the base mapping.
      return base.MapCalibrationType(calibrationTypeProxy);
    }
  }
}
