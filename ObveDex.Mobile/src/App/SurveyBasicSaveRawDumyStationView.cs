/*
 * Handles entry of a dummy station in basic measurement. The screen offers default station and
 * backsight names. DoWork then checks the names and saves the current station with a zero
 * coordinate and the observed horizontal angle as its backsight angle. It may also write that
 * angle to the instrument, and it logs the setup. The view drives this sequence,
 * BasicMsrInputRawDumyStationTool changes the DataCenter's current station in place and talks to
 * the instrument, and StationInfo pairs a station row with its instrument point name for the name
 * lists. The order is: names checked, station saved, horizontal-angle offset written, station
 * logged, target set logged, raw data renamed to the backsight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Communications;


namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Dummy-station screen built on the shared three-row station form.
	/// </summary>
	public class SurveyBasicSaveRawDumyStationView : BaseSurveyBasicSaveRawStationView
	{
		public SurveyBasicSaveRawDumyStationView(DataCenter dataCenter, TSRawData tsRawData) : base(dataCenter, tsRawData)
		{
			// Replaces the title that the base Initialize set, which ran first.
			this.ViewTitle = Properties.Resources.ViewTitle_InputDumyStation;
		}
		/// <summary>
		/// 実行処理
		/// </summary>
		/// <returns></returns>
		public async Task<bool> DoWork(TSRawData tsRawData, TSControl tsControl)
		{
			// && short-circuits, so the station is saved only after the names pass the check.
			if (await this.CheckNameNullOrEmpty() == true
				&&
				BasicMsrInputRawDumyStationTool.AddToDBLocalStation(
															this.DataCenter
															, tsControl
															, tsRawData
															, ViewInstName.Item
															, ViewHeightInst.Item
															, ViewBSName.Item
															) == true
			   )
			{
				//作業ディレクトリに局保存
				if (tsControl != null)
				{
					// The offset is written only when an instrument control is supplied.
					JobReturnPrmIO.WriteHAOffset(tsControl.GetHAngleOffset());
				}
				Log_StnPoint(this.DataCenter, tsRawData, ViewInstName.Item, ViewHeightInst.Item, ViewBSName.Item);

				TargetSetReg.LogOutTargetSet(this.DataCenter);

				// As the last step, the caller's raw data is renamed to the backsight name.
				tsRawData.PointName = ViewBSName.Item;

				return true;
			}

			return false;

		}
		/// <summary>
		/// ログ出力（測定局設定）
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="tsRawData"></param>
		/// <param name="instName"></param>
		/// <param name="instHeight"></param>
		/// <param name="bsName"></param>
		/// <returns></returns>
		static bool Log_StnPoint(DataCenter dataCenter,
								 TSRawData tsRawData,
								 string instName,
								 Distance instHeight,
								 string bsName
								 )
		{
			if (dataCenter != null && tsRawData != null)
			{
				LogRecord record = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
				// Writes these fields between LogStart and LogEnd: the instrument and backsight
				// names, the instrument height, the converted horizontal angle under StnData_BS,
				// the raw horizontal angle under StnData_AZ, and the station setup date.
				record.LogStart(TagNo.StnSetAngDist);

				record.LogOutValue(AtrNo.StnData_IP, instName);
				record.LogOutValue(AtrNo.StnData_BP, bsName);
				record.LogOutValue(AtrNo.StnData_HI, instHeight);
				record.LogOutValue(AtrNo.StnData_BS, AppResources.ConvertHA(tsRawData.HorizontalAngle, tsRawData.HorizontalAngle));
				record.LogOutValue(AtrNo.StnData_AZ, tsRawData.HorizontalAngle);
				record.LogOutValue(AtrNo.StnData_OT, dataCenter.CurrentStation.SetupDate);
				record.LogEnd();
				return true;
			}

			return false;
		}

		public override void OnInitialzeView()
		{
			BasicMsrInputRawPointNameTool tool = new BasicMsrInputRawPointNameTool(this.DataCenter);

			List<string> stationSetUpNameList = new List<string>();
			// Keeps distinct non-empty names in list order; for example, A, B, A gives A, B.
			foreach (StationInfo stationInfo in tool.StationList)
			{
				if (stationInfo.InstName != string.Empty && !stationSetUpNameList.Contains(stationInfo.InstName))
				{
					stationSetUpNameList.Add(stationInfo.InstName);
				}
			}

			this.ViewBSName.AddRange( stationSetUpNameList );
			//後視点略称
			this.ViewBSName.Item = tool.GetPointNameBS( this.TSRawData );
			//測定局出所略称
			this.ViewInstName.Item = tool.GetPointNameInst( "TS0" );
		}
	}

	/// <summary>
	/// 基本測量、観測データの保存、ダミー局入力ユーティリティ
	/// </summary>
	class BasicMsrInputRawDumyStationTool
	{
		#region Constructors
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private BasicMsrInputRawDumyStationTool()
		{
		}

		#endregion

		#region Method
		//-------------------------------------------------------------------------
		// AddToDBメソッド
		//-------------------------------------------------------------------------
		/// <summary>
		/// 対象をローカル保存
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="instName"></param>
		/// <param name="instHeight"></param>
		/// <param name="bsName"></param>
		/// <returns></returns>
		public static bool AddToDBLocalStation( DataCenter dataCenter , 
												TSControl tsControl , 
												TSRawData tsRawData , 
												string instName , 
												Distance instHeight , 
												string bsName )
		{

			// The returned station is DataCenter.CurrentStation itself, modified in place. null
			// means there is no DataCenter or current station, and false is then returned.
			Station sta = BasicMsrInputRawDumyStationTool.SetStationTempInfo( dataCenter , tsControl , tsRawData , instName , instHeight , bsName );
			if ( sta != null )
			{
				StationControl.AddToDBLocalStation( dataCenter , sta );

				// The angle is written to the instrument only when horizontal zero is set to the
				// backsight direction and the setup way is Release. Either way, the result is true
				// once the station is saved.
				if (BasicMsrInputRawDumyStationTool.H0Direction() == true)
				{
					DebugPrmIO debugPrmIO = new DebugPrmIO();
					debugPrmIO.Read();
					switch (debugPrmIO.StationSetupWay)
					{
						case DebugWay.Release:
							// The observation's own horizontal angle is passed as the backsight
							// angle.
							BasicMsrInputRawDumyStationTool.SetHAngleModule(tsControl, tsRawData, tsRawData.HorizontalAngle);
							break;
						case DebugWay.Debug:
							//処理なし
							break;
					}
					return true;
				}
				return true;
			}

			return false;
		}
		/// <summary>
		/// 水平角０方向設定値取得
		/// </summary>
		/// <returns></returns>
		static private bool H0Direction()
		{
			AnglePrmIO anglePrmIO = new AnglePrmIO();
			anglePrmIO.Read();
			return (anglePrmIO.H0Direction == AngleH0Direction.BackSight);
		}
		/// <summary>
		/// 測定局を一時情報として保存
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="instName"></param>
		/// <param name="instHeight"></param>
		/// <param name="bsName"></param>
		/// <returns></returns>
		static Station SetStationTempInfo(DataCenter dataCenter,
											TSControl tsControl,
											TSRawData tsRawData,
											string instName,
											Distance instHeight,
											string bsName)
		{
			if (dataCenter != null && dataCenter.CurrentStation != null)
			{

				Station station	=	dataCenter.CurrentStation;
				// A dummy station is placed at the origin (0, 0, 0).
				Coordinate coordinate	=	new Coordinate( 0f , 0f , 0f );
				station.SetInstrumentCoordinate( coordinate );
				// The observed horizontal angle becomes the station's backsight angle.
				station.SetBackSightAngle( tsRawData.HorizontalAngle );
				station.SetInstrumentName( instName );
				station.SetInstrumentHeight( instHeight );
				station.SetBackSightName( bsName );

				station.EquipmentType = StationKnownPointResultsView.GetEquipmentType( tsControl );

				return station;
			}

			return null;
		}
		/// <summary>
		/// 見通し補正値を使用する際の補正値書き込み
		/// </summary>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="angleBS"></param>
		/// <returns></returns>
		static bool SetHAngle(TSControl tsControl, TSRawData tsRawData, Angle angleBS)
		{
			DebugPrmIO debugPrmIO = new DebugPrmIO();
			debugPrmIO.Read();
			// Same Release/Debug switch as in AddToDBLocalStation, but with the angle given by the
			// caller; it returns true in both cases.
			switch (debugPrmIO.StationSetupWay)
			{
				case DebugWay.Release:
					BasicMsrInputRawDumyStationTool.SetHAngleModule(tsControl, tsRawData, angleBS);
					break;
				case DebugWay.Debug:
					//処理なし
					break;
			}
			return true;
		}
		/// <summary>
		/// 水平角書き込み
		/// </summary>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="angleBS"></param>
		static void SetHAngleModule(TSControl tsControl, TSRawData tsRawData, Angle angleBS)
		{
			if (tsControl != null && tsRawData != null)
			{
				// Data-recorder mode is read from a static flag on TSControl, not from the
				// instance passed in.
				if (TSControl.IsDataRecorderMode == true)
				{
					// angleBS is a by-value parameter here, so the adjusted angle set through ref
					// does not reach this method's caller.
					BasicMsrInputRawDumyStationTool.SetHAngleRemote(tsControl, tsRawData, ref angleBS);
				}
				else
				{
					BasicMsrInputRawDumyStationTool.SetHAngleOnbord(tsControl, tsRawData, ref angleBS);
				}

			}

		}
		/// <summary>
		/// 水平角書き込み（データコレクタ経由）
		/// </summary>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="angleBS"></param>
		/// <returns></returns>
		static bool SetHAngleRemote(TSControl tsControl, TSRawData tsRawData, ref Angle angleBS)
		{
			// Starts as true, so null inputs report success without touching the instrument.
			bool result = true;

			if (tsControl != null && tsRawData != null)
			{
				//水平角０方向＝＝後視方向の場合にオフセット値のクリア実行
				AnglePrmIO anglePrmIO = new AnglePrmIO();
				anglePrmIO.Read();
				if (anglePrmIO.H0Direction == AngleH0Direction.BackSight)
				{
					// With horizontal zero set to backsight, the offset is set to the backsight
					// angle before the angle is written.
					tsControl.SetHAngleOffset(angleBS);
				}
				//水平角を合わせる
				Angle angleDiff = angleBS + (tsControl.MeasureAngleData.HA - tsRawData.HorizontalAngle);
				// Adds how far the instrument has turned since the observation. For example,
				// backsight 10°, observed 100° and current 105° give 15°, which is then
				// normalized.
				angleBS = angleDiff.Normalization();

				// The result follows the instrument's SetHAngle answer.
				if (tsControl.SetHAngle(angleBS))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}
		/// <summary>
		/// 水平角書き込み（機器接続）
		/// </summary>
		/// <param name="tsControl"></param>
		/// <param name="tsRawData"></param>
		/// <param name="angleBS"></param>
		/// <returns></returns>
		static bool SetHAngleOnbord(TSControl tsControl, TSRawData tsRawData, ref Angle angleBS)
		{
			//水平角を合わせる
			if (tsControl != null && tsRawData != null)
			{
				// Angle updates are forced on for the write, and the previous setting is restored
				// afterwards.
				bool backUp = tsControl.AngleUpdateEnabled;
				tsControl.AngleUpdateEnabled = true;

				Angle angleDiff = angleBS + (tsControl.MeasureAngleData.HA - tsRawData.HorizontalAngle);
				angleBS = angleDiff.Normalization();

				// Unlike the remote path, the SetHAngle result is not checked, and true is
				// returned.
				tsControl.SetHAngle(angleBS);

				tsControl.AngleUpdateEnabled = backUp;
			}
			return true;
		}

		#endregion
	}


	#region StationInfo Class
	/// <summary>
	/// 局情報
	/// </summary>
	class StationInfo
	{
		/// <summary>測定局略称</summary>
		public string InstName { get; set; }
		/// <summary>局情報</summary>
		public DbStation DBStation { get; set; }
	}
	#endregion
}
