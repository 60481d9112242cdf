/*
 * Two main-menu fragments for GNSS mode turn a tapped list row into a screen. Each one registers
 * the data center, builds its menu view, then maps the tapped row to its own MenuItem enum and
 * switches to a private handler. The COGO fragment sends every choice through
 * MainMenuTool.DoWorkGNSS. The utility fragment mostly starts activities directly through
 * ActivityParents.StartActivityModule, and gates some of them on an awaited
 * GlobalData.CheckConnectedGNSS. Exceptions raised while looking up or dispatching a tap are shown
 * with MesBox.ShowUnexpected.
 */
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
    /// <summary>
    /// Menu of COGO calculations, each opened through DoWorkGNSS.
    /// </summary>
    public class MainMenuCogoGNSSFragment : BaseMainMenuFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // SetInstance runs before the view is built, so the data center is registered by the
            // time the base class gets the view.
            SetInstance(dataCenter);
            return new MainMenuCogoGNSSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BaseViewObject item = CustomFragmentAdapter.GetItem(sender, e);
                // A ref argument must be assigned before the call, hence the Cogo_RoadCalc
                // starting value. When GetMenuItem returns false, the switch is skipped and the
                // tap does nothing.
                MainMenuCogoGNSSView.MenuItem menuItem = MainMenuCogoGNSSView.MenuItem.Cogo_RoadCalc;
                if (SelectItemData.GetMenuItem(item, ref menuItem))
                {
                    // An enum value with no case here is ignored without any message.
                    switch (menuItem)
                    {
                        case MainMenuCogoGNSSView.MenuItem.Cogo_RoadCalc:
                            Cogo_RoadCalc();
                            break;
                        case MainMenuCogoGNSSView.MenuItem.Cogo_Intersection:
                            Cogo_Intersection();
                            break;
                        case MainMenuCogoGNSSView.MenuItem.Cogo_RawCoordExchange:
                            Cogo_RawCoordExchange();
                            break;
                        case MainMenuCogoGNSSView.MenuItem.Cogo_Division:
                            Cogo_Division();
                            break;
                        case MainMenuCogoGNSSView.MenuItem.Cogo_OffsetPoint:
                            Cogo_OffsetPoint();
                            break;
                        case MainMenuCogoGNSSView.MenuItem.Cogo_Area:
                            Cogo_CalcArea();
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                // Failures from GetItem, GetMenuItem or a handler end up here instead of escaping
                // the click event.
                MesBox.ShowUnexpected(e1);
            }
        }

        private void Cogo_RoadCalc()
        {
            // Only road calculation passes the two extra true arguments; the other COGO items use
            // DoWorkGNSS's defaults.
            MainMenuTool.DoWorkGNSS(typeof(RoadCalcActivity), true, true);
        }

        private void Cogo_Intersection()
        {
            MainMenuTool.DoWorkGNSS(typeof(IntersectionActivity));
        }

        private void Cogo_RawCoordExchange()
        {
            MainMenuTool.DoWorkGNSS(typeof(AngleDistanceActivity));
        }

        private void Cogo_Division()
        {
            MainMenuTool.DoWorkGNSS(typeof(DivisionActivity));
        }

        private void Cogo_OffsetPoint()
        {
            MainMenuTool.DoWorkGNSS(typeof(OffsetActivity));
        }

        private void Cogo_CalcArea()
        {
            MainMenuTool.DoWorkGNSS(typeof(CogoAreaActivity));
        }
    }


    /// <summary>
    /// Menu of utility and settings screens. Some of them open only after the GNSS connection check
    /// succeeds.
    /// </summary>
    public class MainMenuUtilityGNSSFragment : BaseMainMenuFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SetInstance(dataCenter);
            return new MainMenuUtilityGNSSView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                BaseViewObject item = CustomFragmentAdapter.GetItem(sender, e);
                // Same ref pattern as the COGO menu: the starting value matters only when
                // GetMenuItem returns true.
                MainMenuUtilityGNSSView.MenuItem menuItem = MainMenuUtilityGNSSView.MenuItem.Utility_ChangeInstrument;
                if (SelectItemData.GetMenuItem(item, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case MainMenuUtilityGNSSView.MenuItem.Utility_ChangeInstrument:
                            Utility_ChangeInstrument();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_CommSettings:
                            Utility_CommSettings();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_InitialSettings:
                            Utility_InitialSettings();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_AppSettings:
                            Utility_AppSettings();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_HardSettings:
                            Utility_HardSettings();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_CoordTrans:
                            Utility_CoordTrans();
                            break;
                        case MainMenuUtilityGNSSView.MenuItem.Utility_Calibration:
                            Utility_Calibration();
                            break;
                        // Utility_RegString has no case here, so selecting it does nothing.
                        case MainMenuUtilityGNSSView.MenuItem.Utility_RegCode:
                            Utility_RegCode();
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                MesBox.ShowUnexpected(e1);
            }
        }

        private void Utility_ChangeInstrument()
        {
            // Opens without a connection check, as do communication, initial and app settings.
            ActivityParents.StartActivityModule(typeof(UtilityChangeInstrumentActivity));
        }

        private void Utility_CommSettings()
        {
            ActivityParents.StartActivityModule(typeof(UtilityCommunicationGNSSActivity));
        }

        private void Utility_InitialSettings()
        {
            ActivityParents.StartActivityModule(typeof(InitSettGNSSActivity));
        }

        private void Utility_AppSettings()
        {
            ActivityParents.StartActivityModule(typeof(AppSettMainActivity));
        }

        /// <summary>
        /// Declared async void so the click dispatch can await the connection check. When the check
        /// yields false, no screen opens.
        /// </summary>
        private async void Utility_HardSettings()
        {
            // ハードウエア制御
            if (await GlobalData.CheckConnectedGNSS())
            {
                ActivityParents.StartActivityModule(typeof(HardwareControlGNSSActivity));
            }
        }

        private async void Utility_Calibration()
        {
            // 校正
            if (await GlobalData.CheckConnectedGNSS())
            {
                // A null GNSSControl, or an antenna ID other than 610, falls through to the plain
                // calibration activity.
                if (GlobalData.GNSSControl != null && GlobalData.GNSSControl.InstInformation.AntennaID == 610)
                {
                    // Example: with ID 610 and VRS rover settings whose password is empty, the
                    // rover parameter fragment opens instead of the calibration sub-menu.
                    GNSSSurveySettings sett = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                    // Null settings skip the credential test and go straight to the sub-menu.
                    if (sett != null)
                    {
                        if (string.IsNullOrEmpty(sett.VrsRover.Password) || string.IsNullOrEmpty(sett.VrsRover.UserID))
                        {
                            StartFragmentEx(typeof(HardwareControlGNSSRoverPrmFragment));
                            // Returning here keeps the sub-menu from opening on top of the
                            // parameter fragment.
                            return;
                        }
                    }
                    ActivityParents.StartActivityModule(typeof(UtilityCalibrationSubMenuActivity));
                }
                else
                {
                    ActivityParents.StartActivityModule(typeof(UtilityCalibrationActivity));
                }
            }
        }

        private async void Utility_CoordTrans()
        {
            // Passes the connection check and the fragment starter as delegates, so DoWorkGNSS can
            // call back into this fragment. Unlike the other DoWorkGNSS calls, this one is
            // awaited.
            await MainMenuTool.DoWorkGNSS(typeof(CoordTransActivity), false, true, true, CheckConnectGNSS, StartFragmentUNI);
        }
        /// <summary>
        /// Wraps the static check as an instance method that returns Task&lt;bool&gt;, for the
        /// delegate parameter above.
        /// </summary>
        private async Task<bool> CheckConnectGNSS()
        {
            return await GlobalData.CheckConnectedGNSS();
        }
        /// <summary>
        /// Adapts StartFragmentEx to a method that takes a Type, so DoWorkGNSS can open a fragment
        /// through this fragment.
        /// </summary>
        private void StartFragmentUNI(Type type)
        {
            StartFragmentEx(type);
        }


        private void Utility_RegCode()
        {
            // The only utility item routed through DoWorkGNSS with default arguments rather than
            // StartActivityModule.
            MainMenuTool.DoWorkGNSS(typeof(UtilityRegCodeActivity));
        }
    }
}
