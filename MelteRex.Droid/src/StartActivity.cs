/*
 * Launches the app: it copies the license file, initializes the sensor driver, sound service and
 * assert file, and then picks the main-menu tab fragment. The choice depends on the installed
 * package and on the stored instrument connection style. A driver license failure reported during
 * InitDriver shows one error dialog, starts the license manager and finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using static ObveDex.Mobile.Communications.GNSSControl;

namespace MelteRex.Droid
{
    [Activity(Label = "LANDRiV-Pro", Icon = "@drawable/icon")]
    public class StartActivity : BaseActivity
    {
        public override string ApplicationTitle { get { return AppResources.CommonMenu_Application; } }

        /// <summary>
        /// Guards the license error so that repeated driver callbacks show only one dialog.
        /// </summary>
        bool IsShowError = false;

        /// <summary>
        /// OnCreate
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // The license file is copied before InitDriver, which receives the license-failure
                // callback.
                SensorManagerTS.CopyLicenseFile();

                // Computed once and used both by driver initialization and by the fragment choice
                // below.
                bool isPackageNormal = AppPackageTool.CheckPackage(AppPackage.Normal);
                SensorManagerTS.InitDriver(this.ApplicationContext, driverManager_LicenseException, isPackageNormal);

                SoundService.Init(this.ApplicationContext);

                Utility.InitAssertFile();

                if (isPackageNormal)
                {
                    ConnectInstrumnetStylePrmIO prmIO = new ConnectInstrumnetStylePrmIO();
                    prmIO.Read();

                    // With the survey package, the stored style picks the GNSS tab or the TS tab;
                    // any style other than GNSS falls to the TS tab.
                    if (AppPackageTool.CheckPackage(AppPackage.SurveyPackage))
                    {
                        if (prmIO.ConnectInstrumnetStyle == ConnectInstrumnetStyle.GNSS)
                        {
                            StartFragment(bundle, typeof(MainMenuGNSSTabFragment));
                        }
                        else
                        {
                            StartFragment(bundle, typeof(MainMenuTSTabFragment));
                        }
                    }
                    else
                    {
                        // Without the survey package, a stored TS style is rewritten to GNSS and
                        // saved, and the GNSS tab is always shown.
                        if (prmIO.ConnectInstrumnetStyle == ConnectInstrumnetStyle.TS)
                        {
                            prmIO.ConnectInstrumnetStyle = ConnectInstrumnetStyle.GNSS;
                            prmIO.Write();
                        }
                        StartFragment(bundle, typeof(MainMenuGNSSTabFragment));
                    }
                }
                else
                {
                    // Any non-Normal package always gets the TS tab, without reading the stored
                    // style.
                    StartFragment(bundle, typeof(MainMenuTSTabFragment));
                }

            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);

            }
        }

        private async void driverManager_LicenseException(object sender, System.Exception ex)
        {
            if (!IsShowError)
            {
                // The flag is set before the await, so a second callback that arrives while the
                // dialog is open returns immediately.
                IsShowError = true;
                await MesBox.ShowErrorAsync("ドライバの初期化に失敗しました。" + System.Environment.NewLine + "管理ツールからBrimeto Driverを選択し、ライセンス認証を行ってください。");
                // Once the dialog is dismissed, the license manager is started and this module is
                // finished.
                Update.StartLicenseManger();
                FinishModule();
            }
        }
    }
}
