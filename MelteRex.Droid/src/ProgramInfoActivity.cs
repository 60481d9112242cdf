/*
 * Runs the program information screen. ProgramInfoActivity hosts ProgramInfoFragment, which hands
 * a ProgramAndroidInfoView to the base class's InitializeControls to build its view.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    [Activity]
    public class ProgramInfoActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get
            {
                return "プログラム情報";
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(ProgramInfoFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class ProgramInfoFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// Created on the first OnCreateView and kept, so if the fragment's view is rebuilt, the
        /// same object is reused.
        /// </summary>
        ProgramAndroidInfoView Instance { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                if (Instance == null)
                {
                    Instance = new ProgramAndroidInfoView();
                }
                if (Instance != null)
                {
                    // On an exception the error is shown and null is returned instead of a view.
                    return InitializeControls(inflater, container, Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return null;
        }
    }
}
