/*
 * Handles the A01 point records of a SIMA coordinate file in both directions. On import,
 * RESTR_SIMA_A01 splits each A01 line into number, name, x, y and z. The point name comes from the
 * number or the name field, as SIMA_IsPointNoToPointName selects, and CoordinateAddToDB stores the
 * coordinate; A99 hands over to the end state. On export, coordinates come from the database,
 * either cross-section measurement records or APACoordState's filtered list. Each is written as
 * one A01 line with a running point number, and names that make a line too long are shortened.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DataExchange
{
	//------------------------------------------------------------------------------------------------
	///<summary>
	///SIMA座標　座標状態クラス
	///</summary>
	//------------------------------------------------------------------------------------------------
	internal class SIMACoordState : State
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///コンストラクタ
		///</summary>
		//------------------------------------------------------------------------------------------------
		public SIMACoordState()
		{
			this.Type = StateType.SIMA_COORD;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　座標のインポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="strLine">データ</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
		{
			// Returns null on missing input, which ends the state chain.
			if (context == null || param == null || string.IsNullOrEmpty(strLine)) return null;

			// インポートするフォーマットのチェック
			Match match = new Regex(RESTR_SIMA_A01).Match(strLine);

			if (match.Success)
			{
				// May throw ERR_FORMAT for a bad point number; the context records that against
				// this line.
				string pt = GetPointName(match, (param.Settings.SIMA_IsPointNoToPointName));
				
				// The trimmed strings go to the base overload with no further data.
				DbCoordinate dbCoordinate = CreateDbCoordinate(match, pt);
				CoordinateAddToDB(param.DataCenter, context, dbCoordinate, ref param);

				// Stays in this state so that the following A01 lines are stored the same way.
				return this;
			}

			match = new Regex(RESTR_SIMA_A99).Match(strLine);

			if (match.Success)
			{
				// Delegates to the end state, which returns null and so stops the import.
				return new SIMACoordEndState().ImportExecute(context, param, strLine);
			}

			// Any other record here is a format error; the context logs it and keeps this state.
			throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		// 点名（座標ファイル種類、点名/点番号へのセット）
		///</summary>
		///<param name="match">マッチング結果</param>
		///<param name="pointNoToPointName">SIMA点番号の扱い true=点名 / false=点番号</param>
		///<returns>点名</returns>
		//------------------------------------------------------------------------------------------------
		private static string GetPointName(Match match, bool pointNoToPointName)
		{
			if (match != null)
			{
				string pt = match.Groups["no"].Value;

				Regex reNo = new Regex(RESTR_CMN_POINTNO);
				Match matchNo = reNo.Match(pt);
				
				// 属性が点名の時、属性が座標の時はチェック不要
				int pointNo;
				// The number is checked only when it becomes the point name. It must parse as an
				// integer no greater than 99999 and must match RESTR_CMN_POINTNO; for example,
				// 123456 parses but exceeds 99999, so ERR_FORMAT is thrown.
				if ((pointNoToPointName == true)
				&& (!int.TryParse(pt, out pointNo) || pointNo > 99999 || matchNo.Success == false))
				{
					throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
				}

				// Returned untrimmed; CreateDbCoordinate trims it later.
				return pointNoToPointName ? pt : match.Groups["name"].Value;
			}

			// A null match yields an empty name.
			return string.Empty;
		}


		//------------------------------------------------------------------------------------------------
		///<summary>
		///データベース用座標オブジェクトの作成
		///</summary>
		///<param name="match">マッチング結果</param>
		///<param name="pt">点名/点番号</param>
		///<returns>データベース用座標オブジェクト</returns>
		//------------------------------------------------------------------------------------------------
		internal static DbCoordinate CreateDbCoordinate(Match match, string pt)
		{
			if (match != null)
			{
				string x = match.Groups["x"].Value;
				string y = match.Groups["y"].Value;
				string z = match.Groups["z"].Value;

				// Spaces around each field are removed, so " 1.000 " and "1.000" are stored alike.
				pt = pt.Trim();
				x = x.Trim();
				y = y.Trim();
				z = z.Trim();

				// x, y and z keep the SIMA field order, the same positions that the export fills
				// with N, E and Z.
				return CreateDbCoordinate(pt, x, y, z, null, string.Empty);
			}

			// A null match produces no record.
			return null;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　座標のエキスポート処理
		///</summary>
		///<param name="context">インポートコンテキスト</param>
		///<param name="param">データ交換パラメータ</param>
		///<param name="stringList">出力文字列配列</param>
		///<returns>次の状態もしくはnull</returns>
		//------------------------------------------------------------------------------------------------
		public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
		{
			stringList = new List<string>();

			// Unlike the other states' ExportExecute methods, this one has no null check on param.
			List<DbCoordinate> coordinateList = GetCoordinateList(param.DataCenter, param.ExportFormat, param.ExportFilter);

			// The lines are built before the emptiness check; when that check throws, the caller
			// never adds them.
			GetA01BlockStringList(coordinateList, ref stringList);
			// If Util.Find finds nothing at index 0, there is nothing to export, which raises
			// ERR_NODATA and stops the export.
			if (Util.Find(coordinateList, 0) == null)
			{
				throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
			}

			// Only one pass is made here, since every coordinate is written in this single step.
			return new SIMACoordEndState();
		}

		//------------------------------------------------------------------------------------------------
		//データベース上の座標データリストの取得
		//------------------------------------------------------------------------------------------------
		private static List<DbCoordinate> GetCoordinateList(DataCenter dataCenter, ExportFormat exportFormat, DataExchangeParam.Export_Filter filter)
		{
			// Without a database connection, there is no list, and the export then fails with
			// ERR_NODATA.
			if (dataCenter == null || dataCenter.DBConnection == null)
			{
				return null;
			}

			// The cross-section format exports only the coordinates recorded by the cross-section
			// measurement function, sorted with ComparisonByCoordID; other formats use
			// APACoordState's filtered list.
			if (exportFormat == ExportFormat.SIMA_CoordXSecMeasure)
			{
				List<DbCoordinate> coordinateList = DbCoordinate.SearchDbByRecordedFunction(dataCenter.DBConnection, RecordedFunction.XSecCoordMeasure);

				if (coordinateList != null)
				{
					coordinateList.Sort(ComparisonByCoordID);
					return coordinateList;
				}
			}
			else
			{
				return APACoordState.GetCoordinateList(dataCenter, filter);
			}

			// Also reached when the cross-section search returns null.
			return null;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///A01ブロック座標文字列リスト取得
		///</summary>
		///<param name="coordinateList">座標データリスト</param>
		///<param name="stringList">出力文字列データリスト</param>
		//------------------------------------------------------------------------------------------------
		internal static bool GetA01BlockStringList(List<DbCoordinate> coordinateList, ref List<string> stringList)
		{
			if (coordinateList != null && stringList != null)
			{
				// The running SIMA point number starts at 1 and counts only the written points, so
				// a null entry leaves no gap.
				int pointNo = 1;
				for (int i = 0; i < coordinateList.Count; i++)
				{
					DbCoordinate coordinate = Util.Find(coordinateList, i);
					if (coordinate != null)
					{
						string productionBlock = string.Empty;

						// 点名テスト
						productionBlock = GetA01BlockString(coordinate, pointNo);
						// When the first attempt is too long, the name is shortened and the line
						// rebuilt once.
						if (CheckPacketSizeToName(productionBlock, ref coordinate))
						{
							productionBlock = GetA01BlockString(coordinate, pointNo);
						}

						stringList.Add(AddCRLF(productionBlock));
						pointNo++;
					}
				}

				// Returns false only when either list is null.
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///A01ブロック文字列取得
		///</summary>
		///<param name="coordinate">座標データリスト</param>
		///<param name="pointNo">点番号</param>
		///<returns>データ</returns>
		//------------------------------------------------------------------------------------------------
		private static string GetA01BlockString(DbCoordinate coordinate, int pointNo)
		{
			if (coordinate != null)
			{
				string pointName = coordinate.PointCtrl.PointName;
				Distance x = coordinate.CoordValue.N;
				Distance y = coordinate.CoordValue.E;
				Distance z = coordinate.CoordValue.Z;

				// The point number is right-aligned in five characters, so 7 gives "A01,
				// 7,...". The name follows, then N, E and Z in the SIMA x, y and z positions.
				return string.Format("A01,{0,5},{1:s},{2:s},{3:s},{4:s}",
				pointNo, pointName, ToStringCoordOutput(x), ToStringCoordOutput(y), ToStringCoordOutput(z));
			}

			return string.Empty;
		}

		//------------------------------------------------------------------------------------------------
		/// <summary>
		/// 点名文字数確認（点番号⇒点名変換時）
		/// </summary>
		/// <param name="block">ブロック文字列</param>
		/// <param name="coordinate">座標データリスト</param>
		/// <returns>true=点名短縮化/false=なし</returns>
		//------------------------------------------------------------------------------------------------
		private static bool CheckPacketSizeToName(string block, ref DbCoordinate coordinate)
		{
			if (coordinate != null)
			{
				// A positive result is used as the count of characters to cut from the name.
				int nCheckSize = CheckPacketSize(block);
				if (nCheckSize > 0)
				{
					// point name short
					string name = coordinate.PointCtrl.PointName;
					// Cuts that many characters from the end of the name; a count of 3, for
					// example, turns "POINT1234" into "POINT1". The change is made on the
					// coordinate object itself.
					coordinate.PointCtrl.PointName = name.Remove((name.Length - nCheckSize), nCheckSize);

					return true;
				}
			}

			return false;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///SIMA座標　点名取得
		///</summary>
		///<param name="strLine">データ</param>
		///<param name="param">データ交換パラメータ</param>
		///<returns>点名/点番号</returns>
		//------------------------------------------------------------------------------------------------
		public override string GetPointName(string strLine, DataExchangeParam param)
		{
			if (!string.IsNullOrEmpty(strLine) && param != null) 
			{
				// A99 is accepted too, so the end record also gets a point name, which is empty
				// since it has no fields.
				string restr_50 =
						 @"^(?:\s*(?<kind>A01)\s*,(?<no>[^,]*),(?<name>[^,]*),(?<x>[^,]*),(?<y>[^,]*),(?<z>[^,]*))"
						+ @"|^(?:\s*(?<kind>A99))"
						;

				// インポートするフォーマットが座標か
				Regex regex = new Regex(restr_50);
				Match match = regex.Match(strLine);

				if (match.Success)
				{
					string str = string.Empty;

					// Uses the same setting as the import, so error entries are named the way the
					// point would have been.
					if (param.Settings.SIMA_IsPointNoToPointName)
					{
						// 属性座標
						str = match.Groups["no"].Value;
					}
					else
					{
						// 属性点名
						str = match.Groups["name"].Value;
					}

					// 前後のスペース削除
					str = str.Trim();
					// Trimmed here, unlike the private GetPointName, so error labels have no
					// surrounding spaces.
					return str;
				}
			}

			// Lines that are neither A01 nor A99 get an empty point name.
			return string.Empty;
		}
	}
}
