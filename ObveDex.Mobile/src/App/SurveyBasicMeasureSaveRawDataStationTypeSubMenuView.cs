/*
 * Builds the submenu for choosing how the station is entered: reuse the last station or enter a
 * dummy station. The two items are written into ViewList when the view is initialized, replacing
 * anything it held before.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 基本測量、観測データの保存、設置点入力方法サブメニュー
	/// </summary>
	public class SurveyBasicMeasureSaveRawDataStationTypeSubMenuView : BaseView
	{
		/// <summary>
		/// 設置点入力方法メニュー項目
		/// </summary>
		public enum MenuItem
		{
			/// <summary>前回の設置点を使用</summary>
			UseLastStation,
			
			/// <summary>ダミー局設置</summary>
			InputDumyStation,
			// Names the Android screens use.
			LastStation = UseLastStation,
			/// <summary>
			/// Each alias equals its original member: LastStation is 0 and DummyStation is 1.
			/// </summary>
			DummyStation = InputDumyStation,
		}

		#region Constructors
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SurveyBasicMeasureSaveRawDataStationTypeSubMenuView()
		{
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

		#region Protected virtual methods
		/// <summary>
		/// 画面初期化
		/// </summary>
		public override void OnInitialzeView()
		{
			List<BaseViewObject> viewList = this.ViewList;
			AddMenuItem(ref viewList);
		}
		/// <summary>
		/// メニュー項目追加
		/// </summary>
		/// <param name="list"></param>
		static void AddMenuItem(ref List<BaseViewObject> list)
		{
			if ( list != null )
			{
				// The list is cleared and refilled in place, so ViewList, which holds the same
				// object, receives the items.
				list.Clear();
				ListTool.AddMenuItem( (int)MenuItem.UseLastStation , Properties.Resources.BasicMeasureSubMenu_LastStation , MenuItem.UseLastStation , ref list);
				ListTool.AddMenuItem( 0 , Properties.Resources.BasicMeasureSubMenu_DumyStation , MenuItem.InputDumyStation , ref list);
			}
		}
		#endregion
	}
}
