/*
 * Provides the base for the main-menu fragments: it keeps the authorization code read at setup and
 * rechecks it on each resume, handles the connection commands in the option menu, and handles
 * closing the app. Derived fragments call SetInstance from their OnCreateInstance override, which
 * sets the Passcode baseline and builds the MainMenuTool their menu handlers use. The Disconnect,
 * Restart and Shutdown commands each ask for confirmation, call GlobalData.CommDisconnect with a
 * matching mode, and then rebuild the option menu through SetOptionMenu. The app-close handler
 * passes the job files to Utility.ScanFile before asking the user, so the scan happens even if the
 * user cancels.
 */
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    public abstract class BaseMainMenuFragment : BaseReferencePositionFragment
    {

        /// <summary>
        /// Passcode
        /// </summary>
        protected string Passcode { get; private set; }

        /// <summary>
        /// MainMenuTool
        /// </summary>
        internal MainMenuTool MainMenuTool { get; private set; }

        /// <summary>
        /// Reads the stored authorization code once to serve as the baseline that OnResume compares
        /// against, then builds MainMenuTool from the supplied DataCenter and the fragment's
        /// ActivityParents.
        /// </summary>
        protected void SetInstance(DataCenter dataCenter)
        {
            var authCodePrmIO = new AuthCodePrmIO();
            authCodePrmIO.Read();
            Passcode = authCodePrmIO.AuthorizationCode;

            BackKeyMode = BackKeyType.None;

            MainMenuTool = new MainMenuTool(dataCenter, ActivityParents);
        }

        /// <summary>
        /// OnResume
        /// </summary>
        public async override void OnResume()
        {
            try
            {
                base.OnResume();

                // The code is read again from storage on every resume, so a value changed while
                // another screen was open is detected here.
                var authCodePrmIO = new AuthCodePrmIO();
                authCodePrmIO.Read();
                string nowPasscode = authCodePrmIO.AuthorizationCode;
                if (Passcode != nowPasscode)
                {
                    // Passcode is updated before the dialog, so a later resume with the same code
                    // does not prompt again even if the dialog does not return true.
                    Passcode = nowPasscode;
                    // The connection is dropped and the module finished only when the dialog
                    // result is exactly true.
                    if (await MesBox.ShowOKAsync(BaseMainMenuView.MainMenuMessage_ChangePassCodeReboot) == true)
                    {
                        ConnectionDisconnect();
                        FinishModule();
                    }
                }

                // Runs on every resume, whether or not the code changed, so the option items
                // reflect the current connection state.
                SetOptionMenu();
            }
            catch (Exception ex)
            {
                // The method is async void, so failures are reported here rather than returned to
                // the caller.
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                BaseMainMenuView.OptionMenuItem item = 0;
                // GetMenuItem maps the sender to an option enum value; when it returns false, no
                // action is taken.
                if (sender.GetMenuItem(out item))
                {
                    switch (item)
                    {
                        case BaseMainMenuView.OptionMenuItem.Disconnect:
                            // Each command is awaited, so its confirmation dialog and menu refresh
                            // finish before the handler returns.
                            await DoDisconnect();
                            break;
                        case BaseMainMenuView.OptionMenuItem.Restart:
                            await DoRestart();
                            break;
                        case BaseMainMenuView.OptionMenuItem.Shutdown:
                            await DoShutdown();
                            break;
                        case BaseMainMenuView.OptionMenuItem.Version:
                            // Version and ProgramInfo open their activities directly, without
                            // confirmation or a change to the connection.
                            ActivityParents.StartActivityModule(typeof(AboutActivity));
                            break;
                        case BaseMainMenuView.OptionMenuItem.ProgramInfo:
                            ActivityParents.StartActivityModule(typeof(ProgramInfoActivity));
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected async override void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
        {
            try
            {
                string applicationTitle = (this.Activity as BaseActivity).ApplicationTitle;
                // Inserts the host activity's application title into the closing message.
                string message = string.Format(BaseMainMenuView.MainMenuMessage_EndAplication, applicationTitle);

                var jobLogic = GlobalData.JobLogic;
                // With no JobLogic, all three scans are skipped, including the registry file.
                if (jobLogic != null)
                {
                    if (!string.IsNullOrEmpty(jobLogic.FullPathDB))
                    {
                        Utility.ScanFile(jobLogic.FullPathDB);
                    }
                    // The log file is scanned only when JobInfo exists and has a non-empty log
                    // path.
                    if (jobLogic.DataCenter.JobInfo != null && !string.IsNullOrEmpty(jobLogic.DataCenter.JobInfo.LogFilePath))
                    {
                        Utility.ScanFile(jobLogic.DataCenter.JobInfo.LogFilePath);
                    }
                    Utility.ScanFile(System.IO.Path.Combine(ConstantData.AppRegistryPath, ConstantData.RegistryFile));
                }

                if (await MesBox.ShowQuestionAsync(message))
                {
                    // Job return parameters are cleared before disconnecting, and only once the
                    // user confirms.
                    JobReturnPrmIO.Clear();
                    ConnectionDisconnect();
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Disconnect, restart and shutdown differ only in the DisconnectMode passed to
        /// CommDisconnect.
        /// </summary>
        private void ConnectionDisconnect()
        {
            GlobalData.CommDisconnect(ObveDex.Mobile.Communications.GNSSControl.DisconnectMode.MotorDisconnect);
        }

        private void ConnectionRestart()
        {
            GlobalData.CommDisconnect(ObveDex.Mobile.Communications.GNSSControl.DisconnectMode.Restart);
            // Restart and shutdown also clear the status bar icon, but only when the host activity
            // is a BaseActivity; a plain disconnect leaves the icon as it is.
            var activityTool = this.Activity as BaseActivity;
            if (activityTool != null)
                activityTool.StatusBar.ClearIcon();

        }

        private void ConnectionShutdown()
        {
            GlobalData.CommDisconnect(ObveDex.Mobile.Communications.GNSSControl.DisconnectMode.Shutdown);
            var activityTool = this.Activity as BaseActivity;
            if (activityTool != null)
                activityTool.StatusBar.ClearIcon();

        }

        /// <summary>
        /// Each Do method catches its own exceptions, so a failure after the dialog is reported
        /// here and not by OnOptionsItemSelected.
        /// </summary>
        private async Task DoDisconnect()
        {
            try
            {
                if (await MesBox.ShowQuestionAsync(BaseMainMenuView.MainMenuMessage_Disconnect))
                {
                    ConnectionDisconnect();
                    SetOptionMenu();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }

        private async Task DoRestart()
        {
            try
            {
                if (await MesBox.ShowQuestionAsync(BaseMainMenuView.MainMenuMessage_Restart))
                {
                    ConnectionRestart();
                    SetOptionMenu();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }

        private async Task DoShutdown()
        {
            try
            {
                if (await MesBox.ShowQuestionAsync(BaseMainMenuView.MainMenuMessage_Shutdown))
                {
                    ConnectionShutdown();
                    SetOptionMenu();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Does nothing unless Instance is a BaseMainMenuView; otherwise it passes the TS and GNSS
        /// controls to the view and rebuilds OptionMenuDatas from the view's list.
        /// </summary>
        private void SetOptionMenu()
        {
            var instance = this.Instance as BaseMainMenuView;
            if (instance != null)
            {
                instance.SetConnectType(GlobalData.TSControl, GlobalData.GNSSControl);
                this.OptionMenuDatas = GetOptionMenuDatas(instance.OptionMenuDatas);
                if (this.Activity != null)
                {
                    // InvalidateOptionsMenu makes Android rebuild the menu from the new data; it
                    // is skipped while the fragment has no Activity.
                    this.Activity.InvalidateOptionsMenu();
                }
            }
        }
    }
}
