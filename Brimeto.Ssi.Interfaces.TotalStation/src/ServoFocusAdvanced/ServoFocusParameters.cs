namespace Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced
{
    /// <summary>
    /// Possible types of servo focus parameters.
    /// </summary>
    public enum ServoFocusParameterType
    {
        /// <summary>
        /// Members take default numbering from zero, so inserting or reordering changes the numeric
        /// value of every later member.
        /// </summary>
        FocusMode,

        DistanceMeters,

        PositionSteps
    }

    /// <summary>
    /// Plain interface, don't nest in <see cref="ITargetAiming"/>! 
    /// </summary>
    public interface IServoFocusAdvancedParameterFocusMode : IServoFocusAdvancedParameter
    {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        FocusMode Mode
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Plain interface, don't nest in <see cref="ITargetAiming"/>! 
    /// </summary>
    public interface IServoFocusAdvancedParameterDistanceMeters : IServoFocusAdvancedParameter
    {
        /// <summary>
        /// Gets or sets the servo focus distance in meters.
        /// </summary>
        /// <value>The distance in meters.</value>
        double DistanceMeters
        {
            // Given in meters, unlike the direct reflex search ranges, which are in millimeters.
            get;
            set;
        }
    }

    /// <summary>
    /// Plain interface, don't nest in <see cref="ITargetAiming"/>! 
    /// </summary>
    public interface IServoFocusAdvancedParameterPositionSteps : IServoFocusAdvancedParameter
    {
        /// <summary>
        /// Gets or sets the position of the servo focuser in steps.
        /// </summary>
        /// <value>The positions in steps.</value>
        int PositionSteps
        {
            // Meant to lie within MinimumPositionSteps and MaximumPositionSteps, but the interface
            // itself enforces no range, so read the limits before setting.
            get;
            set;
        }

        /// <summary>
        /// Gets the minimum positoin steps.
        /// </summary>
        /// <value>The minimum position steps.</value>
        int MinimumPositionSteps
        {
            // The limits are read-only and come from the implementation; callers cannot change
            // them.
            get;            
        }

        /// <summary>
        /// Gets the maximum position steps.
        /// </summary>
        /// <value>The maximum position steps.</value>
        int MaximumPositionSteps
        {
            get;            
        }
    }
}
