/*
 * Holds the tolerance limits, labels and options for survey form control, and moves them to and
 * from the settings store under one key path through RegistryMgr. A new instance starts with the
 * values of the nested DefaultValue class. Read overwrites each property with the stored value,
 * passing the matching default as the fallback. Write stores the current values back, passing the
 * same defaults alongside. Read and Write share the value-name constants, so whatever Write stores
 * is what the next Read looks up. Property changes stay in memory only until Write runs.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public class FormCtrlPrmIO
	{
        /// <summary>
        /// Kept as the AddPosition setting; Read and Write pass it to RegistryMgr as the Position
        /// type itself, not as a number or string.
        /// </summary>
        public enum Position
        {
            Head,
            Tail,
			None,
        }

        /// <summary>
        /// Single source of starting values. The constructor copies them, Read passes them as
        /// fallbacks, and Write passes them with each value, so a change here reaches all three
        /// paths. Each Lo/Hi pair holds a zero or negative value and a positive one. For example,
        /// height spans -0.05 to 0.05, while thickness is uneven at -0.045 and 0.1.
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Each double literal becomes a Distance through an explicit cast, so the stored and
            /// compared type is Distance, not double.
            /// </summary>
            public static readonly Distance DiffHeightLo = (Distance)(-0.05);
            public static readonly Distance DiffHeightHi = (Distance)(0.05);
            public static readonly Distance DiffWidthLo = (Distance)(-0.1);
			public static readonly Distance DiffWidthHi = (Distance)(0.1);
			public static readonly Distance DiffThicknessLo = (Distance)(-0.045);
			public static readonly Distance DiffThicknessHi = (Distance)(0.1);
            public static readonly Distance DiffThicknessHD = (Distance)(0.05);
			public static readonly Distance DiffDepthLo = (Distance)(0);
			public static readonly Distance DiffDepthHi = (Distance)(0.05);
			public static readonly Distance DiffXSection = (Distance)(0.1);
			public static readonly Distance DiffCLLength = (Distance)(0.1);
            public static readonly Distance SlopeLengthThreshold = (Distance)(5.0);
            /// <summary>
            /// All four length values are negative, and the Over pair is larger in size than the
            /// Less pair (-4 and -2 against -0.2 and -0.1).
            /// </summary>
            public static readonly Distance DiffLengthLessCut = (Distance)(-0.2);
            public static readonly Distance DiffLengthLessFill = (Distance)(-0.1);
            public static readonly Distance DiffLengthOverCut = (Distance)(-4);
            public static readonly Distance DiffLengthOverFill = (Distance)(-2);
            public static readonly bool SaveCoordinate = false;
            public static readonly Position AddPosition = Position.Head;
            /// <summary>
            /// Short text codes. Read falls back to these when the stored text is null or empty, so
            /// after Read none of the five string properties is empty.
            /// </summary>
            public static readonly string StringControled = "GEN"; 
            public static readonly string StringQualityInspection = "HIN"; 
            public static readonly string StringBySupervisor = "KAN"; 
            public static readonly string StringByInspector = "KEN"; 
            public static readonly string StringExtraFormControl = "ETC"; 
		}

        /// <summary>
        /// Copies every DefaultValue entry so an instance is usable before Read is called. A new
        /// setting needs a line here as well as in DefaultValue, Read and Write.
        /// </summary>
        public FormCtrlPrmIO()
        {
            DiffHeightLo = DefaultValue.DiffHeightLo;
			DiffHeightHi = DefaultValue.DiffHeightHi;
			DiffWidthLo = DefaultValue.DiffWidthLo;
			DiffWidthHi = DefaultValue.DiffWidthHi;
			DiffThicknessLo = DefaultValue.DiffThicknessLo;
			DiffThicknessHi = DefaultValue.DiffThicknessHi;
            DiffThicknessHD = DefaultValue.DiffThicknessHD;
			DiffDepthLo = DefaultValue.DiffDepthLo;
			DiffDepthHi = DefaultValue.DiffDepthHi;
			DiffXSection = DefaultValue.DiffXSection;
			DiffCLLength = DefaultValue.DiffCLLength;
            SlopeLengthThreshold = DefaultValue.SlopeLengthThreshold;
            DiffLengthLessCut = DefaultValue.DiffLengthLessCut;
            DiffLengthLessFill = DefaultValue.DiffLengthLessFill;
            DiffLengthOverCut = DefaultValue.DiffLengthOverCut;
            DiffLengthOverFill = DefaultValue.DiffLengthOverFill;
            SaveCoordinate = DefaultValue.SaveCoordinate;
            AddPosition = DefaultValue.AddPosition;
            StringControled = DefaultValue.StringControled;
            StringQualityInspection = DefaultValue.StringQualityInspection;
            StringBySupervisor = DefaultValue.StringBySupervisor;
            StringByInspector = DefaultValue.StringByInspector;
            StringExtraFormControl = DefaultValue.StringExtraFormControl;
        }

        /// <summary>
        /// Every value of this class lives under this one subkey path, written with an escaped
        /// backslash as separator. The Reg constants below are the value names inside it. Renaming
        /// one means Read no longer looks up the value stored under the old name.
        /// </summary>
        private const string keyName = "Settings\\SurveyFormControl";
        private const string RegDiffHeightLo = "Difference_HeightLo";
        private const string RegDiffHeightHi = "Difference_HeightHi";
        private const string RegDiffWidthLo = "Difference_WidthLo";
        private const string RegDiffWidthHi = "Difference_WidthHi";
        private const string RegDiffThicknessLo = "Difference_ThicknessLo";
        private const string RegDiffThicknessHi = "Difference_ThicknessHi";
        private const string RegDiffThicknessHD = "Difference_ThicknessHD";
        private const string RegDiffDepthLo = "Difference_DepthLo";
        private const string RegDiffDepthHi = "Difference_DepthHi";
        private const string RegDiffXSection = "Difference_XSection";
        private const string RegDiffCLLength = "Difference_CLLength";
        private const string RegSlopeLengthThreshold = "SlopeLengthThreshold";
        private const string RegDiffLengthLessCut = "DiffLengthLessCut";
        private const string RegDiffLengthLessFill = "DiffLengthLessFill";
        private const string RegDiffLengthOverCut = "DiffLengthOverCut";
        private const string RegDiffLengthOverFill = "DiffLengthOverFill";
        private const string RegSaveCoordinate = "SaveCoordinate";
        private const string RegAddPosition = "AddPosition";
        private const string RegStrControled = "StrControled";
        private const string RegStrQualityInspection = "StrQualityInspection";
        private const string RegStrBySupervisor = "StrBySupervisor";
        private const string RegStrByInspector = "StrByInspector";
        private const string RegStrExtraFormControl = "StrExtraFormControl";

        public Distance DiffHeightLo { set; get; }
		public Distance DiffHeightHi { set; get; }
		public Distance DiffWidthLo { set; get; }
		public Distance DiffWidthHi { set; get; }
		public Distance DiffThicknessLo { set; get; }
		public Distance DiffThicknessHi { set; get; }
        public Distance DiffThicknessHD { set; get; }
		public Distance DiffDepthLo { set; get; }
		public Distance DiffDepthHi { set; get; }
		public Distance DiffXSection { set; get; }
		public Distance DiffCLLength { set; get; }
        /// <summary>
        /// Backing field that the setter assigns, starting at 5.0 like the default.
        /// </summary>
        private Distance m_SlopeLengthThreshold = (Distance)5.0;
        public Distance SlopeLengthThreshold
        {
            set
            {
                m_SlopeLengthThreshold = value;
            }
            get
            {
                return (Distance)5.0;
            }
        }
        public Distance DiffLengthLessCut { set; get; }
        public Distance DiffLengthLessFill { set; get; }
        public Distance DiffLengthOverCut { set; get; }
        public Distance DiffLengthOverFill { set; get; }
        public bool SaveCoordinate { set; get; }
        public Position AddPosition { set; get; }
        public string StringControled { set; get; }
        public string StringQualityInspection { set; get; }
        public string StringBySupervisor { set; get; }
        public string StringByInspector { set; get; }
        public string StringExtraFormControl{ set; get; }

        /// <summary>
        /// Reloads every setting from the store, passing each DefaultValue entry as the fallback
        /// argument. All properties are overwritten, so any changes made since the last Write are
        /// lost.
        /// </summary>
        public void Read()
        {
            DiffHeightLo = RegistryMgr.GetValue<Distance>(keyName, RegDiffHeightLo, DefaultValue.DiffHeightLo);
			DiffHeightHi = RegistryMgr.GetValue<Distance>(keyName, RegDiffHeightHi, DefaultValue.DiffHeightHi);
			DiffWidthLo = RegistryMgr.GetValue<Distance>(keyName, RegDiffWidthLo, DefaultValue.DiffWidthLo);
			DiffWidthHi = RegistryMgr.GetValue<Distance>(keyName, RegDiffWidthHi, DefaultValue.DiffWidthHi);
			DiffThicknessLo = RegistryMgr.GetValue<Distance>(keyName, RegDiffThicknessLo, DefaultValue.DiffThicknessLo);
			DiffThicknessHi = RegistryMgr.GetValue<Distance>(keyName, RegDiffThicknessHi, DefaultValue.DiffThicknessHi);
            DiffThicknessHD = RegistryMgr.GetValue<Distance>(keyName, RegDiffThicknessHD, DefaultValue.DiffThicknessHD);
			DiffDepthLo = RegistryMgr.GetValue<Distance>(keyName, RegDiffDepthLo, DefaultValue.DiffDepthLo);
			DiffDepthHi = RegistryMgr.GetValue<Distance>(keyName, RegDiffDepthHi, DefaultValue.DiffDepthHi);
			DiffXSection = RegistryMgr.GetValue<Distance>(keyName, RegDiffXSection, DefaultValue.DiffXSection);
			DiffCLLength = RegistryMgr.GetValue<Distance>(keyName, RegDiffCLLength, DefaultValue.DiffCLLength);
            // This assignment goes through the property setter, which writes to
            // m_SlopeLengthThreshold.
            SlopeLengthThreshold = RegistryMgr.GetValue<Distance>(keyName, RegSlopeLengthThreshold, DefaultValue.SlopeLengthThreshold);
            DiffLengthLessCut = RegistryMgr.GetValue<Distance>(keyName, RegDiffLengthLessCut, DefaultValue.DiffLengthLessCut);
            DiffLengthLessFill = RegistryMgr.GetValue<Distance>(keyName, RegDiffLengthLessFill, DefaultValue.DiffLengthLessFill);
            DiffLengthOverCut = RegistryMgr.GetValue<Distance>(keyName, RegDiffLengthOverCut, DefaultValue.DiffLengthOverCut);
            DiffLengthOverFill = RegistryMgr.GetValue<Distance>(keyName, RegDiffLengthOverFill, DefaultValue.DiffLengthOverFill);
			// Read with the enum type argument, matching the Position type that Write passes for
			// the same value name.
			AddPosition = RegistryMgr.GetValue<Position>(keyName, RegAddPosition, DefaultValue.AddPosition);
            // Each string is read and then checked. A stored empty or null value would otherwise
            // replace the code.
            StringControled = RegistryMgr.GetValue<string>(keyName, RegStrControled, DefaultValue.StringControled);
            // For example, a stored "" for StrControled leaves StringControled as "GEN" rather
            // than empty.
            StringControled = (string.IsNullOrEmpty(StringControled)) ? DefaultValue.StringControled : StringControled;
            StringQualityInspection = RegistryMgr.GetValue<string>(keyName, RegStrQualityInspection, DefaultValue.StringQualityInspection);
            StringQualityInspection = (string.IsNullOrEmpty(StringQualityInspection)) ? DefaultValue.StringQualityInspection : StringQualityInspection;
            StringBySupervisor = RegistryMgr.GetValue<string>(keyName, RegStrBySupervisor, DefaultValue.StringBySupervisor);
            StringBySupervisor = (string.IsNullOrEmpty(StringBySupervisor)) ? DefaultValue.StringBySupervisor : StringBySupervisor;
            StringByInspector = RegistryMgr.GetValue<string>(keyName, RegStrByInspector, DefaultValue.StringByInspector);
            StringByInspector = (string.IsNullOrEmpty(StringByInspector)) ? DefaultValue.StringByInspector : StringByInspector;
            StringExtraFormControl = RegistryMgr.GetValue<string>(keyName, RegStrExtraFormControl, DefaultValue.StringExtraFormControl);
            StringExtraFormControl = (string.IsNullOrEmpty(StringExtraFormControl)) ? DefaultValue.StringExtraFormControl : StringExtraFormControl;
            
            // Read after the strings; no read here depends on another, because each one targets
            // its own property.
            SaveCoordinate = RegistryMgr.GetValue<bool>(keyName, RegSaveCoordinate, DefaultValue.SaveCoordinate);
        }

        /// <summary>
        /// Stores every property under keyName with the same value names Read uses, giving each
        /// default as the fourth argument. Strings are passed as they stand, so an empty string can
        /// be stored; the next Read turns it back into the default code.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<Distance>(keyName, RegDiffHeightLo, DiffHeightLo, DefaultValue.DiffHeightLo);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffHeightHi, DiffHeightHi, DefaultValue.DiffHeightHi);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffWidthLo, DiffWidthLo, DefaultValue.DiffWidthLo);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffWidthHi, DiffWidthHi, DefaultValue.DiffWidthHi);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffThicknessLo, DiffThicknessLo, DefaultValue.DiffThicknessLo);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffThicknessHi, DiffThicknessHi, DefaultValue.DiffThicknessHi);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffThicknessHD, DiffThicknessHD, DefaultValue.DiffThicknessHD);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffDepthLo, DiffDepthLo, DefaultValue.DiffDepthLo);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffDepthHi, DiffDepthHi, DefaultValue.DiffDepthHi);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffXSection, DiffXSection, DefaultValue.DiffXSection);
			RegistryMgr.SetValue<Distance>(keyName, RegDiffCLLength, DiffCLLength, DefaultValue.DiffCLLength);
            RegistryMgr.SetValue<Distance>(keyName, RegSlopeLengthThreshold, SlopeLengthThreshold, DefaultValue.SlopeLengthThreshold);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffLengthLessCut, DiffLengthLessCut, DefaultValue.DiffLengthLessCut);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffLengthLessFill, DiffLengthLessFill, DefaultValue.DiffLengthLessFill);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffLengthOverCut, DiffLengthOverCut, DefaultValue.DiffLengthOverCut);
            RegistryMgr.SetValue<Distance>(keyName, RegDiffLengthOverFill, DiffLengthOverFill, DefaultValue.DiffLengthOverFill);
            RegistryMgr.SetValue<bool>(keyName, RegSaveCoordinate, SaveCoordinate, DefaultValue.SaveCoordinate);
            // Passed as Position, matching the GetValue<Position> call in Read, so both sides use
            // the same type for this value.
            RegistryMgr.SetValue<Position>(keyName, RegAddPosition, AddPosition, DefaultValue.AddPosition);
            RegistryMgr.SetValue<string>(keyName, RegStrControled, StringControled, DefaultValue.StringControled);
            RegistryMgr.SetValue<string>(keyName, RegStrQualityInspection, StringQualityInspection, DefaultValue.StringQualityInspection);
            RegistryMgr.SetValue<string>(keyName, RegStrBySupervisor, StringBySupervisor, DefaultValue.StringBySupervisor);
            RegistryMgr.SetValue<string>(keyName, RegStrByInspector, StringByInspector, DefaultValue.StringByInspector);
            RegistryMgr.SetValue<string>(keyName, RegStrExtraFormControl, StringExtraFormControl, DefaultValue.StringExtraFormControl);
        }
	}
}
