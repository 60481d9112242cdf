/*
 * Runs the total-station backsight check screen. The view is built on the shared total-station
 * control and target settings. The OK button is shown, while the center button gets the reset
 * caption but stays hidden. A successful asynchronous check ends the whole module rather than
 * moving on to another screen.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationBSCheckFragment : BaseMeasureTSFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationBSCheckView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                ButtonCenterCaption = AppResources.CommonCaption_Reset;
                VisibleButtonCenter = false;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonOKClicked(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClicked(sender, e);

                StationBSCheckView instance = Instance as StationBSCheckView;
                // The && short-circuits, so DoWork is awaited only when Instance really is a
                // backsight check view.
                if (instance != null &&
                    await instance.DoWork())
                {
                    FinishModule();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
