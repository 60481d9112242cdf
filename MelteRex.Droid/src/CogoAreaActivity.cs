/*
 * Activity for the COGO area calculation: it creates GlobalData.CalcAreaLogic when needed and
 * starts CalcAreaInputFragment as the first page.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity]
    public class CogoAreaActivity : BaseActivity
    {
        #region Public properties │ Overridden from BaseActivity

        public override string ApplicationTitle
        {
            get { return ObveDex.Mobile.App.AppResources.MainMenu_Cogo_Area; }
        }

        #endregion

        #region Protected methods │ Overridden from BaseActivity

        protected override void OnCreate(Bundle bundle)
        {
            // [生成]時処理
            try
            {
                base.OnCreate(bundle);
                // A new logic is made on a fresh start with no saved bundle, or when none exists.
                // When the activity is recreated with a saved bundle and the logic is still
                // present, the existing logic and its data are kept.
                if ((bundle == null) || GlobalData.CalcAreaLogic == null)
                {
                    GlobalData.CalcAreaLogic = new ObveDex.Mobile.App.CogoAreaLogic(GlobalData.DataCenter);
                }
                StartFragment(bundle, typeof(CalcAreaInputFragment));
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
