/*
 * Builds the form-control record-entry screen. The view comes from the shared DataEditLogic and is
 * seeded with the measure point held in its FormCtrlData. On start the OK button is shown with the
 * record caption. Pressing OK runs the view's DoWork, and the fragment closes only when that
 * returns true; exceptions are reported through MesBox.
 */
using System;
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	///  フォーム機能 入力
	/// </summary>
	public class DataEditFormCtrlRecordFragment : BaseFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			var instance = GlobalData.DataEditLogic.GetEditFormCtrlRecordView();

			// データ設定
			instance.SetupData(GlobalData.DataEditLogic.FormCtrlData.FormControlMeasurePoint); 

			return instance;
		}

		/// <summary>
		/// 画面開始
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();
				VisibleButtonOK = true;
				ButtonOKCaption = AppResources.CommonCaption_Record;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// OKボタンのクリック
		/// </summary>
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				var instance = Instance as DataEditFormCtrlRecordView;
				if (instance != null && await instance.DoWork())
				{
					FinishFragmentEx();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
