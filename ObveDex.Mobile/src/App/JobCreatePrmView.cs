/*
 * Builds a settings-style view with a numeric map scale field and two on/off switches for
 * projection correction and CR correction. The constructor loads the given values into these view
 * objects. DoWork reads them back through GetViewData and passes them to
 * JobLogic.SetJobCreatePrmView.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// ジョブ作成のViewです。
	/// </summary>
	public class JobCreatePrmView : BaseView
	{
		#region コンストラクタ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		private JobCreatePrmView()
		{
		}

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="jobLogic">ジョブロジック</param>
		/// <param name="mapScale">現地点において測定してくる場所の投影面上の距離とその距離の回転楕円体上の距離の比</param>
		/// <param name="useProjectionCorrection">投影面上の距離に対して補正を行うかどうか</param>
		/// <param name="useCRCorrection">CR補正を行うかどうか</param>
		internal JobCreatePrmView(JobLogic jobLogic, Distance mapScale, bool useProjectionCorrection, bool useCRCorrection)
	   	{
			// Initalize creates the three view objects, so it must run before the Item assignments
			// below, or they would be null.
			this.Initalize();

			this.JobLogic = jobLogic;
			this.ViewMapScale.Item = mapScale;
			this.ViewUseProjectionCorrection.Item = useProjectionCorrection;
			this.ViewUseCRCorrection.Item = useCRCorrection;
		   }

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		private void Initalize()
		{
			this.ViewList = new List<BaseViewObject>();
			this.ViewTitle = Properties.Resources.JobManagerTitle_Create;
			this.LayoutType = LayoutType.Setting;

			this.ViewMapScale = new ViewDistance();
			this.ViewMapScale.TextMain = Properties.Resources.JobManagerDetail_MapScale;
			this.ViewMapScale.IsAddUnit = false;
			// The value is rounded to a step of 1E-06 (six decimals) and bounded to 0.9996–1.0004,
			// which is 1 ± 0.0004. An input of 1.0005, for example, falls above Max.
			this.ViewMapScale.Round = 1E-06;
			this.ViewMapScale.Max = (Distance)1.0004;
			this.ViewMapScale.Min = (Distance)0.9996;
			this.ViewList.Add(this.ViewMapScale);

			this.ViewUseProjectionCorrection = new ViewBool();
			this.ViewUseProjectionCorrection.TextMain = Properties.Resources.JobManagerDetail_ProjectionCorrection;
			this.ViewList.Add(this.ViewUseProjectionCorrection);

			this.ViewUseCRCorrection = new ViewBool();
			this.ViewUseCRCorrection.TextMain = Properties.Resources.JobManagerDetail_CRCorrection;
			this.ViewList.Add(this.ViewUseCRCorrection);
		}
		#endregion

		#region プロ渋ティ

		/// <summary>
		/// ジョブロジックです。
		/// </summary>
		private JobLogic JobLogic { get; set; }

		/// <summary>
		/// [縮尺係数M] のViewObjectを取得、又は設定します。
		/// </summary>
		public ViewDistance ViewMapScale { get; private set; }

		/// <summary>
		/// [投影面補正] のViewObjectを取得、又は設定します。
		/// </summary>
		public ViewBool ViewUseProjectionCorrection { get; private set; }

		/// <summary>
		/// [曲率補正] のViewObjectを取得、又は設定します。
		/// </summary>
		public ViewBool ViewUseCRCorrection { get; private set; }
		#endregion

		#region メソッド
		/// <summary>
		/// 処理を実施します。
		/// </summary>
		/// <returns>処理が成功したかどうか</returns>
		public bool DoWork()
		{
			// These defaults are all overwritten by GetViewData, and its return value is ignored.
			// DoWork always reports true.
			Distance mapScale = (Distance)1.0;
			bool useProjectionCorrection = false;
			bool useCRCorrection = true;
			this.GetViewData(
				ref mapScale,
				ref useProjectionCorrection,
				ref useCRCorrection);

			this.JobLogic.SetJobCreatePrmView(mapScale, useProjectionCorrection, useCRCorrection);

			return true;
		}

		/// <summary>
		/// Viewから設定した値を取得します。
		/// </summary>
		/// <param name="mapScale">現地点において測定してくる場所の投影面上の距離とその距離の回転楕円体上の距離の比</param>
		/// <param name="useProjectionCorrection">投影面上の距離に対して補正を行うかどうか</param>
		/// <param name="useCRCorrection">CR補正を行うかどうか</param>
		/// <returns>処理が成功したかどうか</returns>
		private bool GetViewData(
			ref Distance mapScale,
			ref bool useProjectionCorrection,
			ref bool useCRCorrection)
		{
			// Each out value is the current Item of its view object, and this method always
			// returns true.
			mapScale = this.ViewMapScale.Item;
			useProjectionCorrection = this.ViewUseProjectionCorrection.Item;
			useCRCorrection = this.ViewUseCRCorrection.Item;
			return true;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		public override void OnInitialzeView()
		{
		}
		#endregion
	}
}
