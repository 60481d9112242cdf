using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App;
#if __IOS__
using Foundation;
using UIKit;
#endif
#if __ANDROID__
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using ObveDex.Mobile.Common;
#endif
namespace ObveDex.Mobile.DataExchange
{
	class APACoordState : State
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public APACoordState()
		{
			Type = StateType.APA_COORD;
		}

		/// <summary>
		/// 閉局計算結果取込の状態処理
		/// </summary>
		/// <param name="context">コンテキスト</param>
		/// <param name="param">閉局計算結果取込パラメータクラスのインスタンス</param>
		/// <param name="strLine">取込ファイルの読み込み行文字</param>
		/// <returns></returns>
		public override State ImportExecute(Context context,DataExchangeParam param,string strLine)
		{
			if((context != null) && (param != null) && !string.IsNullOrEmpty(strLine))
			{
				string strBlock = strLine;
				Match match = new Regex(RESTR_APA_GBLOCK).Match(strLine);
				if(match.Success && param.FilePath == string.Empty)
				{
					RemoveCRLF(ref strBlock);
				}

				match = new Regex(@"(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),(?<code>[^,]*),?))|(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),))").Match(strBlock);
				if(match.Success)
				{
					DBManager.DbCoordinate coordinate = CreateDbCoordinate(match, param.Settings.DspCode);
					CoordinateAddToDB(param.DataCenter, context, coordinate, ref param);
					return this;
				}

				match = new Regex(RESTR_APA_BLOCK_Z).Match(strLine);	
				if(match.Success)
				{
					return new APACoordEndState().ImportExecute(context,param,strLine);
				}
				throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
			}
			return null;
		}
		private static bool RemoveCRLF(ref string inputStr)
		{
			string strCks = inputStr.Substring(inputStr.Length - 4, 1);
			inputStr = inputStr.Remove(inputStr.Length - 4, 4);//Crc(16bit) + CrLF の取り除き
			if (State.CalcCkS(inputStr) != strCks)
			{
				throw new DataExchangeException(DataExchangeException.DeExceptionID.APA_ERR_CKSILLEGAL);
			}
			inputStr.Remove(inputStr.Length - 1, 1);
			return true;
		}

		/// <summary>
		/// DbCoordinateオブジェクトを作成
		/// </summary>
		/// <param name="match">Dataにマッチしたデータ</param>
		/// <param name="dspCode"></param>
		/// <returns>処理結果</returns>
		private static DBManager.DbCoordinate CreateDbCoordinate(Match match, bool dspCode)
		{
			if (match != null)
			{
				string pt = match.Groups["pt"].Value;
				string x = match.Groups["x"].Value;
				string y = match.Groups["y"].Value;
				string z = match.Groups["z"].Value;
				string code = match.Groups["code"].Value;

				string strPT = pt.Trim();
				string strX = x.Trim();
				string strY = y.Trim();
				string strZ = z.Trim();
				string strCode = code.Trim();

				strCode = dspCode ? strCode : string.Empty;

				return CreateDbCoordinate(strPT, strX, strY, strZ, strCode, string.Empty);

			}
			return null;
		}

		/// <summary>
		/// 閉局計算結果エクスポート
		/// </summary>
		/// <param name="context">コンテキスト</param>
		/// <param name="param">基準点成果エクスポートパラメータクラスのインスタンス</param>
		/// <param name="stringList">出力文字列一覧</param>
		/// <returns>処理結果</returns>
		public override State ExportExecute(Context context,DataExchangeParam param,out List<string> stringList )
		{
			stringList = new List<string>();
			List<DBManager.DbCoordinate> coordinateList = GetCoordinateList(param.DataCenter, param.ExportFilter);
			GetGBlockStringList(coordinateList,param.Settings.DspCode,ref stringList);
			if (Common.Util.Find(coordinateList, 0) == null)
			{
				throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
			}
			return new APACoordEndState();
		}

		/// <summary>
		/// 基準点(GBlock)リストを取得
		/// </summary>
		/// <param name="coordinateList">座標リスト</param>
		/// <param name="dspCode">地物コード/点名表示</param>
		/// <param name="stringList">出力文字列一覧</param>
		private static bool GetGBlockStringList(List<DBManager.DbCoordinate> coordinateList, bool dspCode, ref List<string> stringList)
		{
			if (coordinateList != null && stringList != null)
			{
				for (int idx = 0; idx < coordinateList.Count; idx++)
				{
					DBManager.DbCoordinate coordinate = Util.Find(coordinateList, idx);
					if (coordinate != null)
					{
						string gBlock = string.Empty;
						gBlock = GetGBlockString(coordinate,dspCode);
						if (CheckPacketSizeToName(gBlock, dspCode, ref coordinate))
						{
							gBlock = GetGBlockString(coordinate, dspCode);
						}
						gBlock = AddEnd(gBlock);
						stringList.Add(gBlock);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 基準点(Gブロック)文字列を取得
		/// </summary>
		/// <param name="coordinate">座標</param>
		/// <param name="dspCode">地物コード/点名表示</param>
		private static string GetGBlockString(DBManager.DbCoordinate coordinate, bool dspCode)
		{
			if (coordinate != null )
			{
				string strName = coordinate.PointCtrl.PointName;
				Distance distN = coordinate.CoordValue.N;
				Distance distE = coordinate.CoordValue.E;
				Distance distZ = coordinate.CoordValue.Z;
				string strFcode = coordinate.PointCtrl.FCode;
				string str;
				if (dspCode)
				{
					str = string.Format("G,{0},{1},{2},{3},{4},", strName, ToStringCoordOutput(distN), ToStringCoordOutput(distE), ToStringCoordOutput(distZ), strFcode);
				}
				else
				{
					str = string.Format("G,{0},{1},{2},{3},", strName, ToStringCoordOutput(distN), ToStringCoordOutput(distE), ToStringCoordOutput(distZ));
				}
				return str;
			}
			return string.Empty;
		}
		private static bool CheckPacketSizeToName(string gBlock, bool dspCode, ref DBManager.DbCoordinate coordinate)
		{
			if (coordinate != null)
			{
				int diffCount = CheckPacketSize(gBlock);
				if (diffCount > 0)
				{
					string name = coordinate.PointCtrl.PointName;
					string code = coordinate.PointCtrl.FCode;
					if (dspCode)
					{
						if (name.Length > code.Length)
						{
							coordinate.PointCtrl.PointName = name.Remove(name.Length - diffCount, diffCount);
						}
						else
						{
							coordinate.PointCtrl.FCode = code.Remove(code.Length - diffCount, diffCount);
						}
					}
					else
					{
						coordinate.PointCtrl.PointName = name.Remove(name.Length - diffCount, diffCount);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 座標リスト取得
		/// </summary>
		/// <param name="dataCenter">データセンター</param>
		/// <param name="filter">フィルタ条件</param>
		/// <returns>座標リスト</returns>
		internal static List<DBManager.DbCoordinate> GetCoordinateList(App.DataCenter dataCenter, DataExchangeParam.Export_Filter filter)
		{
			if ((dataCenter != null) && (dataCenter.DBConnection != null))
			{
				DBManager.DBConnection dbConnection = dataCenter.DBConnection;

				List<DBManager.DbCoordinate> definedcoordList = null;
				int targetPointType = GetPointTypeT(filter);
				if (targetPointType != 0)
				{
					definedcoordList = DBManager.DbCoordinate.SearchDbByType(dbConnection, targetPointType);
					FilterControlPoints(filter, ref definedcoordList);
				}
				List<DBManager.DbCoordinate> measureCoordList = null;
				if (IsUse(filter, PointType.Measure))
				{
					measureCoordList = GetMeasurePointList(dbConnection, filter);
				}

				if (measureCoordList != null)
				{
					if (definedcoordList == null)
					{
						definedcoordList  = new List<DBManager.DbCoordinate>();
					}
					definedcoordList.AddRange(measureCoordList);
				}

				List<DBManager.DbCoordinate> undefinedcoordList = null;

				if (IsUse(filter, PointType.Undefined))
				{
					undefinedcoordList = DBManager.DbCoordinate.SearchDbByType(dbConnection, 0);
				}

				if ((definedcoordList != null) && (undefinedcoordList != null))
				{
					foreach (DBManager.DbCoordinate undefinedcoord in undefinedcoordList)
					{
						definedcoordList.RemoveAll(coordinate => undefinedcoord.PointCtrl.PointName == coordinate.PointCtrl.PointName && RoundCalc.Equals(undefinedcoord.CoordValue, coordinate.CoordValue));
					}
				}

				List<DBManager.DbCoordinate> coordinateList = new List<DBManager.DbCoordinate>();
				if(definedcoordList != null)
				{
					coordinateList.AddRange(definedcoordList);
				}
				if(undefinedcoordList != null)
				{
					coordinateList.AddRange(undefinedcoordList);
				}

				// マーク中心点は、固定で除く
				coordinateList.RemoveAll(coordinate => (coordinate.PointType & (int)DBManager.DbCoordinate.PointTypes.MarkCenter) != 0);
				
				coordinateList.Sort(ComparisonByCoordID);

				return coordinateList;
			}
			return null;
		}

		private static List<DBManager.DbCoordinate> GetMeasurePointList(DBManager.DBConnection dbConnection, DataExchangeParam.Export_Filter filter)
		{
			if (dbConnection != null)
			{
				// Measured points are those with the measure-point bit; their data sources (TS or GNSS) are told apart below.
				int pointTypeT = App.SurveyCoordinate.PointType.MeasurePoint;
				List<DBManager.DbCoordinate> measureCoordList = DBManager.DbCoordinate.SearchDbByType(dbConnection, pointTypeT);
                FilterMeasurePoints(filter, ref measureCoordList);


				if (filter != null)
				{
					List<DBManager.DbCoordinate> dateTimeCoordinates = GetMeasurePointList(measureCoordList, filter.DateTimes);

					List<StationItem> stationIDStateItems = GetStationItemList(dbConnection, filter.StationIDs);


					List<DBManager.DbCoordinate> stationIDCoordinates = null;

					if (AppPackageTool.CheckPackage(App.AppPackage.TSBasic) && AppPackageTool.CheckPackage(App.AppPackage.GNSSBasic))
					{
						if (filter.Attribs != null && filter.Attribs.IsSS == true)
						{
							stationIDCoordinates = GetMeasurePointList(measureCoordList, stationIDStateItems);
						}
						if (filter.Attribs != null && filter.Attribs.IsSS_GNSS == true)
						{
							if(measureCoordList != null)
							{
								var results = measureCoordList.Where(x => x.DataSource == DBManager.DataSource.Gnss);
								if (stationIDCoordinates == null)
								{
									stationIDCoordinates = new List<DBManager.DbCoordinate>();
								}

								if (results.Any())
								{
									stationIDCoordinates.AddRange(results);
								}
							}
						}
					}
					else if (AppPackageTool.CheckPackage(App.AppPackage.TSBasic))
					{
						stationIDCoordinates = GetMeasurePointList(measureCoordList, stationIDStateItems);
					}
					else
					{
						stationIDCoordinates = measureCoordList;
					}
					
					return FindCoordinate(dateTimeCoordinates, stationIDCoordinates);
				}
				else
				{
					return measureCoordList;
				}

			}
			return null;
		}

		/// <summary>
		/// 標高付き座標リストを指定日付の標高付き座標リストに変換
		/// </summary>
		/// <param name="coordinateList">座標リスト</param>
		/// <param name="dateTimes">日付リスト</param>
		/// <returns>指定日付の座標リスト</returns>
		private static List<DBManager.DbCoordinate> GetMeasurePointList(List<DBManager.DbCoordinate> coordinateList, List<DateTime> dateTimes)
		{
			if(coordinateList != null)
			{
				if (dateTimes != null)
				{
					List<DBManager.DbCoordinate> measureCoordList = null;
					foreach (DateTime item in dateTimes)
					{
						List<DBManager.DbCoordinate> findcoord = coordinateList.FindAll(coordinate => FindDateTime(coordinate, item));
						if (measureCoordList == null)
						{
							measureCoordList = new List<DBManager.DbCoordinate>();
						}
						measureCoordList.AddRange(findcoord);
					}
					return measureCoordList;
				}
				return coordinateList;
			}
			return null;
		}

		private static bool FindDateTime(DBManager.DbCoordinate item, DateTime dateTime)
		{
			if (item.RecDate.HasValue == true)
			{
				return (item.RecDate.Value.ToLocalTime().Date == dateTime.ToLocalTime().Date);
			}
			return false;
		}
		/// <summary>
		/// 標高付き座標リストを指定観測セット座標リストに変換
		/// </summary>
		/// <param name="coordinateList">座標リスト</param>
		/// <param name="stationItemList">観測セットIDリスト</param>
		/// <returns>指定観測セット座標リスト</returns>
		private static List<DBManager.DbCoordinate> GetMeasurePointList(List<DBManager.DbCoordinate> coordinateList, List<StationItem> stationItemList)
		{
			if(coordinateList != null)
			{
				if (stationItemList != null)
				{
					List<DBManager.DbCoordinate> measureCoordList = null;
					foreach (StationItem item in stationItemList)
					{
						List<DBManager.DbCoordinate> furindCoord = coordinateList.FindAll(coordinate => FindCoordID(coordinate, item));
						if (measureCoordList == null)
						{
							measureCoordList = new List<DBManager.DbCoordinate>();
						}
						measureCoordList.AddRange(furindCoord);
					}
					return measureCoordList;
				}
				return (coordinateList.Where(x => x.DataSource == DBManager.DataSource.Measure).ToList());
			}
			return null;
		}

		private static bool FindCoordID(DBManager.DbCoordinate item, StationItem stationItem)
		{
			// 観測セットに属する座標IDリストが存在しない場合
			if (stationItem.CoordIDs == null)
			{
				return false;
			}
			return (stationItem.CoordIDs.Find(input => input == item.CoordID)) != 0;
		}

		/// <summary>
		/// 観測セットIDから座標IDを求め観測セット情報に組込み返却
		/// </summary>
		/// <param name="dbConnection">DBコネクション</param>
		/// <param name="stationIDs">観測セットIDリスト</param>
		private static List<StationItem> GetStationItemList(DBManager.DBConnection dbConnection,List<int> stationIDs)
		{
			List<StationItem> stationItemList = null;
			if (stationIDs != null)
			{
				foreach (int stationID in stationIDs)
				{
					List<int> coordIdList = GetCoordIDList(dbConnection,stationID);
					if (stationItemList == null)
					{
						stationItemList = new List<StationItem>();
					}
					StationItem stationItem = new StationItem(stationID,coordIdList);
					stationItemList.Add(stationItem);
				}
			}
			return stationItemList;
		}

		/// <summary>
		/// 観測セット１つに属する座標ID群
		/// </summary>
		/// <param name="dbConnection">データベースコネクション</param>
		/// <param name="stationID">観測セットID</param>
		private static List<int> GetCoordIDList(DBManager.DBConnection dbConnection, int stationID)
		{
			List<int> coordinateIDList = null;
			List<DBManager.DbTSRawData> tsrawList = DBManager.DbTSRawData.SearchDbByStationID(dbConnection, stationID);
			if (tsrawList != null)
			{
				foreach (DBManager.DbTSRawData tsraw in tsrawList)
				{
					if (tsraw.CoordID.HasValue == true)
					{
						if (coordinateIDList == null)
						{
							coordinateIDList = new List<int>();
						}

						coordinateIDList.Add(tsraw.CoordID.Value);
					}
				}
			}
			return coordinateIDList;
		}

		/// <summary>
		/// 指定観測セット座標リストを指定日付描画観測セット座標リストに変換
		/// </summary>
		/// <param name="listDateTime">指定日付の座標リスト</param>
		/// <param name="listStation">指定観測セットの座標リスト</param>
		/// <returns>指定観測セット座標リスト</returns>
		private static List<DBManager.DbCoordinate> FindCoordinate(List<DBManager.DbCoordinate> listDateTime, List<DBManager.DbCoordinate> listStation)
		{
			if (listStation == null)
			{
				return listDateTime;
			}
			List<DBManager.DbCoordinate> measureCoordList = null;
			if ((listDateTime != null) & (listStation != null))
			{
				foreach (DBManager.DbCoordinate item in listDateTime)
				{
					DBManager.DbCoordinate findcoord = listStation.Find(input => input.CoordID == item.CoordID);
					if (findcoord != null)
					{
						if (measureCoordList == null)
						{
							measureCoordList = new List<DBManager.DbCoordinate>();
						}
						measureCoordList.Add(findcoord);
					}
				}
			}
			return measureCoordList;
		}

		/// <summary>
		/// フィルタで指定された座標種類情報からデータ取得時用に座標種類を計算
		/// </summary>
		/// <param name="filter">フィルタ情報</param>
		/// <returns>ビットで計算した座標種類</returns>
		private static int GetPointTypeT(DataExchangeParam.Export_Filter filter)
		{
			int targetPointType = 0;
			if (filter.Attribs == null)
			{
				// ANY：全て
				targetPointType = (int)(DBManager.DbCoordinate.PointTypes.Adjusted | DBManager.DbCoordinate.PointTypes.CalcResult | DBManager.DbCoordinate.PointTypes.PtOff | DBManager.DbCoordinate.PointTypes.BMLink | DBManager.DbCoordinate.PointTypes.FixPlanPoint | DBManager.DbCoordinate.PointTypes.FixHeightPoint | DBManager.DbCoordinate.PointTypes.FixedControlPoint);
			}
			else
			{
				if (filter.Attribs.IsBM == true)
				{
					targetPointType |= (int)(DBManager.DbCoordinate.PointTypes.BMLink);
				}
				if (filter.Attribs.IsCC == true)
				{
					targetPointType |= (int)(DBManager.DbCoordinate.PointTypes.CalcResult);
				}
				if (filter.Attribs.IsCP == true)
				{
					targetPointType |= (int)(DBManager.DbCoordinate.PointTypes.Control);
				}
				if (filter.Attribs.IsCP_GNSS == true)
				{
					targetPointType |= (int)(DBManager.DbCoordinate.PointTypes.Control);
				}
				if (filter.Attribs.IsEM == true)
				{
					targetPointType |= (int)(DBManager.DbCoordinate.PointTypes.FixPlanPoint | DBManager.DbCoordinate.PointTypes.PtOff | DBManager.DbCoordinate.PointTypes.Adjusted);
				}
			}

			return targetPointType;
		}
		private enum PointType
		{
			Measure,
			Undefined,
		}

		/// <summary>
		/// フィルタで指定された座標種類情報から処理対象を使用するかの判断
		/// </summary>
		/// <param name="filter">フィルタ情報</param>
		/// <param name="type">座標種類</param>
		/// <returns>処理対象を使用するならTrueを返す</returns>
		private static bool IsUse(DataExchangeParam.Export_Filter filter, PointType type)
		{
			if (filter.Attribs == null)
			{
				return true;
			}

			bool result = false;
			switch (type)
			{
				case PointType.Measure:
					if (AppPackageTool.CheckPackage(App.AppPackage.TSBasic) && AppPackageTool.CheckPackage(App.AppPackage.GNSSBasic))
					{
						result = filter.Attribs.IsSS || filter.Attribs.IsSS_GNSS;
					}
					else
					{
						result = filter.Attribs.IsSS;
					}
					break;
				case PointType.Undefined:
					result = filter.Attribs.IsUDF;
					break;
				default:
					break;
			}
			return result;
		}

		/// <summary>
		/// GNSS台帳機能がON時、RTK網型解析点とGNSS台帳で測定された座標で点が競合する場合のRTK網型解析点を除くためのフィルター
		/// </summary>
		/// <param name="filter">絞込条件</param>
		/// <param name="definedcoordList">既知点座標リスト</param>
		private static void FilterControlPoints(DataExchangeParam.Export_Filter filter, ref List<DBManager.DbCoordinate> definedcoordList)
		{
			if (definedcoordList != null)
			{
				List<DBManager.DbCoordinate> dbcoordinateList = new List<DBManager.DbCoordinate>();
				dbcoordinateList.AddRange(definedcoordList);
				if (filter != null && filter.Attribs != null && AppPackageTool.CheckPackage(App.AppPackage.GNSS_Ledger))
				{
					// GNSS台帳点起工ON
					if (filter.Attribs.IsCP == true && filter.Attribs.IsCP_GNSS == false)
					{
						// RTK網型解析点のみ
						definedcoordList = dbcoordinateList.FindAll(input => input.PointType == (int)DBManager.DbCoordinate.PointTypes.Control);
					}
					else if (filter.Attribs.IsCP == false && filter.Attribs.IsCP_GNSS == true)
					{
						// GNSS台帳点のみ
						definedcoordList = dbcoordinateList.FindAll(input => input.PointType == (int)(DBManager.DbCoordinate.PointTypes.GnssLedger | DBManager.DbCoordinate.PointTypes.Control));
					}
				}
			}
		}

		/// <summary>
		/// GNSS台帳機能がON時、TS観測とGNSS台帳で測定された座標で点が競合する場合のTS観測点を除くためのフィルター
		/// </summary>
		/// <param name="filter">絞込条件</param>
		/// <param name="definedcoordList">既知点座標リスト</param>
		private static void FilterMeasurePoints(DataExchangeParam.Export_Filter filter, ref List<DBManager.DbCoordinate> definedcoordList)
		{
			if (definedcoordList != null)
			{
				List<DBManager.DbCoordinate> dbcoordinateList = new List<DBManager.DbCoordinate>();
				dbcoordinateList.AddRange(definedcoordList);
				if (filter != null && filter.Attribs != null && AppPackageTool.CheckPackage(App.AppPackage.TSBasic) && AppPackageTool.CheckPackage(App.AppPackage.GNSSBasic))
				{
					// GNSS台帳点起工ON
					if (filter.Attribs.IsSS == true && filter.Attribs.IsSS_GNSS == false)
					{
						// TS観測点のみ
						definedcoordList = dbcoordinateList.FindAll(input => input.DataSource == DBManager.DataSource.Measure);
					}
					else if (filter.Attribs.IsSS == false && filter.Attribs.IsSS_GNSS == true)
					{
						// GNSS台帳点のみ
						definedcoordList = dbcoordinateList.FindAll(input => input.DataSource == DBManager.DataSource.Gnss);
					}
				}
			}
		}

		public override string GetPointName(string strLine, DataExchangeParam param)
		{
			if(!string.IsNullOrEmpty(strLine) && param != null)
			{
				Match match = new Regex(@"(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),(?<code>[^,]*),?))|(^(?:\s*(?<block>G)\s*,(?<pt>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*),))").Match(strLine);
				if(match.Success)
				{
					return match.Groups["pt"].Value.Trim();
				}
			}
			return string.Empty;
		}

#region 観測セットアイテム
		private class StationItem
		{
			public int StationID
			{
				get;
				private set;
			}

			public List<int> CoordIDs
			{
				get;
				private set;
			}
			private StationItem() { }
			public StationItem(int stationID, List<int> coordIDs)
			{
				StationID = stationID;
				CoordIDs = coordIDs;
			}
		}
#endregion
	}
}
