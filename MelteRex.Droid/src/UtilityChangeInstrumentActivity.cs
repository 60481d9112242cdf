/*
 * A screen for switching the connected instrument. The activity takes its title from the resources
 * and hosts a single fragment whose view does the work. Pressing OK runs the base handling,
 * disconnects the current communication normally, lets the view apply the change, and then ends
 * the module whether or not the change succeeded. Exceptions are shown through MesBox.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// アプリケーション起動クラス
    /// </summary>
    [Activity]
    public class UtilityChangeInstrumentActivity : BaseActivity
    {
        /// <summary>
        /// アプリケーションのタイトルを表示文字列で取得
        /// </summary>
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Utility_ChangeInstrument;
            }
        }

        /// <summary>
        /// アクティビティ作成時の処理。
        /// </summary>
        /// <param name="bundle">アクティビティの以前保存状態（利用できないことがある）</param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(UtilityChangeInstrumentFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    /// <summary>
    /// アプリケーションフラグメントクラス
    /// </summary>
    public class UtilityChangeInstrumentFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityChangeInstrumentView();
        }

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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                // When Instance is not this view type, the disconnect, the work and the module
                // finish are all skipped.
                var view = Instance as UtilityChangeInstrumentView;
                if (view != null)
                {
                    // The disconnect runs before DoWork, so the view's work always starts with the
                    // normal disconnect already requested.
                    GlobalData.CommDisconnect(GNSSControl.DisconnectMode.Normal);
                    if (view.DoWork())
                    {
                        // Only when DoWork reports success is the selected data's cumulative
                        // distance set to the largest double value.
                        GlobalData.SelectData.CumulativeDist = double.MaxValue;
                    }
                    //アプリケーション終了
                    this.FinishModule();
                }
            }
            catch (Exception e2)
            {
                MesBox.ShowUnexpected(e2);
            }
        }
    }
}
