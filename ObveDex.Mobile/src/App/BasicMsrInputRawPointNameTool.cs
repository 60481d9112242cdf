/*
 * Reads the station table into a list of stations that have a named instrument point, and derives
 * default point names from that list for the station-entry screens. The constructor fills
 * StationList once through SetListStation. Every later query reads that snapshot and treats the
 * entry at index 0 as the current station. Point counts and last point names are fetched from the
 * database on each call. The default backsight comes from the current station's name. The default
 * instrument name is the station's last observed point name, or an incremented base name when
 * there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 基本測量、観測データの保存、点名取得ユーティリティ
	/// </summary>
	class BasicMsrInputRawPointNameTool
	{
		#region Constructors
		/// <summary>
		/// コンストラクタ隠蔽
		/// </summary>
		private BasicMsrInputRawPointNameTool()
		{
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter"></param>
		public BasicMsrInputRawPointNameTool(DataCenter dataCenter)
		{
			DataCenter = dataCenter;

			// A local is passed by ref because SetListStation may replace a null list; the result
			// is then published through StationList.
			List<StationInfo> stationList = new List<StationInfo>();
			SetListStation(dataCenter, ref stationList);
			StationList = stationList;
		}
		#endregion

		#region Properties
		/// <summary>
		/// DataCenter
		/// </summary>
		DataCenter DataCenter { get; set; }
		/// <summary>
		/// 局情報一覧（新しい順）
		/// </summary>
		public List<StationInfo> StationList { get; set; }
		#endregion

		#region Method
		/// <summary>
		/// 局情報一覧作成
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="stationList"></param>
		/// <returns></returns>
		static bool SetListStation(DataCenter dataCenter, ref List<StationInfo> stationList)
		{
			// With a null dataCenter the list is left untouched and false is returned. When the
			// station query returns null, the list has already been cleared but false is still
			// returned.
			if (dataCenter != null)
			{
				if (stationList == null)
				{
					stationList = new List<StationInfo>();
				}
				stationList.Clear();

				List<DbStation> dbStationList = DbStation.GetStationListFromDB(dataCenter.DBConnection);
				if (dbStationList != null)
				{
					// The query result is reversed in place, so index 0 of stationList is the last
					// row the query returned.
					dbStationList.Reverse();
					foreach (DbStation dbStation in dbStationList)
					{
						// Stations with no point ID, or ID 0, are skipped, as are points whose
						// name is null or empty. Every entry added therefore has a non-empty
						// InstName.
						if (dbStation.StnPointID.HasValue && dbStation.StnPointID.Value != 0)
						{
							DbPointNameControl pointNameControl = DbPointNameControl.SearchDB(dataCenter.DBConnection, dbStation.StnPointID.Value);
							if (pointNameControl != null && !string.IsNullOrEmpty(pointNameControl.PointName))
							{
								StationInfo stationInfo = new StationInfo();
								stationInfo.InstName = pointNameControl.PointName;
								stationInfo.DBStation = dbStation;
								stationList.Add(stationInfo);
							}
						}
					}
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// 後視点略称取得
		/// </summary>
		/// <param name="tsRawData"></param>
		/// <returns></returns>
		public string GetPointNameBS(TSRawData tsRawData)
		{
			// Stays an empty string when tsRawData is null, because the helper then leaves the ref
			// value unchanged.
			string pointNameBS = string.Empty;
			GetPointNameBS(this.StationList, tsRawData, ref pointNameBS);
			return pointNameBS;
		}
		/// <summary>
		/// 後視点略称取得本体
		/// </summary>
		/// <param name="stationList"></param>
		/// <param name="tsRawData"></param>
		/// <param name="pointNameBS"></param>
		/// <returns></returns>
		static bool GetPointNameBS(List<StationInfo> stationList, TSRawData tsRawData, ref string pointNameBS)
		{
			string instName = string.Empty;
			if (stationList != null && tsRawData != null)
			{
				// Takes entry 0; if it is named "ST2", the backsight default is "ST2". With no
				// entry, the code falls through to the raw data's own point name and returns
				// false.
				StationInfo stationInfo = Util.Find(stationList, 0);
				if (stationInfo != null)
				{
					instName = stationInfo.InstName;
					pointNameBS = (instName == string.Empty) ? tsRawData.PointName : instName;
					return true;
				}
			}

			if (tsRawData != null)
			{
				pointNameBS = tsRawData.PointName;
			}

			return false;
		}
		/// <summary>
		/// 測定局略称取得
		/// </summary>
		/// <param name="pointName"></param>
		/// <returns></returns>
		public string GetPointNameInst(string pointName)
		{
			StationInfo stationInfo = Util.Find(this.StationList, 0);
			return GetPoitNameInstMain(this.DataCenter, stationInfo, pointName);
		}
		/// <summary>
		/// 測定局略称取得本体
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="stationInfo"></param>
		/// <param name="pointName"></param>
		/// <returns></returns>
		static string GetPoitNameInstMain(DataCenter dataCenter, StationInfo stationInfo, string pointName)
		{
			// The increment step is read from stored parameters on each call.
			NamePrmIO namePrmIO = new NamePrmIO();
			namePrmIO.Read();

			if (dataCenter != null && stationInfo != null)
			{
				string last1PointName = string.Empty;
				string last2PointName = string.Empty;
				GetLastPointName(dataCenter, stationInfo.DBStation, ref last1PointName, ref last2PointName);
				// The current station's last observed point name wins when it exists. Otherwise,
				// or with no station at all, pointName is incremented by the configured step.
				if (last1PointName == string.Empty)
				{
					return PointNameUtility.IncrementPointName(pointName, namePrmIO.Increment);
				}
				return last1PointName;
			}

			return PointNameUtility.IncrementPointName(pointName, namePrmIO.Increment);
		}
		/// <summary>
		/// 局の最後と、その一つ前の観測点名取得
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="station"></param>
		/// <param name="last1PointName"></param>
		/// <param name="last2PointName"></param>
		/// <returns></returns>
		static bool GetLastPointName(DataCenter dataCenter, DbStation station, ref string last1PointName, ref string last2PointName)
		{
			if (dataCenter != null && station != null)
			{
				List<DbBasicMeasurePnt> pntList = DbBasicMeasurePnt.SearchDbByStationID(dataCenter.DBConnection, station.StationID);
				if (pntList != null)
				{
					// Walks the points in query order, shifting names down: for P1, P2, P3, last1
					// ends as P3 and last2 as P2. An empty list leaves both names empty yet still
					// returns true.
					foreach (DbBasicMeasurePnt pnt in pntList)
					{
						DbTSRawData dbTSRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, pnt.TSRawID.Value);
						last2PointName = last1PointName;
						last1PointName = DbPointNameControl.SearchDB(dataCenter.DBConnection, dbTSRawData.PointID).PointName;
					}
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// 指定局の最後の観測点名取得
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetLastPointName(int index)
		{
			// index selects an entry in StationList; a missing entry, DataCenter or list yields an
			// empty string.
			if (this.DataCenter != null && this.StationList != null)
			{
				StationInfo stationInfo = Util.Find(this.StationList, index);
				if (stationInfo != null)
				{
					string last1PointName = string.Empty;
					string last2PointName = string.Empty;
					GetLastPointName(this.DataCenter, stationInfo.DBStation, ref last1PointName, ref last2PointName);
					return last1PointName;
				}
			}

			return string.Empty;
		}
		/// <summary>
		/// 現在局の観測点数取得
		/// </summary>
		/// <returns></returns>
		public int GetCurrentStationPointCount()
		{
			if (this.DataCenter != null && this.StationList != null)
			{
				StationInfo stationInfo = Util.Find(this.StationList, 0);
				// With an empty station list, Find may return null and -1 is returned below.
				if (stationInfo != null)
				{
					return GetStationPointCount(this.DataCenter, stationInfo.DBStation);
				}
			}

			return -1;
		}
		/// <summary>
		/// 局の観測点数取得
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="station"></param>
		/// <returns></returns>
		static int GetStationPointCount(DataCenter dataCenter, DbStation station)
		{
			// -1 signals that the count could not be read, which keeps it distinct from an
			// existing station with 0 points.
			if (dataCenter != null && station != null)
			{
				List<DbBasicMeasurePnt> pntList = DbBasicMeasurePnt.SearchDbByStationID(dataCenter.DBConnection, station.StationID);
				if (pntList != null)
				{
					return pntList.Count;
				}
			}

			return -1;
		}
		#endregion
	}
}
