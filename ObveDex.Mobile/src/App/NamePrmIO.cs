using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

/// <summary>
/// 点名パラメータIO
/// </summary>
namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 自動インクリメント情報インポート・エクスポート
	/// </summary>
	public class NamePrmIO
	{
		/// <summary> 出力レジストリキー </summary>
		private const string keyName    = @"Settings\Name";

		/// <summary> 自動InCrement レジストリ項目文字列 </summary>
		private const string m_RegIncrement = "Increment";

		/// <summary>
		/// デフォルト設定
		/// </summary>
		private static class DefaultValue
		{
			/// <summary>
			/// Stored as an int: 0 means no and 1 means yes, as its comment states.
			/// </summary>
			public static readonly int		      Increment = 1 ;					// 自動インクリメント 0..いいえ 1..はい
			public static readonly Distance       Pitch = (Distance)20.000;			// 測定間隔
			public static readonly PointDspStyle  PointDspStyle = PointDspStyle.NO_AddDist;	// 点名管理方式
			public static readonly string		  PrefixNo = "NO.";					// 追加文字列
		};

		//======================================================
		/// <summary>
		/// 自動インクリメント情報取得
		/// </summary>
		public int	 Increment { get; set; }

		/// <summary>
		/// 測定間隔 Pitch
		/// </summary>
		public Distance	Pitch { get; set; }

		/// <summary>
		/// 点名管理方式 PntDspStyle
		/// </summary>
		public PointDspStyle PntDspStyle { get; set; }

		/// <summary>
		/// 追加文字列 PrefixNo
		/// </summary>
		public string	PrefixNO { get; set; }

		//使用プロジェクトから値を読み込む
		public void Read()  {

			// Increment is kept under Settings\Name, while Pitch, style and prefix are kept
			// directly under Project, so they sit in two different places in the store.
			Increment	= RegistryMgr.GetValue<int>(  keyName, m_RegIncrement,  DefaultValue.Increment  );
			Pitch 		= RegistryMgr.GetValue<Distance>( keyNamePrj, m_RegPitch, DefaultValue.Pitch );
			PntDspStyle	= RegistryMgr.GetValue<PointDspStyle>( keyNamePrj, m_RegStyle, DefaultValue.PointDspStyle );
			PrefixNO	= RegistryMgr.GetValue<string>( keyNamePrj, m_RegPrefix, DefaultValue.PrefixNo );
		}

		//値を使用プロジェクトに書き込みます。
		public void Write() {

			// Keys must mirror Read: Increment goes to keyName, and the rest go to keyNamePrj.
			RegistryMgr.SetValue<int>( keyName, m_RegIncrement, Increment, DefaultValue.Increment  );
			RegistryMgr.SetValue<Distance>( keyNamePrj, m_RegPitch, Pitch, DefaultValue.Pitch );
			RegistryMgr.SetValue<PointDspStyle>( keyNamePrj, m_RegStyle, PntDspStyle, DefaultValue.PointDspStyle );
			RegistryMgr.SetValue<string>( keyNamePrj, m_RegPrefix, PrefixNO, DefaultValue.PrefixNo );
		}

		private const string keyNamePrj = @"Project"; // Project 直下にパラメータ設定

		/// <summary> 測定間隔 レジストリ項目文字列 </summary>
		private const string m_RegPitch = "Pitch";

		/// <summary> 点名管理方式 レジストリ項目文字列 </summary>
		private const string m_RegStyle = "PointDspStyle";

		/// <summary> 追加文字列 レジストリ項目文字列 </summary>
		private const string m_RegPrefix = "PrefixNO";
	}
}
