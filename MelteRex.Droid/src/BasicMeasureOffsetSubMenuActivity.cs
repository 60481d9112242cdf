/*
 * This activity hosts the offset menu and is titled with AppResources.MainMenu_Job_DesignData.
 * After the base setup it opens BasicMeasureSubMenuFragment with the saved bundle. Any exception
 * is shown in the unexpected-error box.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    [Activity]
    public class BasicMeasureOffsetSubMenuActivity : BaseActivity
    {
        #region プロパティ
        public override String ApplicationTitle
        {
            get { return AppResources.MainMenu_Job_DesignData; }
        }
        #endregion

        #region メソッド
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(BasicMeasureSubMenuFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
