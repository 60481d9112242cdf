/*
 * Runs the rights-confirmation screen. The activity hosts AuthorizationCheckFragment, which shows
 * an AuthorizationCheckView and reads from its parcel how the user may leave. When opened as an
 * option (parcel Bool true, as AboutFragment sends), back and the menu work as usual. Otherwise
 * the back key is disabled and the menu cleared, so the OK button is the only way out. OK closes
 * the module only when the view's DoWork succeeds.
 */
using System;

using Android.App;
using Android.Support.V7.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Content;

namespace MelteRex.Droid
{
    [Activity]
    class AuthorizationCheckActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_MenuItemVersion;
            }
        }
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(AuthorizationCheckFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// 権利確認PDF表示Fragment
    /// <remarks>
    /// 作成日 2015/1/5
    /// </remarks>
    /// </summary>
    public class AuthorizationCheckFragment : BaseReferencePositionFragment
    {
        /// <summary>
        /// Set in OnGetParcelableData and read in OnStart; false whenever no parcel arrived.
        /// </summary>
        private bool IsOption { get; set; }
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new AuthorizationCheckView();
        }
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtraEx();
                if (ParcelableData != null)
                {
                    IsOption = ParcelableData.Bool;
                }
                else
                {
                    IsOption = false;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
           
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
                if (!IsOption)
                {
                    // Without the option flag the back key is disabled and the menu removed, so
                    // the user cannot leave before the check on OK passes.
                    BackKeyMode = BackKeyType.None;
                    OptionMenuDatas = null;
                    if (Activity != null)
                    {
                        Activity.InvalidateOptionsMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                AuthorizationCheckView instance = Instance as AuthorizationCheckView;
                // If the instance is not an AuthorizationCheckView, or DoWork returns false, the
                // screen stays open.
                if (instance != null && instance.DoWork())
                {
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
