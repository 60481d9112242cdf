/*
 * Measurement screen started from the reference-position menu. It reads the target point name from
 * the received ParcelableData.String to build its view. On OK it copies the measured raw data into
 * GlobalData.SelectData and finishes, returning the same ParcelableData.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    class ReferencePositionMeasureFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Stays empty when no data was received.
            string targetPointName = string.Empty;

            ParcelableData getdata = GetParcelableExtra();
            if (getdata != null)
            {
                targetPointName = getdata.String;
                // Kept so Finish can return the same data, including the list index in ID.
                this.ParcelableData = getdata;
            }

            return new ReferencePositionMeasureView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, targetPointName);
        }

        protected override void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                SelectData select = GlobalData.SelectData;
                var instance = this.Instance as ReferencePositionMeasureView;

                // If either value is null, nothing is copied and the screen stays open.
                if (instance != null && select != null)
                {
                    select.TSRawData.Copy(instance.TSRawDataMeasured);
                    this.Finish(this.ParcelableData);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
