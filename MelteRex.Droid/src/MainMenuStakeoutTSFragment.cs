/*
 * Stakeout page of the total-station main menu: a tapped row is read back as a
 * MainMenuStakeoutTSView.MenuItem and sent to one of eight private handlers, seven stakeout
 * screens plus station setup. OnCreateInstance calls SetInstance before building the view, so
 * MainMenuTool exists before the first click. All eight handlers open their screen through
 * MainMenuTool.DoWork, so they differ only in the activity type and the optional flag.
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
    public class MainMenuStakeoutTSFragment : BaseMainMenuFragment
    {

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SetInstance(dataCenter);
            // The view returned here supplies the rows whose MenuItem values the click handler
            // switches on.
            return new MainMenuStakeoutTSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {

                var item = CustomFragmentAdapter.GetItem(sender, e);
                // StationSetup is only the starting value; only a successful GetMenuItem selects
                // an action.
                MainMenuStakeoutTSView.MenuItem menuItem = MainMenuStakeoutTSView.MenuItem.StationSetup;
                if (item.GetMenuItem(out menuItem))
                {
                    // Only values that GetMenuItem produced reach this switch; unlisted values
                    // fall to default and do nothing.
                    switch (menuItem)
                    {
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_BatterRail:
                            Stakeout_BatterRail();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_Road:
                            Stakeout_Road();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_Coord:
                            Stakeout_Coord();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_AngleDist:
                            Stakeout_AngleDist();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_Division:
                            Stakeout_Division();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_Offset:
                            Stakeout_Offset();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.Stakeout_Corner:
                            Stakeout_Corner();
                            break;
                        case MainMenuStakeoutTSView.MenuItem.StationSetup:
                            StationSetup();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while resolving or dispatching the click is reported
                // through MesBox, and the handler then returns normally.
                MesBox.ShowUnexpected(ex);
            }

        }

        /// <summary>
        /// Batter rail and road stakeout pass true to DoWork; the point-based stakeouts below use
        /// the default.
        /// </summary>
        private void Stakeout_BatterRail()
        {
            MainMenuTool.DoWork(typeof(BatterRailXSectionSelectActivity), true);
        }

        private void Stakeout_Road()
        {
            MainMenuTool.DoWork(typeof(StakeoutRoadActivity), true);
        }

        private void Stakeout_Coord()
        {
            // Only the activity type is passed; no job or point data goes from this menu to the
            // screen.
            MainMenuTool.DoWork(typeof(StakeoutCoordActivity));
        }

        private void Stakeout_AngleDist()
        {
            MainMenuTool.DoWork(typeof(StakeoutAngleDistanceActivity));
        }

        private void Stakeout_Division()
        {
            MainMenuTool.DoWork(typeof(StakeoutDivisionActivity));
        }

        private void Stakeout_Offset()
        {
            MainMenuTool.DoWork(typeof(StakeoutOffsetActivity));
        }

        private void Stakeout_Corner()
        {
            // Corner stakeout is the last stakeout screen in the switch; adding another needs a
            // MenuItem value, a case above and a handler like this one.
            MainMenuTool.DoWork(typeof(StakeoutCornerActivity));
        }

        /// <summary>
        /// Same station setup screen as on the job and survey pages.
        /// </summary>
        private void StationSetup()
        {
            MainMenuTool.DoWork(typeof(StationSetupActivity));
        }
    }
}
