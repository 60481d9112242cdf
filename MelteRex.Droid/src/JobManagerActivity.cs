/*
 * Job management activity titled with the job-select caption. It runs the shared base setup and
 * then opens JobSelectFragment, but only on first creation; a recreated instance keeps the
 * fragments restored from saved state.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary> ジョブ管理 </summary>
    [Activity()]
    public class JobManagerActivity : BaseActivity
    {
        #region Overrideプロパティ
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Job_JobSelect;
            }
        }
        #endregion

        #region Overrideメソッド
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(JobSelectFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
