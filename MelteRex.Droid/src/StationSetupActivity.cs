/*
 * This activity hosts the station setup menu. After the base setup it reads the ParcelableData
 * from the launching intent and passes it, with the saved bundle, to StationSubMenuFragment, which
 * takes its Bool flag from that data.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    // メニュー 局設置
    [Activity]
    public class StationSetupActivity : BaseActivity
    {
        #region プロパティ
        public override String ApplicationTitle
        {
            get { return AppResources.MainMenu_StationSetup; }
        }
        #endregion

        #region メソッド
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                ParcelableData parcelableData = GetParcelableExtraActivity();
                StartFragment(bundle, typeof(StationSubMenuFragment), parcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
