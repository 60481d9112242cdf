/*
 * Builds the basic-measurement save-type submenu with two items: record raw data and station
 * setup. The items are filled into ViewList when the view is initialized. IsExsitLastStation asks
 * SurveyBasicRecordFlow on each read whether a last station exists, so the caller can decide
 * whether that choice is usable.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 　測量＞基本測量　観測データの保存：保存形式サブメニュー
	/// </summary>
	public class SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView : BaseView
	{
		#region Enum
		/// <summary>
		/// メニュー項目
		/// </summary>
		public enum MenuItem
		{
			/// <summary>
			/// RecordRawData is 0 and StationSetup is 1. The aliases below share those values, so a
			/// switch on either name matches the same item.
			/// </summary>
			RecordRawData,

			StationSetup,
			// Names the Android screens use.
			CreateLastStation = RecordRawData,
			SetUpStation = StationSetup,
		}
		#endregion

		#region Constructors
		/// <summary>
		/// コンストラクタ隠蔽
		/// </summary>
		private SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView()
		{
		}
		public SurveyBasicMeasureSaveRawDataSaveTypeSubMenuView(DataCenter dataCenter)
		{
			DataCenter = dataCenter;

			this.Initialize();
		}
		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			this.ViewList = new List<BaseViewObject>();

			this.ViewTitle = Properties.Resources.MainMenu_Survey_Basic;

			this.LayoutType = LayoutType.SubMenu;
		}
		#endregion

		#region Properties
		/// <summary>
		/// DataCenter
		/// </summary>
		DataCenter DataCenter { get; set; }
		/// <summary>
		/// 観測データの保存で単点測定をロードしたかどうか(前回の設置点を使用メニュー活性判定に使用する)
		/// </summary>
		public bool IsExsitLastStation {
			get
			{
				// Evaluated on every access rather than cached, so it follows the current
				// DataCenter state.
				return 
					( SurveyBasicRecordFlow.GetLastStation( this.DataCenter ) != null );
			}
		}
		#endregion
		#region Protected virtual methods
		/// <summary>
		/// 初期化
		/// </summary>
		public override void OnInitialzeView()
		{
			// The local refers to the same list object as ViewList, and AddMenuItem fills it in
			// place, so ViewList receives the items.
			List<BaseViewObject> viewList = this.ViewList;
			AddMenuItem(ref viewList);
		}
		/// <summary>
		/// メニュー項目追加
		/// </summary>
		/// <param name="list"></param>
		static void AddMenuItem(ref List<BaseViewObject> list)
		{
			if (list != null)
			{
				// Clearing first keeps a repeated initialization from duplicating the items.
				list.Clear();

				ListTool.AddMenuItem( (int)MenuItem.RecordRawData , Properties.Resources.BasicMeasureSubMenu_SaveRawData , MenuItem.RecordRawData , ref list );
				ListTool.AddMenuItem( 0 , Properties.Resources.BasicMeasureSubMenu_StationSetup , MenuItem.StationSetup , ref list );
			}
		}
		#endregion
	}
}
