using System;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// This class is used store raw gnss data.
    /// </summary>
    public class GNSSRawData : BaseRawData
    {
        /// <summary>
        /// The alignment status of the IMU (inertial measurement unit) in association with the GNSS receiver.
        /// The connection between the IMU and GNSS receiver, that is, an IMU Connection Kit, must be properly set up and calibrated.
        /// The IMU alignment status is either coarse, fine or unknown.
        /// </summary>
        public enum IMUAlignmentStatus
        {
            /// <summary>
            /// GPS+ is not available, VelocityHeading, VelocityHorizontal, VelocityVertical, TiltYaw, 
            /// TiltPitch, TiltRoll, TiltYawPrecision, TiltPitchPrecision and TiltRollPrecision will be NaN.
            /// </summary>
            NotAvailable,
            /// <summary>
            /// GPS+ is unaligned; no "tilt measurement" information is available yet.
            /// As points get surveyed, the system will compute the alignment.
            /// </summary>
            Unaligned,
            /// <summary>
            /// GPS+ is in the initial stage of alignment.
            /// Data produced at this alignment status may contain misleadingly good precision values.
            /// </summary>
            Coarse,
            /// <summary>
            /// GPS+ is fully aligned and data produced at this alignment status should be accurate.
            /// </summary>
            Fine,
            None = NotAvailable,
            Initializing = Unaligned,
            Disabled = NotAvailable,
            Aligned = Fine,
        }

        /// <summary>
        /// Motion states are the static, roving, and pole-tip static states.
        /// </summary>
        public enum MotionState
        {
            /// <summary>
            /// In roving state, the Global Navigation Satellite System (GNSS) rover is tilted or in motion.
            /// The dynamics of the tilt or motion can vary widely, ranging from high-speed pole tilts in a cMotion- or TDC-type survey to 
            /// low-speed motion.
            /// </summary>
            Roving,
            /// <summary>
            /// In static state, the GNSS rover is held still like a static antenna.
            /// This state is mostly important to the orientation logic, allowing lever arms to be calibrated.
            /// </summary>
            Static,
            /// <summary>
            /// In pole-tip static state, the IMU reports the same specific tilt position during three or four epochs.
            /// </summary>
            PoleTipStatic
        }

        /// <summary>
        /// Default constructor, this will set the extended data to its default state.
        /// </summary>
        public GNSSRawData()
        {
            // Every field is set to its empty marker (DataEmpty, NaN, -1 or 0) so a new instance
            // reports IsEmpty as true until a coordinate with a height is stored.
            Clear();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="input">The data to copy from.</param>
        public GNSSRawData(GNSSRawData input)
        {
            // The copy constructor does not call Clear first. Copy must therefore assign every
            // property, or a field it skips keeps the type default (0, null) rather than the
            // DataEmpty or NaN used by Clear.
            Copy(input);
        }
        /// <summary>
        /// Gets The horizontal precision of the GNSS position
        /// </summary>
        public Distance PrecisionHorizontal { get; private set; }

        /// <summary>
        /// Gets The vertical precision of the GPS position.
        /// </summary>
        public Distance PrecisionVertical { get; private set; }

        /// <summary>
        /// Gets the PDOP (Position Dilution Of Precision)
        /// </summary>
        public Distance PrecisionPDOP { get; private set; }

        /// <summary>
        /// Gets the RMS value.
        /// </summary>
        public Distance PrecisionRMS { get; private set; }

        /// <summary>
        /// Gets the Latitude of the GNSS position in GSI coordinate.
        /// </summary>
        public Angle PositionLatitude { get; private set; }

        /// <summary>
        /// Gets the Longitude of the GNSS position in GSI coordinate.
        /// </summary>
        public Angle PositionLongitude { get; private set; }

        /// <summary>
        /// Gets the WGS84 height of the GNSS position.
        /// </summary>
        public Distance PositionWgsHgt { get; private set; }

        /// <summary>
        /// Gets the Latitude of the GNSS position in GCS coordinate.
        /// </summary>
        public Angle PositionGroundLatitude { get; private set; }

        /// <summary>
        /// Gets the Longitude of the GNSS position in GCS coordinate.
        /// </summary>
        public Angle PositionGroundLongitude { get; private set; }

        /// <summary>
        /// Gets the WGS84 height of the GNSS position in GCS coordinate.
        /// </summary>
        public Distance PositionGroundWgsHgt { get; private set; }

        /// <summary>
        /// Gets the number of satellites
        /// </summary>
        public int NumberOfSatellites { get; private set; }

        /// <summary>
        /// Gets the number of GPS satellites
        /// </summary>
        public int Satellite_G_Count { get; private set; }

        /// <summary>
        /// Gets the number of QZSS satellites
        /// </summary>
        public int Satellite_J_Count { get; private set; }

        /// <summary>
        /// Gets the number of GLONASS satellites
        /// </summary>
        public int Satellite_R_Count { get; private set; }

        /// <summary>
        /// Gets the number of Galileo satelllites
        /// </summary>
        public int Satellite_E_Count { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the GPS satellite L5 is enabled/disabled.
        /// </summary>
        public bool EnableL5 { get; private set; }

        /// <summary>
        /// Gets the measurement period.
        /// </summary>
        public int EpocNum { get; private set; }

        /// <summary>
        /// Gets the Mask elevation angle limit.
        /// </summary>
        public int LimitVerticalMask { get; private set; }

        /// <summary>
        /// Gets the Minimum SATS limit.
        /// </summary>
        public int LimitMinSVS { get; private set; }

        /// <summary>
        /// Gets the ID of the Receiver.
        /// </summary>
        public int ReceiverID { get; private set; }

        /// <summary>
        /// Gets the name of the receiver.
        /// </summary>
        public string ReceiverName { get; private set; }
        /// <summary>
        /// Gets the datasource type of the gnss data.
        /// </summary>
        public ObveDex.Mobile.Communications.GNSSSurveySettings.Type DataSourceType { get; set; }


        /// <summary>
        /// Gets the ID of the RTK base station.
        /// </summary>
        public int RTKBaseID { get; private set; }

        /// <summary>
        /// Gets the type of solution.
        /// </summary>
        public SolutionType SolutionType { get; private set; }

        /// <summary>
        /// Gets the RTK error status.
        /// </summary>
        public RTKErrorStatus RTKErrorStatus { get; private set; }

        /// <summary>
        /// Gets the last correction age. In seconds.
        /// </summary>
        public double TotalSeconds { get; private set; }

        /// <summary>
        /// Gets or sets the AntennaID.
        /// </summary>
        public int AntennaID { get; set; }

        /// <summary>
        /// Gets or sets the height of the antenna.
        /// </summary>
        public Distance AntennaHeight { get; set; }

        /// <summary>
        /// Gets or sets the total height of the antenna.
        /// </summary>
        public Distance AntennaTotalHeight { get; set; }

        /// <summary>
        /// VCV XX, VCV XY, VCV XZ, VCV YY, VCV YZ, VCV ZZ
        /// </summary>
        public double VCVxx { get; private set; }
        public double VCVxy { get; private set; }
        public double VCVxz { get; private set; }
        public double VCVyy { get; private set; }
        public double VCVyz { get; private set; }
        public double VCVzz { get; private set; }

        /// <summary>
        /// Gets the alignment status of the IMU (inertial measurement unit) in association 
        /// with the GNSS receiver. 
        /// The connection between the IMU and GNSS receiver, that is, an IMU Connection Kit, 
        /// must be properly set up and calibrated.
        /// The IMU alignment status can be either coarse, fine or unknown.
        /// </summary>
        public IMUAlignmentStatus AlignmentStatus { get; set; }
        /// <summary>
        /// Gets the direction (in radians) that the rover is traveling, 
        /// relative to magnetic or grid north.
        /// </summary>
        public double VelocityHeading { get; set; }
        /// <summary>
        /// Gets the horizontal component (in meters) of the velocity vector.
        /// </summary>
        public double VelocityHorizontal { get; set; }
        /// <summary>
        /// Gets the vertical component (in meters) of the velocity vector. 
        /// </summary>
        public double VelocityVertical { get; set; }
        /// <summary>
        /// Gets the dynamic state of the rover, that is, from a static pole, to a rover tilting about a point or in transit
        /// </summary>
        public MotionState State { get; set; }
        /// <summary>
        /// Gets the angle (in radians) the rover is tilted forward or backward away from vertical.
        /// </summary>
        public double TiltPitch { get; set; }
        /// <summary>
        /// Gets the angle (in radians) the rover is tilted left or right from vertical.
        /// </summary>
        public double TiltRoll { get; set; }
        /// <summary>
        /// Gets the angle (in radians) the rover is rotated, clockwise about its axis.
        /// </summary>
        public double TiltYaw { get; set; }
        /// <summary>
        /// Gets the one-sigma uncertainty of the current pitch tilt reading (in radians).
        /// </summary>
        public double TiltPitchPrecision { get; set; }
        /// <summary>
        /// Gets the one-sigma uncertainty of the current roll tilt reading (in radians).
        /// </summary>
        public double TiltRollPrecision { get; set; }
        /// <summary>
        /// Gets the one-sigma uncertainty of the current yaw tilt reading (in radians).
        /// </summary>
        public double TiltYawPrecision { get; set; }

        /// <summary>
        /// Copies the data from another instance of this class.
        /// </summary>
        /// <param name="input">The data to copy.</param>
        public void Copy(GNSSRawData input)
        {
            // if the input is null, then we just clear the data in this class.
            if (input != null)
            {
                PositionLatitude = input.PositionLatitude;
                PositionLongitude = input.PositionLongitude;
                PositionWgsHgt = input.PositionWgsHgt;
                PrecisionHorizontal = input.PrecisionHorizontal;
                PrecisionVertical = input.PrecisionVertical;
                PrecisionRMS = input.PrecisionRMS;
                PrecisionPDOP = input.PrecisionPDOP;
                NumberOfSatellites = input.NumberOfSatellites;
                SolutionType = input.SolutionType;
                // RTKErrorStatus and TotalSeconds are not reset in Clear.
                RTKErrorStatus = input.RTKErrorStatus;
                TotalSeconds = input.TotalSeconds;
                // The timestamp is private to the base class, so it is set through SetTimeStamp
                // instead of by direct assignment.
                SetTimeStamp(input.TimeStamp);
                AntennaID = input.AntennaID;
                AntennaHeight = input.AntennaHeight;
                AntennaTotalHeight = input.AntennaTotalHeight;
                PointName = input.PointName;
                PointCode = input.PointCode;
                PointType = input.PointType;
                Satellite_G_Count = input.Satellite_G_Count;
                Satellite_J_Count = input.Satellite_J_Count;
                Satellite_R_Count = input.Satellite_R_Count;
                Satellite_E_Count = input.Satellite_E_Count;
                EnableL5 = input.EnableL5;
                EpocNum = input.EpocNum;
                LimitVerticalMask = input.LimitVerticalMask;
                LimitMinSVS = input.LimitMinSVS;
                ReceiverID = input.ReceiverID;
                ReceiverName = input.ReceiverName;
                // DataSourceType, AntennaID, the antenna heights and the IMU fields have public
                // setters, so callers can change them outside the Set methods; Copy and Clear
                // still cover them.
                DataSourceType = input.DataSourceType;
                RTKBaseID = input.RTKBaseID;
                // RawID, PointID, StationID and the point name, code and type belong to
                // BaseRawData. They are copied here but not reset in Clear, so a cleared instance
                // keeps its old IDs.
                RawID = input.RawID;
                PointID = input.PointID;
                StationID = input.StationID;
                VCVxx = input.VCVxx;
                VCVxy = input.VCVxy;
                VCVxz = input.VCVxz;
                VCVyy = input.VCVyy;
                VCVyz = input.VCVyz;
                VCVzz = input.VCVzz;
                AlignmentStatus = input.AlignmentStatus;
                VelocityHeading = input.VelocityHeading;
                VelocityHorizontal = input.VelocityHorizontal;
                VelocityVertical = input.VelocityVertical;
                State = input.State;
                TiltPitch = input.TiltPitch;
                TiltRoll = input.TiltRoll;
                TiltYaw = input.TiltYaw;
                TiltPitchPrecision = input.TiltPitchPrecision;
                TiltRollPrecision = input.TiltRollPrecision;
                TiltYawPrecision = input.TiltYawPrecision;
                PositionGroundLatitude = input.PositionGroundLatitude;
                PositionGroundLongitude = input.PositionGroundLongitude;
                PositionGroundWgsHgt = input.PositionGroundWgsHgt;
            }
            else
            {
                // A null source resets every field through Clear instead of leaving the previous
                // values, so Copy(null) and new GNSSRawData(null) both give an empty record.
                Clear();
            }

        }

        /// <summary>
        /// Clears the stored data.
        /// </summary>
        public void Clear()
        {
            this.PositionLatitude = Mobile.Common.Angle.DataEmpty;
            this.PositionLongitude = Mobile.Common.Angle.DataEmpty;
            this.PositionWgsHgt = Mobile.Common.Distance.DataEmpty;
            this.PrecisionHorizontal = Mobile.Common.Distance.DataEmpty;
            this.PrecisionVertical = Mobile.Common.Distance.DataEmpty;
            this.PrecisionPDOP = Mobile.Common.Distance.DataEmpty;
            this.PrecisionRMS = Mobile.Common.Distance.DataEmpty;
            // Counts and limits use 0 as the cleared value, so a real zero reading cannot be told
            // apart from no reading.
            this.NumberOfSatellites = 0;
            // unchecked allows -1 to be cast into the external SolutionType enum; -1 is used as
            // "no solution yet" and is not expected to match any real solution type from the
            // receiver.
            this.SolutionType = unchecked((SolutionType)(-1));
            // DateTime.MinValue is the cleared timestamp. Copy passes the source's TimeStamp
            // through SetTimeStamp, so a copied empty record keeps MinValue as well.
            this.SetTimeStamp(DateTime.MinValue);
            this.AntennaID = 0;
            this.AntennaHeight = Mobile.Common.Distance.DataEmpty;
            this.AntennaTotalHeight = Mobile.Common.Distance.DataEmpty;
            // Empty strings rather than null let callers read the text fields without a null
            // check.
            this.PointName = string.Empty;
            this.PointCode = string.Empty;
            this.PointType = 0;
            this.Satellite_G_Count = 0;
            this.Satellite_J_Count = 0;
            this.Satellite_R_Count = 0;
            this.Satellite_E_Count = 0;
            this.EnableL5 = false;
            this.EpocNum = 0;
            this.LimitVerticalMask = 0;
            this.LimitMinSVS = 0;
            this.ReceiverID = 0;
            // SetReceiver stores the name as given, so the name can become null later even though
            // Clear leaves an empty string.
            this.ReceiverName = string.Empty;
            // -1 is never a declared value of GNSSSurveySettings.Type, so it marks "no source set"
            // without colliding with any real data source type.
            this.DataSourceType = (ObveDex.Mobile.Communications.GNSSSurveySettings.Type)(-1);
            this.RTKBaseID = 0;
            // The covariance terms clear to 0.0 instead of NaN, so a cleared matrix looks like a
            // zero matrix, not a missing one.
            this.VCVxx = 0.0;
            this.VCVxy = 0.0;
            this.VCVxz = 0.0;
            this.VCVyy = 0.0;
            this.VCVyz = 0.0;
            this.VCVzz = 0.0;
            // -1 lies outside NotAvailable..Fine, so a cleared record can be told apart from one
            // where the receiver actually reported NotAvailable (0).
            this.AlignmentStatus = (IMUAlignmentStatus)(-1);
            // NaN rather than 0 marks velocity and tilt as absent, since 0 is a valid heading or
            // tilt angle; callers must test with double.IsNaN, because NaN never compares equal to
            // itself.
            this.VelocityHeading = double.NaN;
            this.VelocityHorizontal = double.NaN;
            this.VelocityVertical = double.NaN;
            // -1 lies outside Roving..PoleTipStatic; leaving it at 0 would falsely report Roving
            // for a cleared record.
            this.State = (MotionState)(-1);
            this.TiltPitch = double.NaN;
            this.TiltRoll = double.NaN;
            this.TiltYaw = double.NaN;
            this.TiltPitchPrecision = double.NaN;
            this.TiltRollPrecision = double.NaN;
            this.TiltYawPrecision = double.NaN;
            // The ground position is cleared with the same DataEmpty markers as the main position
            // but is not checked by IsEmpty.
            this.PositionGroundLatitude = Mobile.Common.Angle.DataEmpty;
            this.PositionGroundLongitude = Mobile.Common.Angle.DataEmpty;
            this.PositionGroundWgsHgt = Mobile.Common.Distance.DataEmpty;
        }

        /// <summary>
        /// Method to store the vertical and horizontal precision.
        /// </summary>
        /// <param name="hPrecision">The horizontal precision to set.</param>
        /// <param name="vPrecision">The vertical precision to set.</param>
        public void SetPrecision(Distance hPrecision, Distance vPrecision)
        {
            // No check is made on the values; a DataEmpty distance can be passed to mark a
            // precision as unknown again.
            PrecisionHorizontal = hPrecision;
            PrecisionVertical = vPrecision;
        }

        /// <summary>
        /// Method to store the PDOP. 
        /// </summary>
        /// <param name="pdop">The PDOP (Position Dilution Of Precision) to set.</param>
        public void SetPDOP(Distance pdop)
        {
            this.PrecisionPDOP = pdop;
        }
        /// <summary>
        /// Method to store the Precision RMS
        /// </summary>
        /// <param name="rms">The RMS to set.</param>
        public void SetRMS(Distance rms)
        {
            this.PrecisionRMS = rms;
        }

        /// <summary>
        /// Method to store the coordinate (latitude, longitude, and WGS84 height).
        /// </summary>
        /// <param name="lat">The latitude to set.</param>
        /// <param name="lon">The longitude to set.</param>
        /// <param name="wgsHgt">The WGS84 height to set.</param>
        public void SetCoordinate(Angle lat, Angle lon, Distance wgsHgt)
        {
            // All three parts are set together. Passing a height without a value makes the record
            // report IsEmpty even when latitude and longitude are present.
            this.PositionLatitude = lat;
            this.PositionLongitude = lon;
            this.PositionWgsHgt = wgsHgt;
        }

        /// <summary>
        /// Method to store the ground coordinate (latitude, longitude, and WGS84 height).
        /// </summary>
        /// <param name="lat">The latitude to set.</param>
        /// <param name="lon">The longitude to set.</param>
        /// <param name="wgsHgt">The WGS84 height to set.</param>
        public void SetGroundCoordinate(Angle lat, Angle lon, Distance wgsHgt)
        {
            // Setting the ground coordinate does not affect IsEmpty, which looks only at
            // PositionWgsHgt.
            this.PositionGroundLatitude = lat;
            this.PositionGroundLongitude = lon;
            this.PositionGroundWgsHgt = wgsHgt;
        }

        /// <summary>
        /// Method to store the number of satellites.
        /// </summary>
        /// <param name="numberOfSatellites">The number of satellites to set.</param>
        public void SetNumberOfSatellites(int numberOfSatellites)
        {
            // The total is stored apart from the per-system counts and is never checked against
            // their sum.
            this.NumberOfSatellites = numberOfSatellites;
        }

        /// <summary>
        /// Method to store the satellites count
        /// </summary>
        /// <param name="satellite_G_Count">The number of GPS satellites.</param>
        /// <param name="satellite_J_Count">The number of QZSS satellites.</param>
        /// <param name="satellite_R_Count">The number of GLONASS satellites.</param>
        /// <param name="satellite_E_Count">The number of Galileo satellites.</param>
        public void SetSatellitesCount(int satellite_G_Count, int satellite_J_Count, int satellite_R_Count, int satellite_E_Count)
        {
            // Counts are stored as given, with no range check; negative values pass through
            // unchanged.
            this.Satellite_G_Count = satellite_G_Count;
            this.Satellite_J_Count = satellite_J_Count;
            this.Satellite_R_Count = satellite_R_Count;
            this.Satellite_E_Count = satellite_E_Count;
        }

        /// <summary>
        /// Method to store the status of GPS satellite L5.
        /// </summary>
        /// <param name="enableL5">The status of the GPS satellite L5 to set.</param>
        public void SetEnableL5(bool enableL5)
        {
            this.EnableL5 = enableL5;
        }

        /// <summary>
        /// Method to store the measurement period.
        /// </summary>
        /// <param name="epocNum">The measurement period to set.</param>
        public void SetEpocNum(int epocNum)
        {
            this.EpocNum = epocNum;
        }

        /// <summary>
        /// Method to store the limit for vertical mask (i.e. elevation angle mask).
        /// </summary>
        /// <param name="limitVerticalMask">The limit vertical masking angle to set.</param>
        public void SetLimitVerticalMask(int limitVerticalMask)
        {
            this.LimitVerticalMask = limitVerticalMask;
        }

        /// <summary>
        /// Method to store the limit for the minimum number of visible satellites for a GNSS solution.
        /// </summary>
        /// <param name="limitMinSVS">The limit for minimum visible satellites to set.</param>
        public void SetLimitMinSVS(int limitMinSVS)
        {
            this.LimitMinSVS = limitMinSVS;
        }

        /// <summary>
        /// Method to store the receiver's ID and name.
        /// </summary>
        /// <param name="receiverID">The receiver ID to set.</param>
        /// <param name="receiverName">The receiver name to set.</param>
        public void SetReceiver(int receiverID, string receiverName)
        {
            this.ReceiverID = receiverID;
            this.ReceiverName = receiverName;
        }

        /// <summary>
        /// Method to store the ID of the Real Time Kinematic base station.
        /// </summary>
        /// <param name="rTKBaseID">The ID of the RTK base station to set.</param>
        public void SetRTKBaseID(int rTKBaseID)
        {
            this.RTKBaseID = rTKBaseID;
        }

        /// <summary>
        /// Method to store the solution type.
        /// </summary>
        /// <param name="solutionType">The solution type to set.</param>
        public void SetSolutionType(SolutionType solutionType)
        {
            this.SolutionType = solutionType;
        }

        /// <summary>
        /// Method to store the RTK error status.
        /// </summary>
        /// <param name="rtkErrorStatus">The RTK error status id to set.</param>
        public void SetRTKErrorStatus(RTKErrorStatus rtkErrorStatus)
        {
            this.RTKErrorStatus = rtkErrorStatus;
        }

        /// <summary>
        /// Method to store the last correction age.
        /// </summary>
        /// <param name="totalSeconds">The last correction age to set.</param>
        public void SetTotalSeconds(double totalSeconds)
        {
            // The value is stored as given and is not checked for being negative or NaN.
            this.TotalSeconds = totalSeconds;
        }

        /// <summary>
        /// Method to store the VCV values.
        /// </summary>
        /// <param name="xx">The VCV XX value to set.</param>
        /// <param name="xy">The VCV XY value to set.</param>
        /// <param name="xz">The VCV XZ value to set.</param>
        /// <param name="yy">The VCV YY value to set.</param>
        /// <param name="yz">The VCV YZ value to set.</param>
        /// <param name="zz">The VCV ZZ value to set.</param>
        public void SetVCV(double xx, double xy, double xz, double yy, double yz, double zz)
        {
            // Six values are stored: the diagonal plus the upper triangle of a symmetric 3x3
            // matrix. For example, xy stands for both the XY and YX entries.
            VCVxx = xx;
            VCVxy = xy;
            VCVxz = xz;
            VCVyy = yy;
            VCVyz = yz;
            VCVzz = zz;
        }

        /// <summary>
        /// Gets whether this object contains data or is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Emptiness is judged by the WGS84 height alone. A record that holds satellite
                // counts, precision or tilt values but no height still reports empty, and one with
                // a height but empty latitude and longitude does not.
                return !this.PositionWgsHgt.HasValue;
            }
        }
    }
}
