// Stand-in for the Brimeto SDK core (the Ssi*Base classes of Brimeto.Ssi.DriverCommon.Interfaces for the common
// features: tilt, pressure, temperature, ppm correction, power, sensor properties, status light, calibration,
// display), which can't be had: written from the callers in the Brimeto.Ssi.Driver* projects and ObveDex.Mobile, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Interfaces.SensorProperties;
using Brimeto.Ssi.Interfaces.StatusLight;
using Brimeto.Ssi.Interfaces.Tilt;

namespace Brimeto.Ssi.DriverCommon.Interfaces
{
    public abstract class SsiPressureBase : ISsiPressure
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Pressure;

        public abstract double GetPressure();
    }

    public abstract class SsiTemperatureBase : ISsiTemperature
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Temperature;

        public abstract double GetTemperature();
    }

    public abstract class SsiPpmCorrectionParameterBase : ISsiPpmCorrectionParameter
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.PpmCorrectionParameter;

        public abstract double CarrierWaveLength { get; }

        public abstract double RefractiveIndex { get; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Tilt
{
    /// <summary>
    /// The base of a tilt feature: it keeps the streaming state and raises the tilt events that a subclass reports
    /// through <see cref="OnTiltChanged"/> and <see cref="OnTiltStateChanged"/>.
    /// </summary>
    public abstract class SsiTiltBase : ISsiTilt
    {
        private StreamingState streamingState = StreamingState.Stopped;

        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Tilt;

        public virtual event EventHandler<TiltChangedEventArgs> TiltChanged;

        public virtual event EventHandler<TiltStateChangedEventArgs> TiltStateChanged;

        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        public StreamingState StreamingState
        {
            get => streamingState;
            protected set
            {
                streamingState = value;
                StreamingStateChanged?.Invoke(this, new StreamingStateChangedEventArgs(value));
            }
        }

        public abstract IEnumerable<TiltState> ListSupportedTiltStates();

        public abstract LevelTilt GetTilt();

        public abstract void StartStreamingTiltValues();

        public abstract void StopStreamingTiltValues();

        protected virtual void OnTiltChanged(TiltChangedEventArgs e)
        {
            TiltChanged?.Invoke(this, e);
        }

        protected virtual void OnTiltStateChanged(TiltStateChangedEventArgs e)
        {
            TiltStateChanged?.Invoke(this, e);
        }
    }

    public abstract class SsiTiltCompensatorBase : ISsiTiltCompensator
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.TiltCompensator;

        public abstract bool IsCompensatorEnabled { get; }

        public abstract void EnableCompensator();

        public abstract void DisableCompensator();
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Power
{
    /// <summary>The base of a power feature: it keeps the current power source and raises its change.</summary>
    public abstract class SsiPowerBase : ISsiPower
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Power;

        public event EventHandler<PowerSourceEventArgs> CurrentPowerSourceChanged;

        public IPowerSource CurrentPowerSource { get; protected set; }

        public abstract IEnumerable<TPowerSource> GetPowerSources<TPowerSource>() where TPowerSource : IPowerSource;

        protected virtual void OnCurrentPowerSourceChanged(object sender, PowerSourceEventArgs e)
        {
            CurrentPowerSourceChanged?.Invoke(sender, e);
        }
    }

    /// <summary>A battery inside the instrument: its level in percent, its charging state and its state.</summary>
    public class InternalBattery : IInternalBattery
    {
        private readonly BatteryState state;

        public InternalBattery(string name, int level, BatteryChargingState chargingState, BatteryState state)
        {
            Name = name;
            Level = level;
            ChargingState = chargingState;
            this.state = state;
        }

        public string Name { get; }

        public int Level { get; set; }

        public BatteryChargingState ChargingState { get; set; }

        public BatteryState State => GetStateInternal();

        /// <summary>The battery's state; the one given at construction unless a subclass works it out.</summary>
        protected virtual BatteryState GetStateInternal() => state;
    }

    /// <summary>An external power source (a charger, an external battery) that is connected.</summary>
    public class ExternalPower : IExternalPower
    {
        public ExternalPower(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ExternalPowerState State => ExternalPowerState.Connected;
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.SensorProperties
{
    /// <summary>The base of a sensor-properties feature: a property is looked up among those the subclass lists.</summary>
    public abstract class SsiSensorPropertiesBase : ISsiSensorProperties
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.SensorProperties;

        protected abstract IEnumerable<ISensorProperty> Properties { get; }

        public TSensorProperty GetProperty<TSensorProperty>(SensorPropertyType<TSensorProperty> propertyType)
            where TSensorProperty : class, ISensorProperty
        {
            return Properties.OfType<TSensorProperty>().FirstOrDefault(property => property.Type == propertyType);
        }
    }

    public class SensorNameProperty : ISensorNameProperty
    {
        public SensorPropertyType Type => SensorPropertyType.Name;

        public string Value { get; set; }
    }

    public class SensorModelProperty : ISensorModelProperty
    {
        public SensorPropertyType Type => SensorPropertyType.Model;

        public string Value { get; set; }
    }

    public class SensorSerialNumberProperty : ISensorSerialNumberProperty
    {
        public SensorPropertyType Type => SensorPropertyType.SerialNumber;

        public string Value { get; set; }
    }

    public class SensorFirmwareProperty : ISensorFirmwareProperty
    {
        public SensorPropertyType Type => SensorPropertyType.Firmware;

        public string Value { get; set; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.StatusLight
{
    /// <summary>The setting of one status light; its state must be one of the states it supports.</summary>
    public class StatusLightConfiguration : IStatusLightConfiguration
    {
        private readonly StatusLightState[] supportedStates;
        private StatusLightState lightState;

        public StatusLightConfiguration(StatusLightType lightType, int brightness, StatusLightState lightState,
            IEnumerable<StatusLightState> supportedStates)
        {
            this.supportedStates = supportedStates.ToArray();
            LightType = lightType;
            Brightness = brightness;
            LightState = lightState;
        }

        public StatusLightType LightType { get; }

        public int Brightness { get; set; }

        public StatusLightState LightState
        {
            get => lightState;
            set
            {
                if (!supportedStates.Contains(value))
                    throw new ArgumentException("The status light does not support " + value + ".", nameof(value));
                lightState = value;
            }
        }

        public IEnumerable<StatusLightState> ListSupportedStatusLightStates() => supportedStates;
    }

    public abstract class SsiStatusLightBase : ISsiStatusLight
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.StatusLight;

        public abstract IEnumerable<StatusLightType> ListSupportedStatusLightTypes();

        public virtual bool IsSupported(StatusLightType type) => ListSupportedStatusLightTypes().Contains(type);

        public abstract IStatusLightConfiguration CreateStatusLightConfiguration(StatusLightType type);

        public abstract IEnumerable<IStatusLightConfiguration> GetStatusLightConfiguration();

        /// <summary>Sets the status lights; an instrument whose lights can't be set keeps this refusal.</summary>
        public virtual void SetStatusLightConfiguration(IEnumerable<IStatusLightConfiguration> statusLightConfiguration)
        {
            throw new NotSupportedException("The status lights of this instrument can't be set.");
        }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Calibration
{
    /// <summary>The base of a calibration feature: it offers the calibrations a subclass lists and keeps the active one.</summary>
    public abstract class SsiCalibrationBase : ISsiCalibration
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Calibration;

        public CalibrationType ActiveCalibrationType { get; set; } = CalibrationType.None;

        protected abstract IEnumerable<CalibrationContainer> Calibrations { get; }

        public IEnumerable<CalibrationType> ListSupportedCalibrationsTypes() => Calibrations.Select(calibration => calibration.Type);

        public CalibrationContainer GetCalibration(CalibrationType calibrationType)
        {
            return Calibrations.FirstOrDefault(calibration => calibration.Type == calibrationType)
                ?? throw new ArgumentException("Calibration type " + calibrationType + " is not supported.", nameof(calibrationType));
        }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Display
{
    using Brimeto.Ssi.Interfaces.Display;

    /// <summary>The base of a display feature: it keeps the button listener the instrument starts with.</summary>
    public abstract class SsiDisplayBase : ISsiDisplayBeta
    {
        protected SsiDisplayBase(IButtonListener defaultButtonListener)
        {
            DefaultButtonListener = defaultButtonListener;
        }

        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.Display;

        /// <summary>The listener the instrument uses while no other is set.</summary>
        public IButtonListener DefaultButtonListener { get; }

        public abstract IEnumerable<DisplayElementType> ListSupportedElementTypes();

        public abstract IEnumerable<ButtonType> ListSupportedButtonTypes();

        public abstract void SetButtonListener(IButtonListener listener);

        public abstract IDisplayElement CreateDisplayElement(DisplayElementType type);

        public abstract void UpdateDisplay(IEnumerable<IDisplayElement> displayElements);

        public abstract void ClearDisplay();

        public abstract bool GetIllumination();

        public abstract void SetIllumination(bool on);
    }
}
