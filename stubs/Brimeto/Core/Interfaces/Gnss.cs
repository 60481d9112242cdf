// Stand-in for the Brimeto SDK core (the GNSS feature interfaces of Brimeto.Ssi.Interfaces.Gnss: positioning,
// satellites, antenna, electronic bubble, RTX quick start, NMEA output, option codes), which can't be had: written
// from the callers in Brimeto.Ssi.Driver.MockGnss.Android and the app, with only the members they use. The RTK survey is in GnssRtk.cs.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi.Interfaces
{
    /// <summary>The parity of a serial link.</summary>
    public enum Parity
    {
        None,
        Odd,
        Even,
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss
{
    /// <summary>The interface types of the features of a GNSS receiver.</summary>
    public class InterfaceTypeGnss : Brimeto.Ssi.InterfaceType
    {
        public static readonly InterfaceType<ISsiPositioning> Positioning = new InterfaceType<ISsiPositioning>("Positioning");
        public static readonly InterfaceType<ISsiSatellites> Satellites = new InterfaceType<ISsiSatellites>("Satellites");
        public static readonly InterfaceType<ISsiRtkSurvey> RtkSurvey = new InterfaceType<ISsiRtkSurvey>("RtkSurvey");
        public static readonly InterfaceType<ISsiAntenna> Antenna = new InterfaceType<ISsiAntenna>("Antenna");
        public static readonly InterfaceType<ISsiElectronicBubble> ElectronicBubble = new InterfaceType<ISsiElectronicBubble>("ElectronicBubble");
        public static readonly InterfaceType<ISsiRtxQuickStartBeta> RtxQuickStart = new InterfaceType<ISsiRtxQuickStartBeta>("RtxQuickStart");
        public static readonly InterfaceType<ISsiNmeaOutputBeta> NmeaOutput = new InterfaceType<ISsiNmeaOutputBeta>("NmeaOutput");
        public static readonly InterfaceType<ISsiOptionCode> OptionCode = new InterfaceType<ISsiOptionCode>("OptionCode");

        protected InterfaceTypeGnss(string name) : base(name)
        {
        }
    }

    /// <summary>A position on the ellipsoid: latitude and longitude in radians, height in metres.</summary>
    public class Coordinates
    {
        public Coordinates(double latitude, double longitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public double Height { get; }
    }

    /// <summary>The state of the receiver's motion sensor (the electronic bubble).</summary>
    public enum MotionSensorState
    {
        Invalid,
        StaticDistortion,
    }

    /// <summary>When the motion sensor was last calibrated, and how many hours a calibration holds.</summary>
    public class CalibrationAgeInformation
    {
        public CalibrationAgeInformation(DateTime lastCalibration, int calibrationAgeLimit)
        {
            LastCalibration = lastCalibration;
            CalibrationAgeLimit = calibrationAgeLimit;
        }

        public DateTime LastCalibration { get; }

        public int CalibrationAgeLimit { get; }
    }

    /// <summary>Installs option codes (firmware options, initial positions...) on the receiver.</summary>
    public interface ISsiOptionCode : ISsiInterface
    {
        void InstallOptionCode(string code);
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Positioning
{
    /// <summary>The kinds of observation a position fix is made of.</summary>
    public enum ObservationType
    {
        SolutionType,
        DilutionOfPrecision,
        Precision,
        Coordinate,
        Satellites,
        GpsTime,
    }

    /// <summary>How a position was solved.</summary>
    public enum SolutionType
    {
        Invalid,
        RTK,
        Single,
        AutonomousSingle,
        DGPSSingleAdjusted,
        AbsoluteSingleSolution,
        TRMWPartialCarrierPhaseLSLocalCorr,
        FloatFixed,
        FixIonospherefree,
        BrimetoRTX,
        InstantanouusVBS,
        DegradedVBSSingleSolution,
        /// <summary>An RTK solution with its ambiguities fixed.</summary>
        IntegerFixed = RTK,
        FixL1 = RTK,
        Fixed = RTK,
        Float = FloatFixed,
    }

    /// <summary>Why an RTK solution can't be had, as a receiver reports it; the last two are faults of its
    /// inertial (tilt) sensor.</summary>
    public enum RTKErrorStatus
    {
        RTKERROR_NONE,
        LINK_DOWN,
        NO_DATA_SYNCED,
        PORT_INT,
        RTK_CMR_Port_Fault,
        TOO_FEW_SATELLITES,
        SATELLITES_LESS_5,
        LOCALSATS_LESS_4,
        ROVER_SATS_LESS_4,
        ROVER_SATS_LESS_1,
        COMMON_SATS_LESS_1,
        INSUFFICIENT_SECON_FRE,
        ImuError,
        ImuBias,
    }

    public interface IObservation
    {
        ObservationType Type { get; }
    }

    public interface ICoordinateObservation : IObservation
    {
        Coordinates Coordinates { get; }
    }

    /// <summary>The observations of one position fix, looked up by their type.</summary>
    public interface IObservationContainer
    {
        bool HasObservation<TObservation>(ObservationType type) where TObservation : class, IObservation;

        /// <summary>The observation of the given type; an ArgumentException when the fix has none.</summary>
        TObservation GetObservation<TObservation>(ObservationType type) where TObservation : class, IObservation;
    }

    public class PositioningObservationEventArgs : EventArgs
    {
        private readonly IObservationContainer observations;

        public PositioningObservationEventArgs(IObservationContainer observations)
        {
            this.observations = observations;
        }

        public IObservationContainer GetObservations() => observations;
    }

    /// <summary>The kinds of parameter a positioning can be started with.</summary>
    public enum PositioningParameterType
    {
        MotionState,
    }

    /// <summary>How the receiver moves while it positions.</summary>
    public enum MotionState
    {
        Dynamic,
        Static,
    }

    public interface IPositioningParameter
    {
        PositioningParameterType Type { get; }
    }

    /// <summary>The parameters a positioning is started with, made by <see cref="ISsiPositioning.CreatePositioningParameter"/>.</summary>
    public class PositioningSettings
    {
        public PositioningSettings(IEnumerable<IPositioningParameter> parameters)
        {
            Parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        }

        public IEnumerable<IPositioningParameter> Parameters { get; }
    }

    /// <summary>The receiver's position fixes, streamed while positioning runs.</summary>
    public interface ISsiPositioning : ISsiInterface
    {
        event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        StreamingState CurrentStreamingState { get; }

        IEnumerable<PositioningParameterType> ListSupportedPositioningParameterTypes();

        bool IsSupported(PositioningParameterType positioningParameterType);

        IPositioningParameter CreatePositioningParameter(PositioningParameterType positioningParameterType);

        void StartPositioning(PositioningSettings settings);

        void StopPositioning();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Satellites
{
    /// <summary>The satellite systems.</summary>
    public enum SatelliteType
    {
        GPS,
        SBAS,
        Glonass,
        Galileo,
        BeiDou,
        QZSS,
        Omnistar,
        All,
        QZSS_L2,
        QZSS_L5,
        Gps = GPS,
        Sbas = SBAS,
        Qzss = QZSS,
        Beidou = BeiDou,
        GLONASS = Glonass,
        GALILEO = Galileo,
        BEIDOU = BeiDou,
        QZSS_L1 = QZSS,
    }

    /// <summary>A satellite the receiver sees: its number and system, and its azimuth and elevation in radians.</summary>
    public interface ISatellite
    {
        int Number { get; }

        SatelliteType SatelliteType { get; }

        double Azimuth { get; }

        double Elevation { get; }

        /// <summary>False when the receiver is told not to use the satellite.</summary>
        bool Enabled { get; }

        /// <summary>True when the satellite is used in the position solution.</summary>
        bool Used { get; }

        /// <summary>Signal-to-noise ratio of the L1, L2, L2C and L5 signals in dB-Hz; 0 when not tracked.</summary>
        double SNR1 { get; }

        double SNR2 { get; }

        double SNR2C { get; }

        double SNR5 { get; }
    }

    public interface ISatelliteContainer
    {
        IEnumerable<ISatellite> Satellites { get; }
    }

    public class SatelliteUpdateEventArgs : EventArgs
    {
        public SatelliteUpdateEventArgs(ISatelliteContainer satelliteContainer)
        {
            SatelliteContainer = satelliteContainer;
        }

        public ISatelliteContainer SatelliteContainer { get; }
    }

    /// <summary>The kinds of setting of the satellite mask.</summary>
    public enum SatelliteMaskParameterType
    {
        MinElevation,
        TrackGPS,
        TrackGlonass,
        TrackGalileo,
        TrackBeiDou,
        TrackQZSS,
        GPS = TrackGPS,
        GLONASS = TrackGlonass,
        GALILEO = TrackGalileo,
        BEIDOU = TrackBeiDou,
        QZSS = TrackQZSS,
    }

    public interface ISatelliteMaskParameter
    {
        SatelliteMaskParameterType Type { get; }
    }

    /// <summary>The lowest elevation, in degrees, of the satellites the receiver uses.</summary>
    public interface ISatelliteMaskParameterMinElevation : ISatelliteMaskParameter
    {
        double MinElevation { get; set; }
    }

    public interface ISatelliteMaskParameterTrackGPS : ISatelliteMaskParameter
    {
        bool TrackGPS { get; set; }
    }

    public interface ISatelliteMaskParameterTrackGlonass : ISatelliteMaskParameter
    {
        bool TrackGlonass { get; set; }
    }

    public interface ISatelliteMaskParameterTrackGalileo : ISatelliteMaskParameter
    {
        bool TrackGalileo { get; set; }
    }

    public interface ISatelliteMaskParameterTrackBeiDou : ISatelliteMaskParameter
    {
        bool TrackBeiDou { get; set; }
    }

    public interface ISatelliteMaskParameterTrackQZSS : ISatelliteMaskParameter
    {
        bool TrackQZSS { get; set; }
    }

    /// <summary>Which satellites the receiver uses.</summary>
    public class SatelliteMask
    {
        public SatelliteMask(IEnumerable<ISatelliteMaskParameter> parameters)
        {
            Parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        }

        public IEnumerable<ISatelliteMaskParameter> Parameters { get; }
    }

    /// <summary>The satellites the receiver sees, streamed while satellite streaming runs, and its satellite mask.</summary>
    public interface ISsiSatellites : ISsiInterface
    {
        event EventHandler<SatelliteUpdateEventArgs> SatellitesUpdate;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        StreamingState CurrentStreamingState { get; }

        IEnumerable<SatelliteType> ListSupportedSatelliteTypes();

        IEnumerable<SatelliteMaskParameterType> ListSupportedSatelliteMaskParameterTypes();

        bool IsSupported(SatelliteMaskParameterType satelliteMaskParameterType);

        ISatelliteMaskParameter CreateSatelliteMaskParameter(SatelliteMaskParameterType satelliteMaskParameterType);

        SatelliteMask GetSatelliteMask();

        void SetSatelliteMask(SatelliteMask satelliteMask);

        void StartSatelliteStreaming();

        void StopSatelliteStreaming();

        void SetSatelliteEnabled(ISatellite satellite, bool enabled);

        void ResetSatelliteTracking();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Antenna
{
    /// <summary>The antennas a receiver can use.</summary>
    public enum AntennaType
    {
        InternalGnss,
        ExternalProtocol,
        Internal = InternalGnss,
    }

    /// <summary>Where on the antenna its height is measured to.</summary>
    public enum MeasurementMethod
    {
        InAtTip,
    }

    /// <summary>The antenna's height above the point, in metres, and where it is measured to.</summary>
    public class AntennaHeightConfiguration
    {
        public AntennaHeightConfiguration(double height, MeasurementMethod measurementMethod)
        {
            Height = height;
            MeasurementMethod = measurementMethod;
        }

        public double Height { get; }

        public MeasurementMethod MeasurementMethod { get; }
    }

    public interface IAntenna
    {
        AntennaType Type { get; }

        AntennaHeightConfiguration HeightConfiguration { get; set; }

        IEnumerable<MeasurementMethod> SupportedMeasurementMethods { get; }
    }

    /// <summary>The antenna built into the receiver, with its type number and serial number.</summary>
    public interface IAntennaInternal : IAntenna
    {
        int ID { get; }

        string SerialNumber { get; }
    }

    public interface ISsiAntenna : ISsiInterface
    {
        IEnumerable<AntennaType> ListSupportedAntennaTypes();

        bool IsSupported(AntennaType type);

        IAntenna GetAntenna(AntennaType type);

        void SetAntenna(IAntenna antenna);
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble
{
    /// <summary>The receiver's tilt along its X and Y axes.</summary>
    public class TiltValues
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public class TiltValuesChangedEventArgs : EventArgs
    {
        public TiltValuesChangedEventArgs(TiltValues tiltValues)
        {
            TiltValues = tiltValues;
        }

        public TiltValues TiltValues { get; }
    }

    public class ElectronicBubbleStateChangedEventArgs : EventArgs
    {
        public ElectronicBubbleStateChangedEventArgs(MotionSensorState electronicBubbleState)
        {
            ElectronicBubbleState = electronicBubbleState;
        }

        public MotionSensorState ElectronicBubbleState { get; }
    }

    /// <summary>The receiver's electronic bubble: its tilt, streamed while tilt streaming runs, and its state.</summary>
    public interface ISsiElectronicBubble : ISsiInterface
    {
        event EventHandler<TiltValuesChangedEventArgs> TiltValuesChanged;

        event EventHandler<ElectronicBubbleStateChangedEventArgs> ElectronicBubbleStateChanged;

        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        StreamingState StreamingState { get; }

        MotionSensorState ElectronicBubbleState { get; }

        TiltValues GetTiltValues();

        void StartStreamingTiltValues();

        void StopStreamingTiltValues();

        void SetCalibrationAgeLimit(int calibrationAgeLimit);

        CalibrationAgeInformation GetCalibrationAgeInformation();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart
{
    /// <summary>Whether an RTX quick start is initialising.</summary>
    public enum RtxInitializationState
    {
        NotInitializing,
    }

    /// <summary>Starts RTX positioning quickly from a known reference position.</summary>
    public interface ISsiRtxQuickStartBeta : ISsiInterface
    {
        RtxInitializationState CurrentState { get; }

        void InitRtxReferencePosition(Coordinates coordinates);

        void CompleteInitialization();

        void CancelInitRtxReferencePosition();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.NMEAOutput
{
    /// <summary>A port of the receiver that NMEA sentences can be sent out of.</summary>
    public class NmeaDevicePort : NamedType
    {
        public static readonly NmeaDevicePort BluetoothOne = new NmeaDevicePort("BluetoothOne");
        public static readonly NmeaDevicePort BluetoothTwo = new NmeaDevicePort("BluetoothTwo");
        public static readonly NmeaDevicePort BluetoothThree = new NmeaDevicePort("BluetoothThree");
        public static readonly NmeaDevicePort SerialOne = new NmeaDevicePort("SerialOne");
        public static readonly NmeaDevicePort SerialTwo = new NmeaDevicePort("SerialTwo");

        protected NmeaDevicePort(string name) : base(name)
        {
        }
    }

    /// <summary>What the receiver sends out of one port.</summary>
    public interface INmeaOutputSettings
    {
        NmeaDevicePort DevicePort { get; }
    }

    public interface ISsiNmeaOutputBeta : ISsiInterface
    {
        IEnumerable<NmeaDevicePort> ListSupportedNmeaDevicePort();

        INmeaOutputSettings CreateNmeaOutputSettings(NmeaDevicePort nmeaDevicePort);

        void ConfigureNmeaOutput(INmeaOutputSettings outputSettings);
    }
}
