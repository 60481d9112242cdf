/*
 * Final step of a resection station setup: it shows the computed instrument point for naming,
 * optionally with an instrument-height field, and on confirmation stores it as the current
 * station. The height field is inserted only for 3D work when the resection produced a Z, and
 * changing it lowers the displayed Z by that height. DoWork reads the view, validates the
 * coordinate and checks that the name is not already used. It then updates the station row and the
 * in-memory current station, writes the resection log and the coordinate history, and shows the
 * record message only after all of that.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class StationResectionPointRecordView : BaseCoordInputView
	{
		/// <summary>
		/// Initialize must run first because it creates ViewHeightInst. The height starts at 0, so
		/// until the user edits it the recorded height is 0 and the displayed Z equals the
		/// resection Z.
		/// </summary>
		public StationResectionPointRecordView(DataCenter dataCenter, StationResectionPointLogicData data) : base(dataCenter)
		{
			this.Data = data;
			this.Initialize();

			this.ViewHeightInst.TextMain = Properties.Resources.StationDetail_HeightInstrument;
			this.ViewHeightInst.Item = (Distance)0d;
		}

		private void Initialize()
		{
			this.ViewTitle = Properties.Resources.ViewTitle_SaveCoord;
			this.ViewClass.Visible = false;
			this.ViewHeightInst = new ViewDistance();
		}


		#region プロパティ

		private StationResectionPointLogicData Data
		{
			get;
			set;
		}

		public ViewDistance ViewHeightInst
		{
			get; private set;
		}
		#endregion






		/// <summary>
		/// 入力されたデータを設定及びファイル(DB)に記録処理
		/// </summary>
		public bool DoWork()
		{
			SurveyCoordinate svCoord = new SurveyCoordinate();
			StationResectionPointLogicData data = this.Data;
			// If Data is null, GetViewData changes nothing and svCoord stays a blank coordinate
			// for validation.
			GetViewData(ref data, ref svCoord);
			if (CheckInputData(svCoord))
			{
				if (UpdateToDB(this.DataCenter, data, svCoord))
				{
					CoordinateLog(svCoord);
					MesBox.ShowRecordMessage();

					// CoordInput is replaced only after a successful store, so a failed check or a
					// failed write leaves the view's coordinate as it was.
					CoordInput = svCoord;
					return true;
				}
			}
			return false;
		}

		private void GetViewData(ref StationResectionPointLogicData data, ref SurveyCoordinate coordInst)
		{
			if (data != null)
			{
				// Copies the entered height and the final instrument coordinate into Data, which
				// UpdateToDB later passes to the resection log.
				data.HeightInstrument = ViewHeightInst.Item;
            	coordInst = GetCoordinateInputData(CoordInput.Coordinate, ViewPointName.Item, ViewPointCode.Item, ViewNote.Item);
				data.ResectionResult.tsPos = coordInst.Coordinate;
			}
		}

		private static SurveyCoordinate GetCoordinateInputData(Coordinate coord, string pointName, string pointCode, string note)
		{
			return new SurveyCoordinate
			{
				DataSource = SurveyCoordinate.DataSourceT.Resection,
				Type = 256, // ref: CoordinateControl.CoordType.ControlCoord
            	RecordedFunction = SurveyCoordinate.RecordedFunctionT.StationSetup,
				Coordinate = coord,
				PointName = pointName,
				PointCode = pointCode,
				Note = note
			};
		}

		/// <summary>
		/// The checks run in order and stop at the first failure: coordinate validity first, then
		/// the same-name check.
		/// </summary>
		private bool CheckInputData(SurveyCoordinate coord)
		{
			if (!CheckInputCoordData(coord.Coordinate))
			{
				return false;
			}
			if (!CheckSameNameNotExist(coord))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stops before any logging if the station update fails. The backsight index is found by
		/// searching the resection array for the current station's backsight name.
		/// </summary>
		private static bool UpdateToDB(DataCenter dataCenter, StationResectionPointLogicData data, SurveyCoordinate coord)
		{
			if (dataCenter != null && data != null && coord != null)
			{
				if (!UpdateToDBStation(dataCenter, coord.PointName, data.HeightInstrument, coord.Coordinate))
				{
					return false;
				}

				// 観測ログ距離補正記録用データを取得する為にインデックスを求める
				int bsIndex = StationResectionPointResultsView.FindBSIndex(data.ResectionArray, dataCenter.CurrentStation.BackSightName);
				// ログ記録
				StationResectionPointResultsView.Log_Resection_XResc(data, coord.PointName, dataCenter.CurrentStation.BackSightName, bsIndex);
				
				//　現在点設定履歴書き込み
				CoordinateControl.RecordToDB_Coordinate(dataCenter, coord);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false without changing anything when the current station's row cannot be found.
		/// Otherwise the name is updated through StationControl first, and Hi and Zi change only
		/// when RoundCalc.Compare finds a difference. The row is then written back, and the
		/// in-memory current station receives the coordinate, the height and the name. A
		/// DCException is shown as a warning and any other exception as an unexpected error, and
		/// both cases return false.
		/// </summary>
		private static bool UpdateToDBStation(DataCenter dataCenter, String stationName, Distance instrumentHeight, Coordinate coord)
		{
			try
			{
				//　履歴点名テーブルの最初のデータを検索
				DbStation currentStation = DbStation.SearchDB(dataCenter.DBConnection, dataCenter.CurrentStation.StationID);
				//　点名テーブルの座標をアップデートする
				if (currentStation != null)
				{
					//　TSID更新条件でのupdate
					StationControl.UpdateToDB_Station(dataCenter, dataCenter.CurrentStation.StationID, stationName);

					//　instrumentHeight
					if (RoundCalc.Compare(instrumentHeight, currentStation.Hi) != 0)
					{
						currentStation.Hi = instrumentHeight;
					}
					
					//　coord.Z
					if (RoundCalc.Compare(coord.Z, currentStation.Zi) != 0)
					{
						currentStation.Zi = coord.Z;
					}

					//　store
					currentStation.UpdateToDB(dataCenter.DBConnection);
					
					dataCenter.CurrentStation.SetInstrumentCoordinate(coord);
					dataCenter.CurrentStation.SetInstrumentHeight(instrumentHeight);
					dataCenter.CurrentStation.SetInstrumentName(stationName);

					return true;
				}
			}
			catch (DCException e)
			{
				MesBox.ShowWarning(e.Message);
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}

			return false;
		}

		#region OnInitializeView

		/// <summary>
		/// Only 3D with a known Z keeps the full coordinate and inserts the height field at
		/// position 1 of the list. Every other case sets Z to DataEmpty and shows no height field.
		/// </summary>
		public override void OnInitialzeView()
		{
			if (this.Data.Prm.Dimention == Dimention.Dimention_3D)
			{
				if (this.Data.CoordInst.Coordinate.Z != Distance.DataEmpty)
				{
					this.ViewList.Insert(1, this.ViewHeightInst);
					this.ViewHeightInst.SelectedChanged += OnHeightInstChanged;

					this.CoordInput = new SurveyCoordinate(this.Data.CoordInst);
				}
				else
				{
					//instHeightなし
					CoordInput = new SurveyCoordinate((double)this.Data.CoordInst.Coordinate.N, (double)this.Data.CoordInst.Coordinate.E, (double)Distance.DataEmpty);
				}
			}
			else
			{
				//instHeightなし
				CoordInput = new SurveyCoordinate((double)this.Data.CoordInst.Coordinate.N, (double)this.Data.CoordInst.Coordinate.E, (double)Distance.DataEmpty);
			}

			SetCoordinateControls(this.CoordInput, true);

            ViewPointName.Item = GetDefualtMeasurePointName(RecordedFunction.StationSetup);
		}

		private void OnHeightInstChanged(object sender, EventArgs e)
		{
			try
			{
				SurveyCoordinate svCoord = new SurveyCoordinate();
				if (CalcInstCoord(this.Data.CoordInst, this.ViewHeightInst.Item, ref svCoord, this.Data.Dimention))
				{
					//座標コントロールの高さを設定
					this.CoordInput.Coordinate = svCoord.Coordinate;
					//コントロールに入力
					SetCoordinateControls(this.CoordInput, true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Always starts from the original resection coordinate and not from the displayed one, so
		/// repeated edits do not accumulate. For example, a resection Z of 25.300 with a height of
		/// 1.500 gives a Z of 23.800 in 3D, while in 2D Z becomes DataEmpty. Returns false if the
		/// height has no value.
		/// </summary>
		private static bool CalcInstCoord(SurveyCoordinate input, Distance instHeight, ref SurveyCoordinate output, Dimention dimention)
		{
			if (input != null && instHeight.HasValue && output != null)
			{
				Distance zi = (dimention == Dimention.Dimention_3D) ? input.Coordinate.Z - instHeight : Distance.DataEmpty;
				output.Coordinate = new Coordinate((double)input.Coordinate.N, (double)input.Coordinate.E, (double)zi);
				return true;
			}
			return false;
		}

		#endregion
	}
}
