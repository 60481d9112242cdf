/*
 * Stores, edits and deletes cross-section coordinate measurement points, each a record holding a
 * note and a link to one TS or one GNSS raw observation, which in turn links to a point-name
 * record and usually to a coordinate. The add and delete paths each run inside one transaction on
 * instance.DBConnection. On failure they roll back, let a DCException through and turn anything
 * else into a DCException. The edit path compares each field with what is stored and writes only
 * what differs. After a change it refreshes the DataCenter global lists so that in-memory copies
 * match the database.
 */
using System;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 断面座標観測点のコントロールクラス
	/// </summary>
	public class XSecCoordMeasureControl {
		/// <summary>
		/// DB中の断面座標観測点に座標観測した値を上書きする。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="coordinate">座標観測した測点の座標値</param>
		/// <param name="tsRawData">トータルステーションの観測値</param>
		/// <param name="note">備考</param>
		public static void OverwriteToDB_XSecCoordMeasurePnt(DataCenter instance, SurveyCoordinate coordinate, TSRawData tsRawData, String note)
		{
			// Every write below shares this transaction, so the raw data, the measure point and
			// the coordinate are committed together or not at all.
			try
			{
				instance.DBConnection.BeginTransaction();

				// 対応する測点が存在するか検索（追加するパターン）
				DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = DbXSecCoordMeasurePnt.SearchDbByCoordID(instance.DBConnection, coordinate.CoordID);
				DbCoordinate dbCoordinate;
				// A null result means no measure point is linked to this coordinate yet, so a new
				// raw row and measure point are created; otherwise the existing ones are edited.
				if (dbXSecCoordMeasurePnt == null) {	// なければ追加
					// The add path needs a coordinate that is already stored, because its point
					// record supplies the PointID below.
					if (coordinate.CoordID == 0) {
						throw new DCException (DCException.IDType.ErrorUpdateToDB);
					}

					tsRawData.CoordID = coordinate.CoordID;
					dbCoordinate = DbCoordinate.SearchDB (instance.DBConnection, coordinate.CoordID);
					// The new raw row reuses the point-name record of the stored coordinate
					// instead of getting its own.
					tsRawData.PointID = dbCoordinate.PointCtrl.PointID;
					RawDataControl.AddToDB_TSRawData(instance, tsRawData);
					// This runs after AddToDB_TSRawData, so the link uses the RawID that tsRawData
					// holds once it has been added.
					AddToDB_XSecCoordMsrPnt (instance, note, tsRawData.RawID, null);
				}
				else {	// あれば、上書き（編集するパターン）
					// 備考が違ったら、備考を更新
					if(dbXSecCoordMeasurePnt.Note != note)
					{
						// The note row is written only when the text differs, so an unchanged note
						// causes no write.
						dbXSecCoordMeasurePnt.Note = note;
						dbXSecCoordMeasurePnt.UpdateToDB(instance.DBConnection);
					}
					// TSRawDataに書いてあるはずのIDでDBから取得
					DbTSRawData dbTSRawData = DbTSRawData.SearchDB(instance.DBConnection, dbXSecCoordMeasurePnt.TSRawID.Value);
					// A measure point whose TS raw row cannot be found aborts the whole update and
					// rolls back.
					if (dbTSRawData == null) { 		// なければエラー
						throw new DCException (DCException.IDType.ErrorUpdateToDB);
					}
					// あれば、CoordIDはDCに保存しておかないといけないので、DCのTSRawDataにCoordIDと、PointIDを保存
					tsRawData.CoordID = dbTSRawData.CoordID.Value;
					tsRawData.PointID = dbTSRawData.PointID;
					RawDataControl.ConvertDcToDb (tsRawData, dbTSRawData);
					dbTSRawData.UpdateToDB(instance.DBConnection);
				}

				// 座標の更新
				CoordinateControl.UpdateToDB_Coordinate(instance, coordinate);

				// Commit comes after the coordinate update, so the coordinate and the raw data
				// change together.
				instance.DBConnection.CommitTransaction();
			}
			catch(DCException dcEx)
			{
				// A DCException keeps its original type after the rollback; any other exception
				// becomes ErrorUpdateToDB.
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorUpdateToDB);
			}
		}

		/// <summary>
		/// 断面座標観測点をDBにupdateを行う。
		/// ポイント名、反射鏡高、コード、備考を各点のDBにupdateする
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="id">断面座標観測点のDB上でのID</param>
		/// <param name="pointName">測点のポイント名</param>
		/// <param name="code">測点のコード情報</param>
		/// <param name="ht">追加する対象の反射鏡高</param>
		/// <param name="note">追加する対象の備考</param>
		/// <returns>変更されたかを示す：真理値型</returns>
		public static Boolean UpdateToDB_XSecCoordMeasurePnt(DataCenter instance, int id, String pointName, Distance ht, String code, String note)
		{
			// Height, point name with code, and note are each checked and written by their own
			// helper. No transaction is opened here, so each helper's writes stand alone.
			Boolean isUpdated = false;

			// 断面座標観測点(DbXSecCoordMeasurePnt)データを取得する。
			string str;
			DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = GetDbXSecCoordMeasurePnt(instance, id,out str);
			// dbXSecCoordMeasurePnt.TSRawIDを使って、Wrapper.TSRawDataを取得する
			DbTSRawData dbTSRowData = GetDbTSRawData(instance, dbXSecCoordMeasurePnt);

			// TSデータ
			if (UpdateToDB_TSRawData(instance, dbTSRowData, ht))
			{
				isUpdated = true;
			}

			// ポイント名
			if (UpdateToDB_PointName(instance, dbTSRowData, pointName, code))
			{
				isUpdated = true;
			}

			// 備考
			if (UpdateToDB_Note(instance, dbXSecCoordMeasurePnt, note))
			{
				isUpdated = true;
			}

			// 更新があったら
			if (isUpdated)
			{
				// 座標値や、Raw値が変わっていたら。元の高さから変更があったら。
				StationControl.SetGlobalListXSec(instance);
			}


			// Returns true if at least one of height, name, code or note changed. In that case the
			// cross-section global list has been rebuilt.
			return isUpdated;
		}

		/// <summary>
		/// DB中の断面座標観測点の元となっているTSRawDataがあった場合、
		/// そのTSRawDataのデータをDBにupdateを行う。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="tsRawData">DB中の断面座標観測点の元となっているトータルステーションの観測値データ</param>
		/// <param name="ht">更新する対象の反射鏡高</param>
		/// <returns>変更されたかを示す：真理値型</returns>
		public static Boolean UpdateToDB_TSRawData(DataCenter instance, DbTSRawData tsRawData, Distance ht)
		{
			// 反射鏡高が同じだったら、更新しない
			if (RoundCalc.Compare(tsRawData.Ht, ht) == 0)
			{
				// RoundCalc.Compare returning 0 means the heights count as equal after rounding,
				// so nothing is written and false is returned.
				return false;
			}

			// 反射鏡高が更新したら、DBで座標値も変わっているはず
			// DBにある、鏡高と座標値の差を計算
			// 現在のDBから該当点を探して、座標値を取得

			if (tsRawData.CoordID.HasValue)
			{
				// The stored coordinate was computed with the old reflector height, so its
				// elevation has to move by the height difference.
				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, tsRawData.CoordID.Value);

				// A coordinate without Z keeps its values; only the raw height is updated below.
				if (dbCoordinate.CoordValue.Z.HasValue)
				{
					// 差異を計算
					Distance diffHt = ht - tsRawData.Ht;
					// 鏡高の差異分をHに反映、NとEは変化無し
					Coordinate newCoordinateValue = new Coordinate((double)dbCoordinate.CoordValue.N, (double)dbCoordinate.CoordValue.E, (double)(dbCoordinate.CoordValue.Z.Value - diffHt));

					// 再計算は座標値を上書きするだけなので、現在の器械点位置とは無関係に常に実行します。他の更新関数とは別物。
					dbCoordinate.CoordValue = newCoordinateValue;
					dbCoordinate.UpdateToDB(instance.DBConnection);

					// Keeps the in-memory coordinate list in step with the row just written.
					CoordinateControl.UpdateGlobalList(instance, dbCoordinate);
				}
			}

			// Ht is overwritten only after the difference has been computed from the old value;
			// swapping these steps would make the difference zero.
			tsRawData.Ht = ht;
			tsRawData.UpdateToDB(instance.DBConnection);

			return true;
		}

		/// <summary>
		/// DB中の断面座標観測点の元となっているTSRawDataがあった場合、
		/// そのTSRawDataの持つPointNameControlのデータをDBにupdateを行う。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="tsRawData">DB中の断面座標観測点の元となっているトータルステーションの観測値データ</param>
		/// <param name="pointName">追加する対象のポイント名</param>
		/// <param name="code">追加する対象のコード</param>
		/// <returns>変更されたかを示す：真理値型</returns>
		internal static Boolean UpdateToDB_PointName(DataCenter instance, DbTSRawData tsRawData, String pointName, String code)
		{
			// Returns true only when the point name or the feature code differs from the stored
			// point-name record.
			Boolean isUpdated = false;

			DbPointNameControl dbPointNameControl = DbPointNameControl.SearchDB(instance.DBConnection, tsRawData.PointID);
			// C# string != compares values, so null and an empty string count as different and
			// cause a write.
			if (pointName != dbPointNameControl.PointName || code != dbPointNameControl.FCode)
			{
				dbPointNameControl.PointName = pointName;
				dbPointNameControl.FCode = code;
				dbPointNameControl.UpdateToDB(instance.DBConnection);

				// ポイント名を変えたとき、座標が登録されていれば、それも更新
				DbCoordinate dbCoordinate = tsRawData.CoordID.HasValue ? DbCoordinate.SearchDB(instance.DBConnection, tsRawData.CoordID.Value) : null;
				if (dbCoordinate != null)
				{
					// Only the in-memory PointCtrl of the coordinate is set here; the point-name
					// row was already written above, and this copy is what the global list refresh
					// picks up.
					dbCoordinate.PointCtrl.PointName = pointName;
					dbCoordinate.PointCtrl.FCode = code;
					CoordinateControl.UpdateGlobalList(instance, dbCoordinate);
				}

				isUpdated = true;
			}

			return isUpdated;
		}

		/// <summary>
		/// DB中の断面座標観測点上の備考欄の値をDBにupdateを行う。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="xsecCdMsrPnt">DB中の断面座標観測点</param>
		/// <param name="note">更新する対象の備考</param>
		/// <returns>変更されたかを示す：真理値型</returns>
		private static Boolean UpdateToDB_Note(DataCenter instance, DbXSecCoordMeasurePnt xsecCdMsrPnt, String note)
		{
			// Returns true and writes the note only when it differs from the stored one.
			Boolean isUpdated = false;

			if (note != xsecCdMsrPnt.Note)
			{
				xsecCdMsrPnt.Note = note;
				xsecCdMsrPnt.UpdateToDB(instance.DBConnection);

				isUpdated = true;
			}

			return isUpdated;
		}

		/// <summary>
		/// 測点の座標観測したデータをDBに保存し、登録された座標のIDを得る。
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="coordinate"></param>
		/// <param name="rawData">観測値</param>
		/// <param name="note">備考</param>
		/// <param name="coordID">登録された座標のIDを引数から参照して渡す。</param>
		public static void AddToDB_NewCoordData(DataCenter instance, SurveyCoordinate coordinate, BaseRawData rawData, String note, ref int coordID)
		{
			// Dispatches on the runtime type of rawData. If it is neither TSRawData nor
			// GNSSRawData, or is null, nothing is stored and coordID keeps the caller's value.
			TSRawData tsRawData = rawData as TSRawData;
			if(tsRawData != null)
			{
				AddToDB_NewCoordDataTS(instance, coordinate, tsRawData, note, ref coordID);
			}
			GNSSRawData gnssRawData = rawData as GNSSRawData;
			if(gnssRawData != null)
			{
				AddToDB_NewCoordDataGNSS(instance, coordinate, gnssRawData, note, ref coordID);
			}
		}

		/// <summary>
		/// 測点の座標観測したデータをDBに保存する。
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="coordinate"></param>
		/// <param name="tsRawData">観測値</param>
		/// <param name="note">備考</param>
		private static void AddToDB_NewCoordDataTS(DataCenter instance, SurveyCoordinate coordinate, TSRawData tsRawData, String note, ref int coordID)
		{
			try
			{
				instance.DBConnection.BeginTransaction();

				//測点の座標を計算値として登録する。
				coordinate.Type = 640;
				coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XSecCoordMeasure;
				coordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;

				// 座標値をDBに登録
				CoordinateControl.AddToDB_Coordinate(instance, coordinate);
				// The ID is read after AddToDB_Coordinate, which supplies coordinate.CoordID, and
				// is handed back to the caller through ref.
				coordID = coordinate.CoordID;

				// 観測値に座標とポイント名のIDを設定してDBに登録する。
				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
				// The raw row takes the PointID of the stored coordinate's point record when there
				// is one; otherwise it keeps the PointID it already has.
				if (dbCoordinate != null && dbCoordinate.PointCtrl != null) {
					tsRawData.PointID = dbCoordinate.PointCtrl.PointID;
				}
				tsRawData.CoordID = coordinate.CoordID;
				RawDataControl.AddToDB_TSRawData (instance, tsRawData);
				// This TS measure point carries no GNSS link.
				AddToDB_XSecCoordMsrPnt(instance, note, tsRawData.RawID, null);

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException dcEx)
			{
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// DB中の断面座標観測点を作成する。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="note">備考</param>
		/// <param name="tsRawID">紐付けするTSRawDataのRawID</param>
		/// <param name="gnssRawID">紐付けするGNSSRawDataのRawID</param>
		private static void AddToDB_XSecCoordMsrPnt(DataCenter instance, String note, int? tsRawID, int? gnssRawID)
		{
			// Callers in this file always pass exactly one of tsRawID and gnssRawID, with the
			// other one null.
			DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = new DbXSecCoordMeasurePnt()
			{
				Note = note,
				TSRawID = tsRawID,
				GPSRawID = gnssRawID
			};

			// The new record gets no coordinate reference of its own; the coordinate is reached
			// through the linked raw row.
			dbXSecCoordMeasurePnt.AddToDB(instance.DBConnection);
		}

		/// <summary>
		/// 測点の座標観測したデータをDBに保存する。
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="coordinate"></param>
		/// <param name="gnssRawData">観測値</param>
		/// <param name="note">備考</param>
		private static void AddToDB_NewCoordDataGNSS(DataCenter instance, SurveyCoordinate coordinate, GNSSRawData gnssRawData, String note, ref int coordID)
		{
			// Follows the same steps as the TS variant, but marks the coordinate as coming from
			// GNSS and stores GNSS raw data.
			try
			{
				instance.DBConnection.BeginTransaction();

				//測点の座標を計算値として登録する。
				coordinate.Type = 640;
				coordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.XSecCoordMeasure;
				coordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;

				// 座標値をDBに登録
				CoordinateControl.AddToDB_Coordinate(instance, coordinate);
				coordID = coordinate.CoordID;

				// 観測値に座標とポイント名のIDを設定してDBに登録する。
				DbCoordinate dbCoordinate = DbCoordinate.SearchDB(instance.DBConnection, coordinate.CoordID);
				if (dbCoordinate != null && dbCoordinate.PointCtrl != null)
				{
					gnssRawData.PointID = dbCoordinate.PointCtrl.PointID;
				}
				gnssRawData.CoordID = coordinate.CoordID;
				// gnssRawData is passed by ref, so the RawID read on the next line comes from
				// whatever object the call leaves in the variable.
				RawDataControl.AddToDB_GNSSRawData(instance, ref gnssRawData);
				// This GNSS measure point carries no TS link.
				AddToDB_XSecCoordMsrPnt(instance, note, null, gnssRawData.RawID);

				instance.DBConnection.CommitTransaction();
			}
			catch (DCException dcEx)
			{
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// RawData及びXsecCoordMeasurePnt(断面計算中用Raw観測データ)を保存する
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="rawData">観測値</param>
		/// <param name="note">備考</param>
		public static void AddToDB_NewRawData(DataCenter instance, BaseRawData rawData, string note)
		{
			// Same type dispatch as AddToDB_NewCoordData, but no coordinate is created; only the
			// raw data and its measure point are stored.
			TSRawData tsRawData = rawData as TSRawData;
			if(tsRawData != null)
			{
				AddToDB_NewRawDataTS(instance, tsRawData, note);
			}
			GNSSRawData gnssRawData = rawData as GNSSRawData;
			if(gnssRawData != null)
			{
				AddToDB_NewRawDataGNSS(instance, gnssRawData, note);
			}
		}

		/// <summary>
		/// TsRawData及びXsecCoordMeasurePnt(断面計算中用Raw観測データ)を保存する
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="tsRawData">TS観測値</param>
		/// <param name="note">備考</param>
		private static void AddToDB_NewRawDataTS(DataCenter instance, TSRawData tsRawData, String note)
		{
			try
			{
				// The point-name record is created first, then the raw row that refers to it, and
				// last the measure point that refers to the raw row. Each step needs the ID made
				// by the step before it.
				instance.DBConnection.BeginTransaction();
			
				// PointNameControlを作成
				RawDataControl.AddToDB_PointName(instance, tsRawData);
			
				// TSRawダータを保存
				RawDataControl.AddToDB_TSRawData(instance, tsRawData);
			
				// XSecCoordMeasurePntを保存
				AddToDB_XSecCoordMsrPnt(instance, note, tsRawData.RawID, null);
			
				instance.DBConnection.CommitTransaction();
			}
			catch(DCException dcEx)
			{
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}

		/// <summary>
		/// GNSSRawData及びXsecCoordMeasurePnt(断面計算中用Raw観測データ)を保存する
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="gnssRawData">GNSS観測値</param>
		/// <param name="note">備考</param>
		private static void AddToDB_NewRawDataGNSS(DataCenter instance, GNSSRawData gnssRawData, String note)
		{
			try
			{
				// Follows the same order as the TS variant: point name, then GNSS raw data, then
				// the measure point, all in one transaction.
				instance.DBConnection.BeginTransaction();

				// PointNameControlを作成
				RawDataControl.AddToDB_PointName(instance, ref gnssRawData);

				// GNSSRawDataを保存
				RawDataControl.AddToDB_GNSSRawData(instance, ref gnssRawData);

				// XSecCoordMeasurePntを保存
				AddToDB_XSecCoordMsrPnt(instance, note, null, gnssRawData.RawID);

				instance.DBConnection.CommitTransaction();
			}
			catch(DCException dcEx)
			{
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorAddToDB);
			}
		}
		
		

		/// <summary>
		/// DB中の断面座標観測点を元に、観測値を取得する。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="id">断面座標観測点のDB上でのID</param>
		/// <param name="note">格納する対象の備考</param>
		/// <returns>観測値のDCインスタンス</returns>
		public static TSRawData GetRawData(DataCenter instance, int id, out String note)
		{
			// 断面座標観測点(DbXSecCoordMeasurePnt)データを取得する。
			DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = GetDbXSecCoordMeasurePnt(instance, id, out note);
			// dbXSecCoordMeasurePnt.TSRawIDを使って、Wrapper.TSRawDataを取得する
			DbTSRawData dbTSRowData = GetDbTSRawData(instance, dbXSecCoordMeasurePnt);

			// DC.TSRawDataに変換する。
			TSRawData tsRowData = RawDataControl.ConvertToDc(instance, dbTSRowData);

			// コードを取得して設定する。
			DbPointNameControl dbPointNameControl = DbPointNameControl.SearchDB(instance.DBConnection, dbTSRowData.PointID);
			// The point code is filled in only when a point-name record exists for the raw row's
			// PointID.
			if (dbPointNameControl != null)
			{
				tsRowData.PointCode = dbPointNameControl.FCode;
			}

			// Returns the TS observation converted to its DataCenter form. The stored note reaches
			// the caller through the out parameter.
			return tsRowData;
		}

		/// <summary>
		/// DB中の断面座標観測点とその備考を取得する。
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="id">断面座標観測点のDB上でのID</param>
		/// <param name="note">格納する対象の備考</param>
		/// <returns>断面座標観測点のDBインスタンス</returns>
		private static DbXSecCoordMeasurePnt GetDbXSecCoordMeasurePnt(DataCenter instance, int id, out String note)
		{
			// When no record has this ID, note is set to String.Empty and null is returned.
			DbXSecCoordMeasurePnt dbXSecCoordMeasurePnt = DbXSecCoordMeasurePnt.SearchDB(instance.DBConnection, id);
			if (dbXSecCoordMeasurePnt == null) {
				note = String.Empty;
				return null;
			}

			note = dbXSecCoordMeasurePnt.Note;

			return dbXSecCoordMeasurePnt;
		}

		private static DbTSRawData GetDbTSRawData(DataCenter instance, DbXSecCoordMeasurePnt xsecCdMsrPnt)
		{
			// Looks up the raw row by the TS link, reading TSRawID.Value without a null check.
			return DbTSRawData.SearchDB(instance.DBConnection, xsecCdMsrPnt.TSRawID.Value);
		}

		/// <summary>
		/// 断面座標観測点中の、座標観測した測点を削除する
		/// </summary>
		/// <param name="instance">外部クラスのインスタンスを渡す。</param>
		/// <param name="xsecCdMsrPntID">削除する断面座標観測点のID(内部ID)</param>
		public static void Delete_XSecCoordMeasurePnt(DataCenter instance, int xsecCdMsrPntID)
		{
			try
			{
				// Removes the measure point, its raw observation and that observation's coordinate
				// in one transaction.
				instance.DBConnection.BeginTransaction();
			
				DbXSecCoordMeasurePnt xsecCdMsrPnt = DbXSecCoordMeasurePnt.SearchDB(instance.DBConnection, xsecCdMsrPntID);
				// The record is deleted from the database first, but its TSRawID and GPSRawID are
				// still read from this in-memory object below.
				xsecCdMsrPnt.DeleteFromDB(instance.DBConnection);

				int? tsRawID = xsecCdMsrPnt.TSRawID;
				if (tsRawID.HasValue) {
					DbTSRawData tsRawData = DbTSRawData.SearchDB (instance.DBConnection, tsRawID.Value);
					if (tsRawData != null) {
						int? coordID = tsRawData.CoordID;
						if (coordID.HasValue) {
							// The coordinate leaves the in-memory global list before its row is
							// deleted, so the list never holds a coordinate that is no longer
							// stored.
							CoordinateControl.RemoveFromGlobalList (instance, coordID.Value);
							DbCoordinate.DeleteFromDB (instance.DBConnection, coordID.Value);
						}
						// Raw data from the current station is deleted with delEmptyStation false.
						// Data from any other station uses the overload that takes true.
						if (tsRawData.StationID == instance.CurrentStation.StationID) {
							tsRawData.DeleteFromDB (instance.DBConnection, false);
						} else {
							tsRawData.DeleteFromDB (instance.DBConnection,true);
						}
					}
				}

				int? gnssRawID = xsecCdMsrPnt.GPSRawID;
				if (gnssRawID.HasValue) {
					DbGPSRawData gnssRawData = DbGPSRawData.SearchDB (instance.DBConnection, gnssRawID.Value);
					if (gnssRawData != null) {
						int? coordID = gnssRawData.CoordID;
						if (coordID.HasValue) {
							CoordinateControl.RemoveFromGlobalList (instance, coordID.Value);
							DbCoordinate.DeleteFromDB (instance.DBConnection, coordID.Value);
						}
						// A GNSS raw row is deleted with no station check, unlike the TS branch
						// above.
						gnssRawData.DeleteFromDB (instance.DBConnection);
					}

				}


				instance.DBConnection.CommitTransaction();
			}
			catch(DCException dcEx)
			{
				// After rollback a DCException keeps its type; any other exception becomes
				// ErrorDeleteToDB.
				instance.DBConnection.RollBackTransaction();
				throw dcEx;
			}
			catch
			{
				instance.DBConnection.RollBackTransaction();
				throw new DCException(DCException.IDType.ErrorDeleteToDB);
			}
		}
	}
}
