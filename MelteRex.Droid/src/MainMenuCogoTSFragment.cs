/*
 * Cogo page of the total-station main menu: the click handler reads the tapped row back as a
 * MainMenuCogoTSView.MenuItem and calls the matching private method, which opens one calculation
 * screen. OnCreateInstance runs the shared SetInstance before returning the view, so the passcode
 * and MainMenuTool are in place before any click arrives. Every item on this page opens its screen
 * through MainMenuTool.DoWork, so whatever DoWork does before starting an activity applies to each
 * of them.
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
    public class MainMenuCogoTSFragment : BaseMainMenuFragment
    {

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SetInstance(dataCenter);
            // A new view is created on each call, and its rows are what GetItem and GetMenuItem
            // read back in the click handler.
            return new MainMenuCogoTSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = CustomFragmentAdapter.GetItem(sender, e);
                // Intersection is only the starting value; the switch runs only when GetMenuItem
                // returns true.
                MainMenuCogoTSView.MenuItem menuItem = MainMenuCogoTSView.MenuItem.Cogo_Intersection;
                if (item.GetMenuItem(out menuItem))
                {
                    // Six cases are handled here; any other MenuItem value falls to default and
                    // nothing opens.
                    switch (menuItem)
                    {
                        case MainMenuCogoTSView.MenuItem.Cogo_RoadCalc:
                            Cogo_RoadCalc();
                            break;
                        case MainMenuCogoTSView.MenuItem.Cogo_Intersection:
                            Cogo_Intersection();
                            break;

                        case MainMenuCogoTSView.MenuItem.Cogo_RawCoordExchange:
                            Cogo_RawCoordExchange();
                            break;

                        case MainMenuCogoTSView.MenuItem.Cogo_Division:
                            Cogo_Division();
                            break;

                        case MainMenuCogoTSView.MenuItem.Cogo_OffsetPoint:
                            Cogo_OffsetPoint();
                            break;

                        // The Area item maps to Cogo_CalcArea, whose name differs from the enum
                        // member.
                        case MainMenuCogoTSView.MenuItem.Cogo_Area:
                            Cogo_CalcArea();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while dispatching the click are shown in a message box instead
                // of leaving the handler.
                MesBox.ShowUnexpected(ex);
            }

        }

        /// <summary>
        /// Road calculation is the only item on this page that passes true to DoWork.
        /// </summary>
        private void Cogo_RoadCalc()
        {
            MainMenuTool.DoWork(typeof(RoadCalcActivity), true);
        }

        private void Cogo_Intersection()
        {
            // This uses the default second argument of DoWork, as do the four items below it.
            MainMenuTool.DoWork(typeof(IntersectionActivity));
        }

        /// <summary>
        /// The raw coordinate exchange item opens AngleDistanceActivity.
        /// </summary>
        private void Cogo_RawCoordExchange()
        {
            MainMenuTool.DoWork(typeof(AngleDistanceActivity));
        }

        private void Cogo_Division()
        {
            MainMenuTool.DoWork(typeof(DivisionActivity));
        }

        private void Cogo_OffsetPoint()
        {
            MainMenuTool.DoWork(typeof(OffsetActivity));
        }

        private void Cogo_CalcArea()
        {
            MainMenuTool.DoWork(typeof(CogoAreaActivity));
        }
    }
}
