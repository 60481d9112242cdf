/*
 * Detail screen for the coordinate list. Its view is built from the global DataCenter rather than
 * from the dataCenter argument, and OnVisibleButton runs after base start-up.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(座標一覧)『詳細』
	/// </summary>
	public class DataEditXSecCoordDetailFragment : BaseDetailFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return new DataEditXSecCoordDetailView(GlobalData.DataCenter);
		}

		/// <summary>
		/// 画面開始
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();
				OnVisibleButton();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
