/*
 * Hosts the center line element list. Its title reuses the job design data menu string, and
 * OnCreate starts RoadPlanCenterLineInputElementListFragment after the base setup, passing the
 * saved-state bundle through.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;

namespace MelteRex.Droid
{
    /// <summary>
	/// 平面線形（中心線）入力画面
	/// </summary>
    [Activity()]
    public class RoadCenterLineInputActivity : BaseActivity
    {
        //=====================================================
        // 継承メソッド
        //=====================================================

        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Job_DesignData;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                StartFragment(bundle, typeof(RoadPlanCenterLineInputElementListFragment));

            }
            catch (System.Exception ex)
            {
                // Any failure during creation is reported through MesBox instead of being thrown
                // out of OnCreate.
                MesBox.ShowUnexpected(ex);
            }
        }
    }

}
