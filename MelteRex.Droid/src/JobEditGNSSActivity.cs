/*
 * Activity for the post-edit screen. Its title comes from AppResources.JobManagerTitle_Edit. On
 * creation it hosts a JobEditGNSSFragment, passing the saved-state bundle to StartFragment. An
 * exception during creation is shown with MesBox.ShowUnexpected instead of propagating.
 */
using System;
using Android.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>後編集の処理を行うActivityクラスです</summary>
    [Activity]
    public class JobEditGNSSActivity : BaseActivity
    {
        #region Properties

        /// <summary>アプリケーション名称を取得します</summary>
        public override string ApplicationTitle { get { return AppResources.JobManagerTitle_Edit; } }

        #endregion

        #region Methods

        /// <summary>アクティビティを作成すると同時に、アプリケーション表示とFragment呼び出しを実行する</summary>
        /// <param name="bundle">Activityによって以前に凍結された状態を含むBundle</param>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                this.StartFragment(bundle, typeof(JobEditGNSSFragment));
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
    }
}
