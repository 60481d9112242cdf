/*
 * Maps one row of the GPSRawData table to an object and moves it to and from the database through
 * the shared BaseTables machinery. The constructor gives the base the table name and the GPSRawID
 * key column. Each property setter raises the inherited Modified flag only when the new value
 * differs from the stored one. Static helpers create a throwaway instance so that the base's
 * generic instance methods run with this table's overrides. Writes rely on OnSetupParameters to
 * declare each SQL parameter and OnSetupDatas to fill it; reads fill the fields in OnReadFromDB,
 * and OnSetupLastIndentity stores the key assigned on insert.
 */
using System.Collections.Generic;
using System.Data.Common;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager.Tables
{
    //
    // 観測結果DBクラス
    //
    internal class TblGPSRawData : BaseTables
    {
        #region メンバー変数

		/// <summary>
		/// Primary key; 0 means the object has not been stored yet, which the instance DeleteFromDB
		/// checks with &gt; 0. OnSetupLastIndentity and OnReadFromDB write this field directly, so
		/// they never raise Modified.
		/// </summary>
		private int gPSRawIDField;

		private int pointIDField;

		/// <summary>
		/// Set to Angle.DataEmpty by the constructor; written with SqlTool.SetAngle into a column
		/// declared as Double and read back with GetAngle.
		/// </summary>
		private Angle latitudeField;

		private Angle longitudeField;

		/// <summary>
		/// Not assigned in the constructor, so it keeps the default of Distance until set or read;
		/// stored through SetDistance and GetDistance in a Double column.
		/// </summary>
		private Distance wgsHgtField;

		/// <summary>
		/// Null means no value; every nullable int and double field here is read with GetIntNull or
		/// GetDoubleNull, so a null column comes back as null rather than 0.
		/// </summary>
		private int? numSatelliteField;

		/// <summary>
		/// Starts as default(DateTime), the same as DateTime.MinValue, until set or read from the
		/// MsrDate column.
		/// </summary>
		private System.DateTime msrDateField;

		private int? coordIDField;

		private int antennaIDField;

		private Distance antennaHeightField;

		private Distance antennaTotalHeightField;

		private double? rmsField;

		private double? pdopField;

		private double? hdopField;

		private double? vdopField;

		private int pointTypeField;

		private int? epocNumField;

		private int? satelliteGField;

		private int? satelliteJField;

		private int? satelliteRField;

		private int? satelliteEField;

		private int receiverIDField;

		/// <summary>
		/// Compared in its setter with string !=, which compares text, so assigning an equal string
		/// held in a different object does not raise Modified.
		/// </summary>
		private string receiverNameField;

		private bool enableL5Field;

		private int elevationMaskField;

		private int minSVsField;

		private int gNSSTypeField;

		private int? rTKBaseIDField;

		/// <summary>
		/// First of six nullable values suffixed xx, xy, xz, yy, yz and zz; each has its own
		/// column, parameter, write and read call.
		/// </summary>
		private double? vCVxxField;

		private double? vCVxyField;

		private double? vCVxzField;

		private double? vCVyyField;

		private double? vCVyzField;

		private double? vCVzzField;

		private int alignmentStatusField;

		private double? velocityHeadingField;

		private double? velocityHorizontalField;

		private double? velocityVerticalField;

		private int motionStateField;

		private double? tiltPitchField;

		private double? tiltRollField;

		private double? tiltYawField;

		private double? tiltPitchPrecisionField;

		private double? tiltRollPrecisionField;

		private double? tiltYawPrecisionField;

		/// <summary>
		/// Not assigned in the constructor; stored like Latitude through SetAngle and GetAngle.
		/// </summary>
		private Angle groundLatitudeField;

		private Angle groundLongitudeField;

		private Distance groundWgsHgtField;

		/// <summary>
		/// Set to null in the constructor; StationID is the last column in every column list this
		/// class builds.
		/// </summary>
		private int? stationIDField;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Passes the table name and key column to BaseTables; the base constructor runs first, and
        /// fields not assigned below keep their type's default, such as 0 for int, null for int?
        /// and false for bool.
        /// </summary>
        public TblGPSRawData() : base("GPSRawData", "GPSRawID")
        {
			gPSRawIDField = 0;

			pointIDField = 0;

			latitudeField = Angle.DataEmpty;

			longitudeField = Angle.DataEmpty;

			numSatelliteField = null;

			this.msrDateField = new System.DateTime();

			coordIDField = null;

			rmsField = null;

			epocNumField = null;

			rTKBaseIDField = null;

			gNSSTypeField = 0;

			stationIDField = null;

        }
        #endregion

        #region プロパティ

		/// <summary>
		/// The setter is internal, so only code in this assembly can change the key; like every
		/// other setter it marks the object Modified on a change.
		/// </summary>
		public int GPSRawID
		{
			get
			{
				return gPSRawIDField;
			}
			internal set
			{
				// Pattern shared by all setters: assign and raise Modified only on a real change,
				// so assigning the value already held leaves Modified as it was.
				if (gPSRawIDField != value)
				{
					gPSRawIDField = value;
					// Setters only ever raise Modified; in this class only OnReadFromDB sets it
					// back to false.
					Modified = true;
				}
			}
		}

		/// <summary>
		/// GetCreateTable adds a constraint naming PointNameControl for this column.
		/// </summary>
		public int PointID
		{
			get
			{
				return pointIDField;
			}
			set
			{
				if (pointIDField != value)
				{
					pointIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Uses the != defined for Angle, so what counts as a change follows that type's equality.
		/// </summary>
		public Angle Latitude
		{
			get
			{
				return latitudeField;
			}
			set
			{
				if (latitudeField != value)
				{
					latitudeField = value;
					Modified = true;
				}
			}
		}

		public Angle Longitude
		{
			get
			{
				return longitudeField;
			}
			set
			{
				if (longitudeField != value)
				{
					longitudeField = value;
					Modified = true;
				}
			}
		}

		public Distance WgsHgt
		{
			get
			{
				return wgsHgtField;
			}
			set
			{
				if (wgsHgtField != value)
				{
					wgsHgtField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Lifted comparison on int?: going from null to 3 counts as a change, null to null does
		/// not.
		/// </summary>
		public int? NumSatellite
		{
			get
			{
				return numSatelliteField;
			}
			set
			{
				if (numSatelliteField != value)
				{
					numSatelliteField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// DateTime != compares ticks only, so a value with the same ticks but a different Kind
		/// does not raise Modified.
		/// </summary>
		public System.DateTime MsrDate
		{
			get
			{
				return msrDateField;
			}
			set
			{
				if (msrDateField != value)
				{
					msrDateField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Nullable; GetCreateTable adds a constraint naming Coordinate for this column.
		/// </summary>
		public int? CoordID
		{
			get
			{
				return coordIDField;
			}
			set
			{
				if (coordIDField != value)
				{
					coordIDField = value;
					Modified = true;
				}
			}
		}

		public int AntennaID
		{
			get
			{
				return antennaIDField;
			}
			set
			{
				if (antennaIDField != value)
				{
					antennaIDField = value;
					Modified = true;
				}
			}
		}

		public Distance AntennaHeight
		{
			get
			{
				return antennaHeightField;
			}
			set
			{
				if (antennaHeightField != value)
				{
					antennaHeightField = value;
					Modified = true;
				}
			}
		}

		public Distance AntennaTotalHeight
		{
			get
			{
				return antennaTotalHeightField;
			}
			set
			{
				if (antennaTotalHeightField != value)
				{
					antennaTotalHeightField = value;
					Modified = true;
				}
			}
		}

		public double? RMS
		{
			get
			{
				return rmsField;
			}
			set
			{
				if (rmsField != value)
				{
					rmsField = value;
					Modified = true;
				}
			}
		}

		public double? PDOP
		{
			get
			{
				return pdopField;
			}
			set
			{
				if (pdopField != value)
				{
					pdopField = value;
					Modified = true;
				}
			}
		}

		public double? HDOP
		{
			get
			{
				return hdopField;
			}
			set
			{
				if (hdopField != value)
				{
					hdopField = value;
					Modified = true;
				}
			}
		}

		public double? VDOP
		{
			get
			{
				return vdopField;
			}
			set
			{
				if (vdopField != value)
				{
					vdopField = value;
					Modified = true;
				}
			}
		}

		public int PointType
		{
			get
			{
				return pointTypeField;
			}
			set
			{
				if (pointTypeField != value)
				{
					pointTypeField = value;
					Modified = true;
				}
			}
		}

		public int? EpocNum
		{
			get
			{
				return epocNumField;
			}
			set
			{
				if (epocNumField != value)
				{
					epocNumField = value;
					Modified = true;
				}
			}
		}

		public int? SatelliteG
		{
			get
			{
				return satelliteGField;
			}
			set
			{
				if (satelliteGField != value)
				{
					satelliteGField = value;
					Modified = true;
				}
			}
		}

		public int? SatelliteJ
		{
			get
			{
				return satelliteJField;
			}
			set
			{
				if (satelliteJField != value)
				{
					satelliteJField = value;
					Modified = true;
				}
			}
		}

		public int? SatelliteR
		{
			get
			{
				return satelliteRField;
			}
			set
			{
				if (satelliteRField != value)
				{
					satelliteRField = value;
					Modified = true;
				}
			}
		}

		public int? SatelliteE
		{
			get
			{
				return satelliteEField;
			}
			set
			{
				if (satelliteEField != value)
				{
					satelliteEField = value;
					Modified = true;
				}
			}
		}

		public int ReceiverID
		{
			get
			{
				return receiverIDField;
			}
			set
			{
				if (receiverIDField != value)
				{
					receiverIDField = value;
					Modified = true;
				}
			}
		}

		public string ReceiverName
		{
			get
			{
				return receiverNameField;
			}
			set
			{
				if (receiverNameField != value)
				{
					receiverNameField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Stored in a Bit column through SetObject and read back with GetBool.
		/// </summary>
		public bool EnableL5
		{
			get
			{
				return enableL5Field;
			}
			set
			{
				if (enableL5Field != value)
				{
					enableL5Field = value;
					Modified = true;
				}
			}
		}

		public int ElevationMask
		{
			get
			{
				return elevationMaskField;
			}
			set
			{
				if (elevationMaskField != value)
				{
					elevationMaskField = value;
					Modified = true;
				}
			}
		}

		public int MinSVs
		{
			get
			{
				return minSVsField;
			}
			set
			{
				if (minSVsField != value)
				{
					minSVsField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// Explicitly set to 0 by the constructor.
		/// </summary>
		public int GNSSType
		{
			get
			{
				return gNSSTypeField;
			}
			set
			{
				if (gNSSTypeField != value)
				{
					gNSSTypeField = value;
					Modified = true;
				}
			}
		}

		public int? RTKBaseID
		{
			get
			{
				return rTKBaseIDField;
			}
			set
			{
				if (rTKBaseIDField != value)
				{
					rTKBaseIDField = value;
					Modified = true;
				}
			}
		}

		public double? VCVxx
		{
			get
			{
				return vCVxxField;
			}
			set
			{
				if (vCVxxField != value)
				{
					vCVxxField = value;
					Modified = true;
				}
			}
		}

		public double? VCVxy
		{
			get
			{
				return vCVxyField;
			}
			set
			{
				if (vCVxyField != value)
				{
					vCVxyField = value;
					Modified = true;
				}
			}
		}

		public double? VCVxz
		{
			get
			{
				return vCVxzField;
			}
			set
			{
				if (vCVxzField != value)
				{
					vCVxzField = value;
					Modified = true;
				}
			}
		}

		public double? VCVyy
		{
			get
			{
				return vCVyyField;
			}
			set
			{
				if (vCVyyField != value)
				{
					vCVyyField = value;
					Modified = true;
				}
			}
		}

		public double? VCVyz
		{
			get
			{
				return vCVyzField;
			}
			set
			{
				if (vCVyzField != value)
				{
					vCVyzField = value;
					Modified = true;
				}
			}
		}

		public double? VCVzz
		{
			get
			{
				return vCVzzField;
			}
			set
			{
				if (vCVzzField != value)
				{
					vCVzzField = value;
					Modified = true;
				}
			}
		}

		public int AlignmentStatus
		{
			get
			{
				return alignmentStatusField;
			}
			set
			{
				if (alignmentStatusField != value)
				{
					alignmentStatusField = value;
					Modified = true;
				}
			}
		}

		public double? VelocityHeading
		{
			get
			{
				return velocityHeadingField;
			}
			set
			{
				if (velocityHeadingField != value)
				{
					velocityHeadingField = value;
					Modified = true;
				}
			}
		}

		public double? VelocityHorizontal
		{
			get
			{
				return velocityHorizontalField;
			}
			set
			{
				if (velocityHorizontalField != value)
				{
					velocityHorizontalField = value;
					Modified = true;
				}
			}
		}

		public double? VelocityVertical
		{
			get
			{
				return velocityVerticalField;
			}
			set
			{
				if (velocityVerticalField != value)
				{
					velocityVerticalField = value;
					Modified = true;
				}
			}
		}

		public int MotionState
		{
			get
			{
				return motionStateField;
			}
			set
			{
				if (motionStateField != value)
				{
					motionStateField = value;
					Modified = true;
				}
			}
		}

		public double? TiltPitch
		{
			get
			{
				return tiltPitchField;
			}
			set
			{
				if (tiltPitchField != value)
				{
					tiltPitchField = value;
					Modified = true;
				}
			}
		}

		public double? TiltRoll
		{
			get
			{
				return tiltRollField;
			}
			set
			{
				if (tiltRollField != value)
				{
					tiltRollField = value;
					Modified = true;
				}
			}
		}

		public double? TiltYaw
		{
			get
			{
				return tiltYawField;
			}
			set
			{
				if (tiltYawField != value)
				{
					tiltYawField = value;
					Modified = true;
				}
			}
		}

		public double? TiltPitchPrecision
		{
			get
			{
				return tiltPitchPrecisionField;
			}
			set
			{
				if (tiltPitchPrecisionField != value)
				{
					tiltPitchPrecisionField = value;
					Modified = true;
				}
			}
		}

		public double? TiltRollPrecision
		{
			get
			{
				return tiltRollPrecisionField;
			}
			set
			{
				if (tiltRollPrecisionField != value)
				{
					tiltRollPrecisionField = value;
					Modified = true;
				}
			}
		}

		public double? TiltYawPrecision
		{
			get
			{
				return tiltYawPrecisionField;
			}
			set
			{
				if (tiltYawPrecisionField != value)
				{
					tiltYawPrecisionField = value;
					Modified = true;
				}
			}
		}

		public Angle GroundLatitude
		{
			get
			{
				return groundLatitudeField;
			}
			set
			{
				if (groundLatitudeField != value)
				{
					groundLatitudeField = value;
					Modified = true;
				}
			}
		}

		public Angle GroundLongitude
		{
			get
			{
				return groundLongitudeField;
			}
			set
			{
				if (groundLongitudeField != value)
				{
					groundLongitudeField = value;
					Modified = true;
				}
			}
		}

		public Distance GroundWgsHgt
		{
			get
			{
				return groundWgsHgtField;
			}
			set
			{
				if (groundWgsHgtField != value)
				{
					groundWgsHgtField = value;
					Modified = true;
				}
			}
		}

		public int? StationID
		{
			get
			{
				return stationIDField;
			}
			set
			{
				if (stationIDField != value)
				{
					stationIDField = value;
					Modified = true;
				}
			}
		}

		#endregion

		#region プライマリの操作 (サブクラス操作)

		/// <summary>
		/// Inserts each item of list with one INSERT text. GPSRawID is left out of the columns so
		/// the database assigns it and OnSetupLastIndentity can store it back. The instance tb only
		/// supplies this table's overrides to the generic base method; its own field values are not
		/// among the rows written.
		/// </summary>
		public static bool AddToDB(DBConnection dbConnection, List<TblGPSRawData> list)
		{
			TblGPSRawData tb = new TblGPSRawData();

            // The column list and the VALUES list must name the same columns in the same order,
            // and each @ name must also be declared in OnSetupParameters and filled in
            // OnSetupDatas.
            string cmdtxt = "INSERT INTO GPSRawData (" +
                "PointID, " +
				"Latitude, " +
				"Longitude, " +
				"WgsHgt, " +
				"NumSatellite, " +
				"MsrDate, " +
				"CoordID, " +
				"AntennaID, " +
				"AntennaHeight, " +
				"AntennaTotalHeight, " +
				"RMS, " +
				"PDOP, " +
				"HDOP, " +
				"VDOP, " +
				"EpocNum, " +
				"SatelliteG, " +
				"SatelliteJ, " +
				"SatelliteR, " +
				"SatelliteE, " +
				"ReceiverID, " +
				"ReceiverName, " +
				"ElevationMask, " +
				"MinSVs, " +
				"EnableL5, " +
				"GNSSType, " +
				"RTKBaseID, " +
				"VCVxx, " +
				"VCVxy, " +
				"VCVxz, " +
				"VCVyy, " +
				"VCVyz, " +
				"VCVzz, " +
				"AlignmentStatus, " +
				"VelocityHeading, " +
				"VelocityHorizontal, " +
				"VelocityVertical, " +
				"MotionState, " +
				"TiltPitch, " +
				"TiltRoll, " +
				"TiltYaw, " +
				"TiltPitchPrecision, " +
				"TiltRollPrecision, " +
				"TiltYawPrecision, " +
				"GroundLatitude, " +
				"GroundLongitude, " +
				"GroundWgsHgt, " +
				"StationID" +
            ") VALUES (" +
                "@PointID, " +
				"@Latitude, " +
				"@Longitude, " +
				"@WgsHgt, " +
				"@NumSatellite, " +
				"@MsrDate, " +
				"@CoordID, " +
				"@AntennaID, " +
				"@AntennaHeight, " +
				"@AntennaTotalHeight, " +
				"@RMS, " +
				"@PDOP, " +
				"@HDOP, " +
				"@VDOP, " +
				"@EpocNum, " +
				"@SatelliteG, " +
				"@SatelliteJ, " +
				"@SatelliteR, " +
				"@SatelliteE, " +
				"@ReceiverID, " +
				"@ReceiverName, " +
				"@ElevationMask, " +
				"@MinSVs, " +
				"@EnableL5, " +
				"@GNSSType, " +
				"@RTKBaseID, " +
				"@VCVxx, " +
				"@VCVxy, " +
				"@VCVxz, " +
				"@VCVyy, " +
				"@VCVyz, " +
				"@VCVzz, " +
				"@AlignmentStatus, " +
				"@VelocityHeading, " +
				"@VelocityHorizontal, " +
				"@VelocityVertical, " +
				"@MotionState, " +
				"@TiltPitch, " +
				"@TiltRoll, " +
				"@TiltYaw, " +
				"@TiltPitchPrecision, " +
				"@TiltRollPrecision, " +
				"@TiltYawPrecision, " +
				"@GroundLatitude, " +
				"@GroundLongitude, " +
				"@GroundWgsHgt, " +
				"@StationID" +
            ")";

			// The bool result comes straight from the base method.
			return tb.AddToDB<TblGPSRawData>(dbConnection, list, cmdtxt);
		}

		/// <summary>
		/// Gives the base three callbacks: CalcDiffID, the list-taking AddToDB and a DeleteFromDB.
		/// Since this method is static, only static overloads can be bound, and the base's delegate
		/// types decide which DeleteFromDB overload is used.
		/// </summary>
		public static bool CopyToDB(DBConnection dbConnection, List<TblGPSRawData> list)
		{
			TblGPSRawData tb = new TblGPSRawData();

			return tb.CopyToDB<TblGPSRawData>(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// Returns the item's key minus id; with id 10, a GPSRawID of 15 gives 5, 10 gives 0 and 8
		/// gives -2.
		/// </summary>
		static int CalcDiffID(TblGPSRawData item, int id)
		{
			return item.GPSRawID - id;
		}

		/// <summary>
		/// Looks up one row by key through the base; OnReadFromDB is this class's override for
		/// filling an object from a reader row.
		/// </summary>
		public static TblGPSRawData ReadFromDB(DBConnection dbConnection, int gPSRawID)
		{
			TblGPSRawData tb = new TblGPSRawData();

			return tb.ReadFromDB<TblGPSRawData>(dbConnection, gPSRawID);
		}

		/// <summary>
		/// searchCondition and orderCondition are passed on unchanged; the base decides how they
		/// become part of the query.
		/// </summary>
		public static List<TblGPSRawData> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
        {
			TblGPSRawData tb = new TblGPSRawData();

			return tb.SearchDB<TblGPSRawData>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// Takes the same kind of condition string as SearchDB and returns the base's count.
		/// </summary>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblGPSRawData tb = new TblGPSRawData();

			return tb.Count<TblGPSRawData>(dbConnection, searchCondition);
        }



		/// <summary>
		/// Deletes by key; the instance DeleteFromDB below calls this overload.
		/// </summary>
		public static bool DeleteFromDB(DBConnection dbConnection, int gPSRawID)
		{
			TblGPSRawData tb = new TblGPSRawData();

			return tb.DeleteFromDB<TblGPSRawData>(dbConnection, gPSRawID);
		}


		/// <summary>
		/// Deletes the rows matching searchCondition and returns the base's int result.
		/// </summary>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
        {
			TblGPSRawData tb = new TblGPSRawData();

			return tb.DeleteFromDB<TblGPSRawData>(dbConnection, searchCondition);
        }

		/// <summary>
		/// Returns GPSRawID values of the matching rows; desc is passed on unchanged to the base.
		/// </summary>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblGPSRawData tb = new TblGPSRawData();

			return tb.GetPrimarykeyList<TblGPSRawData>(dbConnection, searchCondition, desc);
		}
		#endregion

		#region インスタンスの操作

        public bool UpdateToDB(DBConnection dbConnection)
        {
           // Same column set as the INSERT in AddToDB, so a column added there must be added here
           // too; the extra spaces before SatelliteR and SatelliteE make no difference to the SQL.
           string cmdtxt = "UPDATE " + "GPSRawData" + 
                " SET PointID = @PointID, " +
				"Latitude = @Latitude, " +
				"Longitude = @Longitude, " +
				"WgsHgt = @WgsHgt, " +
				"NumSatellite = @NumSatellite, " +
				"MsrDate = @MsrDate, " +
				"CoordID = @CoordID, " +
				"AntennaID = @AntennaID, " +
				"AntennaHeight = @AntennaHeight, " +
				"AntennaTotalHeight = @AntennaTotalHeight, " +
				"RMS = @RMS, " +
				"PDOP = @PDOP, " +
				"HDOP = @HDOP, " +
				"VDOP = @VDOP, " +
				"EpocNum = @EpocNum, " +
				"SatelliteG = @SatelliteG, " +
				"SatelliteJ = @SatelliteJ, " + 
				" SatelliteR = @SatelliteR, " + 
				" SatelliteE = @SatelliteE, " +
				"ReceiverID = @ReceiverID, " +
				"ReceiverName = @ReceiverName, " +
				"ElevationMask = @ElevationMask, " +
				"MinSVs = @MinSVs, " +
				"EnableL5 = @EnableL5, " +
				"GNSSType = @GNSSType, " +
				"RTKBaseID = @RTKBaseID, " +
				"VCVxx = @VCVxx, " +
				"VCVxy = @VCVxy, " +
				"VCVxz= @VCVxz, " +
				"VCVyy = @VCVyy, " +
				"VCVyz = @VCVyz, " +
				"VCVzz = @VCVzz, " +
				"AlignmentStatus= @AlignmentStatus, " +
				"VelocityHeading = @VelocityHeading, " +
				"VelocityHorizontal = @VelocityHorizontal, " +
				"VelocityVertical = @VelocityVertical, " +
				"MotionState = @MotionState, " +
				"TiltPitch = @TiltPitch, " +
				"TiltRoll = @TiltRoll, " +
				"TiltYaw = @TiltYaw, " +
				"TiltPitchPrecision = @TiltPitchPrecision, " +
				"TiltRollPrecision = @TiltRollPrecision, " +
				"TiltYawPrecision = @TiltYawPrecision, " +
				"GroundLatitude = @GroundLatitude, " +
				"GroundLongitude = @GroundLongitude, " +
				"GroundWgsHgt = @GroundWgsHgt, " +
				"StationID = @StationID" +
                " WHERE " + "GPSRawID" + " = @" + "GPSRawID";

            return UpdateToDB(dbConnection, cmdtxt);
        }

        /// <summary>
        /// A null connection returns false without touching the database. Otherwise this object
        /// goes through the list insert as a one-item list, so single and batch inserts share the
        /// same SQL text.
        /// </summary>
        public bool AddToDB(DBConnection dbConnection)
        {
            if (dbConnection != null)
            {
                List<TblGPSRawData> list = new List<TblGPSRawData>(1);
                list.Add(this);
                return AddToDB(dbConnection, list);
            }
            return false;
        }


		/// <summary>
		/// Only objects whose key is above 0 are deleted; one that was never inserted keeps key 0
		/// and gets false. After the call, Modified is set to true whatever the result, and the key
		/// field is left unchanged.
		/// </summary>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			if (dbConnection != null && gPSRawIDField > 0)
			{
				bool result = DeleteFromDB(dbConnection, gPSRawIDField);
				Modified = true;
				return result;
			}
			return false;
		}

		/// <summary>
		/// Declares each parameter with its SqlTool type; Angle and Distance values are declared as
		/// Double. The third argument repeats the one given to the same column in GetCreateTable.
		/// </summary>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// @GPSRawID is declared only for UPDATE, because the INSERT text has no such
			// placeholder.
			if (isUpdate)
			{
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GPSRawID", SqlTool.DBItemType.Int);
			}

			// PointID and MsrDate are the only stored columns declared without the third argument,
			// both here and in GetCreateTable.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PointID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Latitude", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Longitude", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@WgsHgt", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@NumSatellite", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@CoordID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AntennaID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AntennaHeight", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AntennaTotalHeight", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RMS", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PDOP", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HDOP", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VDOP", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EpocNum", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SatelliteG", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SatelliteJ", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SatelliteR", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SatelliteE", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ReceiverID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ReceiverName", SqlTool.DBItemType.String, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@EnableL5", SqlTool.DBItemType.Bit, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ElevationMask", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MinSVs", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GNSSType", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RTKBaseID", SqlTool.DBItemType.Int, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVxx", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVxy", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVxz", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVyy", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVyz", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VCVzz", SqlTool.DBItemType.Double, true);
			// AlignmentStatus and MotionState pass false where the other flagged columns pass
			// true; the table definition uses the same values.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@AlignmentStatus", SqlTool.DBItemType.Int, false);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VelocityHeading", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VelocityHorizontal", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VelocityVertical", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MotionState", SqlTool.DBItemType.Int, false);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltPitch", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltRoll", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltYaw", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltPitchPrecision", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltRollPrecision", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TiltYawPrecision", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GroundLatitude", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GroundLongitude", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@GroundWgsHgt", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@StationID", SqlTool.DBItemType.Int, true);
		}

		/// <summary>
		/// Fills the parameters declared in OnSetupParameters from input after TConverter turns it
		/// into this type. Private fields are read directly, which C# allows on another instance of
		/// the same class. Nullable ints and doubles go through SetObject, and boxing an empty
		/// nullable gives null.
		/// </summary>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			TblGPSRawData tb = TConverter<T, TblGPSRawData>(input);

			// Must follow the same isUpdate rule as OnSetupParameters, so that @GPSRawID is filled
			// exactly when it was declared.
			if (isUpdate)
			{
				SqlTool.SetObject(sqlCommand, "@GPSRawID", tb.gPSRawIDField);
			}

			SqlTool.SetObject(sqlCommand, "@PointID", tb.pointIDField);
			// Angle and Distance fields use dedicated setters that write them into the Double
			// parameters declared for them.
			SqlTool.SetAngle(sqlCommand, "@Latitude", tb.latitudeField);
			SqlTool.SetAngle(sqlCommand, "@Longitude", tb.longitudeField);
			SqlTool.SetDistance(sqlCommand, "@WgsHgt", tb.wgsHgtField);
			SqlTool.SetObject(sqlCommand, "@NumSatellite", tb.numSatelliteField);
			SqlTool.SetDateTime(sqlCommand, "@MsrDate", tb.msrDateField);
			SqlTool.SetObject(sqlCommand, "@CoordID", tb.coordIDField);
			SqlTool.SetObject(sqlCommand, "@AntennaID", tb.antennaIDField);
			SqlTool.SetDistance(sqlCommand, "@AntennaHeight", tb.antennaHeightField);
			SqlTool.SetDistance(sqlCommand, "@AntennaTotalHeight", tb.antennaTotalHeightField);
			SqlTool.SetObject(sqlCommand, "@RMS", tb.rmsField);
			SqlTool.SetObject(sqlCommand, "@PDOP", tb.pdopField);
			SqlTool.SetObject(sqlCommand, "@HDOP", tb.hdopField);
			SqlTool.SetObject(sqlCommand, "@VDOP", tb.vdopField);
			SqlTool.SetObject(sqlCommand, "@EpocNum", tb.epocNumField);
			SqlTool.SetObject(sqlCommand, "@SatelliteG", tb.satelliteGField);
			SqlTool.SetObject(sqlCommand, "@SatelliteJ", tb.satelliteJField);
			SqlTool.SetObject(sqlCommand, "@SatelliteR", tb.satelliteRField);
			SqlTool.SetObject(sqlCommand, "@SatelliteE", tb.satelliteEField);
			SqlTool.SetObject(sqlCommand, "@ReceiverID", tb.receiverIDField);
			SqlTool.SetObject(sqlCommand, "@ReceiverName", tb.receiverNameField);
			SqlTool.SetObject(sqlCommand, "@EnableL5", tb.enableL5Field);
			SqlTool.SetObject(sqlCommand, "@ElevationMask", tb.elevationMaskField);
			SqlTool.SetObject(sqlCommand, "@MinSVs", tb.minSVsField);
			SqlTool.SetObject(sqlCommand, "@GNSSType", tb.gNSSTypeField);
			SqlTool.SetObject(sqlCommand, "@RTKBaseID", tb.rTKBaseIDField);
			SqlTool.SetObject(sqlCommand, "@VCVxx", tb.vCVxxField);
			SqlTool.SetObject(sqlCommand, "@VCVxy", tb.vCVxyField);
			SqlTool.SetObject(sqlCommand, "@VCVxz", tb.vCVxzField);
			SqlTool.SetObject(sqlCommand, "@VCVyy", tb.vCVyyField);
			SqlTool.SetObject(sqlCommand, "@VCVyz", tb.vCVyzField);
			SqlTool.SetObject(sqlCommand, "@VCVzz", tb.vCVzzField);
			SqlTool.SetObject(sqlCommand, "@AlignmentStatus", tb.alignmentStatusField);
			SqlTool.SetObject(sqlCommand, "@VelocityHeading", tb.velocityHeadingField);
			SqlTool.SetObject(sqlCommand, "@VelocityHorizontal", tb.velocityHorizontalField);
			SqlTool.SetObject(sqlCommand, "@VelocityVertical", tb.velocityVerticalField);
			SqlTool.SetObject(sqlCommand, "@MotionState", tb.motionStateField);
			SqlTool.SetObject(sqlCommand, "@TiltPitch", tb.tiltPitchField);
			SqlTool.SetObject(sqlCommand, "@TiltRoll", tb.tiltRollField);
			SqlTool.SetObject(sqlCommand, "@TiltYaw", tb.tiltYawField);
			SqlTool.SetObject(sqlCommand, "@TiltPitchPrecision", tb.tiltPitchPrecisionField);
			SqlTool.SetObject(sqlCommand, "@TiltRollPrecision", tb.tiltRollPrecisionField);
			SqlTool.SetObject(sqlCommand, "@TiltYawPrecision", tb.tiltYawPrecisionField);
			SqlTool.SetAngle(sqlCommand, "@GroundLatitude", tb.groundLatitudeField);
			SqlTool.SetAngle(sqlCommand, "@GroundLongitude", tb.groundLongitudeField);
			SqlTool.SetDistance(sqlCommand, "@GroundWgsHgt", tb.groundWgsHgtField);
			SqlTool.SetObject(sqlCommand, "@StationID", tb.stationIDField);
		}

		/// <summary>
		/// Clears Modified first, then assigns fields directly instead of through the setters, so a
		/// freshly read object stays unmodified; going through the properties here would raise
		/// Modified again.
		/// </summary>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			Modified = false;

			// Each column uses the getter that matches its field: GetIntNull and GetDoubleNull for
			// nullable fields, GetAngle and GetDistance for Angle and Distance fields.
			gPSRawIDField = SqlTool.GetInt(reader, KeyName, "GPSRawID");

			pointIDField = SqlTool.GetInt(reader, KeyName, "PointID");

			latitudeField = SqlTool.GetAngle(reader, KeyName, "Latitude");

			longitudeField = SqlTool.GetAngle(reader, KeyName, "Longitude");

			wgsHgtField = SqlTool.GetDistance(reader, KeyName, "WgsHgt");

			numSatelliteField = SqlTool.GetIntNull(reader, KeyName, "NumSatellite");

			msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");

			coordIDField = SqlTool.GetIntNull(reader, KeyName, "CoordID");

			antennaIDField = SqlTool.GetInt(reader, KeyName, "AntennaID");

			antennaHeightField = SqlTool.GetDistance(reader, KeyName, "AntennaHeight");

			antennaTotalHeightField = SqlTool.GetDistance(reader, KeyName, "AntennaTotalHeight");

			rmsField = SqlTool.GetDoubleNull(reader, KeyName, "RMS");

			pdopField = SqlTool.GetDoubleNull(reader, KeyName, "PDOP");

			hdopField = SqlTool.GetDoubleNull(reader, KeyName, "HDOP");

			vdopField = SqlTool.GetDoubleNull(reader, KeyName, "VDOP");

			epocNumField = SqlTool.GetIntNull(reader, KeyName, "EpocNum");

			satelliteGField = SqlTool.GetIntNull(reader, KeyName, "SatelliteG");

			satelliteJField = SqlTool.GetIntNull(reader, KeyName, "SatelliteJ");

			satelliteRField = SqlTool.GetIntNull(reader, KeyName, "SatelliteR");

			satelliteEField = SqlTool.GetIntNull(reader, KeyName, "SatelliteE");

			receiverIDField = SqlTool.GetInt(reader, KeyName, "ReceiverID");

			receiverNameField = SqlTool.GetString(reader, KeyName, "ReceiverName");

			enableL5Field = SqlTool.GetBool(reader, KeyName, "EnableL5");

			elevationMaskField = SqlTool.GetInt(reader, KeyName, "ElevationMask");

			minSVsField = SqlTool.GetInt(reader, KeyName, "MinSVs");

			gNSSTypeField = SqlTool.GetInt(reader, KeyName, "GNSSType");

			rTKBaseIDField = SqlTool.GetIntNull(reader, KeyName, "RTKBaseID");

			vCVxxField = SqlTool.GetDoubleNull(reader, KeyName, "VCVxx");

			vCVxyField = SqlTool.GetDoubleNull(reader, KeyName, "VCVxy");

			vCVxzField = SqlTool.GetDoubleNull(reader, KeyName, "VCVxz");

			vCVyyField = SqlTool.GetDoubleNull(reader, KeyName, "VCVyy");

			vCVyzField = SqlTool.GetDoubleNull(reader, KeyName, "VCVyz");

			vCVzzField = SqlTool.GetDoubleNull(reader, KeyName, "VCVzz");

			alignmentStatusField = SqlTool.GetInt(reader, KeyName, "AlignmentStatus");

			velocityHeadingField = SqlTool.GetDoubleNull(reader, KeyName, "VelocityHeading");

			velocityHorizontalField = SqlTool.GetDoubleNull(reader, KeyName, "VelocityHorizontal");

			velocityVerticalField = SqlTool.GetDoubleNull(reader, KeyName, "VelocityVertical");

			motionStateField = SqlTool.GetInt(reader, KeyName, "MotionState");

			tiltPitchField = SqlTool.GetDoubleNull(reader, KeyName, "TiltPitch");

			tiltRollField = SqlTool.GetDoubleNull(reader, KeyName, "TiltRoll");

			tiltYawField = SqlTool.GetDoubleNull(reader, KeyName, "TiltYaw");

			tiltPitchPrecisionField = SqlTool.GetDoubleNull(reader, KeyName, "TiltPitchPrecision");

			tiltRollPrecisionField = SqlTool.GetDoubleNull(reader, KeyName, "TiltRollPrecision");

			tiltYawPrecisionField = SqlTool.GetDoubleNull(reader, KeyName, "TiltYawPrecision");

			groundLatitudeField = SqlTool.GetAngle(reader, KeyName, "GroundLatitude");

			groundLongitudeField = SqlTool.GetAngle(reader, KeyName, "GroundLongitude");

			groundWgsHgtField = SqlTool.GetDistance(reader, KeyName, "GroundWgsHgt");

			stationIDField = SqlTool.GetIntNull(reader, KeyName, "StationID");
		}

		/// <summary>
		/// Writes to the converted input rather than to this instance. The key comes from
		/// BaseTables.GetLastIndentity on the same connection and is stored in the field directly,
		/// so Modified is not touched.
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblGPSRawData tb = TConverter<T, TblGPSRawData>(input);

			tb.gPSRawIDField = BaseTables.GetLastIndentity(dbConnection);
		}
        #endregion

        #region テーブル作成

        /// <summary>
        /// Builds the table definition from a column list: the primary key first, then every stored
        /// column with the same SqlTool type and third argument that OnSetupParameters declares for
        /// it, then the constraints.
        /// </summary>
        internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
            List<SqlCreate> columns = new List<SqlCreate>();

            // GPSRawID is the only column added through AddPrimaryKey and the only one missing
            // from the INSERT column list.
            SqlCreate.AddPrimaryKey(ref columns, "GPSRawID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref columns, "PointID", SqlTool.DBItemType.Int);

            SqlCreate.AddItem(ref columns, "Latitude", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "Longitude", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "WgsHgt", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "NumSatellite", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "MsrDate", SqlTool.DBItemType.DateTime);

            SqlCreate.AddItem(ref columns, "CoordID", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "AntennaID", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "AntennaHeight", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "AntennaTotalHeight", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "RMS", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "PDOP", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "HDOP", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VDOP", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "EpocNum", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "SatelliteG", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "SatelliteJ", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "SatelliteR", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "SatelliteE", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "ReceiverID", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "ReceiverName", SqlTool.DBItemType.String, true);

            SqlCreate.AddItem(ref columns, "EnableL5", SqlTool.DBItemType.Bit, true);

            SqlCreate.AddItem(ref columns, "ElevationMask", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "MinSVs", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "GNSSType", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "RTKBaseID", SqlTool.DBItemType.Int, true);

            SqlCreate.AddItem(ref columns, "VCVxx", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VCVxy", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VCVxz", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VCVyy", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VCVyz", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VCVzz", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "AlignmentStatus", SqlTool.DBItemType.Int, false);

            SqlCreate.AddItem(ref columns, "VelocityHeading", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VelocityHorizontal", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "VelocityVertical", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "MotionState", SqlTool.DBItemType.Int, false);

            SqlCreate.AddItem(ref columns, "TiltPitch", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "TiltRoll", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "TiltYaw", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "TiltPitchPrecision", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "TiltRollPrecision", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "TiltYawPrecision", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "GroundLatitude", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "GroundLongitude", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "GroundWgsHgt", SqlTool.DBItemType.Double, true);

            SqlCreate.AddItem(ref columns, "StationID", SqlTool.DBItemType.Int, true);

            // Adds constraints naming PointNameControl for PointID and Coordinate for CoordID;
            // they are appended after all the columns.
            SqlCreate.AddConstraint(ref columns, "PointID", "PointNameControl");

            SqlCreate.AddConstraint(ref columns, "CoordID", "Coordinate");

            // The table name here must match the one passed to the base constructor and used in
            // the INSERT and UPDATE texts.
            return SqlCreate.GetCreateTable("GPSRawData", columns);
		}
		#endregion
	}
}
