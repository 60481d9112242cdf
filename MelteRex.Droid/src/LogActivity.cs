/*
 * Builds and shows a log report. LogActivity hosts LogFragment, which sets up a LogSettingView
 * from its parcel. When OK is pressed, it converts the log into an HTML file. In export mode it
 * then finishes; otherwise it opens LogShowFragment to display the result. Both fragments delete
 * the temporary XML file of HtmlTransform when destroyed, so whichever one ends last leaves none
 * behind.
 */
using Android.App;
using Android.OS;
using Android.Views;
using System;
using System.IO;
using Android.Support.V7.App;
using Android.Content;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    [Activity]
    public class LogActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get
            {
                return AppResources.MainMenu_Job_Log;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(LogFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    public class LogFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new LogSettingView(GlobalData.DataCenter);
        }
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();
                LogSettingView instance = Instance as LogSettingView;
                if (ParcelableData != null)
                {
                    // The parcel's Bool turns on export mode, and its String is a file name joined
                    // to the download folder.
                    instance.IsExport = ParcelableData.Bool;
                    instance.OutputFile = System.IO.Path.Combine(ConstantData.AppDownloadPath, ParcelableData.String);
                }
                else
                {
                    // Without a parcel, export is off and the output goes to $LogWork.htm in the
                    // download folder.
                    instance.IsExport = false;
                    instance.OutputFile = System.IO.Path.Combine(ConstantData.AppDownloadPath, "$LogWork.htm");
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
                this.VisibleButtonOK = true;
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
                // OK is hidden while the conversion runs and shown again once it returns.
                this.VisibleButtonOK = false;
                this.HtmlConvert();
                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// Html変換処理
        /// </summary>
        private void HtmlConvert()
        {
            LogSettingView instance = Instance as LogSettingView;
            if (instance != null)
            {
                // DoWork writes the output file and returns a string; null means failure, and then
                // nothing further happens.
                string date = instance.DoWork(instance.OutputFile);
                if (date != null)
                {
                    if (instance.IsExport)
                    {
                        // In export mode, ScanFile is called on the written file and the module is
                        // closed.
                        Utility.ScanFile(instance.OutputFile);
                        FinishModule();
                    }
                    else
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        // Otherwise the string returned by DoWork is passed to LogShowFragment in
                        // a new parcel.
                        parcelableData.String = date;
                        StartFragment(typeof(LogShowFragment), parcelableData);
                    }
                }
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                // Deletion errors are swallowed so that this cleanup never disrupts teardown after
                // base.OnDestroy has run.
                if (File.Exists(HtmlTransform.TmpXMLFile))
                {
                    File.Delete(HtmlTransform.TmpXMLFile);
                }
            }
            catch
            {
            }
        }
    }

    public class LogShowFragment : global::MelteRex.Droid.WebViewFragment
    {
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                ((AppCompatActivity)Activity).SupportActionBar.Title = AppResources.MainMenu_Job_Log;
                // The menu is cleared and rebuilt so that no entries from the previous fragment
                // remain on the display screen.
                OptionMenuDatas = null;
                if (Activity != null)
                {
                    Activity.InvalidateOptionsMenu();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            try
            {
                // Same cleanup as LogFragment, so the temporary file is removed no matter which
                // fragment is destroyed last.
                if (File.Exists(HtmlTransform.TmpXMLFile))
                {
                    File.Delete(HtmlTransform.TmpXMLFile);
                }
            }
            catch
            {
            }
        }
    }
}
