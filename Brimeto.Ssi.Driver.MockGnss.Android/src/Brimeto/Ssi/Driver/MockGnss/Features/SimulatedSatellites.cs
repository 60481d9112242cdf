/*
 * Exposes a mock sensor's simulated satellite feed through the common satellites driver interface.
 * The constructor subscribes to the sensor's connection changes and to the simulator's satellite
 * events. Incoming satellite values are forwarded only while streaming is on, and a new connection
 * turns streaming off again. Mask reads and writes convert between the simulator's six tracking
 * settings and a list of typed mask parameters.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi.Driver.MockGnss.Features
{
    /// <summary>
    /// Provides simulated satellite data of the mock sensor.
    /// </summary>    
    class SimulatedSatellites : SsiSatellitesBase
    {
        /// <summary>
        /// The sensor owns the simulator that every satellite operation here reads, configures,
        /// pauses or resumes.
        /// </summary>
        private readonly MockSensor sensor;

        /// <summary>
        /// Initializes a new instance of the SimulatedSatellites class.
        /// </summary>
        public SimulatedSatellites(MockSensor sensor)
        {
            this.sensor = sensor;
            // After each reconnect, streaming has to be started again.
            this.sensor.ConnectionStateChanged += this.ReInitializeSessionOnReconnect;
            this.sensor.Simulator.NewSatelliteValues += this.OnNewSatelliteValues;
        }

        /// <summary>
        /// On entering Connected, streaming is set to NotStreaming, so simulator updates are
        /// dropped until StartSatelliteStreaming runs again.
        /// </summary>
        private void ReInitializeSessionOnReconnect(object sender, ConnectionStateChangedEventArgs e)
        {
            // Update streaming state 
            if (e.ConnectionState == ConnectionState.Connected)
            {
                this.CurrentStreamingState = StreamingState.NotStreaming;
            }
        }

        private void OnNewSatelliteValues(object sender, SatelliteUpdateEventArgs e)
        {
            // Values that arrive in Starting, Stopping or NotStreaming are discarded, not queued.
            if (this.CurrentStreamingState == StreamingState.Streaming)
            {
                this.OnSatellitesUpdate(e.SatelliteContainer);
            }
        }
        
        /// <summary>
        /// Yields one entry per type that CreateSatelliteMaskParameter builds, in the same order.
        /// It is lazy, so each enumeration yields the six values again.
        /// </summary>
        public override IEnumerable<SatelliteMaskParameterType> ListSupportedSatelliteMaskParameterTypes()
        {
            yield return SatelliteMaskParameterType.MinElevation;
            yield return SatelliteMaskParameterType.TrackGPS;
            yield return SatelliteMaskParameterType.TrackGlonass;
            yield return SatelliteMaskParameterType.TrackGalileo;
            yield return SatelliteMaskParameterType.TrackBeiDou;
            yield return SatelliteMaskParameterType.TrackQZSS;
        }

        /// <summary>
        /// Returns a new parameter with default values: minimum elevation 10 within an allowed
        /// range of -10 to 90, and tracking switched on for every constellation.
        /// </summary>
        public override ISatelliteMaskParameter CreateSatelliteMaskParameter( SatelliteMaskParameterType satelliteMaskParameterType)
        {
            if (this.IsSupported(satelliteMaskParameterType) == false)
            {
                // The message is the first argument and the parameter name is the second.
                throw new ArgumentException("Satellite mask parameter type not supported.", "satellite mask parameter type");
            }

            if (satelliteMaskParameterType == SatelliteMaskParameterType.MinElevation)
            {
                return new SatelliteMaskParameterMinElevation(-10, 90) { MinElevation = 10 };
            }
            else if (satelliteMaskParameterType == SatelliteMaskParameterType.TrackGPS)
            {
                return new SatelliteMaskParameterTrackGPS{ TrackGPS = true };
            }
            else if (satelliteMaskParameterType == SatelliteMaskParameterType.TrackGlonass)
            {
                return new SatelliteMaskParameterTrackGlonass{ TrackGlonass = true };
            }
            else if (satelliteMaskParameterType == SatelliteMaskParameterType.TrackGalileo)
            {
                return new SatelliteMaskParameterTrackGalileo() { TrackGalileo = true };
            }
            else if (satelliteMaskParameterType == SatelliteMaskParameterType.TrackBeiDou)
            {
                return new SatelliteMaskParameterTrackBeiDou() { TrackBeiDou = true };
            }
            else if (satelliteMaskParameterType == SatelliteMaskParameterType.TrackQZSS)
            {
                return new SatelliteMaskParameterTrackQZSS() { TrackQZSS = true };
            }
            
            // Reached only if IsSupported accepts a type that none of the branches above handles.
            return null;
        }

        /// <summary>
        /// Builds a complete mask from the simulator's current settings, always with all six
        /// parameters. The first output value fills MinElevation. The second output is not used
        /// here.
        /// </summary>
        public override SatelliteMask GetSatelliteMask()
        {
            this.sensor.Simulator.GetSatelliteType(out var elevationAngle, out var minElevation, out var TrackGPS, out var TrackGlonass, out var TrackGalileo, out var TrackBeiDou, out var TrackQZSS);
            var parameters = new List<ISatelliteMaskParameter>();
            parameters.Add(new SatelliteMaskParameterMinElevation(-10, 90) { MinElevation = elevationAngle});
            parameters.Add(new SatelliteMaskParameterTrackGPS { TrackGPS = TrackGPS });
            parameters.Add(new SatelliteMaskParameterTrackGlonass { TrackGlonass = TrackGlonass });
            parameters.Add(new SatelliteMaskParameterTrackGalileo() { TrackGalileo = TrackGalileo });
            parameters.Add(new SatelliteMaskParameterTrackBeiDou() { TrackBeiDou = TrackBeiDou });
            parameters.Add(new SatelliteMaskParameterTrackQZSS() { TrackQZSS = TrackQZSS });
            var satelliteMask = new SatelliteMask(parameters);
            return satelliteMask;
        }

        /// <summary>
        /// Applies a mask as a partial update. Each local first takes the simulator's current
        /// value, and only the parameters present in the mask overwrite it. For example, a mask
        /// holding only TrackGPS = false turns GPS off and leaves elevation and the other
        /// constellations as they were.
        /// </summary>
        public override void SetSatelliteMask(SatelliteMask satelliteMask)
        {
            if (satelliteMask == null)
            {
                throw new ArgumentNullException("Satellite Mask");
            }

            double minElevation = 0;
            bool trackGPS = false;
            bool trackGlonass = false;
            bool trackGalileo = false;
            bool trackBei = false; 
            bool trackQZSS = false; 
            // The first output seeds minElevation, and the second is discarded.
            this.sensor.Simulator.GetSatelliteType(out minElevation, out _, out trackGPS, out trackGlonass, out trackGalileo, out trackBei, out trackQZSS);
            foreach (var param in satelliteMask.Parameters)
            {
                // If a parameter type appears more than once, the last one wins. Types outside
                // these six are ignored. A parameter whose Type does not match the interface it
                // implements makes the cast throw InvalidCastException.
                switch (param.Type)
                {
                    case SatelliteMaskParameterType.MinElevation:
                        minElevation = ((ISatelliteMaskParameterMinElevation)param).MinElevation;
                        break;

                    case SatelliteMaskParameterType.TrackGPS:
                        trackGPS = ((ISatelliteMaskParameterTrackGPS)param).TrackGPS;
                        break;

                    case SatelliteMaskParameterType.TrackGlonass:
                        trackGlonass = ((ISatelliteMaskParameterTrackGlonass)param).TrackGlonass;
                        break;

                    case SatelliteMaskParameterType.TrackGalileo:
                        trackGalileo = ((ISatelliteMaskParameterTrackGalileo)param).TrackGalileo;
                        break;
                        
                    case SatelliteMaskParameterType.TrackBeiDou:
                        trackBei = ((ISatelliteMaskParameterTrackBeiDou)param).TrackBeiDou;
                        break;

                    case SatelliteMaskParameterType.TrackQZSS:
                        trackQZSS = ((ISatelliteMaskParameterTrackQZSS)param).TrackQZSS;
                        break;
                }
            }
            // All six values are passed in one call, so the simulator always receives a full
            // configuration.
            this.sensor.Simulator.ConfigureSatelliteTracking(minElevation, trackGPS, trackGlonass, trackGalileo, trackBei, trackQZSS);
        }

        public override void StartSatelliteStreaming()
        {
            // Sensor errors are checked first, so the streaming state is left unchanged if this
            // throws.
            this.sensor.ThrowSensorErrors();
            this.CurrentStreamingState = StreamingState.Starting;
            // If resuming throws, the state stays Starting.
            this.sensor.Simulator.ResumeSatellites();
            this.CurrentStreamingState = StreamingState.Streaming;
        }

        public override void StopSatelliteStreaming()
        {
            this.sensor.ThrowSensorErrors();
            this.CurrentStreamingState = StreamingState.Stopping;
            // If pausing throws, the state stays Stopping.
            this.sensor.Simulator.PauseSatellites();
            this.CurrentStreamingState = StreamingState.NotStreaming;
        }

        /// <summary>
        /// Unlike start, stop and reset, this does not check sensor errors before passing the
        /// request to the simulator.
        /// </summary>
        public override void SetSatelliteEnabled(ISatellite satellite, bool enabled)
        {
            if (satellite == null)
            {
                throw new ArgumentNullException("Satellite");
            }
            this.sensor.Simulator.SetSatelliteEnabled(satellite, enabled);
        }

        /// <summary>
        /// Only checks sensor errors. Tracking in the simulator is not changed.
        /// </summary>
        public override void ResetSatelliteTracking()
        {
            this.sensor.ThrowSensorErrors();
        }

        /// <summary>
        /// Includes Sbas and All, neither of which has a matching tracking flag in the mask
        /// parameters.
        /// </summary>
        public override IEnumerable<SatelliteType> ListSupportedSatelliteTypes()
        {
            yield return SatelliteType.Beidou;
            yield return SatelliteType.Galileo;
            yield return SatelliteType.Sbas;
            yield return SatelliteType.Glonass;
            yield return SatelliteType.Gps;
            yield return SatelliteType.Qzss;
            yield return SatelliteType.All;
        }
    }
}
