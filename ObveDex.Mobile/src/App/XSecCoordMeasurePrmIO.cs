/*
 * Keeps the measure way and an added text string for this survey, read from and written to
 * Settings\SurveyXSecCoord with the DefaultValue entries passed to each call.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary> 延長突合計測計算パラメータ </summary>
	public class XSecCoordMeasurePrmIO
	{
		private const string keyName = @"Settings\SurveyXSecCoord";

		//追加
        private const string RegWay = "Way";
		private const string RegAddString = "AddString";

		public MeasureWay MsrWay { get; set; }
		public string AddString { get; set; }

		/// <summary>
		/// デフォルト設定
		/// </summary>
		private static class DefaultValue
		{
			public static readonly MeasureWay MsrWay = MeasureWay.Single;
			/// <summary>
			/// Not readonly, unlike MsrWay's default, so a change at run time alters what Read and
			/// Write pass.
			/// </summary>
			public static string AddString = "OHK";			// 追加文字列
		}

		/// <summary>
		/// レジストリから値を読み込みます。
		/// </summary>
		public void Read()
		{
			MsrWay = RegistryMgr.GetValue<MeasureWay>( keyName, RegWay, DefaultValue.MsrWay );
			AddString = RegistryMgr.GetValue<string>( keyName, RegAddString, DefaultValue.AddString );
		}

		/// <summary>
		/// 値をレジストリに書き込みます。
		/// </summary>
		public void Write()
		{
			RegistryMgr.SetValue<MeasureWay>( keyName, RegWay, MsrWay, DefaultValue.MsrWay );
			RegistryMgr.SetValue<string>( keyName, RegAddString, AddString, DefaultValue.AddString );
		}
	}
}
