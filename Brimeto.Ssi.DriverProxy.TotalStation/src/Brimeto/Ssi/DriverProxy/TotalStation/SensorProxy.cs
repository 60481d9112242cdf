/*
 * Exposes a total station's features as typed interfaces. TotalStationSensor.GetInterface<T> first
 * checks support. On the first request for a type, it wraps the native interface proxy fetched
 * from _sensorProxy.getInterface and stores the wrapper in _interfaceDictionary under the
 * requested type; in all other cases it defers to ProxySensor. TrackLightService is one of these
 * wrappers. It checks the owning sensor's connection state on construction and on every call, and
 * translates TrackLightState values to and from the native proxy values through a nested mapping
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Scanner;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.RadioConfigurationTS;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;
using Brimeto.Ssi.Interfaces.Vision;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan;
using Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Tilt;
using Brimeto.Ssi.Interfaces.StatusLight;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.CommunicationQuality;
using Brimeto.Ssi.Interfaces.Corrections;
using Brimeto.Ssi.Interfaces.Display;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Servo;


namespace Brimeto.Ssi.DriverProxy.TotalStation
{
      /// <summary>
      /// Total station sensor proxy that adds wrappers, created when first requested, on top of
      /// ProxySensor. Each wrapper receives this instance so it can consult the sensor's connection
      /// state, as TrackLightService does.
      /// </summary>
      internal class TotalStationSensor : ProxySensor
      {
        /// <summary>
        /// Hands the shared InterfaceTypeMapping instance to the base together with the driver
        /// proxy.
        /// </summary>
        protected internal TotalStationSensor(IDriverProxy driverProxy)
            : base(driverProxy, InterfaceTypeMapping.Instance)
        {
        }

        // IInterfaceProvider

        public override T GetInterface<T>()
        {
          // Unsupported types yield default(T), which is null for the interface types handled
          // here, so callers must check for null rather than expect an exception.
          if (!IsSupported<T>()) return default (T);

          // Wrappers are built only when a type is not yet in _interfaceDictionary; otherwise
          // every branch below is skipped. This test also keeps the Add calls below from throwing
          // on a duplicate key.
          if (!_interfaceDictionary.ContainsKey(typeof(T)))
          {
            #region ISsiFace
            // Each branch compares typeof(T) for exact equality, so only the listed interface
            // itself matches; a request for a derived or related interface falls through to the
            // base call. Every branch does the same thing: fetch the native interface from
            // _sensorProxy by its SsiInterfaceTypeProxy value, wrap it, store the wrapper under
            // the interface type, and return it.
            if (typeof(T) == typeof(ISsiFace))
            {
              // The return casts through object so that the concrete wrapper class can be
              // converted to the type parameter T.
              var iface = new InstrumentFaceAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Face));
              // Storing before returning means a later request for ISsiFace skips construction. If
              // a wrapper constructor throws, its Add is never reached and nothing is cached, so
              // the next request tries again.
              _interfaceDictionary.Add(typeof(ISsiFace), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiJoystick
            if (typeof(T) == typeof(ISsiJoystick))
            {
              var iface = new JoystickSensor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Joystick));
              _interfaceDictionary.Add(typeof(ISsiJoystick), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiMeasurement
            if (typeof(T) == typeof(ISsiMeasurement))
            {
              var iface = new TotalStationMeasurement(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Measurement));
              _interfaceDictionary.Add(typeof(ISsiMeasurement), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiMeasurePoints
            if (typeof(T) == typeof(ISsiMeasurePoints))
            {
              var iface = new MeasurePointsAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_MeasurePoints));
              _interfaceDictionary.Add(typeof(ISsiMeasurePoints), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiSearch
            if (typeof(T) == typeof(ISsiSearch))
            {
              var iface = new SensorSearch(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Search));
              _interfaceDictionary.Add(typeof(ISsiSearch), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiMultiTargetSearch
            if (typeof(T) == typeof(ISsiMultiTargetSearch))
            {
              // The dictionary key is the interface type ISsiMultiTargetSearch, not the wrapper
              // class MultiTargetSearch2; lookups always go by the requested interface.
              var iface = new MultiTargetSearch2(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_MultiTargetSearch));
              _interfaceDictionary.Add(typeof(ISsiMultiTargetSearch), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiServo
            if (typeof(T) == typeof(ISsiServo))
            {
              var iface = new ServoSensor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Servo));
              _interfaceDictionary.Add(typeof(ISsiServo), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiServoFocus
            if (typeof(T) == typeof(ISsiServoFocus))
            {
              var iface = new ServoFocusSensor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_ServoFocus));
              _interfaceDictionary.Add(typeof(ISsiServoFocus), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTargets
            if (typeof(T) == typeof(ISsiTargets))
            {
              var iface = new TotalStationTargets(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Targets));
              _interfaceDictionary.Add(typeof(ISsiTargets), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTracking
            if (typeof(T) == typeof(ISsiTracking))
            {
              var iface = new TotalStationTracker(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Tracking));
              _interfaceDictionary.Add(typeof(ISsiTracking), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTrackLight
            if (typeof(T) == typeof(ISsiTrackLight))
            {
              // TrackLightService's constructor throws NotConnectedException when the sensor is
              // not Connected. Requesting ISsiTrackLight while disconnected therefore throws here
              // instead of returning null, and no entry is added.
              var iface = new TrackLightService(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_TrackLight));
              _interfaceDictionary.Add(typeof(ISsiTrackLight), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTilt
            if (typeof(T) == typeof(ISsiTilt))
            {
              var iface = new TiltSensor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Tilt));
              _interfaceDictionary.Add(typeof(ISsiTilt), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiServiceInfo
            if (typeof(T) == typeof(ISsiServiceInfo))
            {
              var iface = new ServiceInfoSensor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_ServiceInfo));
              _interfaceDictionary.Add(typeof(ISsiServiceInfo), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiPpmCorrectionParameter
            if (typeof(T) == typeof(ISsiPpmCorrectionParameter))
            {
              var iface = new PpmCorrectionAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_PpmCorrectionParameter));
              _interfaceDictionary.Add(typeof(ISsiPpmCorrectionParameter), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiPressure
            if (typeof(T) == typeof(ISsiPressure))
            {
              var iface = new SensorPressure(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Pressure));
              _interfaceDictionary.Add(typeof(ISsiPressure), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTiltCompensator
            if (typeof(T) == typeof(ISsiTiltCompensator))
            {
              var iface = new TiltCompensator(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TiltCompensator));
              _interfaceDictionary.Add(typeof(ISsiTiltCompensator), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiReticle
            if (typeof(T) == typeof(ISsiReticle))
            {
              var iface = new SensorReticle(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Reticle));
              _interfaceDictionary.Add(typeof(ISsiReticle), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTargetAimingBeta
            // The key is the Beta-named interface, while the native interface fetched is
            // SIF_TPS_TargetAiming, so callers must ask for ISsiTargetAimingBeta to reach it.
            if (typeof(T) == typeof(ISsiTargetAimingBeta))
            {
              var iface = new TargetAimingAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_TargetAiming));
              _interfaceDictionary.Add(typeof(ISsiTargetAimingBeta), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiTargetIdScanning
            if (typeof(T) == typeof(ISsiTargetIdScanning))
            {
              var iface = new TargetIdScanner(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_TargetIdScanning));
              _interfaceDictionary.Add(typeof(ISsiTargetIdScanning), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiCalibration
            if (typeof(T) == typeof(ISsiCalibration))
            {
              var iface = new TotalStationCalibrationMapper(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Calibration));
              _interfaceDictionary.Add(typeof(ISsiCalibration), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiCorrectionValues
            if (typeof(T) == typeof(ISsiCorrectionValues))
            {
              var iface = new CorrectionValuesAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_CorrectionValues));
              _interfaceDictionary.Add(typeof(ISsiCorrectionValues), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiRadioConfigurationTS
            if (typeof(T) == typeof(ISsiRadioConfigurationTS))
            {
              var iface = new SensorRadioConfiguration(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_RadioConfiguration));
              _interfaceDictionary.Add(typeof(ISsiRadioConfigurationTS), iface);
              return (T)(object)iface;
            }
            #endregion
            #region if

            // Vision
            if (typeof(T) == typeof(ISsiVision))
            {
              var iface = new SsiVision(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Vision));
              _interfaceDictionary.Add(typeof(ISsiVision), iface);
              return (T)(object)iface;
            }
            // Scanning
            if (typeof(T) == typeof(ISsiScanner))
            {
              var iface = new SsiScanner(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_Scan));
              _interfaceDictionary.Add(typeof(ISsiScanner), iface);
              return (T)(object)iface;
            }

            #endregion
            #region ISsiDisplayBeta
            if (typeof(T) == typeof(ISsiDisplayBeta))
            {
              var iface = new SensorDisplay(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_Display));
              _interfaceDictionary.Add(typeof(ISsiDisplayBeta), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiStatusLight
            if (typeof(T) == typeof(ISsiStatusLight))
            {
              var iface = new SensorStatusLight(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_StatusLight));
              _interfaceDictionary.Add(typeof(ISsiStatusLight), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiIdleAngles
            if (typeof(T) == typeof (ISsiIdleAngles))
            {
              var iface = new IdleAnglesSensor(this,
                                              _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_IdleAngles));
              _interfaceDictionary.Add(typeof(ISsiIdleAngles), iface);
              return (T) (object) iface;
            }
            #endregion
            #region ISsiLaserPlummet
            if (typeof(T) == typeof(ISsiLaserPlummet))
            {
              var iface = new TotalStationLaserPlummet(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_LaserPlummet));
              _interfaceDictionary.Add(typeof(ISsiLaserPlummet), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiHorizontalAngleAdjustment
            if (typeof(T) == typeof(ISsiHorizontalAngleAdjustment))
            {
              var iface = new HorizontalAngleAdjustmentAdapter(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_TPS_HzAngleAdjustment));
              _interfaceDictionary.Add(typeof(ISsiHorizontalAngleAdjustment), iface);
              return (T)(object)iface;
            }
            #endregion
            #region ISsiCommunicationQualityBeta
            if (typeof(T) == typeof(ISsiCommunicationQualityBeta))
            {
              var iface = new CommunicationQualityMonitor(this, _sensorProxy.getInterface(SsiInterfaceTypeProxy.SIF_CommunicationQuality));
              _interfaceDictionary.Add(typeof (ISsiCommunicationQualityBeta), iface);
              return (T) (object) iface;
            }
            #endregion
        // Reached when T is supported but matches none of the branches above; such types are left
        // entirely to ProxySensor, and nothing is stored in the dictionary here.
        return base.GetInterface<T>();
          }

          // Reached for types already in _interfaceDictionary. This class does not read the
          // dictionary itself; the result comes from the base implementation.
          return base.GetInterface<T>();
        }
      }

    /// <summary>
    /// Wraps the native track light interface. Every public member first requires the owning sensor
    /// to be Connected and throws NotConnectedException otherwise. It then converts between
    /// TrackLightState and TrackLightStateProxy through TrackLightStateMap.
    /// </summary>
    internal class TrackLightService : SsiTrackLightBase
    {
        /// <summary>
        /// Obtained once in the constructor and reused for every call, so it stays bound to the
        /// interface proxy handed in at creation.
        /// </summary>
        private readonly ISsiTrackLightProxy _ssiTrackLightProxy;
        /// <summary>
        /// Kept so each call can re-check the current connection state, since a connection that
        /// existed at construction may have dropped since.
        /// </summary>
        private readonly TotalStationSensor _proxySensor;

        /// <summary>
        /// The connection check runs before the native handle is obtained, so a disconnected sensor
        /// never reaches getSsiTrackLight.
        /// </summary>
        public TrackLightService(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            _proxySensor = proxySensor;
            if (_proxySensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // Converts the generic interface proxy into the track-light-specific proxy through the
            // static getSsiTrackLight factory.
            _ssiTrackLightProxy = ISsiTrackLightProxy.getSsiTrackLight(interfaceProxy);
        }

        /// <summary>
        /// Both the connection check and the native list call run as soon as this method is called,
        /// because it is not an iterator; only the per-item mapping in Select waits until the
        /// result is enumerated. For example, a device reporting TLS_On then TLS_Off yields On then
        /// Off, in the vector's order.
        /// </summary>
        public override IEnumerable<TrackLightState> ListSupportedTrackLightStates()
        {
            if (_proxySensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            TrackLightStateVector supportedVector = _ssiTrackLightProxy.listSupportedTrackLightStates();
            return supportedVector.Select(supportedTrackLight => TrackLightStateMap.Map.MapValueToKey(supportedTrackLight));
        }


        /// <summary>
        /// Queries the device on every call and maps the native value back to the public enum; no
        /// state is cached in this class.
        /// </summary>
        public override TrackLightState GetTrackLightState()
        {
            if (_proxySensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            return TrackLightStateMap.Map.MapValueToKey(_ssiTrackLightProxy.getTrackLightState());
        }


        /// <summary>
        /// Checks the requested state against the device's own support before setting it. An
        /// unsupported state fails with ArgumentException naming "state", and setTrackLightState is
        /// not called.
        /// </summary>
        public override void SetTrackLightState(TrackLightState state)
        {
            if (_proxySensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            // The mapped value is kept for the set call below; the support check maps the same
            // state a second time and gets the same value.
            TrackLightStateProxy proxy = TrackLightStateMap.Map.MapKeyToValue(state);
            if (!_ssiTrackLightProxy.isTrackLightStateSupported(TrackLightStateMap.Map.MapKeyToValue(state)))
                throw new ArgumentException("Given tracklight state is not supported", "state");

            _ssiTrackLightProxy.setTrackLightState(proxy);
        }

        #region Nested type: TrackLightStateMap

        /// <summary>
        /// Pairs each public TrackLightState with its native counterpart for conversion in both
        /// directions. Fill registers exactly two pairs: On with TLS_On, and Off with TLS_Off.
        /// </summary>
        private class TrackLightStateMap : MappingTable<TrackLightStateMap, TrackLightState, TrackLightStateProxy>
        {
            protected override void Fill()
            {
                Add(TrackLightState.On, TrackLightStateProxy.TLS_On);
                Add(TrackLightState.Off, TrackLightStateProxy.TLS_Off);
            }
        }

        #endregion
    }
}
