/*
 * Shows the remote RDM outcome as two tabs, Results and Record, both built on the shared
 * GlobalData.RemoteData. Each tab fragment turns off back-key handling and shows OK. Each closes
 * itself through FinishFragmentEx only when its view's DoWork returns true. The Record tab awaits
 * an asynchronous DoWork, while the Results tab calls a synchronous one.
 */
using System;


using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    public class SurveyRemoteRDMResultTabFragment : BaseTabFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Results is added to TabContentList before Record.
                TabContent tabContentResult = new TabContent(typeof(SurveyRemoteRDMResultFragment), AppResources.CommonCaption_Results);
                TabContent tabContentRecord = new TabContent(typeof(SurveyRemoteRDMRecordFragment), AppResources.CommonCaption_Record);

                TabContentList.Add(tabContentResult);
                TabContentList.Add(tabContentRecord);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class SurveyRemoteRDMResultFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // BackKeyType.None is set while the view is created, before it is returned to the base
            // class.
            BackKeyMode = BackKeyType.None;
            return new SurveyRemoteRDMResultView(GlobalData.RemoteData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // OK is made visible after base.OnStart, so this setting is applied after the base
                // start-up code has run.
                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Unlike the Record tab, this handler does not call base.OnButtonOKClick; DoWork alone
        /// decides whether the fragment finishes.
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                SurveyRemoteRDMResultView view = Instance as SurveyRemoteRDMResultView;
                if (view != null && view.DoWork() == true)
                {
                    FinishFragmentEx();
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }

    public class SurveyRemoteRDMRecordFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            BackKeyMode = BackKeyType.None;
            // This view gets GlobalData.DataCenter rather than the dataCenter parameter passed to
            // OnCreateInstance.
            return new SurveyRemoteRDMRecordView(GlobalData.DataCenter, GlobalData.RemoteData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// This is an async void event handler. Because the await sits inside the try, an exception
        /// thrown after resuming is still caught and shown.
        /// </summary>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                SurveyRemoteRDMRecordView view = Instance as SurveyRemoteRDMRecordView;
                if (view != null && await view.DoWork() == true)
                {
                    FinishFragmentEx();
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }
    }
}
