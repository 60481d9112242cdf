// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Servo and .Joystick), which can't be had: written
// from the callers in the Brimeto.Ssi.Driver* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.Interfaces.Servo
{
    /// <summary>Whether the instrument turns to a position. Members spelt in other ways by callers stand for the same state.</summary>
    public enum TurnToState
    {
        Idle,
        Turning,
        NOTTURNING = Idle,
        TURNING = Turning,
    }

    /// <summary>The kinds of position to turn to. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum TurnToParameterType
    {
        Angle,
        HorizontalAngle,
        VerticalAngle,
        ANGLE = Angle,
        HORIZONTALANGLE = HorizontalAngle,
        VERTICALANGLE = VerticalAngle,
    }

    /// <summary>The kinds of option of a turn. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum TurnToFeatureType
    {
        Speed,
        DualSpeed,
        ServoFocus,
        SlewSpeed = Speed,
        SPEED = Speed,
        DUALSPEED = DualSpeed,
        SERVOFOCUS = ServoFocus,
    }

    public interface ITurnToParameter
    {
        TurnToParameterType Type { get; }
    }

    public interface ITurnToParameterAngle : ITurnToParameter
    {
        SphericalAngles Angles { get; set; }
    }

    public interface ITurnToParameterHorizontalAngle : ITurnToParameter
    {
        double HorizontalAngle { get; set; }
    }

    public interface ITurnToParameterVerticalAngle : ITurnToParameter
    {
        double VerticalAngle { get; set; }
    }

    public interface ITurnToFeature
    {
        TurnToFeatureType Type { get; }
    }

    public interface ITurnToFeatureSpeed : ITurnToFeature
    {
        double MaximumSpeed { get; }

        double Speed { get; set; }
    }

    public interface ITurnToFeatureDualSpeed : ITurnToFeature
    {
        double MaximumSpeed { get; }

        double HorizontalAngleSpeed { get; set; }

        double VerticalAngleSpeed { get; set; }
    }

    public interface ITurnToFeatureServoFocus : ITurnToFeature
    {
        double SlopeDistance { get; set; }
    }

    /// <summary>Where to turn to, and the options of the turn.</summary>
    public class TurnToSettings
    {
        public TurnToSettings(ITurnToParameter parameter)
            : this(parameter, Enumerable.Empty<ITurnToFeature>())
        {
        }

        public TurnToSettings(ITurnToParameter parameter, IEnumerable<ITurnToFeature> features)
        {
            Parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            Features = features ?? Enumerable.Empty<ITurnToFeature>();
        }

        public ITurnToParameter Parameter { get; }

        public IEnumerable<ITurnToFeature> Features { get; }
    }

    public class TurnToStateChangedEventArgs : EventArgs
    {
        public TurnToStateChangedEventArgs(TurnToState turnToState)
        {
            TurnToState = turnToState;
        }

        public TurnToState TurnToState { get; }
    }

    public interface ISsiServo : ISsiInterface
    {
        event EventHandler<TurnToStateChangedEventArgs> TurnToStateChanged;

        TurnToState TurnToState { get; }

        IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes();

        IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(TurnToParameterType turnToParameterType);

        ITurnToParameter CreateTurnToParameter(TurnToParameterType turnToParameterType);

        ITurnToFeature CreateTurnToFeature(TurnToFeatureType turnToFeatureType);

        void TurnTo(ITurnToParameter parameter);

        void TurnTo(TurnToSettings turnToSettings);

        IAsyncResult BeginTurnTo(TurnToSettings turnToSettings, AsyncCallback callback);

        IAsyncResult BeginTurnTo(TurnToSettings turnToSettings, AsyncCallback callback, object state);

        void EndTurnTo(IAsyncResult asyncResult);

        void CancelTurnTo();
    }
}

namespace Brimeto.Ssi.Interfaces.Joystick
{
    /// <summary>The kinds of joystick turn. Members spelt in other ways by callers stand for the same kind.</summary>
    public enum JoystickTurnType
    {
        PresetDirection,
        VariableDirection,
        JoystickTurnPresetDirection = PresetDirection,
        JoystickTurnVariableDirection = VariableDirection,
        PRESET_DIRECTION = PresetDirection,
        VARIABLE_DIRECTION = VariableDirection,
    }

    /// <summary>The directions of a preset joystick turn. Members spelt in other ways by callers stand for the same direction.</summary>
    public enum DirectionPreset
    {
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        PRESET_UP = Up,
        PRESET_DOWN = Down,
        PRESET_LEFT = Left,
        PRESET_RIGHT = Right,
        PRESET_UP_LEFT = UpLeft,
        PRESET_UP_RIGHT = UpRight,
        PRESET_DOWN_LEFT = DownLeft,
        PRESET_DOWN_RIGHT = DownRight,
    }

    /// <summary>Whether the instrument turns on the joystick. Members spelt in other ways by callers stand for the same state.</summary>
    public enum TurningState
    {
        NotTurning,
        Starting,
        Turning,
        Stopping,
        inCenterPoint,
        inCenterEdge,
        STATE_NOT_TURNING = NotTurning,
        STATE_STARTING = Starting,
        STATE_TURNING = Turning,
        STATE_STOPPING = Stopping,
    }

    public interface IJoystickTurn
    {
        JoystickTurnType Type { get; }

        double MaximumSpeed { get; }
    }

    /// <summary>A turn in one of the preset directions, at a speed up to the maximum.</summary>
    public interface IJoystickTurnPresetDirection : IJoystickTurn
    {
        DirectionPreset Preset { get; set; }

        double Speed { get; set; }
    }

    /// <summary>A turn at a horizontal and a vertical speed, each up to the maximum in either sense.</summary>
    public interface IJoystickTurnVariableDirection : IJoystickTurn
    {
        double HorizontalSpeed { get; set; }

        double VerticalSpeed { get; set; }
    }

    public class TurningStateChangedEventArgs : EventArgs
    {
        public TurningStateChangedEventArgs(TurningState turningState)
        {
            TurningState = turningState;
        }

        public TurningState TurningState { get; }
    }

    public interface ISsiJoystick : ISsiInterface
    {
        event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        TurningState TurningState { get; }

        IEnumerable<JoystickTurnType> ListSupportedTurnTypes();

        bool IsSupported(JoystickTurnType turnType);

        IJoystickTurn CreateTurn(JoystickTurnType turnType);

        void StartJoystick(IJoystickTurn turn);

        IAsyncResult BeginStartJoystick(IJoystickTurn turn, AsyncCallback callback);

        IAsyncResult BeginStartJoystick(IJoystickTurn turn, AsyncCallback callback, object state);

        void EndStartJoystick(IAsyncResult asyncResult);

        void StopJoystick();

        IAsyncResult BeginStopJoystick(AsyncCallback callback);

        IAsyncResult BeginStopJoystick(AsyncCallback callback, object state);

        void EndStopJoystick(IAsyncResult asyncResult);
    }
}
