using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Class SurveyOffsetResultView
	/// </summary>
	public class SurveyOffsetResultView : BaseView
	{
		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		/// <value>The data.</value>
		private BaseStakeoutOffsetLogic Data { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="SurveyOffsetResultView"/> class.
		/// </summary>
		/// <param name="data">The base stakeout offset logic</param>
		public SurveyOffsetResultView(BaseStakeoutOffsetLogic data)
			: base()
		{
			// Set parameters
			Data = data;

			// Initialize View
			ViewList = new System.Collections.Generic.List<BaseViewObject>();
			// ViewList starts empty and is filled in OnInitialzeView from the offset result.
			LayoutType = LayoutType.Normal;
			ViewTitle = Resources.CommonTitle_MeasureResult;
		}

		/// <summary>
		/// F1キー押下後の結果確認処理
		/// </summary>
		/// <returns>true:記録に移動しない</returns>
		public bool DoWork()
		{
			// The log is written with no DB record. The screen moves on only when data exists.
			if (Data != null)
			{
				// ログデータ記録
				SurveyOffsetLogTool.LogWrite(Data);
				// ログ記録のメッセージ
				MesBox.ShowRecordLogMessage();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called when [initialize view].
		/// </summary>
		public override void OnInitialzeView()
		{
			// Varients
			ObveDex.Mobile.Common.Calculation.LineOffsetResult lineOffsetResult = null;
			// This defaults to the start point. Only a line offset uses the chosen reference
			// position. A curve always shows P1.
			ReferencePositionType refPoint = ReferencePositionType.StartPoint;

			switch (Data.DataType)
			{
				case BaseStakeoutOffsetLogic.Data_Type.Line:
					lineOffsetResult = (Data as StakeoutLineOffsetLogic).LineOffsetResult;
					refPoint = Data.ReferencePositionType;
					break;
				case BaseStakeoutOffsetLogic.Data_Type.Curve:
					lineOffsetResult = (Data as StakeoutCurveOffsetLogic).CurveOffsetResult;
					refPoint = ReferencePositionType.StartPoint;
					break;
			}

			// Clear View lines
			BaseStakeoutOffsetLogic data = this.Data;
			System.Collections.Generic.List<BaseViewObject> vobj = this.ViewList;

			// If the data type is neither Line nor Curve, the result stays null and the list is
			// left as it was.
			if (data != null && vobj != null && lineOffsetResult != null)
			{
				CoordinateResources prm = new CoordinateResources();
				// The coordinate display settings are read before the rows are formatted.
				prm.ReadPrm();
				vobj.Clear();

				// Result
				ListTool.AddList(Util.AddBrackets(Resources.CommonTitle_MeasureResult), string.Empty, ref vobj);
				ListTool.AddList(Resources.SurveyLineOffset_OffsetLength, lineOffsetResult.OffsetLength, ref vobj);
				ListTool.AddList(Resources.SurveyLineOffset_OffsetWidth, lineOffsetResult.OffsetWidth, ref vobj);

				// Show height data in 3D mode only
				if (SurveyLineOffsetMeasureTSView.GetDimention(data) == Dimention.Dimention_3D)
				{
					// The vertical offset is listed only for 3D, so 2D jobs do not show a
					// meaningless height.
					ListTool.AddList(Resources.Items_VD, lineOffsetResult.OffsetHeight, ref vobj);
				}

				// Space
				ListTool.AddList(string.Empty, string.Empty, ref vobj);

				// SS Coord
				ListTool.AddList(Util.AddBrackets(Resources.CommonCoordType_SS), string.Empty, ref vobj);
				ListTool.AddListVertical3D(data.CoordPT, prm, ref vobj);

				// Space
				ListTool.AddList(string.Empty, string.Empty, ref vobj);

				// CP Coord
				ListTool.AddList(Util.AddBrackets(Resources.CommonCoordType_CP), string.Empty, ref vobj);
				// The control point shown matches the reference position used: P1 for the start,
				// P2 for the end.
				ListTool.AddListVertical3D(refPoint == ReferencePositionType.StartPoint ? data.CoordP1 : data.CoordP2, prm, ref vobj);
			}
		}
	}
}
