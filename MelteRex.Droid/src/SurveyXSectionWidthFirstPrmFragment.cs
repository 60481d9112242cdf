/*
 * The settings tab for the first cross-section width point. Its view comes from the shared edit
 * logic in GlobalData. Pressing OK runs the view's work and then opens the measure fragment with
 * its flag set to true.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthFirstPrmFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            SurveyXSectionWidthPointTypeFirstView View = GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthPointTypeFirstView();
            BackKeyMode = BackKeyType.None; //戻るキー経由でListへ戻る必要あり

            return View;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is made visible on each start, after the base class's OnStart has
                // run.
                VisibleButtonOK = true;
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (Instance is SurveyXSectionWidthPointTypeFirstView View)
                {
                    View.DoWork();

                    //初回測定時は、自動で距離補助画面へ飛ぶ
                    ParcelableData = new ParcelableData();
                    // True marks this as the first measurement; the normal point fragment passes
                    // false to the same measure fragment.
                    ParcelableData.Bool = true;

                    StartFragmentEx(typeof(SurveyXSectionWidthMeasureFSFragment), ParcelableData);
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }

    }
}
