/*
 * Builds the two-tab known-point picker for resection, with a list tab and a map tab that are each
 * their own fragment. The title is set to the known-point selection caption whenever the screen
 * resumes.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationResectionPointCoordSelectFragment : BaseTabFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent list = new TabContent(typeof(StationResectionPointCoordSelectListFragment), AppResources.CommonItem_List);
                TabContent map = new TabContent(typeof(StationResectionPointCoordSelectMapFragment), AppResources.CommonItem_Map);

                TabContentList.Add(list);
                TabContentList.Add(map);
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

                // The title is set on every resume, after the base resume has run, rather than
                // once at creation.
                SetTitle(AppResources.CommonItem_KnownPointSelect);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
