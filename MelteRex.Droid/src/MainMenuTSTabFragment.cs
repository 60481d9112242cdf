/*
 * Main menu for TS work, mirroring MainMenuGNSSTabFragment. OnCreateView builds the same tab sheet
 * with TS fragments for job, survey, stakeout, COGO and utility. Each tab is added only when
 * MainMenuTabTSView supplies its resources. OnMainMenuChange resets the cumulative distance and
 * switches to the GNSS menu, going back to it when FindFragmentEx finds it and otherwise starting
 * it.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Support.V4.App;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>メインメニュータブシートのフラグメントのクラスです</summary>
    public class MainMenuTSTabFragment : BaseMainMenuTabFragment
    {
        #region Methods

        /// <summary>ビューが作られたとき処理</summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MainMenu_TabSheet, container, false);

            var tabHost = view.FindViewById<FragmentTabHost>(Android.Resource.Id.TabHost);
            // The child fragment manager and content container are bound before AddTab is called,
            // which the tab host requires.
            tabHost.Setup(this.Activity, ChildFragmentManager, Resource.Id.realtabcontent);

            MainMenuTabTSView tabView = new MainMenuTabTSView();
            // A null item skips that tab, so only the tabs the view provides are shown, in this
            // order.
            BaseMainMenuTabView.TabItem item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Job);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuJobTSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Survey);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuSurveyTSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Stakeout);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuStakeoutTSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Cogo);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuCogoTSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Utility);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuUtilityTSFragment));
            }

            return view;
        }

        /// <summary>メインメニュ表示項目を切り替える</summary>
        public override void OnMainMenuChange()
        {
            // Resetting to DataEmpty keeps the double.MaxValue check in the base OnStart from
            // switching menus again.
            GlobalData.SelectData.CumulativeDist = Distance.DataEmpty;

            if (this.FindFragmentEx(typeof(MainMenuGNSSTabFragment)))
            {
                this.BackToFragmentEx(typeof(MainMenuGNSSTabFragment));
            }
            else
            {
                this.StartFragmentEx(typeof(MainMenuGNSSTabFragment));
            }
        }

        #endregion
    }
}
