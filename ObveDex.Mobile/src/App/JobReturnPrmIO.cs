/*
 * Keeps a small set of resume values in the registry under one root path through RegistryMgr and
 * RegistryAngle: the job name, a horizontal angle offset, the selected station with its
 * StationUseCPandBM flag, and two selected indices. Read loads all of them and uses defaults for
 * missing entries. Write saves the current property values, and the static Write methods save a
 * single value without an instance. Clear and ClearStation build a temporary instance and write
 * reset values through it.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public class JobReturnPrmIO
	{
		/// <summary>
		/// レジストリルートパス
		/// </summary>
		private const string RootPathReg = @"App\PowerShutdown";

		/// <summary>
		/// 使用されているジョブ名を格納するレジストリ
		/// </summary>
		private const string JogNameReg = "Jobname";

		/// <summary>
		/// 方位0者の水平角を格納する（072バージョン暫定対応用）
		/// </summary>
		private const string HAOffsetReg = "HAOffset";

		/// <summary>
		/// セレクト済みの器械点を格納するレジストリ
		/// </summary>
		private const string StationIDReg = "StationID";

		/// <summary>
		/// Stored as an int, 1 for true and 0 for false.
		/// </summary>
		private const string StationUseCPandBMReg = "StationUseCPandBM";

		/// <summary>
		/// セレクト済みの縦断を格納するレジストリ
		/// </summary>
		private const string RoadSelectedIndexReg = "RoadSelectedIndex";

		/// <summary>
		/// セレクト済みの横断設定のタイプを格納するレジストリ
		/// </summary>
		private const string XSetTypeSelectedIndexReg = "XSetTypeSelectedIndex";

		/// <summary>
		/// 使用されているジョブ名を取得する。
		/// </summary>
		public string JobName
		{
			get;
			private set;
		}

		/// <summary>
		/// セレクトしている器械点IDを取得する。
		/// </summary>
		public int StationID
		{
			get;
			private set;
		}

		/// <summary>
		/// 器械点で制御点と水準点を使用するかを取得する。
		/// </summary>
		public bool StationUseCPandBM
		{
			get;
			private set;
		}

		/// <summary>
		/// 方位0度の水平角を取得する。
		/// </summary>
		public Angle HAOffset
		{
			get;
			private set;
		}

		/// <summary>
		/// セレクトしている縦断インデックスを取得する。
		/// </summary>
		public int RoadSelectedIndex
		{
			get;
			private set;
		}

		/// <summary>
		/// セレクトしている横断設定のインデックスを取得する。
		/// </summary>
		public int XSectTypeSelectedIndex
		{
			get;
			private set;
		}

		/// <summary>
		/// 戻り情報を読み込む
		/// </summary>
		public void Read()
		{
			// Missing entries fall back to empty text, DataEmpty, -1 and 0, which are the same
			// values Clear writes, so a cleared store and a never-written one read the same.
			JobName = RegistryMgr.GetValue<string>(RootPathReg, JogNameReg, String.Empty);
			HAOffset = RegistryAngle.GetValue(RootPathReg, HAOffsetReg, Angle.DataEmpty);
			StationID = RegistryMgr.GetValue<int>(RootPathReg, StationIDReg, -1);
			int tmp = RegistryMgr.GetValue<int>(RootPathReg, StationUseCPandBMReg, 0);
			// Any stored value other than 1 reads as false.
			StationUseCPandBM = tmp == 1 ? true : false;
			RoadSelectedIndex = RegistryMgr.GetValue<int>(RootPathReg, RoadSelectedIndexReg, -1);
			XSectTypeSelectedIndex = RegistryMgr.GetValue<int>(RootPathReg, XSetTypeSelectedIndexReg, -1);
		}

		/// <summary>
		/// 戻り情報を書き込む
		/// </summary>
		public void Write()
		{
			// Writes all six values, so an instance that was never Read would store its C#
			// defaults, such as 0 for the indices, in place of -1.
			WriteJobName(JobName);
			WriteHAOffset(HAOffset);
			WriteStation(StationID, StationUseCPandBM);
			WriteRoadSelectedIndex(RoadSelectedIndex);
			WriteXSectTypeSelectedIndex(XSectTypeSelectedIndex);
		}

		/// <summary>
		/// Jobを書き込む
		/// </summary>
		public static void WriteJobName(string jobName)
		{
			RegistryMgr.SetValue<string>(RootPathReg, JogNameReg, jobName);
		}
		/// <summary>
		/// HAOffsetを書き込む
		/// </summary>
		public static void WriteHAOffset(Angle haOffset)
		{
			RegistryAngle.SetValue(RootPathReg, HAOffsetReg, haOffset);
		}
		/// <summary>
		/// Stationを書き込む
		/// </summary>
		public static void WriteStation(int stationID, bool useControlAndBMPoint)
		{
			RegistryMgr.SetValue<int>(RootPathReg, StationIDReg, stationID);
			int tmp = useControlAndBMPoint ? 1 : 0;
			RegistryMgr.SetValue<int>(RootPathReg, StationUseCPandBMReg, tmp);
		}
		/// <summary>
		/// 縦断セレクトインデックスを書き込む
		/// </summary>
		public static void WriteRoadSelectedIndex(int roadSelectedIndex)
		{
			RegistryMgr.SetValue<int>(RootPathReg, RoadSelectedIndexReg, roadSelectedIndex);
		}
		/// <summary>
		/// 横断設定セレクトインデックスを書き込む
		/// </summary>
		public static void WriteXSectTypeSelectedIndex(int roadXSectTypeSelectedIndex)
		{
			RegistryMgr.SetValue<int>(RootPathReg, XSetTypeSelectedIndexReg, roadXSectTypeSelectedIndex);
		}

		/// <summary>
		/// 全てクリア。
		/// </summary>
		public static void Clear()
		{
			// The setters are private, so the reset goes through a temporary instance and Write.
			JobReturnPrmIO temp = new JobReturnPrmIO();
			temp.JobName = String.Empty;
			temp.HAOffset = Angle.DataEmpty;
			temp.StationID = -1;
			temp.StationUseCPandBM = false;
			temp.RoadSelectedIndex = -1;
			temp.XSectTypeSelectedIndex = -1;
			temp.Write();
		}

		public static void ClearStation()
		{
			JobReturnPrmIO temp = new JobReturnPrmIO();
			// Reads first so that Write keeps the job name and the two selected indices; only the
			// station, its flag and HAOffset are reset.
			temp.Read();
			temp.HAOffset = Angle.DataEmpty;
			temp.StationID = -1;
			temp.StationUseCPandBM = false;
			temp.Write();
		}
	}
}
