/*
 * Serves the TS job menu: it creates a MainMenuJobTSView and calls SetInstance so the shared
 * Passcode and MainMenuTool are ready. Clicked list rows are mapped to MainMenuJobTSView.MenuItem
 * values and dispatched to one handler per entry. Job selection starts JobManagerActivity directly
 * through ActivityParents, while every other entry goes through MainMenuTool.DoWork with its
 * target activity type. Any exception from a click is shown through MesBox.
 */
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class MainMenuJobTSFragment : BaseMainMenuFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // SetInstance must run here, before the view is returned, because the click handlers
            // below use MainMenuTool.
            SetInstance(dataCenter);
            return new MainMenuJobTSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {

                // The adapter resolves the clicked row; if GetMenuItem cannot map it to a menu
                // value, the click is ignored.
                var item = CustomFragmentAdapter.GetItem(sender, e);
                MainMenuJobTSView.MenuItem menuItem = 0;
                if (item.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case MainMenuJobTSView.MenuItem.Job_Select:
                            Job_Select();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_RoadSelect:
                            Job_RoadSelect();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_CoordinateData:
                            Job_CoordinateData();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_DesignData:
                            Job_DesignData();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_ObservationData:
                            Job_ObservationData();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_DataIO:
                            Job_DataIO();
                            break;
                        case MainMenuJobTSView.MenuItem.Job_Log:
                            Job_Log();
                            break;
                        case MainMenuJobTSView.MenuItem.StationSetup:
                            StationSetup();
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

        private void Job_Select()
        {
            // Unlike the other entries, job selection bypasses MainMenuTool and starts the
            // activity directly, in the same way as the Version option.
            ActivityParents.StartActivityModule(typeof(JobManagerActivity));
        }

        private void Job_RoadSelect()
        {
            MainMenuTool.DoWork(typeof(RoadSelectActivity));
        }

        private void Job_CoordinateData()
        {
            MainMenuTool.DoWork(typeof(CoordEditActivity));
        }

        private void Job_DesignData()
        {
            // This is the only entry in this menu that passes true as the second DoWork argument.
            MainMenuTool.DoWork(typeof(RoadPlanSubMenuActivity), true);
        }

        private void Job_ObservationData()
        {
            MainMenuTool.DoWork(typeof(DataEditSubMenuActivity));
        }

        private void Job_DataIO()
        {
            MainMenuTool.DoWork(typeof(DataExchangeSubMenuActivity));
        }

        private void Job_Log()
        {
            MainMenuTool.DoWork(typeof(LogActivity));
        }

        private void StationSetup()
        {
            // Station setup is offered by both the job menu and the survey menu, and both use the
            // same DoWork call.
            MainMenuTool.DoWork(typeof(StationSetupActivity));
        }
    }
}
