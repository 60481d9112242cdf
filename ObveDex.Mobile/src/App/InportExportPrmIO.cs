/*
 * Keeps the import and export settings as auto-properties and moves them to and from storage under
 * the key Settings\IO, one named value per property. Read assigns all eight properties from
 * RegistryMgr.GetValue, passing the matching DefaultValue entry. Write hands the same eight back
 * with their defaults through RegistryMgr.SetValue. The key, value names and defaults are shared
 * by both methods, and the nested enums define the choices for the format and record properties.
 */
namespace ObveDex.Mobile.App
{
	public class InportExportPrmIO
	{
		/// <summary>
		/// Every value of this class is stored under this one key; each m_Reg constant names a
		/// value within it.
		/// </summary>
		private const string m_Key  = @"Settings\IO";

		//レジストリから値を読み込みます。
		public void Read()
		{
			// Until Read runs, the properties hold C# defaults (false, null and the first enum
			// member), not the DefaultValue entries, because no constructor assigns them.
			DspCode      = ObveDex.Mobile.Common.RegistryMgr.GetValue<bool>  ( m_Key, m_RegDspCode,    DefaultValue.DspCode    );
			// The default for IOOrder is the comma-separated string held in DefaultValue.IOOder.
			IOOrder      = ObveDex.Mobile.Common.RegistryMgr.GetValue<string>( m_Key, m_RegIOOrder,    DefaultValue.IOOder     );
			InportFormat = ObveDex.Mobile.Common.RegistryMgr.GetValue<InportDataType>( m_Key, m_RegInport,    DefaultValue.InportFormat  );
			ExportFormat = ObveDex.Mobile.Common.RegistryMgr.GetValue<ExportDataType>( m_Key, m_RegExport,    DefaultValue.ExportFormat  );
			RecordGuide  = ObveDex.Mobile.Common.RegistryMgr.GetValue<bool>  ( m_Key, m_RegRecordGuide, DefaultValue.RecordGuide  );
			RecordExport = ObveDex.Mobile.Common.RegistryMgr.GetValue<RecordExportType>( m_Key, m_RegRecordExport, DefaultValue.RecordExport );
			RecordData   = ObveDex.Mobile.Common.RegistryMgr.GetValue<RecordDataType>( m_Key, m_RegRecordData,   DefaultValue.RecordData   );
			MsrExport    = ObveDex.Mobile.Common.RegistryMgr.GetValue<bool>  ( m_Key, m_RegMsrExport,   DefaultValue.MsrExport   );
		}

		//値をレジストリに書き込みます。
		public void Write()
		{
			// Uses the same key, value names and defaults as Read, with one call per property.
			ObveDex.Mobile.Common.RegistryMgr.SetValue<bool>  ( m_Key, m_RegDspCode,    DspCode,       DefaultValue.DspCode    );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<string>( m_Key, m_RegIOOrder,    IOOrder,       DefaultValue.IOOder     );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<InportDataType>(m_Key, m_RegInport,     InportFormat,  DefaultValue.InportFormat  );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<ExportDataType>(m_Key,m_RegExport,      ExportFormat,  DefaultValue.ExportFormat  );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<bool>  ( m_Key, m_RegRecordGuide, RecordGuide,  DefaultValue.RecordGuide  );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<RecordExportType>( m_Key, m_RegRecordExport, RecordExport, DefaultValue.RecordExport );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<RecordDataType>( m_Key, m_RegRecordData,   RecordData,   DefaultValue.RecordData   );
			ObveDex.Mobile.Common.RegistryMgr.SetValue<bool>  ( m_Key, m_RegMsrExport,   MsrExport,    DefaultValue.MsrExport   );
        }


        // 文字列.固定値
        private const string m_RegDspCode    = @"DspCode";
		private const string m_RegIOOrder    = @"IOOrder";
        private const string m_RegInport     = @"InportFormat";
        private const string m_RegExport     = @"ExportFormat";
        private const string m_RegRecordGuide = @"RecordGuide";
		private const string m_RegRecordExport = @"RecordExport";
		private const string m_RegRecordData = @"RecordData";
        private const string m_RegMsrExport  = @"MsrExport";

		public bool   DspCode   { get; set; }
		public string IOOrder   { get; set; }

		public InportDataType InportFormat { get; set; }  // APA.座標データ Simaデータ
		public ExportDataType ExportFormat { get; set; }  // APA.座標データ Simaデータ

		public bool   RecordGuide { get; set; }
		public RecordExportType RecordExport { get; set; }  // 機器.ｼﾘｱﾙ
		public RecordDataType RecordData { get; set; }  // RAW.RAW+XYZ.XYZ
		public bool   MsrExport   { get; set; }

		//デフォルト設定
		private static class DefaultValue
		{
			public static readonly bool   DspCode   = true;
			public static readonly string IOOder    = "Pt,N,E,Z,Cd,note";
			public static readonly InportDataType InportFormat  = InportDataType.APA_Coord;  // APA.座標データ Simaデータ
			public static readonly ExportDataType ExportFormat  = ExportDataType.APA_Coord;  // APA.座標データ Simaデータ    
            public static readonly bool   RecordGuide  = false;
			public static readonly RecordExportType RecordExport = RecordExportType.Equipment;  // 機器.ｼﾘｱﾙ
			public static readonly RecordDataType RecordData   = RecordDataType.RAW_XYZ;  // RAW.RAW+XYZ.XYZ
			public static readonly bool   MsrExport    = false;
		}
		/// <summary> 入出力データ種別 </summary>
		public enum ExportDataType
		{
			/// <summary>
			/// Numeric values follow declaration order starting at APA_Coord = 0, so inserting or
			/// reordering members shifts the values of every later member.
			/// </summary>
			APA_Coord,			//< APA.座標データ
			SIMA_Coord,			//< Simaデータ
			CSV_Coord,			//< CSVデータ
			SIMA_Road,			//< 線形（道路中心線座標一リスト)
			SIMA_XSectionSurvey,//< Sima横断面図データ出力
			SIMA_XSectionLH,	//< Sima横断面図距離･高さデータ出力
			FormControl_Result, //< 出来形管理データ（結果)
			FormControl_Temp,   //< 出来形管理データ（仮計測点)
		};

		/// <summary> 入力データ種別 </summary>
		public enum InportDataType
		{
			/// <summary>
			/// Numeric values follow declaration order starting at APA_Coord = 0, so inserting or
			/// reordering members shifts the values of every later member.
			/// </summary>
			APA_Coord,			//< APA.座標データ
			SIMA_Coord_Name,	//< Simaデータ
			CSV_Coord,			//< CSVデータ
			SIMA_Road,			//< 線形（道路中心線座標一リスト)
			SIMA_Coord_No,		//<標高点データ
		};

		/// <summary> レコード出力先 </summary>
		public enum RecordExportType
		{
			/// <summary>
			/// Equipment, the first member, is the default for RecordExport.
			/// </summary>
			Equipment,			//< 機器.シリアル
			SerialPort,            //< ケーブル
		};

		/// <summary> レコード出力データ </summary>
		public enum RecordDataType
		{
			/// <summary>
			/// RAW_XYZ, the first member, is the default for RecordData.
			/// </summary>
			RAW_XYZ,			//< RAW.RAW+XYZ
			RAW,				//< RAW
			XYZ,				//< XYZ
		};
	};
}
