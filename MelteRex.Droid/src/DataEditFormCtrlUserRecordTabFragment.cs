/*
 * Hosts two tabs, input and detail, for recording user data of a form-control point, and returns
 * to the first tab each time it resumes.
 */
using Android.OS;
using Android.App;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlUserRecordTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                var tc1 = new TabContent(typeof(DataEditFormCtrlUserRecordFragment), AppResources.CommonItem_Input);
                var tc2 = new TabContent(typeof(DataEditFormCtrlDetailFragment), AppResources.CommonItem_Detail);

                // The order in which tabs are added sets their positions: the input fragment is
                // tab 0 and the detail fragment is tab 1.
                TabContentList.Add(tc1);
                TabContentList.Add(tc2);

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // Resets to tab 0, so the input tab is shown again after each resume.
                CurrentTab = 0;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
