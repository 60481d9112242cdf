/*
 * Runs the region map screen of data editing. Its view comes from the shared edit logic and is set
 * up as soon as it is created. The base class reports CAD entity selections, which are passed on
 * to that view. The OK button then hands the view's result to the calculation screen.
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
using System.Collections.Generic;


namespace MelteRex.Droid
{
    public class DataEditFormCtrlRegioMapFragment : BaseXSectionMapFragment
    {
        /// <summary>
        /// インスタンスを生成
        /// </summary>
        protected override  BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is taken from the shared edit logic rather than built here, so the map
            // screens share its state.
            var view = GlobalData.DataEditLogic.GetDataEditFormCtrlRegioMapView();
            // InitializeControl runs before the view is returned, so the base class only ever gets
            // a view whose controls are set up.
            view.InitializeControl();
            return view;
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // The OK button is always shown; DoWork decides whether the calculation screen
                // opens.
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #region CadControlクリックイベント

        protected override void OnCadControlEntitySelected(
            List<CadEntity> entList,
            MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);

                // TIN図をタップしても測点が選択状態にならない
                var view = Instance as DataEditFormCtrlRegioMapView;
                // If Instance is some other view type, the cast gives null and only the base class
                // handles the selection.
                if (view != null)
                {
                    view.SetEntitySelected(entList, me);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion


        #region 下部ボタンのイベント

        /// <summary>
        /// 「記録」ボタン押下
        /// </summary>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as DataEditFormCtrlRegioMapView;
                // Because of the short-circuit &&, DoWork runs only when the cast worked. If it
                // returns false, the user stays on this screen.
                if (view != null && view.DoWork())
                {
                    // The calculation screen opens only after DoWork succeeds.
                    StartFragment(typeof(DataEditFormCtrlRegioMapCalcFragment));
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
