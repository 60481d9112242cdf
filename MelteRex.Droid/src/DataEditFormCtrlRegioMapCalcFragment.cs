/*
 * Shows the regional map calculation for form-control data editing and records its result. On
 * start, the view's Calc result decides whether the OK button, captioned Record, is enabled, and
 * pressing OK writes the log and closes the screen.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

using System;

namespace MelteRex.Droid
{
    public class DataEditFormCtrlRegioMapCalcFragment : BaseXSectionMapFragment
    {
        /// <summary>
        /// インスタンスを生成
        /// </summary>
        protected override  BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.DataEditLogic.GetDataEditFormCtrlRegioMapCalcView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                var view = Instance as DataEditFormCtrlRegioMapCalcView;
                // The OK button is shown in every case, but its enabled state is left unchanged
                // when the view is missing, because Calc is then not run.
                VisibleButtonOK = true;
                if (view != null)
                {
                    EnabledButtonOK = view.Calc();
                    ReinitializeControls(view);
                }
                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


        #region 下部ボタンのイベント

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as DataEditFormCtrlRegioMapCalcView;
                if (view != null)
                {
                    // The log is written before the fragment finishes, and only when the view
                    // exists; otherwise OK does nothing.
                    view.LogWrite();
                    FinishFragment();
                }
            }
            catch(Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


        #endregion

    }
}
