using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.App.Properties;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Class SurveyOffsetRecordView
	/// </summary>
	public class SurveyOffsetRecordView : BaseCoordInputView
	{
		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>The data.</value>
		private BaseStakeoutOffsetLogic Data { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SurveyOffsetRecordView"/> class.
		/// </summary>
		/// <param name="dataCenter">The data center.</param>
		/// <param name="data">The base stakeout offset logic</param>
		public SurveyOffsetRecordView(DataCenter dataCenter, BaseStakeoutOffsetLogic data)
			: base(dataCenter)
		{
			// Set parameter
			Data = data;

			// Initialize View
			ViewTitle = Resources.CommonTitle_MeasureResult;
			// Initialize needs Data to be set first, because it reads Data.CoordPT.
			LayoutType = LayoutType.Normal;

			// Initialize
			this.Initialize();
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
			// Get coordinate
			CoordInput = Data.CoordPT;

			// Set coordinate
			this.SetCoordinateControls(CoordInput, true);

			// Set Measure Point Name
			ViewPointName.Item = this.GetDefualtMeasurePointName(DBManager.RecordedFunction.BasicMeasure);
		}

		/// <summary>
		/// F1キー押下後の結果確認処理
		/// </summary>
		/// <returns></returns>
		public async Task<bool> DoWork()
		{
			// The coordinate is read from the edited input controls, so user changes to the shown
			// value are what gets recorded.
			var tCoordWork = CoordInput.Coordinate;
			var coord = ReferencePotionRecordTool.GetCoordinate(tCoordWork, ViewPointName.Item, ViewPointCode.Item, ViewNote.Item, SurveyCoordinate.RecordedFunctionT.BasicMeasure);

			if (CheckInputCoordData(tCoordWork))
			{
				// Without a station setup, only the log is written, and the screen still moves on.
				if (!ReferencePotionRecordTool.CheckStationSetup(this.DataCenter))
				{
					await MesBox.ShowWarningAsync(Resources.CommonMessage_SaveLogOnly);
					SurveyOffsetLogTool.LogWrite(Data);
					MesBox.ShowRecordLogMessage();
					return true;
				}

				// 重複はあり得ない処理だが、採用した観測法には一応不存在の場合の処理を記載
				if (await ReferencePotionRecordTool.CheckSameName(this.Data.DataCenter, coord))
				{
					// ＤＢに記録
					bool ret = await ReferencePotionRecordTool.RecordToDB_Coordinate(this.DataCenter, coord, this.Data.RawDataPT);
					// The log is written whether or not the DB record succeeded. ShowMessage then
					// reports which of the two happened.
					SurveyOffsetLogTool.LogWrite(Data);
					ReferencePotionRecordTool.ShowMessage(ret);

					// 次画面へ
					return true;
				}
			}

			// Invalid input or a name clash keeps the user on this screen.
			return false;
		}
	}
}
