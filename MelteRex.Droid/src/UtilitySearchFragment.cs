/*
 * Provides the search utility. A tab container holds search and joystick pages, with swiping
 * disabled and the search tab selected on the first start. The search page shows a progress dialog
 * that runs the instrument search: a cancelled search finishes the module, and otherwise OK is
 * re-enabled on the UI thread. The dialog's cancel button calls SearchCancel, and each resume
 * cancels any search already running. UtilityTSModeFragment only creates its view.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;


namespace MelteRex.Droid
{
	// ユーティリティ/サーチ
	public class UtilitySearchTabFragment : BaseTabFragment
	{
		/// <summary>
		/// Ensures the tab is forced to Search only on the first OnStart. Later restarts keep
		/// whichever tab the user chose.
		/// </summary>
		private bool _isFirst = true;

		/// <summary>The tabs, in the order OnCreate adds them.</summary>
		private enum TabName
		{
			Search,
			Joystick,
		}


		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				// 表示するメニュー
				TabContent menu1 = new TabContent(typeof(UtilitySearchFragment), "サーチ");
				TabContent menu2 = new TabContent(typeof(UtilityJoystickFragment), "ジョイスティック");

				// メニュー追加
				TabContentList.Add(menu1);
				TabContentList.Add(menu2);

				// スワイプしても変わらないように
				Swipeable = false;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		public override void OnStart()
		{
			try
			{
				base.OnStart();
				if (_isFirst)
				{
					// The enum value is used as the tab index, so TabName must follow the Add
					// order in OnCreate.
					CurrentTab = (int)(TabName.Search);
					_isFirst = false;
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

	}
	public class UtilitySearchFragment : BaseFragment
	{

		#region ビュー生成メソッド
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new UtilitySearchView(GlobalData.TSControl);
		}
		#endregion

		#region ボタンイベント
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				VisibleButtonOK = true;
				ButtonOKCaption = AppResources.CommonCaption_Start;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		public override void OnResume()
		{
			try
			{
				base.OnResume();
				if (GlobalData.TSControl != null)
				{
					GlobalData.TSControl.CancelSearch();
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
		// OKボタンクリック
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				EnabledButtonOK = false;

				// The dialog runs DoSearch and routes its cancel button to cancelEvent. OK stays
				// disabled until DoSearch re-enables it.
				Progress = new CustomProgressDialog(Activity, string.Empty, cancelEvent);
				Progress.Message = AppResources.CommonMessage_ProgressSearching;
				Progress.Show(DoSearch);
			}
			catch (Exception e1)
			{
				MesBox.ShowUnexpected(e1);
			}
		}

		//検索
		private async void DoSearch()
		{
			try
			{
				if (Instance is UtilitySearchView instance)
				{
					// True means the search was cancelled, which ends the whole module.
					bool _canceled = await instance.Search(true);
					if (Progress != null && Progress.IsShowing)
					{
						Progress.Dismiss();
						Progress = null;
					}
					if (_canceled)
					{
						FinishModule();
					}
					else if (Activity != null)
					{
						Activity.RunOnUiThread(() =>
						{
							EnabledButtonOK = true;
							return;
						});
					}
				}
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		// キャンセル時
		private async void cancelEvent(object sender, Android.Content.DialogClickEventArgs e)
		{
			try
			{
				if (Instance is UtilitySearchView instance)
				{
					await instance.SearchCancel();
				}
			}
			catch (Exception e1)
			{
				MesBox.ShowUnexpected(e1);
			}
		}

		#endregion

		#region オプションボタン

		// アイテム選択時
		protected override void OnOptionsItemSelected(object sender, EventArgs e)
		{
			try
			{
				base.OnOptionsItemSelected(sender, e);

				// メニューアイテム
				UtilitySearchView.OptionMenuItem item = 0;
				// item starts at the first enum value and is overwritten by GetMenuItem. Only
				// JoyStick is handled, and it opens the joystick page through StartFragmentEx.
				if (SelectItemData.GetMenuItem(sender, ref item))
				{
					if (item == UtilitySearchView.OptionMenuItem.JoyStick)
					{
						StartFragmentEx(typeof(UtilityJoystickFragment));
					}
				}
			}
			catch (Exception e1)
			{
				MesBox.ShowUnexpected(e1);
			}
		}
		#endregion

		#region 終了時の処理

		// ビュー中断
		public override void OnPause()
		{
			try
			{
				base.OnPause();
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		// ビュー破棄
		public override void OnDestroy()
		{
			try
			{
				base.OnDestroy();
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		#endregion
	}

  public class UtilityTSModeFragment : BaseFragment
  {
    #region ビュー生成メソッド

    protected override BaseView OnCreateInstance(DataCenter dataCenter)
    {
      // The view is built from the shared instrument control and does not use the dataCenter
      // parameter.
      return new UtilityTSModeView(GlobalData.TSControl);
    }
    #endregion
  }
}
