/*
 * A tab host for the form control settings. On creation it registers five tab fragments in a fixed
 * order, then adds a debug tab last, but only when the debug parameters read during creation
 * report debug as on.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettFormCtrlFragment : BaseTabFragment
	{
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

				TabContent Tab1 = new TabContent(typeof(AppSettFormCtrlLimit1Fragment), "制限値1");
				TabContent Tab2 = new TabContent(typeof(AppSettFormCtrlLimit2Fragment), "制限値2");
				TabContent Tab6 = new TabContent(typeof(AppSettFormCtrlSlopeLengthFragment), "法長");
				TabContent Tab4 = new TabContent(typeof(AppSettFormCtrlRecordFragment), AppResources.CommonCaption_Record);
				TabContent Tab5 = new TabContent(typeof(AppSettFormCtrlSiteFragment), "現場");
				TabContent Tab3 = null;
				DebugPrmIO debugIO = new DebugPrmIO();
				debugIO.Read();
				// DebugPrmIO is read again on each OnCreate, so whether the debug tab appears
				// follows the stored setting at that moment.
				if (debugIO.IsDebug)
					Tab3 = new TabContent(typeof(AppSettFormCtrlDebugFragment), "デバッグ");

				// Tabs show in the order they are added, so Tab6 appears third despite its name.
				TabContentList.Add(Tab1);
				TabContentList.Add(Tab2);
				TabContentList.Add(Tab6);
				TabContentList.Add(Tab4);
				TabContentList.Add(Tab5);
				if (Tab3 != null)
					TabContentList.Add(Tab3);
			}
            catch (System.Exception ex)
            {
				MesBox.ShowUnexpected(ex);
            }
        }
	}
}
