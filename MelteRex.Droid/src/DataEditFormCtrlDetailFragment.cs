/*
 * Builds the detail screen by creating a detail view filled from the FormCtrlData held in
 * GlobalData.DataEditLogic, so it shows whatever earlier screens stored there.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;

using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlDetailFragment : BaseFragment
    {
        protected override  BaseView OnCreateInstance(DataCenter dataCenter)
        {
            var data = GlobalData.DataEditLogic;
            var view = new DataEditFormCtrlDetailView();
            view.Initialize(data.FormCtrlData);
            return view;
        }
    }
}
