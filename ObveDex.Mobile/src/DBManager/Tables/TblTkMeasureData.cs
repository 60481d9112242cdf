/*
 * Maps one row of the TkMeasureData table to an object and wraps the shared table helpers of
 * BaseTables for it. Every property setter raises Modified only when the new value differs, while
 * loading and key assignment write the fields directly. The static methods each build a throwaway
 * instance only to reach the generic base helpers, which are bound to the table name and the
 * MsrPntID key column. One column set is repeated in the INSERT and UPDATE texts,
 * OnSetupParameters, OnSetupDatas, OnReadFromDB and GetCreateTable, and all of them must change
 * together. MsrPntID is left out of inserts, and OnSetupLastIndentity later writes the identity
 * value into the inserted object.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ObveDex.Mobile.DBManager.Tables
{
	/// <summary>
	/// 計測点情報テーブル
	/// </summary>
	internal class TblTkMeasureData : BaseTables
	{
		/// <summary>
		/// 計測点ID(内部管理)
		/// </summary>
		private int  msrPntIDField;

		/// <summary>
		/// 計測点情報
		/// </summary>
		private int  dirPntIDField;

		/// <summary>
		/// 追加計測回数
		/// </summary>
		private int  tsuikaiNumberField;

		/// <summary>
		/// 正反フラグ
		/// </summary>
		private bool  face2Field;

		/// <summary>
		/// 計測データ有効
		/// </summary>
		private bool  validDataField;

		/// <summary>
		/// 再
		/// </summary>
		private bool  retryDataField;

		/// <summary>
		/// 入力種別
		/// </summary>
		private TkInputCode  inputCodeField;

		/// <summary>
		/// 視準計測値
		/// </summary>
		private Common.Angle  hAField;

		/// <summary>
		/// Second sight value, paired with hAField; it is stored in the VA Double column through
		/// SetAngle and GetAngle and starts as Angle.DataEmpty.
		/// </summary>
		private Common.Angle  vAField;

		/// <summary>
		/// 距離計測値１
		/// </summary>
		private Common.Distance  sD1Field;

		/// <summary>
		/// Second distance value, paired with sD1Field; it is stored in the SD2 Double column and
		/// starts as Distance.DataEmpty.
		/// </summary>
		private Common.Distance  sD2Field;

		/// <summary>
		///器械高
		/// </summary>
		private Common.Distance  htField;

		/// <summary>
		///プリズム補正
		/// </summary>
		private Common.Distance  prismConstField;

		/// <summary>
		/// 計測日
		/// </summary>
		private DateTime  msrDateField;

		/// <summary>
		/// 計測角精度
		/// </summary>
		private int  accuracyField;

		/// <summary>
		/// 目標物種類
		/// </summary>
		private int  targetTypeField;

		/// <summary>
		/// 点検種別
		/// </summary>
		private TkSurveyType  surveyTypeField;

		/// <summary>
		/// 再
		/// </summary>
		private bool?  retryAllField;

		/// <summary>
		/// 計測点ID(内部管理)
		/// </summary>
		public int  MsrPntID
		{
			get { return msrPntIDField; }
			// The setter is internal. OnReadFromDB and OnSetupLastIndentity also set the key by
			// writing msrPntIDField directly, so those assignments never touch Modified.
			internal set
			{
				// Same pattern for every property below: assigning the value already held leaves
				// Modified as it was, and only a real change sets it to true.
				if (msrPntIDField != value)
				{
					msrPntIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 計測点情報
		/// </summary>
		public int  DirPntID
		{
			get { return dirPntIDField; }
			set
			{
				if (dirPntIDField != value)
				{
					dirPntIDField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 追加計測回数
		/// </summary>
		public int  TsuikaiNumber
		{
			get { return tsuikaiNumberField; }
			set
			{
				if (tsuikaiNumberField != value)
				{
					tsuikaiNumberField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 正反フラグ
		/// </summary>
		public bool  Face2
		{
			get { return face2Field; }
			set
			{
				if (face2Field != value)
				{
					face2Field = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 計測データ有効
		/// </summary>
		public bool  ValidData
		{
			get { return validDataField; }
			set
			{
				if (validDataField != value)
				{
					validDataField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 再
		/// </summary>
		public bool  RetryData
		{
			get { return retryDataField; }
			set
			{
				if (retryDataField != value)
				{
					retryDataField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 入力種別
		/// </summary>
		public TkInputCode  InputCode
		{
			get { return inputCodeField; }
			set
			{
				if (inputCodeField != value)
				{
					inputCodeField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 視準計測値
		/// </summary>
		public Common.Angle  HA
		{
			get { return hAField; }
			set
			{
				if (hAField != value)
				{
					hAField = value;
					Modified = true;
				}
			}
		}

		public Common.Angle  VA
		{
			get { return vAField; }
			set
			{
				if (vAField != value)
				{
					vAField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 距離計測値１
		/// </summary>
		public Common.Distance  SD1
		{
			get { return sD1Field; }
			set
			{
				if (sD1Field != value)
				{
					sD1Field = value;
					Modified = true;
				}
			}
		}

		public Common.Distance  SD2
		{
			get { return sD2Field; }
			set
			{
				if (sD2Field != value)
				{
					sD2Field = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		///器械高
		/// </summary>
		public Common.Distance  Ht
		{
			get { return htField; }
			set
			{
				if (htField != value)
				{
					htField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		///プリズム補正
		/// </summary>
		public Common.Distance  PrismConst
		{
			get { return prismConstField; }
			set
			{
				if (prismConstField != value)
				{
					prismConstField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 計測日
		/// </summary>
		public DateTime  MsrDate
		{
			get { return msrDateField; }
			set
			{
				if (msrDateField != value)
				{
					msrDateField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 計測角精度
		/// </summary>
		public int  Accuracy
		{
			get { return accuracyField; }
			set
			{
				if (accuracyField != value)
				{
					accuracyField = value;
					Modified = true;
				}
			}
		}


		/// <summary>
		/// 目標物種類
		/// </summary>
		public int  TargetType
		{
			get { return targetTypeField; }
			set
			{
				if (targetTypeField != value)
				{
					targetTypeField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 点検種別
		/// </summary>
		public TkSurveyType  SurveyType
		{
			get { return surveyTypeField; }
			set
			{
				if (surveyTypeField != value)
				{
					surveyTypeField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// 再
		/// </summary>
		public bool?  RetryAll
		{
			get { return retryAllField; }
			set
			{
				// This uses the lifted comparison on bool?, so a change from null to false, or
				// from false to null, counts as a change and sets Modified.
				if (retryAllField != value)
				{
					retryAllField = value;
					Modified = true;
				}
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TblTkMeasureData()
			: base("TkMeasureData", "MsrPntID")
		{
			// A fresh instance has key 0, which the instance DeleteFromDB rejects. InputCode
			// starts at TkInputCode.Error, all angles and distances at DataEmpty, MsrDate at
			// DateTime.MinValue, SurveyType at Traverse and RetryAll at null.
			msrPntIDField = 0;
			dirPntIDField = 0;
			tsuikaiNumberField = 0;
			face2Field = false;
			validDataField = false;
			retryDataField = false;
			inputCodeField = TkInputCode.Error;
			hAField = Common.Angle.DataEmpty;
			vAField = Common.Angle.DataEmpty;
			sD1Field = Common.Distance.DataEmpty;
			sD2Field = Common.Distance.DataEmpty;
			htField = Common.Distance.DataEmpty;
			prismConstField = Common.Distance.DataEmpty;
			msrDateField = default(DateTime);
			accuracyField = 0;
			targetTypeField = 0;
			surveyTypeField = TkSurveyType.Traverse;
			retryAllField = null;
		}

		/// <summary>
		/// テーブルの情報を追加
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool AddToDB(DBConnection dbConnection, List<TblTkMeasureData> list)
		{
			// The instance exists only to call the protected base AddToDB. The INSERT names no
			// MsrPntID column, so the database supplies the key.
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Every @name here must be declared by OnSetupParameters and filled by OnSetupDatas
			// with isUpdate false. A column added here but not there leaves an unbound parameter.
			string sql = "INSERT INTO TkMeasureData (DirPntID, TsuikaiNumber, Face2, ValidData, RetryData, InputCode, HA, VA, SD1, SD2, Ht, PrismConst, MsrDate, Accuracy, TargetType, SurveyType, RetryAll) VALUES (@DirPntID, @TsuikaiNumber, @Face2, @ValidData, @RetryData, @InputCode, @HA, @VA, @SD1, @SD2, @Ht, @PrismConst, @MsrDate, @Accuracy, @TargetType, @SurveyType, @RetryAll)";
			return dummy.AddToDB(dbConnection, list, sql);
		}

		/// <summary>
		/// テーブルの情報をコピー
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool CopyToDB(DBConnection dbConnection, List<TblTkMeasureData> list)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Three method groups are passed as callbacks: CalcDiffID, plus the AddToDB and
			// DeleteFromDB names. The delegate types declared by the base CopyToDB decide which
			// overloads of those names are bound.
			return dummy.CopyToDB(dbConnection, list, CalcDiffID, AddToDB, DeleteFromDB);
		}

		/// <summary>
		/// 差分のIDを計算
		/// </summary>
		/// <param name="item"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private static int CalcDiffID(TblTkMeasureData item, int id)
		{
			// Positive when the item's key is above id, zero when equal and negative when below.
			// For example, MsrPntID 12 and id 10 gives 2, and MsrPntID 7 and id 10 gives -3.
			return item.MsrPntID - id;
		}

		/// <summary>
		/// テーブルから単一の情報を取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="msrPntID"></param>
		/// <returns></returns>
		public static TblTkMeasureData ReadFromDB(DBConnection dbConnection, int msrPntID)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Looks up one row by primary key through the base helper. The returned object's
			// fields are filled by OnReadFromDB.
			return dummy.ReadFromDB<TblTkMeasureData>(dbConnection, msrPntID);
		}

		/// <summary>
		///  テーブルから情報のリストを取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public static List<TblTkMeasureData> SearchDB(DBConnection dbConnection)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Passes no filter and uses the ordering clause returned by the base
			// GetOrderCommandUp.
			return dummy.SearchDB<TblTkMeasureData>(dbConnection, null, dummy.GetOrderCommandUp());
		}

		/// <summary>
		/// テーブルから情報のリストを取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="orderCondition"></param>
		/// <returns></returns>
		public static List<TblTkMeasureData> SearchDB(DBConnection dbConnection, string searchCondition, string orderCondition)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Both condition strings go unchanged to the base helper, and either may be null as in
			// the overload above.
			return dummy.SearchDB<TblTkMeasureData>(dbConnection, searchCondition, orderCondition);
		}

		/// <summary>
		/// 数をカウントする
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int Count(DBConnection dbConnection, string searchCondition)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Counts rows matching searchCondition through the base helper on this table.
			return dummy.Count<TblTkMeasureData>(dbConnection, searchCondition);
		}

		/// <summary>
		/// テーブルから情報を削除
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="msrPntID"></param>
		/// <returns></returns>
		public static bool DeleteFromDB(DBConnection dbConnection, int msrPntID)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Deletes by key and returns the base helper's bool. The overload below takes a
			// condition string instead and returns an int.
			return dummy.DeleteFromDB<TblTkMeasureData>(dbConnection, msrPntID);
		}

		/// <summary>
		/// テーブルから情報を削除
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <returns></returns>
		public static int DeleteFromDB(DBConnection dbConnection, string searchCondition)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// Same base name as the key overload, but this one takes a condition string and
			// returns the base helper's int result.
			return dummy.DeleteFromDB<TblTkMeasureData>(dbConnection, searchCondition);
		}

		/// <summary>
		/// プライマリキーのリストを取得
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="searchCondition"></param>
		/// <param name="desc"></param>
		/// <returns></returns>
		public static List<int> GetPrimarykeyList(DBConnection dbConnection, string searchCondition, bool desc)
		{
			TblTkMeasureData dummy = new TblTkMeasureData();
			// desc is passed through to the base helper to choose the order of the returned keys.
			return dummy.GetPrimarykeyList<TblTkMeasureData>(dbConnection, searchCondition, desc);
		}

		/// <summary>
		///  情報を更新する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool UpdateToDB(DBConnection dbConnection)
		{
			// Writes every column for the row with this key, whatever Modified says. @MsrPntID
			// exists only in this statement, which is why the parameter and data setup add it only
			// when isUpdate is true.
			string sqlString = "UPDATE TkMeasureData SET DirPntID = @DirPntID, TsuikaiNumber = @TsuikaiNumber, Face2 = @Face2, ValidData = @ValidData, RetryData = @RetryData, InputCode = @InputCode, HA = @HA, VA = @VA, SD1 = @SD1, SD2 = @SD2, Ht = @Ht, PrismConst = @PrismConst, MsrDate = @MsrDate, Accuracy = @Accuracy, TargetType = @TargetType, SurveyType = @SurveyType, RetryAll = @RetryAll WHERE MsrPntID = @MsrPntID";
			return UpdateToDB(dbConnection, sqlString);
		}

		/// <summary>
		/// テーブルに情報を１つ追加
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool AddToDB(DBConnection dbConnection)
		{
			// A null connection returns false without any database call.
			if (dbConnection != null)
			{
				// The one-element list holds this very object, so anything the base insert writes
				// back into its items lands on this instance, such as the key set in
				// OnSetupLastIndentity.
				List<TblTkMeasureData> list = new List<TblTkMeasureData>(1);
				list.Add(this);
				return AddToDB(dbConnection, list);
			}
			else
				return false;
		}

		/// <summary>
		/// テーブルから自分と同じ情報を削除する
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		public bool DeleteFromDB(DBConnection dbConnection)
		{
			// Needs a connection and a key above 0. A never-saved instance with key 0 returns
			// false without a query.
			if (dbConnection != null && this.msrPntIDField > 0)
			{
				bool ret = DeleteFromDB(dbConnection, this.msrPntIDField);
				// Modified becomes true whether or not the delete succeeded. msrPntIDField keeps
				// its old value.
				Modified = true;
				return ret;
			}
			else
				return false;
		}

		/// <summary>
		/// ReadFromDB,UpdateToDB向けのデータ設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <returns></returns>
		protected override void OnSetupParameters(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate)
		{
			// Declares the key parameter for UPDATE only, because the INSERT text has no
			// @MsrPntID.
			if (isUpdate == true)
				SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrPntID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@DirPntID", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TsuikaiNumber", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Face2", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@ValidData", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RetryData", SqlTool.DBItemType.Bit);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@InputCode", SqlTool.DBItemType.Int);
			// The extra true argument appears on the same six Double columns and on RetryAll as in
			// GetCreateTable, so keep the two lists aligned when adding columns.
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@HA", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@VA", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SD1", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SD2", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Ht", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@PrismConst", SqlTool.DBItemType.Double, true);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@MsrDate", SqlTool.DBItemType.DateTime);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@Accuracy", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@TargetType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@SurveyType", SqlTool.DBItemType.Int);
			SqlTool.SetParameters(dbConnection, ref sqlCommand, "@RetryAll", SqlTool.DBItemType.Bit, true);
		}

		/// <summary>
		/// ReadFromDB,UpdateToDB向けのデータ設定
		/// </summary>
		/// <param name="dbConnection"></param>
		/// <param name="sqlCommand"></param>
		/// <returns></returns>
		protected override void OnSetupDatas<T>(DBConnection dbConnection, ref DbCommand sqlCommand, bool isUpdate, T input)
		{
			// Values are taken from the converted input, not from this. Static callers run this on
			// a throwaway instance while the real row object arrives as input.
			TblTkMeasureData target = TConverter<T, TblTkMeasureData>(input);
			if (isUpdate == true)
				SqlTool.SetObject(sqlCommand, "@MsrPntID", target.msrPntIDField);
			SqlTool.SetObject(sqlCommand, "@DirPntID", target.dirPntIDField);
			SqlTool.SetObject(sqlCommand, "@TsuikaiNumber", target.tsuikaiNumberField);
			SqlTool.SetObject(sqlCommand, "@Face2", target.face2Field);
			SqlTool.SetObject(sqlCommand, "@ValidData", target.validDataField);
			SqlTool.SetObject(sqlCommand, "@RetryData", target.retryDataField);
			SqlTool.SetObject(sqlCommand, "@InputCode", target.inputCodeField);
			// Angles and distances are bound with SetAngle and SetDistance, not SetObject, and
			// OnReadFromDB reads them back with GetAngle and GetDistance.
			SqlTool.SetAngle(sqlCommand, "@HA", target.hAField);
			SqlTool.SetAngle(sqlCommand, "@VA", target.vAField);
			SqlTool.SetDistance(sqlCommand, "@SD1", target.sD1Field);
			SqlTool.SetDistance(sqlCommand, "@SD2", target.sD2Field);
			SqlTool.SetDistance(sqlCommand, "@Ht", target.htField);
			SqlTool.SetDistance(sqlCommand, "@PrismConst", target.prismConstField);
			SqlTool.SetDateTime(sqlCommand, "@MsrDate", target.msrDateField);
			SqlTool.SetObject(sqlCommand, "@Accuracy", target.accuracyField);
			SqlTool.SetObject(sqlCommand, "@TargetType", target.targetTypeField);
			SqlTool.SetObject(sqlCommand, "@SurveyType", target.surveyTypeField);
			// RetryAll is bound as a bool?, so a null value is handed to SetObject as null.
			SqlTool.SetObject(sqlCommand, "@RetryAll", target.retryAllField);
		}

		/// <summary>
		/// DBからの読み込み
		/// </summary>
		/// <param name="reader"></param>
		internal override void OnReadFromDB(DbDataReader reader)
		{
			// Modified is cleared first, and all fields below are written directly without their
			// setters, so a freshly loaded object stays unmodified.
			Modified = false;
			msrPntIDField = SqlTool.GetInt(reader, KeyName, "MsrPntID");
			dirPntIDField = SqlTool.GetInt(reader, KeyName, "DirPntID");
			tsuikaiNumberField = SqlTool.GetInt(reader, KeyName, "TsuikaiNumber");
			face2Field = SqlTool.GetBool(reader, KeyName, "Face2");
			validDataField = SqlTool.GetBool(reader, KeyName, "ValidData");
			retryDataField = SqlTool.GetBool(reader, KeyName, "RetryData");
			// InputCode is read back by casting the stored int, like SurveyType below, so the
			// numeric values of these enums must not change once rows exist.
			inputCodeField = (TkInputCode)SqlTool.GetInt(reader, KeyName, "InputCode");
			hAField = SqlTool.GetAngle(reader, KeyName, "HA");
			vAField = SqlTool.GetAngle(reader, KeyName, "VA");
			sD1Field = SqlTool.GetDistance(reader, KeyName, "SD1");
			sD2Field = SqlTool.GetDistance(reader, KeyName, "SD2");
			htField = SqlTool.GetDistance(reader, KeyName, "Ht");
			prismConstField = SqlTool.GetDistance(reader, KeyName, "PrismConst");
			msrDateField = SqlTool.GetDateTime(reader, KeyName, "MsrDate");
			accuracyField = SqlTool.GetInt(reader, KeyName, "Accuracy");
			targetTypeField = SqlTool.GetInt(reader, KeyName, "TargetType");
			surveyTypeField = (TkSurveyType)SqlTool.GetInt(reader, KeyName, "SurveyType");
			// Only RetryAll uses GetBoolNull, so a stored null comes back as null. Face2,
			// ValidData and RetryData are read with GetBool.
			retryAllField = SqlTool.GetBoolNull(reader, KeyName, "RetryAll");
		}

		/// <summary>
		/// Writes the last identity value into the inserted object passed as input, not into this.
		/// The field is set directly, so the object's Modified flag is left as it was.
		/// </summary>
		protected override void OnSetupLastIndentity<T>(DBConnection dbConnection, T input)
		{
			TblTkMeasureData target = TConverter<T, TblTkMeasureData>(input);
			target.msrPntIDField = GetLastIndentity(dbConnection);
		}

		/// <summary>
		/// テール作成
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal static string GetCreateTable(DBConnection.DataBaseType type)
		{
			// Builds the CREATE TABLE text. Column names and types must match the SQL strings, the
			// parameter setup and the reads above.
			List<SqlCreate> list = new List<SqlCreate>();
			SqlCreate.AddPrimaryKey(ref list, "MsrPntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "DirPntID", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "TsuikaiNumber", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "Face2", SqlTool.DBItemType.Bit);
			SqlCreate.AddItem(ref list, "ValidData", SqlTool.DBItemType.Bit);
			SqlCreate.AddItem(ref list, "RetryData", SqlTool.DBItemType.Bit);
			SqlCreate.AddItem(ref list, "InputCode", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "HA", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "VA", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "SD1", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "SD2", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "Ht", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "PrismConst", SqlTool.DBItemType.Double, true);
			SqlCreate.AddItem(ref list, "MsrDate", SqlTool.DBItemType.DateTime);
			SqlCreate.AddItem(ref list, "Accuracy", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "TargetType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "SurveyType", SqlTool.DBItemType.Int);
			SqlCreate.AddItem(ref list, "RetryAll", SqlTool.DBItemType.Bit, true);
			// Adds a constraint that ties DirPntID to the TkDirectionPoint table.
			SqlCreate.AddConstraint(ref list, "DirPntID", "TkDirectionPoint");
			return SqlCreate.GetCreateTable("TkMeasureData", list);
		}
	}
}
