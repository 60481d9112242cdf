// Stand-in for the Brimeto SDK core (the Ssi*Base classes and the data classes of
// Brimeto.Ssi.DriverCommon.Interfaces.Gnss and .Subscriptions, which GNSS drivers build their features on), which
// can't be had: written from the callers in Brimeto.Ssi.Driver.MockGnss.Android, with only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss
{
    /// <summary>
    /// The base of an electronic bubble feature: it keeps the streaming and bubble states and raises the events that a
    /// subclass reports through <see cref="OnTiltValuesChanged"/> and <see cref="OnElectronicBubbleStateChanged"/>.
    /// </summary>
    public abstract class SsiElectronicBubbleBase : ISsiElectronicBubble
    {
        private StreamingState streamingState = StreamingState.Stopped;

        protected SsiElectronicBubbleBase(MotionSensorState initialState)
        {
            ElectronicBubbleState = initialState;
        }

        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.ElectronicBubble;

        public event EventHandler<TiltValuesChangedEventArgs> TiltValuesChanged;

        public event EventHandler<ElectronicBubbleStateChangedEventArgs> ElectronicBubbleStateChanged;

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

        public MotionSensorState ElectronicBubbleState { get; private set; }

        public abstract TiltValues GetTiltValues();

        public abstract void StartStreamingTiltValues();

        public abstract void StopStreamingTiltValues();

        public abstract void SetCalibrationAgeLimit(int calibrationAgeLimit);

        public abstract CalibrationAgeInformation GetCalibrationAgeInformation();

        protected void OnTiltValuesChanged(TiltValues tiltValues)
        {
            TiltValuesChanged?.Invoke(this, new TiltValuesChangedEventArgs(tiltValues));
        }

        protected void OnElectronicBubbleStateChanged(MotionSensorState state)
        {
            ElectronicBubbleState = state;
            ElectronicBubbleStateChanged?.Invoke(this, new ElectronicBubbleStateChangedEventArgs(state));
        }
    }

    /// <summary>The base of an RTX quick start feature: it keeps the initialisation state.</summary>
    public abstract class SsiRtxQuickStartBetaBase : ISsiRtxQuickStartBeta
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.RtxQuickStart;

        public RtxInitializationState CurrentState { get; protected set; } = RtxInitializationState.NotInitializing;

        public abstract void InitRtxReferencePosition(Coordinates coordinates);

        public abstract void CompleteInitialization();

        public abstract void CancelInitRtxReferencePosition();
    }

    public abstract class SsiOptionCodeBase : ISsiOptionCode
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.OptionCode;

        public abstract void InstallOptionCode(string code);
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning
{
    using Brimeto.Ssi.Interfaces.Gnss.Positioning;

    /// <summary>
    /// The base of a positioning feature: it keeps the streaming state and raises the position fixes that a subclass
    /// reports through <see cref="OnNewPositioningObservations"/>.
    /// </summary>
    public abstract class SsiPositioningBase : ISsiPositioning
    {
        private StreamingState currentStreamingState = StreamingState.Stopped;

        protected SsiPositioningBase(ISensor sensor)
        {
            Sensor = sensor;
        }

        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.Positioning;

        public event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        /// <summary>The sensor the feature belongs to.</summary>
        protected ISensor Sensor { get; }

        public StreamingState CurrentStreamingState
        {
            get => currentStreamingState;
            protected set
            {
                currentStreamingState = value;
                StreamingStateChanged?.Invoke(this, new StreamingStateChangedEventArgs(value));
            }
        }

        public abstract IEnumerable<PositioningParameterType> ListSupportedPositioningParameterTypes();

        public virtual bool IsSupported(PositioningParameterType positioningParameterType) =>
            ListSupportedPositioningParameterTypes().Contains(positioningParameterType);

        public abstract IPositioningParameter CreatePositioningParameter(PositioningParameterType positioningParameterType);

        public abstract void StartPositioning(PositioningSettings settings);

        public abstract void StopPositioning();

        protected void OnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            NewPositioningObservations?.Invoke(sender, e);
        }
    }

    /// <summary>How the receiver moves: one of the motion states it supports.</summary>
    public class PositioningParameterMotionState : IPositioningParameter
    {
        private readonly MotionState[] supportedMotionStates;
        private MotionState motionState;

        public PositioningParameterMotionState(IEnumerable<MotionState> supportedMotionStates)
        {
            this.supportedMotionStates = supportedMotionStates.ToArray();
            motionState = this.supportedMotionStates.First();
        }

        public PositioningParameterType Type => PositioningParameterType.MotionState;

        public IEnumerable<MotionState> SupportedMotionStates => supportedMotionStates;

        public MotionState MotionState
        {
            get => motionState;
            set
            {
                if (!supportedMotionStates.Contains(value))
                    throw new ArgumentException("The motion state " + value + " is not supported.", nameof(value));
                motionState = value;
            }
        }
    }

    /// <summary>The observations of one position fix.</summary>
    public class ObservationContainer : IObservationContainer
    {
        private readonly List<IObservation> observations = new List<IObservation>();

        public void Add(IObservation observation)
        {
            observations.Add(observation ?? throw new ArgumentNullException(nameof(observation)));
        }

        public bool HasObservation<TObservation>(ObservationType type) where TObservation : class, IObservation =>
            observations.Any(observation => observation.Type == type && observation is TObservation);

        public TObservation GetObservation<TObservation>(ObservationType type) where TObservation : class, IObservation
        {
            return observations.Where(observation => observation.Type == type).OfType<TObservation>().FirstOrDefault()
                ?? throw new ArgumentException("The fix has no " + type + " observation.", nameof(type));
        }
    }

    public class SolutionTypeObservation : IObservation
    {
        public SolutionTypeObservation(SolutionType solutionType)
        {
            SolutionType = solutionType;
        }

        public ObservationType Type => ObservationType.SolutionType;

        public SolutionType SolutionType { get; }
    }

    public class DilutionOfPrecisionObservation : IObservation
    {
        public DilutionOfPrecisionObservation(double pdop, double hdop, double vdop)
        {
            PDOP = pdop;
            HDOP = hdop;
            VDOP = vdop;
        }

        public ObservationType Type => ObservationType.DilutionOfPrecision;

        public double PDOP { get; }

        public double HDOP { get; }

        public double VDOP { get; }
    }

    /// <summary>The estimated precision of the fix, horizontal and vertical, in metres.</summary>
    public class PrecisionObservation : IObservation
    {
        public PrecisionObservation(double horizontalPrecision, double verticalPrecision)
        {
            HorizontalPrecision = horizontalPrecision;
            VerticalPrecision = verticalPrecision;
        }

        public ObservationType Type => ObservationType.Precision;

        public double HorizontalPrecision { get; }

        public double VerticalPrecision { get; }
    }

    public class CoordinateObservation : ICoordinateObservation
    {
        public CoordinateObservation(Coordinates coordinates)
        {
            Coordinates = coordinates;
        }

        public ObservationType Type => ObservationType.Coordinate;

        public Coordinates Coordinates { get; }
    }

    /// <summary>The number of satellites the fix was made from.</summary>
    public class SatellitesObservation : IObservation
    {
        public SatellitesObservation(int numberOfSatellites)
        {
            NumberOfSatellites = numberOfSatellites;
        }

        public ObservationType Type => ObservationType.Satellites;

        public int NumberOfSatellites { get; }
    }

    /// <summary>The time of the fix, and the leap seconds between GPS time and UTC.</summary>
    public class GpsTimeObservation : IObservation
    {
        public GpsTimeObservation(DateTime time, int leapSeconds)
        {
            Time = time;
            LeapSeconds = leapSeconds;
        }

        public ObservationType Type => ObservationType.GpsTime;

        public DateTime Time { get; }

        public int LeapSeconds { get; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Satellites
{
    using Brimeto.Ssi.Interfaces.Gnss.Satellites;

    /// <summary>
    /// The base of a satellites feature: it keeps the streaming state and raises the satellite updates that a subclass
    /// reports through <see cref="OnSatellitesUpdate"/>.
    /// </summary>
    public abstract class SsiSatellitesBase : ISsiSatellites
    {
        private StreamingState currentStreamingState = StreamingState.Stopped;

        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.Satellites;

        public event EventHandler<SatelliteUpdateEventArgs> SatellitesUpdate;

        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;

        public StreamingState CurrentStreamingState
        {
            get => currentStreamingState;
            protected set
            {
                currentStreamingState = value;
                StreamingStateChanged?.Invoke(this, new StreamingStateChangedEventArgs(value));
            }
        }

        public abstract IEnumerable<SatelliteType> ListSupportedSatelliteTypes();

        public abstract IEnumerable<SatelliteMaskParameterType> ListSupportedSatelliteMaskParameterTypes();

        public virtual bool IsSupported(SatelliteMaskParameterType satelliteMaskParameterType) =>
            ListSupportedSatelliteMaskParameterTypes().Contains(satelliteMaskParameterType);

        public abstract ISatelliteMaskParameter CreateSatelliteMaskParameter(SatelliteMaskParameterType satelliteMaskParameterType);

        public abstract SatelliteMask GetSatelliteMask();

        public abstract void SetSatelliteMask(SatelliteMask satelliteMask);

        public abstract void StartSatelliteStreaming();

        public abstract void StopSatelliteStreaming();

        public abstract void SetSatelliteEnabled(ISatellite satellite, bool enabled);

        public abstract void ResetSatelliteTracking();

        protected void OnSatellitesUpdate(ISatelliteContainer satelliteContainer)
        {
            SatellitesUpdate?.Invoke(this, new SatelliteUpdateEventArgs(satelliteContainer));
        }
    }

    /// <summary>A satellite as a driver fills it in; <see cref="SatelliteTypeChar"/> is its system's letter (G, R, E...).</summary>
    public class Satellite : ISatellite
    {
        public int Number { get; set; }

        public SatelliteType SatelliteType { get; set; }

        public char SatelliteTypeChar { get; set; }

        public double Azimuth { get; set; }

        public double Elevation { get; set; }

        public bool Enabled { get; set; }

        public bool Used { get; set; }

        public double SNR1 { get; set; }

        public double SNR2 { get; set; }

        public double SNR2C { get; set; }

        public double SNR5 { get; set; }
    }

    /// <summary>The lowest elevation of the satellites used, in degrees, within the bounds the receiver takes.</summary>
    public class SatelliteMaskParameterMinElevation : ISatelliteMaskParameterMinElevation
    {
        private readonly double lowest;
        private readonly double highest;
        private double minElevation;

        public SatelliteMaskParameterMinElevation(double lowest, double highest)
        {
            this.lowest = lowest;
            this.highest = highest;
            minElevation = lowest;
        }

        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.MinElevation;

        public double MinElevation
        {
            get => minElevation;
            set
            {
                if (value < lowest || value > highest)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The elevation must lie from " + lowest + " to " + highest + " degrees.");
                minElevation = value;
            }
        }
    }

    public class SatelliteMaskParameterTrackGPS : ISatelliteMaskParameterTrackGPS
    {
        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.TrackGPS;

        public bool TrackGPS { get; set; }
    }

    public class SatelliteMaskParameterTrackGlonass : ISatelliteMaskParameterTrackGlonass
    {
        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.TrackGlonass;

        public bool TrackGlonass { get; set; }
    }

    public class SatelliteMaskParameterTrackGalileo : ISatelliteMaskParameterTrackGalileo
    {
        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.TrackGalileo;

        public bool TrackGalileo { get; set; }
    }

    public class SatelliteMaskParameterTrackBeiDou : ISatelliteMaskParameterTrackBeiDou
    {
        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.TrackBeiDou;

        public bool TrackBeiDou { get; set; }
    }

    public class SatelliteMaskParameterTrackQZSS : ISatelliteMaskParameterTrackQZSS
    {
        public SatelliteMaskParameterType Type => SatelliteMaskParameterType.TrackQZSS;

        public bool TrackQZSS { get; set; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Antenna
{
    using Brimeto.Ssi.Interfaces.Gnss.Antenna;

    public abstract class SsiAntennaBase : ISsiAntenna
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.Antenna;

        public abstract IEnumerable<AntennaType> ListSupportedAntennaTypes();

        public virtual bool IsSupported(AntennaType type) => ListSupportedAntennaTypes().Contains(type);

        public abstract IAntenna GetAntenna(AntennaType type);

        public abstract void SetAntenna(IAntenna antenna);
    }

    /// <summary>An antenna: its type number, serial number and height, measured in one of the ways it supports.</summary>
    public abstract class AntennaBase : IAntenna
    {
        private readonly MeasurementMethod[] supportedMeasurementMethods;
        private AntennaHeightConfiguration heightConfiguration;

        protected AntennaBase(AntennaType type, int id, string serialNumber, AntennaHeightConfiguration heightConfiguration,
            IEnumerable<MeasurementMethod> supportedMeasurementMethods)
        {
            Type = type;
            ID = id;
            SerialNumber = serialNumber;
            this.supportedMeasurementMethods = supportedMeasurementMethods.ToArray();
            HeightConfiguration = heightConfiguration;
        }

        public AntennaType Type { get; }

        public int ID { get; }

        public string SerialNumber { get; }

        public IEnumerable<MeasurementMethod> SupportedMeasurementMethods => supportedMeasurementMethods;

        public AntennaHeightConfiguration HeightConfiguration
        {
            get => heightConfiguration;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                if (!supportedMeasurementMethods.Contains(value.MeasurementMethod))
                    throw new ArgumentException("The antenna is not measured " + value.MeasurementMethod + ".", nameof(value));
                heightConfiguration = value;
            }
        }
    }

    public class AntennaInternal : AntennaBase, IAntennaInternal
    {
        public AntennaInternal(int id, string serialNumber, AntennaHeightConfiguration heightConfiguration,
            IEnumerable<MeasurementMethod> supportedMeasurementMethods)
            : base(AntennaType.InternalGnss, id, serialNumber, heightConfiguration, supportedMeasurementMethods)
        {
        }
    }

    public class AntennaExternal : AntennaBase
    {
        public AntennaExternal(int id, string serialNumber, AntennaHeightConfiguration heightConfiguration,
            IEnumerable<MeasurementMethod> supportedMeasurementMethods)
            : base(AntennaType.ExternalProtocol, id, serialNumber, heightConfiguration, supportedMeasurementMethods)
        {
        }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Rtk
{
    using Brimeto.Ssi.Interfaces.Gnss.Rtk;

    /// <summary>
    /// The base of an RTK survey feature: it keeps the survey state and raises its change, and raises the reference
    /// station updates that a subclass reports through <see cref="OnReferenceStationUpdate"/>.
    /// </summary>
    public abstract class SsiRtkBase : ISsiRtkSurvey
    {
        private SurveyState surveyState = SurveyState.Stopped;

        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.RtkSurvey;

        public event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;

        public event EventHandler<ReferenceStationUpdateEventArgs> ReferenceStationUpdate;

        public SurveyState SurveyState
        {
            get => surveyState;
            protected set
            {
                surveyState = value;
                SurveyStateChanged?.Invoke(this, new SurveyStateChangedEventArgs(value));
            }
        }

        public abstract SurveySettings SurveySettings { get; }

        public abstract IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes();

        public virtual bool IsSupported(LinkParameterType linkParameterType) =>
            ListSupportedLinkParameterTypes().Contains(linkParameterType);

        public abstract IEnumerable<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes(LinkParameterType linkParameterType);

        public abstract IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType);

        public abstract ILinkParameter CreateLinkParameter(LinkParameterType linkParameterType);

        public abstract ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType correctionDataSourceType);

        public abstract IRtkFeature CreateRtkFeature(RtkFeatureType rtkFeatureType);

        public abstract void StartSurvey(SurveySettings settings);

        public abstract void EndSurvey();

        public abstract void DisconnectCorrectionSource(LinkParameterType linkParameterType);

        protected void OnReferenceStationUpdate(object sender, ReferenceStationUpdateEventArgs e)
        {
            ReferenceStationUpdate?.Invoke(sender, e);
        }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.NMEA
{
    using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;

    public abstract class SsiNmeaOutputBetaBase : ISsiNmeaOutputBeta
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeGnss.NmeaOutput;

        public abstract IEnumerable<NmeaDevicePort> ListSupportedNmeaDevicePort();

        public abstract INmeaOutputSettings CreateNmeaOutputSettings(NmeaDevicePort nmeaDevicePort);

        public abstract void ConfigureNmeaOutput(INmeaOutputSettings outputSettings);
    }

    public class OutputSettings : INmeaOutputSettings
    {
        public OutputSettings(NmeaDevicePort devicePort)
        {
            DevicePort = devicePort;
        }

        public NmeaDevicePort DevicePort { get; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Subscriptions
{
    using Brimeto.Ssi.Interfaces.Subscriptions;

    public abstract class SsiSubscriptionsBase : ISsiSubscriptions
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeSubscriptions.Subscriptions;

        public abstract IEnumerable<SubscriptionType> ListSupportedSubscriptionTypes();

        public abstract bool HasSubscription(SubscriptionType subscriptionType);

        public abstract ISubscription GetSubscription(SubscriptionType subscriptionType);
    }

    public class Subscription : ISubscription
    {
        public Subscription(SubscriptionType type, DateTime startDate, DateTime expiryDate, string description)
        {
            Type = type;
            StartDate = startDate;
            ExpiryDate = expiryDate;
            Description = description;
        }

        public SubscriptionType Type { get; }

        public DateTime StartDate { get; }

        public DateTime ExpiryDate { get; }

        public string Description { get; }
    }
}
