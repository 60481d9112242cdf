/*
 * Reference-position screen for a curve offset COGO calculation. Its view is built on the shared
 * GlobalData.StakeoutOffsetLogic cast to StakeoutCurveOffsetLogic, so the offset logic must
 * already be of that type. OK runs the view's DoWork and moves on to CogoOffsetPrmFragment only
 * when all required values are present. The left button, captioned as a confirmation map,
 * validates the input with CheckInputData and then opens StakeoutCurveOffsetDetailTabFragment.
 */
using System;
using Android.App;

using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CogoCurveOffsetReferencePositionFragment : BaseReferencePositionFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The as-cast yields null when the shared offset logic is not a curve offset logic.
            return new CogoCurveOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic as StakeoutCurveOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                this.VisibleButtonOK = true;
                this.VisibleButtonLeft = true;
                this.ButtonLeftCaption = AppResources.CommonCaption_ConfirmationMap;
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
                base.OnButtonOKClick(sender, e);

                if (Instance is CogoCurveOffsetReferencePositionView view)
                {
                    // Navigation happens only on true; on false the user stays on this screen.
                    bool areAllRequiredValuesSpecified = await view.DoWork();
                    if (areAllRequiredValuesSpecified) StartFragmentEx(typeof(CogoOffsetPrmFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonLeftClick(sender, e);

                if (Instance is CogoCurveOffsetReferencePositionView view)
                {
                    // The map view opens only when the curve input passes this check.
                    bool isCurveNameOk = await view.CheckInputData();

                    if (isCurveNameOk)
                        StartFragmentEx(typeof(StakeoutCurveOffsetDetailTabFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

    }
}
