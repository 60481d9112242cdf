/*
 * Lets the user record values for a form-control measure point. The view is set up from the
 * measure point stored in the shared FormCtrlData, and OK saves through the view and then closes
 * the screen.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;

using System;
using ObveDex.Mobile.Common;

using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlUserRecordFragment : BaseFragment
    {
        protected override  BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var view = GlobalData.DataEditLogic.GetEditFormCtrlUserRecordView();
            // Fills the view from the measure point already held in the shared FormCtrlData.
            view.SetupData(GlobalData.DataEditLogic.FormCtrlData.FormControlMeasurePoint);
            return view;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as DataEditFormCtrlUserRecordView;
                if (view != null)
                {
                    // The screen closes only when DoWork reports success; on false it stays open.
                    var rtn = await view.DoWork();
                    if (rtn)
                    {
                        this.FinishFragmentEx();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
