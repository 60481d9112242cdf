/*
 * Holds the search filter for the log (date range, range kind, class and family) and sorts log tag
 * names into categories. Each known tag maps to one 32-bit category code: the class flags sit in
 * the high 16 bits and the family number in the low 16 bits. MakeCategoryCode packs these halves
 * when the static table is built, and GetClassCode and GetFamilyCode unpack them. ContainsTag uses
 * the table to decide whether a tag passes the chosen class and family. Tags not in the table
 * never pass.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Search setting
    /// </summary>
    public class LogSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LogSettings()
        {
            // Both dates start at DateTime.Today, which is midnight of the current local date.
            // Class All (0xffff) turns on every class flag, and family All (0) acts as a wildcard
            // in ContainsTag, so a new instance passes every tag in the table.
            startDateField = endDateField = DateTime.Today;
            rangeField = RangeType.Today;
            classField = LogClassCode.All;
            familyField = LogFamilyCode.All;
        }

        /// <summary>
        /// start date. 
        /// </summary>
        public DateTime StartDate
        {
            get { return this.startDateField; }
            set { this.startDateField = value; }
        }

        /// <summary>
        /// end date. it is not used if ShowRange is "Today"
        /// </summary>
        public DateTime EndDate
        {
            get { return this.endDateField; }
            set { this.endDateField = value; }
        }

        /// <summary>
        /// Specified range
        /// </summary>
        internal RangeType ShowRange
        {
            get { return this.rangeField; }
            set { this.rangeField = value; }
        }

        /// <summary>
        /// Category flag
        /// </summary>
        internal LogClassCode SelectedClass
        {
            get { return this.classField; }
            set { this.classField = value; }
        }

        /// <summary>
        /// Category flag
        /// </summary>
        internal LogFamilyCode SelectedFamily
        {
            get { return this.familyField; }
            set { this.familyField = value; }
        }

        /// <summary>
        /// These fields are read and written only through the properties above. The setters store
        /// values as given, and nothing here checks that StartDate comes before EndDate.
        /// </summary>
        private DateTime startDateField;
        private DateTime endDateField;
        private RangeType rangeField;
        private LogClassCode classField;
        private LogFamilyCode familyField;

        /// <summary>
        /// Matching tag and category code
        /// </summary>
        private static readonly Dictionary<string, uint> categoryCodeMapField = new Dictionary<string,uint>() {
			{"SvyFormObsCalc",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyForm)},
			{"SvyFormObsData",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyForm)},
			{"SvyFormObsExtraCalc", MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyUserForm)},
			{"SvyFormUserObsData",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyUserForm)},
			{"SvyFormChkCalc",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyCheckForm)},
			{"SvyFormChkData",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyCheckForm)},
			{"SvyCollectionCalc",MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyCollection)},
			{"SvyCollectionData",MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyCollection)},
			{"SvySlope",         MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvySlope)},
			{"SvyRDMCalc",       MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyRemote)},
			{"SvyRDMData",       MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyRemote)},
			{"SvyREMCalc",       MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyRemote)},
			{"SvyREMData",       MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyRemote)},
			{"SvyOfsLineCalc",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyOffset)},
			{"SvyOfsLineData",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyOffset)},
			{"SvyOfsCurvCalc",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyOffset)},
			{"SvyOfsCurvData",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyOffset)},
			{"SvyAsBuiltCalc",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyAsBuil)},
			{"SvyAsBuiltData",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyAsBuil)},
			{"SvyAsBuiltRefPt",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyAsBuil)},
			{"FobsBase",         MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"TargetSet",        MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsTape",          MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsAngle",         MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsTarget",        MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsHD",            MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsSD",            MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"OfsCylinder",      MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyBasic)},
			{"BatterRailCalc",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.BatterRail)},
			{"BatterRailData",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.BatterRail)},
			{"StkRoadCalc",      MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkRoad)},
			{"StkRoadData",      MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkRoad)},
			{"StkCoord",         MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkCoord)},
			{"StkCd2RwData",     MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkAngDist)},
			{"StkDivisionCalc",  MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkDivision)},
			{"StkDivisionData",  MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkDivision)},
			{"StkOfsLineCalc",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkOffset)},
			{"StkOfsLineData",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkOffset)},
			{"StkCnrLineCalc",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkCorner)},
			{"StkCnrLineData",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkCorner)},
			{"StkCnrCurvCalc",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkCorner)},
			{"StkCnrCurvData",   MakeCategoryCode(LogClassCode.StakeOut, LogFamilyCode.StkCorner)},
			{"StnSetKpt",        MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.StnSetup)},
			{"StnSetRsct",       MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.StnSetup)},
			{"StnSetBM",         MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.StnSetup)},
			{"StnSetBS",         MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.StnSetup)},
			{"StnSetKln",        MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.StnSetup)},
			{"CogoInt4P",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoIntersection)},
			{"CogoInt2L",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoIntersection)},
			{"CogoIntCL",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoIntersection)},
			{"CogoInt2C",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoIntersection)},
			{"CogoIntPT",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoIntersection)},
			{"CogoOfsLen",       MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoOffset)},
			{"CogoOfsCurve",     MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoOffset)},
			{"CogoArea",         MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoArea)},
			{"CogoCd2Rw",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoCoord2Raw)},
			{"CogoRw2Cd",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoCoord2Raw)},
			{"CogoRefPt",        MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoRefPt)},
			{"CogoRoadPt",       MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoRoadPt)},
			{"CogoDivision",     MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoDivision)},
			{"CogoDivisionCircle",MakeCategoryCode(LogClassCode.COGO,LogFamilyCode.CogoDivision)},
			{"CogoDivisionCurve",MakeCategoryCode(LogClassCode.COGO, LogFamilyCode.CogoDivision)},
			{"SvyTsuikaiSetting", MakeCategoryCode(LogClassCode.Tsuikai, LogFamilyCode.SvyTk)},
			{"SvyTsuikaiData",   MakeCategoryCode(LogClassCode.Tsuikai, LogFamilyCode.SvyTk)},
			{"SvyXSectionCrt",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionEdit",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionDel",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionSel",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionStn",   MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionFprm",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionPram",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectWidth)},
			{"SvyXSectionPole",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectRoad)},
			{"SvyXSectionRoad",  MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectRoad)},
			{"SvyXSectionRoadCoord",MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectRoad)},
			{"SvyXSectionCoordCoord",MakeCategoryCode(LogClassCode.Measurement, LogFamilyCode.SvyXSectCoord)},

            {"GnssBaseSet", MakeCategoryCode(LogClassCode.Measurement | LogClassCode.StakeOut, LogFamilyCode.GNSSSetting)}   // for gnss base setting
		};

        /// <summary>
        /// Class and Family code
        /// </summary>
        /// <param name="tagName">Tag name</param>
        /// <param name="categoryCode">Code of category</param>
        /// <returns>If found, return true.</returns>
        public static bool GetCategoryCode(string tagName, out uint categoryCode)
        {
            // This looks up the table by exact, case-sensitive key. For an unknown tag it returns
            // false and categoryCode is 0. Several tags share one code: for example, SvyRDMCalc,
            // SvyRDMData, SvyREMCalc and SvyREMData all map to Measurement/SvyRemote, so they
            // can't be told apart after lookup. A null tagName throws ArgumentNullException, as
            // Dictionary does.
            return categoryCodeMapField.TryGetValue(tagName, out categoryCode);
        }

        /// <summary>
        /// Check whether the tag is specified by codes
        /// </summary>
        /// <param name="tag">Tag name</param>
        /// <param name="classCode">Class code</param>
        /// <param name="familyCode">Family code</param>
        /// <returns>If specified, return true.</returns>
        public static bool ContainsTag(string tag, LogClassCode classCode, LogFamilyCode familyCode)
        {
            // The code is only meaningful after a successful lookup. Tags not in the table fall
            // out at the first check, before any bit tests.
            uint cd;     //Category for searching
            if (!GetCategoryCode(tag, out cd)) {
                return false;
            }
            // The class test passes when the two values share any flag, not only when they are
            // equal. Example: StnSetKpt is stored with class Measurement|StakeOut = 3, so a filter
            // of StakeOut (2) gives 2 & 3 = 2 and passes, while COGO (4) gives 4 & 3 = 0 and the
            // tag is rejected. A classCode of 0 rejects every tag.
            if ((classCode & GetClassCode(cd)) == 0) {
                return false;
            }
            // Family is a plain number and not a flag, so it must match exactly unless the filter
            // is All. Example: StnSetKpt has family StnSetup (17), so the filter StnSetup or All
            // passes it and StkCoord (12) does not.
            if (familyCode != LogFamilyCode.All && familyCode != GetFamilyCode(cd)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get class code
        /// </summary>
        /// <param name="categoryCode">Category code</param>
        /// <returns>class code</returns>
        private static LogClassCode GetClassCode(uint categoryCode)
        {
            // A logical right shift by 16 keeps only the high half, which holds the class flags.
            // Example: for StnSetKpt the code is 0x00030011, and 0x00030011 >> 16 gives 3, which
            // is Measurement|StakeOut.
            return (LogClassCode)(categoryCode >> 16);
        }

        /// <summary>
        /// Family code
        /// </summary>
        /// <param name="categoryCode">Category code</param>
        /// <returns>Family code</returns>
        private static LogFamilyCode GetFamilyCode(uint categoryCode)
        {
            // Masking with 0xffff keeps the low half, which holds the family. Example: 0x00030011
            // & 0xffff gives 0x11 = 17, which is StnSetup.
            return (LogFamilyCode)(categoryCode & 0xffff);
        }

        /// <summary>
        /// Make category code
        /// </summary>
        /// <param name="classCode">high 16 bit</param>
        /// <param name="familyCode">low 16 bit</param>
        /// <returns>category code</returns>
        private static uint MakeCategoryCode(LogClassCode classCode, LogFamilyCode familyCode)
        {
            // The class moves into bits 16 to 31 and the family is ORed into bits 0 to 15. The
            // halves don't overlap only while the family stays below 0x10000. The largest family
            // here is GNSSSetting = 29, and every class value, including All = 0xffff, fits in 16
            // bits. Example: Measurement|StakeOut (3) with StnSetup (17) gives (3 << 16) | 17 =
            // 0x00030011.
            return ((uint)classCode << 16) | (uint)familyCode;
        }

        /// <summary>
        /// Class code flag
        /// </summary>
        [Flags]
        public enum LogClassCode : int
        {
            /// <summary>
            /// All sets all 16 low bits, so it shares a flag with every class defined below. It
            /// also fits exactly in the 16-bit class half of a category code. Each other member is
            /// a single power of two, so they can be combined with OR, as the station-setup and
            /// GnssBaseSet entries do.
            /// </summary>
            All                 =     0xffff,
            Measurement         =     1,
            StakeOut            =     2,
            COGO                =     4,
            Tsuikai             =     8,
            XSection            =     16,
        }

        public enum LogFamilyCode
        {
            /// <summary>
            /// Zero is kept for the wildcard that ContainsTag skips, and no table entry uses it.
            /// The remaining members are numbered in order from SvyForm = 1 through GNSSSetting =
            /// 29. Inserting a member in the middle would shift every value after it, and the table
            /// would still build, but with different numbers.
            /// </summary>
            All         =    0,
            SvyForm,
            SvyUserForm,
            SvyCheckForm,
            SvyCollection,
            SvySlope,
            SvyRemote ,
            SvyOffset,
            SvyAsBuil,
            SvyBasic ,
            BatterRail ,
            StkRoad ,
            StkCoord ,
            StkAngDist,
            StkDivision,
            StkOffset,
            StkCorner ,
            StnSetup ,
            CogoIntersection ,
            CogoOffset ,
            CogoArea  ,
            CogoCoord2Raw ,
            CogoRefPt ,
            CogoRoadPt ,
            CogoDivision ,
            SvyTk,
            SvyXSectCoord,
            SvyXSectRoad,
            SvyXSectWidth,

            /// <summary>
            /// This is 29, the highest family value. Its only entry is the GnssBaseSet tag, which
            /// is stored under both the Measurement and StakeOut class flags.
            /// </summary>
            GNSSSetting     // for gnss base setting
        }

        public enum RangeType
        {
            /// <summary>
            /// These values are explicit, from 0 to 3. The constructor selects Today by default.
            /// </summary>
            All = 0,
            Today = 1,
            Week = 2,
            Span = 3
        }
	}
}
