/*
 * Lets the user edit the selected total-station raw data by hand. ManualMeasureView works on a new
 * TSRawData built from GlobalData.SelectData.TSRawData. On OK, the edited data is copied back and
 * the fragment finishes with the ParcelableData it received. The target height read on entry is
 * kept in TargetHeight and applied again after the copy-back.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class ManualMeasureFragment : BaseFragment
    {
        #region override functions

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Starts as Distance.DataEmpty and holds that value until OnGetParcelableData reads
            // the selected record's height.
            TargetHeight = Distance.DataEmpty;
            return new ManualMeasureView(GlobalData.DataCenter);

        }//OnCreateInstance

        protected override void OnGetParcelableData()
        {
            try
            {
                base.OnGetParcelableData();

                ParcelableData = GetParcelableExtra();
                var view = Instance as ManualMeasureView;
                if (view != null)
                {
                    TargetHeight = GlobalData.SelectData.TSRawData.TargetHeight;
                    // The view gets its own TSRawData built from the selected record; in this
                    // fragment GlobalData is written only in the OK handler.
                    view.TSRawData = new TSRawData(GlobalData.SelectData.TSRawData);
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
                var instance = Instance as ManualMeasureView;
                if (instance != null)
                {
                    // DoWork's result is not checked here, so the copy-back always follows it.
                    instance.DoWork();
                    GlobalData.SelectData.TSRawData.Copy(instance.TSRawData);
                    // Restores the height captured on entry, overriding whatever height Copy
                    // brought across from the edited data.
                    GlobalData.SelectData.TSRawData.SetTargetHeight(TargetHeight);
                    Finish(ParcelableData);
                }

            }

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnButtonOKClick

        #endregion

        protected Distance TargetHeight { get; set; }
    }//ManualMeasureFragment
}
