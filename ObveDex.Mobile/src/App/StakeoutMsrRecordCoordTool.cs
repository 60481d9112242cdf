/*
 * Turns a measured observation from a stakeout session into a coordinate record, then stores it
 * and writes the matching stakeout log. CalcCoordinate must run first, because it caches the
 * StakeoutInfo, the raw observation and the computed Coord that GetCoordinate, AddToDB and the
 * instance LogWrite all read afterwards. GetCoordinate lets the caller rename the result and
 * pushes the new name and code back into the raw observation. AddToDB then hands the target, the
 * measured coordinate and the raw data to CoordinateControl. The static LogWrite picks a log
 * writer by stakeout type, and SOInfoAddToDB separately stores a coordinate-stakeout result
 * together with its raw observation and its per-target stakeout entry.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Resource = Android.Resource;

namespace ObveDex.Mobile.App
{
	public class StakeoutMsrRecordCoordTool
	{
		/// <summary>
		/// The DataCenter supplies the current station, the coordinate lookup, the log writer and
		/// the DB connection for every later step; it is stored as given.
		/// </summary>
		public StakeoutMsrRecordCoordTool(DataCenter dataCenter)
		{
			this.DataCenter = dataCenter;
		}

		#region プロパティ

		private DataCenter DataCenter	{ get; set; }

		/// <summary>
		/// Set by CalcCoordinate whenever the info passed in is non-null, even if no coordinate
		/// could be computed. It stays null until then, so GetCoordinate, AddToDB and the instance
		/// LogWrite depend on CalcCoordinate having run.
		/// </summary>
		public StakeoutInfo StakeoutInfo { get; private set; }

		/// <summary>
		/// Raw observation taken from the last StakeoutInfo passed to CalcCoordinate; GetCoordinate
		/// rewrites its name and code and reads its TimeStamp.
		/// </summary>
		private BaseRawData RawData { get; set; }

		/// <summary>
		/// Last measured coordinate, replaced by CalcCoordinate on success and again by every call
		/// to the public GetCoordinate.
		/// </summary>
		public SurveyCoordinate Coord { get; private set; }

        #endregion

		/// <summary>
		/// Returns false when stakeoutInfo is null, and also when it carries no raw data because
		/// CalcCoordinateMain then has nothing to resolve. With non-null info, StakeoutInfo and
		/// RawData are updated even on that failure, while Coord keeps its previous value.
		/// </summary>
		public bool CalcCoordinate(StakeoutInfo stakeoutInfo)
		{
			if (stakeoutInfo != null)
			{
				RawData = stakeoutInfo.RawData;	//　仮移動

				//　stakeoutInfo.RawDataがnullになるとタブ移動が失敗するので
				BaseRawData tempRawData = null;
				if (stakeoutInfo.RawData != null)
				{
					tempRawData = stakeoutInfo.RawData;
				}

				// Stamps the current station's ID onto a total-station observation before the
				// coordinate is resolved, so the later GetTargetCoordinate call sees it; other raw
				// types pass through unchanged, and the boolean result is not checked here.
				StakeoutMsrRecordCoordTool.SetStakeoutInfo(DataCenter, ref stakeoutInfo);
				//　観測結果行切り替えなどの為、ここまで変わっていない情報をセットしておく
				StakeoutInfo = stakeoutInfo;

				#region　座標の計算
				SurveyCoordinate measureCoord = new SurveyCoordinate();
				// On success the record is rebuilt through GetCoordinate so that its data source,
				// type and recorded function are set. Its code and note come from the object that
				// CalcCoordinateMain just emptied, so they hold whatever Empty left in them.
				if (CalcCoordinateMain(this.DataCenter, tempRawData, ref measureCoord))
				{
					measureCoord = GetCoordinate(
						coord: measureCoord.Coordinate,
						pointName: measureCoord.PointName,
						code: measureCoord.PointCode,
						note: measureCoord.Note,
						pointType: StakeoutInfo.StakeoutType
					);
					this.Coord = measureCoord;
					return true;
				}
				#endregion
			}
			return false;
		}

		/// <summary>
		/// Takes the info by ref but never reassigns it and only changes the raw data inside. It
		/// returns true whenever all three inputs are present, whether or not the raw data is a
		/// TSRawData.
		/// </summary>
		private static bool SetStakeoutInfo(DataCenter dataCenter, ref StakeoutInfo stakeoutInfo)
		{
			if (dataCenter != null && stakeoutInfo != null && stakeoutInfo.RawData != null)
			{
				var tSRawData = stakeoutInfo.RawData as TSRawData;
				if (tSRawData != null)
				{
					tSRawData.StationID = dataCenter.CurrentStation.StationID;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears svCoord, creating it first if the caller passed null, so no field from an earlier
		/// use survives. It then fills in only the coordinate resolved from the raw observation and
		/// the observation's point name. With a missing DataCenter or raw data it returns false and
		/// leaves svCoord empty.
		/// </summary>
		private static bool CalcCoordinateMain(DataCenter dataCenter, BaseRawData rawData, ref SurveyCoordinate svCoord)
		{
			if (svCoord == null)
			{
				svCoord = new SurveyCoordinate();
			}
			svCoord.Empty();

			if (dataCenter != null && rawData != null)
			{
				ObveDex.Mobile.Common.Coordinate coord = dataCenter.GetTargetCoordinate(rawData, false);
				svCoord.Coordinate = coord;
				svCoord.PointName = rawData.PointName;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds a new record instead of editing the caller's and marks it as measured. Both road
		/// types (list and point) map to StakeoutRoad and every other type maps to Stakeout; for
		/// example, StakeoutCoord_List gives Stakeout and StakeoutRoad_Point gives StakeoutRoad.
		/// </summary>
		private static SurveyCoordinate GetCoordinate(Coordinate coord, string pointName, string code, string note, CoordinateControl.StakeoutType pointType)
		{
			var svCoord = new SurveyCoordinate();
			svCoord.DataSource = SurveyCoordinate.DataSourceT.Measure;
			svCoord.Type = 64;	//装置座標

			if (pointType == CoordinateControl.StakeoutType.StakeoutRoad_List || pointType == CoordinateControl.StakeoutType.StakeoutRoad_Point)
			{
				svCoord.RecordedFunction = SurveyCoordinate.RecordedFunctionT.StakeoutRoad;
			}
			else
			{
				svCoord.RecordedFunction = SurveyCoordinate.RecordedFunctionT.Stakeout;	//杭出し
			}

			svCoord.Coordinate = coord;
			svCoord.PointName = pointName;
			svCoord.PointCode = code;
			svCoord.Note = note;

			return svCoord;
		}

		/// <summary>
		/// Relabels the cached measured coordinate with the name, code and note the user entered,
		/// copies the name and code into the cached raw observation, and stamps the record with the
		/// observation's time. It needs a successful CalcCoordinate first, because it reads Coord,
		/// StakeoutInfo and RawData, and its result replaces Coord.
		/// </summary>
		public SurveyCoordinate GetCoordinate(string pointName, string code, string note)
		{
			var coord = GetCoordinate(
					coord: Coord.Coordinate,
					pointName: pointName,
					code: code,
					note: note,
					pointType: this.StakeoutInfo.StakeoutType
				);

			// The property goes through a local because a property cannot be passed by ref; the
			// local is written back afterwards.
			BaseRawData rawData = this.RawData;
			SetRawData(pointName, code, ref rawData);
			this.RawData = rawData;

			// The timestamp comes from the raw observation and not from the previous Coord.
			coord.TimeStamp = RawData.TimeStamp;
			this.Coord = coord;
			return coord;
		}

		/// <summary>
		/// 生観測リストのデータに、点名とコードをセットする
		/// </summary>
		private static bool SetRawData(string pointName, string code, ref BaseRawData rawData)
		{
			if (rawData != null)
			{
				rawData.PointName = pointName;
				rawData.PointCode = code;
				return true;
			}
			return false;
		}




		/// <summary>
		/// Attaches the chosen measured coordinate to the cached info, then records it against that
		/// info's target coordinate.
		/// </summary>
		public bool AddToDB(SurveyCoordinate measureCoordinate)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			return StakeoutMsrRecordCoordTool.AddToDBMain(this.DataCenter, this.StakeoutInfo.TargetCoordinate, this.StakeoutInfo);
		}
		private static bool AddToDBMain(DataCenter dataCenter, SurveyCoordinate stakeCoord, StakeoutInfo stakeoutInfo)
		{
			// This changes the type on the caller's target object itself before it is recorded. A
			// zero result from RecordToDB_StakeoutData counts as failure, and any other value
			// counts as success.
			stakeCoord.Type = 256;
			if (CoordinateControl.RecordToDB_StakeoutData(dataCenter, stakeCoord, stakeoutInfo.MeasureCoordinate, stakeoutInfo.RawData, stakeoutInfo.StakeoutType) == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A null or empty name keeps the measured coordinate's existing point name; otherwise the
		/// name is overwritten before logging with the cached DataCenter and StakeoutInfo.
		/// </summary>
		public void LogWrite(string pointName, StakeoutAllLogic allData, bool message)
		{
			if (!string.IsNullOrEmpty(pointName))
			{
				this.StakeoutInfo.MeasureCoordinate.PointName = pointName;
			}

			LogWrite(this.DataCenter, this.StakeoutInfo, allData, message);
		}

		/// <summary>
		/// Dispatches on stakeout type to the matching log writer and takes the type-specific
		/// parameters from allData. Corner types are split by the corner logic's own CornerType and
		/// not by the stakeout type, so StakeoutCornerCut_Line combined with a Curve corner logic
		/// writes a curve log. Road types log from the road point logic's own StakeoutInfo instead
		/// of the one passed in. Types not listed write nothing, but the message box still appears
		/// when message is true.
		/// </summary>
		public static void LogWrite(DataCenter dataCenter, StakeoutInfo stakeoutInfo, StakeoutAllLogic allData, bool message)
		{
			switch (stakeoutInfo.StakeoutType)
			{
				case CoordinateControl.StakeoutType.StakeoutAngleDistance:
					//　ログ開始
					AngleDistanceStakeoutLogMain(dataCenter, stakeoutInfo, allData.StakeoutAngleDistanceLogic); 
					break;
				case CoordinateControl.StakeoutType.StakeoutCoord:
				case CoordinateControl.StakeoutType.StakeoutCoord_List:
					//　ログ開始
					CoordStakeoutLogMain(dataCenter, stakeoutInfo);
					break;
				case CoordinateControl.StakeoutType.StakeoutCornerCut_Line:
				case CoordinateControl.StakeoutType.StakeoutCornerCut_Curve:
					//　ログ開始
					switch (allData.StakeoutCornerLogic.CornerType)
					{
						case StakeoutCornerLogic.CornerStyle.Line:
							CornerLStakeoutLogMain(dataCenter, stakeoutInfo, allData.StakeoutCornerLogic);
							break;
						case StakeoutCornerLogic.CornerStyle.Curve:
							CornerCStakeoutLogMain(dataCenter, stakeoutInfo, allData.StakeoutCornerLogic);
							break;
					}
					break;
				case CoordinateControl.StakeoutType.StakeoutDivision:
					//　ログ開始
					DivisionStakeoutLogMain(dataCenter, stakeoutInfo, allData.StakeoutDivisionLogic);

					break;
				case CoordinateControl.StakeoutType.StakeoutOffset:
					//　ログ開始
					OffsetStakeoutLogMain(dataCenter, stakeoutInfo, allData.StakeoutOffsetLogic);
					break;
				case CoordinateControl.StakeoutType.StakeoutRoad_Point:
				case CoordinateControl.StakeoutType.StakeoutRoad_List:
					//　ログ開始
					RoadStakeoutLogMain(dataCenter, allData.StakeoutRoadPointLogic.StakeoutInfo);
					break;
			}
			if (message)
			{
				MesBox.ShowRecordLogMessage();
			}
		}

		private void CoordLog(SurveyCoordinate measureCoordinate)
		{
			if (measureCoordinate == null)
			{
				return;
			}

			ObveDex.Mobile.App.LogRecord.CoordinateLog(
				this.DataCenter,
				measureCoordinate,
				measureCoordinate.Class
			);
		}

		private void CoordStakeoutLog(SurveyCoordinate measureCoordinate)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			CoordStakeoutLogMain(this.DataCenter, this.StakeoutInfo);
		}

		private static void CoordStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo)
		{
			// Only the child stakeout record is written here; no calculation header precedes it,
			// unlike the road and offset logs.
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//杭打ログは目標座標の点名で計算し、実測座標の点名はログデータの有無で判断する
			//　ダイアログからの調整計算座標は観測データがDataEmpty
			//　観測orゼロからの座標は観測データがセットされるのでGPSかTPか分からないので
			if (string.IsNullOrEmpty(stakeoutInfo.MeasureCoordinate.PointName))
			{
				//観測が無かったら
				stakeoutInfo.MeasureCoordinate.PointName = stakeoutInfo.TargetCoordinate.PointName;
			}

			//　記録開始
			log.LogChildStkCoord(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}

		private void RoadStakeoutLog(SurveyCoordinate measureCoordinate)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			RoadStakeoutLogMain(this.DataCenter, this.StakeoutInfo);
		}
		/// <summary>
		/// Writes a road-calculation header that holds one attribute and closes it with LogEnd
		/// before the child stakeout record is written.
		/// </summary>
		private static void RoadStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo)
		{
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　記録開始
			log.LogStart(TagNo.StkRoadCalc);
			log.LogOutAtrb(AtrNo.StkRoad_Stkeout, 0);	//杭打(対象杭)
			log.LogEnd();

			log.LogChildStkRoad(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}

		private void OffsetStakeoutLog(SurveyCoordinate measureCoordinate, StakeoutLineOffsetLogic offsetLogicData)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			OffsetStakeoutLogMain(this.DataCenter, this.StakeoutInfo, offsetLogicData);
		}
		/// <summary>
		/// Returns without logging if any input is null. Otherwise it writes a header describing
		/// the offset line (how the points were specified, both end points, the offset length and
		/// width, the height difference and the azimuth from P1 to P2) and then the child stakeout
		/// record.
		/// </summary>
		private static void OffsetStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo, BaseStakeoutOffsetLogic OffsetLogicData)
		{
			if (dataCenter == null || stakeoutInfo == null || OffsetLogicData == null)
			{
				return;
			}

			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　記録開始
			log.LogStart(TagNo.StkOfsLineCalc);

			log.LogOutAtrb(AtrNo.SvOfsL_CPointCoordSetting, (int)OffsetLogicData.SelectWayCoord);	//指定方法
			log.LogOutCoordP1(OffsetLogicData.CoordP1, true);
			log.LogOutCoordP2(OffsetLogicData.CoordP2, true);
			log.LogOutValue(AtrNo.SvOfsL_Length, OffsetLogicData.OffsetLength);	//オフセット長
			log.LogOutValue(AtrNo.SvOfsL_Width, OffsetLogicData.OffsetWidth);	//オフセット幅
			// A missing height difference is logged as 0, so the height attribute is present in
			// the header either way.
			if (OffsetLogicData.DiffHeight != Distance.DataEmpty)
			{
				log.LogOutValue(AtrNo.SvOfsL_Height, OffsetLogicData.DiffHeight);	//Height
			}
			else
			{
				//　過去がそうだったからそのまま
				log.LogOutValue(AtrNo.SvOfsL_Height, 0d);	//過去のを踏襲
			}
			log.LogOutAzFrom2Pt(OffsetLogicData.CoordP1, OffsetLogicData.CoordP2);
			log.LogEnd();

			//　杭打ち記録
			SurveyCoordinate basePosition = (OffsetLogicData.ReferencePositionType == ReferencePositionType.StartPoint) ? OffsetLogicData.CoordP1 : OffsetLogicData.CoordP2;
			Coordinate calcYt = RoundCalc.Subtract(stakeoutInfo.MeasureCoordinate.Coordinate, basePosition.Coordinate);
			bool endPoint = OffsetLogicData.ReferencePositionType == ReferencePositionType.EndPoint ? true : false;
			log.LogChildStkOffset(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					selectWayRefPoint: endPoint,
					diffH: calcYt.Z,
					dataCenter: dataCenter
				);
		}

		private void AngleDistanceStakeoutLog(SurveyCoordinate measureCoordinate, StakeoutAngleDistanceLogic AngleDistanceLogicData)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			AngleDistanceStakeoutLogMain(this.DataCenter, this.StakeoutInfo, AngleDistanceLogicData);
		}
		/// <summary>
		/// Returns without logging if any input is null; only the shared target, raw and measured
		/// data reach the child record.
		/// </summary>
		private static void AngleDistanceStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo, StakeoutAngleDistanceLogic AngleDistanceLogicData)
		{
			if (dataCenter == null || stakeoutInfo == null || AngleDistanceLogicData == null)
			{
				return;
			}
			
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　杭打ち記録
			log.LogChildStkAngldstn(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}

		private void CornerStakeoutLog(SurveyCoordinate measureCoordinate, StakeoutCornerLogic cornerLogicData)
		{
			if (cornerLogicData == null)
			{
				return;
			}

			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			switch (cornerLogicData.CornerType)
			{
				case StakeoutCornerLogic.CornerStyle.Line:
					CornerLStakeoutLogMain(this.DataCenter, this.StakeoutInfo, cornerLogicData);
					break;
				case StakeoutCornerLogic.CornerStyle.Curve:
					CornerCStakeoutLogMain(this.DataCenter, this.StakeoutInfo, cornerLogicData);
					break;
			}
		}
		/// <summary>
		/// Returns without logging if any input is null; the corner logic is checked but not
		/// written, and the line variant of the child record is used.
		/// </summary>
		private static void CornerLStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo, StakeoutCornerLogic cornerLogicData)
		{
			if (dataCenter == null || stakeoutInfo == null || cornerLogicData == null)
			{
				return;
			}
			
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　杭打ち記録
			log.LogChildStkCornerL(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}
		/// <summary>
		/// Same guard as the line variant; only the child record type differs.
		/// </summary>
		private static void CornerCStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo, StakeoutCornerLogic cornerLogicData)
		{
			if (dataCenter == null || stakeoutInfo == null || cornerLogicData == null)
			{
				return;
			}
			
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　杭打ち記録
			log.LogChildStkCornerC(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}

		private void DivisionStakeoutLog(SurveyCoordinate measureCoordinate, BaseStakeoutDivisionLogic divisionLogicData)
		{
			this.StakeoutInfo.MeasureCoordinate = measureCoordinate;
			DivisionStakeoutLogMain(this.DataCenter, this.StakeoutInfo, divisionLogicData);
		}
		/// <summary>
		/// Returns without logging if any input is null; the division logic is checked but only the
		/// shared target, raw and measured data are written.
		/// </summary>
		private static void DivisionStakeoutLogMain(DataCenter dataCenter, StakeoutInfo stakeoutInfo, BaseStakeoutDivisionLogic divisionLogicData)
		{
			if (dataCenter == null || stakeoutInfo == null || divisionLogicData == null)
			{
				return;
			}
			
			var log = new ObveDex.Mobile.App.LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

			//　杭打ち記録
			log.LogChildStkDivision(
					coord: stakeoutInfo.TargetCoordinate,
					rawData: stakeoutInfo.RawData,
					measureCoord: stakeoutInfo.MeasureCoordinate,
					dataCenter: dataCenter
				);
		}
		
		private static void CoordinateLog(DataCenter instance, SurveyCoordinate coord, string classText)
		{
		}

		/// <summary>
		/// Acts only for the two coordinate stakeout types with a DataCenter and a coordID above 0;
		/// any other type, or a coordID of 0 or less, does nothing. The measured coordinate is
		/// added to the coordinate table before the raw observation is written, and the stakeout
		/// entry for coordID then takes the CoordID of the returned row as its SO_ID.
		/// </summary>
		public static void SOInfoAddToDB(DataCenter dataCenter, CoordinateControl.StakeoutType type, int coordID, Coordinate stakeoutCoord, BaseRawData rawData)
		{
			//　CoordinateTableにデータを登録する
			if (type == CoordinateControl.StakeoutType.StakeoutCoord || type == CoordinateControl.StakeoutType.StakeoutCoord_List)
			{
				if (dataCenter != null && coordID > 0)
				{
					SurveyCoordinate stakeCoord = new SurveyCoordinate(stakeoutCoord);
					stakeCoord.Type = 192;
					stakeCoord.RecordedFunction = SurveyCoordinate.RecordedFunctionT.Stakeout;
					stakeCoord.DataSource = SurveyCoordinate.DataSourceT.Measure;
					DbCoordinate dbCoordinate = CoordinateControl.AddToDB_Coordinate(dataCenter, stakeCoord);

					//生観測リストにCoordID、点名、コードを入れる
					rawData.CoordID = stakeCoord.CoordID;
					rawData.PointName = stakeCoord.PointName;
					rawData.PointCode = stakeCoord.PointCode;

					// A raw observation that is neither TSRawData nor GNSSRawData gets its
					// CoordID, name and code set in memory but is written to neither table.
					TSRawData rawData2 = rawData as TSRawData;
					if (rawData2 != null)
					{
						//　点名テーブル書き込み
						RawDataControl.AddToDB_PointName(dataCenter, rawData2);

						//　生観測テーブル書き込み
						RawDataControl.AddToDB_TSRawData(dataCenter, rawData2);
					}

					GNSSRawData rawData3 = rawData as GNSSRawData;
					if (rawData3 != null)
					{
						//　点名テーブル書き込み
						RawDataControl.AddToDB_PointName(dataCenter, ref rawData3);

						//　生観測テーブル書き込み
						RawDataControl.AddToDB_GNSSRawData(dataCenter, ref rawData3);
					}

					//　数値(定数)杭打ち情報
					DbSoCoordItemInfo soCoordinate2 = DbSoCoordItemInfo.SearchDB(dataCenter.DBConnection, coordID);
					// exist chooses between UpdateToDB and AddToDB below, so a repeated call for
					// the same coordID updates the existing entry instead of adding a second one.
					bool exist = true;
					if (soCoordinate2 == null)
					{
						exist = false;
						soCoordinate2 = new DbSoCoordItemInfo();
					}

					//　目標座標
					soCoordinate2.Checked = true;
					soCoordinate2.CoordID = coordID;
					soCoordinate2.SO_ID = dbCoordinate.CoordID;
					soCoordinate2.Measured = true;
					soCoordinate2.Attributes = stakeCoord.Type;

					if (exist)
					{
						soCoordinate2.UpdateToDB(dataCenter.DBConnection);
					}
					else
					{
						soCoordinate2.AddToDB(dataCenter.DBConnection);
					}
				}
			}
		}
	}
}
