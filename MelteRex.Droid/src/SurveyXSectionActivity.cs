/*
 * Activity that hosts the cross-section survey module, titled from the survey cross-section menu
 * resource. Creation runs the base setup first and then starts the sub-menu fragment with the
 * saved bundle. Any exception is shown as an unexpected-error message instead of escaping
 * OnCreate.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity()]
    public class SurveyXSectionActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Survey_XSection; }
        }

        /// <summary>
        /// OnCreate処理
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {

            try
            {
                //--- OnCreate処理 ---
                base.OnCreate(bundle);

                //--- Fragment処理開始 ---
                StartFragment(bundle, typeof(SurveyXSectionSubMenuFragment));
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

    }
}
