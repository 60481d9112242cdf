/*
 * Screen for saving one total-station observation in basic measurement. It shows point name,
 * target height, code and memo rows, then validates the name and stores the data. SetTSRawData
 * must be called before OnInitialzeView, because that method reads the stored raw data and the
 * DataCenter's current station. DoWork then passes the row values to BasicMsrRecordRawTool. The
 * height and code rows are added only when the conditions checked during initialization hold.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 基本測量：観測データ保存画面
	/// </summary>
	public class SurveyBasicSaveRawDataView : BaseView
	{
		#region Constructors
		/// <summary>
		/// コンストラクタ隠蔽
		/// </summary>
		private SurveyBasicSaveRawDataView()
		{
		}
		public SurveyBasicSaveRawDataView(DataCenter dataCenter)
		{
			// Initialize runs before DataCenter is assigned, so it cannot rely on DataCenter.
			this.Initialize();
			this.DataCenter = dataCenter;
		}
		#endregion

		#region Properties
		/// <summary>
		/// DataCenter
		/// </summary>
		DataCenter DataCenter { get; set; }
		/// <summary>
		/// 観測データ
		/// </summary>
		TSRawData TSRawData { get; set; }
		/// <summary>
		/// 点名
		/// </summary>
		public ViewString ViewPointName { get; private set; }
		/// <summary>
		/// 高さ
		/// </summary>
		public ViewDistance ViewHeightTarget { get; private set; }
		/// <summary>
		/// コード
		/// </summary>
		public ViewString ViewCode { get; private set; }
		/// <summary>
		/// メモ
		/// </summary>
		public ViewString ViewMemo { get; private set; }
		#endregion
		#region Public methods
		/// <summary>
		/// 観測データ設定
		/// </summary>
		/// <param name="tsRawData"></param>
		public void SetTSRawData(TSRawData tsRawData)
		{
			// Stores a new TSRawData built from the argument instead of the caller's instance.
			TSRawData = new TSRawData(tsRawData);
		}
		#endregion
		#region Protected and private methods
		#region Initialize
		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			this.ViewList = new List<BaseViewObject>();

			this.ViewTitle = Properties.Resources.ViewTitle_SaveRawData;

			this.LayoutType = LayoutType.Normal;

			this.ViewPointName = new ViewString();

			this.ViewHeightTarget = new ViewDistance();

			this.ViewCode = new ViewString();

			this.ViewMemo = new ViewString();
		}
		#endregion

		#region Protected virtual methods
		/// <summary>
		/// 初期化
		/// </summary>
		public override void OnInitialzeView()
		{
			// Rows are cleared and added again on each call, so the rows shown follow the current
			// station and settings.
			ViewList.Clear();

			this.ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;
			this.ViewPointName.Item = this.TSRawData.PointName;
			this.ViewList.Add(this.ViewPointName);

			// 設置点の標高がある場合のみ高さを表示する
			if (this.DataCenter.CurrentStation.InstrumentCoordinate.Z != Distance.DataEmpty)
			{
				this.ViewHeightTarget.TextMain = Properties.Resources.CommonHeight_Target;
				this.ViewHeightTarget.Item = this.TSRawData.TargetHeight;
				this.ViewList.Add(this.ViewHeightTarget);
			}

			// ＣＳＶ入出力でコード取得が設定出きる時のみ表示する
			InportExportPrmIO importExportPrmIO = new InportExportPrmIO();
			importExportPrmIO.Read();
			if (importExportPrmIO.DspCode == true)
			{
				this.ViewCode.TextMain = Properties.Resources.CommonDetail_Attribute;
				this.ViewCode.ImageItemMenu = AppResources.GetImage( Resource.Drawable.Icon_More );
				this.ViewCode.Item = string.Empty;
				this.ViewList.Add(this.ViewCode);
			}

			this.ViewMemo.TextMain = Properties.Resources.CommonDetail_Note;
			this.ViewMemo.Item = string.Empty;
			this.ViewList.Add(this.ViewMemo);
		}
		/// <summary>
		/// 実行処理
		/// </summary>
		/// <returns></returns>
		public async Task<bool> DoWork()
		{
			if ( this.TSRawData != null)
			{
				BasicMsrRecordRawTool tool = new BasicMsrRecordRawTool( this.DataCenter );
				// A failed name check saves nothing and returns false. The height and code values
				// are passed even when their rows were not added to the view.
				if ( await tool.CheckPointName( this.ViewPointName.Item ) == true )
				{
					return tool.AddToDB( this.TSRawData ,
										 this.ViewPointName.Item ,
										 this.ViewHeightTarget.Item ,
										 this.ViewCode.Item ,
										 this.ViewMemo.Item
									   );

				}
			}

			return false;
		}
		#endregion
		#endregion
	}
}
