/*
 * Tab where the user picks a known point for the resection with a coordinate picker placed below a
 * help title. The picker searches with ControlSelectCode when IsFormCtrl is set and with
 * ControlAll otherwise, and its input history is kept under its own stack path. CheckInputData
 * validates the picked point against the points already in the resection array. GetCoordinate
 * returns the selection, saves it to the history and clears the picker for the next point.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class StationResectionPointSelectView : BaseStationResectionPointView
	{
		public StationResectionPointSelectView(StationResectionPointLogicData resectionPointData)
			: base(resectionPointData)
		{
			this.Initialize(resectionPointData.DataCenter);
			this.SetSearchPointType(resectionPointData.IsFormCtrl);
		}

		private void Initialize(DataCenter dataCenter)
		{
			var title = new ViewTitle();	//ヘルプ用のメッセージ貼っつけ
			title.TextMain = Properties.Resources.StationResection_HelpMessage;
			title.ViewControlSize = ViewControlSize.Small;
			title.BackColor = Color.LightGray;
			this.ViewList.Add(title);

			//　座標入力UIの登録
			this.ViewCoord = new ViewSurveyCoordinate(dataCenter);
			this.ViewCoord.TextMain = Properties.Resources.StationDetail_ResectionPoint;

			//　スタックのパス名を変更
			this.ViewCoord.StackPath = StackTool.GetStackPath(dataCenter, "Station\\CoordResection");
			this.ViewList.Add(this.ViewCoord);
		}

		private void SetSearchPointType(bool mode)
		{
			CoordSelectModule.Type searchType = mode ? CoordSelectModule.Type.ControlSelectCode : CoordSelectModule.Type.ControlAll;
			this.ViewCoord.SearchPointType = searchType;
		}

		#region プロパティ

		public ViewSurveyCoordinate ViewCoord
		{
			get;
			private set;
		}

		public static String TabName
		{
			get
			{
				return Properties.Resources.CommonMenuItem_CoordSelect;
			}
		}

		#endregion


		#region 初期化

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void OnInitialzeView()
		{
            MapInfo.VisibleCadControl = false;
		}
		#endregion

		/// <summary>
		/// 入力データが適正で既知点かどうかのチェック
		/// </summary>
		public async Task<bool> CheckInputData()
		{
			return await StationResectionTools.CheckInputData(ResectionPointData, ViewCoord.Item, ResectionType.Resection, ResectionPointData.ResectionArray);
		}

		/// <summary>
		/// 座標を取得する、ビューの座標をリフレッシュする。
		/// </summary>
		public SurveyCoordinate GetCoordinate()
		{
			// The item is read before the picker is reset, so the caller receives the user's
			// selection and not the empty replacement.
			SurveyCoordinate coord = this.ViewCoord.Item;

			//　入力データとして選択された座標をスタックに保存
			this.ViewCoord.WriteStack();

			//　次回入力のために空のデータで座標Viewを作成しなおす
			this.ViewCoord.Item = new SurveyCoordinate();

			return coord;
		}
	}
}
