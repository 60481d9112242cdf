/*
 * Records the resection result on a coordinate-input screen backed by the shared resection logic
 * data. OK runs the view's synchronous DoWork. When it succeeds, the Lock&Go screen opens if that
 * feature initialises on the total station; otherwise the module finishes.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationResectionPointRecordFragment : BaseCoordInputFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The back key mode is set while the view is being created, before it is returned to
            // the base class.
            BackKeyMode = BackKeyType.Finish;

            return new StationResectionPointRecordView(dataCenter, GlobalData.StationResectionPointLogicData);
        }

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
        }

        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                StationResectionPointRecordView instance = Instance as StationResectionPointRecordView;
                if (instance != null &&
                    instance.DoWork())
                {
                    // Lock&Go機能が有効かどうか。
                    if (await Utility.EnableLockAndGoInit(GlobalData.TSControl))
                    {
                        ParcelableData data = new ParcelableData { Bool = true };
                        StartFragment(typeof(UtilityLockAndGoFragment), data);
                    }
                    else
                    {
                        FinishModule();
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
