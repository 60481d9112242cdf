/*
 * Screen for resuming a job. JobReturnActivity sets a fixed title and hosts JobReturnFragment. The
 * fragment sets the back-key mode to None and shows OK and a left button captioned as cancel. OK
 * disables itself and runs the view's DoWork under a progress dialog. On success it sets
 * GlobalData.IsJobRetrun and finishes the module, and the dialog is dismissed in every case. The
 * left button clears IsJobRetrun and the view's data, then finishes the module.
 */
using System;

using Android.Content;
using Android.Support.V4.App;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.App;

#region 現場復帰ボタン押下時処理
namespace MelteRex.Droid
{
    /// <summary>現場復帰を処理メソッドを定義したクラスです</summary>
    [Activity]
    internal class JobReturnActivity : BaseActivity
    {

        #region Properties

        /// <summary>アプリケーション名称を取得します</summary>
        public override string ApplicationTitle { get { return "現場復帰"; } }

        #endregion

        #region Methods

        /// <summary>アクティビティを作成すると同時に、アプリケーション表示とフラグメント呼び出しを実行する</summary>
        /// <param name="bundle">Activityによって以前に凍結された状態を含むBundle</param>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                this.StartFragment(bundle, typeof(JobReturnFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion

    }

    /// <summary>現場復帰を表示・操作するフラグメントのクラスです</summary>
    public class JobReturnFragment : Droid.BaseFragment
    {

        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The dataCenter argument is not used; the view is built from GlobalData.DataCenter
            // and GlobalData.JobLogic, the same pair BaseMainMenuTabFragment uses for its own
            // resume path.
            return new JobReturntView(GlobalData.DataCenter, GlobalData.JobLogic);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.BackKeyMode = BackKeyType.None;
                this.VisibleButtonOK = true;
                this.VisibleButtonLeft = true;
                this.ButtonLeftCaption = AppResources.CommonCaption_Cancel;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>フラグメント レジューム時の処理を実行します</summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>OK ボタンクリック時の処理を実行します</summary>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // OK is disabled first so that a second tap cannot start the work again while it
                // runs.
                this.EnabledButtonOK = false;
                this.Progress = new CustomProgressDialog(this.Activity);
                this.Progress.Message = AppResources.CommonMessage_ProgressDoing;
                // Show takes the work as a ThreadStart; because DoWork is async void, the delegate
                // returns at its first await.
                this.Progress.Show(new System.Threading.ThreadStart(this.DoWork));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>現場復帰の処理を実行します</summary>
        private async void DoWork()
        {
            try
            {
                bool result = false;
                JobReturntView view = this.Instance as JobReturntView;
                if(view != null)
                {
                    result = await view.DoWork();
                }

                // If Instance is missing or of another type, result stays false, so only the
                // dialog is dismissed and the module stays open.
                if (result)
                {
                    GlobalData.IsJobRetrun = true;
                    this.FinishModule();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            finally
            {
                this.Progress.Dismiss();
            }
        }

        /// <summary>左ボタンクリック時の処理を実行します</summary>
        protected override void OnButtonLeftClick(object sender, System.EventArgs e)
        {

            try
            {
                JobReturntView view = this.Instance as JobReturntView;
                if (view != null)
                {
                    // The flag is cleared and Clear is called only when Instance is a
                    // JobReturntView; FinishModule runs either way.
                    GlobalData.IsJobRetrun = false;
                    view.Clear();
                }
                this.FinishModule();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion

    }
}
#endregion
