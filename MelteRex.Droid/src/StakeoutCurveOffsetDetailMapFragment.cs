/*
 * Map tab of the curve offset detail, with its view built on the shared
 * GlobalData.StakeoutOffsetLogic. Each resume draws the map into the CAD control, and tapping
 * entities updates the view's selection and then shows an updated toast. Each tick of the CAD
 * control's timer makes the view show its toast.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MelteRex.Droid
{
	public class StakeoutCurveOffsetDetailMapFragment : BaseSelectMapFragment
	{
        protected override ObveDex.Mobile.App.BaseReferencePositionView OnCreateInstance(
			ObveDex.Mobile.App.DataCenter dataCenter)
        {
            // The as cast hands the view null when the shared offset logic is not a
            // StakeoutCurveOffsetLogic.
            return new ObveDex.Mobile.App.StakeoutCurveOffsetDetailMapView(
                GlobalData.StakeoutOffsetLogic as ObveDex.Mobile.App.StakeoutCurveOffsetLogic);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var instance = Instance as ObveDex.Mobile.App.StakeoutCurveOffsetDetailMapView;
                if (instance != null)
                {
                    // Drawing happens on every resume and is skipped when GetCadControl returns
                    // null for the view's control type.
                    var cad = GetCadControl(this.CadControlImageView, instance.CadControlType);
                    if (cad != null)
                    {
                        instance.DrawMap(cad);
                    }
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnCadControlEntitySelected(
            List<ObveDex.Mobile.Cad.CadEntity> entList,
			ObveDex.Mobile.Cad.MouseEventArgs me)
        {
			try
			{
                base.OnCadControlEntitySelected(entList, me);

                var instance = Instance as ObveDex.Mobile.App.StakeoutCurveOffsetDetailMapView;
                if (instance != null)
                {
                    // The selection is applied with false as the third argument, and the toast is
                    // refreshed immediately rather than waiting for the next timer tick.
                    instance.SetEntitySelected(entList, me, false);
                    instance.ShowToastUpdate();
                }
			}
			catch (Exception ex)
			{
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
			}
        }

        protected override void OnCadControlTimer(object sender, EventArgs e)
        {
            try
            {
                // Base timer work runs first, then the view shows its toast on each tick.
                base.OnCadControlTimer(sender, e);

                var instance = Instance as ObveDex.Mobile.App.StakeoutCurveOffsetDetailMapView;
                if (instance != null)
                {
                    instance.ShowToast();
                }
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }
	}
}
