// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.Gnss.Rtk, the RTK survey of a GNSS receiver and the
// settings of its links and correction sources), which can't be had: written from the callers in Brimeto.Ssi.Driver.MockGnss.Android, with
// only the members they use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ssi.Interfaces.Gnss.Rtk
{
    /// <summary>The links correction data can come over.</summary>
    public enum LinkParameterType
    {
        InternalInternetSettings,
        ControllerInternetSettings,
        InternalModemSettings,
        ControllerModemSettings,
        BluetoothModemSettings,
        InternalBluetoothSettings,
        InternalRadioSettings,
        ExternalRadioSettings,
        RTXSettings,
    }

    /// <summary>The sources correction data can come from.</summary>
    public enum CorrectionDataSourceType
    {
        Unknown,
        NTRIP,
        NTRIPWithVRSPosition,
        GSMInternalModem,
        GSMExternalModem,
        RadioRover,
        RadioBase,
        RTXViaSatellite,
        RTXViaIp,
        PPPService,
    }

    /// <summary>The formats of correction data.</summary>
    public enum CorrectionDataFormat
    {
        CMR,
        CMRPLUS,
        CMRX,
        DC2GPS,
        RTCA,
        RTCMV3,
        CMRUnitCast,
        CRDUnitCast,
        RTCMAutonomousFallback,
        Rtcm23,
        Rtcm32,
        Cmr = CMR,
        CmrPlus = CMRPLUS,
        Rtcm30 = RTCMV3,
    }

    /// <summary>The options of an RTK survey.</summary>
    public enum RtkFeatureType
    {
        XFill,
        PPP,
        UserIdentification,
    }

    /// <summary>Whether an RTK survey runs.</summary>
    public enum SurveyState
    {
        Stopped,
        Starting,
        Running,
        Stopping,
    }

    public class SurveyStateChangedEventArgs : EventArgs
    {
        public SurveyStateChangedEventArgs(SurveyState surveyState)
        {
            SurveyState = surveyState;
        }

        public SurveyState SurveyState { get; }
    }

    /// <summary>The reference station the corrections come from: its position, name, id and distance in metres.</summary>
    public class ReferenceStation
    {
        public ReferenceStation(Coordinates coordinates, string name, int id, double distance, Antenna.IAntenna antenna)
        {
            Coordinates = coordinates;
            Name = name;
            Id = id;
            Distance = distance;
            Antenna = antenna;
        }

        public Coordinates Coordinates { get; }

        public string Name { get; }

        public int Id { get; }

        public double Distance { get; }

        /// <summary>The station's antenna, or null when the station does not tell it.</summary>
        public Antenna.IAntenna Antenna { get; }
    }

    public class ReferenceStationUpdateEventArgs : EventArgs
    {
        public ReferenceStationUpdateEventArgs(ReferenceStation referenceStation)
        {
            ReferenceStation = referenceStation;
        }

        public ReferenceStation ReferenceStation { get; }
    }

    // ---------------------------------------------------------------- links

    /// <summary>A link correction data comes over, made by <see cref="ISsiRtkSurvey.CreateLinkParameter"/>.</summary>
    public interface ILinkParameter
    {
        LinkParameterType Type { get; }
    }

    public abstract class LinkParameter : ILinkParameter
    {
        protected LinkParameter(LinkParameterType type)
        {
            Type = type;
        }

        public LinkParameterType Type { get; }
    }

    public class LinkParameterInternalInternetSettings : LinkParameter
    {
        public LinkParameterInternalInternetSettings() : base(LinkParameterType.InternalInternetSettings)
        {
        }
    }

    /// <summary>The controller's own internet connection; the receiver is told when its status changes.</summary>
    public class LinkParameterControllerInternetSettings : LinkParameter
    {
        public LinkParameterControllerInternetSettings(Action internetConnectionStatusChanged)
            : base(LinkParameterType.ControllerInternetSettings)
        {
            InternetConnectionStatusChanged = internetConnectionStatusChanged;
        }

        public Action InternetConnectionStatusChanged { get; }
    }

    public class LinkParameterInternalModemSettings : LinkParameter
    {
        public LinkParameterInternalModemSettings() : base(LinkParameterType.InternalModemSettings)
        {
        }
    }

    public class LinkParameterControllerModemSettings : LinkParameter
    {
        public LinkParameterControllerModemSettings() : base(LinkParameterType.ControllerModemSettings)
        {
        }
    }

    /// <summary>A modem reached over Bluetooth, chosen among the devices the receiver lists.</summary>
    public class LinkParameterBluetoothModemSettings : LinkParameter
    {
        public LinkParameterBluetoothModemSettings(Func<BluetoothDeviceListContainer> listDevices)
            : base(LinkParameterType.BluetoothModemSettings)
        {
            ListDevices = listDevices;
        }

        public Func<BluetoothDeviceListContainer> ListDevices { get; }
    }

    public class LinkParameterInternalBluetoothSettings : LinkParameter
    {
        public LinkParameterInternalBluetoothSettings() : base(LinkParameterType.InternalBluetoothSettings)
        {
        }
    }

    /// <summary>The receiver's own radio, on one of the channels it lists.</summary>
    public class LinkParameterInternalRadioSettings : LinkParameter
    {
        public LinkParameterInternalRadioSettings(Func<IEnumerable<IRadioChannel>> listChannels)
            : base(LinkParameterType.InternalRadioSettings)
        {
            ListChannels = listChannels;
        }

        public Func<IEnumerable<IRadioChannel>> ListChannels { get; }
    }

    /// <summary>A radio on a serial port (port, baud rate, data bits, stop bits, parity), on one of the channels it lists.</summary>
    public class LinkParameterExternalRadioSettings : LinkParameter
    {
        public LinkParameterExternalRadioSettings(Func<int, int, int, int, Parity, IEnumerable<IRadioChannel>> listChannels)
            : base(LinkParameterType.ExternalRadioSettings)
        {
            ListChannels = listChannels;
        }

        public Func<int, int, int, int, Parity, IEnumerable<IRadioChannel>> ListChannels { get; }
    }

    public class LinkParameterRTXSatelliteSettings : LinkParameter
    {
        public LinkParameterRTXSatelliteSettings() : base(LinkParameterType.RTXSettings)
        {
        }
    }

    public interface IBluetoothDevice
    {
        string Address { get; }

        string Name { get; }
    }

    public class BluetoothDevice : IBluetoothDevice
    {
        public BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; }

        public string Name { get; }
    }

    public class BluetoothDeviceListContainer
    {
        public BluetoothDeviceListContainer(IEnumerable<IBluetoothDevice> devices)
        {
            Devices = devices.ToArray();
        }

        public IEnumerable<IBluetoothDevice> Devices { get; }
    }

    public interface IRadioChannel
    {
        double FrequencyMHz { get; }

        int Channel { get; }

        bool ModulationActive { get; }
    }

    public class RadioChannel : IRadioChannel
    {
        public RadioChannel(double frequencyMHz, int channel, bool modulationActive)
        {
            FrequencyMHz = frequencyMHz;
            Channel = channel;
            ModulationActive = modulationActive;
        }

        public double FrequencyMHz { get; }

        public int Channel { get; }

        public bool ModulationActive { get; }
    }

    // ---------------------------------------------------------------- survey options

    /// <summary>An option of an RTK survey, made by <see cref="ISsiRtkSurvey.CreateRtkFeature"/>.</summary>
    public interface IRtkFeature
    {
        RtkFeatureType Type { get; }
    }

    public class RtkFeatureXFill : IRtkFeature
    {
        public RtkFeatureType Type => RtkFeatureType.XFill;
    }

    public class RtkFeaturePPP : IRtkFeature
    {
        public RtkFeatureType Type => RtkFeatureType.PPP;
    }

    public class RtkFeatureUserIdentification : IRtkFeature
    {
        public RtkFeatureType Type => RtkFeatureType.UserIdentification;
    }

    // ---------------------------------------------------------------- correction sources

    /// <summary>A source of correction data, made by <see cref="ISsiRtkSurvey.CreateCorrectionDataSource"/>.</summary>
    public interface ICorrectionDataSource
    {
        CorrectionDataSourceType Type { get; }
    }

    /// <summary>A correction source and the data formats it can deliver.</summary>
    public abstract class CorrectionDataSourceSettings : ICorrectionDataSource
    {
        protected CorrectionDataSourceSettings(CorrectionDataSourceType type, IEnumerable<CorrectionDataFormat> supportedFormats)
        {
            Type = type;
            SupportedFormats = supportedFormats.ToArray();
        }

        public CorrectionDataSourceType Type { get; }

        public IEnumerable<CorrectionDataFormat> SupportedFormats { get; }
    }

    /// <summary>An NTRIP caster and the mount point to take the corrections from.</summary>
    public class CorrectionDataSourceNTRIPSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceNTRIPSettings(IEnumerable<CorrectionDataFormat> supportedFormats)
            : this(CorrectionDataSourceType.NTRIP, supportedFormats)
        {
        }

        protected CorrectionDataSourceNTRIPSettings(CorrectionDataSourceType type, IEnumerable<CorrectionDataFormat> supportedFormats)
            : base(type, supportedFormats)
        {
        }

        public string MountPoint { get; set; }

        /// <summary>
        /// Picks the mount point from the caster's source table (rows of record type, mount point, format...): the
        /// first stream (STR) row.
        /// </summary>
        public void RequestMountPoint(Func<IEnumerable<string[]>> listMountPoints)
        {
            string[] stream = listMountPoints().FirstOrDefault(row => row.Length > 1 && row[0] == "STR");
            MountPoint = stream?[1] ?? throw new InvalidOperationException("The caster lists no mount point.");
        }
    }

    /// <summary>An NTRIP caster that makes a virtual reference station at the given position.</summary>
    public class CorrectionDataSourceNTRIPWithVRSPositionSettings : CorrectionDataSourceNTRIPSettings
    {
        public CorrectionDataSourceNTRIPWithVRSPositionSettings(IEnumerable<CorrectionDataFormat> supportedFormats, Coordinates vrsPosition)
            : base(CorrectionDataSourceType.NTRIPWithVRSPosition, supportedFormats)
        {
            VrsPosition = vrsPosition;
        }

        public Coordinates VrsPosition { get; set; }
    }

    public class CorrectionDataSourceGSMInternalSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceGSMInternalSettings(IEnumerable<CorrectionDataFormat> supportedFormats)
            : base(CorrectionDataSourceType.GSMInternalModem, supportedFormats)
        {
        }
    }

    public class CorrectionDataSourceGSMExternalSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceGSMExternalSettings(IEnumerable<CorrectionDataFormat> supportedFormats)
            : base(CorrectionDataSourceType.GSMExternalModem, supportedFormats)
        {
        }
    }

    public class CorrectionDataSourceRadioRoverSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceRadioRoverSettings(IEnumerable<CorrectionDataFormat> supportedFormats)
            : base(CorrectionDataSourceType.RadioRover, supportedFormats)
        {
        }
    }

    /// <summary>The receiver as a radio base, sending corrections for its position.</summary>
    public class CorrectionDataSourceRadioBaseSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceRadioBaseSettings(IEnumerable<CorrectionDataFormat> supportedFormats)
            : base(CorrectionDataSourceType.RadioBase, supportedFormats)
        {
        }

        public Coordinates Coordinates { get; set; }
    }

    public class CorrectionDataSourceRtxViaSatelliteSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceRtxViaSatelliteSettings()
            : base(CorrectionDataSourceType.RTXViaSatellite, Enumerable.Empty<CorrectionDataFormat>())
        {
        }
    }

    public class CorrectionDataSourceRtxViaIpSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourceRtxViaIpSettings()
            : base(CorrectionDataSourceType.RTXViaIp, Enumerable.Empty<CorrectionDataFormat>())
        {
        }
    }

    public class CorrectionDataSourcePPPServiceSettings : CorrectionDataSourceSettings
    {
        public CorrectionDataSourcePPPServiceSettings()
            : base(CorrectionDataSourceType.PPPService, Enumerable.Empty<CorrectionDataFormat>())
        {
        }
    }

    /// <summary>What an RTK survey is started with: where its corrections come from.</summary>
    public class SurveySettings
    {
        public SurveySettings(ICorrectionDataSource correctionDataSource)
        {
            CorrectionDataSource = correctionDataSource ?? throw new ArgumentNullException(nameof(correctionDataSource));
        }

        public ICorrectionDataSource CorrectionDataSource { get; }
    }

    /// <summary>The RTK survey of a receiver: its links, correction sources and options, and its start and end.</summary>
    public interface ISsiRtkSurvey : ISsiInterface
    {
        event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;

        event EventHandler<ReferenceStationUpdateEventArgs> ReferenceStationUpdate;

        SurveyState SurveyState { get; }

        SurveySettings SurveySettings { get; }

        IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes();

        bool IsSupported(LinkParameterType linkParameterType);

        IEnumerable<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes(LinkParameterType linkParameterType);

        IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType);

        ILinkParameter CreateLinkParameter(LinkParameterType linkParameterType);

        ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType correctionDataSourceType);

        IRtkFeature CreateRtkFeature(RtkFeatureType rtkFeatureType);

        void StartSurvey(SurveySettings settings);

        void EndSurvey();

        void DisconnectCorrectionSource(LinkParameterType linkParameterType);
    }
}
