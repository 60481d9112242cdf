/*
 * GNSS counterpart of the manual measure screen. ManualMeasureGNSSView is set up from
 * GlobalData.SelectData.GNSSRawData when parcelable data arrives. On OK the view's GNSSRawData is
 * copied back, and the fragment finishes with the same ParcelableData it received.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
namespace MelteRex.Droid
{
    public class ManualMeasureGNSSFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new ManualMeasureGNSSView(GlobalData.DataCenter);

        }//OnCreateInstance

        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                ParcelableData = GetParcelableExtra();
                var view = Instance as ManualMeasureGNSSView;
                if (view != null)
                {
                    // The selected GNSS record is handed to the view here; the edited values
                    // return to GlobalData through Copy in the OK handler.
                    view.SetupData(GlobalData.SelectData.GNSSRawData);
                }
            }

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnGetParcelableData

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                VisibleButtonOK = true;
            }

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnStart

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {

                var instance = Instance as ManualMeasureGNSSView;
                if (instance != null)
                {
                    // If DoWork returns false, OK is abandoned: nothing is copied and the fragment
                    // does not finish.
                    if (!instance.DoWork())
                    {
                        return;
                    }
                    GlobalData.SelectData.GNSSRawData.Copy(instance.GNSSRawData);
                    Finish(ParcelableData);

                }

            }

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnButtonOKClick

    }//ManualMeasureGNSSFragment
}
