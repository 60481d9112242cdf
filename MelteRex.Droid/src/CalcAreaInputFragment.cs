/*
 * Input step of the area calculation. The fragment takes its view from the shared
 * GlobalData.CalcAreaLogic, which CogoAreaActivity creates and which must be set before
 * OnCreateInstance runs. It forwards map entity selections to that view. On OK it stores the
 * view's AreaMapList back into CalcAreaLogic and opens the area result fragment.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace MelteRex.Droid
{
    public class CalcAreaInputFragment : BaseCoordSelectMapFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.CalcAreaLogic.GetCalcAreaInputView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);

                // The as cast yields null when the view is not a CogoAreaInputView; then the
                // selection is handled only by the base class.
                var view = Instance as CogoAreaInputView;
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

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            // [OK]ボタンをクリックした時
            try
            {

                var view = Instance as CogoAreaInputView;
                // A false DoWork result keeps the user on this page. Only a successful DoWork
                // copies the area list and moves on.
                if ((view != null) && view.DoWork())
                {
                    // The list is stored before StartFragmentEx, so the shared logic already holds
                    // it when the result page is opened.
                    GlobalData.CalcAreaLogic.AreaMapList = view.AreaMapList;
                    StartFragmentEx(typeof(CogoAreaResultFragment));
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
