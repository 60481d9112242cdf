/*
 * Loads and saves the curve offset parameters (how the curve is specified, radius, two angles and
 * curve length) under a single RegistryMgr key. Read fills the five properties by passing each
 * value's DefaultValue entry to GetValue, and Write stores them with the same defaults.
 * StakeoutCurveOffsetLogic calls Read in its constructor and copies these properties into its own.
 */
namespace ObveDex.Mobile.App
{
	internal class StakeoutCurveOffsetPrmIO
	{
		static string RegKeyName => "App\\StakeoutOffsetCurve";

		const string RegCurvePrmWay = "CurvePrmWay";

		const string RegRadius = "Radius";

		const string RegHA1 = "HA1";

		const string RegHA2 = "HA2";

		const string RegCurveLength = "CurveLength";

		/// <summary>
		/// Defaults passed to RegistryMgr: a radius of 10, both angles 0, a curve length of 10, and
		/// StartFinish_Radius as the way the curve is specified.
		/// </summary>
		private class DefaultValue
		{
			public static readonly CurvePrmWay CurvePrmWay = ObveDex.Mobile.App.CurvePrmWay.StartFinish_Radius;
			public static readonly Mobile.Common.Distance Radius = (Mobile.Common.Distance)10d;
			public static readonly Mobile.Common.Angle HA1 = (Mobile.Common.Angle)0d;
			public static readonly Mobile.Common.Angle HA2 = (Mobile.Common.Angle)0d;
			public static readonly Mobile.Common.Distance CurveLength = (Mobile.Common.Distance)10d;
		}

		public CurvePrmWay CurvePrmWay { get; set; }

		public Mobile.Common.Distance Radius { get; set; }

		public Mobile.Common.Angle HA1 { get; set; }

		public Mobile.Common.Angle HA2 { get; set; }

		public Mobile.Common.Distance CurveLength { get; set; }

		public void Read()
		{
			CurvePrmWay = Mobile.Common.RegistryMgr.GetValue(RegKeyName, RegCurvePrmWay, DefaultValue.CurvePrmWay);
			Radius = Mobile.Common.RegistryMgr.GetValue(RegKeyName, RegRadius, DefaultValue.Radius);
			HA1 = Mobile.Common.RegistryMgr.GetValue(RegKeyName, RegHA1, DefaultValue.HA1);
			HA2 = Mobile.Common.RegistryMgr.GetValue(RegKeyName, RegHA2, DefaultValue.HA2);
			CurveLength = Mobile.Common.RegistryMgr.GetValue(RegKeyName, RegCurveLength, DefaultValue.CurveLength);
		}

		public void Write()
		{
			Mobile.Common.RegistryMgr.SetValue(RegKeyName, RegCurvePrmWay, CurvePrmWay, DefaultValue.CurvePrmWay);
			Mobile.Common.RegistryMgr.SetValue(RegKeyName, RegRadius, Radius, DefaultValue.Radius);
			Mobile.Common.RegistryMgr.SetValue(RegKeyName, RegHA1, HA1, DefaultValue.HA1);
			Mobile.Common.RegistryMgr.SetValue(RegKeyName, RegHA2, HA2, DefaultValue.HA2);
			Mobile.Common.RegistryMgr.SetValue(RegKeyName, RegCurveLength, CurveLength, DefaultValue.CurveLength);
		}

	}
}
