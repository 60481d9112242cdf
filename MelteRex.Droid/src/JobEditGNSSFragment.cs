/*
 * Post-edit screen whose view object is a JobEditGNSSView on the shared data center. The OK button
 * is made visible on each start. OK runs the view's DoWork and then calls FinishModule.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>後編集を表示・操作するフラグメントのクラスです</summary>
    public class JobEditGNSSFragment : BaseFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new JobEditGNSSView(dataCenter);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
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
                JobEditGNSSView view = this.Instance as JobEditGNSSView;
                if (view != null)
                {
                    // FinishModule runs right after DoWork returns; only an exception from DoWork
                    // or a non-matching Instance prevents it.
                    view.DoWork();
                    this.FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
