/*
 * This map variant of the resection selection screen chooses points by selecting entities on the
 * CAD map instead of rows in a list. OK, Add, Settings and the resume refresh work as on the list
 * screen, through the same shared GlobalData.StationResectionPointLogicData. Each map selection is
 * passed to the view, then the controls and display are refreshed and OK is re-evaluated from
 * IsCalc.
 */
using Android.Runtime;
using Android.Views;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace MelteRex.Droid
{
    public class StationResectionPointSelectMapFragment : BaseSelectMapFragment
    {
        /// <summary>
        /// Returns false for this screen, overriding the base class value.
        /// </summary>
        protected override bool SaveZoomRange
        {
            get { return false; }
        }

        #region メソッド
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationResectionPointSelectMapView(GlobalData.StationResectionPointLogicData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                // OK starts disabled and is set from IsCalc once OnResume runs.
                EnabledButtonOK = false;
                VisibleButtonCenter = true;
                ButtonCenterCaption = AppResources.CommonCaption_Add;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as StationResectionPointSelectMapView;
                if (view != null)
                {
                    // The list is rebuilt before the controls and IsCalc, so changes made on other
                    // screens show on return.
                    view.ReinitializeListView();
                    ReinitializeControls(Instance);
                    EnabledButtonOK = view.IsCalc;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [OK]ボタン押しイベント n回点追加
        /// </summary>
        protected override void OnButtonOKClick(Object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StationResectionPointSelectMapView;
                // When DoWork returns false, this screen stays open.
                if ((view != null) && view.DoWork())
                {
                    StartFragmentEx(typeof(StationResectionPointResultsFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// [追加]ボタン押しイベント 座標を指定する
        /// </summary>
        protected override void OnButtonCenterClick(Object senter, EventArgs e)
        {
            try
            {
                var parcelabaleData = new ParcelableData();
                // The coordinate selection screen gets a different Int depending on IsFormCtrl, as
                // on the list screen.
                parcelabaleData.Int = GlobalData.StationResectionPointLogicData.IsFormCtrl ? 4 : 1;
                StartFragmentEx(typeof(StationResectionPointCoordSelectFragment), parcelabaleData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(Object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                BaseStationResectionPointView.OptionMenuItem selectType = 0;
                // Only Settings is handled; other items do nothing after the base handler.
                if (sender.GetMenuItem(out selectType))
                {
                    switch (selectType)
                    {
                        case BaseStationResectionPointView.OptionMenuItem.Settings: //設置
                            StartFragmentEx(typeof(StationResectionPointSettingsFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
        #region イベント
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                // The base handler runs before the view records the selected entities.
                base.OnCadControlEntitySelected(entList, me);
                var view = Instance as StationResectionPointSelectMapView;
                if (view != null)
                {
                    view.SetEntitySelected(entList, me);
                    ReinitializeControls(Instance);
                    UpdateDisplay();
                    // IsCalc is read after the selection, so OK follows the new set of points.
                    EnabledButtonOK = view.IsCalc;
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
