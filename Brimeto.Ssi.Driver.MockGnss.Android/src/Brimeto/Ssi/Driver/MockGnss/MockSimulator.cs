/*
 * Simulates a GNSS receiver for the mock driver by raising events on each instrument timer tick
 * from the base class. The Start, Stop, Enable, Disable, Pause and Resume methods only set flags,
 * and the tick handler reads those flags to decide what to emit: positions, reference station
 * updates, tilt values or satellite lists. Positions scatter around one stored coordinate, which
 * the constructor picks at random and ApplyOption can replace. The satellite list is built once at
 * construction, changed a little every 20th tick, and published every 5th tick after filtering by
 * the elevation mask and the tracked systems. The tick counter is static, so every instance shares
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Driver.MockBase;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi.Driver.MockGnss
{
    /// <summary>
    /// Implements mocking for MockDriver
    /// </summary>
    public class MockSimulator : MockSimulatorBase
    {
        /// <summary>
        /// Centre point for every reported position; it is set only by the constructor and
        /// ApplyOption, so the ticks never move it.
        /// </summary>
        private Coordinates m_LastValidCoordinates;
        private bool m_IsObservationEnabled;
        private bool m_ElectronicBubbleStateIsEnabled;
        private bool m_SatelliteUpdateIsEnabled;
        private bool m_ReferenceStationUpdateIsEnabled;
        private bool m_IsRtkSolution;
        /// <summary>
        /// Elevation mask in degrees; it is converted to radians only where satellites are
        /// filtered.
        /// </summary>
        private double elevationAngle;
        private bool m_EnableGPS;
        private bool m_EnableGLONASS;
        private bool m_EnableGalieo;
        private bool m_EnableQZSS;
        private bool m_EnableBEIDOU;
        private List<Satellite> m_Satellites;
        /// <summary>
        /// Satellites the caller turned off, matched by type and number; the flags are applied to
        /// m_Satellites only on the 20-tick refresh.
        /// </summary>
        private readonly List<ISatellite> m_satelliteDisabled;
        /// <summary>
        /// Static, so all simulator instances advance and test the same tick counter.
        /// </summary>
        private static int m_SequenceNumber;
        private int m_LastSetAntennaType;
        private string m_LastSetAntennaSn;
        private bool m_CancelTilt;
        private int m_HoursLimit;
        private string m_ReferenceStationName;
        private AntennaHeightConfiguration m_InternalAntennaHeight;
        private AntennaHeightConfiguration m_CustomAntennaHeight;
        /// <summary>
        /// Sign that flips on every GetRandomizedCoordinates call; starting at -1 makes the first
        /// offset positive.
        /// </summary>
        private int m_RandomizationMultiplier = -1;
        /// <summary>
        /// Set by StopReferenceStation to break a pending StartReferenceStation wait; each start
        /// resets it.
        /// </summary>
        private ManualResetEvent m_cancelStatusBar = new ManualResetEvent(false);

        /// <summary>
        ///     Creates the simulator
        /// </summary>
        public MockSimulator()
        {
            // Draws latitude from [0, π) and longitude from [0, 2π), then folds them below into
            // signed ranges.
            var latitude = GetRandomValueInRange(Rnd, 0, Math.PI);
            var longitude = GetRandomValueInRange(Rnd, 0, 2 * Math.PI);

            // Latitude above π/2 becomes π/2 − latitude, so 2.0 gives −0.429; longitude above π
            // becomes π − longitude, so 4.0 gives −0.858. Results lie in (−π/2, π/2] and (−π, π],
            // with a fixed height of 91 m.
            m_LastValidCoordinates = new Coordinates(latitude > 0.5 * Math.PI ? 0.5*Math.PI - latitude : latitude,
                                                    longitude > Math.PI ? Math.PI - longitude : longitude,
                                                    91.0);

            // Builds m_Satellites, which the tick handler enumerates, so it must run before the
            // first tick.
            Reinitialize();
            m_satelliteDisabled = new List<ISatellite>();
            elevationAngle = 10.0;
            m_EnableGPS = true;
            m_EnableGLONASS = true;
            m_EnableGalieo = true;
            m_EnableQZSS = true;
            m_EnableBEIDOU = true;
        }

        /// <summary>
        /// Main function used for receiving new observations
        /// </summary>
        protected override void OnInstrumentTimerTicks()
        {
            // The base handler runs first; everything below only reads the flags set by the public
            // and internal methods.
            base.OnInstrumentTimerTicks();

            // this is rough estimation
            var observations = new ObservationContainer();

            // process rest of parameters only if needed
            if (m_IsObservationEnabled)
            {
                var time = DateTime.Now;

                // m_IsRtkSolution is true only between StartReferenceStation and
                // StopReferenceStation, which gives tighter precision (0.05–0.1) than the
                // invalid-solution case (0.5–2.5).
                if (m_IsRtkSolution)
                {
                    observations.Add(new SolutionTypeObservation(SolutionType.RTK));
                    observations.Add(GetRandomizedDilutionofPrecision());
                    observations.Add(new PrecisionObservation(GetRandomValueInRange(Rnd, 0.05, 0.1),
                                                              GetRandomValueInRange(Rnd, 0.05, 0.1)));
                }
                else
                {
                    observations.Add(new SolutionTypeObservation(SolutionType.Invalid));
                    observations.Add(GetRandomizedDilutionofPrecision());
                    observations.Add(new PrecisionObservation(GetRandomValueInRange(Rnd, 0.5, 2.5),
                                                              GetRandomValueInRange(Rnd, 0.5, 2.5)));
                }

                observations.Add(new CoordinateObservation(GetRandomizedCoordinates()));
                // Counts every simulated satellite, including disabled ones and ones below the
                // elevation mask.
                observations.Add(new SatellitesObservation(m_Satellites.Count));
                observations.Add(new GpsTimeObservation(time, 0));

                NewPositioningObservations(this, new PositioningObservationEventArgs(observations));
            }

            // main event when simulator is enabled
            if (m_ReferenceStationUpdateIsEnabled)
            {
                // Coordinates and the last value are fresh NextDouble draws in [0, 1) on each
                // tick; the name comes from StartReferenceStation.
                NewReferenceStationUpdate(this, new ReferenceStationUpdateEventArgs(new ReferenceStation(new Coordinates(Rnd.NextDouble(), Rnd.NextDouble(), Rnd.NextDouble()), m_ReferenceStationName, 1508, Rnd.NextDouble(), null)));
            }

            if (m_ElectronicBubbleStateIsEnabled)
            {
                NewTiltValues(this, new TiltValuesChangedEventArgs(GetTiltValues()));
            }

            if (m_SatelliteUpdateIsEnabled)
            {
                // Satellites are published on every 5th tick of the shared counter, for example at
                // counter 0, 5 and 10.
                if ((m_SequenceNumber % 5) == 0)
                {
                    var container = new SatelliteContainer();
                    if (m_SatelliteUpdateIsEnabled)
                    {
                        foreach (Satellite sat in m_Satellites)
                        {
                            // A satellite passes if its elevation in radians reaches the mask and
                            // its system is tracked. Omnistar and SBAS pass whenever they clear
                            // the mask. With the default 10° mask (0.1745 rad), a satellite at
                            // 0.15 rad is dropped.
                            if (sat.Elevation >= (elevationAngle * Math.PI / 180.0) &&
                                (sat.SatelliteType == SatelliteType.Galileo && m_EnableGalieo || sat.SatelliteType == SatelliteType.Glonass && m_EnableGLONASS || sat.SatelliteType == SatelliteType.GPS && m_EnableGPS ||
                                 (sat.SatelliteType == SatelliteType.QZSS && m_EnableQZSS) || (sat.SatelliteType == SatelliteType.BeiDou && m_EnableBEIDOU) ||
                                 (sat.SatelliteType == SatelliteType.Omnistar || sat.SatelliteType == SatelliteType.SBAS)))
                            {
                                container.Add(sat);
                            }
                        }

                        NewSatelliteValues(this, new SatelliteUpdateEventArgs(container));
                    }
                }

                // usual random refresh of satellite positions
                if (m_SequenceNumber % 20 == 0)
                {
                    // Randomize runs before the loop below, so a satellite it adds also gets its
                    // Enabled flag from the disabled list.
                    Randomize();

                    foreach (Satellite sat in m_Satellites)
                    {
                        // A satellite is enabled only if no disabled entry has the same number and
                        // type.
                        if (m_satelliteDisabled.Count(s => s.Number == sat.Number && s.SatelliteType == sat.SatelliteType) == 0)
                            sat.Enabled = true;
                        else
                            sat.Enabled = false;
                        // Every satellite is in the simulated solution except those the receiver
                        // is told not to use.
                        sat.Used = sat.Enabled;

                        // Adds up to 0.01 rad of azimuth drift every 20 ticks.
                        sat.Azimuth += Rnd.NextDouble() / 100.0;
                    }
                }

                foreach (Satellite sat in m_Satellites)
                {
                    // Wraps azimuth back to 0 once it passes 6.28 rad; this check runs on every
                    // tick while updates are enabled.
                    if (sat.Azimuth > 6.28)
                        sat.Azimuth = 0;
                }
            }

            // Increments on every tick, even when no output is enabled, which shifts the 5- and
            // 20-tick phases.
            m_SequenceNumber++;
        }

        public int GetAntennaTypeLastSet()
        {
            return m_LastSetAntennaType;
        }

        public int GetInternalAntennaType()
        {
            return 90;
        }
        
        public string GetAntennaSnLastSet()
        {
            return m_LastSetAntennaSn;
        }
        
        public string GetInternalAntennaSn()
        {
            return "12345678";
        }

        /// <summary>
        /// Clears the antenna state. Both height fields stay null until this method or a setter
        /// runs.
        /// </summary>
        public void Reset()
        {
            m_LastSetAntennaType = 0;
            m_LastSetAntennaSn = String.Empty;
            m_CustomAntennaHeight = new AntennaHeightConfiguration(0.0, MeasurementMethod.InAtTip);
            m_InternalAntennaHeight = new AntennaHeightConfiguration(0.0, MeasurementMethod.InAtTip);
        }

        internal void SetInternalAntennaHeight(AntennaHeightConfiguration antennaHeight)
        {
            m_InternalAntennaHeight = antennaHeight;
        }

        internal void SetAntennaHeight(AntennaHeightConfiguration antennaHeight)
        {
            m_CustomAntennaHeight = antennaHeight;
        }

        /// <summary>
        /// The type is always stored. A null or empty serial keeps the previous one, and a longer
        /// serial keeps its last 8 characters, so "ABCDEFGHIJ" becomes "CDEFGHIJ".
        /// </summary>
        internal void SetAntennaInfo(int newAntennaID, string newAntennaSn)
        {
            m_LastSetAntennaType = newAntennaID;
            if (string.IsNullOrEmpty(newAntennaSn))
                return;
            if (newAntennaSn.Length > 8)
                m_LastSetAntennaSn = newAntennaSn.Substring(newAntennaSn.Length - 8, 8);
            else
                m_LastSetAntennaSn = newAntennaSn;
        }

        /// <summary>
        /// New tilt values events
        /// </summary>
        public event EventHandler<TiltValuesChangedEventArgs> NewTiltValues;

        /// <summary>
        /// New electronic bubble state events
        /// </summary>
        public event EventHandler<ElectronicBubbleStateChangedEventArgs> NewElectronicBubbleState;

        internal void EnableTiltReporting()
        {
            //start
            WaitTimeOut(200);
            m_ElectronicBubbleStateIsEnabled = true;
        }

        /// <summary>
        /// Clears the cancel flag and then waits. If CancelTiltCalibration runs during the wait,
        /// this throws OperationCanceledException; otherwise it raises a static distortion state.
        /// </summary>
        internal void CalibrateTilt(int hoursLimit)
        {
            m_CancelTilt = false;
            WaitTimeOut(200);
            if(m_CancelTilt)
                throw new OperationCanceledException("Tilt calibration has been canceled.");
            NewElectronicBubbleState(this, new ElectronicBubbleStateChangedEventArgs(MotionSensorState.StaticDistortion));
        }

        internal void DisableTiltReporting()
        {
            m_ElectronicBubbleStateIsEnabled = false;
            //stop
            WaitTimeOut(200);
        }

        internal void CancelTiltCalibration()
        {
            SetCancelTilt();
        }

        internal void SetCalibrationHours(int hours)
        {
            m_HoursLimit = hours;
        }

        internal int GetCalibrationHours()
        {
            return m_HoursLimit;
        }

        internal DateTime GetCurrentTime()
        {
            return System.DateTime.Now;
        }

        private void SetCancelTilt()
        {
            m_CancelTilt = true;
        }

        private TiltValues GetTiltValues()
        {
            return new TiltValues() { X = Rnd.NextDouble(), Y = Rnd.NextDouble() };
        }

        internal TiltValues CreateRandomTiltValues()
        {
            return new TiltValues() { X = Rnd.NextDouble(), Y = Rnd.NextDouble() };
        }

        internal void ApplyOption(string code)
        {
            // Matches "initpos:a,b,c;" anywhere in the string, with three signed decimals using
            // '.' as the separator.
            const string pattern = @"initpos:([-+]?[0-9]*\.?[0-9]+),([-+]?[0-9]*\.?[0-9]+),([-+]?[0-9]*\.?[0-9]+);";
            if (code == null)
                throw new ArgumentNullException("code");
            var matches = Regex.Matches(code, pattern);

            if (matches.Count > 0)
            {
                // The first number is longitude and the second is latitude. For
                // "initpos:0.3,-0.8,120;" that gives latitude −0.8, longitude 0.3 and height 120.
                // Only the first match is used.
                var lon = double.Parse(matches[0].Groups[1].Value, CultureInfo.InvariantCulture);
                var lat = double.Parse(matches[0].Groups[2].Value, CultureInfo.InvariantCulture);
                var height = double.Parse(matches[0].Groups[3].Value, CultureInfo.InvariantCulture);
                m_LastValidCoordinates = new Coordinates(lat, lon, height);
            }
            else if ("{696C365F-3536-4538-A802-65AA0AF180CA}" == code)
            {
            }
            else
            {
                // One fixed code is accepted without effect; any other code that lacks an initpos
                // match throws.
                throw new SsiException( "Option code unknown.", 1508);
            }
        }

        public event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        /// <summary>
        /// Waits first, so no observation is emitted until the delay has passed.
        /// </summary>
        public void StartPositioning()
        {
            WaitTimeOut(500);
            m_IsObservationEnabled = true;
        }

        /// <summary>
        /// Clears the flag before waiting, so ticks during the delay emit no positions.
        /// </summary>
        public void StopPositioning()
        {
            m_IsObservationEnabled = false;
            WaitTimeOut(500);
        }

        /// <summary>
        /// Offsets have alternating signs, so consecutive fixes fall on either side of the stored
        /// coordinate and do not drift. Latitude and longitude move by up to 0.00034 and height by
        /// up to 1 m.
        /// </summary>
        protected Coordinates GetRandomizedCoordinates()
        {
            if (m_RandomizationMultiplier == -1)
                m_RandomizationMultiplier = 1;
            else
                m_RandomizationMultiplier = -1;

            return new Coordinates(m_LastValidCoordinates.Latitude + m_RandomizationMultiplier * GetRandomValueInRange(Rnd, 0, 0.00034),   // in radians, ~0.02 arc min
                                   m_LastValidCoordinates.Longitude + m_RandomizationMultiplier * GetRandomValueInRange(Rnd, 0, 0.00034), // in radians, ~0.02 arc min
                                   m_LastValidCoordinates.Height + m_RandomizationMultiplier * GetRandomValueInRange(Rnd, 0, 1)); // in meters
        }

        /// <summary>
        /// Uniform value in [min, max); for example, min 0.5, max 2.5 and a draw of 0.25 give 1.0.
        /// </summary>
        private double GetRandomValueInRange(Random random, double min, double max)
        {
            return min + random.NextDouble() * (max - min);
        }

        protected DilutionOfPrecisionObservation GetRandomizedDilutionofPrecision()
        {
            return new DilutionOfPrecisionObservation(GetRandomValueInRange(Rnd, 0.05, 0.5),
                                                      GetRandomValueInRange(Rnd, 0.05, 0.5),
                                                      GetRandomValueInRange(Rnd, 0.05, 0.5));
        }

        /// <summary>
        /// Waits up to ten 100 ms slices, about one second, before enabling the station. If the
        /// cancel event is set during the wait, it throws and leaves the name, the update flag and
        /// the RTK flag unchanged.
        /// </summary>
        internal void StartReferenceStation(string refname)
        {
            var waitCount = 10;
            m_cancelStatusBar.Reset();
            while(waitCount > 0)
            {
                --waitCount;
                // WaitOne returns true as soon as StopReferenceStation sets the event, which ends
                // the slice early.
                if (m_cancelStatusBar.WaitOne(100))
                    throw new OperationCanceledException("Cancelled by user.");
            }
            m_ReferenceStationName = refname;
            m_ReferenceStationUpdateIsEnabled = true;
            m_IsRtkSolution = true;
        }

        internal void StopReferenceStation()
        {
            // Cancels a start still waiting, and ends a reference station that runs.
            m_cancelStatusBar.Set();
            m_ReferenceStationUpdateIsEnabled = false;
            m_IsRtkSolution = false;
        }

        public event EventHandler<ReferenceStationUpdateEventArgs> NewReferenceStationUpdate;

        public event EventHandler<SatelliteUpdateEventArgs> NewSatelliteValues;

        /// <summary>
        /// The elevation is in degrees; the new settings take effect at the next 5-tick
        /// publication.
        /// </summary>
        internal void ConfigureSatelliteTracking(double elevation, bool trackGPS, bool trackGlonass, bool trackGalieo, bool trackBeiDou, bool trackQZSS)
        {
            elevationAngle = elevation;
            m_EnableGLONASS = trackGlonass;
            m_EnableGalieo = trackGalieo;
            m_EnableGPS = trackGPS;
            m_EnableBEIDOU = trackBeiDou;
            m_EnableQZSS = trackQZSS;
        }

        /// <summary>
        /// Gets the satellite mask: the lowest elevation in degrees, the same in radians (as the satellites are
        /// filtered), and which systems are tracked.
        /// </summary>
        internal void GetSatelliteType(out double elevation, out double elevationRadians, out bool trackGPS, out bool trackGlonass, out bool trackGalieo, out bool trackBeiDou, out bool trackQZSS)
        {
            elevation = elevationAngle;
            elevationRadians = elevationAngle * Math.PI / 180.0;
            trackGPS = m_EnableGPS;
            trackGlonass = m_EnableGLONASS;
            trackGalieo = m_EnableGalieo;
            trackBeiDou = m_EnableBEIDOU;
            trackQZSS = m_EnableQZSS;
        }

        /// <summary>
        /// Waits before clearing the flag, so updates can still be emitted during the delay.
        /// </summary>
        internal void PauseSatellites()
        {
            //stop
            WaitTimeOut(200);
            m_SatelliteUpdateIsEnabled = false;
        }
        
        /// <summary>
        /// Sets the flag before waiting, so ticks during the delay can already publish satellites.
        /// </summary>
        internal void ResumeSatellites()
        {
            m_SatelliteUpdateIsEnabled = true;
            //start
            WaitTimeOut(200);
        }

        public event EventHandler<SatelliteUpdateEventArgs> SatellitesUpdate;

        /// <summary>
        /// Raises SatellitesUpdate only when a handler is attached.
        /// </summary>
        protected void OnSatellitesUpdate(ISatelliteContainer container)
        {
            if (SatellitesUpdate != null)
            {
                SatellitesUpdate(this, new SatelliteUpdateEventArgs(container));
            }
        }

        /// <summary>
        /// Disabling appends an entry, and enabling removes every entry with the same type and
        /// number. The effect reaches m_Satellites only at the next 20-tick refresh.
        /// </summary>
        internal void SetSatelliteEnabled(ISatellite satellite, bool enabled)
        {
            if (enabled)
                this.m_satelliteDisabled.RemoveAll(s => s.SatelliteType == satellite.SatelliteType && s.Number == satellite.Number);
            else
                this.m_satelliteDisabled.Add(satellite);
        }

        public AntennaHeightConfiguration GetInternalAntennaHeight()
        {
            return m_InternalAntennaHeight;
        }

        public AntennaHeightConfiguration GetAntennaHeight()
        {
            return m_CustomAntennaHeight; ;
        }

        /// <summary>
        /// Replaces the list with 10 random satellites. Elevation is 0–3.13 and azimuth 0–6.17,
        /// both in 0.01 steps, and the number is 1–99, so duplicate numbers are possible.
        /// </summary>
        private void Reinitialize()
        {
            m_Satellites = new List<Satellite>();

            int satcount = 0;
            while (satcount < 10)
            {
                // Casts 0–3 to the enum; any value not named in the switch keeps the default 'G'
                // character.
                SatelliteType type = (SatelliteType)Rnd.Next(0, 4);
                char cType = 'G';
                switch (type)
                {
                    case SatelliteType.GPS:
                        cType = 'G';
                        break;
                    case SatelliteType.SBAS:
                        cType = 'S';
                        break;
                    case SatelliteType.Glonass:
                        cType = 'R';
                        break;
                    case SatelliteType.Omnistar:
                        cType = 'O';
                        break;
                    case SatelliteType.Galileo:
                        cType = 'E';
                        break;
                }
                Satellite sat = new Satellite()
                {
                    Elevation = Rnd.Next(0, 314) / 100.0,
                    Azimuth = Rnd.Next(0, 618) / 100.0,
                    Number = Rnd.Next(1, 100),
                    Enabled = true,
                    Used = true,
                    SatelliteType = type,
                    SatelliteTypeChar = cType
                };
                m_Satellites.Add(sat);
                satcount++;
            }
        }

        /// <summary>
        /// One draw decides the change: below 0.2 adds a satellite, above 0.8 removes the second
        /// entry, and anything between leaves the list as it is.
        /// </summary>
        private void Randomize()
        {
            double localRatio = Rnd.NextDouble();

            if (localRatio < 0.2)
            {
                char cType = 'G';
                SatelliteType type = (SatelliteType)Rnd.Next(0, 4);
                switch (type)
                {
                    case SatelliteType.GPS:
                        cType = 'G';
                        break;
                    case SatelliteType.SBAS:
                        cType = 'S';
                        break;
                    case SatelliteType.Glonass:
                        cType = 'R';
                        break;
                    case SatelliteType.Omnistar:
                        cType = 'O';
                        break;
                    case SatelliteType.Galileo:
                        cType = 'E';
                        break;
                }

                Satellite sat = new Satellite()
                {
                    Elevation = Rnd.Next(0, 314) / 100.0,
                    Azimuth = Rnd.Next(0, 618) / 100.0,
                    Number = Rnd.Next(1, 100),
                    Enabled = true,
                    Used = true,
                    SatelliteType = type,
                    SatelliteTypeChar = cType
                };
                    m_Satellites.Add(sat);
            }

            // Removes the entry at index 1 only while more than one satellite exists, so the count
            // never drops below one this way.
            if (localRatio > 0.8 && m_Satellites.Count > 1)
                m_Satellites.RemoveRange(1, 1);
        }

        /// <summary>
        /// List-backed container; Satellites returns the live list, not a copy, so later Add calls
        /// show through.
        /// </summary>
        public class SatelliteContainer : ISatelliteContainer
        {
            public void Add(ISatellite satellite)
            {
                m_satellites.Add(satellite);
            }

            public IEnumerable<ISatellite> Satellites
            {
                get { return m_satellites; }
            }

            private List<ISatellite> m_satellites = new List<ISatellite>();
        }
    }
}
