/*
 * Shows a local file in a WebView as a help page, using a file path passed in by the caller. The
 * view is inflated in OnCreateView, and the file is loaded in OnStart, after the action bar title
 * is saved and replaced. OnDestroy disposes the WebView and puts the saved title back, so the
 * title change holds only while this fragment exists.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Java.Lang;

namespace MelteRex.Droid
{
    /// <summary>
    /// WebView fragment class
    /// </summary>
    public class WebViewFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// Action bar title saved in OnStart and restored in OnDestroy.
        /// </summary>
        private string m_OriginalTitle = string.Empty;

        private View m_View;
        private WebView m_Webview;

        private string OutputFile { get; set; }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="inflater">Inflater.</param>
        /// <param name="container">Container.</param>
        /// <param name="savedInstanceState">Saved instance state.</param>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                ParcelableData = GetParcelableExtra();
                // The path comes from the caller's string, or is empty without data.
                OutputFile = ParcelableData != null ? ParcelableData.String : string.Empty;
                m_View = inflater.Inflate(Resource.Layout.layout_webview, container, false);

                // Falls back to the base view only if inflation gave no view.
                if (m_View == null)
                {
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }

                //'オプションメニューの表示(未指定)
                this.OptionMenuDatas = null;
                // Options are cleared and the menu rebuilt, so the previous screen's menu items
                // are not shown.
                if (this.Activity != null) this.Activity.InvalidateOptionsMenu();

                return m_View;
            }
            catch (System.Exception e)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(e);
            }
            // Reached only after an exception has been shown.
            return (null);
        }

        /// <summary>
        /// Ons the start.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            // Assumes the host is an AppCompatActivity with a support action bar; the cast fails
            // otherwise.
            m_OriginalTitle = ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title;
            ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title = "ヘルプ";

            if (OutputFile != null)
            {
                m_Webview = m_View.FindViewById<WebView>(Resource.Id.layout_webview_Webview);

                // The path is turned into a file URL; zoom controls are enabled after the load
                // call.
                m_Webview.LoadUrl("file://" + OutputFile);
                m_Webview.Settings.BuiltInZoomControls = true;
            }
        }

        public override void OnDestroy()
        {
            if (m_Webview != null)
            {
                // Disposed here and the field cleared, so a second destroy call skips it.
                m_Webview.Dispose();
                m_Webview = null;
            }

            ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title = m_OriginalTitle;


            // The title is restored before the base call, while the activity is still reachable.
            base.OnDestroy();
        }
    }
}
