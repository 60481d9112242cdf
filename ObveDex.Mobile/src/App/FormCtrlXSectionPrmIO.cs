/*
 * Keeps two on/off flags for the cross-section form control. It reads and writes them as an
 * instance, and resets them statically, under its own settings subkey through RegistryMgr.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public class FormCtrlXSectionPrmIO
	{
        /// <summary>
        /// Both flags default to true. Read falls back to these values and Clear writes them.
        /// </summary>
        private class DefaultValue
        {
            public static readonly bool UnMeasured = true;
            public static readonly bool Measured = true;
		}

        /// <summary>
        /// Leaves both properties at the bool default, false, until Read runs.
        /// </summary>
        public FormCtrlXSectionPrmIO()
        {
        }

        private const string keyName = "Settings\\SurveyFormControlXSection";
        private const string RegUnMeasured = "UnMeasured";
        private const string RegMeasured = "Measured";

        public bool UnMeasured { set; get; }
        public bool Measured { set; get; }

        public void Read()
        {
            UnMeasured = RegistryMgr.GetValue<bool>(keyName, RegUnMeasured, DefaultValue.UnMeasured);
            Measured = RegistryMgr.GetValue<bool>(keyName, RegMeasured, DefaultValue.Measured);
        }

        public void Write()
        {
            RegistryMgr.SetValue<bool>(keyName, RegUnMeasured, UnMeasured, DefaultValue.UnMeasured);
            RegistryMgr.SetValue<bool>(keyName, RegMeasured, Measured, DefaultValue.Measured);
        }

        /// <summary>
        /// 実行済みの表示制限レジストリのクリア
        /// </summary>
        public static void Clear()
        {
			// Static, so it resets the stored flags without an instance. Instances keep their
			// current property values until they call Read again.
			RegistryMgr.SetValue<bool>(keyName, RegUnMeasured, DefaultValue.UnMeasured, DefaultValue.UnMeasured);
			RegistryMgr.SetValue<bool>(keyName, RegMeasured, DefaultValue.Measured, DefaultValue.Measured);
        }
	}
}
