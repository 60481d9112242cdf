/*
 * Shows the list of resection points and lets the user add a point or compute. OK starts disabled
 * and is re-enabled on each resume from the view's IsCalc flag, so results can be requested only
 * when the view reports it can calculate. The center Survey button checks the input, stores the
 * coordinate globally and opens the resection measurement screen. OK runs the view's work and
 * opens the results screen, and the options menu opens the settings screen.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationResectionPointSelectFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StationResectionPointSelectView(GlobalData.StationResectionPointLogicData);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                // OK is disabled here and decided in OnResume, which Android runs after OnStart.
                EnabledButtonOK = false;
                VisibleButtonCenter = true;
                ButtonCenterCaption = AppResources.CommonCaption_Survey;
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

                StationResectionPointSelectView instance = Instance as StationResectionPointSelectView;
                if(instance != null)
                {
                    // The list is rebuilt before the controls are reinitialised and before the OK
                    // state is read from IsCalc.
                    instance.ReinitializeListView();
                        
                    // フラグメントのコントロールを再初期化する。
                    ReinitializeControls(Instance);

                    // OKボタンの状態を変更する。
                    EnabledButtonOK = instance.IsCalc;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                StationResectionPointSelectView instance = Instance as StationResectionPointSelectView;
                // A false DoWork keeps the user on the list.
                if (instance != null &&
                    instance.DoWork())
                {
                    StartFragmentEx(typeof(StationResectionPointResultsFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonCenterClick(object senter, EventArgs e)
        {
            try
            {
                StationResectionPointSelectView view = Instance as StationResectionPointSelectView;
                StationResectionPointLogicData logicData = GlobalData.StationResectionPointLogicData;
                if (view != null)
                {
                    // The view checks its own input; if the check fails, nothing is stored and no
                    // screen opens.
                    if (await view.CheckInputData())
                    {
                        // グローバルデータに測量座標値をセットする。
                        SurveyCoordinate coord = view.GetCoordinate();
                        // The same coordinate goes to the general global store and to the shared
                        // resection logic data, as in the list and map pickers.
                        SetSurveyCoordinateToGlobalData(coord);

                        GlobalData.StationResectionPointLogicData.CoordResection = coord;

                        // 測定画面に遷移する。
                        StartFragmentEx(typeof(StationResectioPointMeasureFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // メインオプションメニューの選択項目を取得する。
                StationResectionPointSelectView.OptionMenuItem selectItem = StationResectionPointSelectView.OptionMenuItem.Settings;
                // Nothing opens unless GetMenuItem returns true, and only the Settings item leads
                // to a screen.
                if (SelectItemData.GetMenuItem(sender, ref selectItem))
                {
                    // 選択画面を実行する。
                    if (selectItem == StationResectionPointSelectView.OptionMenuItem.Settings)
                    {
                        // 設定画面へ遷移する。
                        StartFragmentEx(typeof(StationResectionPointSettingsFragment));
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
