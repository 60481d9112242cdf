// Stand-in for the Brimeto SDK core (the common feature interfaces of Brimeto.Ssi.Interfaces and their interface types: tilt, pressure,
// temperature, ppm correction, power, sensor properties, status light), which can't be had: written from the
// callers in the Brimeto.Ssi.Driver* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces
{
    /// <summary>The interface types of the features that every kind of instrument may have.</summary>
    public partial class InterfaceType : Brimeto.Ssi.InterfaceType
    {
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Calibration.ISsiCalibration> Calibration = new InterfaceType<global::Brimeto.Ssi.Interfaces.Calibration.ISsiCalibration>("Calibration");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Tilt.ISsiTilt> Tilt = new InterfaceType<global::Brimeto.Ssi.Interfaces.Tilt.ISsiTilt>("Tilt");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Tilt.ISsiTiltCompensator> TiltCompensator = new InterfaceType<global::Brimeto.Ssi.Interfaces.Tilt.ISsiTiltCompensator>("TiltCompensator");
        public static readonly InterfaceType<ISsiPressure> Pressure = new InterfaceType<ISsiPressure>("Pressure");
        public static readonly InterfaceType<ISsiTemperature> Temperature = new InterfaceType<ISsiTemperature>("Temperature");
        public static readonly InterfaceType<ISsiPpmCorrectionParameter> PpmCorrectionParameter = new InterfaceType<ISsiPpmCorrectionParameter>("PpmCorrectionParameter");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Power.ISsiPower> Power = new InterfaceType<global::Brimeto.Ssi.Interfaces.Power.ISsiPower>("Power");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties> SensorProperties = new InterfaceType<global::Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties>("SensorProperties");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Servo.ISsiServo> Servo = new InterfaceType<global::Brimeto.Ssi.Interfaces.Servo.ISsiServo>("Servo");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Joystick.ISsiJoystick> Joystick = new InterfaceType<global::Brimeto.Ssi.Interfaces.Joystick.ISsiJoystick>("Joystick");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Display.ISsiDisplayBeta> Display = new InterfaceType<global::Brimeto.Ssi.Interfaces.Display.ISsiDisplayBeta>("Display");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.StatusLight.ISsiStatusLight> StatusLight = new InterfaceType<global::Brimeto.Ssi.Interfaces.StatusLight.ISsiStatusLight>("StatusLight");

        protected InterfaceType(string name) : base(name)
        {
        }
    }

    /// <summary>The air pressure the instrument measures, in hPa.</summary>
    public interface ISsiPressure : ISsiInterface
    {
        double GetPressure();
    }

    /// <summary>The air temperature the instrument measures, in degrees Celsius.</summary>
    public interface ISsiTemperature : ISsiInterface
    {
        double GetTemperature();
    }

    /// <summary>The values the distance meter's ppm correction rests on.</summary>
    public interface ISsiPpmCorrectionParameter : ISsiInterface
    {
        double CarrierWaveLength { get; }

        double RefractiveIndex { get; }
    }
}

namespace Brimeto.Ssi.Interfaces.Tilt
{
    /// <summary>How level the instrument stands. Members spelt in other ways by callers stand for the same state.</summary>
    public enum TiltState
    {
        Unknown,
        Ok,
        OutOfRange,
        NeedsCheck,
        NeedsCalibration,
        Good = Ok,
        Fine = Ok,
        Poor = OutOfRange,
        Coarse = OutOfRange,
    }

    /// <summary>The instrument's tilt: its state and the tilt along the trunnion and sighting axes, in radians.</summary>
    public class LevelTilt
    {
        public LevelTilt(TiltState state, double trunnion, double sighting)
        {
            State = state;
            Trunnion = trunnion;
            Sighting = sighting;
        }

        public TiltState State { get; }

        public double Trunnion { get; }

        public double Sighting { get; }
    }

    public class TiltChangedEventArgs : EventArgs
    {
        public TiltChangedEventArgs(LevelTilt tilt)
        {
            Tilt = tilt;
        }

        public LevelTilt Tilt { get; }
    }

    public class TiltStateChangedEventArgs : EventArgs
    {
        public TiltStateChangedEventArgs(TiltState state)
        {
            TiltState = state;
        }

        public TiltState TiltState { get; }
    }

    public interface ISsiTilt : ISsiInterface
    {
        event EventHandler<TiltChangedEventArgs> TiltChanged;

        event EventHandler<TiltStateChangedEventArgs> TiltStateChanged;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        StreamingState StreamingState { get; }

        IEnumerable<TiltState> ListSupportedTiltStates();

        LevelTilt GetTilt();

        void StartStreamingTiltValues();

        void StopStreamingTiltValues();
    }

    public interface ISsiTiltCompensator : ISsiInterface
    {
        bool IsCompensatorEnabled { get; }

        void EnableCompensator();

        void DisableCompensator();
    }
}

namespace Brimeto.Ssi.Interfaces.Power
{
    public enum BatteryState
    {
        Unknown,
        Normal,
        Medium,
        Low,
    }

    public enum BatteryChargingState
    {
        NotCharging,
        Charging,
    }

    public enum ExternalPowerState
    {
        Unknown,
        Connected,
    }

    /// <summary>A source the instrument can run on.</summary>
    public interface IPowerSource
    {
        string Name { get; }
    }

    public interface IBattery : IPowerSource
    {
        int Level { get; }

        BatteryState State { get; }

        BatteryChargingState ChargingState { get; }
    }

    public interface IInternalBattery : IBattery
    {
    }

    public interface IExternalPower : IPowerSource
    {
        ExternalPowerState State { get; }
    }

    public class PowerSourceEventArgs : EventArgs
    {
        public PowerSourceEventArgs(IPowerSource powerSource)
        {
            PowerSource = powerSource;
        }

        public IPowerSource PowerSource { get; }
    }

    public interface ISsiPower : ISsiInterface
    {
        event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;

        IPowerSource CurrentPowerSource { get; }

        IEnumerable<TPowerSource> GetPowerSources<TPowerSource>() where TPowerSource : IPowerSource;
    }
}

namespace Brimeto.Ssi.Interfaces.SensorProperties
{
    /// <summary>A kind of property of the sensor (its name, model, serial number, firmware).</summary>
    public class SensorPropertyType : NamedType
    {
        public static readonly SensorPropertyType<ISensorNameProperty> Name = new SensorPropertyType<ISensorNameProperty>("Name");
        public static readonly SensorPropertyType<ISensorModelProperty> Model = new SensorPropertyType<ISensorModelProperty>("Model");
        public static readonly SensorPropertyType<ISensorSerialNumberProperty> SerialNumber = new SensorPropertyType<ISensorSerialNumberProperty>("SerialNumber");
        public static readonly SensorPropertyType<ISensorFirmwareProperty> Firmware = new SensorPropertyType<ISensorFirmwareProperty>("Firmware");

        protected SensorPropertyType(string name) : base(name)
        {
        }
    }

    public class SensorPropertyType<TSensorProperty> : SensorPropertyType where TSensorProperty : ISensorProperty
    {
        public SensorPropertyType(string name) : base(name)
        {
        }
    }

    public interface ISensorProperty
    {
        SensorPropertyType Type { get; }
    }

    public interface ISensorProperty<T> : ISensorProperty
    {
        T Value { get; }
    }

    public interface ISensorNameProperty : ISensorProperty<string>
    {
    }

    public interface ISensorModelProperty : ISensorProperty<string>
    {
    }

    public interface ISensorSerialNumberProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareProperty : ISensorProperty<string>
    {
    }

    public interface ISsiSensorProperties : ISsiInterface
    {
        TSensorProperty GetProperty<TSensorProperty>(SensorPropertyType<TSensorProperty> propertyType)
            where TSensorProperty : class, ISensorProperty;
    }
}

namespace Brimeto.Ssi.Interfaces.StatusLight
{
    /// <summary>The status lights of an instrument.</summary>
    public enum StatusLightType
    {
        Laser,
        User,
        System,
        RedLED,
        BlueLEDOnSpeakerHead,
        WhiteLEDOnCamera,
        GreenLEDOnMotorUnit,
    }

    /// <summary>How a status light shines.</summary>
    public enum StatusLightState
    {
        Off,
        On,
        Slow,
        Fast,
        FastIfLocked,
        OnIfLocked,
        OnIfUnLocked,
    }

    /// <summary>The setting of one status light: its state and brightness, among the states it supports.</summary>
    public interface IStatusLightConfiguration
    {
        StatusLightType LightType { get; }

        StatusLightState LightState { get; set; }

        int Brightness { get; set; }

        IEnumerable<StatusLightState> ListSupportedStatusLightStates();
    }

    public interface ISsiStatusLight : ISsiInterface
    {
        IEnumerable<StatusLightType> ListSupportedStatusLightTypes();

        bool IsSupported(StatusLightType type);

        IStatusLightConfiguration CreateStatusLightConfiguration(StatusLightType type);

        IEnumerable<IStatusLightConfiguration> GetStatusLightConfiguration();

        void SetStatusLightConfiguration(IEnumerable<IStatusLightConfiguration> statusLightConfiguration);
    }
}
