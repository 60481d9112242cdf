/*
 * Edits the measurement target settings. MeasureSettingView is built on GlobalData.TargetSetData
 * and the total-station control, and on OK its TargetSetData is copied into
 * GlobalData.TargetSetData before the fragment finishes. The Bool in the incoming ParcelableData
 * decides whether the record-type option is visible.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class MeasureSettingFragment : BaseFragment
    {
        #region override functions

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new MeasureSettingView(GlobalData.TargetSetData, GlobalData.TSControl);

        }//OnCreateInstance

        /// <summary>
        /// This override does not call base.OnGetParcelableData; the two manual-measure fragments
        /// do.
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();
                var view = Instance as MeasureSettingView;
                // Without parcelable data, the record-type visibility stays at whatever the view
                // sets by default.
                if (view != null && ParcelableData != null)
                {
                    view.VisibleRecordType = ParcelableData.Bool;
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
                var instance = Instance as MeasureSettingView;
                if (instance != null)
                {
                    instance.DoWork();
                    GlobalData.TargetSetData.Copy(instance.TargetSetData);
                    // The received ParcelableData is passed back unchanged; it is null when none
                    // arrived.
                    Finish(ParcelableData);
                }

            }

            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }//OnButtonOKClick

        #endregion

    }//MeasureSettingFragment
}
