/*
 * Activity hosting the data input/output submenu; its title comes from MainMenu_Job_DataIO and
 * OnCreate starts DataExchangeSubMenuFragment, passing the saved-state bundle along.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    // データ入出力サブメニューアクティビティ
    [Activity]
    public class DataExchangeSubMenuActivity : BaseActivity
    {
        public override string ApplicationTitle
	    { 
		    get
		    {
			    return AppResources.MainMenu_Job_DataIO;
		    }
	    }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(DataExchangeSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
