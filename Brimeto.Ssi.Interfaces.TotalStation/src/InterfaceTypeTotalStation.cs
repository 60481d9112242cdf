using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.InternalMotionSensor;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;

namespace Brimeto.Ssi.Interfaces.TotalStation
{
    /// <summary>
    /// Defined Interface types for total stations.
    /// </summary>
    public class InterfaceTypeTotalStation : InterfaceType
    {
        /// <summary>
        /// Measurement interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiMeasurement> Measurement = new InterfaceType<ISsiMeasurement>("Measurement");

        /// <summary>
        /// Measure points interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiMeasurePoints> MeasurePoints = new InterfaceType<ISsiMeasurePoints>("MeasurePoints");

        /// <summary>
        /// Tracking interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiTracking> Tracking = new InterfaceType<ISsiTracking>("Tracking");

        /// <summary>
        /// Search interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiSearch> Search = new InterfaceType<ISsiSearch>("Search");

        /// <summary>
        /// Multi Target search interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiMultiTargetSearch> MultiTargetSearch = new InterfaceType<ISsiMultiTargetSearch>("MultiTargetSearch");

        /// <summary>
        /// Target interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiTargets> Target = new InterfaceType<ISsiTargets>("Target");

        /// <summary>
        /// Track light interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiTrackLight> TrackLight = new InterfaceType<ISsiTrackLight>("TrackLight");

        /// <summary>
        /// Reticle interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiReticle> Reticle = new InterfaceType<ISsiReticle>("Reticle");

        /// <summary>
        /// Reference circle interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiReferenceCircle> ReferenceCircle = new InterfaceType<ISsiReferenceCircle>("ReferenceCircle");

        /// <summary>
        /// Horizontal angle adjustment interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiHorizontalAngleAdjustment> HorizontalAngleAdjustment = new InterfaceType<ISsiHorizontalAngleAdjustment>("HorizontalAngleAdjustment");

        /// <summary>
        /// Laser plummet interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiLaserPlummet> LaserPlummet = new InterfaceType<ISsiLaserPlummet>("LaserPlummet");

        /// <summary>
        /// Target aiming interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiTargetAimingBeta> TargetAiming = new InterfaceType<ISsiTargetAimingBeta>("TargetAiming");

        /// <summary>
        /// Total station's face interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiFace> Face = new InterfaceType<ISsiFace>("Face");

        /// <summary>
        ///  Total station's idle anlges interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiIdleAngles> IdleAngles = new InterfaceType<ISsiIdleAngles>("IdleAngles");

        /// <summary>
        /// Servo focus interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiServoFocus> ServoFocus = new InterfaceType<ISsiServoFocus>("ServoFocus");

        /// <summary>
        /// Advanced servo focus interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiServoFocusAdvanced> ServoFocusAdvanced = new InterfaceType<ISsiServoFocusAdvanced>("ServoFocusAdvanced");

        /// <summary>
        /// Total station's radiofocus interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiRadioConfigurationTS> RadioConfigurationTS = new InterfaceType<ISsiRadioConfigurationTS>("RadioConfigurationTS");

        /// <summary>
        ///  Motion sensor interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiInternalMotionSensor> InternalMotionSensor = new InterfaceType<ISsiInternalMotionSensor>("InternalMotionSensor");

        /// <summary>
        /// TargetIdScanning interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiTargetIdScanning> TargetIdScanning = new InterfaceType<ISsiTargetIdScanning>("TargetIdScanning");

        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceTypeTotalStation"/> class.
        /// </summary>
        /// <param name="name">The string name of the interface type.</param>
        protected InterfaceTypeTotalStation(string name) : base(name)
        {
        }
    }
}
