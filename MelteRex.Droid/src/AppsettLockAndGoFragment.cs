/*
 * Builds the lock-and-go settings view and, when asked to do its work, hands that work to the
 * view, showing any exception in a message box instead of letting it escape.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// Lock-and-go settings page; the base class calls OnDoWork to save.
    /// </summary>
    public class AppsettLockAndGoFragment : BaseInitSettFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new AppSettLockAndGoView();
        }
        public override void OnDoWork()
        {
            try
            {
                // The type test is false when Instance is null or another view, so nothing is done
                // then.
                if (Instance is AppSettLockAndGoView View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }

}
