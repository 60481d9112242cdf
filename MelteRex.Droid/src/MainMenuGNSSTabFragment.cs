/*
 * Main menu for GNSS work. OnCreateView inflates the tab sheet and sets up a FragmentTabHost on
 * the child fragment manager. It adds up to five tabs: job, survey, stakeout, COGO and utility,
 * each only when MainMenuTabGNSSView returns resources for it. After the base checks, OnStart ends
 * a GNSS survey that is still flagged as started and logs the GNSS measurement settings.
 * OnMainMenuChange switches to the TS main menu, going back to it when FindFragmentEx finds it and
 * otherwise starting it.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>メインメニュータブシートのフラグメントのクラスです</summary>
    public class MainMenuGNSSTabFragment : BaseMainMenuTabFragment
    {
        #region Methods

        /// <summary>ビューが作られたとき処理</summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MainMenu_TabSheet, container, false);

            var tabHost = view.FindViewById<FragmentTabHost>(Android.Resource.Id.TabHost);
            // Setup must run before any tab is added; realtabcontent is the container that
            // receives each tab's fragment.
            tabHost.Setup(this.Activity, ChildFragmentManager, Resource.Id.realtabcontent);

            MainMenuTabGNSSView tabView = new MainMenuTabGNSSView();

            // A null item skips that tab, so the tabs shown follow the resources the view returns,
            // in this fixed order.
            BaseMainMenuTabView.TabItem item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Job);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuJobGNSSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Survey);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuSurveyGNSSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Stakeout);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuStakeoutGNSSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Cogo);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuCogoGNSSFragment));
            }

            item = tabView.GetMenuItemResources(BaseMainMenuTabView.TabItemType.Utility);
            if (item != null)
            {
                this.AddTab(tabHost, item.Text, item.IconID, typeof(MainMenuUtilityGNSSFragment));
            }

            return view;
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // The flag is cleared after ending the survey and requesting a stop of
                // positioning, so this block runs only once per started survey.
                if (GlobalData.IsGNSSStartSurvey)
                {
                    GlobalData.GNSSControl.EndSurvey();
                    GlobalData.GNSSControl.BeginStopPositioning();
                    GlobalData.IsGNSSStartSurvey = false;

                    DataCenter dataCenter = GlobalData.DataCenter;
                    // The log record is tied to the data center's log writer and current station.
                    LogRecord record = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                    if (record != null)
                    {
                        record.LogGnssMSRSetting();
                    }
                }
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>メインメニュ表示項目を切り替える</summary>
        public override void OnMainMenuChange()
        {
            if (this.FindFragmentEx(typeof(MainMenuTSTabFragment)))
            {
                this.BackToFragmentEx(typeof(MainMenuTSTabFragment));
            }
            else
            {
                this.StartFragmentEx(typeof(MainMenuTSTabFragment));
            }
        }

        #endregion
    }
}
