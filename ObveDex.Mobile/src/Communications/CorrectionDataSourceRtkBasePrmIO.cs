/*
 * Persists the RTK base-station settings. After the base class reads or writes its own values, the
 * coordinate ID and the antenna height are loaded from or stored under the same RegKeyName, with
 * DefaultValue passed as the fallback for both.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
	/// RTK基地局情報Register書込み読込みクラス
	/// </summary>
	public class CorrectionDataSourceRtkBasePrmIO : BaseCorrectionDataSourceRtkPrmIO
	{
		/// <summary>
		/// レジストリ書き込みパラメータ情報
		/// </summary>
		private const string RegCoordinateID = "CoordinateID";
		private const string RegAntennaHeight = "AntennaHeight";

		/// <summary>
		/// 座標ID
		/// </summary>
		public int CoordinateID { get; set; }
		/// <summary>
		/// アンテナ高
		/// </summary>
		public Distance AntennaHeight { get; set; }

		/// <summary>
		/// RTK基地局情報の読み出し
		/// </summary>
		public override void Read()
		{
			// Base-class values are read before the two base-station values, and both calls use
			// the RegKeyName that the base class supplies.
			base.Read();
			CoordinateID = RegistryMgr.GetValue<int>(RegKeyName, RegCoordinateID, DefaultValue.CoordinateID);
			AntennaHeight = RegistryMgr.GetValue<Distance>(RegKeyName, RegAntennaHeight, DefaultValue.AntennaHeight);
		}
		/// <summary>
		/// RTK基地局情報の書き込み
		/// </summary>
		public override void Write()
		{
			base.Write();
			RegistryMgr.SetValue<int>(RegKeyName, RegCoordinateID, CoordinateID, DefaultValue.CoordinateID);
			RegistryMgr.SetValue<Distance>(RegKeyName, RegAntennaHeight, AntennaHeight, DefaultValue.AntennaHeight);

		}

		/// <summary>
		/// デフォルト値定義
		/// </summary>
		private class DefaultValue
		{
			public static readonly int CoordinateID = 0;
			/// <summary>
			/// 0d converts to Distance implicitly, so the fallback antenna height is a zero
			/// distance.
			/// </summary>
			public static readonly Distance AntennaHeight = 0d;
		}
	}
}
