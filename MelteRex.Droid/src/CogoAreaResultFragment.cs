/*
 * Result page of the area calculation. Its view comes from the shared CalcAreaLogic and is
 * computed with Calc each time the fragment starts. The OK button, captioned Record, runs DoWork
 * and, on success, returns to CalcAreaInputFragment.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CogoAreaResultFragment : BaseSelectMapFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.CalcAreaLogic.GetCalcAreaResultView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                var view = Instance as CogoAreaResultView;
                if (view != null)
                {
                    // Calc runs before ReinitializeControls so the controls show the freshly
                    // computed values. Because this is in OnStart, every restart of the page
                    // recomputes.
                    view.Calc();
                    ReinitializeControls(view);
                }

                VisibleButtonOK = true;                        // 表示ボタン[OK]
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {
                var view = Instance as CogoAreaResultView;
                if (view != null && view.DoWork())
                {
                    // BackToFragmentEx returns to the existing input fragment instead of starting
                    // a new one on top.
                    BackToFragmentEx(typeof(CalcAreaInputFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
