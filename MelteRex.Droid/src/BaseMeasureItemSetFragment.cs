/*
 * Abstract base fragment that asks a subclass for a BaseMeasureItemSetView, builds its layout from
 * that view in OnCreateView and calls the view's DoWork once the fragment is destroyed. Exceptions
 * in either step are shown through MesBox.ShowUnexpected and do not propagate.
 */
using Android.OS;
using Android.Views;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public abstract class BaseMeasureItemSetFragment : BaseDependOnOSFragment
    {
        private BaseMeasureItemSetView Instance { get; set; }


        //override function
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                Instance = OnSetInstanse();

                if (Instance != null)
                    return InitializeControls(inflater, container, Instance);
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            // Null means no view: this happens when the subclass returns no instance or when
            // creation throws.
            return null;
        }

        public override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
                Instance.DoWork();
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected abstract BaseMeasureItemSetView OnSetInstanse();
    }
}
