using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.TargetAiming
{
    /// <summary>
    /// Possible types of target aiming parameters.
    /// </summary>
    public enum TargetAimingParameterType
    {
        /// <summary>
        /// Time the instrument keeps following a lost target.
        /// </summary>
        LostTargetFollowTime,

        /// <summary>
        /// Speed mode of the knobs.
        /// </summary>
        KnobSpeed
    }

    /// <summary>
    /// Possible speed modes of the knobs.
    /// </summary>
    public enum KnobSpeedMode
    {
        /// <summary>
        /// Normal speed.
        /// </summary>
        Normal,

        /// <summary>
        /// Constant speed.
        /// </summary>
        ConstantSpeed
    }

    /// <summary>
    /// Base interface of all target aiming parameters.
    /// </summary>
    public interface ITargetAimingParameter
    {
        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>The parameter type.</value>
        TargetAimingParameterType Type { get; }
    }

    /// <summary>
    /// Target aiming parameter for the knob speed.
    /// </summary>
    public interface ITargetAimingParameterKnobSpeed : ITargetAimingParameter
    {
        /// <summary>
        /// Gets or sets the knob speed mode.
        /// </summary>
        /// <value>The knob speed mode.</value>
        KnobSpeedMode KnobSpeed { get; set; }
    }

    /// <summary>
    /// Target aiming parameter for the lost target follow time.
    /// </summary>
    public interface ITargetAimingParameterLostTargetFollowTime : ITargetAimingParameter
    {
        /// <summary>
        /// Gets or sets the lost target follow time.
        /// </summary>
        /// <value>The lost target follow time.</value>
        double LostTargetFollowTime { get; set; }

        /// <summary>
        /// Gets the minimum lost target follow time.
        /// </summary>
        /// <value>The minimum lost target follow time.</value>
        double LostTargetFollowTimeMinimum { get; }

        /// <summary>
        /// Gets the maximum lost target follow time.
        /// </summary>
        /// <value>The maximum lost target follow time.</value>
        double LostTargetFollowTimeMaximum { get; }
    }
}
