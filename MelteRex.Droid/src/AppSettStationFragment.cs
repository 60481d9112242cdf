/*
 * A tab host for the station settings that registers two tabs in order: the known install page
 * first and the user install page second. Each tab is captioned with the TabName of its view
 * class.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettStationFragment : BaseTabFragment
	{
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

				TabContent Tab1 = new TabContent(typeof(AppSettStationKnownwnFragment), AppSettKnownInstallView.TabName);
				TabContent Tab2 = new TabContent(typeof(AppSettStationResectionFragment), AppSettUserInstallView.TabName);

				TabContentList.Add(Tab1);
				TabContentList.Add(Tab2);
			}
            catch (System.Exception ex)
            {
				MesBox.ShowUnexpected(ex);
            }
        }
	}
}
