/*
 * Loads and saves three cross-section width measurement settings: point type, direction and
 * measure way. Each is stored under one registry key path with its own value name, and Read and
 * Write go through RegistryMgr with a fallback default for each value.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	internal class BaseSurveyXSectionWidthPointTypePrmIO
	{
		private const string RegXSectionPointType = "XSectionPointType";
		private const string RegDirection = "Direction";
        private const string RegXSectionMeasureWay = "XSectionMeasureWay";

		private static string RegKeyName
		{
			get { return "App\\SurveyXSectionWidth"; }
		}

		public XSectionPointType XSectionPointType { get; set; }
		public BaseSurveyXSectionWidthPointTypeView.Direction Direction { get; set; }
		public XSectionMeasureWay XSectionMeasureWay { get; set; }

		/// <summary>
		/// Callers that change one setting call Read first, so the other two still hold their
		/// stored values when Write runs.
		/// </summary>
		public void Read()
		{
			XSectionPointType = RegistryMgr.GetValue<XSectionPointType>(RegKeyName, RegXSectionPointType, DefaultValue.XSectionPointType);
			Direction = RegistryMgr.GetValue<BaseSurveyXSectionWidthPointTypeView.Direction>(RegKeyName, RegDirection, DefaultValue.Direction);
            XSectionMeasureWay = RegistryMgr.GetValue<XSectionMeasureWay>(RegKeyName, RegXSectionMeasureWay, DefaultValue.XSectionMeasureWay);
		}
		public void Write()
		{
			RegistryMgr.SetValue(RegKeyName, RegXSectionPointType, XSectionPointType, DefaultValue.XSectionPointType);
			RegistryMgr.SetValue(RegKeyName, RegDirection, Direction, DefaultValue.Direction);
            RegistryMgr.SetValue(RegKeyName, RegXSectionMeasureWay, XSectionMeasureWay, DefaultValue.XSectionMeasureWay);
            } 

		/// <summary>
		/// These fields are never assigned, so each holds its type's default value; that value is
		/// the fallback for GetValue and the fourth argument to SetValue.
		/// </summary>
		private class DefaultValue
		{
			public static readonly XSectionPointType XSectionPointType;
			public static readonly BaseSurveyXSectionWidthPointTypeView.Direction Direction;
			public static readonly XSectionMeasureWay XSectionMeasureWay;
		}
	}
}
