// Stand-in for the Brimeto SDK core (the servo and joystick classes of Brimeto.Ssi.DriverCommon.Interfaces),
// which can't be had: written from the callers in the Brimeto.Ssi.Driver* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Servo;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Servo
{
    /// <summary>
    /// The base of a servo feature: it keeps the turn-to state and raises its change, checks a turn's parameter and
    /// settings, and runs a turn as a Begin/End pair.
    /// </summary>
    public abstract class SsiServoBase : ISsiServo
    {
        private TurnToState turnToState = TurnToState.Idle;

        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Servo;

        public virtual event EventHandler<TurnToStateChangedEventArgs> TurnToStateChanged;

        public virtual TurnToState TurnToState
        {
            get => turnToState;
            protected set
            {
                turnToState = value;
                TurnToStateChanged?.Invoke(this, new TurnToStateChangedEventArgs(value));
            }
        }

        public abstract IEnumerable<TurnToParameterType> ListSupportedTurnToParameterTypes();

        public abstract IEnumerable<TurnToFeatureType> ListSupportedTurnToFeatureTypes(TurnToParameterType turnToParameterType);

        public abstract ITurnToParameter CreateTurnToParameter(TurnToParameterType turnToParameterType);

        public abstract ITurnToFeature CreateTurnToFeature(TurnToFeatureType turnToFeatureType);

        public abstract void TurnTo(ITurnToParameter parameter);

        public abstract void TurnTo(TurnToSettings turnToSettings);

        public IAsyncResult BeginTurnTo(TurnToSettings turnToSettings, AsyncCallback callback) =>
            BeginTurnTo(turnToSettings, callback, null);

        public virtual IAsyncResult BeginTurnTo(TurnToSettings turnToSettings, AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod<TurnToSettings>(TurnTo, turnToSettings, callback, state);

        public virtual void EndTurnTo(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        public abstract void CancelTurnTo();

        /// <summary>Throws unless the parameter is given and of a type this servo supports.</summary>
        protected void ValidateParameter(ITurnToParameter parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException(nameof(parameter));
            if (!ListSupportedTurnToParameterTypes().Contains(parameter.Type))
                throw new ArgumentException("Turn to parameter type " + parameter.Type + " is not supported.", nameof(parameter));
        }

        protected static void ThrowIfTurnToSettingsIsNull(TurnToSettings turnToSettings)
        {
            if (turnToSettings == null)
                throw new ArgumentNullException(nameof(turnToSettings));
        }
    }

    /// <summary>
    /// A turn to horizontal and vertical angles; the vertical angle lies between the given limits of face one or
    /// those of face two.
    /// </summary>
    public class TurnToParameterAngle : ITurnToParameterAngle
    {
        public TurnToParameterAngle(double verticalAngleMinimumFace1, double verticalAngleMaximumFace1,
            double verticalAngleMinimumFace2, double verticalAngleMaximumFace2)
        {
            VerticalAngleMinimumFace1 = verticalAngleMinimumFace1;
            VerticalAngleMaximumFace1 = verticalAngleMaximumFace1;
            VerticalAngleMinimumFace2 = verticalAngleMinimumFace2;
            VerticalAngleMaximumFace2 = verticalAngleMaximumFace2;
        }

        public TurnToParameterType Type => TurnToParameterType.Angle;

        public virtual SphericalAngles Angles { get; set; }

        public double VerticalAngleMinimumFace1 { get; }

        public double VerticalAngleMaximumFace1 { get; }

        public double VerticalAngleMinimumFace2 { get; }

        public double VerticalAngleMaximumFace2 { get; }
    }

    /// <summary>A turn to a vertical angle, within the limits of face one or those of face two.</summary>
    public class TurnToParameterVerticalAngle : ITurnToParameterVerticalAngle
    {
        public TurnToParameterVerticalAngle(double verticalAngleMinimumFace1, double verticalAngleMaximumFace1,
            double verticalAngleMinimumFace2, double verticalAngleMaximumFace2)
        {
            VerticalAngleMinimumFace1 = verticalAngleMinimumFace1;
            VerticalAngleMaximumFace1 = verticalAngleMaximumFace1;
            VerticalAngleMinimumFace2 = verticalAngleMinimumFace2;
            VerticalAngleMaximumFace2 = verticalAngleMaximumFace2;
        }

        public TurnToParameterType Type => TurnToParameterType.VerticalAngle;

        public virtual double VerticalAngle { get; set; }

        public double VerticalAngleMinimumFace1 { get; }

        public double VerticalAngleMaximumFace1 { get; }

        public double VerticalAngleMinimumFace2 { get; }

        public double VerticalAngleMaximumFace2 { get; }
    }

    public class TurnToParameterHorizontalAngle : ITurnToParameterHorizontalAngle
    {
        public TurnToParameterType Type => TurnToParameterType.HorizontalAngle;

        public virtual double HorizontalAngle { get; set; }
    }

    /// <summary>The speed of a turn, up to the maximum in either sense.</summary>
    public class TurnToFeatureSpeed : ITurnToFeatureSpeed
    {
        private double speed;

        public TurnToFeatureSpeed(double maximumSpeed)
        {
            MaximumSpeed = maximumSpeed;
        }

        public TurnToFeatureType Type => TurnToFeatureType.Speed;

        public double MaximumSpeed { get; }

        public virtual double Speed
        {
            get => speed;
            set => speed = CheckSpeed(value, MaximumSpeed);
        }

        internal static double CheckSpeed(double value, double maximumSpeed)
        {
            if (Math.Abs(value) > maximumSpeed)
                throw new ArgumentOutOfRangeException(nameof(value), value, "The speed exceeds the maximum of " + maximumSpeed + ".");
            return value;
        }
    }

    /// <summary>The horizontal and vertical speeds of a turn, each up to the maximum in either sense.</summary>
    public class TurnToFeatureDualSpeed : ITurnToFeatureDualSpeed
    {
        private double horizontalAngleSpeed;
        private double verticalAngleSpeed;

        public TurnToFeatureDualSpeed(double maximumSpeed)
        {
            MaximumSpeed = maximumSpeed;
        }

        public TurnToFeatureType Type => TurnToFeatureType.DualSpeed;

        public double MaximumSpeed { get; }

        public virtual double HorizontalAngleSpeed
        {
            get => horizontalAngleSpeed;
            set => horizontalAngleSpeed = TurnToFeatureSpeed.CheckSpeed(value, MaximumSpeed);
        }

        public virtual double VerticalAngleSpeed
        {
            get => verticalAngleSpeed;
            set => verticalAngleSpeed = TurnToFeatureSpeed.CheckSpeed(value, MaximumSpeed);
        }
    }

    /// <summary>The distance to focus at while turning.</summary>
    public class TurnToFeatureServoFocus : ITurnToFeatureServoFocus
    {
        public TurnToFeatureType Type => TurnToFeatureType.ServoFocus;

        public virtual double SlopeDistance { get; set; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Joystick
{
    /// <summary>
    /// The base of a joystick feature: it keeps the turning state and raises its change, and runs starts and stops as
    /// Begin/End pairs.
    /// </summary>
    public abstract class SsiJoystickBase : ISsiJoystick
    {
        private TurningState turningState = TurningState.NotTurning;

        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Joystick;

        public virtual event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        public virtual TurningState TurningState
        {
            get => turningState;
            protected set
            {
                turningState = value;
                TurningStateChanged?.Invoke(this, new TurningStateChangedEventArgs(value));
            }
        }

        public abstract IEnumerable<JoystickTurnType> ListSupportedTurnTypes();

        public virtual bool IsSupported(JoystickTurnType turnType) => ListSupportedTurnTypes().Contains(turnType);

        public abstract IJoystickTurn CreateTurn(JoystickTurnType turnType);

        public abstract void StartJoystick(IJoystickTurn turn);

        public IAsyncResult BeginStartJoystick(IJoystickTurn turn, AsyncCallback callback) => BeginStartJoystick(turn, callback, null);

        public virtual IAsyncResult BeginStartJoystick(IJoystickTurn turn, AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod(StartJoystick, turn, callback, state);

        public virtual void EndStartJoystick(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);

        public abstract void StopJoystick();

        public IAsyncResult BeginStopJoystick(AsyncCallback callback) => BeginStopJoystick(callback, null);

        public virtual IAsyncResult BeginStopJoystick(AsyncCallback callback, object state) =>
            AsyncHelper.BeginMethod(StopJoystick, callback, state);

        public virtual void EndStopJoystick(IAsyncResult asyncResult) => AsyncHelper.EndMethod(asyncResult);
    }

    /// <summary>A joystick turn in a preset direction, at a speed up to the maximum.</summary>
    public class JoystickTurnPresetDirection : IJoystickTurnPresetDirection
    {
        private double speed;

        public JoystickTurnPresetDirection(double maximumSpeed)
        {
            MaximumSpeed = maximumSpeed;
        }

        public JoystickTurnType Type => JoystickTurnType.PresetDirection;

        public double MaximumSpeed { get; }

        public virtual DirectionPreset Preset { get; set; }

        public virtual double Speed
        {
            get => speed;
            set => speed = CheckSpeed(value, MaximumSpeed);
        }

        internal static double CheckSpeed(double value, double maximumSpeed)
        {
            if (Math.Abs(value) > maximumSpeed)
                throw new ArgumentOutOfRangeException(nameof(value), value, "The speed exceeds the maximum of " + maximumSpeed + ".");
            return value;
        }
    }

    /// <summary>A joystick turn at a horizontal and a vertical speed, each up to the maximum in either sense.</summary>
    public class JoystickTurnVariableDirection : IJoystickTurnVariableDirection
    {
        private double horizontalSpeed;
        private double verticalSpeed;

        public JoystickTurnVariableDirection(double maximumSpeed)
        {
            MaximumSpeed = maximumSpeed;
        }

        public JoystickTurnType Type => JoystickTurnType.VariableDirection;

        public double MaximumSpeed { get; }

        public virtual double HorizontalSpeed
        {
            get => horizontalSpeed;
            set => horizontalSpeed = JoystickTurnPresetDirection.CheckSpeed(value, MaximumSpeed);
        }

        public virtual double VerticalSpeed
        {
            get => verticalSpeed;
            set => verticalSpeed = JoystickTurnPresetDirection.CheckSpeed(value, MaximumSpeed);
        }
    }
}
