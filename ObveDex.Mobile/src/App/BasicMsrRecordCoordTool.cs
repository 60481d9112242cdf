/*
 * Computes, edits, saves and logs coordinates for basic-measurement raw data. The raw data and the
 * last built SurveyCoordinate are kept as shared state. CalcCoordinate must run first, because it
 * stores RawData and Coord, which GetCoordinate(string, string, string), AddToDB and
 * AddToDB_NewRawData all read. Saving goes through BasicMeasureControl, then shows the record
 * message, then writes log records. What is logged depends on whether the data is total-station or
 * GNSS and on its offset type.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 基本測量：観測データの保存（座標算出）兼用ハンドラ
	/// </summary>
	class BasicMsrRecordCoordTool
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter"></param>
		public BasicMsrRecordCoordTool(DataCenter dataCenter)
		{
			DataCenter = dataCenter;
		}
		/// <summary>
		/// DataCenter
		/// </summary>
		DataCenter DataCenter { get; set; }
		/// <summary>
		/// 観測座標
		/// </summary>
		public SurveyCoordinate Coord { get; private set; }
		/// <summary>
		/// 観測データ
		/// </summary>
		BaseRawData RawData { get; set; }

		#region //観測データ修正
		/// <summary>
		/// 座標算出
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		public bool CalcCoordinate(BaseRawData rawData)
		{
			// A null rawData returns false and leaves RawData and Coord as they were.
			if (rawData != null)
			{
				this.RawData = rawData;

				SurveyCoordinate surveyCoordinate = new SurveyCoordinate();
				if (CalcCoordinateMain(this.DataCenter, rawData, ref surveyCoordinate))
				{
					DataSource dataSource = GetDataSource(rawData);

					// The computed coordinate is rebuilt so that its data source, recorded
					// function and point type are all set.
					surveyCoordinate = GetCoordinate(
												surveyCoordinate.Coordinate,
												dataSource,
												surveyCoordinate.PointName,
												surveyCoordinate.PointCode,
												surveyCoordinate.Note,
												rawData.PointType
												);
					this.Coord = surveyCoordinate;
					return true;
				}
				else
				{
					// On failure Coord still gets an object carrying only the point name, so later
					// readers of Coord find it non-null.
					this.Coord = new SurveyCoordinate();
					this.Coord.PointName = rawData.PointName;
				}


			}
			return false;
		}
		/// <summary>
		/// 座標算出本体
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="rawData"></param>
		/// <param name="surveyCoordinate"></param>
		/// <returns></returns>
		static bool CalcCoordinateMain(DataCenter dataCenter, BaseRawData rawData, ref SurveyCoordinate surveyCoordinate)
		{
			if (surveyCoordinate == null)
			{
				surveyCoordinate = new SurveyCoordinate();
			}

			// A supplied object is cleared before use, so values from an earlier calculation are
			// not reused.
			surveyCoordinate.Empty();

			if ((dataCenter != null) && (rawData != null))
			{
				Coordinate coordinate = dataCenter.GetTargetCoordinate(rawData, false);
				surveyCoordinate.Coordinate = coordinate;
				surveyCoordinate.PointName = rawData.PointName;

				return true;
			}

			return false;
		}
		/// <summary>
		///点名、コード、メモ修正用
		/// </summary>
		/// <param name="pointName"></param>
		/// <param name="code"></param>
		/// <param name="note"></param>
		/// <returns></returns>
		public SurveyCoordinate GetCoordinate(string pointName, string code, string note)
		{
			// Precondition: CalcCoordinate must already have set RawData and Coord, because both
			// are dereferenced here. The coordinate value is kept; only the name, code and note
			// change, on both the new coordinate and the stored raw data.
			BaseRawData rawData = this.RawData;

			Coordinate coordinate = this.Coord.Coordinate;

			DataSource dataSource = GetDataSource(this.RawData);
			SurveyCoordinate svCoord = GetCoordinate(coordinate, dataSource, pointName, code, note, rawData.PointType);

			SetRawData(pointName, code, ref rawData);
			this.RawData = rawData;
			this.Coord = svCoord;

			return svCoord;
		}
		/// <summary>
		/// 座標生成
		/// </summary>
		/// <param name="coordinate"></param>
		/// <param name="pointName"></param>
		/// <param name="code"></param>
		/// <param name="note"></param>
		/// <returns></returns>
		static SurveyCoordinate GetCoordinate(Coordinate coord, DataSource dataSource, string pointName, string code, string note,int pointType)
		{
			SurveyCoordinate svCoord = new SurveyCoordinate();
			// The DataSource value is cast by its numeric value into SurveyCoordinate's own enum.
			svCoord.DataSource = (SurveyCoordinate.DataSourceT)dataSource;
			// Only pointType 1 gives Normal; for example, 0 or 2 gives TailMark.
			if (pointType != 1)
			{
				svCoord.Type = SurveyCoordinate.CoordinateType.TailMark;
			}
			else
			{
				svCoord.Type = SurveyCoordinate.CoordinateType.Normal;
			}
			svCoord.RecordedFunction = SurveyCoordinate.RecordedFunctionT.BasicMeasure;
			svCoord.Coordinate = coord;
			svCoord.PointName = pointName;
			svCoord.PointCode = code;
			svCoord.Note = note;

			return svCoord;
		}
		/// <summary>
		/// DataSourceを取得
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		static DataSource GetDataSource(BaseRawData rawData)
		{
			// Total-station data and any unrecognized type both map to Measure; only GNSS data
			// maps to Gnss.
			if ( rawData is TSRawData )
			{
				return DataSource.Measure;
			}
			else if ( rawData is GNSSRawData )
			{
				return DataSource.Gnss;
			}
			else
			{
				return DataSource.Measure;
			}
		}
		/// <summary>
		/// 文字列から観測データに点名、コードを設定する
		/// </summary>
		/// <param name="pointName"></param>
		/// <param name="code"></param>
		/// <param name="rawData"></param>
		/// <returns></returns>
		static bool SetRawData(string pointName, string code, ref BaseRawData rawData)
		{
			if (rawData != null)
			{
				rawData.PointName = pointName;
				rawData.PointCode = code;

				return true;
			}

			return false;
		}
		#endregion
		#region
		/// <summary>
		/// 座標保存
		/// </summary>
		/// <returns></returns>
		public bool AddToDB(SurveyCoordinate coordinate, string note, bool mode)
		{
			// The log is written only after the database write reports success.
			if ( AddToDBCoord( this.DataCenter , this.RawData , coordinate , note , mode  ) == true )
			{
				LogRecord( this.DataCenter , this.RawData , coordinate );

				return true;
			}

			return false;
		}
		/// <summary>
		/// 座標保存本体
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="rawData"></param>
		/// <param name="coordinate"></param>
		/// <param name="note"></param>
		/// <param name="mode"></param>
		/// <returns></returns>
		static bool AddToDBCoord( DataCenter dataCenter , BaseRawData rawData , SurveyCoordinate coordinate , string note , bool mode )
		{
			if ((dataCenter != null) && (rawData != null) && (coordinate != null))
			{
				// mode false inserts new coordinate data without assigning it to the station. mode
				// true overwrites the existing basic-measure point instead.
				if (mode == false)
				{
					bool setCoordToStation = false;
					BasicMeasureControl.AddToDB_NewCoordData(dataCenter, coordinate, rawData, note, setCoordToStation);
				}
				else
				{
					BasicMeasureControl.OverwriteToDB_BasicMeasurePnt(dataCenter, coordinate, rawData, note);
				}
				MesBox.ShowRecordMessage();

				return true;
			}

			return false;
		}
		/// <summary>
		/// 　ログ出力
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="rawData"></param>
		/// <param name="coordinate"></param>
		/// <returns></returns>
		static bool LogRecord(DataCenter dataCenter, BaseRawData rawData, SurveyCoordinate coordinate)
		{
			// Returns true whether or not anything was logged.
			if ((dataCenter != null) && (rawData != null) && (dataCenter.LogWriter != null))
			{
				LogRecord lg = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

				TSRawData tsRawData = rawData as TSRawData;
				if ( tsRawData != null )
				{
					// For total-station data whose offset type is not FarPointBase, the offset log
					// is written and then the type on the raw data itself is set to FarPointBase.
					// A later call for the same data therefore takes the else branch and writes
					// the base and coordinate log.
					if ( tsRawData.Offset.OffsetType != (int)BasicMeasureOffsetLogic.OffsetType.FarPointBase )
					{
						if ( OffsetLog( lg , tsRawData ) == true )
						{
							tsRawData.Offset.OffsetType = (int)BasicMeasureOffsetLogic.OffsetType.FarPointBase;
						}
					}
					else
					{
						lg.LogFobsBase( rawData , dataCenter );
						// coordinate is null when the call comes from AddToDB_NewRawDataMain, and
						// CoordinateLog then writes nothing.
						BasicMsrRecordCoordTool.CoordinateLog( dataCenter , coordinate );
					}
				}

				GNSSRawData gnssRawData = rawData as GNSSRawData;
				if ( gnssRawData != null )
				{
					lg.LogFobsBase( gnssRawData , dataCenter );
					BasicMsrRecordCoordTool.CoordinateLog( dataCenter , coordinate );
				}
			}

			return true;
		}
		/// <summary>
		/// CoordinateLog 新規座標
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="coord"></param>
		static void CoordinateLog(DataCenter instance, SurveyCoordinate coord)
		{
			if (instance != null && coord != null)
			{
				LogRecord record = new LogRecord(instance.LogWriter, instance.CurrentStation);
				// An empty origin name is passed for a newly created coordinate.
				string originPntName = string.Empty;

				// LogStart and LogEnd bracket the record, and the coordinate output sits between
				// them.
				record.LogStart(TagNo.CdtCreate);
				record.LogOutDbCoord(coord, originPntName);
				record.LogEnd();
			}
		}
		/// <summary>
		/// 　ログ出力　オフセット
		/// </summary>
		/// <param name="lg"></param>
		/// <param name="tsRawData"></param>
		/// <returns></returns>
		internal static bool OffsetLog(LogRecord lg, TSRawData tsRawData)
		{
			if (lg != null && tsRawData != null)
			{

				// Offset types not listed here, such as FarPointBase, log nothing but the method
				// still returns true.
				switch ((BasicMeasureOffsetLogic.OffsetType)tsRawData.Offset.OffsetType)
				{
					case BasicMeasureOffsetLogic.OffsetType.Angle:
						lg.LogOutOfsAngle(tsRawData);
						break;
					case BasicMeasureOffsetLogic.OffsetType.CylinderNormal:
					case BasicMeasureOffsetLogic.OffsetType.CylinderDetail:
						lg.LogOutOfsCylinder(tsRawData);
						break; 
					case BasicMeasureOffsetLogic.OffsetType.HD:
						lg.LogOutOfsHD(tsRawData);
						break; 
					case BasicMeasureOffsetLogic.OffsetType.SD:
						lg.LogOutOfsSD(tsRawData);
						break; 
					case BasicMeasureOffsetLogic.OffsetType.Tape:
						lg.LogOutOfsTape(tsRawData);
						break; 
					case BasicMeasureOffsetLogic.OffsetType.Target:
						lg.LogOutOfsTarget(tsRawData);
						break; 
				}

				return true;
			}

			return false;
		}
		#endregion
		#region 観測データ新規立点用メソッド

		/// <summary>
		/// 観測データ新規立点用、保存
		/// </summary>
		/// <param name="pointName"></param>
		/// <param name="note"></param>
		/// <returns></returns>
		public bool AddToDB_NewRawData(string pointName , string note )
		{
			return AddToDB_NewRawDataMain(this.DataCenter, this.RawData, pointName , note );
		}
		/// <summary>
		/// 観測データ新規立点用、保存本体
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="rawData"></param>
		/// <param name="pointName"></param>
		/// <param name="note"></param>
		/// <returns></returns>
		static bool AddToDB_NewRawDataMain(DataCenter dataCenter, BaseRawData rawData, string pointName , string note)
		{
			if (dataCenter != null && rawData != null)
			{
				// The points already recorded on the current station decide whether this is the
				// station's first observation.
				List<DbBasicMeasurePnt> bsList = 
					DbBasicMeasurePnt.SearchDbByStationID( dataCenter.DBConnection 
														   , dataCenter.CurrentStation.StationID
														   );

				TSRawData tsRawData = rawData as TSRawData;
				// Only total-station data reaches this block, whether the list is null or empty.
				if ( ( bsList == null || bsList.Count==0 ) && tsRawData != null)
				{
					Station sta = dataCenter.CurrentStation;
					// For the first point, the backsight name is set to the new point name. The
					// raw data is also stored as the backsight observation before the point itself
					// is saved.
					sta.SetBackSightName( pointName );
					StationControl.AddToDB_BSRaw(dataCenter, tsRawData, sta);
				}
				// The point is tied to the current station before it is added.
				tsRawData.StationID = dataCenter.CurrentStation.StationID;
				BasicMeasureControl.AddToDB_NewRawData(dataCenter, tsRawData, note );
				MesBox.ShowRecordMessage();

				// A null coordinate is passed, so no coordinate record is written.
				return LogRecord( dataCenter , rawData , null );
			}

			return false;
		}
		#endregion
	}
}
