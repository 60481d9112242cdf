/*
 * Starts corner stakeout. On create it builds a StakeoutCornerLogic and a StakeoutLogic on the
 * shared DataCenter and opens a submenu; on destroy it clears the shared map zoom range. The
 * submenu records on the corner logic how corner coordinates are chosen, then opens the parameter
 * fragment. That fragment builds its view on the corner logic, shows OK, and moves on to the
 * reference position fragment when the view's DoWork succeeds.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// StakeoutCornerActivityのアクティビティ
	/// </summary>
	[Activity]
	public class StakeoutCornerActivity : BaseActivity
	{
		#region "base"

		/// <summary>
		/// アプリケーションのタイトル
		/// </summary>
		public override string ApplicationTitle
		{
			get
			{
				return AppResources.MainMenu_Stakeout_Corner;
			}
		}

		/// <summary>
		/// 画面を作成したとき
		/// </summary>
		/// <param name="bundle"></param>
		protected override void OnCreate(Bundle bundle)
		{
			try
			{
                base.OnCreate(bundle);

                // ロジッククラスをインスタンス化する
                GlobalData.StakeoutCornerLogic = new StakeoutCornerLogic(GlobalData.DataCenter);

                // ロジッククラスをインスタンス化する
                GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);

                this.StartFragment(bundle, typeof(StakeoutCornerSubMenuFragment));
            }
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

        /// <summary>
        /// 破棄するとき
        /// </summary>
        protected override void OnDestroy()
        {
            try
            {
                // The corner map tab saves ZoomRangeLocal on pause. Clearing it here means the
                // next corner session starts without the previous zoom window.
                GlobalData.ZoomRangeLocal = null;
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// StakeoutCornerSubMenuのフラグメント
    /// </summary>
    public class StakeoutCornerSubMenuFragment : BaseFragment
	{
		#region "base"

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			return new StakeoutCornerSubMenuView();
        }

        /// <summary>
        /// リストがクリックされたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                StakeoutCornerSubMenuView.MenuItem id = StakeoutCornerSubMenuView.MenuItem.Stakeout;
                // When GetMenuItem returns false, for example for a null ViewDetail, no menu value
                // is applied and nothing opens.
                if (SelectItemData.GetMenuItem(viewDetail, ref id))
                {
                    switch (id)
                    {
                        case StakeoutCornerSubMenuView.MenuItem.Stakeout:
                            // SelectWayCoord later drives the continue flag in the point select
                            // list and map. Stakeout (SelectFromDB) gives false, and Measure
                            // (Survey) gives true.
                            GlobalData.StakeoutCornerLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.SelectFromDB;
                            this.StartFragmentEx(typeof(StakeoutCornerPrmFragment));
                            break;

                        case StakeoutCornerSubMenuView.MenuItem.Measure:
                            GlobalData.StakeoutCornerLogic.SelectWayCoord = BaseReferncePositionData.DefSelectWayCoord.Survey;
                            this.StartFragmentEx(typeof(StakeoutCornerPrmFragment));
                            break;

                        default:
                            break;
					}
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// StakeoutCornerPrmのフラグメント
    /// </summary>
    public class StakeoutCornerPrmFragment : BaseReferencePositionFragment
	{
		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseReferencePositionView OnCreateInstance(ObveDex.Mobile.App.DataCenter dataCenter)
		{
			// The view is built on the shared corner logic, so the SelectWayCoord chosen in the
			// submenu is visible to it.
			return new StakeoutCornerPrmView(GlobalData.StakeoutCornerLogic);
		}

		/// <summary>
		/// 開始したとき
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();

                VisibleButtonOK = true;
            }
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// OKボタンがクリックされたとき
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				// The base OK handling runs first; only a true result from the view's DoWork leads
				// on to the reference position screen.
				base.OnButtonOKClick(sender, e);

				var instance = this.Instance as StakeoutCornerPrmView;
				if (instance != null)
				{
					// 画面表示せずにDoWorkする
					if (instance.DoWork())
					{
						// 基準点選択画面へ遷移
						StartFragmentEx(typeof(StakeoutCornerReferencePositionFragment));
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
