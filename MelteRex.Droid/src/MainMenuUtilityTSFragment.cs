/*
 * Utility page of the total-station main menu: a tapped row is read back as a
 * MainMenuUtilityTSView.MenuItem and sent to one of six private handlers, which open the
 * instrument change, communication, initial, application, hardware and registration screens.
 * OnCreateInstance calls SetInstance before returning the view, so MainMenuTool and the stored
 * passcode are ready before the first click. The hardware item is the one handler that awaits
 * something before opening its screen.
 */
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// メインメニュー画面
    /// </summary>
    public class MainMenuUtilityTSFragment : BaseMainMenuFragment
    {

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SetInstance(dataCenter);
            return new MainMenuUtilityTSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e);
                // ChangeInstrument is only the starting value; only a successful GetMenuItem
                // selects an action.
                MainMenuUtilityTSView.MenuItem menuItem = MainMenuUtilityTSView.MenuItem.Utility_ChangeInstrument;
                if (item.GetMenuItem(out menuItem))
                {
                    // Six cases are handled here; a MenuItem value with no case falls to default
                    // and no screen opens.
                    switch (menuItem)
                    {
                        case MainMenuUtilityTSView.MenuItem.Utility_ChangeInstrument:
                            Utility_ChangeInstrument();
                            break;
                        case MainMenuUtilityTSView.MenuItem.Utility_CommSettings:
                            Utility_CommSettings();
                            break;

                        case MainMenuUtilityTSView.MenuItem.Utility_InitialSettings:
                            Utility_InitialSettings();
                            break;

                        case MainMenuUtilityTSView.MenuItem.Utility_AppSettings:
                            Utility_AppSettings();
                            break;

                        case MainMenuUtilityTSView.MenuItem.Utility_HardSettings:
                            // Utility_HardSettings is async void, so this call returns at its
                            // first await and the break runs before the hardware screen can open.
                            Utility_HardSettings();
                            break;

                        case MainMenuUtilityTSView.MenuItem.Utility_RegCode:
                            Utility_RegCode();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by GetItem, GetMenuItem or a handler before it returns are
                // shown through MesBox instead of leaving the click handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Settings screens are opened directly, not through MainMenuTool; only registration code
        /// uses DoWork.
        /// </summary>
        private void Utility_ChangeInstrument()
        {
            ActivityParents.StartActivityModule(typeof(UtilityChangeInstrumentActivity));
        }

        private void Utility_CommSettings()
        {
            ActivityParents.StartActivityModule(typeof(UtilityCommunicationTSActivity));
        }

        private void Utility_InitialSettings()
        {
            // Initial settings open the total-station variant of the screen, InitSettTSActivity.
            ActivityParents.StartActivityModule(typeof(InitSettTSActivity));
        }

        private void Utility_AppSettings()
        {
            ActivityParents.StartActivityModule(typeof(AppSettMainActivity));
        }

        /// <summary>
        /// async void because it waits on the motor drive check; hardware settings open only when
        /// CheckMotorDriveMode returns true.
        /// </summary>
        private async void Utility_HardSettings()
        {
            // Assumes the Application is a BaseApplication; any other type makes this cast null.
            if ( !await (ActivityParents.Application as BaseApplication).CheckMotorDriveMode()) return;

            // This line runs only after the awaited check returns true; when it returns false, the
            // method ends without opening anything or showing a message here.
            ActivityParents.StartActivityModule(typeof(HardwareControlActivity));
        }

        private void Utility_RegCode()
        {
            // Registration code passes no flag, so DoWork runs with its default second argument.
            MainMenuTool.DoWork(typeof(UtilityRegCodeActivity));
        }
    }
}
