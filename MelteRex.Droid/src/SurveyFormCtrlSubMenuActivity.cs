/*
 * Shows the form-control survey submenu: an activity hosts a single fragment, and that fragment's
 * list click turns the chosen menu entry into a cross-section type. The fragment creates a new
 * SurveyFormCtrlLogic on GlobalData when its view is built. A click writes the type into that
 * shared object and then opens the worker-type fragment. The cross-section select fragments
 * elsewhere in this document read from the same GlobalData.SurveyFormCtrlLogic.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
	[Activity]
    public class SurveyFormCtrlSubMenuActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Survey_FormCtrl;
            }
        }

        /// <summary>
        /// Any exception from base setup or from starting the fragment is caught and shown in a
        /// message box, so the activity is not torn down by it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                // The bundle is passed on so StartFragment gets the saved state when the activity
                // is recreated.
                StartFragment(bundle, typeof(SurveyFormCtrlSubMenuFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class SurveyFormCtrlSubMenuFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // This replaces any earlier SurveyFormCtrlLogic each time the view instance is
            // created, so a cross-section type chosen in an earlier pass does not carry over.
            GlobalData.SurveyFormCtrlLogic = new SurveyFormCtrlLogic(GlobalData.DataCenter);
            return new SurveyFormCtrlSubMenuView();
        }

        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // A clicked item that is not a ViewDetail, or a fragment with no view instance
                // yet, makes the click do nothing.
                if (viewDetail != null && Instance != null)
                {
                    // This is a direct cast, not an "as" cast, so Data that is not a MenuItem
                    // throws InvalidCastException, which the catch below shows to the user.
                    SurveyFormCtrlSubMenuView.MenuItem menuItem = (SurveyFormCtrlSubMenuView.MenuItem)viewDetail.SelectItemData.Data;
                    // The three cases differ only in the XSectionType they store, and each then
                    // opens the same SurveyFormCtrlWorkerTypeFragment; a menu value matching no
                    // case does nothing.
                    switch (menuItem)
                    {
                        case SurveyFormCtrlSubMenuView.MenuItem.FormCtrlXSectionType_VariationCut:
                            GlobalData.SurveyFormCtrlLogic.XSectionType = FormCtrlSetup.FormCtrlXSectionType.VariationCut;
                            StartFragment(typeof(SurveyFormCtrlWorkerTypeFragment));
                            break;
                        case SurveyFormCtrlSubMenuView.MenuItem.FormCtrlXSectionType_FormBuriedPosition:
                            GlobalData.SurveyFormCtrlLogic.XSectionType = FormCtrlSetup.FormCtrlXSectionType.BuriePosition;
                            StartFragment(typeof(SurveyFormCtrlWorkerTypeFragment));
                            break;
                        case SurveyFormCtrlSubMenuView.MenuItem.FormCtrlXSectionType_SubdeviationOfMovableBearings:
                            // The SubdeviationOfMovableBearings entry maps to the PoleBase type.
                            GlobalData.SurveyFormCtrlLogic.XSectionType = FormCtrlSetup.FormCtrlXSectionType.PoleBase;
                            StartFragment(typeof(SurveyFormCtrlWorkerTypeFragment));
                            break;
                    }
                }

            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
