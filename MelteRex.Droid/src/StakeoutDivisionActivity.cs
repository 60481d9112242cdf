/*
 * Activity for the equal-division point screens. It opens StakeoutDivisionSubMenuFragment on
 * creation and, on destruction, clears the shared zoom range that the division map fragment saves
 * and restores.
 */
using System;

using Android.App;
using Android.Content;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>等分割点画面のアクティビティ</summary>
	[Activity]
	public class StakeoutDivisionActivity : BaseActivity
	{
		/// <summary>タイトルを取得する</summary>
		public override string ApplicationTitle
		{
			get
			{
				return AppResources.MainMenu_Stakeout_Division;
			}
		}

		/// <summary>アプリケーション作成時の処理を行う</summary>
		/// <param name="bundle">保存データ</param>
		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);
				
				StartFragment(bundle, typeof(StakeoutDivisionSubMenuFragment));
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		
		/// <summary>破棄時に呼び出される</summary>
		protected override void OnDestroy()
		{
			try
			{
				// UIが使用するズーム範囲情報を削除
				GlobalData.ZoomRangeLocal = null;

				// The range is cleared before base.OnDestroy, so a later run of this activity
				// starts its map without the previous viewport.
				base.OnDestroy();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
