/*
 * Serves the TS survey menu: it creates a MainMenuMeasureTSView, calls SetInstance, and dispatches
 * clicked list rows to one handler per MainMenuMeasureTSView.MenuItem value. Most entries start
 * their activity through MainMenuTool.DoWork. Basic measurement reads its stored parameters first
 * and uses DoWorkGNSS when the output type is CMNAV3. The Tsuikai entry has an empty handler.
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
    public class MainMenuSurveyTSFragment : BaseMainMenuFragment
    {

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // Calling SetInstance before returning the view gives the handlers below a
            // MainMenuTool to call.
            SetInstance(dataCenter);
            return new MainMenuMeasureTSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {

                var item = CustomFragmentAdapter.GetItem(sender, e);
                // The StationSetup starting value is overwritten by the out parameter; when
                // GetMenuItem returns false, the switch is not reached.
                MainMenuMeasureTSView.MenuItem menuItem = MainMenuMeasureTSView.MenuItem.StationSetup;
                if (item.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case MainMenuMeasureTSView.MenuItem.Survey_BasicMeasure:
                            Survey_BasicMeasure();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_FormCtrl:
                            Survey_FormCtrl();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_XSection:
                            Survey_XSection();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_Tsuikai:
                            Survey_Tsuikai();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_Remote:
                            Survey_Remote();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_OffsetLine:
                            Survey_OffsetLine();
                            break;
                        case MainMenuMeasureTSView.MenuItem.Survey_AsBuilt:
                            Survey_AsBuilt();
                            break;
                        case MainMenuMeasureTSView.MenuItem.StationSetup:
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

        private void Survey_BasicMeasure()
        {
            // The parameters are read on each click, so a changed output type takes effect the
            // next time the item is chosen.
            var prm = new BasicMeasurePrmIO();
            prm.Read();
            if (prm.OutputType == SerialOutputType.CMNAV3)
            {
                // With CMNAV3 output, the activity is started through DoWorkGNSS with the
                // arguments false and true instead of the plain DoWork path.
                MainMenuTool.DoWorkGNSS(typeof(SurveyBasicMeasureActivity), false, true);
            }
            else
            {
                MainMenuTool.DoWork(typeof(SurveyBasicMeasureActivity));
            }
        }

        private void Survey_FormCtrl()
        {
            // Like design data in the job menu, form control passes true as the second DoWork
            // argument.
            MainMenuTool.DoWork(typeof(SurveyFormCtrlSubMenuActivity), true);
        }

        private void Survey_XSection()
        {
            MainMenuTool.DoWork(typeof(SurveyXSectionActivity));
        }

        /// <summary>
        /// Choosing this item returns without starting any activity.
        /// </summary>
        private void Survey_Tsuikai()
        {
            // Brimeto は隠す
        }

        private void Survey_Remote()
        {
            MainMenuTool.DoWork(typeof(SurveyRemoteActivity));
        }

        private void Survey_OffsetLine()
        {
            MainMenuTool.DoWork(typeof(SurveyOffsetActivity));
        }

        private void Survey_AsBuilt()
        {
            // The as-built, offset-line and remote entries differ only in the activity type passed
            // to DoWork.
            MainMenuTool.DoWork(typeof(SurveyAsBuiltActivity));
        }

        private void StationSetup()
        {
            MainMenuTool.DoWork(typeof(StationSetupActivity));
        }
    }
}
