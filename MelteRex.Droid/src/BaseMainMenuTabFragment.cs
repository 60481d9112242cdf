/*
 * Base for the main-menu tab sheets. AddTab fills a FragmentTabHost with tabs whose indicator is a
 * SideTabContentView. OnStart runs on every display and does three things. It rechecks the stored
 * authorization code and opens AuthorizationCheckActivity when the code is empty or rejected. It
 * offers to resume a saved job when a job name is recorded. It calls the subclass's
 * OnMainMenuChange when the cumulative distance holds double.MaxValue. Resuming goes from
 * JobReturn to DoWork under a progress dialog, and DoWork sets GlobalData.IsJobRetrun on success.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>アプリケーションのベースとなるメインメニュータブシートのフラグメントのクラスです</summary>
    public abstract class BaseMainMenuTabFragment : BaseDependOnOSFragment
    {
        #region Methods

        /// <summary>メインメニュ表示項目を切り替える</summary>
        public abstract void OnMainMenuChange();

        /// <summary>メニューのタブを作成する</summary>
        /// <param name="tabHost">FragmentViewをHostしているFragment</param>
        /// <param name="name">表示するタブ名</param>
        /// <param name="iconID">タブ表示アイコンのResource</param>
        /// <param name="fragmentType">タブ選択時に遷移するFragmentのタイプ</param>
        protected void AddTab(FragmentTabHost tabHost, string name, int iconID, System.Type fragmentType)
        {
            // The tab name is also used as the tab spec's tag.
            Android.Widget.TabHost.TabSpec tabSpec = tabHost.NewTabSpec(name);

            View pc = new SideTabContentView(this.Activity, name, iconID);

            tabSpec.SetIndicator(pc);

            // Class.FromType turns the .NET type into the Java class the tab host instantiates for
            // this tab; no arguments bundle is passed.
            tabHost.AddTab(tabSpec, Class.FromType(fragmentType), null);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                var appData = new AuthCodePrmIO();
                appData.Read();

                // An empty or missing code leaves result false, so the authorization screen opens
                // without CheckPassCode being called.
                bool result = false;
                string passCode = appData.AuthorizationCode;
                if (!string.IsNullOrEmpty(passCode))
                {
                    result = AuthCheck.CheckPassCode(passCode);
                }

                if (!result)
                {
                    Intent intent = new Intent(this.Context, typeof(AuthorizationCheckActivity));
                    // Execution continues after starting the activity, so the job-return and menu
                    // checks below still run.
                    this.StartActivity(intent);
                }

                // 現場復帰
                JobReturnPrmIO jobReturnIO = new JobReturnPrmIO();
                jobReturnIO.Read();
                if (!string.IsNullOrEmpty(jobReturnIO.JobName))
                {
                    // Posting defers JobReturn until after OnStart has returned, so the question
                    // is shown from the message loop rather than inside the lifecycle callback.
                    Handler handler = new Handler();
                    handler.Post(this.JobReturn);
                }

                // 表示項目を切り替える
                if (GlobalData.SelectData.CumulativeDist == (Distance)double.MaxValue)
                {
                    GlobalData.SelectData.CumulativeDist = Distance.DataEmpty;

                    this.OnMainMenuChange();
                }
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>確認後の処理を行います</summary>
        private async void JobReturn()
        {
            // Declining clears the saved job-return data that OnStart read.
            if (await JobReturntView.ShowQuestionAsync())
            {
                this.Progress = new CustomProgressDialog(this.Activity);
                this.Progress.Message = AppResources.CommonMessage_ProgressDoing;
                // Progress is stored on the fragment so that DoWork can dismiss it when finished.
                this.Progress.Show(this.DoWork);
            }
            else
            {
                JobReturnPrmIO.Clear();
            }
        }

        /// <summary>個別の処理を行います</summary>
        private async void DoWork()
        {
            try
            {
                JobReturntView view = new JobReturntView(GlobalData.DataCenter, GlobalData.JobLogic);
                if (await view.DoWork())
                {
                    GlobalData.IsJobRetrun = true;
                }
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            finally
            {
                // Dismissing in finally closes the dialog whether the work succeeds, returns false
                // or throws.
                this.Progress.Dismiss();
            }
        }

        #endregion
    }
}
