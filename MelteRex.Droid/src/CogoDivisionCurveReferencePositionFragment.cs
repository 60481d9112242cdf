/*
 * Reference-position screen for dividing a curve. Its view works on
 * GlobalData.StakeoutDivisionLogic as a StakeoutDivisionCurveLogic. OK runs DoWork(false) and
 * moves on to point selection when all required values are given. The left button checks the curve
 * input and makes the division logic's own curve offset logic the shared offset logic. It then
 * opens the curve offset detail map.
 */
using System;
using Android.App;
using Android.Hardware;
using Android.Widget;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
namespace MelteRex.Droid
{
    public class CogoDivisionCurveReferencePositionFragment : BaseReferencePositionFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The as-cast yields null when the division logic is not the curve kind.
            return new CogoDivisionCurveReferencePositionView(GlobalData.StakeoutDivisionLogic as StakeoutDivisionCurveLogic);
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

                if (Instance is CogoDivisionCurveReferencePositionView view)
                {
                    bool areAllRequiredValuesSpecified = await view.DoWork(false);
                    // CogoDivisionPointsSelectTabFragment opens only when DoWork reports every
                    // required value present.
                    if (areAllRequiredValuesSpecified) StartFragmentEx(typeof(CogoDivisionPointsSelectTabFragment));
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

                if (Instance is CogoDivisionCurveReferencePositionView view)
                {
                    bool isCurveNameOk = await view.CheckInputData();

                    if (isCurveNameOk)
                    {
                        //GlobalData.StakeoutDivisionLogic will be used for setting GlobalData.StakeoutOffsetLogic
                        GlobalData.StakeoutOffsetLogic = new StakeoutCurveOffsetLogic(GlobalData.DataCenter);

                        // The fresh offset logic created above is replaced here by the division
                        // logic's own StakeoutCurveOffsetLogic, so the detail screen sees the
                        // division's curve data. If the division logic is not the curve kind, the
                        // fresh logic stays and no screen opens.
                        if (GlobalData.StakeoutDivisionLogic is StakeoutDivisionCurveLogic stakeoutDivisionLogic)
                        {
                            GlobalData.StakeoutOffsetLogic = stakeoutDivisionLogic.StakeoutCurveOffsetLogic;
                            StartFragmentEx(typeof(StakeoutCurveOffsetDetailTabFragment));
                        }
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
