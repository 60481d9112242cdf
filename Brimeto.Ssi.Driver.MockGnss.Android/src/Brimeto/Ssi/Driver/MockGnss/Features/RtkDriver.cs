/*
 * A mock RTK driver built on SsiRtkBase. It answers capability queries from fixed lists, builds
 * settings objects for link parameters, correction sources and features, and starts and stops the
 * simulator's reference station for a survey. The constructor subscribes to two simulator events.
 * Reference station updates are passed on to the base class, and coordinate observations are
 * cached for later use as VRS and radio base positions. SurveySettings stays null until
 * StartSurvey finishes.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;


namespace Brimeto.Ssi.Driver.MockGnss.Features
{
    class RtkDriver : SsiRtkBase
    {
        /// <summary>
        /// Mock sensor. ThrowSensorErrors is called before listing link types, starting a survey
        /// and ending a survey, and its Simulator supplies both events and the reference station.
        /// </summary>
        readonly MockSensor _sensor;
        /// <summary>
        /// Set only at the end of a successful StartSurvey, and EndSurvey leaves it in place.
        /// </summary>
        private SurveySettings _currentSurveySettings;
        /// <summary>
        /// Starts at the origin, so a VRS or radio base source created before the first coordinate
        /// observation gets (0.0, 0.0, 0.0).
        /// </summary>
        private Coordinates _vrsCoordinates;

        public RtkDriver(MockSensor sensor)
        {
            _sensor = sensor;
            _vrsCoordinates = new Coordinates(0.0, 0.0, 0.0);

            // Simulator updates reach the base class's OnReferenceStationUpdate with the simulator
            // as sender.
            _sensor.Simulator.NewReferenceStationUpdate += RaiseReferenceStationUpdate;
            _sensor.Simulator.NewPositioningObservations += OnNewPositioningObservations;
        }

        /// <summary>
        /// An observation set without a coordinate leaves the cached position unchanged, so the
        /// last known coordinate persists.
        /// </summary>
        private void OnNewPositioningObservations(object sender, PositioningObservationEventArgs e)
        {
            if (e.GetObservations().HasObservation<ICoordinateObservation>(ObservationType.Coordinate))
            {
                _vrsCoordinates = e.GetObservations().GetObservation<ICoordinateObservation>(ObservationType.Coordinate).Coordinates;
            }
        }

        private void RaiseReferenceStationUpdate(object sender, ReferenceStationUpdateEventArgs e)
        {
            OnReferenceStationUpdate(sender, e);
        }

        #region Overrides of SsiRtkBase

        public override SurveySettings SurveySettings
        {
            get { return _currentSurveySettings; }
        }

        /// <summary>
        /// Because this is an iterator, ThrowSensorErrors runs only when enumeration starts, not
        /// when the method is called. An erroring sensor therefore surfaces at the caller's first
        /// MoveNext.
        /// </summary>
        public override IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes()
        {
            _sensor.ThrowSensorErrors();
            yield return LinkParameterType.BluetoothModemSettings;
            yield return LinkParameterType.ControllerInternetSettings;
            yield return LinkParameterType.ControllerModemSettings;
            yield return LinkParameterType.ExternalRadioSettings;
            yield return LinkParameterType.InternalInternetSettings;
            yield return LinkParameterType.InternalModemSettings;
            yield return LinkParameterType.InternalRadioSettings;
            yield return LinkParameterType.RTXSettings;
        }

        /// <summary>
        /// Lazily evaluated, so an unhandled link type throws ArgumentException on first
        /// enumeration rather than at the call. Bluetooth links offer the same two NTRIP sources as
        /// internet links.
        /// </summary>
        public override IEnumerable<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes(LinkParameterType linkParameterType)
        {
            switch (linkParameterType)
            {
                case LinkParameterType.ControllerInternetSettings:
                case LinkParameterType.InternalInternetSettings:
                    yield return CorrectionDataSourceType.NTRIP;
                    yield return CorrectionDataSourceType.NTRIPWithVRSPosition;
                    break;
                case LinkParameterType.InternalModemSettings:
                case LinkParameterType.ControllerModemSettings:
                    yield return CorrectionDataSourceType.GSMInternalModem;
                    yield return CorrectionDataSourceType.GSMExternalModem;
                    break;
                case LinkParameterType.InternalRadioSettings:
                case LinkParameterType.ExternalRadioSettings:
                    yield return CorrectionDataSourceType.RadioRover;
                    yield return CorrectionDataSourceType.RadioBase;
                    break;
                case LinkParameterType.InternalBluetoothSettings:
                case LinkParameterType.BluetoothModemSettings:
                    yield return CorrectionDataSourceType.NTRIP;
                    yield return CorrectionDataSourceType.NTRIPWithVRSPosition;
                    break;
                case LinkParameterType.RTXSettings:
                    yield return CorrectionDataSourceType.RTXViaSatellite;
                    yield return CorrectionDataSourceType.RTXViaIp;
                    yield return CorrectionDataSourceType.PPPService;
                    break;
                default:
                    throw new ArgumentException("Invalid link parameter type", "link parameter type");
            }
        }

        /// <summary>
        /// Sources outside the case list, such as RadioBase, RTX and PPPService, give an empty
        /// sequence instead of throwing. For example, RadioRover yields XFill, PPP and
        /// UserIdentification, while RadioBase yields nothing.
        /// </summary>
        public override IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType)
        {
            switch (correctionDataSourceType)
            {
                case CorrectionDataSourceType.NTRIP:
                case CorrectionDataSourceType.GSMInternalModem:
                case CorrectionDataSourceType.GSMExternalModem:
                case CorrectionDataSourceType.RadioRover:
                case CorrectionDataSourceType.NTRIPWithVRSPosition:
                case CorrectionDataSourceType.Unknown:
                    yield return RtkFeatureType.XFill;
                    yield return RtkFeatureType.PPP;
                    yield return RtkFeatureType.UserIdentification;
                    break;
                default:
                    break;
            }
        }

        public override ILinkParameter CreateLinkParameter(LinkParameterType linkParameterType)
        {
            // Not an iterator, so the IsSupported check and any exception happen immediately on
            // the call.
            if (!IsSupported(linkParameterType))
                throw new ArgumentException("Given link parameter type is not supported.", "link parameter type");

            switch (linkParameterType)
            {
                case LinkParameterType.InternalInternetSettings:
                    return new LinkParameterInternalInternetSettings();
                case LinkParameterType.ControllerInternetSettings:
                    {
                        // A do-nothing callback that satisfies the constructor, so status changes
                        // have no effect in this mock.
                        Action InternetConnectionStatusChanged = () => { };
                        return new LinkParameterControllerInternetSettings(InternetConnectionStatusChanged);
                    }
                case LinkParameterType.InternalModemSettings:
                    return new LinkParameterInternalModemSettings();
                case LinkParameterType.BluetoothModemSettings:
                    // The settings object receives ListDevices as a delegate and gets one fixed
                    // mock device from it.
                    return new LinkParameterBluetoothModemSettings(ListDevices);
                case LinkParameterType.ControllerModemSettings:
                    return new LinkParameterControllerModemSettings();
                case LinkParameterType.InternalRadioSettings:
                    return new LinkParameterInternalRadioSettings(ListChannels);
                case LinkParameterType.ExternalRadioSettings:
                    return new LinkParameterExternalRadioSettings(ExternalListChannels);
                case LinkParameterType.InternalBluetoothSettings:
                    return new LinkParameterInternalBluetoothSettings();
                case LinkParameterType.RTXSettings:
                    return new LinkParameterRTXSatelliteSettings();
                default:
                    throw new ArgumentException("Invalid link parameter type.", "link parameter type");
            }
        }

        /// <summary>
        /// Always returns a container with exactly one device.
        /// </summary>
        private BluetoothDeviceListContainer ListDevices()
        {
            var listDevices = new List<IBluetoothDevice>();
            listDevices.Add(new BluetoothDevice("0815", "BrimetoMockMobilePhone"));

            return new BluetoothDeviceListContainer(listDevices);
        }

        /// <summary>
        /// One fixed channel at 99.99 MHz on channel 2, which tells it apart from the external
        /// list's channel 1.
        /// </summary>
        private IEnumerable<IRadioChannel> ListChannels()
        {
            var listChannels = new List<IRadioChannel>();
            listChannels.Add(new RadioChannel(frequencyMHz:99.99, channel: 2, modulationActive: true));
            return listChannels;
        }

        /// <summary>
        /// The serial port parameters are accepted to match the delegate shape but do not affect
        /// the result.
        /// </summary>
        private IEnumerable<IRadioChannel> ExternalListChannels(int port, int baudRate, int dataBits, int stopBits, Parity parity)
        {
            var listChannels = new List<IRadioChannel>();
            listChannels.Add(new RadioChannel(frequencyMHz: 99.99, channel: 1, modulationActive: true));
            return listChannels;
        }

        /// <summary>
        /// Handles the three features that ListSupportedRtkFeatureTypes can report. Any other value
        /// throws.
        /// </summary>
        public override IRtkFeature CreateRtkFeature(RtkFeatureType rtkFeatureType)
        {
            switch (rtkFeatureType)
            {
                case RtkFeatureType.XFill:
                    return new RtkFeatureXFill();
                case RtkFeatureType.PPP:
                    return new RtkFeaturePPP();
                case RtkFeatureType.UserIdentification:
                    return new RtkFeatureUserIdentification();
                default:
                    throw new ArgumentException("The given RTK feature type is not supported.", "Rtk feature type");
            }
        }

        /// <summary>
        /// Steps run in order: null check, sensor errors, state Starting, mount point request,
        /// station start, state Running, then settings stored. If the sensor check throws, the
        /// state is untouched. If StartReferenceStation throws, the state stays Starting and the
        /// new settings are not stored.
        /// </summary>
        public override void StartSurvey(SurveySettings settings)
        {
            if (settings is null)
                throw new ArgumentNullException("Settings");

            _sensor.ThrowSensorErrors();

            SurveyState = SurveyState.Starting;

            // Only sources whose runtime type matches CorrectionDataSourceNTRIPSettings enter this
            // branch.
            if (settings.CorrectionDataSource is CorrectionDataSourceNTRIPSettings nTRIPSettings)
            {
                // An empty or null mount point makes the settings object request one, passing
                // ListNTRIPMountPoints as the source of candidates.
                if (string.IsNullOrEmpty(nTRIPSettings.MountPoint))
                {
                    nTRIPSettings.RequestMountPoint(ListNTRIPMountPoints);
                }
            }

            // The simulator receives the enum name as text, for example "NTRIP" for
            // CorrectionDataSourceType.NTRIP.
            _sensor.Simulator.StartReferenceStation(settings.CorrectionDataSource.Type.ToString());
            SurveyState = SurveyState.Running;
            _currentSurveySettings = settings;
        }

        /// <summary>
        /// Each entry is a three-string row: a leading "STR" tag, a mount point name and a
        /// correction format.
        /// </summary>
        private IEnumerable<string[]> ListNTRIPMountPoints()
        {
            var mountPoints = new List<string[]>();
            mountPoints.Add(new string[] { "STR", "MOCK_MOUNT_POINT1", "RTCM" });
            mountPoints.Add(new string[] { "STR", "MOCK_MOUNT_POINT2", "CMR" });
            return mountPoints;
        }

        public override void EndSurvey()
        {
            // Checked before any state change, so a sensor error leaves SurveyState as it was.
            _sensor.ThrowSensorErrors();

            // If StopReferenceStation throws, the state stays Stopping rather than Stopped.
            SurveyState = SurveyState.Stopping;
            _sensor.Simulator.StopReferenceStation();
            SurveyState = SurveyState.Stopped;
        }

        /// <summary>
        /// Intentionally empty: disconnecting a correction source has no effect in this driver.
        /// </summary>
        public override void DisconnectCorrectionSource(LinkParameterType linkParameterType)
        {
        }

        /// <summary>
        /// The VRS and radio base variants are seeded with whatever _vrsCoordinates holds at
        /// creation time, so their position depends on how many coordinate observations have
        /// arrived.
        /// </summary>
        public override ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType correctionDataSourceType)
        {
            switch (correctionDataSourceType)
            {
                case CorrectionDataSourceType.NTRIP:
                    // Each call passes a fresh lazy iterator, so the receiver can enumerate the
                    // formats and get the same three values every time.
                    return new CorrectionDataSourceNTRIPSettings(ListSupportedCorrectionFormats());
                case CorrectionDataSourceType.NTRIPWithVRSPosition:
                    return new CorrectionDataSourceNTRIPWithVRSPositionSettings(ListSupportedCorrectionFormats(), _vrsCoordinates);
                case CorrectionDataSourceType.GSMInternalModem:
                    return new CorrectionDataSourceGSMInternalSettings(ListSupportedCorrectionFormats());
                case CorrectionDataSourceType.GSMExternalModem:
                    return new CorrectionDataSourceGSMExternalSettings(ListSupportedCorrectionFormats());
                case CorrectionDataSourceType.RadioRover:
                    return new CorrectionDataSourceRadioRoverSettings(ListRadioRoverReceiveFormats());
                case CorrectionDataSourceType.RadioBase:
                    // Coordinates is set through an object initializer after construction, unlike
                    // the VRS source, which takes them as a constructor argument.
                    return new CorrectionDataSourceRadioBaseSettings(ListRadioRoverReceiveFormats()) { Coordinates = _vrsCoordinates };
                case CorrectionDataSourceType.RTXViaSatellite:
                    return new CorrectionDataSourceRtxViaSatelliteSettings();
                case CorrectionDataSourceType.RTXViaIp:
                    return new CorrectionDataSourceRtxViaIpSettings();
                case CorrectionDataSourceType.PPPService:
                    return new CorrectionDataSourcePPPServiceSettings();
                default:
                    throw new ArgumentException("Invalid correction data source type", "Correction data source type");
            }
        }

        /// <summary>
        /// The three formats shared by the NTRIP, VRS and both GSM sources.
        /// </summary>
        private IEnumerable<CorrectionDataFormat> ListSupportedCorrectionFormats()
        {
            yield return CorrectionDataFormat.CMRUnitCast;
            yield return CorrectionDataFormat.CRDUnitCast;
            yield return CorrectionDataFormat.RTCMAutonomousFallback;
        }

        /// <summary>
        /// Six radio formats, used for both the rover and the base settings.
        /// </summary>
        private IEnumerable<CorrectionDataFormat> ListRadioRoverReceiveFormats()
        {
            yield return CorrectionDataFormat.CMR;
            yield return CorrectionDataFormat.CMRPLUS;
            yield return CorrectionDataFormat.DC2GPS;
            yield return CorrectionDataFormat.RTCMV3;
            yield return CorrectionDataFormat.RTCA;
            yield return CorrectionDataFormat.CMRX;
        }

        #endregion
    }
}
