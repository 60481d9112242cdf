/*
 * Holds the correction-data format and the correction-source type, and moves them to and from the
 * registry key Settings\RtkCommunication through RegistryMgr. Read fills both properties, passing
 * the DefaultValue entries as fallbacks. Write stores both properties back, passing the same
 * defaults. Until Read runs, each property holds its type's default value, not its DefaultValue
 * entry. Subclasses can override Read and Write, which are both virtual.
 */
using ObveDex.Mobile.Common;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace ObveDex.Mobile.Communications
{
    public abstract class BaseCorrectionDataSourceRtkPrmIO
    {
        #region regstry
        /// <summary>
        /// PPJeCorrectionDataSourceRtkPrmIO uses this same key, but its value names differ from the
        /// two used here.
        /// </summary>
        protected static string RegKeyName
        {
            get { return @"Settings\RtkCommunication"; }
        }

        private const string RegRtkFormat = @"RtkFormat";
        private const string RegCorrectionDataSourceType = @"CorrectionDataSourceType";

        private class DefaultValue
        {
            /// <summary>
            /// The default format is given as a cast from a number, not as a named member.
            /// </summary>
            public static readonly CorrectionDataFormat RtkFormat = (CorrectionDataFormat)4;
            public readonly static GNSSSurveySettings.Type CorrectionDataSourceType = GNSSSurveySettings.Type.VRSRover;
        }
        #endregion

        public CorrectionDataFormat RtkFormat { get; set; } = default;
        public GNSSSurveySettings.Type CorrectionDataSourceType { get; set; } = default;

        public virtual void Read()
        {
            this.RtkFormat = RegistryMgr.GetValue<CorrectionDataFormat>(RegKeyName, RegRtkFormat, DefaultValue.RtkFormat);
            this.CorrectionDataSourceType = RegistryMgr.GetValue<GNSSSurveySettings.Type>(RegKeyName, RegCorrectionDataSourceType, DefaultValue.CorrectionDataSourceType);
        }

        public virtual void Write()
        {
            RegistryMgr.SetValue<CorrectionDataFormat>(RegKeyName, RegRtkFormat, this.RtkFormat, DefaultValue.RtkFormat);
            RegistryMgr.SetValue<GNSSSurveySettings.Type>(RegKeyName, RegCorrectionDataSourceType, this.CorrectionDataSourceType, DefaultValue.CorrectionDataSourceType);
        }
    }
}
