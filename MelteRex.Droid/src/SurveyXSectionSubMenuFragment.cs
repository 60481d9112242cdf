/*
 * Builds the sub-menu screen from SurveyXSectionSubMenuView and routes each tapped list entry to
 * the next screen. A tap resolves the clicked ViewDetail to a MenuItem value. COORD_SETTING opens
 * the coordinate-settings tab fragment directly. LINE_ADD and COORD_SHOW first replace
 * GlobalData.DataEditLogic with a freshly initialized instance built on GlobalData.DataCenter.
 * LINE_ADD then opens the road manager list when a road is already open, and otherwise asks the
 * user and launches road selection on consent; COORD_SHOW also creates a new shared
 * SurveyXSectionEditLogic before opening the manager fragment.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    //=========================================================================
    // 「測量」−「横断測設」−「横断幅員測設」−「横断管理」フラグメントクラスです。
    // SurveyXSectionSubMenuView.cs
    //=========================================================================
    public class SurveyXSectionSubMenuFragment : BaseFragment
    {
        //=========================================================================
        // 継承フラグメントでオーバーロードされたビュークラスを作成するメソッドです。
        // dataCenter	: TrsmobileC.DLLのDataCenterクラスインスタンス
        // 【戻値】		: ビュークラスインスタンス
        //=========================================================================
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new SurveyXSectionSubMenuView();
        }

        //=========================================================================
        // 一覧表のアイテムをクリックするメソッドです。
        // sender	: イベント発行元
        // e		: イベント情報
        //=========================================================================
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Entries for which GetMenuItem yields false are ignored, and any MenuItem value
                // not listed in the switch falls through without action.
                var item = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // 「横断追加」
                // 「線形追加」
                // 「横断管理」
                if (item.GetMenuItem(out SurveyXSectionSubMenuView.MenuItem menuItem))
                {
                    switch (menuItem)
                    {
                        case SurveyXSectionSubMenuView.MenuItem.COORD_SETTING:
                            StartFragmentEx(typeof(SurveyXSectionCoordSettingsTabFragment));
                            break;

                        case SurveyXSectionSubMenuView.MenuItem.LINE_ADD:
                            // A new DataEditLogic replaces any previous one on GlobalData and is
                            // initialized before any screen below is started.
                            GlobalData.DataEditLogic = new DataEditLogic(GlobalData.DataCenter);
                            GlobalData.DataEditLogic.Initialize();

                            JobRoadCheck jobRoadCheck = new JobRoadCheck(GlobalData.DataCenter);

                            // With an open road the manager list opens at once; otherwise the user
                            // is asked, and a refusal leaves the menu as it is.
                            if (jobRoadCheck.IsOpenRoad)
                            {
                                StartFragmentEx(typeof(SurveyXSecRoadXSecManagerListFragment));
                            }
                            else
                            {
                                if (await jobRoadCheck.ShowQuestion_SelectRoad())
                                {
                                    ActivityParents.StartActivityModule(typeof(RoadSelectActivity));
                                }
                            }
                            break;

                        case SurveyXSectionSubMenuView.MenuItem.COORD_SHOW:
                            GlobalData.DataEditLogic = new DataEditLogic(GlobalData.DataCenter);
                            GlobalData.DataEditLogic.Initialize();

                            // 協定座標計算処理
                            GlobalData.SurveyXSectionEditLogic = new SurveyXSectionEditLogic(GlobalData.DataCenter);
                            // Flag is set on the new logic's manage data before the manager
                            // fragment is started, and the earlier SurveyXSectionEditLogic on
                            // GlobalData is replaced.
                            GlobalData.SurveyXSectionEditLogic.XSecManageData.Flag = true;
                            StartFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from navigation or logic setup, including those after the awaited
                // question, are shown here rather than leaving the async void handler.
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
